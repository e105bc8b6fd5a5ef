/*
 * Prepares each product ticked in the grid for IIS installation by building a 000_PreInstall
 * folder under the install folder. For each product it can first refresh DEPLOY.XML from a web
 * service. It then copies 000_ToInstall and the 000_BaseConfigs subfolders whose names match, and
 * deserialises DEPLOY.XML into the shared installer field. Next it writes dictionary and global
 * values into the staged configs for the environment chosen by the radio buttons, runs the
 * connection-string task, and lays the staged configs over the packages. Proxy settings come from
 * config values, may be resolved through a PAC file by WinHTTP, and also become the process-wide
 * default proxy. Errors are logged and mostly swallowed, so callers see false, nothing, or an
 * empty proxy.
 */
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using SyraZo.SplashScreen;
using SyraZo.Tools.ConfigDeployIIS.ServiceToolsWS;
using Infragistics.Win.UltraWinGrid;
using Microsoft.VisualBasic.FileIO;
using Microsoft.Web.Administration;
using static SyraZo.Tools.ConfigDeployIIS.Form_Install_IIS_V3;

namespace SyraZo.Tools.ConfigDeployIIS {
    public partial class Form_Install_IIS_V2 : System.Windows.Forms.Form {
		#region void
        // Verify if a IIS Directory exists.
        private bool VerifyWebSiteInstallFolderExists(string InstallFolder) {
            // Looks for an IIS site whose root physical path equals the given folder; any
            // exception is logged and reported as false, the same result as "not found".
            try {
                // A null or empty folder returns false before IIS configuration is opened.
                if (string.IsNullOrEmpty(InstallFolder)) { return false; }
                bool Exists = false;
                // ServerManager reads the local IIS configuration; it is disposed below once the
                // search ends.
                ServerManager svr = new ServerManager();

                foreach (Site site in svr.Sites) {
                    // Only the first virtual directory of each site's first application is
                    // checked, which is the site root, and the test is exact string equality. So
                    // "C:\sites\app" does not match "C:\sites\app\" or a path with different
                    // letter case.
                    if ((site.Applications[0].VirtualDirectories[0].PhysicalPath == InstallFolder)) {
                        Exists = true;
                        break;
                    }
                }

                svr.Dispose();
                System.GC.Collect();
                return Exists;
            } catch (Exception err) {
                // A logged warning is the only trace of a failure; the caller just receives false.
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.VerifyWebSiteExists.001 (Line:" + new StackFrame(0, true).GetFileLineNumber() + ") - " + err.Message, EventLogEntryType.Warning, "ERR");
                return false;
            }
        }

        // Verify if a Localy VirtualDir exists.
        private bool VerifyVirtualDirExistsLocaly(string product, string install_folder, string virtual_dir) {
            try {
                // The path is built by joining install_folder and virtual_dir with a backslash,
                // e.g. "D:\Install" and "Web" give "D:\Install\Web".
                DirectoryInfo dirCreate = new DirectoryInfo(install_folder + "\\" + virtual_dir);
                // DirectoryInfo.Exists returns false rather than throwing for a missing or
                // unreachable path, so the catch mainly covers an invalid path string.
                if (dirCreate.Exists) {
                    return true;
                } else {
                    return false;
                }
            } catch (Exception err) {
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.VerifyWebSiteExists.001 (Line:" + new StackFrame(0, true).GetFileLineNumber() + ") - " + err.Message, EventLogEntryType.Warning, "ERR");
                return false;
            }
        }

        /// <summary>
        /// Runs DownloadDeployForProduct and then PrepareProduct for every grid row whose SELECTED
        /// cell reads "True". It collects the results so a single summary can be shown in silent
        /// multi-product mode.
        /// </summary>
        private void PrepareProductsForInstall() {
            try {
                bool selectedOne = false;
                bool allPrepared = true;
                foreach (UltraGridRow row in UG_PRODUCTS.Rows) {
                    // A boolean cell's ToString gives "True" when ticked; a null cell counts as
                    // not selected.
                    if ((row.Cells["SELECTED"].Value != null) && (row.Cells["SELECTED"].Value.ToString() == "True")) {
                        // A failed download is logged inside and does not stop preparation, which
                        // then uses whatever DEPLOY.XML is already in 000_BaseConfigs.
                        DownloadDeployForProduct(row.Cells["Product"].Value.ToString());
                        // A failed product does not stop the loop; allPrepared only remembers that
                        // at least one failure happened.
                        if (!PrepareProduct(row.Cells["Product"].Value.ToString())) allPrepared = false;

                        selectedOne = true;
                    }
                }

                if (!selectedOne) {
                    MessageBox.Show("No product as selected to prepare!!", "Validation!", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                } else {
                    // In interactive mode PrepareProduct shows its own message per product, so the
                    // summary here is shown in silent mode only.
                    if (CH_SILENT_MODE_MULTI_PRODUCT.Checked && allPrepared) {
                        MessageBox.Show("Preparation completed for all products!!", "Completed!", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
                    } else if (CH_SILENT_MODE_MULTI_PRODUCT.Checked) {
                        MessageBox.Show("Preparation failed for one or more products!! See the install logs.", "Validation!", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                    }
                }

            } catch (Exception err) {
                // An exception here, such as a missing "Product" cell, skips every remaining row
                // and is only logged.
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.PrepareProductsForInstall.001 (Line:" + new StackFrame(0, true).GetFileLineNumber() + ") - " + err.Message, EventLogEntryType.Warning, "ERR");
            }
        }

        /// <summary>
        /// Builds a WebProxy from config values and, when one is configured, also stores it in
        /// WebRequest.DefaultWebProxy, so later requests in the process use it too.
        /// </summary>
        private System.Net.WebProxy ProxySettings(string URL_WS) {
            try {
                #region GetConfigVar
                string proxy_url = GetConfigValue("proxy_url");
                string proxy_port = GetConfigValue("proxy_port");
                string proxy_domain = GetConfigValue("proxy_domain");
                string proxy_user = GetConfigValue("proxy_user");
                string proxy_userpwd = GetConfigValue("proxy_userpwd");
                string proxy_is_auto_script_config = GetConfigValue("proxy_is_auto_script_config");
                string expect100Continue = GetConfigValue("expect100Continue");
                #endregion

                #region Expect100Continue
                // A null expect100Continue makes ToUpper throw; the empty catch keeps that from
                // affecting proxy setup.
                try {
                    // Only "false" in any letter case switches Expect100Continue off; any other
                    // value leaves the process-wide setting as it was.
                    if (expect100Continue.ToUpper() == "FALSE") {
                        System.Net.ServicePointManager.Expect100Continue = false;
                    }
                } catch { }
                #endregion

                try {
                    // The flag is compared case-sensitively, so "False" or "TRUE" match neither
                    // branch and an empty WebProxy is returned.
                    if (proxy_is_auto_script_config == "false") {
                        if ((!string.IsNullOrEmpty(proxy_url))) {
                            WebProxy myProxy = new WebProxy();
                            myProxy.Address = new Uri(proxy_url + ":" + proxy_port);

                            // A domain credential needs domain, user and password all set. User
                            // and password alone give a plain credential, and anything less leaves
                            // the proxy without credentials.
                            if ((!string.IsNullOrEmpty(proxy_domain)) && (!string.IsNullOrEmpty(proxy_user)) && (!string.IsNullOrEmpty(proxy_userpwd))) {
                                myProxy.Credentials = new NetworkCredential(proxy_user, proxy_userpwd, proxy_domain);
                            } else if ((!string.IsNullOrEmpty(proxy_user)) && (!string.IsNullOrEmpty(proxy_userpwd))) {
                                myProxy.Credentials = new NetworkCredential(proxy_user, proxy_userpwd);
                            }

                            System.Net.WebRequest.DefaultWebProxy = myProxy;

                            return myProxy;
                        }
                    } else if ((proxy_is_auto_script_config == "true") && (!string.IsNullOrEmpty(proxy_url)) && (!string.IsNullOrEmpty(URL_WS))) {
                        // Returns null when WinHTTP cannot resolve a proxy.
                        string proxy_url_config = GetProxyForUrlUsingPac(URL_WS, proxy_url);

                        WebProxy myProxy = new WebProxy(proxy_url_config);
                        if ((!string.IsNullOrEmpty(proxy_domain)) && (!string.IsNullOrEmpty(proxy_user)) && (!string.IsNullOrEmpty(proxy_userpwd))) {
                            myProxy.Credentials = new NetworkCredential(proxy_user, proxy_userpwd, proxy_domain);
                        } else if ((!string.IsNullOrEmpty(proxy_user)) && (!string.IsNullOrEmpty(proxy_userpwd))) {
                            myProxy.Credentials = new NetworkCredential(proxy_user, proxy_userpwd);
                        }

                        System.Net.WebRequest.DefaultWebProxy = myProxy;
                        return myProxy;
                    }

                    // Reached when no proxy is configured; the default web proxy is left untouched
                    // and the returned proxy has no address.
                    return new WebProxy();
                } catch (Exception err) {
                    LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.ProxySettings.00002 (Line:" + new StackFrame(0, true).GetFileLineNumber() + ") - " + err.Message, EventLogEntryType.Warning, "ERROR");
                    return new WebProxy();
                }
            } catch (Exception err) {
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.ProxySettings.00001 (Line:" + new StackFrame(0, true).GetFileLineNumber() + ") - " + err.Message, EventLogEntryType.Warning, "ERROR");
                return new WebProxy();
            }
        }

        /// <summary>
        /// Asks WinHTTP to run the PAC script at PacUri for DestinationUrl and returns the proxy
        /// string it chooses, or null when the call fails.
        /// </summary>
        public static string GetProxyForUrlUsingPac(string DestinationUrl, string PacUri) {
            // Obtain a session handle for the WinHTTP.
            IntPtr hSession = PacProxyUsage.Win32Api.WinHttpOpen("User", 0, IntPtr.Zero, IntPtr.Zero, 0);

            bool bResult = false;

            // This structure contains the proxy auto configuration (WPAD or PAC file) options
            PacProxyUsage.Win32Api.WINHTTP_AUTOPROXY_OPTIONS AutoProxyOptions = new PacProxyUsage.Win32Api.WINHTTP_AUTOPROXY_OPTIONS();
            // This structure Receives proxy information when the WinHttpGetProxyForUrl function returns successfully. 
            PacProxyUsage.Win32Api.WINHTTP_PROXY_INFO ProxyInfo = new PacProxyUsage.Win32Api.WINHTTP_PROXY_INFO();

            // Use the PAC file given in lpszAutoConfigUrl.
            AutoProxyOptions.dwFlags = PacProxyUsage.Win32Api.WINHTTP_AUTOPROXY_CONFIG_URL;

            // DHCP and DNS discovery flags.
            AutoProxyOptions.dwAutoDetectFlags = PacProxyUsage.Win32Api.WINHTTP_AUTO_DETECT_TYPE_DHCP | PacProxyUsage.Win32Api.WINHTTP_AUTO_DETECT_TYPE_DNS_A;
            // With only the config-URL flag set, the PAC file named here is the source of the
            // decision.
            AutoProxyOptions.lpszAutoConfigUrl = PacUri;

            // The result is written into ProxyInfo; bResult tells whether lpszProxy can be read.
            bResult = PacProxyUsage.Win32Api.WinHttpGetProxyForUrl(hSession, DestinationUrl, ref AutoProxyOptions, ref ProxyInfo);

            // The session handle is closed on both outcomes before the result is used.
            PacProxyUsage.Win32Api.WinHttpCloseHandle(hSession);

            if (bResult == true) {
                return ProxyInfo.lpszProxy;
            } else {
                // The failure goes to the console only; ProxySettings then builds its proxy from
                // the null returned here.
                Console.WriteLine("Error: {0}", PacProxyUsage.Win32Api.GetLastError());
                return null;
            }
        }

        /// <summary>
        /// Runs only when download_deploy_web is exactly "true" and both deploy_version and
        /// CLIENT_ID are set; otherwise the local DEPLOY.XML is kept as it is.
        /// </summary>
        private void DownloadDeployForProduct(string inProduct) {
            // Any failure in the service call, file access or XML handling is logged and
            // swallowed, so PrepareProduct then works with whatever DEPLOY.XML exists.
            try {
                string inActivDeployValue = GetConfigValue("download_deploy_web");
                string inDeploy = GetConfigValue("deploy_version");
                string inParamClientId = GetConfigValue("CLIENT_ID");
                if (inActivDeployValue == "true" && (!String.IsNullOrEmpty(inDeploy)) && (!String.IsNullOrEmpty(inParamClientId))) {

                    // The proxy is chosen for the service's own Url, so a PAC script is evaluated
                    // against the service address.
                    ServiceTools serviceTools = new ServiceTools();
                    serviceTools.Proxy = ProxySettings(serviceTools.Url);

                    // Asks the service for the deploy XML matching the client id, product and
                    // deploy version.
                    XmlNode dnDeploy = serviceTools.GetDeployXmlByClientProcutVersion(inParamClientId, inProduct, inDeploy);
                    // The folder comes from the INSTALL_FOLDER config value, while PrepareProduct
                    // uses the form's text box. Both must name the same place for the downloaded
                    // file to be the one that gets read.
                    DirectoryInfo dir_Deploy_Path = new DirectoryInfo(GetConfigValue("INSTALL_FOLDER"));
                    DirectoryInfo dir_BaseConfigs = new DirectoryInfo(dir_Deploy_Path.FullName + "\\" + inProduct + "\\000_BaseConfigs");
                    // When 000_BaseConfigs is missing nothing is written and no message is shown;
                    // PrepareProduct later stops on that folder.
                    if (dir_BaseConfigs.Exists) {
                        FileInfo arq_deploy = new FileInfo(dir_BaseConfigs.FullName + "\\DEPLOY.XML");
                        // The old file is deleted before the new XML is parsed, so an error in the
                        // next steps leaves the product without a DEPLOY.XML.
                        if (arq_deploy.Exists) { arq_deploy.Delete(); }

                        XmlDocument xmlDeploy = new XmlDocument();
                        // A null resolver keeps LoadXml from fetching external DTDs or entities
                        // named in the downloaded XML.
                        xmlDeploy.XmlResolver = null;
                        // The returned node is loaded into its own document so it can be saved as
                        // a standalone file.
                        xmlDeploy.LoadXml(dnDeploy.OuterXml);
                        xmlDeploy.Save(arq_deploy.FullName);
                    }
                }
            } catch (Exception err) {
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.DownloadDeployForProduct.001 (Line:" + new StackFrame(0, true).GetFileLineNumber() + ") - " + err.Message, EventLogEntryType.Warning, "ERR");
            }
        }

        /// <summary>
        /// Pipeline for one product under the install folder. It checks IIS, 000_BaseConfigs and
        /// the deploy file, fills 000_PreInstall from 000_ToInstall plus the matching base configs,
        /// and applies the dictionary and global vars. It then runs the connection-string task,
        /// copies the configs over the packages and nests the virtual directories. Every early
        /// return closes the splash screen first. Returns true only when the preparation ran to
        /// its end.
        /// </summary>
        private bool PrepareProduct(string product) {
            // The splash screen is opened first, and each return path below closes it before
            // showing a message box, so dialogs are not hidden behind it.
            SyraZo.SplashScreen.SplashScreen.ShowSplashScreen();

            // from_install is the source tag written with every log line of this run.
            string from_install = "PREPARE_INSTALL";
            try {
                InsertLog(product, from_install, "************** STARING **************", "S");

                #region Product/IIS
                // All product paths are built from the form's install folder text plus the product
                // name, e.g. "D:\Install" and "Web" give "D:\Install\Web\IIS".
                DirectoryInfo dir_deploy = new DirectoryInfo(TB_INSTALL_FOLDER.Text + "\\" + product + "\\IIS");
                if (!dir_deploy.Exists) {
                    InsertLog(product, from_install, "Directory " + dir_deploy.FullName + " doesn't exists!!", "S");
                    InsertLog(product, from_install, "**************** END ****************", "S");

                    SyraZo.SplashScreen.SplashScreen.CloseForm();
                    MessageBox.Show("Directory " + dir_deploy.FullName + " doesn't exists!!", "Validation!", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                    return false;
                }
                #endregion

                #region Product/100_BaseConfigs
                dir_deploy = new DirectoryInfo(TB_INSTALL_FOLDER.Text + "\\" + product + "\\000_BaseConfigs");
                if (!dir_deploy.Exists) {
                    InsertLog(product, from_install, "Directory " + dir_deploy.FullName + " doesn't exists!!", "S");
                    InsertLog(product, from_install, "**************** END ****************", "S");

                    SyraZo.SplashScreen.SplashScreen.CloseForm();
                    MessageBox.Show("Directory " + dir_deploy.FullName + " doesn't exists!!", "Validation!", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                    return false;
                }
                // Clearing attributes makes read-only base configs copyable, replaceable and
                // deletable in the steps that follow.
                RecursiveSetAtri(dir_deploy.FullName);
                #endregion

                #region Product/ToIntall
                // This is the DEPLOY.XML saved by the download.
                FileInfo file_deploy = new FileInfo(TB_INSTALL_FOLDER.Text + "\\" + product + "\\000_BaseConfigs\\DEPLOY.XML");
                // Preparation cannot continue without DEPLOY.XML, because the environments,
                // dictionaries and tasks are all read from it.
                if (!file_deploy.Exists) {
                    SyraZo.SplashScreen.SplashScreen.CloseForm();
                    MessageBox.Show("File deploy " + file_deploy.FullName + " doesn't exists!!", "Validation!", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);

                    InsertLog(product, from_install, "FILE DEPLOY DOESN'T EXISTS " + file_deploy.FullName, "S");
                    InsertLog(product, from_install, "**************** END ****************", "S");
                    return false;
                }

                // A missing 000_ToInstall is created empty and preparation goes on; only an
                // existing but empty folder stops it here.
                dir_deploy = new DirectoryInfo(TB_INSTALL_FOLDER.Text + "\\" + product + "\\000_ToInstall");
                if (!dir_deploy.Exists) {
                    dir_deploy.Create();
                } else {
                    RecursiveSetAtri(dir_deploy.FullName);
                    if ((dir_deploy.GetDirectories().Count() < 1) && (dir_deploy.GetFiles().Count() < 1)) {
                        SyraZo.SplashScreen.SplashScreen.CloseForm();
                        MessageBox.Show("Noting to intall in folder " + dir_deploy.FullName + " !!", "Validation!", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);

                        InsertLog(product, from_install, "NOTHING TO INSTALL IN FOLDER " + dir_deploy.FullName, "S");
                        InsertLog(product, from_install, "**************** END ****************", "S");
                        return false;
                    }

                }
                #endregion

                #region Product/PreIntall
                // 000_PreInstall must start empty so that no leftovers from an earlier run end up
                // in the new package.
                dir_deploy = new DirectoryInfo(TB_INSTALL_FOLDER.Text + "\\" + product + "\\000_PreInstall");
                if (!dir_deploy.Exists) {
                    dir_deploy.Create();
                } else {
                    RecursiveSetAtri(dir_deploy.FullName);
                    if ((dir_deploy.GetFiles().Count() > 0) || (dir_deploy.GetDirectories().Count() > 0)) {
                        // Interactive mode asks before clearing; silent multi-product mode clears
                        // without asking.
                        if (!CH_SILENT_MODE_MULTI_PRODUCT.Checked) {
                            SyraZo.SplashScreen.SplashScreen.CloseForm();
                            // The splash is closed so the question is not hidden behind it.
                            DialogResult result_ask = MessageBox.Show("Directory " + dir_deploy.FullName + " is not empty!!\nIf you continue the directory will be cleared!! Continue?", "Validation?", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                            if (result_ask == DialogResult.No) {
                                InsertLog(product, from_install, "USER CANCEL! Directory " + dir_deploy.FullName + " is not empty!!", "S");
                                InsertLog(product, from_install, "**************** END ****************", "S");

                                // The splash is already closed at this point, so this return needs
                                // no further cleanup.
                                return false;
                            }

                            SyraZo.SplashScreen.SplashScreen.ShowSplashScreen();
                            // Delete(true) removes the whole tree; attributes were reset above so
                            // read-only files do not block it.
                            dir_deploy.Delete(true);
                            dir_deploy.Create();
                        } else {
                            dir_deploy.Delete(true);
                            dir_deploy.Create();
                        }
                    }
                }
                #endregion

                InsertLog(product, from_install, "BEGIN PREPARATION", "S");
                DirectoryInfo dir_ToInstall = new DirectoryInfo(TB_INSTALL_FOLDER.Text + "\\" + product + "\\000_ToInstall");
                DirectoryInfo dir_PreInstall = new DirectoryInfo(TB_INSTALL_FOLDER.Text + "\\" + product + "\\000_PreInstall");
                // Only top-level folders are matched, by exact name. For example,
                // 000_ToInstall\WebApi pulls 000_BaseConfigs\WebApi into
                // 000_PreInstall\000_BaseConfigs\WebApi, while files lying directly in
                // 000_BaseConfigs, such as DEPLOY.XML, are not copied.
                foreach (DirectoryInfo dir_inToInstall in dir_ToInstall.GetDirectories()) {
                    DirectoryInfo dir_BaseConfigs = new DirectoryInfo(TB_INSTALL_FOLDER.Text + "\\" + product + "\\000_BaseConfigs");
                    foreach (DirectoryInfo dir in dir_BaseConfigs.GetDirectories()) {
                        if (dir.Name == dir_inToInstall.Name) {
                            InsertLog(product, from_install, "BEGIN COPY FOLDER " + dir.FullName + " TO " + dir_PreInstall.FullName + "\\000_BaseConfigs\\" + dir.Name, "S");
                            // Overwrite is true, so a repeated folder name replaces existing files
                            // instead of throwing.
                            FileSystem.CopyDirectory(dir.FullName, dir_PreInstall.FullName + "\\000_BaseConfigs\\" + dir.Name, true);
                            InsertLog(product, from_install, "END COPY FOLDER " + dir.FullName + " TO " + dir_PreInstall.FullName + "\\000_BaseConfigs\\" + dir.Name, "S");
                        }
                    }
                }

                InsertLog(product, from_install, "BEGIN COPY FOLDER " + dir_ToInstall.FullName + " TO " + dir_PreInstall.FullName, "S");
                // The whole package tree goes to the root of 000_PreInstall, next to the
                // 000_BaseConfigs staging folder filled above.
                FileSystem.CopyDirectory(dir_ToInstall.FullName, dir_PreInstall.FullName, true);
                InsertLog(product, from_install, "END COPY FOLDER " + dir_ToInstall.FullName + " TO " + dir_PreInstall.FullName, "S");
                InsertLog(product, from_install, "END PREPARATION", "S");

                InsertLog(product, from_install, "BEGIN RUN DICTIONARY", "S");
                InsertLog(product, from_install, "BEGIN LOAD DEPLOY", "S");
                // installer is a field shared with the rest of the form class, and the task
                // helpers called below read from it.
                installer = new Installer();
                XmlSerializer serializer = new XmlSerializer(typeof(Installer));
                // Deserialises the local deploy file. If the reader throws, using closes it and
                // the outer catch handles the error.
                using (StreamReader reader = new StreamReader(file_deploy.FullName))
                {
                    // XmlSerializer throws if the file does not fit the Installer schema; the
                    // outer catch then logs it and returns false.
                    installer = (Installer)serializer.Deserialize(XmlReader.Create(reader));
                    reader.Close();
                }
                InsertLog(product, from_install, "END LOAD DEPLOY", "S");

                InsertLog(product, from_install, "BEGIN LOAD LIST DICTIONARY", "S");
                List<Dictionary> _dictionary = new List<Dictionary>();

                #region dictionary
                EnvironmentType dic = null;
                InstallerDeploymentDescriptor DepenDescriptor = null;
                // An exception in this block is only logged, and preparation goes on with whatever
                // dic and DepenDescriptor were set, which may still be null.
                try {
                    // Exactly one client is expected, because every later step reads Client[0].
                    if (installer.Clients.Client.Count > 1) {
                        InsertLog(product, from_install, "DICTIONARY AS MORE THEN ONE CLIENT IN THE CONFIGURATION!! ERROR IN CONFIG", "S");

                        SyraZo.SplashScreen.SplashScreen.CloseForm();
                        MessageBox.Show("Deploys for prodcut " + product + " has more than one client in the configuration!!\n Can just have one client to performe installation!!", "Validation!", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                        return false;
                    }

                    InsertLog(product, from_install, "DICTIONARY AS ONE CLIENT IN THE CONFIGURATION!! OK", "S");

                    InstallerClientsClient client = installer.Clients.Client[0];
                    // Each environment branch picks the client's environment section and the
                    // descriptor whose Enviroment text matches. It also turns each dictionary key
                    // into a placeholder, e.g. key DB_HOST with value srv1 becomes the pair
                    // "#DB_HOST#" and "srv1".
                    if (RB_PRODUTION.Checked) {
                        InsertLog(product, from_install, "LOAD DICTIONARY FOR CONFIGURATION PRODUCTION!!", "S");
                        dic = client.Configuration.ProductionEnvironment;
                        // Without a break, the last matching descriptor is kept here, while the
                        // task section below keeps the first.
                        foreach (InstallerDeploymentDescriptor _descrip in installer.DeploymentDescriptor) {
                            if (_descrip.Enviroment.ToString() == "ProductionEnvironment") {
                                DepenDescriptor = _descrip;
                            }
                        }

                        foreach (EnvironmentTypeDictionaryEntry entru in client.Configuration.ProductionEnvironment.Dictionary.Entry) {
                            Dictionary dict;
                            dict.key = "#" + entru.Key + "#";
                            dict.value = entru.Value;
                            _dictionary.Add(dict);
                        }
                    }

                    if (RB_UPGRADE.Checked) {
                        InsertLog(product, from_install, "LOAD DICTIONARY FOR CONFIGURATION QUALITY!!", "S");
                        dic = client.Configuration.QualityEnvironment;
                        foreach (InstallerDeploymentDescriptor _descrip in installer.DeploymentDescriptor) {
                            if (_descrip.Enviroment.ToString() == "QualityEnvironment") {
                                DepenDescriptor = _descrip;
                            }
                        }

                        foreach (EnvironmentTypeDictionaryEntry entru in client.Configuration.QualityEnvironment.Dictionary.Entry) {
                            Dictionary dict;
                            dict.key = "#" + entru.Key + "#";
                            dict.value = entru.Value;
                            _dictionary.Add(dict);
                        }
                    }

                    if (RB_DEV.Checked) {
                        InsertLog(product, from_install, "LOAD DICTIONARY FOR CONFIGURATION DEVLOPEMENT!!", "S");
                        dic = client.Configuration.DevelopmentEnvironment;
                        foreach (InstallerDeploymentDescriptor _descrip in installer.DeploymentDescriptor) {
                            if (_descrip.Enviroment.ToString() == "DevelopmentEnvironment") {
                                DepenDescriptor = _descrip;
                            }
                        }

                        foreach (EnvironmentTypeDictionaryEntry entru in client.Configuration.DevelopmentEnvironment.Dictionary.Entry) {
                            Dictionary dict;
                            dict.key = "#" + entru.Key + "#";
                            dict.value = entru.Value;
                            _dictionary.Add(dict);
                        }
                    }
                } catch (Exception err) {
                    InsertLog(product, "ERROR", err.Message, "E");
                    LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.PrepareProduct.002 (Line:" + new StackFrame(0, true).GetFileLineNumber() + ") - " + err.Message, EventLogEntryType.Warning, "ERR");
                }

                InsertLog(product, from_install, "END LOAD LIST DICTIONARY", "S");
                #endregion

                #region ApplyDictionary
                InsertLog(product, from_install, "BEGIN APPLY DICTIONARY!!", "S");
                // The staging folder exists only when at least one base config folder matched a
                // package folder; otherwise no substitutions run.
                DirectoryInfo dir_StagFolder = new DirectoryInfo(dir_PreInstall.FullName + "\\" + "000_BaseConfigs");
                if (dir_StagFolder.Exists) {
                    InsertLog(product, from_install, "BEGIN RUN DICTIONARY", "S");
                    // A null environment or descriptor makes the helper throw inside its own
                    // catch, so the error is logged there and preparation continues.
                    ApplyDictionaryToFolderV2(dic, DepenDescriptor, product, dir_PreInstall.FullName + "\\" + "000_BaseConfigs");
                    InsertLog(product, from_install, "END RUN DICTIONARY", "S");

                    InsertLog(product, from_install, "BEGIN RUN GLOBAL VARS", "S");
                    ApplyGlobalVarsToFolder(dir_StagFolder, installer.GlobalVars, product, dic);
                    InsertLog(product, from_install, "END RUN GLOBAL VARS", "S");

                    ApplyGeneralVarToFolder(dir_StagFolder, installer.GlobalVars, product, dic);
                }

                InsertLog(product, from_install, "END APPLY DICTIONARY!!", "S");
                InsertLog(product, from_install, "END RUN DICTIONARY", "S");
                #endregion

                // With no environment radio button checked the value stays empty, and no tasks or
                // virtual directory moves run below.
                string config_environment = "";
                if (RB_PRODUTION.Checked) {
                    config_environment = "Production";
                } else if (RB_UPGRADE.Checked) {
                    config_environment = "Quality";
                } else if (RB_DEV.Checked) {
                    config_environment = "Development";
                }

                #region Run tasks
                InsertLog(product, from_install, "BEGIN RUN TASKS", "S");
                // Client[0] throws when the deploy file has no client, which ends the whole
                // preparation in the outer catch.
                InstallerClientsClient taskClient = installer.Clients.Client[0];

                InstallerDeploymentDescriptor descriptorTask = null;
                if (config_environment == "Production") {

                    foreach (InstallerDeploymentDescriptor _descrip in installer.DeploymentDescriptor) {
                        if (_descrip.Enviroment.ToString() == "ProductionEnvironment") {
                            descriptorTask = _descrip;
                            break;
                        }
                    }
                    // The connection-string task works on the staging folder, before its contents
                    // are copied over the packages.
                    RunTaskConnectionStrings(product, taskClient.Configuration.ProductionEnvironment, descriptorTask, installer.GlobalVars, dir_StagFolder.FullName);

                } else if (config_environment == "Quality") {

                    foreach (InstallerDeploymentDescriptor _descrip in installer.DeploymentDescriptor) {
                        if (_descrip.Enviroment.ToString() == "QualityEnvironment") {
                            descriptorTask = _descrip;
                            break;
                        }
                    }
                    RunTaskConnectionStrings(product, taskClient.Configuration.QualityEnvironment, descriptorTask, installer.GlobalVars, dir_StagFolder.FullName);

                } else if (config_environment == "Development") {

                    foreach (InstallerDeploymentDescriptor _descrip in installer.DeploymentDescriptor) {
                        if (_descrip.Enviroment.ToString() == "DevelopmentEnvironment") {
                            descriptorTask = _descrip;
                            break;
                        }
                    }
                    RunTaskConnectionStrings(product, taskClient.Configuration.DevelopmentEnvironment, descriptorTask, installer.GlobalVars, dir_StagFolder.FullName);
                }

                #region Apply
                if (dir_StagFolder.Exists) {
                    InsertLog(product, from_install, "BEGIN COPY FOLDER " + dir_StagFolder.FullName + " TO " + dir_PreInstall.FullName, "S");
                    // Staged configs overwrite package files with the same relative path. For
                    // example, 000_BaseConfigs\WebApi\web.config replaces
                    // 000_PreInstall\WebApi\web.config.
                    FileSystem.CopyDirectory(dir_StagFolder.FullName, dir_PreInstall.FullName, true);
                    InsertLog(product, from_install, "END COPY FOLDER " + dir_StagFolder.FullName + " TO " + dir_PreInstall.FullName, "S");
                }

                InsertLog(product, from_install, "END RUN TASKS", "S");
                // The staging folder is removed once applied, so it does not stay inside
                // 000_PreInstall.
                if (dir_StagFolder.Exists) { dir_StagFolder.Delete(true); }
                #endregion

                #region Reform deploy definitions
                if (config_environment == "Production") {
                    // Only the first IIS definition of the environment is read, and each of its
                    // applications may be moved into a nested folder.
                    foreach (IISDefinitionType vd in taskClient.Configuration.ProductionEnvironment.IIS[0].Application) {
                        ReformVirDirDoDeployDef(product, vd, dir_PreInstall);
                    }
                }

                if (config_environment == "Quality") {
                    foreach (IISDefinitionType vd in taskClient.Configuration.QualityEnvironment.IIS[0].Application) {
                        ReformVirDirDoDeployDef(product, vd, dir_PreInstall);
                    }
                }

                if (config_environment == "Development") {
                    foreach (IISDefinitionType vd in taskClient.Configuration.DevelopmentEnvironment.IIS[0].Application) {
                        ReformVirDirDoDeployDef(product, vd, dir_PreInstall);
                    }
                }
                #endregion

                // Success path: the splash is closed, the user is told in interactive mode only,
                // and true is returned.
                SyraZo.SplashScreen.SplashScreen.CloseForm();
                if (!CH_SILENT_MODE_MULTI_PRODUCT.Checked) {
                    MessageBox.Show("Preparation completed for product " + product + "!!", "Completed!", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
                }
                InsertLog(product, from_install, "**************** END ****************", "S");
                return true;
                #endregion

            } catch (Exception err) {
                // Any failure not handled above closes the splash, logs to both the install log
                // and the event viewer, and returns false.
                SyraZo.SplashScreen.SplashScreen.CloseForm();

                InsertLog(product, "ERROR", err.Message, "E");
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.PrepareProduct.001 (Line:" + new StackFrame(0, true).GetFileLineNumber() + ") - " + err.Message, EventLogEntryType.Warning, "ERR");
                return false;
            }
        }

        /// <summary>
        /// Moves the top-level 000_PreInstall folder named after an IIS application into the parent
        /// folders listed in its InstalationFolder, so the package layout matches the IIS layout.
        /// </summary>
        public void ReformVirDirDoDeployDef(string product, IISDefinitionType iisVirDirDef, DirectoryInfo dirPreInstall) {
            string from_install = "PREPARE_INSTALL_REFORM_VIR_DIR";

            try {
                // For example, "Apps\Api\Service" splits into three parts, and the folder with the
                // definition's Name moves to 000_PreInstall\Apps\Api\Name. The last part is not
                // used, and the folder keeps its Name.
                string[] virDirSplit = iisVirDirDef.InstalationFolder.Split('\\');
                // A single-part path means the folder already sits at the top level, so nothing
                // moves.
                if (virDirSplit.Count() > 1) {
                    // GetDirectories returns an array taken before any move, so moving folders
                    // inside the loop does not change the set being walked.
                    foreach (DirectoryInfo dirVirDir in dirPreInstall.GetDirectories()) {
                        if (dirVirDir.Name == iisVirDirDef.Name) {
                            InsertLog(product, from_install, "BEGIN REFORM VIRTUAL DIR: " + dirVirDir.Name, "S");

                            string finalPatchDir = dirPreInstall.FullName;
                            // Each missing parent level is created in order, so deeper levels
                            // always have their parent.
                            for (int i = 0; i < virDirSplit.Count() - 1; i++) {
                                finalPatchDir += "\\" + virDirSplit[i];

                                DirectoryInfo dirCreate = new DirectoryInfo(finalPatchDir);
                                if (!dirCreate.Exists) {
                                    dirCreate.Create();
                                }
                            }

                            // Overwrite true merges into a target folder that already exists
                            // instead of throwing.
                            FileSystem.MoveDirectory(dirVirDir.FullName, finalPatchDir + "\\" + dirVirDir.Name, true);

                            InsertLog(product, from_install, "BEGIN REFORM VIRTUAL DIR: " + dirVirDir.Name, "S");

                        }
                    }
                }
            } catch (Exception err) {
                // A failed move is logged and PrepareProduct carries on with the next application.
                InsertLog(product, "ERROR", err.Message, "E");
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.ReformVirDirDoDeployDef.001 (Line:" + new StackFrame(0, true).GetFileLineNumber() + ") - " + err.Message, EventLogEntryType.Warning, "ERR");
            }
        }

        /// <summary>
        /// Sets Normal on the folder, each of its files and, depth-first, every subfolder, clearing
        /// flags such as read-only and hidden. An inaccessible folder throws to the caller.
        /// </summary>
        public static void RecursiveSetAtri(string path) {
            DirectoryInfo dir = new DirectoryInfo(path);
            dir.Attributes = FileAttributes.Normal;

            foreach (FileInfo files in dir.GetFiles()) {
                files.Attributes = FileAttributes.Normal;
            }

            foreach (DirectoryInfo child in dir.GetDirectories()) {
                RecursiveSetAtri(child.FullName);
            }
        }

        private void ApplyDictionaryToFolderV2(EnvironmentType environment, InstallerDeploymentDescriptor descriptor, string product, string baseConfigPath) {
            string from_install = "PREPARE_INSTALL_APPLY_DICTIONARY";
            try {
                // Only tasks whose TaskClass equals the file-replacer class string exactly are
                // handled. They are cast to InstallerDeploymentDescriptorTaskFileReplacer, and a
                // cast failure ends in the catch, skipping the remaining tasks.
                foreach (TaskType task in descriptor.Tasks) {
                    if (task.TaskClass == "PEMInstallerFileReplacerTask.Task,PEMInstallerFileReplacerTask") {
                        foreach (InstallerDeploymentDescriptorTaskFileReplacerReplaceConfiguration con in ((InstallerDeploymentDescriptorTaskFileReplacer)task).ReplaceConfiguration) {
                            // The placeholder points the path at the staging folder. For example,
                            // "#IISInstalationFolder#\WebApi\web.config" becomes
                            // "...\000_PreInstall\000_BaseConfigs\WebApi\web.config".
                            string FileRelativePath = con.FileRelativePath.Replace("#IISInstalationFolder#", baseConfigPath);
                            foreach (InstallerDeploymentDescriptorTaskFileReplacerReplaceConfigurationReplaceArgs arg in con.ReplaceArgs) {
                                // Only arguments with the ReplaceKeyWithVariables function are
                                // applied; other functions are ignored here.
                                if (arg.ReplaceFunction.ToString() == "ReplaceKeyWithVariables") {

                                    // The ReplaceWith key is looked up in the environment's
                                    // dictionary, and an empty or missing value leaves the file
                                    // untouched.
                                    string replace_value = GetValueFromDictionary(arg.ReplaceWith.ToString(), environment.Dictionary);
                                    if (!String.IsNullOrEmpty(replace_value)) {

                                        // A target file that is not in the staging folder, for
                                        // example because its package was not selected, is skipped
                                        // without a log entry.
                                        FileInfo file_to_replace = new FileInfo(FileRelativePath);
                                        if (file_to_replace.Exists) {
                                            string text = System.IO.File.ReadAllText(file_to_replace.FullName);
                                            InsertLog(product, from_install, "APPLY KEY " + arg.SearchFor + " TO FILE " + file_to_replace.FullName, "S");
                                            // String.Replace swaps every case-sensitive occurrence
                                            // of SearchFor in the file, not just the first.
                                            text = text.Replace(arg.SearchFor, replace_value);
                                            // The file is read back in full and rewritten;
                                            // WriteAllText without an encoding writes UTF-8
                                            // without a byte order mark.
                                            System.IO.File.WriteAllText(file_to_replace.FullName, text);
                                        }

                                    }
                                }
                            }
                        }

                    }
                }
            } catch (Exception err) {
                // An exception stops all remaining replacements for this product, but preparation
                // still continues in PrepareProduct.
                InsertLog(product, "ERROR", err.Message, "E");
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.ApplyDictionaryToFolderV2.001 (Line:" + new StackFrame(0, true).GetFileLineNumber() + ") - " + err.Message, EventLogEntryType.Warning, "ERR");
            }
        }
        #endregion
    }
}
