/*
 * Loads the installer form's icons, grid styling and per-product deployment data. LoadProducts
 * lists each product in productList that has a folder under INSTALL_FOLDER\TO_INSTALL_FOLDER. For
 * a chosen product, LoadDeployInfo and LoadDeployInfoBase read DEPLOY_CLIENT.XML and
 * DEPLOY_DEFINITION.XML and store the parsed results on that product's entry in productList.
 * LoadDeployInfo then also fills the clients grid and the install log, while LoadDeployInfoBase
 * only updates productList. Every method catches its own exceptions and logs them to the event
 * viewer as warnings, so callers never see an exception from here.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Ionic.Zip;
using FileHasher;

namespace SyraZo.Tools.ConfigDeployIIS
{
    public partial class Form_Install_IIS_V3 : Form
    {

        /// <summary>
        /// Builds four bitmaps from icon resources into the fields converted, not_converted,
        /// error_converting and processing. All four run in one try block, so if one conversion
        /// throws, the later fields are not assigned, while fields set earlier keep their new
        /// bitmap.
        /// </summary>
        private void LoadImagesIcons()
        {
            try
            {
                converted = new System.Drawing.Bitmap(SyraZo.Tools.ConfigDeployIIS.Properties.Resources.icon_config_blue_16x161.ToBitmap());
                not_converted = new System.Drawing.Bitmap(SyraZo.Tools.ConfigDeployIIS.Properties.Resources.icon_config_orange_16x16.ToBitmap());
                error_converting = new System.Drawing.Bitmap(SyraZo.Tools.ConfigDeployIIS.Properties.Resources.icon_config_red_16x16.ToBitmap());
                processing = new System.Drawing.Bitmap(SyraZo.Tools.ConfigDeployIIS.Properties.Resources.ComileDB_16x161.ToBitmap());
            }
            catch (Exception ex)
            {
                // The failure is only logged, so the form carries on with whichever icon fields
                // were already set.
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.LoadImagesIcons.001 - " + ex.Message, EventLogEntryType.Warning, "ERR");
            }
        }

        /// <summary>
        /// Applies one look and behaviour to five grids. Each grid uses the "MyStyle" library, is
        /// read-only at layout level, auto-fits its columns, selects a column on header click and
        /// allows row filtering. Everything runs in one try block, so an exception stops the
        /// styling of every grid after the failing statement. A missing style file or a missing
        /// ProductsBand column would cause this.
        /// </summary>
        private void LoadGridStyle()
        {
            try
            {
                this.BackColor = Color.FromArgb(222, 241, 255);
                // Carregar o ficheiro com a stylemanger (dll, litl...) e guarda com o nome "MyStyle" (load(nomeficheiro.ki, displaypreview, nome)
                Infragistics.Win.AppStyling.StyleManager.Load("MyStyle.isl", true, "MyStyle");
                // "MyStyle" here must match the name given as the third argument to
                // StyleManager.Load above.
                UG_PRODUCTS.StyleLibraryName = "MyStyle";
                UG_PRODUCTS.DisplayLayout.Override.SelectedRowAppearance.ForeColor = Color.Black;
                // This layout-wide AllowUpdate False makes the whole products grid read-only. The
                // band-level override further down turns updating back on for ProductsBand, so the
                // SELECTED checkbox can be edited.
                this.UG_PRODUCTS.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
                this.UG_PRODUCTS.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
                this.UG_PRODUCTS.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.Select;
                this.UG_PRODUCTS.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.True;
                
                // Setting MinWidth and MaxWidth to the same 18 keeps the selection column at
                // checkbox width even when AutoFitStyle resizes all the columns. The bound data
                // must contain a band named ProductsBand with SELECTED and Product columns, or
                // this lookup throws.
                this.UG_PRODUCTS.DisplayLayout.Bands["ProductsBand"].Columns["SELECTED"].MaxWidth = 18;
                this.UG_PRODUCTS.DisplayLayout.Bands["ProductsBand"].Columns["SELECTED"].MinWidth = 18;
                this.UG_PRODUCTS.DisplayLayout.Bands["ProductsBand"].Columns["SELECTED"].CellActivation = Activation.AllowEdit;
                this.UG_PRODUCTS.DisplayLayout.Bands["ProductsBand"].Columns["SELECTED"].CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
                // This is set on the band's override, so it narrows the layout-wide AllowUpdate
                // False to allow edits in ProductsBand.
                this.UG_PRODUCTS.DisplayLayout.Bands["ProductsBand"].Columns["SELECTED"].Band.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.True;
                this.UG_PRODUCTS.DisplayLayout.Bands["ProductsBand"].Columns["SELECTED"].Header.ToolTipText = "Selecionar/Deselecionar";

                // ActivateOnly lets the product name cell take focus and have its text selected,
                // but not be edited.
                this.UG_PRODUCTS.DisplayLayout.Bands["ProductsBand"].Columns["Product"].CellActivation = Activation.ActivateOnly;
                this.UG_PRODUCTS.DisplayLayout.Bands["ProductsBand"].Columns["Product"].CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
                this.UG_PRODUCTS.DisplayLayout.Bands["ProductsBand"].Columns["Product"].Header.ToolTipText = "Nome do Produto";


                // The other grids get only the shared settings and no column overrides, so they
                // stay fully read-only.
                UG_WEB_SITES.StyleLibraryName = "MyStyle";
                UG_WEB_SITES.DisplayLayout.Override.SelectedRowAppearance.ForeColor = Color.Black;
                this.UG_WEB_SITES.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
                this.UG_WEB_SITES.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
                this.UG_WEB_SITES.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.Select;
                this.UG_WEB_SITES.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.True;


                UG_DATA_BASES.StyleLibraryName = "MyStyle";
                UG_DATA_BASES.DisplayLayout.Override.SelectedRowAppearance.ForeColor = Color.Black;
                this.UG_DATA_BASES.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
                this.UG_DATA_BASES.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
                this.UG_DATA_BASES.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.Select;
                this.UG_DATA_BASES.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.True;

                UG_DICTIONARY.StyleLibraryName = "MyStyle";
                UG_DICTIONARY.DisplayLayout.Override.SelectedRowAppearance.ForeColor = Color.Black;
                this.UG_DICTIONARY.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
                this.UG_DICTIONARY.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
                this.UG_DICTIONARY.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.Select;
                this.UG_DICTIONARY.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.True;


                UG_INSTALL_LOGS.StyleLibraryName = "MyStyle";
                UG_INSTALL_LOGS.DisplayLayout.Override.SelectedRowAppearance.ForeColor = Color.Black;
                this.UG_INSTALL_LOGS.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
                this.UG_INSTALL_LOGS.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
                this.UG_INSTALL_LOGS.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.Select;
                this.UG_INSTALL_LOGS.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.True;
            }
            catch (Exception ex)
            {
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.LoadGridStyle.001 (Line:" + new StackFrame(0, true).GetFileLineNumber() + ") - " + ex.Message, EventLogEntryType.Warning, "ERR");
            }
        }

        /// <summary>
        /// Rebuilds the products data source. A product gets a row only when its folder
        /// INSTALL_FOLDER\TO_INSTALL_FOLDER\product_name exists. For example, if productList holds
        /// A, B and C and only B's folder is missing, the result is two rows: row 0 is A and row 1
        /// is C.
        /// </summary>
        private void LoadProducts()
        {
            try
            {
                int count = 0;
                // Clearing first means that calling this again replaces the rows instead of
                // appending duplicates.
                UDS_PRODUCTS.Rows.Clear();
                foreach (Product product in productList)
                {
                    DirectoryInfo folderInstal = new DirectoryInfo(GetConfigValue("INSTALL_FOLDER") + "\\" + GetConfigValue("TO_INSTALL_FOLDER") + "\\" + product.product_name);

                    if (folderInstal.Exists)
                    {
                        // SetCount grows the source by one row at a time. count is the next free
                        // row index, and it falls behind the loop position whenever a product's
                        // folder is missing.
                        UDS_PRODUCTS.Rows.SetCount(count + 1);
                        var criat = UDS_PRODUCTS.Rows[count];
                        criat["Product"] = product.product_name;
                        // Stores the resolved full path of the product's install folder next to
                        // its name.
                        criat["FolderInstall"] = folderInstal.FullName;
                        count++;
                    }
                }
                //colocar os produtos não selecionados
                foreach (Infragistics.Win.UltraWinGrid.UltraGridRow row in this.UG_PRODUCTS.Rows)
                {
                    // Every product starts unchecked after a load, including rows that were
                    // checked before the reload.
                    row.Cells["SELECTED"].Value = false;
                }
            }
            catch (Exception ex)
            {
                // If a later product throws, the rows added before the failure stay in the data
                // source.
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.LoadClients.001 (Line:" + new StackFrame(0, true).GetFileLineNumber() + ") - " + ex.Message, EventLogEntryType.Warning, "ERR");
            }
        }

        #region Load Deploy Client, Clients Grid, Deploy Definition

        /// <summary>
        /// Loads and displays the deployment data for one product. Each failed check shows a
        /// message box and returns before productList is changed. On success, the parsed clients
        /// and definition are written to the product's entry in productList, and then the clients
        /// grid and install logs are loaded.
        /// </summary>
        private void LoadDeployInfo(String Product)
        {
            try
            {
                if (String.IsNullOrEmpty(Product))
                {
                    MessageBox.Show("Não tem nenhum produto escolhido!!!!!", "Produto!", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                    return;
                }

                // This folder is INSTALL_FOLDER\Product, without TO_INSTALL_FOLDER, unlike the
                // configuration files below. It is created when absent rather than treated as an
                // error.
                DirectoryInfo baseFolder = new DirectoryInfo(GetConfigValue("INSTALL_FOLDER") + "\\" + Product);
                if (!baseFolder.Exists)
                {
                    baseFolder.Create();
                }
                // With INSTALL_FOLDER C:\Inst, TO_INSTALL_FOLDER Pending and Product Shop, this
                // resolves to C:\Inst\Pending\Shop\000_BaseConfigs\DEPLOY_CLIENT.XML.
                FileInfo deployFileClientsBase = new FileInfo(GetConfigValue("INSTALL_FOLDER") + "\\" + GetConfigValue("TO_INSTALL_FOLDER") + "\\" + Product + "\\000_BaseConfigs\\DEPLOY_CLIENT.XML");
                if (!deployFileClientsBase.Exists)
                {
                    MessageBox.Show("O ficheiro deploy_client " + GetConfigValue("INSTALL_FOLDER") + "\\" + GetConfigValue("TO_INSTALL_FOLDER") + "\\" + Product + "\\000_BaseConfigs\\DEPLOY_CLIENT.XML não existe para o produto!!!!!", "Ficheiro Deploy Client!", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                    return;
                }

                FileInfo deployFileDefBase = new FileInfo(GetConfigValue("INSTALL_FOLDER") + "\\" + GetConfigValue("TO_INSTALL_FOLDER") + "\\" + Product + "\\000_BaseConfigs\\DEPLOY_DEFINITION.XML");
                // This is the second candidate location, under 000_ToInstall\000_BaseConfigs. Only
                // one of the two definition files has to exist to pass the check below.
                FileInfo deployFileDefBase2 = new FileInfo(GetConfigValue("INSTALL_FOLDER") + "\\" + GetConfigValue("TO_INSTALL_FOLDER") + "\\" + Product + "\\000_ToInstall\\000_BaseConfigs\\DEPLOY_DEFINITION.XML");
                if (!deployFileDefBase.Exists && !deployFileDefBase2.Exists)
                {
                    MessageBox.Show("O ficheiro deploy_definition " + GetConfigValue("INSTALL_FOLDER") + "\\" + GetConfigValue("TO_INSTALL_FOLDER") + "\\" + Product + "\\000_BaseConfigs\\DEPLOY_DEFINITION.XML não existe para o produto!!!!!", "Ficheiro Deploy Definition!", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                    return;
                }





                /////// CLIENTS
                List<DeployClient> deployClientList = new List<DeployClient>();
                // The empty list created above is replaced by whatever LoadDeployClient returns.
                deployClientList = LoadDeployClient(deployFileClientsBase);

                // FindIndex uses an exact, case-sensitive name match. When nothing matches it
                // returns -1, and productList[-1] throws ArgumentOutOfRangeException. The catch
                // below logs that, and the method ends before any grid is loaded.
                var index = productList.FindIndex(x => x.product_name == Product);
                Product productClients = productList[index];
                // The change is made on the local productClients. Writing it back into productList
                // further down stores the result whether Product is a class or a struct.
                productClients.deployClient = deployClientList;

                /////// DEPLOY DEFINITION
                DeployDefinition deployFileDef = new DeployDefinition();
                // When both definition files exist, the one under 000_ToInstall wins. The final
                // else runs only if both files disappear between the existence check above and
                // this point.
                if (deployFileDefBase2.Exists)
                {
                    deployFileDef = LoadDeployDefinition(deployFileDefBase2);
                }
                else if (deployFileDefBase.Exists)
                {
                    deployFileDef = LoadDeployDefinition(deployFileDefBase);
                }
                else {
                    MessageBox.Show("O ficheiro deploy_definition para o produto\\" + Product + " DEPLOY_DEFINITION.XML não existe para o produto!!!!!", "Ficheiro Deploy Definition!", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                    return;
                }
                productClients.deployDefinition = deployFileDef;

                // productList has not changed since the first lookup, so this finds the same
                // index.
                var index2 = productList.FindIndex(x => x.product_name == Product);
                //replace de productlist with the updated one
                productList[index2] = productClients;
                // The grid is filled only after productList holds the new data. The install logs
                // for the same product are loaded next.
                LoadClients(deployClientList);

                ////////// LOAD INSTALL LOG
                LoadInstallLogsData(Product);

            }
            catch (Exception ex)
            {
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.LoadDeployInfo.001 (Line:" + new StackFrame(0, true).GetFileLineNumber() + ") - " + ex.Message, EventLogEntryType.Warning, "ERR");
            }
        }

        /// <summary>
        /// Does the same file checks and parsing as LoadDeployInfo and updates productList in the
        /// same way, but touches no grid or log. Unlike LoadDeployInfo, a missing
        /// INSTALL_FOLDER\Product folder is reported and stops the method instead of being created.
        /// </summary>
        private void LoadDeployInfoBase(String Product)
        {
            try
            {
                if (String.IsNullOrEmpty(Product))
                {
                    MessageBox.Show("Não tem nenhum produto escolhido!!!!!", "Produto!", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                    return;
                }

                DirectoryInfo baseFolder = new DirectoryInfo(GetConfigValue("INSTALL_FOLDER") + "\\" + Product);
                // If this folder is missing, the method returns here, so productList keeps its
                // previous clients and definition for the product.
                if (!baseFolder.Exists)
                {
                    MessageBox.Show("O caminho " + GetConfigValue("INSTALL_FOLDER") + "\\" + Product + " não existe para o produto!!!!!", "Caminho!", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                    return;
                }
                FileInfo deployFileClientsBase = new FileInfo(GetConfigValue("INSTALL_FOLDER") + "\\" + GetConfigValue("TO_INSTALL_FOLDER") + "\\" + Product + "\\000_BaseConfigs\\DEPLOY_CLIENT.XML");
                if (!deployFileClientsBase.Exists)
                {
                    MessageBox.Show("O ficheiro deploy_client " + GetConfigValue("INSTALL_FOLDER") + "\\" + GetConfigValue("TO_INSTALL_FOLDER") + "\\" + Product + "\\000_BaseConfigs\\DEPLOY_CLIENT.XML não existe para o produto!!!!!", "Ficheiro Deploy Client!", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                    return;
                }

                FileInfo deployFileDefBase = new FileInfo(GetConfigValue("INSTALL_FOLDER") + "\\" + GetConfigValue("TO_INSTALL_FOLDER") + "\\" + Product + "\\000_BaseConfigs\\DEPLOY_DEFINITION.XML");
                FileInfo deployFileDefBase2 = new FileInfo(GetConfigValue("INSTALL_FOLDER") + "\\" + GetConfigValue("TO_INSTALL_FOLDER") + "\\" + Product + "\\000_ToInstall\\000_BaseConfigs\\DEPLOY_DEFINITION.XML");
                if (!deployFileDefBase.Exists && !deployFileDefBase2.Exists)
                {
                    MessageBox.Show("O ficheiro deploy_definition " + GetConfigValue("INSTALL_FOLDER") + "\\" + GetConfigValue("TO_INSTALL_FOLDER") + "\\" + Product + "\\000_BaseConfigs\\DEPLOY_DEFINITION.XML não existe para o produto!!!!!", "Ficheiro Deploy Definition!", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                    return;
                }

                /////// CLIENTS
                List<DeployClient> deployClientList = new List<DeployClient>();
                deployClientList = LoadDeployClient(deployFileClientsBase);

                // As in LoadDeployInfo, a name with no match gives index -1, and the resulting
                // exception is logged by the catch below.
                var index = productList.FindIndex(x => x.product_name == Product);
                Product productClients = productList[index];
                productClients.deployClient = deployClientList;

                /////// DEPLOY DEFINITION
                DeployDefinition deployFileDef = new DeployDefinition();
                // The 000_ToInstall definition takes priority over the one in 000_BaseConfigs,
                // matching LoadDeployInfo.
                if (deployFileDefBase2.Exists)
                {
                    deployFileDef = LoadDeployDefinition(deployFileDefBase2);
                }
                else if (deployFileDefBase.Exists)
                {
                    deployFileDef = LoadDeployDefinition(deployFileDefBase);
                }
                else {
                    MessageBox.Show("O ficheiro deploy_definition para o produto\\" + Product + " DEPLOY_DEFINITION.XML não existe para o produto!!!!!", "Ficheiro Deploy Definition!", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                    return;
                }
                productClients.deployDefinition = deployFileDef;

                var index2 = productList.FindIndex(x => x.product_name == Product);
                //replace de productlist with the updated one
                productList[index2] = productClients;





            }
            catch (Exception ex)
            {
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.LoadDeployInfoBase.001 (Line:" + new StackFrame(0, true).GetFileLineNumber() + ") - " + ex.Message, EventLogEntryType.Warning, "ERR");
            }
        }

        /// <summary>
        /// Parses a DEPLOY_DEFINITION.XML into a DeployDefinition. It reads the global variable
        /// entries, then each task along with the nested content for three known task types. A
        /// missing child element becomes an empty string. The method never returns null: on any
        /// exception it logs and returns whatever was filled in before the failure.
        /// </summary>
        private DeployDefinition LoadDeployDefinition(FileInfo deployFileDefBase)
        {
            DeployDefinition deployDefinition = new DeployDefinition();
            try
            {
                System.Xml.XmlDataDocument xmldoc = new System.Xml.XmlDataDocument();
                // With XmlResolver set to null, Load does not fetch external DTDs or entities
                // referenced by the file.
                xmldoc.XmlResolver = null;
                xmldoc.Load(deployFileDefBase.FullName);

                /////// GLOBAL VARS
                deployDefinition.globalVarsEntryList = new List<DeployDefinitionGlobalVarsEntry>();
                // The XPath is absolute, so Entry elements outside /Installer/GlobalVars are
                // ignored. When there are none, globalVarsEntryList stays an empty list rather
                // than null.
                System.Xml.XmlNodeList xml_GlobalVars = xmldoc.SelectNodes("/Installer/GlobalVars/Entry");
                foreach (System.Xml.XmlNode node in xml_GlobalVars)
                {
                    DeployDefinitionGlobalVarsEntry globalVarsEntryList = new DeployDefinitionGlobalVarsEntry();
                    // node["Key"] returns the first child element with that exact, case-sensitive
                    // name, or null when there is none. The null case maps to "".
                    globalVarsEntryList.key = node["Key"] == null ? "" : node["Key"].InnerText;
                    globalVarsEntryList.LocalConfig = node["LocalConfig"] == null ? "" : node["LocalConfig"].InnerText;
                    globalVarsEntryList.value = node["Value"] == null ? "" : node["Value"].InnerText;
                    deployDefinition.globalVarsEntryList.Add(globalVarsEntryList);
                }
                /////// TASKS
                deployDefinition.tasksList = new List<DeployDefinitionTasks>();
                System.Xml.XmlNodeList xml_Tasks = xmldoc.SelectNodes("/Installer/DeploymentDescriptor/Tasks/Task");
                foreach (System.Xml.XmlNode node in xml_Tasks)
                {
                    DeployDefinitionTasks tasksList = new DeployDefinitionTasks();
                    // A task whose Type is missing or unrecognised is still added further down,
                    // with only task_type set and its nested folder lists left null.
                    tasksList.task_type = node["Type"] == null ? "" : node["Type"].InnerText;

                    // Task types are compared exactly, so "taskgenerateconnectionstrings" matches
                    // none of the branches.
                    if (tasksList.task_type == "TaskGenerateConnectionStrings")
                    {
                        //->/Installer/DeploymentDescriptor/Tasks/Task/Folders/Folder
                        System.Xml.XmlNodeList foldersList = node.SelectNodes(@"Folders/Folder");
                        tasksList.deployDefinitionTasksGenConnFoldersList = new List<DeployDefinitionTasksGenConnFolders>();
                        foreach (System.Xml.XmlNode nodeFolder in foldersList)
                        {
                            DeployDefinitionTasksGenConnFolders connStringFoldersList = new DeployDefinitionTasksGenConnFolders();
                            connStringFoldersList.Name = nodeFolder["Name"] == null ? "" : nodeFolder["Name"].InnerText;
                            connStringFoldersList.Type = nodeFolder["Type"] == null ? "" : nodeFolder["Type"].InnerText;

                            connStringFoldersList.deployDefinitionTasksGenConnFoldersCredList = new List<DeployDefinitionTasksGenConnFoldersCred>();
                            //->/Installer/DeploymentDescriptor/Tasks/Task/Folders/Folder/CustomDatabaseCredentialsId/CustomDatabaseCredentialId
                            System.Xml.XmlNodeList customCRedIdsList = nodeFolder.SelectNodes(@"CustomDatabaseCredentialsId/CustomDatabaseCredentialId");
                            foreach (System.Xml.XmlNode nodeCustomCred in customCRedIdsList)
                            {
                                DeployDefinitionTasksGenConnFoldersCred foldersCred = new DeployDefinitionTasksGenConnFoldersCred();
                                // Credential fields are kept as raw strings. PrefixOnly, for
                                // instance, stays the text "true" or "false" and is not converted
                                // to a bool.
                                foldersCred.databaseCredentialId = nodeCustomCred["DatabaseCredentialId"] == null ? "" : nodeCustomCred["DatabaseCredentialId"].InnerText;
                                foldersCred.prefixOnly = nodeCustomCred["PrefixOnly"] == null ? "" : nodeCustomCred["PrefixOnly"].InnerText;
                                foldersCred.prefix = nodeCustomCred["Prefix"] == null ? "" : nodeCustomCred["Prefix"].InnerText;
                                foldersCred.connectionStringMetadata = nodeCustomCred["ConnectionStringMetadata"] == null? "" : nodeCustomCred["ConnectionStringMetadata"].InnerText;

                                connStringFoldersList.deployDefinitionTasksGenConnFoldersCredList.Add(foldersCred);
                            }

                            tasksList.deployDefinitionTasksGenConnFoldersList.Add(connStringFoldersList);
                        }
                    }
                    else if (tasksList.task_type == "TaskReplacer")
                    {

                        //->/Installer/DeploymentDescriptor/Tasks/Task/Folders/Folder
                        System.Xml.XmlNodeList foldersList = node.SelectNodes(@"Folders/Folder");
                        tasksList.deployDefinitionTasksReplacerFoldersList = new List<DeployDefinitionTasksReplacerFolders>();
                        foreach (System.Xml.XmlNode nodeFolder in foldersList)
                        {
                            DeployDefinitionTasksReplacerFolders replacerFoldersList = new DeployDefinitionTasksReplacerFolders();
                            // Replacer folders record only the Name element, plus the files listed
                            // under Files/File.
                            replacerFoldersList.name = nodeFolder["Name"] == null ? "" : nodeFolder["Name"].InnerText;

                            replacerFoldersList.deployDefinitionTasksReplacerFoldersFilesList = new List<DeployDefinitionTasksReplacerFoldersFiles>();
                            //->/Installer/DeploymentDescriptor/Tasks/Task/Folders/Folder/Files/File
                            System.Xml.XmlNodeList filesList = nodeFolder.SelectNodes(@"Files/File");
                            foreach (System.Xml.XmlNode nodeFile in filesList)
                            {
                                DeployDefinitionTasksReplacerFoldersFiles files = new DeployDefinitionTasksReplacerFoldersFiles();
                                // Inside foreach, nodeFile is never null, so the file text is
                                // always taken and upper-cased. For example, web.config is stored
                                // as WEB.CONFIG.
                                files.file = nodeFile == null ? "" : nodeFile.InnerText.ToUpper();
                                replacerFoldersList.deployDefinitionTasksReplacerFoldersFilesList.Add(files);
                            }
                            tasksList.deployDefinitionTasksReplacerFoldersList.Add(replacerFoldersList);
                        }
                    }
                    else if (tasksList.task_type == "TaskIISDefinition")
                    {

                        //->/Installer/DeploymentDescriptor/Tasks/Task/Folders/Folder
                        System.Xml.XmlNodeList foldersList = node.SelectNodes(@"Folders/Folder");
                        // IIS definition tasks reuse the replacer folder type and the same list
                        // field. Code reading the list has to check task_type to tell the two
                        // kinds apart.
                        tasksList.deployDefinitionTasksReplacerFoldersList = new List<DeployDefinitionTasksReplacerFolders>();
                        foreach (System.Xml.XmlNode nodeFolder in foldersList)
                        {
                            DeployDefinitionTasksReplacerFolders replacerFoldersList = new DeployDefinitionTasksReplacerFolders();
                            replacerFoldersList.name = nodeFolder["Name"] == null ? "" : nodeFolder["Name"].InnerText;
                            // SpecialPermission is kept as raw text, and "" means the element was
                            // absent.
                            replacerFoldersList.specialPermission = nodeFolder["SpecialPermission"] == null ? "" : nodeFolder["SpecialPermission"].InnerText;
                            try
                            {
                                // An absent GenerateServiceDiscovery element means true. A present
                                // one goes through Convert.ToBoolean, which accepts "true" or
                                // "false" in any case. For example, "False" gives false, while
                                // "yes" throws FormatException.
                                replacerFoldersList.generateServiceDiscovery = nodeFolder["GenerateServiceDiscovery"] == null || Convert.ToBoolean(nodeFolder["GenerateServiceDiscovery"].InnerText);
                            }
                            catch
                            {
                                // Text that cannot be parsed falls back to true, the same as a
                                // missing element.
                                replacerFoldersList.generateServiceDiscovery = true;
                            }

                            // For this task type the files list is created but never filled. Only
                            // the app list below gets entries.
                            replacerFoldersList.deployDefinitionTasksReplacerFoldersFilesList = new List<DeployDefinitionTasksReplacerFoldersFiles>();
                            replacerFoldersList.deployDefinitionTasksReplacerAppsList = new List<DeployDefinitionTasksReplacerApps>();

                            //->/Installer/DeploymentDescriptor/Tasks/Task/Folders/Folder/AppList/IdApp
                            System.Xml.XmlNodeList appsList = nodeFolder.SelectNodes(@"AppList/IdApp");
                            foreach (System.Xml.XmlNode nodeApp in appsList)
                            {
                                DeployDefinitionTasksReplacerApps apps = new DeployDefinitionTasksReplacerApps();
                                // App ids are stored upper-cased, so "abc" becomes "ABC".
                                apps.idApp = nodeApp == null ? "" : nodeApp.InnerText.ToUpper();
                                replacerFoldersList.deployDefinitionTasksReplacerAppsList.Add(apps);
                            }
                            tasksList.deployDefinitionTasksReplacerFoldersList.Add(replacerFoldersList);
                        }
                    }
                    // The task is appended whatever its type, so tasksList keeps the task order
                    // from the file.
                    deployDefinition.tasksList.Add(tasksList);
                }
                return deployDefinition;
            }
            catch (Exception ex)
            {
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.LoadDeployDefinition.001 (Line:" + new StackFrame(0, true).GetFileLineNumber() + ") - " + ex.Message, EventLogEntryType.Warning, "ERR");
                // Sections assigned before the failure stay on the returned object. For example,
                // global variables are kept when a later task fails to parse.
                return deployDefinition;
            }
        }
        #endregion
    }
}
