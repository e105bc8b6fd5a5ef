using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Reflection;
using System.Xml;
using System.Xml.Serialization;
using Infragistics.Win.UltraWinGrid;
using Ionic.Zip; //Biblioteca de compressão de ficheiros
using Infragistics.Win;  //Classe para ter acesso aos parametros de formatação dos campos
using System.Xml.Linq;  //Package usado para ler o manifest.xml  nos pacotes de instalação
using System.Text.RegularExpressions;  //Validar caractetes no email


namespace SyraZo.Tools.ConfigDeployIIS
{
    public partial class Form_Install_IIS_V3 : Form
    {


        private void LoadConfigFromXml()
        {

            // Each section below has its own try/catch and list, so a missing or malformed file
            // only empties that list and logs a warning. Loading continues with the next section.
            configList = new List<Config>();

            try
            {
                //*** Carrega para a estrutura as configurações necessárias neste Software
                XmlDataDocument xmld = new XmlDataDocument();
                xmld.Load(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\IISInstallConfigs_Client.xml");
                XmlNodeList configElemList = xmld.SelectNodes("/Data/Configs/Config");

                foreach (XmlNode e_node in configElemList)
                {
                    Config tempConfig = new Config();
                    // A Config element without name or value makes the indexer return null and
                    // InnerText throw. The entries already read are kept, and the rest of that
                    // section is skipped.
                    tempConfig.config_name = e_node["name"].InnerText;
                    tempConfig.config_value = e_node["value"].InnerText;

                    configList.Add(tempConfig);
                }

            }
            catch (Exception ex)
            {

                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.LoadConfigFromXml.001 (Line:" + new StackFrame(0, true).GetFileLineNumber() + ") - " + ex.Message, EventLogEntryType.Warning, "ERR");
            }

      
            try
            {

                    // The central file is optional. When it is absent, the global lists keep
                    // whatever they held before, which may be null, and the client combo box is
                    // not bound.
                    FileInfo globalConfigsFilePath = new FileInfo(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\IISINSTALLGLOBALCONFIGS.ENC");
                    if (globalConfigsFilePath.Exists)
                    {

                        globalConfigMachineList = new List<GlobalConfigMachine>();
                        globalConfigClientList = new List<GlobalConfigClient>();

                        string sDataFile = File.ReadAllText(globalConfigsFilePath.FullName);
                        var HostName = Environment.MachineName;

                        //Chama a classe que possibilita desencriptar a informação.
                        EncryptClass myEncrypttionClass = new EncryptClass();
                        // The file is HTML-decoded before decryption. A wrong key or a corrupt
                        // file makes LoadXml or decryption throw, and the catch below logs it.
                        string tempValue = myEncrypttionClass.EncryptString("<ENCRYPTION_KEY>", myEncrypttionClass.DencodeHtml(sDataFile), "DECRYPT");

                        //XML DA INFORMAÇÃO DE CONFIGURAÇÃO
                        XmlDocument xmldoc = new XmlDocument();
                        xmldoc.LoadXml(tempValue);

                        XmlNodeList e_nodeList = xmldoc.SelectNodes("/GlobalConfig/Machines/Machine");
                        foreach (XmlNode e_node in e_nodeList)
                        {
                            GlobalConfigMachine tempConfig = new GlobalConfigMachine();

                            tempConfig.machine_name = e_node["name"].InnerText;
                            // Convert.ToInt32 throws on non-numeric ids. That aborts the whole
                            // central load, not just this machine.
                            tempConfig.machine_id = Convert.ToInt32(e_node["id"].InnerText);
                            tempConfig.machine_ip = e_node["ip"].InnerText;

                            XmlNodeList tempClients = e_node.SelectNodes("Clients/Client");
                            tempConfig.globalConfigMachineClientList = new List<GlobalConfigMachineClient>();
                            foreach (XmlNode tempClient in tempClients)
                            {
                                GlobalConfigMachineClient config_tempClient = new GlobalConfigMachineClient();
                                config_tempClient.client_id = Convert.ToInt32(tempClient["id"].InnerText);
                                config_tempClient.client_initials = tempClient["initials"].InnerText;
                                config_tempClient.client_name = tempClient["name"].InnerText;

                                tempConfig.globalConfigMachineClientList.Add(config_tempClient);
                            }


                            globalConfigMachineList.Add(tempConfig);
                        }

                        e_nodeList = xmldoc.SelectNodes("/GlobalConfig/ClientConfigs/Client");
                        foreach (XmlNode e_node in e_nodeList)
                        {
                            GlobalConfigClient tempConfig = new GlobalConfigClient();

                            tempConfig.client_id = Convert.ToInt32(e_node["id"].InnerText);
                            tempConfig.client_initials = e_node["initials"].InnerText;
                            tempConfig.client_name = e_node["name"].InnerText;


                            XmlNodeList environments = e_node.SelectNodes("Environments/Environment");
                            tempConfig.globalClientEnvList = new List<GlobalClientEnv>();
                            foreach (XmlNode environment in environments)
                            {

                                GlobalClientEnv config_tempEnv = new GlobalClientEnv();

                                config_tempEnv.env_id = Convert.ToInt32(environment["id"].InnerText);
                                config_tempEnv.env_name = environment["name"].InnerText;
                                config_tempEnv.globalClientConfigList = new List<GlobalClientConfig>();

                                XmlNodeList enviromentConfigs = environment.SelectNodes("Configs/Config");
                                foreach (XmlNode config in enviromentConfigs)
                                {
                                    GlobalClientConfig config_tempConfig = new GlobalClientConfig();
                                    config_tempConfig.config_id = Convert.ToInt32(config["id"].InnerText);
                                    config_tempConfig.config_name = config["key"].InnerText;
                                    config_tempConfig.config_value = config["value"].InnerText;

                                    config_tempEnv.globalClientConfigList.Add(config_tempConfig);
                                }

                                tempConfig.globalClientEnvList.Add(config_tempEnv);
                            }

                            globalConfigClientList.Add(tempConfig);
                        }


                        //ENCHER A COMBO BOX COM NOMES DE CLIENTE MAS APENAS QUANDO EXISTIR MACHINE_NAME do HOSTNAME
                        if (globalConfigMachineList.Exists(x => x.machine_name.ToUpper().Contains(HostName.ToUpper())))
                            if (globalConfigMachineList[globalConfigMachineList.FindIndex(x => x.machine_name.ToUpper().Contains(HostName.ToUpper()))].globalConfigMachineClientList.Count() > 0)
                            {
                                //Popular a Combo Box
                                BindingSource bindingSource = new BindingSource();
                                bindingSource.DataSource = globalConfigMachineList[globalConfigMachineList.FindIndex(x => x.machine_name.ToUpper().Contains(HostName.ToUpper()))].globalConfigMachineClientList;

                                CB_CLIENT_CHOOSE.DataSource = bindingSource.DataSource;
                                CB_CLIENT_CHOOSE.DisplayMember = "client_initials";


                                CB_CLIENT_CHOOSE.ValueMember = "client_id";
                                // Starts with no client selected, so binding does not trigger a
                                // merge for the first client.
                                CB_CLIENT_CHOOSE.SelectedIndex = -1;
                            }

                    }

                }
                catch (Exception ex)
                {

                    LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.LoadConfigFromXml.001 (Line:" + new StackFrame(0, true).GetFileLineNumber() + ") - " + ex.Message, EventLogEntryType.Warning, "ERR");
                }

            // IISInstallConfigs.xml is loaded once for each of the sections below. Each section
            // fails independently.
            productList = new List<Product>();
            try
            {

                XmlDataDocument xmld = new XmlDataDocument();
                xmld.Load(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\IISInstallConfigs.xml");
                XmlNodeList productElemList = xmld.SelectNodes("/Data/Products/Product");

                foreach (XmlNode prod_node in productElemList)
                {
                    Product tempProduct = new Product();
                    tempProduct.product_name = prod_node["name"].InnerText;
                    tempProduct.product_id = Convert.ToInt32(prod_node["id"].InnerText);


                    productList.Add(tempProduct);
                }

            }
            catch (Exception ex)
            {

                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.LoadConfigFromXml.002 (Line:" + new StackFrame(0, true).GetFileLineNumber() + ") - " + ex.Message, EventLogEntryType.Warning, "ERR");
            }

            tasksList = new List<Tasks>();
            try
            {
                //*** Carrega para a estrutura as configurações necessárias neste Software
                XmlDataDocument xmld = new XmlDataDocument();
                xmld.Load(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\IISInstallConfigs.xml");
                XmlNodeList taskElemList = xmld.SelectNodes("/Data/Tasks/Task");

                foreach (XmlNode prod_node in taskElemList)
                {
                    Tasks tempTask = new Tasks();
                    // Task fields are kept as raw strings; "product" here is a name, not the
                    // numeric product_id.
                    tempTask.product = prod_node["product"].InnerText;
                    tempTask.task_name = prod_node["name"].InnerText;
                    tempTask.task_type = prod_node["type"].InnerText;
                    tempTask.task_run = prod_node["task_run"].InnerText;

                    tasksList.Add(tempTask);
                }

            }
            catch (Exception ex)
            {

                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.LoadConfigFromXml.003 (Line:" + new StackFrame(0, true).GetFileLineNumber() + ") - " + ex.Message, EventLogEntryType.Warning, "ERR");
            }

            mimeTypesForProductList = new List<MimeTypesForProduct>();
            try
            {

                XmlDataDocument xmld = new XmlDataDocument();
                xmld.Load(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\IISInstallConfigs.xml");
                XmlNodeList mimeTypesElemList = xmld.SelectNodes("/Data/MimeTypesProducts/Product");

                foreach (XmlNode mt_node in mimeTypesElemList)
                {
                    MimeTypesForProduct tempProdMimeTypes = new MimeTypesForProduct();

                    // Mime types are grouped by product name. Nothing here checks them against
                    // productList.
                    tempProdMimeTypes.product = mt_node["name"].InnerText;
                    XmlNodeList mimeTypesList = mt_node.SelectNodes("MimeTypes/MimeType");

                    tempProdMimeTypes.mimeTypesList = new List<MimeTypes>();
                    foreach (XmlNode mimeType in mimeTypesList)
                    {
                        MimeTypes mime_tempType = new MimeTypes();

                        mime_tempType.fileExtension = mimeType["fileExtension"].InnerText;
                        mime_tempType.mimeType = mimeType["mimeType"].InnerText;

                        tempProdMimeTypes.mimeTypesList.Add(mime_tempType);
                    }

                    mimeTypesForProductList.Add(tempProdMimeTypes);
                }
            }
            catch (Exception ex)
            {

                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.LoadConfigFromXml.004 (Line:" + new StackFrame(0, true).GetFileLineNumber() + ") - " + ex.Message, EventLogEntryType.Warning, "ERR");
            }



            iISConfigsList = new List<IISConfigs>();
            try
            {

                XmlDataDocument xmld = new XmlDataDocument();
                xmld.Load(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\IISInstallConfigs.xml");
                XmlNodeList mimeTypesElemList = xmld.SelectNodes("/Data/IISConfigs/IISConfig");

                foreach (XmlNode mt_node in mimeTypesElemList)
                {
                    IISConfigs tempIISInstallProduct = new IISConfigs();

                    tempIISInstallProduct.product = mt_node["product"].InnerText;
                    // This local configList hides the form's configList field within this loop
                    // only.
                    XmlNodeList configList = mt_node.SelectNodes("webservicesList/webservice");

                    tempIISInstallProduct.iISConfigsWebservicesList = new List<IISConfigsWebservices>();
                    foreach (XmlNode config in configList)
                    {
                        IISConfigsWebservices configWebservice = new IISConfigsWebservices();

                        configWebservice.folder = config["folder"].InnerText;
                        configWebservice.iISConfigsWebservicesConfigList = new List<IISConfigsWebservicesConfig>();
                        XmlNodeList configListValue = config.SelectNodes("configList/config");

                        foreach (XmlNode configValue in configListValue)
                        {

                            IISConfigsWebservicesConfig tempConfig = new IISConfigsWebservicesConfig();

                            tempConfig.name = configValue["name"].InnerText;
                            tempConfig.value = configValue["value"].InnerText;

                            configWebservice.iISConfigsWebservicesConfigList.Add(tempConfig);
                        }
                        
                        tempIISInstallProduct.iISConfigsWebservicesList.Add(configWebservice);
                    }

                    iISConfigsList.Add(tempIISInstallProduct);
                }
            }
            catch (Exception ex)
            {

                // This reuses the .004 log code of the mime type section, so both failures log the
                // same identifier.
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.LoadConfigFromXml.004 (Line:" + new StackFrame(0, true).GetFileLineNumber() + ") - " + ex.Message, EventLogEntryType.Warning, "ERR");
            }
        }


        /* Este método faz a leitura do ficheiro encriptado que tem as configurações globais das máquinas e dos clientes
         */
        private void LoadConfigFromCentral()
        {

             try
            {
                FileInfo globalConfigsFilePath = new FileInfo(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\IISINSTALLGLOBALCONFIGS.ENC");
                if (globalConfigsFilePath.Exists)
                {

                    // The lists are replaced only when the file exists. A parse failure part way
                    // through leaves them partly filled.
                    globalConfigMachineList = new List<GlobalConfigMachine>();
                    globalConfigClientList = new List<GlobalConfigClient>();

                    string sDataFile = File.ReadAllText(globalConfigsFilePath.FullName);
                    var HostName = Environment.MachineName;

                    //Chama a classe que possibilita desencriptar a informação.
                    EncryptClass myEncrypttionClass = new EncryptClass();
                    string tempValue = myEncrypttionClass.EncryptString("<ENCRYPTION_KEY>", myEncrypttionClass.DencodeHtml(sDataFile), "DECRYPT");

                    //XML DA INFORMAÇÃO DE CONFIGURAÇÃO
                    XmlDocument xmldoc = new XmlDocument();
                    xmldoc.LoadXml(tempValue);

                    XmlNodeList e_nodeList = xmldoc.SelectNodes("/GlobalConfig/Machines/Machine");
                    foreach (XmlNode e_node in e_nodeList)
                    {
                        GlobalConfigMachine tempConfig = new GlobalConfigMachine();

                        tempConfig.machine_name = e_node["name"].InnerText;
                        tempConfig.machine_id = Convert.ToInt32(e_node["id"].InnerText);
                        tempConfig.machine_ip = e_node["ip"].InnerText;

                        XmlNodeList tempClients = e_node.SelectNodes("Clients/Client");
                        tempConfig.globalConfigMachineClientList = new List<GlobalConfigMachineClient>();
                        foreach (XmlNode tempClient in tempClients)
                        {
                            GlobalConfigMachineClient config_tempClient = new GlobalConfigMachineClient();
                            config_tempClient.client_id = Convert.ToInt32(tempClient["id"].InnerText);
                            config_tempClient.client_initials = tempClient["initials"].InnerText;
                            config_tempClient.client_name = tempClient["name"].InnerText;

                            tempConfig.globalConfigMachineClientList.Add(config_tempClient);
                        }


                        globalConfigMachineList.Add(tempConfig);
                    }

                    e_nodeList = xmldoc.SelectNodes("/GlobalConfig/ClientConfigs/Client");
                    foreach (XmlNode e_node in e_nodeList)
                    {
                        GlobalConfigClient tempConfig = new GlobalConfigClient();

                        tempConfig.client_id = Convert.ToInt32(e_node["id"].InnerText);
                        tempConfig.client_initials = e_node["initials"].InnerText;
                        tempConfig.client_name = e_node["name"].InnerText;


                        XmlNodeList environments = e_node.SelectNodes("Environments/Environment");
                        tempConfig.globalClientEnvList = new List<GlobalClientEnv>();
                        foreach (XmlNode environment in environments)
                        {

                            GlobalClientEnv config_tempEnv = new GlobalClientEnv();

                            config_tempEnv.env_id = Convert.ToInt32(environment["id"].InnerText);
                            config_tempEnv.env_name = environment["name"].InnerText;
                            config_tempEnv.globalClientConfigList = new List<GlobalClientConfig>();

                            XmlNodeList enviromentConfigs = environment.SelectNodes("Configs/Config");
                            foreach (XmlNode config in enviromentConfigs)
                            {
                                GlobalClientConfig config_tempConfig = new GlobalClientConfig();
                                config_tempConfig.config_id = Convert.ToInt32(config["id"].InnerText);
                                config_tempConfig.config_name = config["key"].InnerText;
                                config_tempConfig.config_value = config["value"].InnerText;

                                config_tempEnv.globalClientConfigList.Add(config_tempConfig);
                            }

                            tempConfig.globalClientEnvList.Add(config_tempEnv);
                        }

                        globalConfigClientList.Add(tempConfig);
                    }                                        

                }

            }
            catch (Exception ex)
            {

                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.LoadConfigFromCentral.001 (Line:" + new StackFrame(0, true).GetFileLineNumber() + ") - " + ex.Message, EventLogEntryType.Warning, "ERR");
            }

            
        }

        //ACTUALIZAR OS CONFIGS NO FICHEIROS XML
        private void UpdateLocalConfigsFromCentral()
        {
            try
            {
                // With no client chosen there is nothing to merge, and the form keeps what it
                // shows.
                if (CB_CLIENT_CHOOSE.SelectedIndex < 0) return;
                CleanFrom();
                // Clearing happens before the merge, so a failed merge still leaves the form
                // empty.
                UDS_PRODUCTS.Rows.Clear();
                TB_INSTALL_FOLDER.Text = "";

                GetGlobalConfigByClientId(CB_CLIENT_CHOOSE.SelectedValue.ToString());

                // Reloads the central lists from disk so the merge below uses the current file,
                // not the state from form load.
                LoadConfigFromCentral();

                
                // When no radio button is checked this stays empty, and no environment name
                // matches it.
                string ConfigurationType = "";
                if (RB_PRODUTION.Checked)
                {
                    ConfigurationType = "Production";
                }
                else if (RB_UPGRADE.Checked)
                {
                    ConfigurationType = "Quality";
                }
                else if (RB_DEV.Checked)
                {
                    ConfigurationType = "Development";
                }

                // SelectedIndex is -1 when the combo box has no items or was reset by
                // LoadConfigFromXml. In that case nothing is merged or written.
                if (CB_CLIENT_CHOOSE.SelectedIndex >=0 )
                {

                    //*** Guardar a lista de configs a actualizar. Depois corremos aqui o merge.
                    List<Config> tempUpdConfigs = new List<Config>();

                    // Looks up the selected client, then the environment whose name matches the
                    // radio-button choice ignoring case. FindIndex returns -1 when either is
                    // absent, so the indexer throws and the outer catch logs it; no settings are
                    // merged in that case.
                    foreach (var envC in globalConfigClientList[globalConfigClientList.FindIndex(x => x.client_id == Convert.ToInt32(CB_CLIENT_CHOOSE.SelectedValue))].globalClientEnvList[globalConfigClientList[globalConfigClientList.FindIndex(x => x.client_id == Convert.ToInt32(CB_CLIENT_CHOOSE.SelectedValue))].globalClientEnvList.FindIndex(y => y.env_name.ToUpper() == ConfigurationType.ToUpper())].globalClientConfigList)
                    {
                        
                        //Se a configuração existir nas configs local faz update.
                        if (configList.Exists(x => x.config_name.ToUpper() == envC.config_name.ToUpper()))
                        {
                            //SE FOR IGUAL PASSA
                            foreach (var c in configList)
                            {
                                // Only names that already exist locally and whose value differs
                                // (ignoring case) become updates. A value that differs only in
                                // letter case is treated as unchanged and keeps the local casing.
                                if ( c.config_name.ToUpper() == envC.config_name.ToUpper() && c.config_value.ToUpper() != envC.config_value.ToUpper())
                                {
                                        Config tempConfig = new Config();
                                        tempConfig.config_value = envC.config_value;
                                        // Keeps the local spelling of the name, so the rewritten
                                        // file keeps the key casing it already had.
                                        tempConfig.config_name = c.config_name;
                                        tempUpdConfigs.Add(tempConfig);
                                    
                                }
                            }

                        }
                        else
                        {
                            Config tempConfig = new Config();

                            tempConfig.config_value = envC.config_value;
                            tempConfig.config_name = envC.config_name;

                            tempUpdConfigs.Add(tempConfig);
                               
                        }


                    }
                    //ACTUALIZAR O CODIGO
                    foreach (var updated in tempUpdConfigs)
                    {
                        // Every local entry matching an updated name is removed before the union.
                        // Duplicate local names collapse into the single updated entry.
                        configList.RemoveAll(x => x.config_name.ToUpper() == updated.config_name.ToUpper());
                      
                    }
                    // Config is a reference type with no shown equality override, so Union keeps
                    // all the new objects. Removing the old entries first is what stops the same
                    // name from appearing twice. Updated and added entries end up after the
                    // untouched ones.
                    configList = configList.Union(tempUpdConfigs).ToList();


                    // The order matters: the file is written first so that LoadDefaults and the
                    // form reloads read the merged values. LoadFormData refills TB_INSTALL_FOLDER
                    // and the product list that were cleared at the start.
                    UpdateConfigsToXml();
                    LoadDefaults();

                    LoadFormData();
                    LoadPoolDefinition();

                }
            }
            catch (Exception ex)
            {

                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.UpdateLocalConfigsFromCentral.001 (Line:" + new StackFrame(0, true).GetFileLineNumber() + ") - " + ex.Message, EventLogEntryType.Warning, "ERR");
            }
         }

        //Actualizar o xml de configurações com as configurações acabadas de serem obtidas local mente do ficheiro central
        private void UpdateConfigsToXml()
        {
            try
            {

                XmlDataDocument xmld = new XmlDataDocument();
                xmld.Load(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\IISInstallConfigs_Client.xml");
                //REMOVER A PARTE DO CODIGO DAS CONFIGURAÇÕES QUE TEM QUE SER ACTUALIZADAS 
                XmlNode tempConfigs = xmld.SelectSingleNode("/Data/Configs");

                if (tempConfigs != null)
                {
                    XmlNode parentNode = tempConfigs.ParentNode;
                    // Removes the whole Configs section. The section is then rebuilt from
                    // configList, so the file holds exactly what is in memory, in list order.
                    parentNode.RemoveChild(tempConfigs);

                    // This intermediate save leaves the file without a Configs section. If the
                    // rebuild below throws, the file stays that way until the next successful run.
                    xmld.Save(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\IISInstallConfigs_Client.xml");
                }
                //CRIAR E SUBSTITUIR A PARTE QUE REMOVEMOS
                XmlNode xmlConfigs = xmld.CreateNode(XmlNodeType.Element, "Configs", null);
                foreach (var config in configList)
                {
                    XmlNode xmlConfig = xmld.CreateNode(XmlNodeType.Element, "Config", null);
                    XmlNode xmlName = xmld.CreateNode(XmlNodeType.Element, "name", null);
                    // A null name or value throws here, after the old section was already saved
                    // away.
                    xmlName.InnerText = config.config_name.ToString();
                    XmlNode xmlValue = xmld.CreateNode(XmlNodeType.Element, "value", null);
                    xmlValue.InnerText = config.config_value.ToString();

                    xmlConfig.AppendChild(xmlName);
                    xmlConfig.AppendChild(xmlValue);

                    xmlConfigs.AppendChild(xmlConfig);
                }
                // The rebuilt section is appended at the end of the root, not at its old position.
                // When the file had no Configs section, this adds one.
                xmld.DocumentElement.AppendChild(xmlConfigs);

                // Writes the same path that LoadConfigFromXml reads, so the next load sees the
                // merged settings.
                xmld.Save(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\IISInstallConfigs_Client.xml");
                
            }
            catch (Exception ex)
            {

                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.UpdateConfigsToXml.001 (Line:" + new StackFrame(0, true).GetFileLineNumber() + ") - " + ex.Message, EventLogEntryType.Warning, "ERR");
            }
        }


        /// <summary>
        /// Case-insensitive lookup that returns the first match. It returns an empty string both
        /// when the name is absent and when the lookup throws, for example on a null name, so
        /// callers cannot tell these cases from a stored empty value.
        /// </summary>
        private string GetConfigValue(string inConfig)
        {
            try
            {
                foreach (Config sConfig in configList)
                {
                    if (sConfig.config_name.ToUpper() == inConfig.ToUpper())
                    {
                        return sConfig.config_value;
                    }

                }
                return "";
            }
            catch (Exception ex)
            {

                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.GetConfigValue.001 (Line:" + new StackFrame(0, true).GetFileLineNumber() + ") - " + ex.Message, EventLogEntryType.Warning, "ERR");
                return "";
            }

        }

        /// <summary>
        /// The install folder comes from the INSTALL_FOLDER setting. An unset name yields an empty
        /// text box.
        /// </summary>
        private void LoadFormData()
        {
            try
            {
                TB_INSTALL_FOLDER.Text = GetConfigValue("INSTALL_FOLDER");
                LoadProducts();

            }
            catch (Exception ex)
            {

                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.LoadFormData.001 (Line:" + new StackFrame(0, true).GetFileLineNumber() + ") - " + ex.Message, EventLogEntryType.Warning, "ERR");
            }

        }
    }
}
