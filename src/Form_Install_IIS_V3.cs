/*
 * Windows Forms window that prepares and installs products on IIS for a chosen client. This part
 * declares its state and the constructors that build it. Each constructor builds the controls,
 * loads images and grid style, and downloads the machine-wide global configuration into a file
 * beside the executable before local configuration is read. It then fills the form, resets the
 * shared install log, applies the environment defaults and handles old log and zip files.
 * Catalogue lists such as products, clients and tasks are static, so every instance of the form
 * shares them and a new instance replaces what an earlier one loaded.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;
using System.Diagnostics.Eventing.Reader;
using System.Reflection;
using Infragistics.Win.Misc;
using System.Net;
using SyraZo.Tools.ConfigDeployIIS.ServiceToolsWS;
using System.Security.Principal;
using Ionic.Zip;
using System.Security;


using System.IO.Compression;

namespace SyraZo.Tools.ConfigDeployIIS
{
    public partial class Form_Install_IIS_V3 : Form
    {
        #region ...Variáveis

        private bool hasValidationSilentMode;

        private static string machineFQN;
        private static string machineName;

        public string IISId { get; set; }
        private String User_LOGIN = "";

        private Installer installer = new Installer();

        //Imagens
        private Bitmap converted;
        private Bitmap not_converted;
        private Bitmap error_converting;
        private Bitmap processing;

        /// <summary>
        /// Static catalogue lists shared by all instances of the form; the constructors shown here
        /// do not create them, so they stay null until something assigns them.
        /// </summary>
        public static List<Form_Install_IIS_V3.Config> configList;
        public static List<Form_Install_IIS_V3.Product> productList;
        public static List<Form_Install_IIS_V3.Client> clientsList;
        public static List<Form_Install_IIS_V3.Configuration> configurationList;
        public static List<Form_Install_IIS_V3.InstallLog> installLogList;
        /// <summary>
        /// Current install log id; LoadDefaults sets it back to 0 each time a form is built.
        /// </summary>
        public int log_id_cur;

        public static List<Form_Install_IIS_V3.Tasks> tasksList;
        public static List<Form_Install_IIS_V3.MimeTypesForProduct> mimeTypesForProductList;

        public static List<Form_Install_IIS_V3.IISConfigs> iISConfigsList;

        /// <summary>
        /// Created empty at declaration, unlike globalConfigMachineList and globalConfigClientList
        /// below, which stay null until assigned.
        /// </summary>
        public List<PoolDefinitionConfig> poolDefinitionConfigList = new List<PoolDefinitionConfig>();
        public List<GlobalConfigMachine> globalConfigMachineList;
        public List<GlobalConfigClient> globalConfigClientList;

        //Controlos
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
        private Infragistics.Win.UltraWinEditors.UltraPictureBox UI_STATE_ARCHITECTURE;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor UT_ARCHITECTURE;
        private Infragistics.Win.Misc.UltraLabel UL_POOL_ARCHITECTURE;
        private System.Windows.Forms.ComboBox CB_CLIENT_CHOOSE;
        private Infragistics.Win.Misc.UltraLabel LA_CLIENT_CHOOSE;
        private System.Windows.Forms.Button BT_DOWNLOAD_PACKAGE_PRODUCT;

        #endregion
        #region ...Constructores

        /// <summary>
        /// Builds the form with no user login, so User_LOGIN keeps its empty default and the title
        /// shows only the application version. Unlike the login constructor, it runs LoadFormData
        /// before installLogList is created and before LoadDefaults, and it never clears the form
        /// when no client is chosen.
        /// </summary>
        public Form_Install_IIS_V3()
        {
            InitializeComponent();
            LoadImagesIcons();
            LoadGridStyle();
            GetGlobalConfig();
            LoadConfigFromXml();
            LoadFormData();
            // Replaces the static log list, so each new form starts with an empty install log even
            // if another instance had entries.
            Form_Install_IIS_V3.installLogList = new List<InstallLog>();
            LoadDefaults();
            ZipOldLogs();
            CleanOldZip();

            this.Text = "SyraZo IIS Install - " + GeneralConfigs.GetVersionApl();
        }

        /// <summary>
        /// Builds the form for a logged-in user. The sequence matches the parameterless constructor
        /// except that LoadFormData runs last, after the log list, defaults and old-file cleanup
        /// are in place. The title adds the login and the deploy_version configuration value.
        /// </summary>
        public Form_Install_IIS_V3(String UserLogIn)
        {
            InitializeComponent();
            User_LOGIN = UserLogIn;

            LoadImagesIcons();
            LoadGridStyle();
            // Runs before LoadConfigFromXml, so the global configuration file in the executable
            // folder is refreshed first. If the service is unreachable, a warning box appears
            // before the window is shown.
            GetGlobalConfig();
            LoadConfigFromXml();
            Form_Install_IIS_V3.installLogList = new List<InstallLog>();
            LoadDefaults();
            ZipOldLogs();
            CleanOldZip();
            LoadFormData();

            this.Text = "SyraZo IIS Install - " + UserLogIn + " - " + GeneralConfigs.GetVersionApl()
                 + " - Versão de Deploy: " + GetConfigValue("deploy_version");

            // With no client chosen, everything LoadFormData just filled is cleared, so the user
            // starts from a blank form and an empty product list.
            if (string.IsNullOrEmpty(CB_CLIENT_CHOOSE.Text))
            {
                // Clears the form fields, the product grid rows and the install folder box so no
                // earlier data stays visible without a client.
                this.CleanFrom();
                this.UDS_PRODUCTS.Rows.Clear();
                TB_INSTALL_FOLDER.Text = "";
            }
        }

        /// <summary>
        /// Obtem as configurações globais por maquina!!
        /// </summary>
        private void GetGlobalConfig()
        {
            try
            {
                ServiceTools st = new ServiceTools();
                String Error;
                //Verificar se o serviço existe!
                if (ServiceExists(st.Url, false, out Error))
                {
                    // The proxy is set only after ServiceExists succeeds, so the existence check
                    // runs with the client's default proxy.
                    st.Proxy = ProxySettings(st.Url);
                    String globalConfigsRetorno = st.GetAllGlobalConfigMachine();
                    EncryptClass ecg = new EncryptClass();
                    // The return value of this call is not kept; the file below is written from
                    // globalConfigsRetorno exactly as the service returned it.
                    ecg.EncryptString("<ENCRYPTION_KEY>", ecg.DencodeHtml(globalConfigsRetorno), "DECRYPT");

                    if (!string.IsNullOrEmpty(globalConfigsRetorno))
                    {
                        var DirInfo = new DirectoryInfo(Path.GetDirectoryName(Assembly.GetEntryAssembly().Location));
                        // ToUpper applies to the whole literal, so the file name is the upper-case
                        // form of IISInstallGlobalConfigs.enc. Windows file names ignore case, so
                        // this still matches an existing file written in lower case.
                        var FileConfigInfo = new FileInfo(DirInfo.FullName + "\\IISInstallGlobalConfigs.enc".ToUpper());

                        if (FileConfigInfo.Exists)
                        {
                            // An existing copy is removed before the new text is written, so the
                            // folder holds only the most recent download.
                            FileConfigInfo.Delete();
                        }

                        System.IO.File.WriteAllText(FileConfigInfo.FullName, globalConfigsRetorno);
                    }
                }
                else
                {
                    MessageBox.Show("Download global configuration was unsuccessful!!", "Download Global Configuration!", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                }
            }
            catch (Exception Exc)
            {
                // StackFrame(0, true) reports the line where the frame is captured, and it returns
                // 0 when no debug symbols are deployed.
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.GetGlobalConfig.001 (Line:"
                    + (new StackFrame(0, true).GetFileLineNumber()) + ") - " + Exc.Message, EventLogEntryType.Warning, "ERR");
            }

        }

        /// <summary>
        /// Obtem as configurações globais por cliente!!
        /// </summary>
        private void GetGlobalConfigByClientId(string ClientId)
        {
            try
            {
                ServiceTools st = new ServiceTools();
                String Error;
                //Verificar se o serviço existe!
                if (ServiceExists(st.Url, false, out Error))
                {
                    st.Proxy = ProxySettings(st.Url);
                    String globalConfigsRetorno = st.GetAllGlobalConfigBtIdClient(ClientId);
                    EncryptClass ecg = new EncryptClass();
                    ecg.EncryptString("<ENCRYPTION_KEY>", ecg.DencodeHtml(globalConfigsRetorno), "DECRYPT");

                    if (!string.IsNullOrEmpty(globalConfigsRetorno))
                    {
                        var DirInfo = new DirectoryInfo(Path.GetDirectoryName(Assembly.GetEntryAssembly().Location));
                        var FileConfigInfo = new FileInfo(DirInfo.FullName + "\\IISInstallGlobalConfigs.enc".ToUpper());

                        if (FileConfigInfo.Exists)
                        {
                            FileConfigInfo.Delete();
                        }

                        System.IO.File.WriteAllText(FileConfigInfo.FullName, globalConfigsRetorno);
                    }
                }
                else
                {
                    MessageBox.Show("Download global configuration was unsuccessful!!", "Download Global Configuration!", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                }
            }
            catch (Exception Exc)
            {
                // Its event-log entries carry the same GetGlobalConfig.001 tag as the machine-wide
                // download, so only the message text tells the two apart.
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.GetGlobalConfig.001 (Line:"
                    + (new StackFrame(0, true).GetFileLineNumber()) + ") - " + Exc.Message, EventLogEntryType.Warning, "ERR");
            }

        }

        /// <summary>
        /// Cenas por omissão!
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

                // The match is exact and case-sensitive. For example, "Production" checks
                // RB_PRODUTION, while "production", an empty value or anything unknown falls
                // through to Upgrade.
                string DEFAULT_CONFIGURATION = GetConfigValue("DEFAULT_CONFIGURATION");

                if (DEFAULT_CONFIGURATION == "Production")
                {
                    this.RB_PRODUTION.Checked = true;
                }
                else if (DEFAULT_CONFIGURATION == "Upgrade")
                {
                    this.RB_UPGRADE.Checked = true;
                }
                else if (DEFAULT_CONFIGURATION == "Development")
                {
                    this.RB_DEV.Checked = true;
                }
                else
                {
                    // Upgrade is the fallback, so at least one environment is always checked after
                    // a normal run, even with no configured default.
                    this.RB_UPGRADE.Checked = true;
                }
            }
            catch (Exception Exc)
            {
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.LoadDefaults.001 (Line:"
                    + (new StackFrame(0, true).GetFileLineNumber()) + ") - " + Exc.Message, EventLogEntryType.Warning, "ERR");
            }
        }

        #endregion
    }
}
