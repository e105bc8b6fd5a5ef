/*
 * Turns a client deployment XML file into nested DeployClient objects, with one configuration per
 * matching environment element and, under each, IIS entries, databases with credentials and
 * companies, and dictionary entries. It fills the client combo from either an Installer object or
 * such a list, and clears the form's site fields and data sources. It reads the selected product's
 * deployClient data from productList and shows it as IIS text fields and as a website grid.
 * UG_PRODUCTS must have an active row whose Product matches a productList entry before the IIS or
 * website loaders run. Every method logs exceptions to the event viewer as warnings and does not
 * rethrow them.
 */
using Infragistics.Win.UltraWinGrid;
using Microsoft.Web.Administration;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security.Permissions;
using System.Security.Principal;
using System.Windows.Forms;
using System.Xml;
using Infragistics.Win.UltraWinDataSource;
using Infragistics.Win.UltraWinEditors;
using FileHasher;

namespace SyraZo.Tools.ConfigDeployIIS
{
    public partial class Form_Install_IIS_V3 : Form
    {
        /// <summary>
        /// Returns an empty list when the file can't be loaded or parsed. If a failure happens part
        /// way through, it returns the clients finished so far, because each client is only added
        /// after all of its configurations are read.
        /// </summary>
        private List<DeployClient> LoadDeployClient(FileInfo deployFileCli)
        {
            List<DeployClient> deployClientList = new List<DeployClient>();
            try
            {
                XmlDataDocument xmldoc = new XmlDataDocument();
                // Setting the resolver to null stops the document from loading DTDs or external
                // entities that the file references.
                xmldoc.XmlResolver = null;
                xmldoc.Load(deployFileCli.FullName);
                // The absolute path requires the root element to be Installer. A Client without a
                // Name child makes nodeClient["Name"] null and throws, which ends the whole load.
                XmlNodeList nodeListClient = xmldoc.SelectNodes("/Installer/Clients/Client");

                foreach (XmlNode nodeClient in nodeListClient)
                {
                    DeployClient dpclient = new DeployClient();

                    dpclient.client_name = nodeClient["Name"].InnerText;
                    dpclient.configurationList = new List<DeployClientConfiguration>();

                    // Configurations are grouped by this array, not by document order. All
                    // QualityEnvironment elements come first, then ProductionEnvironment, then
                    // DevelopmentEnvironment. Each matching element becomes its own configuration,
                    // so duplicates are kept.
                    string[] tipos = new string[] {"QualityEnvironment","ProductionEnvironment","DevelopmentEnvironment" };

                    foreach (var tipo in tipos)
                    {
                        // The path is relative to the client, so several Configuration elements
                        // under one client are all searched.
                        XmlNodeList nodeListConfiguration = nodeClient.SelectNodes("Configuration/" + tipo);
                        foreach (XmlNode nodeConfiguration in nodeListConfiguration)
                        {
                            DeployClientConfiguration dpclientConfiguration = new DeployClientConfiguration();
                            dpclientConfiguration.conf_type = tipo;
                            dpclientConfiguration.iisList = new List<DeployClientConfigurationIIS>();
                            dpclientConfiguration.dbList = new List<DeployClientConfigurationDataBase>();
                            dpclientConfiguration.dictionaryList = new List<DeployClientConfigurationDictionaryEntry>();
                            XmlNodeList nodeListIIS = nodeConfiguration.SelectNodes("IIS");
                            foreach (XmlNode nodeIIS in nodeListIIS)
                            {
                                DeployClientConfigurationIIS dpclientConfigurationIIS = new DeployClientConfigurationIIS();
                                // Each field first looks for the child with the exact name, then
                                // for its all upper-case form (for example NAME), and otherwise
                                // uses an empty string, so fields are never null. A mixed form
                                // such as "name" is not matched, and only the first child with
                                // that name is read.
                                dpclientConfigurationIIS.name = nodeIIS["Name"] == null ? (nodeIIS["Name".ToUpper()] == null ? "" : nodeIIS["Name".ToUpper()].InnerText) : nodeIIS["Name"].InnerText;
                                dpclientConfigurationIIS.port = nodeIIS["Port"] == null ? (nodeIIS["Port".ToUpper()] == null ? "" : nodeIIS["Port".ToUpper()].InnerText) : nodeIIS["Port"].InnerText;
                                dpclientConfigurationIIS.applicationPool = nodeIIS["ApplicationPool"] == null ? (nodeIIS["ApplicationPool".ToUpper()] == null ? "" : nodeIIS["ApplicationPool".ToUpper()].InnerText) : nodeIIS["ApplicationPool"].InnerText;
                                dpclientConfigurationIIS.framework = nodeIIS["Framework"] == null ? (nodeIIS["Framework".ToUpper()] == null ? "" : nodeIIS["Framework".ToUpper()].InnerText) : nodeIIS["Framework"].InnerText;
                                dpclientConfigurationIIS.architecture = nodeIIS["Architecture"] == null ? (nodeIIS["Architecture".ToUpper()] == null ? "" : nodeIIS["Architecture".ToUpper()].InnerText) : nodeIIS["Architecture"].InnerText;
                                dpclientConfigurationIIS.poolType = nodeIIS["PoolType"] == null ? (nodeIIS["PoolType".ToUpper()] == null ? "" : nodeIIS["PoolType".ToUpper()].InnerText) : nodeIIS["PoolType"].InnerText;
                                dpclientConfigurationIIS.poolIdentityType = nodeIIS["PoolIdentityType"] == null ? (nodeIIS["PoolIdentityType".ToUpper()] == null ? "" : nodeIIS["PoolIdentityType".ToUpper()].InnerText) : nodeIIS["PoolIdentityType"].InnerText;
                                dpclientConfigurationIIS.poolUserName = nodeIIS["PoolUserName"] == null ? (nodeIIS["PoolUserName".ToUpper()] == null ? "" : nodeIIS["PoolUserName".ToUpper()].InnerText) : nodeIIS["PoolUserName"].InnerText;
                                dpclientConfigurationIIS.poolPassword = nodeIIS["PoolPassword"] == null ? (nodeIIS["PoolPassword".ToUpper()] == null ? "" : nodeIIS["PoolPassword".ToUpper()].InnerText) : nodeIIS["PoolPassword"].InnerText;
                                // The Id value is kept as text; it is copied to UT_SITE_ID without
                                // any numeric check.
                                dpclientConfigurationIIS.id = nodeIIS["Id"] == null ? (nodeIIS["Id".ToUpper()] == null ? "" : nodeIIS["Id".ToUpper()].InnerText) : nodeIIS["Id"].InnerText;

                                dpclientConfiguration.iisList.Add(dpclientConfigurationIIS);
                            }
                            // The upper-case fallback for a list is used only when the exact-case
                            // query finds nothing. If both DATABASE and Database elements exist,
                            // only the Database ones are read.
                            XmlNodeList nodeListDataBase = nodeConfiguration.SelectNodes("Database").Count==0? nodeConfiguration.SelectNodes("Database".ToUpper()): nodeConfiguration.SelectNodes("Database");
                            foreach (XmlNode nodeDataBase in nodeListDataBase)
                            {
                                DeployClientConfigurationDataBase dpclientConfigurationDataBase = new DeployClientConfigurationDataBase();
                                dpclientConfigurationDataBase.type = nodeDataBase["Type"] == null ? (nodeDataBase["Type".ToUpper()] == null ? "" : nodeDataBase["Type".ToUpper()].InnerText) : nodeDataBase["Type"].InnerText;
                                dpclientConfigurationDataBase.credentialList = new List<DeployClientConfigurationDataBaseCred>();
                                // The credential lists follow the same exact-case-then-upper-case
                                // rule as the Database list.
                                XmlNodeList nodeListDataBaseCredencial = nodeDataBase.SelectNodes("Credencial").Count == 0? nodeDataBase.SelectNodes("Credencial".ToUpper()): nodeDataBase.SelectNodes("Credencial");
                                foreach (XmlNode nodeCred in nodeListDataBaseCredencial)
                                {
                                    DeployClientConfigurationDataBaseCred dpclientConfigurationDataBaseCred = new DeployClientConfigurationDataBaseCred();
                                    dpclientConfigurationDataBaseCred.server = nodeCred["Server"] == null ? (nodeCred["Server".ToUpper()] == null ? "" : nodeCred["Server".ToUpper()].InnerText) : nodeCred["Server"].InnerText;
                                    dpclientConfigurationDataBaseCred.default_s = nodeCred["Default"] == null ? (nodeCred["Default".ToUpper()] == null ? "" : nodeCred["Default".ToUpper()].InnerText) : nodeCred["Default"].InnerText;
                                    dpclientConfigurationDataBaseCred.catalog = nodeCred["Catalog"] == null ? (nodeCred["Catalog".ToUpper()] == null ? "" : nodeCred["Catalog".ToUpper()].InnerText) : nodeCred["Catalog"].InnerText;
                                    dpclientConfigurationDataBaseCred.user = nodeCred["User"] == null ? (nodeCred["User".ToUpper()] == null ? "" : nodeCred["User".ToUpper()].InnerText) : nodeCred["User"].InnerText;
                                    dpclientConfigurationDataBaseCred.password = nodeCred["Password"] == null ? (nodeCred["Password".ToUpper()] == null ? "" : nodeCred["Password".ToUpper()].InnerText) : nodeCred["Password"].InnerText;
                                    dpclientConfigurationDataBaseCred.toConnectionString = nodeCred["ToConnectionString"] == null ? (nodeCred["ToConnectionString".ToUpper()] == null ? "" : nodeCred["ToConnectionString".ToUpper()].InnerText) : nodeCred["ToConnectionString"].InnerText;
                                    dpclientConfigurationDataBaseCred.databaseCredentialId = nodeCred["DatabaseCredentialId"] == null ? (nodeCred["DatabaseCredentialId".ToUpper()] == null ? "" : nodeCred["DatabaseCredentialId".ToUpper()].InnerText) : nodeCred["DatabaseCredentialId"].InnerText;
                                    // CustomDatabaseCredentialId is read only when
                                    // DatabaseCredentialId is missing or has empty text. When both
                                    // are present, the first one wins.
                                    if (string.IsNullOrEmpty(dpclientConfigurationDataBaseCred.databaseCredentialId))
                                    {
                                        dpclientConfigurationDataBaseCred.databaseCredentialId = nodeCred["CustomDatabaseCredentialId"] == null ? (nodeCred["CustomDatabaseCredentialId".ToUpper()] == null ? "" : nodeCred["CustomDatabaseCredentialId".ToUpper()].InnerText) : nodeCred["CustomDatabaseCredentialId"].InnerText;
                                    }
                                    
                                    dpclientConfigurationDataBaseCred.linq = nodeCred["Linq"] == null ? (nodeCred["Linq".ToUpper()] == null ? "" : nodeCred["Linq".ToUpper()].InnerText) : nodeCred["Linq"].InnerText;
                                    dpclientConfigurationDataBaseCred.idApp = nodeCred["IdApp"] == null ? (nodeCred["IdApp".ToUpper()] == null ? "" : nodeCred["IdApp".ToUpper()].InnerText) : nodeCred["IdApp"].InnerText;
                                    dpclientConfigurationDataBaseCred.companyList = new List<DeployClientConfigurationDataBaseCompany>();
                                    XmlNodeList nodeListCompany = nodeCred.SelectNodes("Company").Count == 0? nodeCred.SelectNodes("Company".ToUpper()): nodeCred.SelectNodes("Company");
                                    foreach (XmlNode nodeComp in nodeListCompany)
                                    {
                                        DeployClientConfigurationDataBaseCompany dpclientConfigurationDataBaseCompany = new DeployClientConfigurationDataBaseCompany();
                                        // Company takes the element's whole InnerText, so text
                                        // from any nested elements is joined into one value.
                                        dpclientConfigurationDataBaseCompany.company = nodeComp.InnerText;
                                        dpclientConfigurationDataBaseCred.companyList.Add(dpclientConfigurationDataBaseCompany);
                                    }

                                    dpclientConfigurationDataBase.credentialList.Add(dpclientConfigurationDataBaseCred);
                                }
                                dpclientConfiguration.dbList.Add(dpclientConfigurationDataBase);
                            }
                            // Only Key and Value have upper-case fallbacks here. The
                            // Dictionary/Entry path itself must match its case exactly, or no
                            // entries are read.
                            XmlNodeList nodeListDictionary = nodeConfiguration.SelectNodes("Dictionary/Entry");
                            foreach(XmlNode nodeDict in nodeListDictionary)
                            {
                                DeployClientConfigurationDictionaryEntry dpclientConfigurationDictionaryEntry = new DeployClientConfigurationDictionaryEntry();
                                dpclientConfigurationDictionaryEntry.key = nodeDict["Key"] == null ? (nodeDict["Key".ToUpper()] == null ? "" : nodeDict["Key".ToUpper()].InnerText) : nodeDict["Key"].InnerText;
                                dpclientConfigurationDictionaryEntry.value = nodeDict["Value"] == null ? (nodeDict["Value".ToUpper()] == null ? "" : nodeDict["Value".ToUpper()].InnerText): nodeDict["Value"].InnerText;
                                dpclientConfiguration.dictionaryList.Add(dpclientConfigurationDictionaryEntry);
                            }
                            dpclient.configurationList.Add(dpclientConfiguration);
                        }
                    }
                    deployClientList.Add(dpclient);                    
                }
                return deployClientList;
            }
            catch (Exception ex)
            {
                // StackFrame(0, true) reports the line of this logging call, not the line that
                // threw. It returns 0 when no symbol file is available.
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.LoadDeployClient.001 (Line:" + new StackFrame(0, true).GetFileLineNumber() + ") - " + ex.Message, EventLogEntryType.Warning, "ERR");
                return deployClientList;
            }
        } 
        /// <summary>
        /// Rebuilds clientsList and binds a parallel list of names to UC_CLIENTS, so index n in the
        /// combo matches clientsList[n]. Duplicate names are kept. If it throws midway, clientsList
        /// stays partly filled and the combo keeps its previous data source.
        /// </summary>
        private void LoadClients(Installer installer)
        {
            try
            {
                clientsList = new List<Client>();
                var clientss = new List<string>();
                foreach (InstallerClientsClient installerClient in installer.Clients.Client)
                {                                       
                    Client client = new Client();
                    client.client_name = installerClient.Name;
                    clientsList.Add(client);
                    clientss.Add(installerClient.Name);
                }
                UC_CLIENTS.DataSource = clientss;
            }
            catch (Exception ex)
            {
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.LoadClients.001 (Line:" + new StackFrame(0, true).GetFileLineNumber() + ") - " + ex.Message, EventLogEntryType.Warning, "ERR");
            }
        }    
        /// <summary>
        /// Does the same as the Installer overload, but takes names from a parsed DeployClient
        /// list, such as the one LoadDeployClient returns.
        /// </summary>
        private void LoadClients(List<DeployClient> installer)
        {
            try
            {
                clientsList = new List<Client>();
                var clientss = new List<string>();
                foreach (DeployClient installerClient in installer)
                {
                    Client client = new Client();
                    client.client_name = installerClient.client_name;
                    clientsList.Add(client);
                    clientss.Add(installerClient.client_name);
                }
                UC_CLIENTS.DataSource = clientss;
            }
            catch (Exception ex)
            {
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.LoadClients.001 (Line:" + new StackFrame(0, true).GetFileLineNumber() + ") - " + ex.Message, EventLogEntryType.Warning, "ERR");
            }
        }        
        private void LoadConfigurations(string ClientName)
        {
        }       
        /// <summary>
        /// Clears all site text fields and all four data sources, including the install log.
        /// CleanFromProductChange, by contrast, keeps the log but also clears the client selection.
        /// </summary>
        private void CleanFrom()
        {            
            try
            {
                UT_SITE_NAME.Text = "";
                UT_INSTALL_FOLDER.Text = "";
                UT_POOL_NAME.Text = "";
                UT_SITE_PORT.Text = "";
                UT_SITE_ID.Text = "";
                UT_FRAMEWORK.Text="";
                UT_ARCHITECTURE.Text="";
                UT_POOL_TYPE.Text = "";
                UT_POOL_IDENTITY.Text = "";
                UT_POOL_USER.Text = "";
                UT_POOL_PASSWORD.Text = "";
                UDS_WEBSITES.Rows.Clear();
                UDS_DATA_BASE.Rows.Clear();
                UDS_DICTIONARY.Rows.Clear();
                UDS_INSTALL_LOGS.Rows.Clear();
            }
            catch(Exception ex)
            {
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.CleanFrom.001 (Line:" + new StackFrame(0, true).GetFileLineNumber() + ") - " + ex.Message, EventLogEntryType.Warning, "ERR");
            }
        }
        private void CleanFromProductChange()
        {
            try
            {               
                // Setting -1 leaves no client selected, so a client chosen for the previous
                // product does not stay selected.
                UC_CLIENTS.SelectedIndex = -1;
                UT_SITE_NAME.Text = "";
                UT_INSTALL_FOLDER.Text = "";
                UT_POOL_NAME.Text = "";
                UT_SITE_PORT.Text = "";
                UT_SITE_ID.Text = "";
                UT_FRAMEWORK.Text = "";
                UT_ARCHITECTURE.Text = "";
                UT_POOL_TYPE.Text = "";
                UT_POOL_IDENTITY.Text = "";
                UT_POOL_USER.Text = "";
                UT_POOL_PASSWORD.Text = "";
                UDS_WEBSITES.Rows.Clear();
                UDS_DATA_BASE.Rows.Clear();
                UDS_DICTIONARY.Rows.Clear();
            }
            catch (Exception ex)
            {
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.CleanFrom.001 (Line:" + new StackFrame(0, true).GetFileLineNumber() + ") - " + ex.Message, EventLogEntryType.Warning, "ERR");
            }
        }
        /// <summary>
        /// Copies the first IIS entry of the first configuration of type ConfigurationType, in the
        /// first client named ClientName, into the text fields. If nothing matches, the fields keep
        /// their current values.
        /// </summary>
        private void LoadIISData(string ClientName, string ConfigurationType)
        {
            try
            {
                    
                // With no active product row, ActiveRow is null and this throws, so nothing is
                // filled and only a warning is logged.
                string selectedProduct = UG_PRODUCTS.ActiveRow.Cells["Product"].Value.ToString();

                // FindIndex returns -1 when no product has that name. Indexing with -1 then throws
                // ArgumentOutOfRangeException, which the catch block logs.
                var prod = productList.FindIndex(x => x.product_name == selectedProduct);
                var deploy = productList[prod].deployClient;

                foreach (DeployClient client in deploy)
                {
                    if (client.client_name == ClientName)
                    {

                        foreach (DeployClientConfiguration configuration in client.configurationList)
                        {
                            if (configuration.conf_type == ConfigurationType)
                            {

                                foreach (DeployClientConfigurationIIS iis in configuration.iisList)
                                {

                                    UT_SITE_NAME.Text = iis.name;
                                    // The install folder is built from settings, not read from the
                                    // XML. For example, INSTALL_FOLDER "D:\Sites" with product
                                    // "Portal" gives "D:\Sites\Portal".
                                    UT_INSTALL_FOLDER.Text = GetConfigValue("INSTALL_FOLDER") + "\\" + selectedProduct;
                                    UT_SITE_PORT.Text = iis.port;
                                    UT_SITE_ID.Text = iis.id;
                                    UT_FRAMEWORK.Text = iis.framework;
                                    UT_ARCHITECTURE.Text = iis.architecture; 
                                    UT_POOL_TYPE.Text = iis.poolType;
                                    UT_POOL_IDENTITY.Text = iis.poolIdentityType;
                                    UT_POOL_USER.Text = iis.poolUserName;
                                    UT_POOL_PASSWORD.Text = iis.poolPassword;
                                    UT_POOL_NAME.Text = iis.applicationPool;
                                    // Only the first IIS entry is shown; any later IIS entries in
                                    // the configuration are ignored.
                                    break;
                                }
                                // These breaks stop at the first matching configuration and the
                                // first matching client, so duplicates further down are never
                                // shown.
                                break;
                            }
                        }
                        break;
                    }
                }
                
            }
            catch (Exception ex)
            {
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.LoadClients.001 (Line:" + new StackFrame(0, true).GetFileLineNumber() + ") - " + ex.Message, EventLogEntryType.Warning, "ERR");
            }
        }       
        private void LoadWebSitesData(string ClientName, string ConfigurationType)
        {
            try
            {
                // Any value other than "V2", including a missing or empty setting, falls through
                // to the V1 loader.
                switch (GetConfigValue("VERSION_LOAD_DATA_GRID"))
                {
                    case "V1": LoadWebSitesDataV1(ClientName, ConfigurationType);
                        break;
                    case "V2": LoadWebSitesDataV2(ClientName, ConfigurationType);
                        break;
                    default: LoadWebSitesDataV1(ClientName, ConfigurationType);
                        break;
                }  
            }
            catch(Exception ex)
            {
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.LoadWebSitesData.001 (Line:" + new StackFrame(0, true).GetFileLineNumber() + ") - " + ex.Message, EventLogEntryType.Warning, "ERR");
            }
        } 
        /// <summary>
        /// Builds one grid row per deployable folder of the selected product. Every row carries the
        /// pool and runtime settings of the first IIS entry for the chosen client and environment.
        /// FolderState shows whether IIS already has a matching virtual directory under the site.
        /// </summary>
        private void LoadWebSitesDataV1(string ClientName, string ConfigurationType) 
        {
            try
            {

                
                // The grid stays disabled while rows are written. If an exception occurs before it
                // is enabled again, it remains disabled.
                UG_WEB_SITES.TextRenderingMode = Infragistics.Win.TextRenderingMode.GDI;
                UG_WEB_SITES.Enabled = false;

                string selectedProduct = UG_PRODUCTS.ActiveRow.Cells["Product"].Value.ToString();

                var prod = productList.FindIndex(x => x.product_name == selectedProduct);
                var deploy = productList[prod].deployClient;

                foreach (DeployClient client in deploy)
                {
                    if (client.client_name == ClientName)
                    {

                        foreach (DeployClientConfiguration configuration in client.configurationList)
                        {
                            if (configuration.conf_type == ConfigurationType)
                            {

                                foreach (DeployClientConfigurationIIS iis in configuration.iisList)
                                {
                                    // The row index restarts for each IIS entry, but the break
                                    // after the folder loop means only the first entry is ever
                                    // processed.
                                    int i = 0;
                                    // Whether the site exists is checked once, not once per
                                    // folder. When it doesn't exist, every row becomes
                                    // NotConverted without checking virtual directories.
                                    bool webSiteExist = VerifyWebSiteExists(iis.name);


                                    DirectoryInfo dirsDestino = new DirectoryInfo(GetConfigValue("INSTALL_FOLDER") + "\\" + selectedProduct);
                                    List<DirectoryInfo> dirsToInstall = new List<DirectoryInfo>();
                                    // GetDirectories throws if the installed product folder
                                    // doesn't exist. The whole load is then abandoned and logged.
                                    // The 000_BASECONFIGS check is case-insensitive because of
                                    // ToUpper.
                                    foreach(var dir in dirsDestino.GetDirectories())
                                    {
                                        if (dir.Name.ToUpper() != "000_BASECONFIGS")
                                        {
                                            dirsToInstall.Add(dir);
                                        }
                                    }

                                    

                                    // The staging path is
                                    // INSTALL_FOLDER\TO_INSTALL_FOLDER\product\000_ToInstall. For
                                    // example, "D:\Sites" + "Stage" + "Portal" gives
                                    // "D:\Sites\Stage\Portal\000_ToInstall".
                                    DirectoryInfo dirsDevHS = new DirectoryInfo(GetConfigValue("INSTALL_FOLDER") + "\\" + GetConfigValue("TO_INSTALL_FOLDER") + "\\" + selectedProduct + "\\000_ToInstall");
                                    foreach (var dir in dirsDevHS.GetDirectories())
                                    {
                                        // A staged folder is added only when no folder with the
                                        // same name exists in the installed product folder, so
                                        // installed folders take precedence. For example,
                                        // installed {Api} and staged {Api, Web} give Api from the
                                        // installed path and Web from staging.
                                        if (new DirectoryInfo(GetConfigValue("INSTALL_FOLDER") + "\\" + selectedProduct + "\\" + dir.Name).Exists == false && dir.Name.ToUpper() != "000_BASECONFIGS")
                                        {
                                            dirsToInstall.Add(dir);
                                        }
                                    }
                                    // Sorting by name mixes installed and staged folders. For
                                    // example, "02_Web" and "01_Api" become "01_Api", "02_Web".
                                    // Only the Name is used, so two rows can't share a name,
                                    // because of the existence check above.
                                    dirsToInstall = dirsToInstall.OrderBy(o => o.Name).ToList();

                                    foreach (var dir in dirsToInstall)
                                    {
                                        // The data source grows by one row per folder, and the row
                                        // at index i is filled in place.
                                        UDS_WEBSITES.Rows.SetCount(i + 1);
                                        var dadosLinha = UDS_WEBSITES.Rows[i];
                                        dadosLinha["Name"] = dir.Name;
                                        // Both Name and InstalationFolder hold only the folder
                                        // name, not its full path, so anything reading these cells
                                        // must rebuild the path itself.
                                        dadosLinha["InstalationFolder"] = dir.Name;
                                        dadosLinha["ApplicationPool"] = iis.applicationPool;
                                        dadosLinha["Framework"] = iis.framework;
                                        dadosLinha["Architecture"] = iis.architecture;
                                        dadosLinha["PoolType"] = iis.poolType;
                                        dadosLinha["PoolIdentityType"] = iis.poolIdentityType;
                                        dadosLinha["PoolUserName"] = iis.poolUserName;
                                        dadosLinha["PoolPassword"] = iis.poolPassword;

                                        if (webSiteExist)
                                        {
                                            // The virtual directory path is product/folder. For
                                            // example, site "Main", product "Portal" and folder
                                            // "01_Api" check "Portal/01_Api".
                                            if (VerifyVirtualDirExists(iis.name, selectedProduct + "/" + dir.Name))
                                            {
                                                dadosLinha["FolderState"] = "Converted";
                                            }
                                            else
                                            {
                                                dadosLinha["FolderState"] = "NotConverted";
                                            }
                                        }
                                        else
                                        {
                                            dadosLinha["FolderState"] = "NotConverted";
                                        }
                                        
                                        i++;
                                    }
                                    break;
                                }
                                break;
                            }
                        }
                        // Binding and layout happen whenever the client matched, even if no
                        // configuration of that type was found. In that case the grid shows
                        // whatever UDS_WEBSITES already holds.
                        UG_WEB_SITES.DataSource = UDS_WEBSITES;
                        SetWebSitesGrid();
                        // Resizes the WebSitesBand columns to their contents after SetWebSitesGrid
                        // has set up the layout, so the band must exist by then.
                        UG_WEB_SITES.DisplayLayout.Bands["WebSitesBand"].PerformAutoResizeColumns(false, PerformAutoSizeType.None);
                        
                   
                        UG_WEB_SITES.Enabled = true;
                        break;
                    }
                }
                
            }
            catch (Exception ex)
            {
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.LoadWebSitesDataV1.001 (Line:" + new StackFrame(0, true).GetFileLineNumber() + ") - " + ex.Message, EventLogEntryType.Warning, "ERR");
            }
        } 
    }
}
