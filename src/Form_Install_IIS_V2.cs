/*
 * Windows Forms screen that sets up IIS deployments. At construction it reads setting name/value
 * pairs from IISInstallConfigs_Client.xml, and products, tasks and MIME types from
 * IISInstallConfigs.xml, into static lists. It then lists in the products grid only those products
 * whose folder exists under the install folder. For a chosen product, LoadDeployInfo checks the
 * product's IIS folder and its DEPLOY.XML, deserializes that file into an Installer and fills the
 * clients combo from it. LoadFormData and LoadDefaults read settings through GetConfigValue, so
 * LoadConfigFromXml has to run before them. Failures are written to the event viewer as warnings,
 * and the form carries on with whatever data was loaded.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using System.Data.SqlClient;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Data.OleDb;
using Microsoft.Web.Administration;
using System.IO;
using System.Resources;
using System.Xml;
using System.Xml.Serialization;
using Ionic.Zip;
using System.Reflection.Emit;
using Microsoft.VisualBasic.CompilerServices;
using System.Configuration;
using System.Diagnostics;
using Microsoft.Win32;
using System.Threading.Tasks;
using static SyraZo.Tools.ConfigDeployIIS.Form_Install_IIS_V3;

namespace SyraZo.Tools.ConfigDeployIIS
{
    public partial class Form_Install_IIS_V2 : Form
    {
        private static string machineFQN;
        private static string machineName;
        /// <summary>
        /// These lists are static, so every instance of the form shares them, and each new instance
        /// rebuilds them in LoadConfigFromXml.
        /// </summary>
        public static List<Config> configList;
        public static List<Product> productList;
        public static List<Client> clientsList;
        public static List<Configuration> configurationList;
        public static List<InstallLog> installLogList;
        /// <summary>
        /// Set back to 0 by LoadDefaults each time the form is built.
        /// </summary>
        public int log_id_cur;
        public static List<Tasks> tasksList;
        public static List<MimeTypesForProduct> mimeTypesForProductList;
        private static string installerPath = String.Empty;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel PN_INSTALL_TOP;
        private System.Windows.Forms.Panel PN_INSTALL_BOTTOM;
        private System.Windows.Forms.Panel PN_INSTALL_LEFT;
        private System.Windows.Forms.Panel PN_INSTALL_FILL;
        private Infragistics.Win.UltraWinDataSource.UltraDataSource UDS_WEBSITES;
        private Infragistics.Win.UltraWinDataSource.UltraDataSource UDS_DATA_BASE;
        private Infragistics.Win.UltraWinDataSource.UltraDataSource UDS_DICTIONARY;
        private Infragistics.Win.UltraWinGrid.UltraGrid UG_PRODUCTS;
        private Infragistics.Win.UltraWinDataSource.UltraDataSource UDS_PRODUCTS;
        private System.Windows.Forms.Label LA_INSTALL_FOLDER;
        private System.Windows.Forms.TextBox TB_INSTALL_FOLDER;
        private System.Windows.Forms.Button BT_INSTALL_ALL;
        private System.Windows.Forms.Panel PN_INSTALL_FILL_FILL;
        private Infragistics.Win.UltraWinTabControl.UltraTabControl UTC_FILL;
        private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage ultraTabSharedControlsPage2;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl1;
        private Infragistics.Win.UltraWinGrid.UltraGrid UG_WEB_SITES;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl2;
        private Infragistics.Win.UltraWinGrid.UltraGrid UG_DATA_BASES;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl3;
        private Infragistics.Win.UltraWinGrid.UltraGrid UG_DICTIONARY;
        private System.Windows.Forms.Panel PN_INSTALL_FILL_TOP;
        private Infragistics.Win.UltraWinTabControl.UltraTabControl UTB_FILL;
        private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage ultraTabSharedControlsPage1;
        private System.Windows.Forms.GroupBox GB_FILL_TOP_POOL_INFO;
        private Infragistics.Win.UltraWinEditors.UltraPictureBox UI_STATE_32BITS;
        private Infragistics.Win.Misc.UltraLabel UL_32Bits;
        private Infragistics.Win.UltraWinEditors.UltraPictureBox UI_STATE_POOL_IDENTITY;
        private Infragistics.Win.UltraWinEditors.UltraPictureBox UI_STATE_FRAMEWORK;
        private Infragistics.Win.UltraWinEditors.UltraPictureBox UI_STATE_POOL_NAME;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor UT_POOL_IDENTITY;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor UT_POOL_TYPE;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor UT_FRAMEWORK;
        private Infragistics.Win.Misc.UltraLabel UL_POOL_FRAMEWORK;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor UT_POOL_PASSWORD;
        private Infragistics.Win.Misc.UltraLabel ultraLabel6;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor UT_POOL_USER;
        private Infragistics.Win.Misc.UltraLabel ultraLabel5;
        private Infragistics.Win.Misc.UltraLabel UL_POOL_IDENTITY;
        private Infragistics.Win.Misc.UltraLabel ultraLabel3;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor UT_POOL_NAME;
        private Infragistics.Win.Misc.UltraLabel UL_POOL_NAME;
        private System.Windows.Forms.GroupBox GB_FILL_TOP_SITE_INFO;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor UT_SITE_ID;
        private Infragistics.Win.Misc.UltraLabel ultraLabel9;
        private Infragistics.Win.UltraWinEditors.UltraPictureBox UI_STATE_SITE_INSTALL_FOLDER;
        private Infragistics.Win.UltraWinEditors.UltraPictureBox UI_STATE_SITE_NAME;
        private Infragistics.Win.UltraWinEditors.UltraPictureBox UI_STATE_PORT;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor UT_SITE_PORT;
        private Infragistics.Win.Misc.UltraLabel UL_SITE_PORT;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor UT_INSTALL_FOLDER;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor UT_SITE_NAME;
        private Infragistics.Win.Misc.UltraLabel UL_INSTALL_FOLDER;
        private Infragistics.Win.Misc.UltraLabel UL_SITE_NAME;
        private System.Windows.Forms.GroupBox GB_FILL_FILL_TOP;
        private System.Windows.Forms.ComboBox UC_CLIENTS;
        private Infragistics.Win.Misc.UltraLabel UL_CLIENTS;
        private Infragistics.Win.UltraWinToolTip.UltraToolTipManager ultraToolTipManager;
        private System.Windows.Forms.Button BT_PREPARE_PRODUCTS;
        private System.Windows.Forms.RadioButton RB_DEV;
        private System.Windows.Forms.RadioButton RB_UPGRADE;
        private System.Windows.Forms.RadioButton RB_PRODUTION;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl4;
        private Infragistics.Win.UltraWinGrid.UltraGrid UG_INSTALL_LOGS;
        private Infragistics.Win.UltraWinDataSource.UltraDataSource UDS_INSTALL_LOGS;
        private System.Windows.Forms.Button BT_OPEN_WEB_DEPLOY_CONFIG;
        private System.Windows.Forms.CheckBox CH_CLEAN_PREPARATION_AFTI;
        private System.Windows.Forms.CheckBox CH_SILENT_MODE_MULTI_PRODUCT;
        private System.Windows.Forms.CheckBox CH_DO_BACKUP_ON_DEV_UPG;
        private System.Windows.Forms.Button BT_OPEN_CLIENT_IIS_MANAGER;

        /// <summary>
        /// Stays empty unless the constructor that takes a login is used.
        /// </summary>
        private string User_LOGIN = "";
        /// <summary>
        /// Replaced with a freshly deserialized Installer in LoadDeployInfo; until then it is an
        /// empty Installer.
        /// </summary>
        private Installer installer = new Installer();
        public string IISId { get; set; }

        /// <summary>
        /// The order of calls matters. LoadGridStyle configures the ProductsBand columns before
        /// LoadFormData fills rows and sets SELECTED. LoadConfigFromXml fills configList before
        /// LoadFormData and LoadDefaults read from it.
        /// </summary>
        public Form_Install_IIS_V2()
        {
            InitializeComponent();
            LoadImagesIcons();
            LoadGridStyle();
            LoadConfigFromXml();
            LoadFormData();
            installLogList = new List<InstallLog>();

            LoadDefaults();
            ZipOldLogs();
            CleanOldZip();
            this.Text = "SyraZo IIS Install - "+GeneralConfigs.GetVersionApl();
        }

        /// <summary>
        /// Runs the same sequence as the default constructor and also stores the login for the
        /// title. If deploy_version is missing, GetConfigValue returns "", so the title ends with
        /// the label and no value.
        /// </summary>
        public Form_Install_IIS_V2(String UserLogIn)
        {
            InitializeComponent();

            User_LOGIN = UserLogIn;

            LoadImagesIcons();
            LoadGridStyle();
            LoadConfigFromXml();
            LoadFormData();
            installLogList = new List<InstallLog>();

            LoadDefaults();
            ZipOldLogs();
            CleanOldZip();
            this.Text = "SyraZo IIS Install - " + UserLogIn + " - " + GeneralConfigs.GetVersionApl() + " - Versão de Deploy: " + GetConfigValue("deploy_version");
            
        }

        /// <summary>
        /// Applies two settings. LOCK_CONFIGURATION_DEFAULT must be exactly "YES" (case-sensitive)
        /// to disable the three mode radio buttons. DEFAULT_CONFIGURATION selects which button
        /// starts checked.
        /// </summary>
        private void LoadDefaults()
        {
            try
            {
                log_id_cur = 0;
                if (GetConfigValue("LOCK_CONFIGURATION_DEFAULT") == "YES")
                {
                    RB_DEV.Enabled = false;
                    RB_PRODUTION.Enabled = false;
                    RB_UPGRADE.Enabled = false;
                }
                else
                {
                    RB_DEV.Enabled = true;
                    RB_PRODUTION.Enabled = true;
                    RB_UPGRADE.Enabled = true;
                }
                // Only the exact strings Production, Upgrade and Development match. Anything else
                // falls through to Upgrade, including "production" in lower case or a missing key,
                // which GetConfigValue returns as "".
                String defConfig = GetConfigValue("DEFAULT_CONFIGURATION");
                
                if (defConfig == "Production")
                {
                    RB_PRODUTION.Checked = true;
                }
                else
                {
                    if (defConfig == "Upgrade")
                    {
                        RB_UPGRADE.Checked = true;
                    }
                    else
                    {
                        if (defConfig == "Development")
                        {
                            RB_DEV.Checked = true;
                        }
                        else
                        {
                            RB_UPGRADE.Checked = true;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.LoadDefaults.001 (Line:" + (new StackFrame(0, true)).GetFileLineNumber() + ") - " + e.Message, EventLogEntryType.Warning, "ERR");
            }
        }
        
        /// <summary>
        /// Has four independent try blocks, so a failure in one section leaves the other lists
        /// loaded. Each list is created before its try, so it is never null afterwards. On failure
        /// it holds only the items added before the failing node.
        /// </summary>
        private void LoadConfigFromXml()
        {
            configList= new List<Config>();
            try
            {
                XmlDataDocument doc = new XmlDataDocument();
                // With no resolver, external resources that the XML points to, such as a DTD, are
                // not fetched during Load.
                doc.XmlResolver = null;
                // The path comes from the directory of the executing assembly, not the current
                // working directory, so the file must sit beside the assembly.
                doc.Load(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\IISInstallConfigs_Client.xml");
                XmlNodeList configs = doc.SelectNodes("/Data/Configs/Config");
                foreach (XmlNode ind_config in configs)
                {
                    Config newConfig = new Config();
                    // Each Config node needs both a name and a value child. A missing child makes
                    // the indexer return null, the InnerText access throws, and the loop stops
                    // with only the earlier entries kept.
                    newConfig.config_name = ind_config["name"].InnerText;
                    newConfig.config_value = ind_config["value"].InnerText;
                    configList.Add(newConfig);
                }
            }
            catch (Exception e)
            {
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.LoadConfigFromXml.001 (Line:" + (new StackFrame(0, true).GetFileLineNumber()) + ") - " + e.Message, EventLogEntryType.Warning, "ERR");
            }

            productList = new List<Product>();
            try
            {
                XmlDataDocument doc = new XmlDataDocument();
                doc.XmlResolver = null;
                // The same file is loaded again for each of the three remaining sections, so a
                // missing or malformed file produces three separate warnings.
                doc.Load(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\IISInstallConfigs.xml");
                XmlNodeList products = doc.SelectNodes("/Data/Products/Product");
                foreach (XmlNode ind_product in products)
                {

                    Product newProduct = new Product();
                    newProduct.product_name = ind_product["name"].InnerText;
                    // A non-numeric id throws a FormatException here, which ends the product loop
                    // while keeping the products already added.
                    newProduct.product_id = Convert.ToInt32(ind_product["id"].InnerText);
                    productList.Add(newProduct);
                }
            }
            catch (Exception e)
            {
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.LoadConfigFromXml.002 (Line:" + (new StackFrame(0, true).GetFileLineNumber()) + ") - " + e.Message, EventLogEntryType.Warning, "ERR");
            }
            

            tasksList = new List<Tasks>();
            try
            {
                XmlDataDocument doc = new XmlDataDocument();
                doc.XmlResolver = null;
                doc.Load(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\IISInstallConfigs.xml");
                // All four children (product, name, type, task_run) are required on every Task
                // node for the same reason as the Config nodes.
                XmlNodeList tasks = doc.SelectNodes("/Data/Tasks/Task");
                foreach (XmlNode ind_task in tasks)
                {

                    Tasks newTask = new Tasks();
                    newTask.product = ind_task["product"].InnerText;
                    newTask.task_name = ind_task["name"].InnerText;
                    newTask.task_type = ind_task["type"].InnerText;
                    newTask.task_run = ind_task["task_run"].InnerText;
                    tasksList.Add(newTask);
                }
            }
            catch (Exception e)
            {
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.LoadConfigFromXml.003 (Line:" + (new StackFrame(0, true).GetFileLineNumber()) + ") - " + e.Message, EventLogEntryType.Warning, "ERR");
            }

            mimeTypesForProductList = new List<MimeTypesForProduct>();
            try
            {
                XmlDataDocument doc = new XmlDataDocument();
                doc.XmlResolver = null;
                doc.Load(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\IISInstallConfigs.xml");
                XmlNodeList productsMimes = doc.SelectNodes("/Data/MimeTypesProducts/Product");
                foreach (XmlNode productM in productsMimes)
                {
                    MimeTypesForProduct mFP = new MimeTypesForProduct();
                    
                    mFP.product = productM["name"].InnerText;
                    // The XPath is relative to the current product element, so it only finds that
                    // product's MIME types. A product without MimeType children gets an empty
                    // list, not null.
                    XmlNodeList mimes = productM.SelectNodes("MimeTypes/MimeType");
                    mFP.mimeTypesList = new List<MimeTypes>();
                    
                    foreach (XmlNode mime in mimes)
                    {
                        MimeTypes m = new MimeTypes();
                        m.fileExtension = mime["fileExtension"].InnerText;
                        m.mimeType = mime["mimeType"].InnerText;
                        mFP.mimeTypesList.Add(m);
                    }
                    mimeTypesForProductList.Add(mFP);
                }
            }
            catch (Exception e)
            {
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.LoadConfigFromXml.004 (Line:" + (new StackFrame(0, true).GetFileLineNumber()) + ") - " + e.Message, EventLogEntryType.Warning, "ERR");
            }
        }

        /// <summary>
        /// Scans configList in file order and returns the first entry whose name matches, using
        /// ordinal case-sensitive string equality. With duplicate names, the earlier entry wins. An
        /// unknown key returns "", so callers cannot tell a missing key from an empty value.
        /// </summary>
        private String GetConfigValue(String inConfig)
        {
            try
            {
                foreach (Config ind_config in configList)
                {
                    if (ind_config.config_name == inConfig)
                    {
                        return ind_config.config_value;
                    }
                }
                
                return "";
            }
            catch (Exception e)
            {
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.GetConfigValue.001 (Line:" + (new StackFrame(0, true).GetFileLineNumber()) + ") - " + e.Message, EventLogEntryType.Warning, "ERR");
                return "";
            }
        }
        
        /// <summary>
        /// INSTALL_FOLDER has to be in the text box before LoadProducts runs, because LoadProducts
        /// builds each product path from that text.
        /// </summary>
        private void LoadFormData()
        {
            try
            {
                TB_INSTALL_FOLDER.Text = GetConfigValue("INSTALL_FOLDER");
                
                LoadProducts();
            }
            catch(Exception e)
            {
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.LoadFormData.001 (Line:" + (new StackFrame(0, true).GetFileLineNumber()) + ") - " + e.Message, EventLogEntryType.Warning, "ERR");
            }
        }

        /// <summary>
        /// Makes Bitmap copies of four embedded icons into the fields declared below. If one
        /// conversion throws, that field and any after it remain null.
        /// </summary>
        private void LoadImagesIcons()
        {
            try
            {
                converted = new System.Drawing.Bitmap(global::SyraZo.Tools.ConfigDeployIIS.Properties.Resources.icon_config_blue_16x161.ToBitmap());
                not_converted = new System.Drawing.Bitmap(global::SyraZo.Tools.ConfigDeployIIS.Properties.Resources.icon_config_orange_16x16.ToBitmap());
                error_converting = new System.Drawing.Bitmap(global::SyraZo.Tools.ConfigDeployIIS.Properties.Resources.icon_config_red_16x16.ToBitmap());
                processing = new System.Drawing.Bitmap(global::SyraZo.Tools.ConfigDeployIIS.Properties.Resources.ComileDB_16x161.ToBitmap());
            }
            catch(Exception ex)
            {
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.LoadImagesIcons.001 - " + ex.Message, EventLogEntryType.Warning, "ERR");
            }
        }
        private System.Drawing.Bitmap converted;
        private System.Drawing.Bitmap not_converted;
        private System.Drawing.Bitmap error_converting;
        private System.Drawing.Bitmap processing;

        /// <summary>
        /// Everything runs in one try, so an exception partway through leaves the grids that follow
        /// unstyled. For example, a missing ProductsBand or SELECTED column leaves the web sites,
        /// databases, dictionary and logs grids unstyled.
        /// </summary>
        private void LoadGridStyle()
        {
            try
            {
                this.BackColor = Color.FromArgb(222, 241, 255);
                Infragistics.Win.AppStyling.StyleManager.Load("MyStyle.isl", true, "MyStyle");
                this.UG_PRODUCTS.StyleLibraryName = "MyStyle";
                UG_PRODUCTS.DisplayLayout.Override.SelectedRowAppearance.ForeColor = Color.Black;
                // The products grid is read-only as a whole. Only the SELECTED column is opened
                // for editing further down, so users can tick products but not change their names.
                UG_PRODUCTS.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
                UG_PRODUCTS.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
                UG_PRODUCTS.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.Select;
                UG_PRODUCTS.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.True;
                
                // Equal min and max widths fix the check box column at 18 pixels even though
                // AutoFitStyle resizes all columns.
                UG_PRODUCTS.DisplayLayout.Bands["ProductsBand"].Columns["SELECTED"].MaxWidth = 18;
                UG_PRODUCTS.DisplayLayout.Bands["ProductsBand"].Columns["SELECTED"].MinWidth = 18;
                UG_PRODUCTS.DisplayLayout.Bands["ProductsBand"].Columns["SELECTED"].CellActivation = Infragistics.Win.UltraWinGrid.Activation.AllowEdit;
                UG_PRODUCTS.DisplayLayout.Bands["ProductsBand"].Columns["SELECTED"].CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
                // This band-level override re-enables updates that the layout-level AllowUpdate
                // False turned off. The Product column then stays read-only through ActivateOnly.
                UG_PRODUCTS.DisplayLayout.Bands["ProductsBand"].Columns["SELECTED"].Band.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.True;
                UG_PRODUCTS.DisplayLayout.Bands["ProductsBand"].Columns["SELECTED"].Header.ToolTipText = "Selecionar/Deselecionar";

                UG_PRODUCTS.DisplayLayout.Bands["ProductsBand"].Columns["Product"].CellActivation = Infragistics.Win.UltraWinGrid.Activation.ActivateOnly;
                UG_PRODUCTS.DisplayLayout.Bands["ProductsBand"].Columns["Product"].CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
                UG_PRODUCTS.DisplayLayout.Bands["ProductsBand"].Columns["Product"].Header.ToolTipText = "Nome do Produto";

                this.UG_WEB_SITES.StyleLibraryName = "MyStyle";
                UG_WEB_SITES.DisplayLayout.Override.SelectedRowAppearance.ForeColor = Color.Black;
                UG_WEB_SITES.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
                UG_WEB_SITES.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
                UG_WEB_SITES.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.Select;
                UG_WEB_SITES.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.True;

                this.UG_DATA_BASES.StyleLibraryName = "MyStyle";
                UG_DATA_BASES.DisplayLayout.Override.SelectedRowAppearance.ForeColor = Color.Black;
                UG_DATA_BASES.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
                UG_DATA_BASES.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
                UG_DATA_BASES.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.Select;
                UG_DATA_BASES.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.True;

                this.UG_DICTIONARY.StyleLibraryName = "MyStyle";
                UG_DICTIONARY.DisplayLayout.Override.SelectedRowAppearance.ForeColor = Color.Black;
                UG_DICTIONARY.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
                UG_DICTIONARY.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
                UG_DICTIONARY.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.Select;
                UG_DICTIONARY.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.True;

                this.UG_INSTALL_LOGS.StyleLibraryName = "MyStyle";
                UG_INSTALL_LOGS.DisplayLayout.Override.SelectedRowAppearance.ForeColor = Color.Black;
                UG_INSTALL_LOGS.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
                UG_INSTALL_LOGS.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
                UG_INSTALL_LOGS.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.Select;
                UG_INSTALL_LOGS.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.True;

            }
            catch(Exception e)
            {
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.LoadGridStyle.001 (Line:" + (new StackFrame(0, true).GetFileLineNumber()) + ") - " + e.Message, EventLogEntryType.Warning, "ERR");
            }
        }

        /// <summary>
        /// Adds a grid row only for products whose folder exists, so row numbers stay compact and
        /// do not follow productList positions. Example: products A, B, C with folders only for A
        /// and C give SetCount(1) and row 0 = A, then SetCount(2) and row 1 = C. B is skipped.
        /// </summary>
        private void LoadProducts()
        {
            try
            {
                int i=0;
                foreach (Product ind_product in productList)
                {
                    //VALIDAR SE O PRODUTO EXISTE
                    DirectoryInfo directory = new DirectoryInfo(TB_INSTALL_FOLDER.Text + "\\" + ind_product.product_name);

                    if (directory.Exists)
                    {
                        // SetCount grows the data source by exactly one row so that index i is
                        // valid for the assignments below.
                        UDS_PRODUCTS.Rows.SetCount(i + 1); //Add Line
                        Infragistics.Win.UltraWinDataSource.UltraDataRow rowObj = UDS_PRODUCTS.Rows[i];
                        rowObj["Product"] = ind_product.product_name;
                        rowObj["FolderInstall"] = directory.FullName;
                        i++;
                    }
                }

                // Clears every check box, so no product starts selected even if rows held earlier
                // values.
                foreach (Infragistics.Win.UltraWinGrid.UltraGridRow ind_prod in UG_PRODUCTS.Rows)
                {
                    ind_prod.Cells["SELECTED"].Value = false;
                }
            }
            catch(Exception e)
            {
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.LoadClients.001 (Line:" + (new StackFrame(0, true).GetFileLineNumber()) + ") - " + e.Message, EventLogEntryType.Warning, "ERR");
            }
        }

        /// <summary>
        /// Three checks run in order: a product name is given, the product's IIS folder exists, and
        /// its 000_BaseConfigs\DEPLOY.XML exists. Each one shows a message and returns early,
        /// leaving the current installer, clients and logs as they were.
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

                DirectoryInfo directoryIIS = new DirectoryInfo(TB_INSTALL_FOLDER.Text + "\\" + Product + "\\IIS");

                if (!directoryIIS.Exists)
                {
                    MessageBox.Show("O caminho " + TB_INSTALL_FOLDER.Text + "\\" + Product + " não existe para o produto!!!!!", "Caminho!", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                    return;
                }


                FileInfo fileDeployFileInfo = new FileInfo(TB_INSTALL_FOLDER.Text + "\\" + Product + "\\000_BaseConfigs\\DEPLOY.XML");

                if (!fileDeployFileInfo.Exists)
                {
                    MessageBox.Show("O ficheiro deploy " + TB_INSTALL_FOLDER.Text + "\\" + Product + "\\000_BaseConfigs\\DEPLOY.XML não existe para o produto!!!!!", "Ficheiro Deploy!", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                    return;
                }


                // installer is reset before deserializing. If Deserialize throws, the form is left
                // with an empty Installer, and LoadClients and LoadInstallLogsData are skipped
                // because the exception goes straight to the catch.
                installer = new Installer();
                XmlSerializer ser = new XmlSerializer(typeof(Installer));
                // The reader is closed on success and, through using, when an exception goes to
                // the catch.
                using (StreamReader streamReader = new StreamReader(fileDeployFileInfo.FullName))
                {
                    installer = (Installer)ser.Deserialize(XmlReader.Create(streamReader));
                    streamReader.Close();
                }
                

                // Clients are loaded from the Installer just read, and the install logs for the
                // same product are loaded after them.
                LoadClients(installer);
                LoadInstallLogsData(Product);
            }
            catch (Exception e)
            {
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.LoadDeployInfo.001 (Line:" + (new StackFrame(0, true).GetFileLineNumber()) + ") - " + e.Message, EventLogEntryType.Warning, "ERR");
            }
        }

        /// <summary>
        /// Builds clientsList and a list of names in the same order, so combo index i matches
        /// clientsList[i]. If Clients or its Client array is null, the loop throws. clientsList
        /// then holds whatever was added, and the combo keeps its previous data source.
        /// </summary>
        private void LoadClients(Installer installer)
        {
            try
            {
                clientsList = new List<Client>();
                List<String> listCli = new List<string>();
                foreach (InstallerClientsClient ind_client  in installer.Clients.Client)
                {
                    Client newClient=new Client();
                    newClient.client_name = ind_client.Name;
                    clientsList.Add(newClient);
                    listCli.Add(ind_client.Name);
                }

                // Assigning a new DataSource replaces any client names shown for a previously
                // chosen product.
                UC_CLIENTS.DataSource = listCli;
            }
            catch(Exception e)
            {
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.LoadClients.001 (Line:" + (new StackFrame(0, true).GetFileLineNumber()) + ") - " + e.Message, EventLogEntryType.Warning, "ERR");
            }

        }

        private void LoadConfigurations(String ClientName)
        {
        }

    }
}
