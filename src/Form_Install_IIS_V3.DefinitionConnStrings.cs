/*
 * Builds per-service connection configuration for one product during an IIS deployment. Each
 * immediate subfolder of the installer folder is treated as one service.
 * GenerateEvtatecDefinitionConnString takes credentials from the product's first deploy client and
 * the folder list of its IIS definition task. From them it builds a marker-delimited text block
 * and a list of ConnectionIdentifier entries, resolves #KEY# tokens in the client and global
 * variables through UpdateEntryDictionary, and passes everything to ConnectionGenerator.
 * GenerateGenericSimpleConnString writes a connectionStrings block of Oracle or SQL Server entries
 * into every subfolder. Both read the environment from the three radio buttons and the product's
 * entry in productList, and both log any exception as an event-log warning, which stops every
 * folder not yet processed.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security;
using System.Windows.Forms;
using GlintthHS.Tools.ConnectionGenerator;
using SyraZo.SplashScreen;

namespace SyraZo.Tools.ConfigDeployIIS
{
    public partial class Form_Install_IIS_V3 : Form
    {
        /// <summary>
        /// For each service folder under installer_folder, this builds EvtatecDefConStr.config and
        /// service discovery connection data for the selected environment. It uses the product's
        /// IIS definition task, its client credentials and the client and global variables. Any
        /// exception is only logged as a warning in the event viewer and is not passed on to the
        /// caller.
        /// </summary>
        private void GenerateEvtatecDefinitionConnString(string product, string installer_folder)
        {
            // One try covers the whole folder loop, so an unknown product, a duplicate variable
            // key or a directory error ends the run for all remaining folders, not just the
            // current one.
            try
            {
                String conf_type = "";
                
                // The radio buttons are tested in this order, so the first checked one wins; if
                // none is checked, conf_type stays empty and only client configurations whose
                // conf_type is also empty can match below.
                if (RB_PRODUTION.Checked)
                {
                    conf_type = "ProductionEnvironment";
                }
                else if (RB_UPGRADE.Checked)
                {
                    conf_type = "QualityEnvironment";
                }
                else if (RB_DEV.Checked)
                {
                    conf_type = "DevelopmentEnvironment";
                }

                //Generate Connections to web.config


                DirectoryInfo installer_dir = new DirectoryInfo(installer_folder);
                // Only immediate subdirectories are visited; GetDirectories throws if
                // installer_folder does not exist, and the catch at the end logs it.
                DirectoryInfo[] installer_list_dir = installer_dir.GetDirectories();



                string destiny_file;

                foreach (DirectoryInfo installer_dir_item in installer_list_dir)
                {
                    destiny_file = installer_dir_item.Name;

                    // The target file sits inside each service folder and is only produced further
                    // down when that folder has at least one matching client credential.
                    FileInfo destiny_file_config = new FileInfo(installer_folder + @"\" + destiny_file + @"\GlinttDefConStr.config");

                    //Create connection service discovery
                    ServiceDiscoveryIdentifier connectionServiceDiscovery = new ServiceDiscoveryIdentifier();
                    // A fresh list and a fresh service discovery object are made for each folder,
                    // so connections gathered for one service never reach another service's
                    // generator call.
                    List<ConnectionIdentifier> connectionIdentifierListSelected = new List<ConnectionIdentifier>();

                    // Every folder gets the same service discovery directory under the installer
                    // folder; it is created on first use and its full path is stored alongside the
                    // service's own path.
                    DirectoryInfo serviceDiscoveryPath = new DirectoryInfo(installer_folder + @"\" + "Evtatec.GPlatform.ServiceDiscovery.WebAPI");
                    if (!serviceDiscoveryPath.Exists)
                    {
                        serviceDiscoveryPath.Create();
                    }
                    connectionServiceDiscovery.ServiceDiscoveryPath = serviceDiscoveryPath.FullName;

                    DirectoryInfo servicePath = new DirectoryInfo(installer_folder + @"\" + destiny_file);
                    if (!servicePath.Exists)
                    {
                        servicePath.Create();
                    }
                    connectionServiceDiscovery.ServicePath = servicePath.FullName;

                    // Get DeployClient
                    List<Form_Install_IIS_V3.DeployClient> deployClientList = productList[productList.FindIndex(x => x.product_name == product)].deployClient;
                    
                    // Get DeployDefinition
                    Form_Install_IIS_V3.DeployDefinition deployDefinition = productList[productList.FindIndex(x => x.product_name == product)].deployDefinition; ;


                    // The break at the end of this if means only the first task whose type equals
                    // TaskIISDefinition, ignoring case, is considered; a folder not listed in that
                    // task produces nothing.
                    foreach (DeployDefinitionTasks deployDefinitionTasksItem in deployDefinition.tasksList)
                    {
                        if (deployDefinitionTasksItem.task_type.ToUpper() == "TaskIISDefinition".ToUpper())
                        {
                            //Get Task Definitions
                            if (deployDefinitionTasksItem.deployDefinitionTasksReplacerFoldersList.Exists(t=>t.name== installer_dir_item.Name))
                            {
                                //START..Generating web.config comment 
                                string generatedComment = "";
                                // The text built from here on is written out as the content of
                                // EvtatecDefConStr.config. Each application section records
                                // server, company, user, password and idApp, one line per
                                // connection.
                                generatedComment += "<!--***INI GENERATED***-->\n";
                                // The generate flag is read from the first folder entry with this
                                // name; the loop below uses the same entry's app list.
                                connectionServiceDiscovery.GenerateServiceDiscovery = deployDefinitionTasksItem.deployDefinitionTasksReplacerFoldersList[deployDefinitionTasksItem.deployDefinitionTasksReplacerFoldersList.FindIndex(t => t.name == installer_dir_item.Name)].generateServiceDiscovery;

                                // This flag becomes true as soon as any credential matches any app
                                // of this folder, and it alone decides whether the file and the
                                // generator call happen or an error message is shown.
                                bool hasClientDefinition = false;
                                
                                // Every app of the folder gets its own start and end marker pair,
                                // even when no credential matches it, so an app with no credential
                                // leaves an empty section.
                                foreach (DeployDefinitionTasksReplacerApps deployDefinitionTasksReplacerApps in deployDefinitionTasksItem.deployDefinitionTasksReplacerFoldersList[deployDefinitionTasksItem.deployDefinitionTasksReplacerFoldersList.FindIndex(t => t.name == installer_dir_item.Name)].deployDefinitionTasksReplacerAppsList)
                                {
                                    
                                    generatedComment += "<!--*** Identifier INI " + deployDefinitionTasksReplacerApps.idApp + "***-->\n";

                                    // Get first DeployClient only
                                        foreach (DeployClient deployClientItem in deployClientList)
                                        {
                                            // All configurations of the client are scanned, and
                                            // each whose conf_type equals the selected one
                                            // exactly, case included, adds its databases'
                                            // credentials; the variable lookup further down
                                            // compares case-insensitively instead.
                                            foreach (DeployClientConfiguration deployClientConfiguration in deployClientItem.configurationList)
                                            {
                                                if (deployClientConfiguration.conf_type == conf_type)
                                                {
                                                    foreach (DeployClientConfigurationDataBase deployClientConfigurationDataBase in deployClientConfiguration.dbList)
                                                    {
                                                        foreach (DeployClientConfigurationDataBaseCred deployClientConfigurationDataBaseCred in deployClientConfigurationDataBase.credentialList)
                                                        {
                                                            // The idApp match ignores case, so a credential
                                                            // stored as "app1" serves a definition app "APP1";
                                                            // the credential's own spelling is what gets
                                                            // recorded.
                                                            if (deployClientConfigurationDataBaseCred.idApp.ToUpper() == deployDefinitionTasksReplacerApps.idApp.ToUpper())
                                                            {
                                                                hasClientDefinition = true;

                                                                // Each company entry of a matching credential adds
                                                                // one or more text lines and ConnectionIdentifiers,
                                                                // all sharing the credential's user, password and
                                                                // idApp.
                                                                foreach (DeployClientConfigurationDataBaseCompany dbComp in deployClientConfigurationDataBaseCred.companyList)
                                                                {
                                                                    //IF Server and company are lists
                                                                    String[] tempCompany = dbComp.company.Split(';');

                                                                    // Splitting on ';' gives a one-element array for a
                                                                    // value without separators, so a count above 1 means
                                                                    // the field holds a list; "A;B" gives 2.
                                                                    String[] tempServer = deployClientConfigurationDataBaseCred.server.Split(';');



                                                                    // Only a company list triggers the pairing logic; a
                                                                    // single company takes the else branch further down
                                                                    // with the server string unsplit.
                                                                    if (tempCompany.Count() > 1)
                                                                    {
                                                                        if (tempServer.Count() > 1)
                                                                        {
                                                                            // Equal counts pair by position: servers "S1;S2"
                                                                            // with companies "A;B" give A on S1 and B on S2.
                                                                            if (tempServer.Count() == tempCompany.Count())
                                                                            {
                                                                                int count = 0;
                                                                                foreach (var temp in tempCompany)
                                                                                {
                                                                                    string tempServerName = tempServer[count];
                                                                                    generatedComment += "Server: " + tempServerName + " ";
                                                                                    generatedComment += "Company: " + temp + " ";
                                                                                    generatedComment += "User: " + deployClientConfigurationDataBaseCred.user + " ";
                                                                                    generatedComment += "Password: " + deployClientConfigurationDataBaseCred.password + " ";
                                                                                    generatedComment += "IdApp: " + deployClientConfigurationDataBaseCred.idApp + " ";
                                                                                    generatedComment += "\n";


                                                                                    ConnectionIdentifier connectionIdentifier = new ConnectionIdentifier();
                                                                                    connectionIdentifier.Company = temp;
                                                                                    connectionIdentifier.IdApp = deployClientConfigurationDataBaseCred.idApp;
                                                                                    connectionIdentifier.Server = tempServerName;
                                                                                    connectionIdentifier.User = deployClientConfigurationDataBaseCred.user;
                                                                                    connectionIdentifier.Password = deployClientConfigurationDataBaseCred.password;

                                                                                    connectionIdentifierListSelected.Add(connectionIdentifier);
                                                                                    count++;
                                                                                }


                                                                            }
                                                                            else if (tempServer.Count() <= tempCompany.Count())
                                                                            {
                                                                                // Reached only with fewer servers than companies,
                                                                                // because equal counts were handled above; companies
                                                                                // past the end of the server list fall back to the
                                                                                // first server.
                                                                                int count = 0;
                                                                                foreach (var temp in tempCompany)
                                                                                {

                                                                                    string tempServerName = "";
                                                                                    // With servers "S1;S2" and companies "A;B;C", count
                                                                                    // runs 0, 1 and 2, so A gets S1, B gets S2, and C
                                                                                    // gets S1 through this fallback.
                                                                                    if (count >= tempServer.Count())
                                                                                    {
                                                                                        tempServerName = tempServer[0];
                                                                                    }
                                                                                    else
                                                                                    {
                                                                                        tempServerName = tempServer[count];
                                                                                    }

                                                                                    generatedComment += "Server: " + tempServerName + " ";
                                                                                    generatedComment += "Company: " + temp + " ";
                                                                                    generatedComment += "User: " + deployClientConfigurationDataBaseCred.user + " ";
                                                                                    generatedComment += "Password: " + deployClientConfigurationDataBaseCred.password + " ";
                                                                                    generatedComment += "IdApp: " + deployClientConfigurationDataBaseCred.idApp + " ";
                                                                                    generatedComment += "\n";


                                                                                    ConnectionIdentifier connectionIdentifier = new ConnectionIdentifier();
                                                                                    connectionIdentifier.Company = temp;
                                                                                    connectionIdentifier.IdApp = deployClientConfigurationDataBaseCred.idApp;
                                                                                    connectionIdentifier.Server = tempServerName;
                                                                                    connectionIdentifier.User = deployClientConfigurationDataBaseCred.user;
                                                                                    connectionIdentifier.Password = deployClientConfigurationDataBaseCred.password;

                                                                                    connectionIdentifierListSelected.Add(connectionIdentifier);
                                                                                    count++;
                                                                                }
                                                                            }
                                                                            else if (tempServer.Count() >= tempCompany.Count())
                                                                            {
                                                                                // More servers than companies pair by position and
                                                                                // leave the extra servers unused: servers "S1;S2;S3"
                                                                                // with companies "A;B" give A on S1 and B on S2, and
                                                                                // S3 is dropped.
                                                                                int count = 0;
                                                                                foreach (var temp in tempCompany)
                                                                                {
                                                                                    string tempServerName = tempServer[count];
                                                                                    generatedComment += "Server: " + tempServerName + " ";
                                                                                    generatedComment += "Company: " + temp + " ";
                                                                                    generatedComment += "User: " + deployClientConfigurationDataBaseCred.user + " ";
                                                                                    generatedComment += "Password: " + deployClientConfigurationDataBaseCred.password + " ";
                                                                                    generatedComment += "IdApp: " + deployClientConfigurationDataBaseCred.idApp + " ";
                                                                                    generatedComment += "\n";


                                                                                    ConnectionIdentifier connectionIdentifier = new ConnectionIdentifier();
                                                                                    connectionIdentifier.Company = temp;
                                                                                    connectionIdentifier.IdApp = deployClientConfigurationDataBaseCred.idApp;
                                                                                    connectionIdentifier.Server = tempServerName;
                                                                                    connectionIdentifier.User = deployClientConfigurationDataBaseCred.user;
                                                                                    connectionIdentifier.Password = deployClientConfigurationDataBaseCred.password;

                                                                                    connectionIdentifierListSelected.Add(connectionIdentifier);
                                                                                    count++;
                                                                                }
                                                                            }
                                                                        }
                                                                        else
                                                                        {
                                                                            // With several companies but a single server, every
                                                                            // company gets the whole server string.
                                                                            foreach (var temp in tempCompany)
                                                                            {

                                                                                generatedComment += "Server: " + deployClientConfigurationDataBaseCred.server + " ";
                                                                                generatedComment += "Company: " + temp + " ";
                                                                                generatedComment += "User: " + deployClientConfigurationDataBaseCred.user + " ";
                                                                                generatedComment += "Password: " + deployClientConfigurationDataBaseCred.password + " ";
                                                                                generatedComment += "IdApp: " + deployClientConfigurationDataBaseCred.idApp + " ";
                                                                                generatedComment += "\n";


                                                                                ConnectionIdentifier connectionIdentifier = new ConnectionIdentifier();
                                                                                connectionIdentifier.Company = temp;
                                                                                connectionIdentifier.IdApp = deployClientConfigurationDataBaseCred.idApp;
                                                                                connectionIdentifier.Server = deployClientConfigurationDataBaseCred.server;
                                                                                connectionIdentifier.User = deployClientConfigurationDataBaseCred.user;
                                                                                connectionIdentifier.Password = deployClientConfigurationDataBaseCred.password;


                                                                                connectionIdentifierListSelected.Add(connectionIdentifier);
                                                                            }
                                                                        }
                                                                    }
                                                                    else
                                                                    {
                                                                        //Normal
                                                                        generatedComment += "Server: " + deployClientConfigurationDataBaseCred.server + " ";
                                                                        // A single company produces exactly one line and one
                                                                        // connection with both raw values; company "A" with
                                                                        // server "S1;S2" is recorded with Server "S1;S2"
                                                                        // unchanged.
                                                                        generatedComment += "Company: " + dbComp.company + " ";
                                                                        generatedComment += "User: " + deployClientConfigurationDataBaseCred.user + " ";
                                                                        generatedComment += "Password: " + deployClientConfigurationDataBaseCred.password + " ";
                                                                        generatedComment += "IdApp: " + deployClientConfigurationDataBaseCred.idApp + " ";
                                                                        generatedComment += "\n";


                                                                        ConnectionIdentifier connectionIdentifier = new ConnectionIdentifier();
                                                                        connectionIdentifier.Company = dbComp.company;
                                                                        connectionIdentifier.IdApp = deployClientConfigurationDataBaseCred.idApp;
                                                                        connectionIdentifier.Server = deployClientConfigurationDataBaseCred.server;
                                                                        connectionIdentifier.User = deployClientConfigurationDataBaseCred.user;
                                                                        connectionIdentifier.Password = deployClientConfigurationDataBaseCred.password;


                                                                        connectionIdentifierListSelected.Add(connectionIdentifier);
                                                                    }   

                                                                }

                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                            // This break stops the client loop after the first
                                            // client, once all of its configurations have been
                                            // scanned.
                                            break;
                                        }


                                    // The end marker is appended only after the client scan, so
                                    // any lines for this app sit between its own start and end
                                    // markers.
                                    generatedComment += "\n<!--*** Identifier END " + deployDefinitionTasksReplacerApps.idApp + "***-->\n";
                                }

                                // The text block is complete here; it is only used if
                                // hasClientDefinition is true.
                                generatedComment += "<!--***END GENERATED***-->\n";
                                //END..Generating web.config comment 
                                 
                                //Get Config Environments
                                Dictionary<string, string> tempDictionaryConfig = new Dictionary<string, string>();
                                // Variables come from every client in the list, unlike the
                                // credentials; the break inside stops at each client's first
                                // configuration whose conf_type matches ignoring case, and
                                // Dictionary.Add throws ArgumentException if two clients define
                                // the same key, which ends the whole run.
                                foreach (DeployClient deployClientItem in deployClientList)
                                {
                                    foreach (DeployClientConfiguration deployClientConfiguration in deployClientItem.configurationList)
                                    {
                                        if (deployClientConfiguration.conf_type.ToUpper() == conf_type.ToUpper())
                                        {
                                            foreach (DeployClientConfigurationDictionaryEntry deployClientConfigurationDictionaryEntry in deployClientConfiguration.dictionaryList)
                                            {
                                                tempDictionaryConfig.Add(deployClientConfigurationDictionaryEntry.key, deployClientConfigurationDictionaryEntry.value);
                                            }

                                            break;
                                        }
                                    }
                                }

                                //GetGloablVars
                                Dictionary<string, string> tempDictionaryConfigGlobal = new Dictionary<string, string>();
                                // The dictionary created just above is replaced by the one
                                // returned for the product.
                                tempDictionaryConfigGlobal = GetDictionaryGlobalVars(product);

                                foreach (var item in tempDictionaryConfigGlobal)
                                {
                                    // A global variable is added only when no client variable has
                                    // the same key, so client values take precedence; keys are
                                    // compared with the dictionary's default case-sensitive
                                    // comparer.
                                    if (!tempDictionaryConfig.ContainsKey(item.Key))
                                    {
                                        tempDictionaryConfig.Add(item.Key, item.Value);
                                    }
                                }
                              


                                //Substitute properties into configurations
                                Dictionary<string, string> dictionaryConfig = new Dictionary<string, string>();
                                foreach (KeyValuePair<string, string> ConfigEntry in tempDictionaryConfig)
                                {
                                    dictionaryConfig.Add(ConfigEntry.Key, UpdateEntryDictionary(ConfigEntry.Key, ConfigEntry.Value, tempDictionaryConfig));
                                }



                                
                                //DEFAULT Connection Generation
                                if (!connectionIdentifierListSelected.Exists(c => c.Company.ToUpper().Equals("DEFAULT")))
                                {
                                    // A DEFAULT connection is synthesised only when none exists
                                    // (case-insensitive), at least one connection was gathered,
                                    // and the product is not GH_FA; for first entry A on S1 this
                                    // adds DEFAULT on S1 with A's user, password and idApp.
                                    if (connectionIdentifierListSelected.Count() > 0 && product != "GH_FA")
                                    {
                                        ConnectionIdentifier connectionIdentifier = new ConnectionIdentifier();
                                        connectionIdentifier.Company = "DEFAULT";
                                        connectionIdentifier.IdApp = connectionIdentifierListSelected[0].IdApp;
                                        connectionIdentifier.Server = connectionIdentifierListSelected[0].Server;
                                        connectionIdentifier.User = connectionIdentifierListSelected[0].User;
                                        connectionIdentifier.Password = connectionIdentifierListSelected[0].Password;

                                        // Inserting at index 0 puts DEFAULT ahead of all others;
                                        // its values were copied before the insert, from the entry
                                        // that was first at that point.
                                        connectionIdentifierListSelected.Insert(0, connectionIdentifier);
                                    }
                                }
                                //DEFAULT Connection Generation

                                //Generate ConnectionString and Connection Generator
                                if (hasClientDefinition)
                                {
                                    // The text block and target path go to
                                    // CreateConnectionStringsFileV2 first, then the connections,
                                    // the service discovery settings and the resolved variables go
                                    // to ConnectionGenerator for this folder.
                                    CreateConnectionStringsFileV2(generatedComment, destiny_file_config.FullName);
                                    ConnectionGenerator.GenerateConnection(connectionIdentifierListSelected, connectionServiceDiscovery, dictionaryConfig);
                                }
                                else
                                {
                                    //Show erro , file will not exist
                                    SplashScreen.SplashScreen.CloseForm();
                                    // The splash screen is closed before the modal message so the
                                    // box is not hidden behind it, and it is reopened for
                                    // User_LOGIN afterwards; the loop then continues with the next
                                    // folder.
                                    MessageBox.Show("Não existe definição no deploy cliente definidio no deploy definição para o webservice: " + installer_dir_item.Name, "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                                    SplashScreen.SplashScreen.ShowSplashScreen(User_LOGIN);
                                }

                            }

                            // This break sits outside the folder check, so after the first IIS
                            // definition task the task loop ends even if that task did not list
                            // the folder.
                            break;
                        }
                    }
                }


            }
            catch (Exception ex)
            {
                // Only the exception message is logged, with this method's tag and the line number
                // from the current stack frame, which is 0 when no symbol information is
                // available.
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.GenerateEvtatecDefinitionConnString.001 (Line:" + new StackFrame(0, true).GetFileLineNumber() + ") - " + ex.Message, EventLogEntryType.Warning, "ERR");
            }
        }

        /// <summary>
        /// Resolves #KEY# tokens in value by replacing, one entry at a time in the dictionary's
        /// enumeration order, every "#" + uppercased key + "#" with that entry's value, and returns
        /// the text after the last replacement.
        /// </summary>
        private string UpdateEntryDictionary(string key, string value, Dictionary<String, String> installConfigs)
        {
            try
            {
                string val = value;
                // String.Replace is case-sensitive and the key is uppercased, so only uppercase
                // tokens are replaced: with key "host" and value "srv", "#HOST#" becomes "srv" but
                // "#host#" stays as it is.
                foreach (KeyValuePair<string, string> d in installConfigs)
                {
                    if (d.Key.ToUpper() != "PROTOCOL")
                    {
                        val = val.Replace("#" + d.Key.ToUpper() + "#", d.Value);
                    }
                    else
                    {
                        val = val.Replace("#" + d.Key.ToUpper() + "#", d.Value);
                    }


                }

                return val;

            }
            catch (Exception ex)
            {
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.GenerateEvtatecDefinitionConnString.001 (Line:" + new StackFrame(0, true).GetFileLineNumber() + ") - " + ex.Message, EventLogEntryType.Warning, "ERR");
            }

            // Only the catch path reaches this return, so a failure stores an empty string as the
            // variable's resolved value instead of stopping the caller.
            return "";
        }

        private DirectoryInfo GetServiceDiscoveryPath(string installer_folder)
        {
            try
            {
                DirectoryInfo d_dir = new DirectoryInfo(installer_folder);
                DirectoryInfo[] list_dirs = d_dir.GetDirectories();


                foreach (var dir_item in list_dirs)
                {

                }
            }
            catch (Exception ex)
            {
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.GetServiceDiscoveryPath.001 (Line:" + new StackFrame(0, true).GetFileLineNumber() + ") - " + ex.Message, EventLogEntryType.Warning, "ERR");
            }


            return new DirectoryInfo(null);
        }


        /// <summary>
        /// Writes a connectionStrings block into every immediate subfolder of installer_folder from
        /// the product's client database credentials for the selected environment. Credlist chooses
        /// between credentials with no databaseCredentialId and those whose id it lists. Any
        /// exception is logged as a warning, and the remaining folders are then skipped.
        /// </summary>
        private void GenerateGenericSimpleConnString(string product, string installer_folder, List<DeployDefinitionTasksGenConnFoldersCred> Credlist)
        {
            try
            {
                // Same mapping as in the generator above; with no button checked, conf_type stays
                // empty and usually matches no configuration, leaving an empty block.
                String conf_type = "";

                if (RB_PRODUTION.Checked)
                {
                    conf_type = "ProductionEnvironment";
                }
                else if (RB_UPGRADE.Checked)
                {
                    conf_type = "QualityEnvironment";
                }
                else if (RB_DEV.Checked)
                {
                    conf_type = "DevelopmentEnvironment";
                }


                DirectoryInfo installer_dir = new DirectoryInfo(installer_folder);
                // Nothing in the generated content depends on the folder, so every subfolder
                // receives the same connectionStrings block.
                DirectoryInfo[] installer_list_dir = installer_dir.GetDirectories();

                foreach (DirectoryInfo installer_dir_item in installer_list_dir)
                {
                    string destiny_file = installer_dir_item.Name;

                    FileInfo destiny_file_config = new FileInfo(installer_folder + @"\" + destiny_file + @"\ConnectionStrings.config");

                    // The existing file is removed before anything is built, so an exception later
                    // in this iteration leaves this folder without the file.
                    if (destiny_file_config.Exists)
                        destiny_file_config.Delete();

                    // A product name not found in productList gives index -1, which throws and is
                    // logged by the catch at the end.
                    List<Form_Install_IIS_V3.DeployClient> deployClientList = productList[productList.FindIndex(x => x.product_name == product)].deployClient;
                    string generatedComment = "";

                    // The header marker and the opening element come first; the closing element is
                    // appended only after all entries.
                    generatedComment += "<!--***GENERATED***-->\n";
                    generatedComment += "<connectionStrings>\n";




                    //Generate generation connection

                    if (Credlist.Count() <= 0)
                    {
                        // An empty Credlist takes credentials that have no databaseCredentialId; a
                        // non-empty one takes only credentials whose id it lists. A Credlist
                        // holding "C1" therefore picks the credential with id C1 and skips those
                        // without an id.
                        foreach (DeployClient deployClientItem in deployClientList)
                        {
                            foreach (DeployClientConfiguration deployClientConfiguration in deployClientItem.configurationList)
                            {
                                // This compares conf_type exactly, case included; the break at the
                                // end of this if stops at the client's first matching
                                // configuration, then the next client is scanned.
                                if (deployClientConfiguration.conf_type == conf_type)
                                {
                                    foreach (DeployClientConfigurationDataBase deployClientConfigurationDataBase in deployClientConfiguration.dbList)
                                    {

                                        foreach (DeployClientConfigurationDataBaseCred deployClientConfigurationDataBaseCred in deployClientConfigurationDataBase.credentialList)
                                        {
                                            
                                            if (deployClientConfigurationDataBaseCred.databaseCredentialId == null || deployClientConfigurationDataBaseCred.databaseCredentialId == "")
                                            {
                                                // Credentials whose linq value is anything other
                                                // than empty or "false" (any case) are skipped.
                                                if (string.IsNullOrEmpty(deployClientConfigurationDataBaseCred.linq) || deployClientConfigurationDataBaseCred.linq.ToUpper() == "FALSE")
                                                {
                                                    // The database type must be exactly "Oracle" or
                                                    // "SQLServer"; any other value throws and ends the
                                                    // whole run, leaving this folder's file deleted and
                                                    // unwritten.
                                                    if (deployClientConfigurationDataBase.type == "Oracle")
                                                    {
                                                        foreach (var company in deployClientConfigurationDataBaseCred.companyList)
                                                        {
                                                            // The SessionState company gets a bare Oracle string
                                                            // with no providerName, built from user, password
                                                            // and server only.
                                                            if (company.company == "SessionState")
                                                            {
                                                                // The duplicate check searches the text built so
                                                                // far, so a name already emitted in this form is
                                                                // written once; an empty company name is never
                                                                // emitted.
                                                                if (!generatedComment.Contains("<add name=\"" + company.company + "\" connectionString=\"User Id=") && !string.IsNullOrEmpty(company.company))
                                                                {
                                                                    // SecurityElement.Escape turns &, <, >, " and ' into
                                                                    // XML entities so the value fits in the attribute,
                                                                    // for example a password a&b becomes a&amp;b; this
                                                                    // entry ends without a newline, so the next entry
                                                                    // follows on the same line.
                                                                    generatedComment += "<add name=\"" + company.company + "\" connectionString=\"" + SecurityElement.Escape("User Id=" + deployClientConfigurationDataBaseCred.user + ";Password=" + deployClientConfigurationDataBaseCred.password + ";Data Source=" + deployClientConfigurationDataBaseCred.server) + "\" />";
                                                                }
                                                            }
                                                            else if (!generatedComment.Contains("<add name=\"" + company.company + "\" providerName=\"System.Data.OracleClient\" connectionString=\"") && !string.IsNullOrEmpty(company.company))
                                                            {
                                                                // For other Oracle companies, GetConnectionString
                                                                // builds the string from server, user, password and
                                                                // catalog; the duplicate check includes the
                                                                // provider, so one name is written once per
                                                                // provider.
                                                                generatedComment += "<add name=\"" + company.company + "\" providerName=\"System.Data.OracleClient\" connectionString=\"" + SecurityElement.Escape(GetConnectionString(GetDatabaseType(EnvironmentTypeDatabaseType.Oracle), deployClientConfigurationDataBaseCred.server, deployClientConfigurationDataBaseCred.user, deployClientConfigurationDataBaseCred.password, deployClientConfigurationDataBaseCred.catalog)) + "\" />\n";
                                                            }
                                                        }
                                                    }
                                                    else if (deployClientConfigurationDataBase.type == "SQLServer")
                                                    {
                                                        foreach (var company in deployClientConfigurationDataBaseCred.companyList)
                                                        {
                                                            // The same name under Oracle and SQL Server passes
                                                            // both checks, because each check includes its own
                                                            // providerName; for a given provider only the first
                                                            // credential that supplies a name is written.
                                                            if (!generatedComment.Contains("<add name=\"" + company.company + "\" providerName=\"System.Data.SqlClient\" connectionString=\"") && !string.IsNullOrEmpty(company.company))
                                                            {
                                                                generatedComment += "<add name=\"" + company.company + "\" providerName=\"System.Data.SqlClient\" connectionString=\"" + SecurityElement.Escape(GetConnectionString(GetDatabaseType(EnvironmentTypeDatabaseType.SQLServer), deployClientConfigurationDataBaseCred.server, deployClientConfigurationDataBaseCred.user, deployClientConfigurationDataBaseCred.password, deployClientConfigurationDataBaseCred.catalog)) + "\"/>\n";
                                                            }
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // This exception is caught by the outer catch, so
                                                        // folders after the current one receive no file.
                                                        throw new Exception("Invalid Database");
                                                    }
                                                }
                                            }
                                        }

                                    }
                                    // Ends this client's configuration scan at its first match, so
                                    // a second configuration of the same environment adds nothing.
                                    break;
                                }
                            }
                        }
                    }
                    else
                    {
                        foreach (DeployClient deployClientItem in deployClientList)
                        {
                            foreach (DeployClientConfiguration deployClientConfiguration in deployClientItem.configurationList)
                            {
                                if (deployClientConfiguration.conf_type == conf_type)
                                {
                                    foreach (DeployClientConfigurationDataBase deployClientConfigurationDataBase in deployClientConfiguration.dbList)
                                    {



                                        foreach (DeployClientConfigurationDataBaseCred deployClientConfigurationDataBaseCred in deployClientConfigurationDataBase.credentialList)
                                        {
                                            // Only credentials that carry a databaseCredentialId
                                            // are candidates in this branch.
                                            if (deployClientConfigurationDataBaseCred.databaseCredentialId != null && deployClientConfigurationDataBaseCred.databaseCredentialId != "")
                                            {
                                                if (string.IsNullOrEmpty(deployClientConfigurationDataBaseCred.linq) || deployClientConfigurationDataBaseCred.linq.ToUpper() == "FALSE")
                                                {
                                                                // Ids are matched exactly against Credlist, so a
                                                                // credential is emitted only when Credlist holds an
                                                                // entry with the same id.
                                                                if (Credlist.Exists(x => x.databaseCredentialId == deployClientConfigurationDataBaseCred.databaseCredentialId))
                                                                {
                                                                    // From here the emission rules match the
                                                                    // empty-Credlist branch: SessionState handling,
                                                                    // per-provider duplicate checks, escaping and the
                                                                    // exception for other database types.
                                                                    if (deployClientConfigurationDataBase.type == "Oracle")
                                                                    {
                                                                        foreach (var company in deployClientConfigurationDataBaseCred.companyList)
                                                                        {
                                                                            if (company.company == "SessionState")
                                                                            {
                                                                                if (!generatedComment.Contains("<add name=\"" + company.company + "\" connectionString=\"User Id=") && !string.IsNullOrEmpty(company.company))
                                                                                {
                                                                                    generatedComment += "<add name=\"" + company.company + "\" connectionString=\"" + SecurityElement.Escape("User Id=" + deployClientConfigurationDataBaseCred.user + ";Password=" + deployClientConfigurationDataBaseCred.password + ";Data Source=" + deployClientConfigurationDataBaseCred.server) + "\" />";
                                                                                }
                                                                            }
                                                                            else if (!generatedComment.Contains("<add name=\"" + company.company + "\" providerName=\"System.Data.OracleClient\" connectionString=\"") && !string.IsNullOrEmpty(company.company))
                                                                            {
                                                                                generatedComment += "<add name=\"" + company.company + "\" providerName=\"System.Data.OracleClient\" connectionString=\"" + SecurityElement.Escape(GetConnectionString(GetDatabaseType(EnvironmentTypeDatabaseType.Oracle), deployClientConfigurationDataBaseCred.server, deployClientConfigurationDataBaseCred.user, deployClientConfigurationDataBaseCred.password, deployClientConfigurationDataBaseCred.catalog)) + "\" />\n";
                                                                            }
                                                                        }
                                                                    }
                                                                    else if (deployClientConfigurationDataBase.type == "SQLServer")
                                                                    {
                                                                        foreach (var company in deployClientConfigurationDataBaseCred.companyList)
                                                                        {
                                                                            if (!generatedComment.Contains("<add name=\"" + company.company + "\" providerName=\"System.Data.SqlClient\" connectionString=\"") && !string.IsNullOrEmpty(company.company))
                                                                            {
                                                                                generatedComment += "<add name=\"" + company.company + "\" providerName=\"System.Data.SqlClient\" connectionString=\"" + SecurityElement.Escape(GetConnectionString(GetDatabaseType(EnvironmentTypeDatabaseType.SQLServer), deployClientConfigurationDataBaseCred.server, deployClientConfigurationDataBaseCred.user, deployClientConfigurationDataBaseCred.password, deployClientConfigurationDataBaseCred.catalog)) + "\"/>\n";
                                                                            }
                                                                        }
                                                                    }
                                                                    else
                                                                    {
                                                                        // As above, an unknown type ends the whole run,
                                                                        // leaving this folder's file deleted.
                                                                        throw new Exception("Invalid Database");
                                                                    }
                                                                }
                                                }
                                            }
                                        }

                                    }
                                    // Only the client's first configuration matching the
                                    // environment is used, as in the other branch.
                                    break;
                                }
                            }
                        }
                    }
                    //END Generate generation connection





                    generatedComment += "</connectionStrings>";
                    // The closing element completes the block, which is then handed to
                    // CreateConnectionStringsFileV2 with this folder's target path, even when no
                    // entry was added.
                    CreateConnectionStringsFileV2(generatedComment, destiny_file_config.FullName);



                }
            }
            catch (Exception ex)
            {
                // Only the message is logged, tagged with this method's identifier and the current
                // frame's line number, and the exception does not reach the caller.
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.GenerateSimpleConnString.001 (Line:" + new StackFrame(0, true).GetFileLineNumber() + ") - " + ex.Message, EventLogEntryType.Warning, "ERR");
            }
        }
    }
}
