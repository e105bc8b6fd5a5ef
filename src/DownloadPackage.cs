using SyraZo.Tools.ConfigDeployIIS.SyraZoDownloaderWS;
using Infragistics.Win;
using Ionic.Zip;
using Microsoft.VisualBasic.FileIO;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using System.Xml;

namespace SyraZo.Tools.ConfigDeployIIS
{
    public partial class DownloadPackage : Form
    {
        #region Vars
        /// <summary>
        /// Product folder name, appended to the repository base URLs and to the local install path;
        /// it stays empty when the single-argument constructor is used.
        /// </summary>
        private string productName = "";
        private string clientName = "";
        /// <summary>
        /// Login passed to every ShowSplashScreen call this form makes.
        /// </summary>
        private string user_LOGIN = "";
        /// <summary>
        /// Machines read from the decrypted global configuration, each with the clients attached to
        /// it; rebuilt only when the stored global config file exists.
        /// </summary>
        public List<GlobalConfigMachine> globalConfigMachineList;

        /// <summary>
        /// One client entry under a machine's Clients/Client nodes, holding its id, initials and
        /// name.
        /// </summary>
        public struct GlobalConfigMachineClient {
            public int client_id { get; set; }
            public string client_name { get; set; }
            public string client_initials { get; set; }
        }
        /// <summary>
        /// Per-client settings read from /GlobalConfig/ClientConfigs/Client, nested as client, then
        /// environments, then key/value configs.
        /// </summary>
        public List<GlobalConfigClient> globalConfigClientList;
        /// <summary>
        /// Static, so every instance of this form shares it, and each LoadConfigFromXml call
        /// replaces it wholesale; it is null until the first such call.
        /// </summary>
        public static List<Config> configList;
        /// <summary>
        /// A name/value pair from /Data/Configs/Config in IISInstallConfigs_Client.xml, looked up
        /// case-insensitively by GetConfigValue.
        /// </summary>
        public struct Config {
            public string config_name { get; set; }
            public string config_value { get; set; }
        }

        /// <summary>
        /// Version catalog from /Data/versions/version; a remote folder only counts as a version if
        /// its name is listed here, and the download loop walks this list in file order.
        /// </summary>
        private List<VersionStructDefault> versionDefaultList;
        private struct VersionStructDefault {
            public string version { get; set; }
        }
        /// <summary>
        /// Patch catalog from /Data/patchs/patch; remote patch folders are first normalised, then
        /// matched against these names by exact string equality.
        /// </summary>
        private List<PatchStructDefault> patchDefaultList;

        private struct PatchStructDefault {
            public string patch { get; set; }
        }

        /// <summary>
        /// One key/value entry under an environment's Configs/Config nodes, with a numeric id.
        /// </summary>
        public struct GlobalClientConfig {
            public int config_id;
            public string config_name;
            public string config_value;
        }

        /// <summary>
        /// An environment of a client, with a numeric id, a name and its own list of configs.
        /// </summary>
        public struct GlobalClientEnv {
            public int env_id;
            public string env_name;
            public List<GlobalClientConfig> globalClientConfigList;
        }

        /// <summary>
        /// A client from the ClientConfigs section, carrying its environments.
        /// </summary>
        public struct GlobalConfigClient {
            public int client_id;
            public string client_name;
            public string client_initials;
            public List<GlobalClientEnv> globalClientEnvList;
        }

        /// <summary>
        /// A machine node with a numeric id, a name, an ip and the clients attached to it.
        /// </summary>
        public struct GlobalConfigMachine {
            public int machine_id;
            public string machine_name;
            public string machine_ip;
            public List<GlobalConfigMachineClient> globalConfigMachineClientList;
        }
        #endregion

        #region Constructor to use in Client3 Deploy
        /// <summary>
        /// Builds the controls only and loads no settings, so configList keeps whatever an earlier
        /// instance loaded, or stays null, in which case GetConfigValue returns empty strings.
        /// </summary>
        public DownloadPackage(string inUser_LOGIN)
        {
            this.user_LOGIN = inUser_LOGIN;

            // The splash screen stays up while InitializeComponent runs and is closed afterwards.
            SyraZo.SplashScreen.SplashScreen.ShowSplashScreen(this.user_LOGIN);
            InitializeComponent();
            SyraZo.SplashScreen.SplashScreen.CloseForm();
        }
        #endregion
        #region Constructor to Manager ClientApp Host
        /// <summary>
        /// Full constructor: loads the local, global and catalog settings, then stores the product
        /// and client names.
        /// </summary>
        public DownloadPackage(string clientName, string product, string inUser_LOGIN)
        {
            this.user_LOGIN = inUser_LOGIN;

            SyraZo.SplashScreen.SplashScreen.ShowSplashScreen(this.user_LOGIN);
            InitializeComponent();

            //-- Load Config....
            this.LoadConfigFromXml();

            // productName is set only after LoadConfigFromXml, so nothing in that load can use it;
            // the version and patch combos stay empty until a source radio button is checked.
            this.productName = product;
            this.clientName = clientName;

            // Adds the product name to the filter group caption, for example "Download Package
            // Filters AppX" for product "AppX".
            this.GB_PACKAGE_DOWLOAD_INFO.Text = "Download Package Filters " + product;

            SyraZo.SplashScreen.SplashScreen.CloseForm();
        }
        #endregion

        #region Check Web Service Exists 
        /// <summary>
        /// Method to validate URL WS.
        /// </summary>
        /// <paramname="url">The parameters, is URL WS.</param>
        /// <returns>Bool...True or False.</returns>
        private bool ServiceExists(string url, bool throwExceptions, out string errorMessage)
        {
            // Returns true only when a GET of the URL answers 200 OK within the 30000 ms timeout.
            // Every failure path sets errorMessage and logs it through Trace, then either returns
            // false or, when throwExceptions is set, rethrows it wrapped.
            try
            {
                // errorMessage is assigned first so the out parameter already holds a value on the
                // success path.
                errorMessage = string.Empty;
                var request = HttpWebRequest.Create(url) as HttpWebRequest;
                request.Timeout = 30000;   // 30 seconds?
                // GetResponse itself throws WebException for timeouts, name resolution failures
                // and 4xx/5xx answers; those land in the first catch.
                using (var resp = request.GetResponse() as HttpWebResponse)
                {
                    // A non-error status other than 200, such as 204 No Content, is turned into a
                    // plain Exception so that it reaches the second catch.
                    if (resp.StatusCode != HttpStatusCode.OK)
                        throw new Exception(@"Error locating web service");
                }
            }
            catch (WebException ex)
            {
                // The message embeds ex.ToString(), so it carries the stack trace and any inner
                // exceptions.
                errorMessage = string.Format("Error testing connection to web service at \"{0}\":\r\n{1}", url, ex);
                Trace.TraceError(errorMessage);
                if (throwExceptions)
                    throw new Exception(errorMessage, ex);
                return false;
            }
            catch (Exception ex)
            {
                // Same handling as above for failures that are not WebExceptions, including the
                // exception thrown by the status check inside the try.
                errorMessage = string.Format("Error testing connection to web service at \"{0}\":\r\n{1}", url, ex);
                Trace.TraceError(errorMessage);
                if (throwExceptions)
                    throw new Exception(errorMessage, ex);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Fetches the global configuration string from the ServiceTools web service and writes it,
        /// as received, to IISINSTALLGLOBALCONFIGS.ENC beside the entry assembly, replacing any
        /// earlier copy; LoadConfigFromXml decrypts that file afterwards.
        /// </summary>
        private void GetGlobalConfig()
        {
            try
            {
                ServiceToolsWS.ServiceTools ws = new ServiceToolsWS.ServiceTools();
                var errorMessage = "";

                // The availability check runs before ProxySettings, so it uses the process default
                // proxy as it was before this call.
                if (ServiceExists(ws.Url, false, out errorMessage))
                {

                    // ProxySettings reads the proxy_* values from configList, which is why
                    // LoadConfigFromXml loads the client XML before calling this method; the call
                    // also replaces WebRequest.DefaultWebProxy.
                    ws.Proxy = this.ProxySettings(ws.Url);

                    string GlobalConfig = ws.GetAllGlobalConfig();
                    EncryptClass EncDec = new EncryptClass();
                    EncDec.EncryptString("<ENCRYPTION_KEY>", EncDec.DencodeHtml(GlobalConfig), "DECRYPT");

                    // A null or empty answer leaves any existing file in place, so the reader in
                    // LoadConfigFromXml falls back to the copy stored on an earlier run.
                    if (!string.IsNullOrEmpty(GlobalConfig))
                    {
                        DirectoryInfo Di = new DirectoryInfo(Path.GetDirectoryName(Assembly.GetEntryAssembly().Location));
                        // ToUpper turns the name into IISINSTALLGLOBALCONFIGS.ENC, the same name
                        // LoadConfigFromXml opens.
                        FileInfo fi = new FileInfo(Di.FullName + "\\IISInstallGlobalConfigs.enc".ToUpper());
                        if (fi.Exists)
                            fi.Delete();

                        File.WriteAllText(fi.FullName, GlobalConfig);
                    }
                }
                else
                    MessageBox.Show("Download global configuration was unsuccessful!!", "Download Global Configuration!", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            }
            catch (Exception ex)
            {
                // Any failure, whether in the service call or the file write, is only logged to
                // the event log; the caller carries on with whatever file already exists.
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.GetGlobalConfig.001 (Line:" + new StackFrame(0, true).GetFileLineNumber() + ") - " + ex.Message, EventLogEntryType.Warning, "ERR");
            }
        }

        #endregion

        /// <summary>
        /// This method is responsible for going to the configList and returning the value of the parameter specified in the name
        /// </summary>
        /// <param name="inConfig">nome da configuração</param>
        /// <returns>string - valor da configuração ou vazio</returns>
        private string GetConfigValue(string inConfig)
        {
            // Searches configList in order, comparing upper-cased names, so "proxy_url" also
            // matches a stored "PROXY_URL"; when a name appears twice, the first entry wins.
            try
            {
                foreach (Config cfg in configList)
                {
                    if (cfg.config_name.ToUpper() == inConfig.ToUpper())
                        return cfg.config_value;
                }
                // A missing name gives an empty string rather than null, and callers concatenate
                // it into URLs and paths as is.
                return "";
            }
            catch(Exception ex)
            {
                // A null configList or a null inConfig also ends up here and gives an empty
                // string.
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.GetConfigValue.001 (Line:" + new StackFrame(0, true).GetFileLineNumber() + ") - " + ex.Message, EventLogEntryType.Warning, "ERR");
                return "";
            }
        }

        /// <summary>
        /// Este método é responsável por devolver uma estrução de WebProxy configurada
        /// </summary>
        /// <returns>System.Net.WebProxy - Estrução de WebProxy</returns>
        private WebProxy ProxySettings(string URL_WS)
        {
            // Builds the proxy for web calls from the proxy_* settings. It uses a fixed address
            // when proxy_is_auto_script_config is "false", a PAC lookup when it is "true", and
            // otherwise an empty WebProxy; credentials are added only when both user and password
            // are set.
            try
            {
                string proxy_URL = GetConfigValue("proxy_url");

                string proxy_port = GetConfigValue("proxy_port");

                string proxy_domain = GetConfigValue("proxy_domain");

                string proxy_user = GetConfigValue("proxy_user");

                string proxy_userpwd = GetConfigValue("proxy_userpwd");

                string proxy_is_auto_script_config = GetConfigValue("proxy_is_auto_script_config");

                string expect100Continue = GetConfigValue("expect100Continue");


                try
                {
                    // expect100Continue is compared case-insensitively; when it is false, the
                    // 100-Continue handshake is switched off for the whole process through
                    // ServicePointManager.
                    if (expect100Continue.ToUpper() == "FALSE")
                        ServicePointManager.Expect100Continue = false;
                }
                catch { }

                try
                {
                    // Unlike expect100Continue, this flag is compared case-sensitively, so "False"
                    // or "TRUE" matches neither branch and an empty WebProxy is returned.
                    if (proxy_is_auto_script_config == "false")
                    {
                        // In fixed mode with no proxy_url, control falls through to the empty
                        // WebProxy at the end.
                        if (!String.IsNullOrEmpty(proxy_URL))
                        {
                            WebProxy proxy = new WebProxy();

                            // The address is the URL and the port joined by a colon, so a
                            // proxy_port of 8080 is appended as ":8080".
                            proxy.Address = new Uri(proxy_URL + ":" + proxy_port);

                            // Domain credentials need all three of domain, user and password; with
                            // only user and password a plain NetworkCredential is used; otherwise
                            // the proxy gets no credentials.
                            if (!String.IsNullOrEmpty(proxy_domain) && !String.IsNullOrEmpty(proxy_user) && !String.IsNullOrEmpty(proxy_userpwd))
                                proxy.Credentials = new NetworkCredential(proxy_user, proxy_userpwd, proxy_domain);
                            else if (!String.IsNullOrEmpty(proxy_user) && !String.IsNullOrEmpty(proxy_userpwd))
                                proxy.Credentials = new NetworkCredential(proxy_user, proxy_userpwd);

                            // Setting the process default proxy also affects every later
                            // WebRequest created without an explicit proxy, such as the listing
                            // requests in this form.
                            WebRequest.DefaultWebProxy = proxy;
                            return proxy;
                        }
                    }
                    else if (proxy_is_auto_script_config == "true" && !String.IsNullOrEmpty(proxy_URL) && !String.IsNullOrEmpty(URL_WS))
                    {
                        // PAC mode asks WinHTTP which proxy the PAC script at proxy_url returns
                        // for URL_WS, the URL passed in by the caller.
                        String pacUrl = proxy_URL;
                        String proxy = DownloadPackage.GetProxyForUrlUsingPac(URL_WS, pacUrl);
                        WebProxy my_Proxy = new WebProxy(proxy);

                        if (!String.IsNullOrEmpty(proxy_domain) && !String.IsNullOrEmpty(proxy_user) && !String.IsNullOrEmpty(proxy_userpwd))
                            my_Proxy.Credentials = new NetworkCredential(proxy_user, proxy_userpwd, proxy_domain);
                        else if (!String.IsNullOrEmpty(proxy_user) && !String.IsNullOrEmpty(proxy_userpwd))
                            my_Proxy.Credentials = new NetworkCredential(proxy_user, proxy_userpwd);

                        WebRequest.DefaultWebProxy = my_Proxy;
                        return my_Proxy;
                    }

                    // Reached when neither mode branch returns, for example fixed mode without a
                    // URL; an empty WebProxy has no address, and the default proxy is left
                    // unchanged here.
                    return new WebProxy();
                }
                catch(Exception ex)
                {
                    // Errors while building the proxy, such as an unparsable URI, are logged, and
                    // an empty WebProxy is returned so the web call can still go ahead.
                    LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.ProxySettings.00002 (Line:" + new StackFrame(0, true).GetFileLineNumber() + ") - " + ex.Message, EventLogEntryType.Warning, "ERROR");
                    return new WebProxy();
                }

            }
            catch (Exception ex)
            {
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.ProxySettings.00001 (Line:" + new StackFrame(0, true).GetFileLineNumber() + ") - " + ex.Message, EventLogEntryType.Warning, "ERROR");
                return new WebProxy();
            }
        }

        /// <summary>
        /// Este método devolve o endereço do proxy para o URL de destino, usando o ficheiro PAC
        /// </summary>
        /// <returns>String - endereço do proxy ou null</returns>
        public static String GetProxyForUrlUsingPac(String DestinationUrl, String PacUri)
        {
            // Opens a WinHTTP session, asks it to evaluate the PAC file at PacUri for
            // DestinationUrl, closes the session and returns the proxy string WinHTTP reports, or
            // null when the lookup fails.
            IntPtr hSession = PacProxyUsage.Win32Api.WinHttpOpen("User", 0, IntPtr.Zero, IntPtr.Zero, 0);


            PacProxyUsage.Win32Api.WINHTTP_AUTOPROXY_OPTIONS AutoProxyOptions = new PacProxyUsage.Win32Api.WINHTTP_AUTOPROXY_OPTIONS();
            PacProxyUsage.Win32Api.WINHTTP_PROXY_INFO ProxyInfo = new PacProxyUsage.Win32Api.WINHTTP_PROXY_INFO();
            // dwFlags selects the config-URL mode, in which lpszAutoConfigUrl names the PAC file
            // to evaluate.
            AutoProxyOptions.dwFlags = PacProxyUsage.Win32Api.WINHTTP_AUTOPROXY_CONFIG_URL;
            AutoProxyOptions.dwAutoDetectFlags = PacProxyUsage.Win32Api.WINHTTP_AUTO_DETECT_TYPE_DHCP | PacProxyUsage.Win32Api.WINHTTP_AUTO_DETECT_TYPE_DNS_A;
            AutoProxyOptions.lpszAutoConfigUrl = PacUri;

            bool Result = PacProxyUsage.Win32Api.WinHttpGetProxyForUrl(hSession, DestinationUrl, ref AutoProxyOptions, ref ProxyInfo);

            // The session handle is closed on both outcomes, before the result is read.
            PacProxyUsage.Win32Api.WinHttpCloseHandle(hSession);
            
            if (Result)
            {
                return ProxyInfo.lpszProxy;
            }
            else
            {
                // On failure the Win32 error code is written to the console and null is returned;
                // ProxySettings passes that null on to the WebProxy constructor.
                Console.WriteLine("Error: {0}", PacProxyUsage.Win32Api.GetLastError());
                return null;
            }
        }

        /// <summary>
        /// This method is responsible for loading all the Settings that exist in the Xml file.
        /// </summary>
        private void LoadConfigFromXml()
        {
            // configList is replaced before anything else, so a failed load leaves it empty
            // instead of holding a previous instance's settings.
            configList = new List<Config>();

            //--- Define o caminho do documento XML ---//
            try
            {
                XmlDataDocument xmldoc = new XmlDataDocument();
                // Reads IISInstallConfigs_Client.xml beside the executing assembly; this comes
                // before GetGlobalConfig because that call's proxy setup reads proxy_* values from
                // configList.
                xmldoc.Load(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\IISInstallConfigs_Client.xml");

                //--- Cria uma lista com os Nós existentes no ficheiro XML ---//
                XmlNodeList docconf_cfg_value = xmldoc.SelectNodes("/Data/Configs/Config");

                foreach (XmlNode node in docconf_cfg_value)
                {
                    Config docconf_cfg = new Config();
                    // Each Config node needs name and value children; a missing one throws, which
                    // ends the loop and keeps the nodes read so far.
                    docconf_cfg.config_name = node["name"].InnerText;
                    docconf_cfg.config_value = node["value"].InnerText;
                    configList.Add(docconf_cfg);
                }
            }
            catch(Exception ex)
            {
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.LoadConfigFromXml.001 (Line:" + new StackFrame(0, true).GetFileLineNumber() + ") - " + ex.Message, EventLogEntryType.Warning, "ERR");
            }

            #region Get Global Config
            // Refreshes the stored global config file from the web service; if that fails, the
            // file written on an earlier run, if any, is read below.
            GetGlobalConfig();
            try
            {
                FileInfo fi = new FileInfo(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\IISINSTALLGLOBALCONFIGS.ENC");
                // Without the file, globalConfigMachineList and globalConfigClientList keep their
                // earlier values, which are null on a fresh instance.
                if (fi.Exists)
                {
                    globalConfigMachineList = new List<GlobalConfigMachine>();
                    globalConfigClientList = new List<GlobalConfigClient>();

                    string FileContent = File.ReadAllText(fi.FullName);

                    EncryptClass EncDec = new EncryptClass();

                    // The stored text is HTML-decoded, then decrypted, and the result is parsed as
                    // XML.
                    var AllGlobalConfig = EncDec.EncryptString("<ENCRYPTION_KEY>", EncDec.DencodeHtml(FileContent), "DECRYPT");

                    //--- Cria uma lista com os Nós existentes no ficheiro XML ---//
                    XmlDocument GlobalConfig = new XmlDocument();
                    GlobalConfig.LoadXml(AllGlobalConfig);

                    XmlNodeList _machineGs = GlobalConfig.SelectNodes("/GlobalConfig/Machines/Machine");

                    foreach (XmlNode node in _machineGs)
                    {
                        GlobalConfigMachine machine = new GlobalConfigMachine();
                        
                        //loading machine (name, id, ip)
                        machine.machine_name = node["name"].InnerText;
                        // Convert.ToInt32 throws on a non-numeric id; the catch below logs it and
                        // leaves the lists holding the machines and clients read so far.
                        machine.machine_id = Convert.ToInt32(node["id"].InnerText);
                        machine.machine_ip = node["ip"].InnerText;

                        //Loading Clients from Machine
                        XmlNodeList _clientsMachine = node.SelectNodes("Clients/Client");
                        machine.globalConfigMachineClientList = new List<GlobalConfigMachineClient>();
                        foreach (XmlNode nodeClientMachine in _clientsMachine)
                        {
                            GlobalConfigMachineClient clientMachine = new GlobalConfigMachineClient();

                            clientMachine.client_id = Convert.ToInt32(nodeClientMachine["id"].InnerText);
                            clientMachine.client_initials = nodeClientMachine["initials"].InnerText;
                            clientMachine.client_name = nodeClientMachine["name"].InnerText;

                            machine.globalConfigMachineClientList.Add(clientMachine);
                        }

                        globalConfigMachineList.Add(machine);
                    }

                    //Clients Configs
                    _machineGs = GlobalConfig.SelectNodes("/GlobalConfig/ClientConfigs/Client");
                    // Second pass over the same document for client configurations, nested as
                    // Client, then Environments/Environment, then Configs/Config.
                    foreach (XmlNode nodeClient in _machineGs)
                    {
                        GlobalConfigClient client = new GlobalConfigClient();

                        client.client_id = Convert.ToInt32(nodeClient["id"].InnerText);
                        client.client_initials = nodeClient["initials"].InnerText;
                        client.client_name = nodeClient["name"].InnerText;

                        XmlNodeList _environmentsClientConfig = nodeClient.SelectNodes("Environments/Environment");
                        client.globalClientEnvList = new List<GlobalClientEnv>();
                        foreach (XmlNode envCConfig in _environmentsClientConfig)
                        {
                            GlobalClientEnv envCC = new GlobalClientEnv();
                            envCC.env_id = Convert.ToInt32(envCConfig["id"].InnerText);
                            envCC.env_name = envCConfig["name"].InnerText;
                            envCC.globalClientConfigList = new List<GlobalClientConfig>();

                            XmlNodeList _configsAppConfig = envCConfig.SelectNodes("Configs/Config");
                            foreach (XmlNode appConfigClient in _configsAppConfig)
                            {
                                GlobalClientConfig AConfig = new GlobalClientConfig();
                                AConfig.config_id = Convert.ToInt32(appConfigClient["id"].InnerText);
                                // The config name comes from the key element, not the name element
                                // used for machines and clients.
                                AConfig.config_name = appConfigClient["key"].InnerText;
                                AConfig.config_value = appConfigClient["value"].InnerText;
                                envCC.globalClientConfigList.Add(AConfig);
                            }

                            client.globalClientEnvList.Add(envCC);
                        }

                        globalConfigClientList.Add(client);
                    }
                }
            }
            catch (Exception ex)
            {
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.LoadConfigFromXml.001 (Line:" + new StackFrame(0, true).GetFileLineNumber() + ") - " + ex.Message, EventLogEntryType.Warning, "ERR");
            }
            #endregion

            #region Default VErsion and Patch from XML
            // Unlike the two blocks above, this block has no try/catch, so a missing or malformed
            // IISInstallConfigs.xml propagates out of the constructor.
            XmlDataDocument xmlDefaults = new XmlDataDocument();
            xmlDefaults.Load(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\IISInstallConfigs.xml");

            // Version names are kept in file order, which is the order the download loop visits
            // them in.
            versionDefaultList = new List<VersionStructDefault>();
            XmlNodeList docconf_versions = xmlDefaults.SelectNodes("/Data/versions/version");
            foreach (XmlNode nodeDev in docconf_versions)
            {
                VersionStructDefault docconf_versions_node = new VersionStructDefault();
                docconf_versions_node.version = nodeDev["name"].InnerText;
                versionDefaultList.Add(docconf_versions_node);
            }

            // Patch names are compared with remote folders as plain strings, so they must match
            // the normalised form the listing parsers produce: the third part of a dotted name
            // left-padded to three digits, or a name with no dots taken as it is.
            patchDefaultList = new List<PatchStructDefault>();
            XmlNodeList docconf_patchs = xmlDefaults.SelectNodes("/Data/patchs/patch");
            foreach (XmlNode nodeDev in docconf_patchs)
            {
                PatchStructDefault docconf_patchs_node = new PatchStructDefault();
                docconf_patchs_node.patch = nodeDev["name"].InnerText;
                patchDefaultList.Add(docconf_patchs_node);
            }
            #endregion

        }

        #region Regex Convert
        /// <summary>
        /// Converter Regex para Html
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        public static string GetDirectoryListingRegexForUrl(string url)
        {
            // The pattern matches each double-quoted run in the listing HTML with its quotes
            // included, so an href value of "/repo/app/10/" gives match text "/repo/app/10/" with
            // both quote characters around it.
            return "\\\"([^\"]*)\\\"";
        }
        #endregion

        /// <summary>
        /// Returns true when the listing at urlPathAplVS has at least one folder whose name maps to
        /// a catalog patch; LoadVersionsForAplInRow uses it to leave out versions without patches.
        /// Any error, including a 404, gives false.
        /// </summary>
        private bool VersionsWithPaths(string urlPathAplVS)
        {
            try
            {
                ValueList PatchValues = new ValueList();

                HttpWebRequest webRequestHTML = (HttpWebRequest)WebRequest.Create(urlPathAplVS);
                using (HttpWebResponse responseHTML = (HttpWebResponse)webRequestHTML.GetResponse())
                using (StreamReader stream = new StreamReader(responseHTML.GetResponseStream()))
                {
                    string html = stream.ReadToEnd();
                    Regex regex = new Regex(GetDirectoryListingRegexForUrl(urlPathAplVS));
                    MatchCollection matches = regex.Matches(html);

                    if (matches.Count > 0)
                    {
                        foreach (Match match in matches)
                        {
                            if (match.Success)
                            {
                                // A match such as "/repo/app/10/1.0.5/" splits on '/' into the
                                // leading quote, repo, app, 10, 1.0.5 and the trailing quote, so
                                // link[Length - 2] is the last folder name before the closing
                                // slash.
                                string[] link = match.Value.Split('/');
                                // At least four pieces are needed, which filters out short quoted
                                // values such as class names or single-segment paths.
                                if (link.Count() > 3)
                                {
                                    // A name with no dots is taken as the patch itself, a name
                                    // with three or more dot-separated parts uses its third part,
                                    // and two-part names are ignored.
                                    string[] match_patch = link[link.Length - 2].Split('.');
                                    if (match_patch.Count() == 1)
                                    {
                                        if (this.patchDefaultList.Exists(p => p.patch == match_patch[0]))
                                        {
                                            // Only the count of added items matters here, so the
                                            // catalog struct itself is added.
                                            PatchValues.ValueListItems.Add(this.patchDefaultList[this.patchDefaultList.FindIndex(p => p.patch == match_patch[0])]);
                                        }
                                    }
                                    else if (match_patch.Count() > 2)
                                    {
                                        // The third part is left-padded with zeros to three
                                        // characters, so "1.0.5" gives "005"; parts that already
                                        // have three or more characters are unchanged.
                                        string patch = match_patch[2].PadLeft(3, '0');
                                        if (this.patchDefaultList.Exists(p => p.patch == patch))
                                        {
                                            PatchValues.ValueListItems.Add(this.patchDefaultList[this.patchDefaultList.FindIndex(p => p.patch == patch)]);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    stream.Close();
                    stream.Dispose();
                }

                if (PatchValues.ValueListItems.Count > 0)
                    return true;
                else
                    return false;

            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Parses the listing the same way as VersionsWithPaths, but returns true as soon as a
        /// folder normalises to patchVerify and that name is in the patch catalog.
        /// </summary>
        private bool PatchExists(string urlPathAplVS, string patchVerify)
        {
            try
            {
                HttpWebRequest webRequestHTML = (HttpWebRequest)WebRequest.Create(urlPathAplVS);
                using (HttpWebResponse responseHTML = (HttpWebResponse)webRequestHTML.GetResponse())
                using (StreamReader stream = new StreamReader(responseHTML.GetResponseStream()))
                {
                    string html = stream.ReadToEnd();
                    Regex regex = new Regex(GetDirectoryListingRegexForUrl(urlPathAplVS));
                    MatchCollection matches = regex.Matches(html);

                    if (matches.Count > 0)
                    {
                        foreach (Match match in matches)
                        {
                            if (match.Success)
                            {
                                string[] link = match.Value.Split('/');
                                if (link.Count() > 3)
                                {
                                    string[] match_patch = link[link.Length - 2].Split('.');
                                    if (match_patch.Count() == 1)
                                    {
                                        if (this.patchDefaultList.Exists(p => p.patch == match_patch[0]) && patchVerify == match_patch[0])
                                            return true;
                                    }
                                    else if (match_patch.Count() > 2)
                                    {
                                        string patch = match_patch[2].PadLeft(3, '0');
                                        if (this.patchDefaultList.Exists(p => p.patch == patch && patchVerify == patch))
                                            return true;
                                    }
                                }
                            }
                        }
                    }

                    stream.Close();
                    stream.Dispose();
                }

                return false;
            }
            catch (WebException ex) when ((ex.Response as HttpWebResponse)?.StatusCode == HttpStatusCode.NotFound)
            {
                // Only a 404 is absorbed as "not present"; any other failure propagates to
                // DownloadBinariesToInstall, whose catch stops the whole download run.
                return false;
            }
        }

        /// <summary>
        /// Returns the folder name as it appears remotely (for example "1.0.5", not the normalised
        /// "005") for the first folder that normalises to patchVerify; returns an empty string when
        /// nothing matches or on any error.
        /// </summary>
        private string GetPatchNameWeb(string urlPathAplVS, string patchVerify)
        {
            try
            {
                HttpWebRequest webRequestHTML = (HttpWebRequest)WebRequest.Create(urlPathAplVS);
                using (HttpWebResponse responseHTML = (HttpWebResponse)webRequestHTML.GetResponse())
                using (StreamReader stream = new StreamReader(responseHTML.GetResponseStream()))
                {
                    string html = stream.ReadToEnd();
                    Regex regex = new Regex(GetDirectoryListingRegexForUrl(urlPathAplVS));
                    MatchCollection matches = regex.Matches(html);

                    if (matches.Count > 0)
                    {
                        foreach (Match match in matches)
                        {
                            if (match.Success)
                            {
                                string[] link = match.Value.Split('/');
                                if (link.Count() > 3)
                                {
                                    string[] match_patch = link[link.Length - 2].Split('.');
                                    if (match_patch.Count() == 1)
                                    {
                                        if (this.patchDefaultList.Exists(p => p.patch == match_patch[0]) && patchVerify == match_patch[0])
                                            return link[link.Length - 2];
                                    }
                                    else if (match_patch.Count() > 2)
                                    {
                                        string patch = match_patch[2].PadLeft(3, '0');
                                        if (this.patchDefaultList.Exists(p => p.patch == patch && patchVerify == patch))
                                            return link[link.Length - 2];
                                    }
                                }
                            }
                        }
                    }

                    stream.Close();
                    stream.Dispose();
                }

                return "";
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// Fills both version combos for the product. For each quoted match in the repository
        /// listing and each catalog version, the version is added when the match contains
        /// "/version/" and VersionsWithPaths finds a patch folder under it. The listing comes from
        /// WEB_REP_PREREL or WEB_REP_SVN depending on which radio button is checked; with neither
        /// checked, nothing changes.
        /// </summary>
        private void LoadVersionsForAplInRow(string AplName)
        {
            try
            {
                #region Pre Release
                if (this.CH_PRE_REL.Checked == true)
                {
                    ValueList AplsValues = new ValueList();
                    ValueList AplsValuesClone = new ValueList();


                    // The base URL is joined to the product name directly, so WEB_REP_PREREL must
                    // already end with a separator.
                    string listingUrl = this.GetConfigValue("WEB_REP_PREREL") + AplName;
                    HttpWebRequest webRequestHTML = (HttpWebRequest)WebRequest.Create(listingUrl);
                    using (HttpWebResponse responseHTML = (HttpWebResponse)webRequestHTML.GetResponse())
                    using (StreamReader stream = new StreamReader(responseHTML.GetResponseStream()))
                    {
                        string html = stream.ReadToEnd();
                        Regex regex = new Regex(GetDirectoryListingRegexForUrl(listingUrl));
                        MatchCollection matches = regex.Matches(html);

                        if (matches.Count > 0)
                        {
                            foreach (Match match in matches)
                            {
                                if (match.Success)
                                {
                                    
                                    foreach(VersionStructDefault version in versionDefaultList) {
                                        // Slashes on both sides keep version "10" from matching a
                                        // path segment "100"; every candidate that passes the text
                                        // check costs one extra HTTP request.
                                        if (match.Value.Contains("/" + version.version + "/") && VersionsWithPaths(listingUrl + "/" + version.version))
                                        {
                                            AplsValues.ValueListItems.Add(version.version);
                                        }
                                    }
                                }
                            }
                        }

                        stream.Close();
                        stream.Dispose();
                    }

                    // The final-version combo gets a cloned list, so the two combos are not bound
                    // to the same list object with one shared current position.
                    AplsValuesClone = AplsValues.Clone();

                    // Assigning DataSource can raise the selection events wired in the designer,
                    // which in turn reload the initial and final patch combos.
                    this.CB_INI_VERSION.DataSource = AplsValues.ValueListItems;
                    this.CB_END_VERSION.DataSource = AplsValuesClone.ValueListItems;
                }
                #endregion
                #region Web
                else if (this.CH_WEB.Checked == true)
                {
                    ValueList AplsValues = new ValueList();
                    ValueList AplsValuesClone = new ValueList();

                    // Same as the pre-release branch, but against WEB_REP_SVN.
                    string listingUrl = this.GetConfigValue("WEB_REP_SVN") + AplName;
                    HttpWebRequest webRequestHTML = (HttpWebRequest)WebRequest.Create(listingUrl);
                    using (HttpWebResponse responseHTML = (HttpWebResponse)webRequestHTML.GetResponse())
                    using (StreamReader stream = new StreamReader(responseHTML.GetResponseStream()))
                    {
                        string html = stream.ReadToEnd();
                        Regex regex = new Regex(GetDirectoryListingRegexForUrl(listingUrl));
                        MatchCollection matches = regex.Matches(html);

                        if (matches.Count > 0)
                        {
                            foreach (Match match in matches)
                            {
                                if (match.Success)
                                {
                                    foreach (VersionStructDefault version in versionDefaultList)
                                    {
                                        if (match.Value.Contains("/" + version.version + "/") && VersionsWithPaths(listingUrl + "/" + version.version))
                                        {
                                            AplsValues.ValueListItems.Add(version.version);
                                        }
                                    }
                                }
                            }
                        }

                        stream.Close();
                        stream.Dispose();
                    }

                    AplsValuesClone = AplsValues.Clone();
                    this.CB_INI_VERSION.DataSource = AplsValues.ValueListItems;
                    this.CB_END_VERSION.DataSource = AplsValuesClone.ValueListItems;
                }
                #endregion

            }
            catch (Exception ex)
            {
                // Any network or parse failure is only logged, and the combos keep their previous
                // contents.
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.LoadVersionsForAplInRow.001 (Line:" + new StackFrame(0, true).GetFileLineNumber() + ") - " + ex.Message, EventLogEntryType.Warning, "ERR");
            }
        }

        /// <summary>
        /// Fills the initial patch combo from the listing of AplName/Version in the selected
        /// repository, adding the catalog patch name for each folder that normalises to one, by the
        /// same rules as VersionsWithPaths.
        /// </summary>
        private void LoadPatchsForAplInRow(string AplName, string Version)
        {
            try
            {
                #region Pre Release
                if (this.CH_PRE_REL.Checked == true)
                {
                    ValueList AplsValues = new ValueList();

                    // Version is the combo's text; an empty text gives a URL ending in "/", that
                    // is, the product listing itself.
                    string listingUrl = this.GetConfigValue("WEB_REP_PREREL") + AplName + "/" + Version;
                    HttpWebRequest webRequestHTML = (HttpWebRequest)WebRequest.Create(listingUrl);
                    using (HttpWebResponse responseHTML = (HttpWebResponse)webRequestHTML.GetResponse())
                    using (StreamReader stream = new StreamReader(responseHTML.GetResponseStream()))
                    {
                        string html = stream.ReadToEnd();
                        Regex regex = new Regex(GetDirectoryListingRegexForUrl(listingUrl));
                        MatchCollection matches = regex.Matches(html);

                        if (matches.Count > 0)
                        {
                            foreach (Match match in matches)
                            {
                                if (match.Success)
                                {
                                    string[] link = match.Value.Split('/');
                                    if (link.Count() > 3)
                                    {
                                        string[] match_patch = link[link.Length - 2].Split('.');
                                        if (match_patch.Count() == 1)
                                        {
                                            if (this.patchDefaultList.Exists(p => p.patch == match_patch[0]))
                                            {
                                                // The catalog entry's name is added, so the combo
                                                // shows the normalised form such as "005" even when
                                                // the remote folder is named "1.0.5".
                                                AplsValues.ValueListItems.Add(this.patchDefaultList[this.patchDefaultList.FindIndex(p => p.patch == match_patch[0])].patch);
                                            }
                                        }
                                        else if (match_patch.Count() > 2)
                                        {
                                            string patch = match_patch[2].PadLeft(3, '0');
                                            if (this.patchDefaultList.Exists(p => p.patch == patch))
                                            {
                                                AplsValues.ValueListItems.Add(this.patchDefaultList[this.patchDefaultList.FindIndex(p => p.patch == patch)].patch);
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        stream.Close();
                        stream.Dispose();
                    }

                    // Each call sets a fresh list as the DataSource, so patches from a previously
                    // chosen version do not remain.
                    this.CB_INI_PATCH.DataSource = AplsValues.ValueListItems;
                }
                #endregion
                #region Web
                else if (this.CH_WEB.Checked == true)
                {
                    ValueList AplsValues = new ValueList();

                    // SVN source: same parsing, against WEB_REP_SVN.
                    string listingUrl = this.GetConfigValue("WEB_REP_SVN") + AplName + "/" + Version;
                    HttpWebRequest webRequestHTML = (HttpWebRequest)WebRequest.Create(listingUrl);
                    using (HttpWebResponse responseHTML = (HttpWebResponse)webRequestHTML.GetResponse())
                    using (StreamReader stream = new StreamReader(responseHTML.GetResponseStream()))
                    {
                        string html = stream.ReadToEnd();
                        Regex regex = new Regex(GetDirectoryListingRegexForUrl(listingUrl));
                        MatchCollection matches = regex.Matches(html);

                        if (matches.Count > 0)
                        {
                            foreach (Match match in matches)
                            {
                                if (match.Success)
                                {
                                    string[] link = match.Value.Split('/');
                                    if (link.Count() > 3)
                                    {
                                        string[] match_patch = link[link.Length - 2].Split('.');
                                        if (match_patch.Count() == 1)
                                        {
                                            if (this.patchDefaultList.Exists(p => p.patch == match_patch[0]))
                                            {
                                                AplsValues.ValueListItems.Add(this.patchDefaultList[this.patchDefaultList.FindIndex(p => p.patch == match_patch[0])].patch);
                                            }
                                        }
                                        else if (match_patch.Count() > 2)
                                        {
                                            string patch = match_patch[2].PadLeft(3, '0');
                                            if (this.patchDefaultList.Exists(p => p.patch == patch))
                                            {
                                                AplsValues.ValueListItems.Add(this.patchDefaultList[this.patchDefaultList.FindIndex(p => p.patch == patch)].patch);
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        stream.Close();
                        stream.Dispose();
                    }

                    this.CB_INI_PATCH.DataSource = AplsValues.ValueListItems;
                }
                #endregion
            }
            catch (Exception ex)
            {
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.LoadPatchsForAplInRow.001 (Line:" + new StackFrame(0, true).GetFileLineNumber() + ") - " + ex.Message, EventLogEntryType.Warning, "ERR");
            }
        }

        /// <summary>
        /// Mirror of LoadPatchsForAplInRow for the final version; it fills CB_END_PATCH.
        /// </summary>
        private void LoadEndPatchsForAplInRow(string AplName, string Version)
        {
            try
            {
                #region Pre Release
                if (this.CH_PRE_REL.Checked == true)
                {
                    ValueList AplsValues = new ValueList();

                    string listingUrl = this.GetConfigValue("WEB_REP_PREREL") + AplName + "/" + Version;
                    HttpWebRequest webRequestHTML = (HttpWebRequest)WebRequest.Create(listingUrl);
                    using (HttpWebResponse responseHTML = (HttpWebResponse)webRequestHTML.GetResponse())
                    using (StreamReader stream = new StreamReader(responseHTML.GetResponseStream()))
                    {
                        string html = stream.ReadToEnd();
                        Regex regex = new Regex(GetDirectoryListingRegexForUrl(listingUrl));
                        MatchCollection matches = regex.Matches(html);

                        if (matches.Count > 0)
                        {
                            foreach (Match match in matches)
                            {
                                if (match.Success)
                                {
                                    string[] link = match.Value.Split('/');
                                    if (link.Count() > 3)
                                    {
                                        string[] match_patch = link[link.Length - 2].Split('.');
                                        if (match_patch.Count() == 1)
                                        {
                                            if (this.patchDefaultList.Exists(p => p.patch == match_patch[0]))
                                            {
                                                AplsValues.ValueListItems.Add(this.patchDefaultList[this.patchDefaultList.FindIndex(p => p.patch == match_patch[0])].patch);
                                            }
                                        }
                                        else if (match_patch.Count() > 2)
                                        {
                                            string patch = match_patch[2].PadLeft(3, '0');
                                            if (this.patchDefaultList.Exists(p => p.patch == patch))
                                            {
                                                AplsValues.ValueListItems.Add(this.patchDefaultList[this.patchDefaultList.FindIndex(p => p.patch == patch)].patch);
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        stream.Close();
                        stream.Dispose();
                    }

                    this.CB_END_PATCH.DataSource = AplsValues.ValueListItems;
                }
                #endregion
                #region Web
                else if (this.CH_WEB.Checked == true)
                {
                    ValueList AplsValues = new ValueList();

                    string listingUrl = this.GetConfigValue("WEB_REP_SVN") + AplName + "/" + Version;
                    HttpWebRequest webRequestHTML = (HttpWebRequest)WebRequest.Create(listingUrl);
                    using (HttpWebResponse responseHTML = (HttpWebResponse)webRequestHTML.GetResponse())
                    using (StreamReader stream = new StreamReader(responseHTML.GetResponseStream()))
                    {
                        string html = stream.ReadToEnd();
                        Regex regex = new Regex(GetDirectoryListingRegexForUrl(listingUrl));
                        MatchCollection matches = regex.Matches(html);

                        if (matches.Count > 0)
                        {
                            foreach (Match match in matches)
                            {
                                if (match.Success)
                                {
                                    string[] link = match.Value.Split('/');
                                    if (link.Count() > 3)
                                    {
                                        string[] match_patch = link[link.Length - 2].Split('.');
                                        if (match_patch.Count() == 1)
                                        {
                                            if (this.patchDefaultList.Exists(p => p.patch == match_patch[0]))
                                            {
                                                AplsValues.ValueListItems.Add(this.patchDefaultList[this.patchDefaultList.FindIndex(p => p.patch == match_patch[0])].patch);
                                            }
                                        }
                                        else if (match_patch.Count() > 2)
                                        {
                                            string patch = match_patch[2].PadLeft(3, '0');
                                            if (this.patchDefaultList.Exists(p => p.patch == patch))
                                            {
                                                AplsValues.ValueListItems.Add(this.patchDefaultList[this.patchDefaultList.FindIndex(p => p.patch == patch)].patch);
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        stream.Close();
                        stream.Dispose();
                    }

                    this.CB_END_PATCH.DataSource = AplsValues.ValueListItems;
                }
                #endregion
            }
            catch (Exception ex)
            {
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.LoadEndPatchsForAplInRow.001 (Line:" + new StackFrame(0, true).GetFileLineNumber() + ") - " + ex.Message, EventLogEntryType.Warning, "ERR");
            }
        }

        /// <summary>
        /// Joins every digit in str and parses the result, so "10.2" + "005" gives "102005", which
        /// is 102005. No digits gives -1; a null str, or a digit run too large for int (above
        /// 2147483647), throws and also gives -1.
        /// </summary>
        private int GetStringToNumber(string str)
        {
            try
            {
                string NumberFiltred = string.Empty;
                int Result = -1;
                for (int i = 0; i < str.Length; i++)
                {
                    if (Char.IsDigit(str[i]))
                        NumberFiltred += str[i];
                }

                if (NumberFiltred.Length > 0)
                    Result = int.Parse(NumberFiltred);

                return Result;
            }
            catch (Exception)
            {
                return -1;
            }
        }

        /// <summary>
        /// Runs the download. It checks the chosen range and optionally empties the local
        /// 000_ToInstall folder. Then, for every catalog version and patch whose combined number
        /// lies in the range and exists remotely, it downloads and extracts the zip into that
        /// folder. Last, it removes any PACKAGE_INFO folder.
        /// </summary>
        private void DownloadBinariesToInstall()
        {
            try
            {
                //-- Get Urls...
                string WEB_PATCHS = this.GetConfigValue("WEB_REP_SVN") + productName;
                // Both base URLs are built up front; which one is used depends on the radio button
                // that is checked when the loop runs.
                string WEB_PRE_PATCHS = this.GetConfigValue("WEB_REP_PREREL") + productName;

                //-- Calculate Initial Package...
                long iniPackage = GetStringToNumber(this.CB_INI_VERSION.Text + this.CB_INI_PATCH.Text);

                //-- Calculate Endd Package...
                long endPackage = GetStringToNumber(this.CB_END_VERSION.Text + this.CB_END_PATCH.Text);

                #region VERIFY LOCAL TOINSTALL FOLDER
                // The target folder is INSTALL_FOLDER\TO_INSTALL_FOLDER\product\000_ToInstall,
                // built from the settings and the product name.
                DirectoryInfo INSTALL_LOCAL_DirectoryFolder = new DirectoryInfo(GetConfigValue("INSTALL_FOLDER") + "\\" + GetConfigValue("TO_INSTALL_FOLDER") + "\\" + productName + "\\000_ToInstall");
                #endregion

                #region VERIFY_VERSION_BETWEEN_DOWNLOAD
                // Bounds are compared as numbers, so the order holds only when every version and
                // every patch supplies the same number of digits; for example "10.2"+"005"
                // (102005) correctly comes before "10.3"+"001" (103001).
                if (iniPackage > endPackage)
                {
                    // The splash is closed before each message box so that the dialog is not
                    // hidden behind it.
                    SyraZo.SplashScreen.SplashScreen.CloseForm();
                    MessageBox.Show("A versão inicial é superior a versão final!\nRever versões para download...", "Erro nas versões...", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                    return;
                }

                #endregion

                #region CLEAN_TOINSTALL_FOLDER
                // Cleaning asks for confirmation first; answering No ends the whole download, not
                // just the cleanup.
                if (this.CH_CLEAN_TO_INSTALL_FOLDER.Checked)
                {
                    SyraZo.SplashScreen.SplashScreen.CloseForm();
                    DialogResult CleanQuestion = MessageBox.Show("Tem a certeza que pretende limpar a pasta ToInstall ??", "Limpar Pasta ToInstall?", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if(CleanQuestion == DialogResult.No)
                    {                        
                        return;
                    }
                    else if(CleanQuestion == DialogResult.Yes)
                    {
                        // The splash is shown again for the long-running part once the user
                        // confirms.
                        SyraZo.SplashScreen.SplashScreen.ShowSplashScreen(user_LOGIN);
                        if (INSTALL_LOCAL_DirectoryFolder.Exists)
                        {
                            foreach (DirectoryInfo dir in INSTALL_LOCAL_DirectoryFolder.GetDirectories())
                            {
                                // Attributes are reset first so that read-only or hidden files do
                                // not block DeleteDirectory.
                                RecursiveSetAtri(dir.FullName);
                                FileSystem.DeleteDirectory(dir.FullName, DeleteDirectoryOption.DeleteAllContents);
                            }

                            foreach (FileInfo fi in INSTALL_LOCAL_DirectoryFolder.GetFiles())
                            {
                                fi.Delete();
                            }
                        }
                    }
                    else
                        return;
                }


                // The folder is created after the cleanup, so the extraction target exists even on
                // a first run.
                if (!INSTALL_LOCAL_DirectoryFolder.Exists)
                    INSTALL_LOCAL_DirectoryFolder.Create();
                #endregion

                #region DOWNLOAD_FILES_TO_OFLINEPACKAGE

                // Versions are the outer loop and patches the inner one, both in catalog order;
                // extraction overwrites existing files, so for files shared by several archives
                // the last one extracted wins.
                foreach (VersionStructDefault version in versionDefaultList)
                {
                    foreach (PatchStructDefault patch in patchDefaultList)
                    {
                        // Each candidate is numbered the same way as the bounds, so with bounds
                        // 102001 to 102010, patch "005" of version "10.2" (102005) is included.
                        long Patch = GetStringToNumber(version.version + patch.patch);
                        if (Patch >= iniPackage && Patch <= endPackage)
                        {
                            if (this.CH_PRE_REL.Checked)
                            {
                                // Each pre-release candidate takes two listing requests: one
                                // confirms that the patch exists, the other gets its remote folder
                                // name, which DownloadPreRelPatch passes to the service.
                                if (PatchExists(WEB_PRE_PATCHS + "/" + version.version, patch.patch))
                                {
                                    string patchName = GetPatchNameWeb(WEB_PRE_PATCHS + "/" + version.version, patch.patch); 
                                    DownloadPreRelPatch(version.version, patchName, INSTALL_LOCAL_DirectoryFolder.FullName);
                                }
                            }
                            else if (this.CH_WEB.Checked)
                            {
                                if (PatchExists(WEB_PATCHS + "/" + version.version, patch.patch))
                                {
                                    // The SVN URL is built from the catalog patch name, such as
                                    // base/10.2/005, and DownloadWebPatch then appends
                                    // /005_WS.zip.
                                    DownloadWebPatch(WEB_PATCHS + "/" + version.version + "/" + patch.patch, INSTALL_LOCAL_DirectoryFolder.FullName, patch.patch);
                                }
                            }
                        }
                    }
                }

                //-- Clean PACKAGE_INFO
                foreach (DirectoryInfo dir in INSTALL_LOCAL_DirectoryFolder.GetDirectories("PACKAGE_INFO"))
                {
                    // Removes any top-level PACKAGE_INFO folder left after extraction, resetting
                    // its attributes first as in the cleanup above.
                    if (dir.Name.ToUpper() == "PACKAGE_INFO")
                    {
                        RecursiveSetAtri(dir.FullName);
                        FileSystem.DeleteDirectory(dir.FullName, DeleteDirectoryOption.DeleteAllContents);
                    }
                }
                #endregion

                SyraZo.SplashScreen.SplashScreen.CloseForm();
                MessageBox.Show("Download efetuado com sucesso!", "Download dos binarios...", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            catch (Exception ex)
            {
                // Any failure, such as a listing error other than 404 or a failed download or
                // extraction, stops the loop; archives already extracted stay in the folder.
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.DownloadBinariesToInstall.001 (Line:" + new StackFrame(0, true).GetFileLineNumber() + ") - " + ex.Message, EventLogEntryType.Warning, "ERR");
                SyraZo.SplashScreen.SplashScreen.CloseForm();
                MessageBox.Show("Erro no download dos binarios!\n" + ex.Message, "Download dos binarios...", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Downloads inOrigin/inPatch/inPatch_WS.zip into inDestination, extracts it there and
        /// deletes the zip.
        /// </summary>
        private void DownloadWebPatch(string inOrigin, string inDestination, string inPatch)
        {
            string urlPath = inOrigin + "/" + inPatch + "_WS.zip";
            string fileName = "";
            try
            {
                // The local file name is the last URL segment containing ".zip", for example
                // "005_WS.zip".
                String[] link = urlPath.Split('/');
                foreach (String ins in link)
                {
                    if (ins.Contains(".zip"))
                    {
                        fileName = ins;
                    }
                }
            }
            catch { }

            WebClient webDownloader = new WebClient();
            // ProxySettings also resets the process default proxy; in PAC mode, the lookup is for
            // inOrigin.
            webDownloader.Proxy = this.ProxySettings(inOrigin);

            using (webDownloader)
            {
                webDownloader.DownloadFile(urlPath, inDestination + "\\" + fileName);
            }

            FileInfo fileToDecompress = new FileInfo(inDestination + "\\" + fileName);

            // The zip is deleted only after a successful extraction; if Decompress throws, the zip
            // stays in the folder.
            if (fileToDecompress.Exists)
            {
                Decompress(fileToDecompress, inDestination);
                fileToDecompress.Delete();
            }
        }

        /// <summary>
        /// Asks the Service1 web service for the URL of the pre-release zip for this product,
        /// version, remote patch folder name and machine name, then downloads and extracts it the
        /// same way as DownloadWebPatch.
        /// </summary>
        private void DownloadPreRelPatch(string inVersion, string inPatch, string inDestination)
        {
            Service1 WSDL = new Service1();
            // The timeout is in milliseconds: 1000000000 ms is about 11.6 days, so the call in
            // effect waits as long as the server takes.
            WSDL.Timeout = 1000000000;
            string urlPath = WSDL.GetUrlZipPatchBinariesPreRelease(productName, inVersion, inPatch, Environment.MachineName);
            string fileName = "";
            try
            {
                String[] link = urlPath.Split('/');
                foreach (String ins in link)
                {
                    if (ins.Contains(".zip"))
                    {
                        fileName = ins;
                    }
                }
            }
            catch { }

            WebClient webDownloader = new WebClient();
            // The proxy is chosen for the service URL, not for the zip URL the service returns.
            webDownloader.Proxy = this.ProxySettings(WSDL.Url);

            using (webDownloader)
            {
                webDownloader.DownloadFile(urlPath, inDestination + "\\" + fileName);
            }

            FileInfo fileToDecompress = new FileInfo(inDestination + "\\" + fileName);

            if (fileToDecompress.Exists)
            {
                Decompress(fileToDecompress, inDestination);
                fileToDecompress.Delete();
            }
        }

        /// <summary>
        /// Checks every entry path before extracting anything, so an archive with any entry that
        /// resolves outside unzipFolder throws IOException and writes no files.
        /// </summary>
        public static void Decompress(FileInfo fi, string unzipFolder)
        {
            string baseFolder = Path.GetFullPath(unzipFolder);
            // The trailing separator on the prefix stops a sibling folder such as C:\T2 from
            // passing a check against C:\T.
            string basePrefix = baseFolder.EndsWith(Path.DirectorySeparatorChar.ToString()) ? baseFolder : baseFolder + Path.DirectorySeparatorChar;

            using (ZipFile unzip = ZipFile.Read(fi.FullName))
            {
                // DotNetZip treats -1 as turning parallel deflate off.
                unzip.ParallelDeflateThreshold = -1;

                foreach (ZipEntry entry in unzip)
                {
                    // Zip entry names use '/', so they are converted before combining; GetFullPath
                    // then resolves any ".." segments, so "../x.dll" under C:\T becomes C:\x.dll
                    // and fails the check.
                    string entryName = entry.FileName.Replace('/', Path.DirectorySeparatorChar);
                    string target = Path.GetFullPath(Path.Combine(baseFolder, entryName));
                    // The equality case lets through an entry that resolves to the folder itself,
                    // such as a "./" directory entry.
                    if (!target.StartsWith(basePrefix, StringComparison.OrdinalIgnoreCase) &&
                        !string.Equals(target, baseFolder, StringComparison.OrdinalIgnoreCase))
                    {
                        throw new IOException("Zip entry \"" + entry.FileName + "\" resolves outside the extraction folder.");
                    }
                }

                // Files that already exist are overwritten without prompting.
                unzip.ExtractAll(unzipFolder, ExtractExistingFileAction.OverwriteSilently);
            }
        }

        /// <summary>
        /// Sets Normal attributes on the directory, on each file in it and, recursively, on each
        /// subdirectory, clearing flags such as ReadOnly so the tree can be deleted.
        /// </summary>
        public static void RecursiveSetAtri(String path)
        {
            DirectoryInfo FilesHere = new DirectoryInfo(path);
            FilesHere.Attributes = FileAttributes.Normal;

            foreach (FileInfo fi in FilesHere.GetFiles())
            {
                fi.Attributes = FileAttributes.Normal;

            }
            foreach (DirectoryInfo di in FilesHere.GetDirectories())
            {
                RecursiveSetAtri(di.FullName);
            }
        }

        #region EVENTS

        /// <summary>
        /// CheckedChanged fires both for the newly checked radio button and for the one being
        /// unchecked; only the checked one reloads, so a switch reloads the versions once.
        /// </summary>
        private void CH_PRE_REL_CheckedChanged(object sender, EventArgs e)
        {
            if (this.CH_PRE_REL.Checked == true)
            {
                SyraZo.SplashScreen.SplashScreen.ShowSplashScreen(user_LOGIN);
                // The two buttons share a group box, so this assignment normally finds CH_WEB
                // already unchecked and triggers no second reload.
                this.CH_WEB.Checked = false;
                this.LoadVersionsForAplInRow(productName);
                SyraZo.SplashScreen.SplashScreen.CloseForm();
            }
        }

        private void CH_WEB_CheckedChanged(object sender, EventArgs e)
        {
            // Same as CH_PRE_REL_CheckedChanged, for the SVN source.
            if (this.CH_WEB.Checked == true)
            {
                SyraZo.SplashScreen.SplashScreen.ShowSplashScreen(user_LOGIN);
                this.CH_PRE_REL.Checked = false;
                this.LoadVersionsForAplInRow(productName);
                SyraZo.SplashScreen.SplashScreen.CloseForm();
            }
        }

        /// <summary>
        /// Fires whenever the selected value changes, including when LoadVersionsForAplInRow
        /// rebinds the list; the patch list is rebuilt from the combo's text.
        /// </summary>
        private void CB_INI_VERSION_SelectedValueChanged(object sender, EventArgs e)
        {
            SyraZo.SplashScreen.SplashScreen.ShowSplashScreen(user_LOGIN);
            this.LoadPatchsForAplInRow(productName, this.CB_INI_VERSION.Text);
            SyraZo.SplashScreen.SplashScreen.CloseForm();
        }

        /// <summary>
        /// Uses SelectedIndexChanged instead of SelectedValueChanged, and reloads the final patch
        /// combo.
        /// </summary>
        private void CB_END_VERSION_SelectedIndexChanged(object sender, EventArgs e)
        {
            SyraZo.SplashScreen.SplashScreen.ShowSplashScreen(user_LOGIN);
            this.LoadEndPatchsForAplInRow(productName, this.CB_END_VERSION.Text);
            SyraZo.SplashScreen.SplashScreen.CloseForm();
        }


        /// <summary>
        /// DownloadBinariesToInstall closes and reopens the splash around its dialogs; the
        /// CloseForm call here also covers its early returns.
        /// </summary>
        private void BT_DOWNLOAD_Click(object sender, EventArgs e)
        {
            SyraZo.SplashScreen.SplashScreen.ShowSplashScreen(user_LOGIN);
            this.DownloadBinariesToInstall();
            SyraZo.SplashScreen.SplashScreen.CloseForm();
        }

        #endregion

    }
}
