/*
 * Prepares products for IIS installation: for each product ticked in the grid it can first
 * download a deployment XML from a web service through configured proxy settings, then stage files
 * in the product's 000_PreInstall folder under INSTALL_FOLDER\TO_INSTALL_FOLDER. Staging copies
 * matching base-config folders and the 000_ToInstall content, applies global variables and
 * dictionary replacements to the staged configs, overlays them on the deployable folders and
 * deletes the staged copy. Paths and switches come from GetConfigValue, product definitions from
 * productList, and the silent-mode checkbox decides some dialogs. Separate helpers compare IIS
 * sites and virtual directories with install folders and move virtual-directory folders into
 * nested paths.
 */
using System;
using System.IO;
using System.Xml;
using System.Linq;
using System.Windows.Forms;
using System.Web.Services;
using System.Diagnostics;
using System.Net;
using Microsoft.Win32;
using SyraZo.SplashScreen;
using Infragistics.Win.UltraWinGrid;
using Microsoft.Web.Administration;

namespace SyraZo.Tools.ConfigDeployIIS
{
    public partial class Form_Install_IIS_V3 : Form
    {
        /// <summary>
        /// True only when the named site has an application at "/" plus VirtualDir with backslashes
        /// turned into slashes, that application has exactly one virtual directory, and its
        /// physical path equals InstallFolder + "\" + VirtualDir as an exact, case-sensitive
        /// string. Example: InstallFolder "D:\Web" and VirtualDir "Api\V1" look up application
        /// "/Api/V1" and expect "D:\Web\Api\V1"; "d:\web\Api\V1" or a trailing backslash gives
        /// false.
        /// </summary>
        private bool VerifyVirtualDirInstallFolderExists(String SiteName, String VirtualDir, String InstallFolder)
        {
            try
            {
                // Returns early only when all three are empty; if just one or two are empty the
                // lookup still runs, and any exception it raises is logged and gives false.
                if (String.IsNullOrEmpty(SiteName) && String.IsNullOrEmpty(InstallFolder) && String.IsNullOrEmpty(VirtualDir))
                {
                    return false;
                }

                using (ServerManager serverManager = new ServerManager())
                {
                    Site site = serverManager.Sites[SiteName];
                    Microsoft.Web.Administration.Application application = site.Applications["/" + VirtualDir.Replace("\\", "/")];
                    // With zero or several virtual directories no path is compared and the result
                    // is false.
                    if (application.VirtualDirectories.Count == 1)
                    {
                        if (application.VirtualDirectories[0].PhysicalPath == InstallFolder + "\\" + VirtualDir)
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    serverManager.Dispose();
                    GC.Collect();

                    return false;
                }
            }
            catch (Exception e)
            {
                // Any exception while reading IIS configuration is written to the event viewer as
                // a warning and reported as false, so a caller sees an error the same way as a
                // mismatch.
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.VerifyWebSiteExists.001 (Line:" + new StackFrame(0, true).GetFileLineNumber() + ") - " + e.Message, EventLogEntryType.Warning, "ERR");
                return false;
            }
        }

        /// <summary>
        /// Scans every IIS site and returns true at the first one whose first application's first
        /// virtual directory has a physical path exactly equal to InstallFolder, compared
        /// case-sensitively and without trimming slashes. Other applications and virtual
        /// directories of a site are not looked at.
        /// </summary>
        private bool VerifyWebSiteInstallFolderExists(String InstallFolder)
        {
            try
            {
                if (String.IsNullOrEmpty(InstallFolder))
                {
                    return false;
                }
                bool isInstallFolder = false;
                using (ServerManager serverManager = new ServerManager())
                {
                    foreach (Site site in serverManager.Sites)
                    {
                        GC.Collect();
                        // A site with no applications or no virtual directories throws here; the
                        // catch then returns false for the whole scan, even if a later site would
                        // have matched.
                        if (site.Applications[0].VirtualDirectories[0].PhysicalPath == InstallFolder)
                        {
                            isInstallFolder = true;
                            break;
                        }
                    }
                    serverManager.Dispose();
                    GC.Collect();
                }
                return isInstallFolder;
            }
            catch (Exception e)
            {
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.VerifyWebSiteExists.001 (Line:" + new StackFrame(0, true).GetFileLineNumber() + ") - " + e.Message, EventLogEntryType.Warning, "ERR");
                return false;
            }
        }

        /// <summary>
        /// Checks only the local disk, not IIS: true when the folder install_folder\virtual_dir
        /// exists. Example: "D:\Web" and "Api" test "D:\Web\Api". Any exception while building or
        /// testing the path is logged and gives false.
        /// </summary>
        private bool VerifyVirtualDirExistsLocaly(string product, string install_folder, string virtual_dir)
        {
            try
            {
                DirectoryInfo DIR_TESTE = new DirectoryInfo(install_folder + "\\" + virtual_dir);
                if (DIR_TESTE.Exists)
                {
                    return true;
                }
                return false;
            }
            catch (Exception e)
            {
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.VerifyWebSiteExists.001 (Line:" + new StackFrame(0, true).GetFileLineNumber() + ") - " + e.Message, EventLogEntryType.Warning, "ERR");
                return false;
            }
        }

        /// <summary>
        /// Drives preparation from the product grid: each row whose SELECTED cell reads "True" is
        /// handled in grid order by downloading its deployment XML, calling LoadDeployInfoBase,
        /// then PrepareProduct. The download runs first so PrepareProduct finds the fresh
        /// DEPLOY_CLIENT.XML written into 000_BaseConfigs. An exception that reaches this method's
        /// catch ends the loop, so later selected rows are skipped, and is logged to the event
        /// viewer.
        /// </summary>
        private void PrepareProductsForInstall()
        {
            try
            {
                bool hasSelected = false;
                foreach (UltraGridRow row in UG_PRODUCTS.Rows)
                {
                    // The null check keeps ToString from failing on a row with no value; a true
                    // boolean prints as "True", so any other text counts as not selected.
                    if (row.Cells["SELECTED"].Value != null && row.Cells["SELECTED"].Value.ToString() == "True")
                    {
                        DownloadDeployForProduct(row.Cells["Product"].Value.ToString());
                        LoadDeployInfoBase(row.Cells["Product"].Value.ToString());
                        PrepareProduct(row.Cells["Product"].Value.ToString());
                        hasSelected = true;
                    }
                }
                if (!hasSelected)
                {
                    MessageBox.Show("No product as selected to prepare!!", "Validation!", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                }
                else
                {
                    // In normal mode PrepareProduct already shows a message per product, so this
                    // summary box appears only in silent mode.
                    if (CH_SILENT_MODE_MULTI_PRODUCT.Checked)
                    {
                        MessageBox.Show("Preparation completed for all products!!", "Completed!", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                    }
                }
            }
            catch (Exception e)
            {
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.PrepareProductsForInstall.001 (Line:" + new StackFrame(0, true).GetFileLineNumber() + ") - " + e.Message, EventLogEntryType.Warning, "ERR");
            }
        }

        /// <summary>
        /// Builds the proxy for a web service call from config keys and also changes process-wide
        /// settings: Expect100Continue can be switched off, and WebRequest.DefaultWebProxy is
        /// replaced whenever a proxy is built, which affects every later WebRequest in the process.
        /// proxy_is_auto_script_config must be exactly "false" for a fixed proxy or exactly "true"
        /// for a PAC script; any other value, or a missing URL, returns an empty WebProxy and
        /// leaves the default proxy unchanged.
        /// </summary>
        private WebProxy ProxySettings(String URL_WS)
        {
            try
            {
                String proxy_url = GetConfigValue("proxy_url");
                String proxy_port = GetConfigValue("proxy_port");
                String proxy_domain = GetConfigValue("proxy_domain");
                String proxy_user = GetConfigValue("proxy_user");
                String proxy_pwd = GetConfigValue("proxy_userpwd");
                String proxy_is_auto_script_config = GetConfigValue("proxy_is_auto_script_config");
                String expect100Continue = GetConfigValue("expect100Continue");

                // Switched off only when the value is "FALSE" in any letter case; a failure here,
                // for instance on a null value, is swallowed so proxy setup still runs.
                try
                {
                    if (expect100Continue.ToUpper() == "FALSE")
                    {
                        ServicePointManager.Expect100Continue = false;
                    }
                }
                catch
                {
                }

                try
                {
                    if (proxy_is_auto_script_config == "false")
                    {
                        if (!String.IsNullOrEmpty(proxy_url))
                        {
                            WebProxy myProxy = new WebProxy();
                            myProxy.Address = new Uri(proxy_url + ":" + proxy_port);

                            // Credentials need both user and password; the domain is used only
                            // when all three are set. With no user or no password the proxy gets
                            // no credentials.
                            if (!String.IsNullOrEmpty(proxy_domain) && !String.IsNullOrEmpty(proxy_user) && !String.IsNullOrEmpty(proxy_pwd))
                            {
                                myProxy.Credentials = new NetworkCredential(proxy_user, proxy_pwd, proxy_domain);
                            }
                            else if (!String.IsNullOrEmpty(proxy_user) && !String.IsNullOrEmpty(proxy_pwd))
                            {
                                myProxy.Credentials = new NetworkCredential(proxy_user, proxy_pwd);
                            }

                            WebRequest.DefaultWebProxy = myProxy;

                            return myProxy;
                        }
                    }
                    else if (proxy_is_auto_script_config == "true")
                    {
                        if (!String.IsNullOrEmpty(proxy_url) && !String.IsNullOrEmpty(URL_WS))
                        {
                            // In this mode proxy_url is the address of the PAC script, not of a
                            // proxy; the script is evaluated for the destination URL to pick the
                            // proxy.
                            String proxy_url_teste = Form_Install_IIS_V3.GetProxyForUrlUsingPac(URL_WS, proxy_url);
                            WebProxy myProxy = new WebProxy(proxy_url_teste);

                            if (!String.IsNullOrEmpty(proxy_domain) && !String.IsNullOrEmpty(proxy_user) && !String.IsNullOrEmpty(proxy_pwd))
                            {
                                myProxy.Credentials = new NetworkCredential(proxy_user, proxy_pwd, proxy_domain);
                            }
                            else if (!String.IsNullOrEmpty(proxy_user) && !String.IsNullOrEmpty(proxy_pwd))
                            {
                                myProxy.Credentials = new NetworkCredential(proxy_user, proxy_pwd);
                            }

                            WebRequest.DefaultWebProxy = myProxy;

                            return myProxy;
                        }
                    }

                    // Reached when the mode is neither value or a required URL is empty; an empty
                    // WebProxy has no address, so requests through it go direct.
                    return new WebProxy();
                }
                catch (Exception e)
                {
                    // Errors while building the proxy or evaluating the PAC script land here;
                    // errors reading config land in the outer catch with code 00001. Both log and
                    // return an empty proxy, so the service call is still attempted.
                    LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.ProxySettings.00002 (Line:" + new StackFrame(0, true).GetFileLineNumber() + ") - " + e.Message, EventLogEntryType.Warning, "ERROR");
                    return new WebProxy();
                }
            }
            catch (Exception e)
            {
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.ProxySettings.00001 (Line:" + new StackFrame(0, true).GetFileLineNumber() + ") - " + e.Message, EventLogEntryType.Warning, "ERROR");
                return new WebProxy();
            }
        }

        /// <summary>
        /// Asks WinHTTP, through the PacProxyUsage.Win32Api wrappers, which proxy the PAC script at
        /// PacUri chooses for DestinationUrl, and returns that proxy string, or null when the
        /// lookup fails. Nothing is caught here, so exceptions reach the caller.
        /// </summary>
        public static string GetProxyForUrlUsingPac(string DestinationUrl, string PacUri)
        {
            IntPtr hInternet = PacProxyUsage.Win32Api.WinHttpOpen("User", 0, IntPtr.Zero, IntPtr.Zero, 0);
            PacProxyUsage.Win32Api.WINHTTP_AUTOPROXY_OPTIONS AutoProxyOptions = new PacProxyUsage.Win32Api.WINHTTP_AUTOPROXY_OPTIONS();
            PacProxyUsage.Win32Api.WINHTTP_PROXY_INFO ProxyInfo = new PacProxyUsage.Win32Api.WINHTTP_PROXY_INFO();

            // CONFIG_URL makes WinHTTP fetch and run the script named in lpszAutoConfigUrl.
            AutoProxyOptions.dwFlags = PacProxyUsage.Win32Api.WINHTTP_AUTOPROXY_CONFIG_URL;
            AutoProxyOptions.dwAutoDetectFlags = PacProxyUsage.Win32Api.WINHTTP_AUTO_DETECT_TYPE_DHCP | PacProxyUsage.Win32Api.WINHTTP_AUTO_DETECT_TYPE_DNS_A;
            AutoProxyOptions.lpszAutoConfigUrl = PacUri;

            bool retVal = PacProxyUsage.Win32Api.WinHttpGetProxyForUrl(hInternet, DestinationUrl, ref AutoProxyOptions, ref ProxyInfo);
            // The session handle is closed right after the lookup; the answer is already held in
            // ProxyInfo.
            PacProxyUsage.Win32Api.WinHttpCloseHandle(hInternet);

            if (retVal)
            {
                return ProxyInfo.lpszProxy;
            }
            else
            {
                // The error code goes only to the console; the caller receives null and builds its
                // WebProxy from that value.
                Console.WriteLine("Error: {0}", PacProxyUsage.Win32Api.GetLastError());
                return null;
            }
        }

        /// <summary>
        /// Fetches the deployment XML for one product from the ServiceTools web service and saves
        /// it as DEPLOY_CLIENT.XML in
        /// INSTALL_FOLDER\TO_INSTALL_FOLDER\&lt;product&gt;\000_BaseConfigs, a file PrepareProduct
        /// requires. Nothing happens unless download_deploy_web is exactly "true" and
        /// deploy_version and CLIENT_ID are set, so otherwise a file already in place is used.
        /// Failures are shown in a message box, even in silent mode, and logged.
        /// </summary>
        private void DownloadDeployForProduct(String inProduct)
        {
            try
            {

                if (GetConfigValue("download_deploy_web") == "true" && !String.IsNullOrEmpty(GetConfigValue("deploy_version")) && !String.IsNullOrEmpty(GetConfigValue("CLIENT_ID")))
                {
                    ServiceToolsWS.ServiceTools servico = new ServiceToolsWS.ServiceTools();
                    String errorMessage = "";
                    // The reachability test runs before ProxySettings, so it goes through
                    // WebRequest.DefaultWebProxy as it stands, which an earlier product's
                    // ProxySettings call may already have replaced.
                    if (this.ServiceExists(servico.Url, false, out errorMessage))
                    {
                        servico.Proxy = ProxySettings(servico.Url);
                        XmlNode deploy_result = servico.GetDeployXmlByClientProcutVersion(GetConfigValue("CLIENT_ID"), inProduct, GetConfigValue("deploy_version"));
                        // A null result throws here and is reported by the catch as an
                        // unsuccessful download.
                        if (!String.IsNullOrEmpty(deploy_result.OuterXml))
                        {

                            DirectoryInfo INSTALL_FOLDER = new DirectoryInfo(GetConfigValue("INSTALL_FOLDER") + "\\" + GetConfigValue("TO_INSTALL_FOLDER"));
                            DirectoryInfo DIR_TESTE_ = new DirectoryInfo(INSTALL_FOLDER.FullName + "\\" + inProduct + "\\000_BaseConfigs");
                            // If the product's 000_BaseConfigs folder is missing, the downloaded
                            // XML is dropped without a message; PrepareProduct later stops on that
                            // missing folder.
                            if (DIR_TESTE_.Exists)
                            {
                                // The uppercase name matches the DEPLOY_CLIENT.XML path that
                                // PrepareProduct checks; any old file is deleted before the new
                                // one is saved.
                                FileInfo file_teste_ = new FileInfo(DIR_TESTE_.FullName + "\\" + "deploy_client.xml".ToUpper());
                                if (file_teste_.Exists)
                                {
                                    file_teste_.Delete();
                                }

                                XmlDocument xdocument = new XmlDocument();
                                // Loading the node's OuterXml into an XmlDocument gives a whole
                                // document that can be saved to the file.
                                xdocument.LoadXml(deploy_result.OuterXml);
                                xdocument.Save(file_teste_.FullName);
                            }
                        }
                    }
                    else
                    {
                        MessageBox.Show("Download deploy client was unsuccessful!!", "Download Deploy Client!", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                    }
                }
            }
            catch (Exception e)
            {
                MessageBox.Show("Download deploy client was unsuccessful!! Error:" + e.Message, "Download Deploy Client!", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.DownloadDeployForProduct.001 (Line:" + new StackFrame(0, true).GetFileLineNumber() + ") - " + e.Message, EventLogEntryType.Warning, "ERR");
            }
            return;
        }

        /// <summary>
        /// Probes url with an HTTP request that has a 30-second timeout and returns true only on
        /// status 200. Any other outcome returns false, with errorMessage holding the URL and the
        /// exception text, which is also sent to Trace; when throwExceptions is true it is instead
        /// rethrown wrapped in an Exception carrying that message.
        /// </summary>
        private bool ServiceExists(string url, bool throwExceptions, out string errorMessage)
        {
            try
            {
                errorMessage = string.Empty;
                // For a URL whose request is not an HttpWebRequest the cast yields null, and the
                // next line fails into the general catch, giving false.
                var req = WebRequest.Create(url) as HttpWebRequest;
                req.Timeout = 30000;
                using (var resp = req.GetResponse() as HttpWebResponse)
                {
                    // Error statuses such as 404 or 500 already raise a WebException from
                    // GetResponse; this line turns other success codes, e.g. 204, into a failure
                    // through the general catch.
                    if (resp.StatusCode != HttpStatusCode.OK)
                        throw new Exception("Error locating web service");
                }
            }
            catch (WebException ex)
            {
                errorMessage = string.Format("Error testing connection to web service at \"{0}\":\r\n{1}", url, ex.ToString());
                Trace.TraceError(errorMessage);
                if (throwExceptions)
                    throw new Exception(errorMessage, ex);
                else
                    return false;
            }
            catch (Exception ex)
            {
                errorMessage = string.Format("Error testing connection to web service at \"{0}\":\r\n{1}", url, ex.ToString());
                Trace.TraceError(errorMessage);
                if (throwExceptions)
                    throw new Exception(errorMessage, ex);
                else
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Stages one product for installation. With base =
        /// INSTALL_FOLDER\TO_INSTALL_FOLDER\&lt;product&gt;, it checks in order
        /// INSTALL_FOLDER\&lt;product&gt;, base\000_BaseConfigs, its DEPLOY_CLIENT.XML, and a
        /// DEPLOY_DEFINITION.XML in base\000_BaseConfigs or base\000_ToInstall\000_BaseConfigs; the
        /// first failing check closes the splash, shows a warning, writes the log and returns. It
        /// then fills base\000_PreInstall. Only the final success dialog and the clear-folder
        /// question depend on CH_SILENT_MODE_MULTI_PRODUCT; validation warnings always appear.
        /// </summary>
        private void PrepareProduct(String product)
        {
            // The splash is opened outside the try, and every exit path below closes it before its
            // dialog or return.
            SyraZo.SplashScreen.SplashScreen.ShowSplashScreen(User_LOGIN);
            string log_type_prepare = "PREPARE_INSTALL";
            try
            {
                InsertLog(product, log_type_prepare, "************** STARING **************", "S");
                // This path has no TO_INSTALL_FOLDER part, unlike every later path in this method.
                DirectoryInfo INSTALL_FOLDER = new DirectoryInfo(GetConfigValue("INSTALL_FOLDER") + "\\" + product);
                if (!INSTALL_FOLDER.Exists)
                {
                    InsertLog(product, log_type_prepare, "Directory " + INSTALL_FOLDER.FullName + " doesn't exists!!", "S");
                    InsertLog(product, log_type_prepare, "**************** END ****************", "S");
                    SyraZo.SplashScreen.SplashScreen.CloseForm();
                    MessageBox.Show("Directory " + INSTALL_FOLDER.FullName + " doesn't exists!!", "Validation!", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                    return;
                }

                DirectoryInfo DIR_TESTE = new DirectoryInfo(GetConfigValue("INSTALL_FOLDER") + "\\" + GetConfigValue("TO_INSTALL_FOLDER") + "\\" + product + "\\000_BaseConfigs");
                if (!DIR_TESTE.Exists)
                {
                    InsertLog(product, log_type_prepare, "Directory " + DIR_TESTE.FullName + " doesn't exists!!", "S");
                    InsertLog(product, log_type_prepare, "**************** END ****************", "S");
                    SyraZo.SplashScreen.SplashScreen.CloseForm();
                    MessageBox.Show("Directory " + DIR_TESTE.FullName + " doesn't exists!!", "Validation!", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                    return;
                }
                else
                {
                    // Attributes are reset to Normal so read-only files do not block the
                    // overwriting copies and the deletes further on.
                    RecursiveSetAtri(DIR_TESTE.FullName);
                }

                FileInfo FILE_TESTE = new FileInfo(GetConfigValue("INSTALL_FOLDER") + "\\" + GetConfigValue("TO_INSTALL_FOLDER") + "\\" + product + "\\000_BaseConfigs\\DEPLOY_CLIENT.XML");
                if (!FILE_TESTE.Exists)
                {
                    SyraZo.SplashScreen.SplashScreen.CloseForm();
                    MessageBox.Show("File deploy client " + FILE_TESTE.FullName + " doesn't exists!!", "Validation!", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                    InsertLog(product, log_type_prepare, "FILE DEPLOY CLIENT DOESN'T EXISTS " + FILE_TESTE.FullName, "S");
                    InsertLog(product, log_type_prepare, "**************** END ****************", "S");
                    return;
                }

                FileInfo FILE_TESTE_ = new FileInfo(GetConfigValue("INSTALL_FOLDER") + "\\" + GetConfigValue("TO_INSTALL_FOLDER") + "\\" + product + "\\000_BaseConfigs\\DEPLOY_DEFINITION.XML");
                FileInfo FILE_TESTE_ToInstall = new FileInfo(GetConfigValue("INSTALL_FOLDER") + "\\" + GetConfigValue("TO_INSTALL_FOLDER") + "\\" + product + "\\000_ToInstall\\000_BaseConfigs\\DEPLOY_DEFINITION.XML");
                // Either location satisfies the check; the message names only the 000_BaseConfigs
                // path.
                if (!FILE_TESTE_.Exists && !FILE_TESTE_ToInstall.Exists)
                {
                    SyraZo.SplashScreen.SplashScreen.CloseForm();
                    MessageBox.Show("File deploy definition " + FILE_TESTE_.FullName + " doesn't exists!!", "Validation!", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                    InsertLog(product, log_type_prepare, "FILE DEPLOY DEFINITION DOESN'T EXISTS " + FILE_TESTE_.FullName, "S");
                    InsertLog(product, log_type_prepare, "**************** END ****************", "S");
                    return;
                }

                DIR_TESTE = new DirectoryInfo(GetConfigValue("INSTALL_FOLDER") + "\\" + GetConfigValue("TO_INSTALL_FOLDER") + "\\" + product + "\\000_ToInstall");
                // A newly created 000_ToInstall is empty, yet preparation continues; only an
                // already existing empty folder stops here.
                if (!DIR_TESTE.Exists)
                {
                    DIR_TESTE.Create();
                }
                else
                {
                    RecursiveSetAtri(DIR_TESTE.FullName);
                    if (DIR_TESTE.GetDirectories().Count() < 1 && DIR_TESTE.GetFiles().Count() < 1)
                    {
                        SyraZo.SplashScreen.SplashScreen.CloseForm();
                        MessageBox.Show("Noting to intall in folder " + DIR_TESTE.FullName + " !!", "Validation!", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                        InsertLog(product, log_type_prepare, "NOTHING TO INSTALL IN FOLDER " + DIR_TESTE.FullName, "S");
                        InsertLog(product, log_type_prepare, "**************** END ****************", "S");
                        return;
                    }
                }

                DIR_TESTE = new DirectoryInfo(GetConfigValue("INSTALL_FOLDER") + "\\" + GetConfigValue("TO_INSTALL_FOLDER") + "\\" + product + "\\000_PreInstall");
                if (!DIR_TESTE.Exists)
                {
                    DIR_TESTE.Create();
                }
                else
                {
                    RecursiveSetAtri(DIR_TESTE.FullName);
                    // A non-empty 000_PreInstall is deleted and recreated, after a Yes in normal
                    // mode or without asking in silent mode; the splash is closed before the
                    // question and reopened after Yes.
                    if (DIR_TESTE.GetFiles().Count() > 0 || DIR_TESTE.GetDirectories().Count() > 0)
                    {
                        if (!CH_SILENT_MODE_MULTI_PRODUCT.Checked)
                        {
                            SyraZo.SplashScreen.SplashScreen.CloseForm();
                            DialogResult RESULTADO = MessageBox.Show("Directory " + DIR_TESTE.FullName + " is not empty!!\nIf you continue the directory will be cleared!! Continue?", "Validation?", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                            if (RESULTADO == System.Windows.Forms.DialogResult.No)
                            {
                                InsertLog(product, log_type_prepare, "USER CANCEL! Directory " + DIR_TESTE.FullName + " is not empty!!", "S");
                                InsertLog(product, log_type_prepare, "**************** END ****************", "S");
                                return;
                            }
                            SyraZo.SplashScreen.SplashScreen.ShowSplashScreen(User_LOGIN);

                            DIR_TESTE.Delete(true);
                            DIR_TESTE.Create();
                        }
                        else
                        {
                            DIR_TESTE.Delete(true);
                            DIR_TESTE.Create();
                        }

                    }
                }


                InsertLog(product, log_type_prepare, "BEGIN PREPARATION", "S");
                DirectoryInfo INSTALL_TO_INSTALL_FOLDER = new DirectoryInfo(GetConfigValue("INSTALL_FOLDER") + "\\" + GetConfigValue("TO_INSTALL_FOLDER") + "\\" + product + "\\000_ToInstall");
                DirectoryInfo pre_install_dir = new DirectoryInfo(GetConfigValue("INSTALL_FOLDER") + "\\" + GetConfigValue("TO_INSTALL_FOLDER") + "\\" + product + "\\000_PreInstall");
                // For each top-level folder in 000_ToInstall, the 000_BaseConfigs folder with
                // exactly the same name is copied with overwrite to
                // 000_PreInstall\000_BaseConfigs\<name>. Example: ToInstall has Api and Portal,
                // BaseConfigs has Api and Batch; only Api is copied, to
                // PreInstall\000_BaseConfigs\Api. Loose files in 000_BaseConfigs, such as
                // DEPLOY_CLIENT.XML, are not copied here.
                foreach (DirectoryInfo dir_toInstall in INSTALL_TO_INSTALL_FOLDER.GetDirectories())
                {
                    DirectoryInfo base_configs = new DirectoryInfo(GetConfigValue("INSTALL_FOLDER") + "\\" + GetConfigValue("TO_INSTALL_FOLDER") + "\\" + product + "\\000_BaseConfigs");

                    foreach (DirectoryInfo dir_base_configs in base_configs.GetDirectories())
                    {
                        if (dir_base_configs.Name == dir_toInstall.Name)
                        {
                            InsertLog(product, log_type_prepare, "BEGIN COPY FOLDER " + dir_base_configs.FullName + " TO " + pre_install_dir.FullName + "\\000_BaseConfigs\\" + dir_base_configs.Name, "S");
                            Microsoft.VisualBasic.FileIO.FileSystem.CopyDirectory(dir_base_configs.FullName, pre_install_dir.FullName + "\\000_BaseConfigs\\" + dir_base_configs.Name, true);
                            InsertLog(product, log_type_prepare, "END COPY FOLDER " + dir_base_configs.FullName + " TO " + pre_install_dir.FullName + "\\000_BaseConfigs\\" + dir_base_configs.Name, "S");
                        }
                    }
                }

                InsertLog(product, log_type_prepare, "BEGIN COPY FOLDER " + INSTALL_TO_INSTALL_FOLDER.FullName + " TO " + pre_install_dir.FullName, "S");
                // Copies all of 000_ToInstall into 000_PreInstall with overwrite. This comes after
                // the base-config copies, so if 000_ToInstall has its own 000_BaseConfigs folder,
                // its files replace same-named staged ones.
                Microsoft.VisualBasic.FileIO.FileSystem.CopyDirectory(INSTALL_TO_INSTALL_FOLDER.FullName, pre_install_dir.FullName, true);
                InsertLog(product, log_type_prepare, "END COPY FOLDER " + INSTALL_TO_INSTALL_FOLDER.FullName + " TO " + pre_install_dir.FullName, "S");
                InsertLog(product, log_type_prepare, "END PREPARATION", "S");

                //Apply global vars
                InsertLog(product, log_type_prepare, "BEGIN APPLY GLOBAL VARS TO DEPLOY CLIENT", "S");
                FileInfo deploy_client = new FileInfo(GetConfigValue("INSTALL_FOLDER") + "\\" + GetConfigValue("TO_INSTALL_FOLDER") + "\\" + product + "\\000_BaseConfigs\\DEPLOY_CLIENT.XML");
                // Global variables go into the source DEPLOY_CLIENT.XML under
                // base\000_BaseConfigs, not into a staged copy.
                this.ApplyGloBalVarsToDeployClient(product, deploy_client);
                InsertLog(product, log_type_prepare, "END APPLY GLOBAL VARS TO DEPLOY CLIENT", "S");

                //apply dictionary and globals vars
                InsertLog(product, log_type_prepare, "BEGIN APPLY DICTIONARY AND GLOBAL VARS!!", "S");
                DirectoryInfo det = new DirectoryInfo(pre_install_dir.FullName + "\\000_BaseConfigs");

                // The staged folder exists only when at least one 000_ToInstall folder had a
                // matching base-config folder, or 000_ToInstall carried its own 000_BaseConfigs.
                if (det.Exists)
                {
                    InsertLog(product, log_type_prepare, "BEGIN RUN DICTIONARY", "S");
                    this.ApplyDictionaryToFolderV2(product, pre_install_dir.FullName + "\\000_BaseConfigs");
                    InsertLog(product, log_type_prepare, "END RUN DICTIONARY", "S");
                }
                InsertLog(product, log_type_prepare, "END APPLY DICTIONARY!!", "S");
                
                InsertLog(product, log_type_prepare, "BEGIN RUN TASKS", "S");
                // Called with the staged folder path even when that folder does not exist.
                this.GenerateEvtatecDefinitionConnString(product, det.FullName);

                if (det.Exists)
                {
                    InsertLog(product, log_type_prepare, "BEGIN COPY FOLDER " + det.FullName + " TO " + pre_install_dir.FullName, "S");
                    // The processed configs now replace the deployed files, so
                    // PreInstall\000_BaseConfigs\Api\web.config overwrites
                    // PreInstall\Api\web.config.
                    Microsoft.VisualBasic.FileIO.FileSystem.CopyDirectory(det.FullName, pre_install_dir.FullName, true);
                    InsertLog(product, log_type_prepare, "END COPY FOLDER " + det.FullName + " TO " + pre_install_dir.FullName, "S");
                }

                InsertLog(product, log_type_prepare, "END RUN TASKS", "S");
                if (det.Exists)
                {
                    // The staged configs are removed so that 000_PreInstall holds only the
                    // deployable content.
                    det.Delete(true);
                }

                SyraZo.SplashScreen.SplashScreen.CloseForm();
                if (!CH_SILENT_MODE_MULTI_PRODUCT.Checked)
                {
                    MessageBox.Show("Preparation completed for product " + product + "!!", "Completed!", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                }
                InsertLog(product, log_type_prepare, "**************** END ****************", "S");
            }
            catch (Exception e)
            {
                // Any exception aborts the rest of preparation; whatever was already copied stays
                // in 000_PreInstall, and the product log gets an E entry.
                SyraZo.SplashScreen.SplashScreen.CloseForm();
                InsertLog(product, "ERROR", e.Message, "E");
                // Shown in silent mode too, like the validation messages above.
                MessageBox.Show("Preparation failed for product " + product + "!! Error:" + e.Message, "Validation!", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.PrepareProduct.001 (Line:" + new StackFrame(0, true).GetFileLineNumber() + ") - " + e.Message, EventLogEntryType.Warning, "ERR");
            }
        }

        /// <summary>
        /// Moves one virtual directory's folder inside dirPreInstall to the nested path given by
        /// iisVirDirDef.InstalationFolder. Every segment except the last becomes a parent folder,
        /// created when missing, and the moved folder keeps its own name. Example:
        /// InstalationFolder "Apps\Api" and Name "Api" create dirPreInstall\Apps and move
        /// dirPreInstall\Api to dirPreInstall\Apps\Api. A single-segment path, or no folder named
        /// exactly Name, changes nothing; errors are logged, not thrown.
        /// </summary>
        public void ReformVirDirDoDeployDef(string product, IISDefinitionType iisVirDirDef, DirectoryInfo dirPreInstall)
        {
            string log_type = "PREPARE_INSTALL_REFORM_VIR_DIR";
            try
            {
                String[] pathSplit = iisVirDirDef.InstalationFolder.Split('\\');
                if (pathSplit.Count() > 1)
                {
                    foreach (DirectoryInfo dirPreInstallV in dirPreInstall.GetDirectories())
                    {
                        if (dirPreInstallV.Name == iisVirDirDef.Name)
                        {
                            InsertLog(product, log_type, "BEGIN REFORM VIRTUAL DIR: " + dirPreInstallV.Name, "S");
                            String newPathToInstall = dirPreInstall.FullName;
                            for (int x = 0; x < pathSplit.Count() - 1; x++)
                            {
                                newPathToInstall = newPathToInstall + "\\" + pathSplit[x];
                                DirectoryInfo dirPreInstallVirDirDetRoute = new DirectoryInfo(newPathToInstall);
                                if (!dirPreInstallVirDirDetRoute.Exists)
                                {
                                    dirPreInstallVirDirDetRoute.Create();
                                }
                            }
                            // With overwrite true, an existing target is merged, and files with
                            // the same name are replaced.
                            Microsoft.VisualBasic.FileIO.FileSystem.MoveDirectory(dirPreInstallV.FullName, newPathToInstall + "\\" + dirPreInstallV.Name, true);
                            InsertLog(product, log_type, "BEGIN REFORM VIRTUAL DIR: " + dirPreInstallV.Name, "S");
                        }
                    }
                }
            }
            catch (Exception e)
            {
                InsertLog(product, "ERROR", e.Message, "E");
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.ReformVirDirDoDeployDef.001 (Line:" + new StackFrame(0, true).GetFileLineNumber() + ") - " + e.Message, EventLogEntryType.Warning, "ERR");
            }
        }


        /// <summary>
        /// Sets the Normal attribute on path, on each file directly in it, and recursively on every
        /// subfolder, clearing flags such as read-only. A failure in one folder is logged at DBG
        /// level with the path and stops only that folder's remaining work; since each recursive
        /// call has its own catch, the parent goes on with its next subfolder.
        /// </summary>
        public static void RecursiveSetAtri(String path)
        {
            try
            {
                DirectoryInfo BASIC_FOLDER = new DirectoryInfo(path);
                BASIC_FOLDER.Attributes = System.IO.FileAttributes.Normal;
                foreach (FileInfo FILES_FOLDER in BASIC_FOLDER.GetFiles())
                {
                    FILES_FOLDER.Attributes = System.IO.FileAttributes.Normal;
                }

                foreach (DirectoryInfo DIR in BASIC_FOLDER.GetDirectories())
                {
                    RecursiveSetAtri(DIR.FullName);
                }
            }
            catch
            {
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.RecursiveSetAtri.001 (Line:" + new StackFrame(0, true).GetFileLineNumber() + ") - " + path, EventLogEntryType.Warning, "DBG");
            }
        }

        /// <summary>
        /// Applies the product's TaskReplacer rules to one folder and then, recursively, to each
        /// subfolder. At each level a replacer folder entry applies when its name equals this
        /// folder's name exactly or is "GENERIC" in any letter case; each listed file, taken
        /// relative to this folder, gets the dictionary first and global variables second. Example:
        /// from PreInstall\000_BaseConfigs the call recurses into Api, where an entry named Api
        /// listing web.config processes Api\web.config.
        /// </summary>
        private void ApplyDictionaryToFolderV2(string product, string baseConfigPath)
        {
            try
            {
                // A product missing from productList gives index -1, so the indexer throws, the
                // catch logs it, and no folder is processed.
                Product product_teste = productList[productList.FindIndex(x => x.product_name == product)];
                DeployDefinition deploy = product_teste.deployDefinition;

                DirectoryInfo dirBaseConfig = new DirectoryInfo(baseConfigPath);

                foreach (DeployDefinitionTasks dTask in deploy.tasksList)
                {
                    if (dTask.task_type == "TaskReplacer")
                    {
                        foreach (DeployDefinitionTasksReplacerFolders replaceFolder in dTask.deployDefinitionTasksReplacerFoldersList)
                        {
                            if (replaceFolder.name == dirBaseConfig.Name || replaceFolder.name.ToUpper() == "GENERIC")
                            {
                                foreach (DeployDefinitionTasksReplacerFoldersFiles replaceFile in replaceFolder.deployDefinitionTasksReplacerFoldersFilesList)
                                {
                                    String type_log_2 = "PREPARE_INSTALL_APPLY_DICTIONARY_AND_GLOBAL_VARS";
                                    FileInfo file = new FileInfo(baseConfigPath + "\\" + replaceFile.file);
                                    // A listed file missing at this level is only logged; GENERIC
                                    // entries are checked in every folder, so such log lines
                                    // appear wherever a file exists only in some folders.
                                    if (file.Exists)
                                    {
                                        this.ApplyDictionaryToFile(product, baseConfigPath, file);
                                        this.ApplyGloBalVarsToFile(product, baseConfigPath, file);
                                    }
                                    else
                                    {
                                        InsertLog(product, type_log_2, "FILE DOESN'T EXISTS " + file.FullName, "S");
                                    }
                                }
                            }
                        }
                    }
                }

                // Each subfolder call has its own catch, so an error in one subtree is logged and
                // the remaining subfolders are still processed.
                foreach (DirectoryInfo dir in dirBaseConfig.GetDirectories())
                {
                    this.ApplyDictionaryToFolderV2(product, dir.FullName);
                }

                return;
            }
            catch (Exception e)
            {
                InsertLog(product, "ERROR", e.Message, "E");
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.ApplyDictionaryToFolderV2.001 (Line:" + new StackFrame(0, true).GetFileLineNumber() + ") - " + e.Message, EventLogEntryType.Warning, "ERR");
            }
        }

    }
}
