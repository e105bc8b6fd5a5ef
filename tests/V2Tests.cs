/*
 * Drives the V2 install window end to end against a seeded product folder tree under Root and
 * against the machine's IIS configuration, read and written through ServerManager. Each test seeds
 * the demo product and may rewrite its DEPLOY.XML, settings or IIS state. It then opens the window
 * and works it through grid clicks, ticks, radio and button changes and Pump. Finally it checks
 * Messages, control values and colours, the files under 000_PreInstall and IIS, backup zips, logs
 * and IIS sites and pools. Product and Deploy are only paths built from Root, so Seed must run
 * before a test reads or rewrites them.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Microsoft.Web.Administration;
using Xunit;

namespace SyraZo.Tools.ConfigDeployIIS.Tests
{
    /// <summary>
    /// The older main window (argument V2): products are folders INSTALL_FOLDER\product, each with
    /// 000_BaseConfigs\DEPLOY.XML, 000_ToInstall and IIS (the demo product of stubs/seed).
    /// </summary>
    public class V2Tests : AppTest
    {
        /// <summary>
        /// Product folder inside the install folder Root/ACM/PRD that the window shows at start;
        /// its last segment PRODUCT_A is the name listed in the product grid.
        /// </summary>
        private string Product => Path.Combine(Root, "ACM", "PRD", "PRODUCT_A");

        /// <summary>
        /// Several tests rewrite this file with plain string Replace before opening the window, so
        /// each replaced fragment must match the seeded text exactly; a fragment that is not found
        /// leaves the file unchanged.
        /// </summary>
        private string Deploy => Path.Combine(Product, "000_BaseConfigs", "DEPLOY.XML");

        /// <summary>
        /// The user name "tester" given here shows up in the window title, in the LOGS\tester
        /// folder and in the tester_*.zip names of log archives and backups.
        /// </summary>
        private Form_Install_IIS_V2 Window() => Open(new Form_Install_IIS_V2("tester"));

        /// <summary>
        /// Clicking the Product cell of row 0 is what loads that product's client, site, pool,
        /// grids and install log into the window.
        /// </summary>
        private static void SelectProduct(Form_Install_IIS_V2 form) => ClickCell(Field<UltraGrid>(form, "UG_PRODUCTS"), 0, "Product");

        /// <summary>
        /// Ticks SELECTED on row 0 before clicking, so the prepare or install button acts on that
        /// product, then calls Pump before any result is read.
        /// </summary>
        private static void Run(Form_Install_IIS_V2 form, string button)
        {
            Tick(Field<UltraGrid>(form, "UG_PRODUCTS"), 0, "SELECTED");
            Field<Button>(form, button).PerformClick();
            Pump();
        }

        /// <summary>
        /// ElementAt throws when the grid has fewer rows than asked, while Value?.ToString() gives
        /// null for an empty cell instead of throwing.
        /// </summary>
        private static string Cell(Form_Install_IIS_V2 form, string grid, int row, string key) => Field<UltraGrid>(form, grid).Rows.ElementAt(row).Cells[key].Value?.ToString();

        private static string Text(Form_Install_IIS_V2 form, string box) => Field<UltraTextEditor>(form, box).Text;

        /// <summary>
        /// file may hold a subfolder, as in "Link/ConnectionStrings.config", since Path.Combine
        /// keeps the separator inside it.
        /// </summary>
        private string PreInstalled(string file) => File.ReadAllText(Path.Combine(Product, "000_PreInstall", "WebApi", file));

        [Fact]
        public void StartShowsInstallFolderProductsAndModeAndArchivesOldLogsAndBackups()
        {
            Seed("ACM/PRD/PRODUCT_A");
            // Logs live under ExeDir\LOGS\<user>, apart from the product folder.
            string logs = Directory.CreateDirectory(Path.Combine(Services.ExeDir, "LOGS", "tester")).FullName;
            string oldLog = Path.Combine(logs, "PRODUCT_A_2020_01_01");
            File.WriteAllText(oldLog, "old");
            // Dated two days back, so the window counts it as old: it must be moved into one
            // tester_*.zip, with the entry path tester/PRODUCT_A_2020_01_01, and deleted.
            File.SetLastWriteTime(oldLog, DateTime.Now.AddDays(-2));
            string backups = Directory.CreateDirectory(Path.Combine(Product, "000_BACKUPS")).FullName;
            string oldBackup = Path.Combine(backups, "tester_2020_01_01_000000.zip"), newBackup = Path.Combine(backups, "tester_new.zip");
            File.WriteAllText(oldBackup, "");
            File.WriteAllText(newBackup, "");
            // A backup 40 days old must be removed while one written now stays, so the test pins
            // only that the age cut-off falls somewhere between these two.
            File.SetLastWriteTime(oldBackup, DateTime.Now.AddDays(-40));

            var form = Window();

            // The install folder comes out as Root plus "/ACM/PRD", with forward slashes, and
            // later paths append backslash segments to it.
            Assert.Equal(Root + "/ACM/PRD", Field<TextBox>(form, "TB_INSTALL_FOLDER").Text);
            Assert.Equal(new[] { "PRODUCT_A" }, Field<UltraGrid>(form, "UG_PRODUCTS").Rows.Select(r => r.Cells["Product"].Value));
            // Production mode is the one checked at start, matching the PRD folder of the seeded
            // tree.
            Assert.True(Field<RadioButton>(form, "RB_PRODUTION").Checked);
            Assert.StartsWith("SyraZo IIS Install - tester - ", form.Text);
            // The title ends with the deploy version read from the seeded product.
            Assert.EndsWith(" - Versão de Deploy: 1.0", form.Text);
            Assert.False(File.Exists(oldLog));
            using (ZipArchive zip = ZipFile.OpenRead(Directory.GetFiles(logs, "tester_*.zip").Single()))
                Assert.Equal(new[] { "tester/PRODUCT_A_2020_01_01" }, zip.Entries.Select(e => e.FullName));
            Assert.False(File.Exists(oldBackup));
            Assert.True(File.Exists(newBackup));
        }

        [Fact]
        public void SelectingAProductShowsItsClientWithSiteAndPool()
        {
            Seed("ACM/PRD/PRODUCT_A");
            var form = Window();

            SelectProduct(form);

            var clients = Field<ComboBox>(form, "UC_CLIENTS");
            Assert.Equal(new[] { "ACM" }, clients.Items.Cast<object>().Select(clients.GetItemText));
            Assert.Equal("ACM", clients.Text);
            // Site and pool names join client, product and environment, ACM_PRODUCT_A_PRD; the
            // folder is the install folder plus \PRODUCT_A\IIS; Framework4 is the framework shown
            // for this product.
            Assert.Equal(new[] { "ACM_PRODUCT_A_PRD", "8081", Root + "/ACM/PRD\\PRODUCT_A\\IIS", "ACM_PRODUCT_A_PRD", "Framework4" },
                new[] { "UT_SITE_NAME", "UT_SITE_PORT", "UT_INSTALL_FOLDER", "UT_POOL_NAME", "UT_FRAMEWORK" }.Select(b => Text(form, b)));
            // No message at all means the seeded product passes every folder and IIS check in
            // production mode.
            Assert.Empty(Messages);
        }

        [Fact]
        public void SwitchingModeShowsThatEnvironmentWithItsIISChecks()
        {
            Seed("ACM/PRD/PRODUCT_A");
            using (var iis = new ServerManager())
            {
                // A QUA pool on runtime v2.0 exists before the window opens, so the upgrade-mode
                // checks find a pool that is already there with another runtime.
                iis.ApplicationPools.Add("ACM_PRODUCT_A_QUA").ManagedRuntimeVersion = "v2.0";
                iis.CommitChanges();
            }
            var form = Window();
            SelectProduct(form);

            // Upgrade mode switches every shown value to the QUA environment of the same deploy,
            // with port 8082 instead of 8081.
            Field<RadioButton>(form, "RB_UPGRADE").Checked = true;
            Pump();

            Assert.Equal(new[] { "ACM_PRODUCT_A_QUA", "8082", "ACM_PRODUCT_A_QUA" }, new[] { "UT_SITE_NAME", "UT_SITE_PORT", "UT_POOL_NAME" }.Select(b => Text(form, b)));
            // This machine's install folder is the PRD one, so the QUA site's folder breaks the folder rule.
            Assert.Contains("A pasta de instalação configurada no deploy não esta correta com as novas regras para os sites!!!", Messages);
            Assert.Equal(Color.Red, Field<UltraTextEditor>(form, "UT_INSTALL_FOLDER").Appearance.ForeColor);
            // The pool name box turns orange because the pool exists, and the framework box turns
            // red because its runtime is v2.0.
            Assert.Equal(Color.Orange, Field<UltraTextEditor>(form, "UT_POOL_NAME").Appearance.ForeColor);
            Assert.Equal(Color.Red, Field<UltraTextEditor>(form, "UT_FRAMEWORK").Appearance.ForeColor);
            // The three grids are reloaded from the QUA section as well: the application pool,
            // database server and dictionary value all come from QUA.
            Assert.Equal("ACM_PRODUCT_A_QUA_API", Cell(form, "UG_WEB_SITES", 0, "ApplicationPool"));
            Assert.Equal("ORA_ACM_QUA", Cell(form, "UG_DATA_BASES", 0, "Server"));
            Assert.Equal("acm-qua.local", Cell(form, "UG_DICTIONARY", 0, "Value"));
        }

        [Fact]
        public void PrepareDownloadsTheDeployAndBuildsThePreInstallFolder()
        {
            Seed("ACM/PRD/PRODUCT_A");
            // The local deploy is made stale here; web.config later holding acm-prd.local shows
            // that prepare replaced this file with a downloaded one, since download_deploy_web is
            // left as seeded.
            File.WriteAllText(Deploy, File.ReadAllText(Deploy).Replace("acm-prd.local", "stale.local"));
            var form = Window();

            Run(form, "BT_PREPARE_PRODUCTS");

            Assert.Contains("Preparation completed for product PRODUCT_A!!", Messages);
            // Prepare leaves DEPLOY.XML and the WebApi base-config folder side by side; names are
            // sorted because the file system order is not fixed.
            Assert.Equal(new[] { "DEPLOY.XML", "WebApi" }, Directory.GetFileSystemEntries(Path.Combine(Product, "000_BaseConfigs")).Select(Path.GetFileName).OrderBy(n => n));
            Assert.Equal(new[] { "WebApi" }, Directory.GetFileSystemEntries(Path.Combine(Product, "000_PreInstall")).Select(Path.GetFileName));
            Assert.Equal("PRODUCT_A WebApi 1.0\n", PreInstalled("VERSION.TXT"));
            string web = PreInstalled("web.config");
            Assert.Contains("<add key=\"ApiUrl\" value=\"http://acm-prd.local:8081/WebApi\" />", web);
            Assert.Contains("<add key=\"Protocol\" value=\"http\" />", web);
            // The Machine key is filled with this computer's host name, so the expected text is
            // built at run time.
            Assert.Contains("<add key=\"Machine\" value=\"" + Dns.GetHostName() + "\" />", web);
            Assert.Contains("<add name=\"ACM\" providerName=\"System.Data.OracleClient\" connectionString=\"server=ORA_ACM_PRD;uid=ACM_APP;pwd=acm_prd_pwd\" />", PreInstalled("ConnectionStrings.config"));

            SelectProduct(form);
            // The first log row after prepare is the start banner, spelled exactly as the window
            // writes it.
            Assert.Equal("************** STARING **************", Cell(form, "UG_INSTALL_LOGS", 0, "LogMsg"));
        }

        [Fact]
        public void SwitchingBetweenProductsWithoutClientsShowsOnlyTheNewProductsLogs()
        {
            Seed("ACM/PRD/PRODUCT_A");
            // Turning the download off keeps the rewritten deploy below from being replaced during
            // prepare.
            Setting("download_deploy_web", "false");
            // Without clients the client box stays unselected, so only the log loading empties the log grid.
            File.WriteAllText(Deploy, "<Installer><Clients /></Installer>");
            string other = Path.Combine(Root, "ACM", "PRD", "PRODUCT_B");
            Directory.CreateDirectory(Path.Combine(other, "IIS"));
            // PRODUCT_B gets its own IIS folder and a copy of the same client-less deploy, so both
            // products load the same way.
            File.Copy(Deploy, Path.Combine(Directory.CreateDirectory(Path.Combine(other, "000_BaseConfigs")).FullName, "DEPLOY.XML"));
            string products = Path.Combine(Services.ExeDir, "IISInstallConfigs.xml");
            // Adds PRODUCT_B with id 2 to the product list by inserting it before the closing
            // Products tag, so it becomes row 1 of the product grid.
            File.WriteAllText(products, File.ReadAllText(products).Replace("</Products>", "<Product><name>PRODUCT_B</name><id>2</id></Product></Products>"));
            var form = Window();
            Run(form, "BT_PREPARE_PRODUCTS");
            SelectProduct(form);
            // After prepare PRODUCT_A has log rows, so an empty grid below can only come from
            // loading PRODUCT_B's logs and not from a grid that was never filled.
            Assert.NotEmpty(Field<UltraGrid>(form, "UG_INSTALL_LOGS").Rows);

            ClickCell(Field<UltraGrid>(form, "UG_PRODUCTS"), 1, "Product");

            Assert.Empty(Field<UltraGrid>(form, "UG_INSTALL_LOGS").Rows);
        }

        [Fact]
        public void SilentPrepareDoesNotReportAFailedProductAsCompleted()
        {
            Seed("ACM/PRD/PRODUCT_A");
            Setting("download_deploy_web", "false");
            // The truncated XML cannot be parsed, so preparing this product fails.
            File.WriteAllText(Deploy, "<Installer>"); // cut short
            var form = Window();
            // In silent multi-product mode the per-product message is replaced by one summary, so
            // Messages must hold that failure line alone and no completion line.
            Field<CheckBox>(form, "CH_SILENT_MODE_MULTI_PRODUCT").Checked = true;

            Run(form, "BT_PREPARE_PRODUCTS");

            Assert.Equal(new[] { "Preparation failed for one or more products!! See the install logs." }, Messages);
        }

        [Fact]
        public void InstallBacksUpCopiesAndSetsUpPoolsSiteApplicationAndMimeTypes()
        {
            Seed("ACM/PRD/PRODUCT_A");
            // The install log name ends in today's date as yyyy_MM_dd, the same form as the old
            // log seeded in the first test.
            string log = Path.Combine(Services.ExeDir, "LOGS", "tester", "PRODUCT_A_" + DateTime.Now.ToString("yyyy_MM_dd"));
            var form = Window();

            Run(form, "BT_INSTALL_ALL");

            Assert.Contains("Installation completed for product PRODUCT_A!!", Messages);
            string site = Path.Combine(Product, "IIS");
            // The installed copy holds version 1.0 from the package, while the backup below still
            // holds the seeded 0.9.
            Assert.Equal("PRODUCT_A WebApi 1.0\n", File.ReadAllText(Path.Combine(site, "WebApi", "VERSION.TXT")));
            Assert.True(File.Exists(Path.Combine(site, "WebApi", "ConnectionStrings.config")));
            string backups = Path.Combine(Product, "000_BACKUPS");
            // The backup is left only as a zip; no working folder remains beside it.
            Assert.Empty(Directory.GetDirectories(backups));
            using (ZipArchive zip = ZipFile.OpenRead(Directory.GetFiles(backups, "tester_*.zip").Single()))
            using (var old = new StreamReader(zip.Entries.Single(e => e.FullName.EndsWith("/WebApi/VERSION.TXT")).Open()))
                Assert.Equal("PRODUCT_A WebApi 0.9\n", old.ReadToEnd());
            using (var iis = new ServerManager())
            {
                Site s = iis.Sites["ACM_PRODUCT_A_PRD"];
                Assert.Equal(ObjectState.Started, s.State);
                Assert.Equal(3998081001, s.Id);
                Assert.Equal(8081, s.Bindings.Single().EndPoint.Port);
                // The physical path keeps the mixed separators shown in the window.
                Assert.Equal(Root + "/ACM/PRD\\PRODUCT_A\\IIS", s.Applications["/"].VirtualDirectories[0].PhysicalPath);
                Assert.Equal("ACM_PRODUCT_A_PRD", s.ApplicationDefaults.ApplicationPoolName);
                // The site's default pool is the main one, while the WebApi application runs in
                // its own _API pool.
                Assert.Equal("ACM_PRODUCT_A_PRD_API", s.Applications["/WebApi"].ApplicationPoolName);
                // Framework4 in the deploy gives runtime v4.0 to both pools.
                Assert.Equal(new[] { "v4.0", "v4.0" }, new[] { "ACM_PRODUCT_A_PRD", "ACM_PRODUCT_A_PRD_API" }.Select(p => iis.ApplicationPools[p].ManagedRuntimeVersion));
                ConfigurationElement mime = s.GetWebConfiguration().GetSection("system.webServer/staticContent").GetCollection().Single();
                Assert.Equal(".json application/json", mime["fileExtension"] + " " + mime["mimeType"]);
            }
            // The log closes with an END line marked S for this user, product and the INSTALL_IIS
            // step.
            Assert.Contains(" - tester - PRODUCT_A - INSTALL_IIS ( S ) - **************** END ****************", File.ReadAllText(log));
        }

        [Fact]
        public void InstallGivesAnExtensionTheSiteMapsToAnotherTypeTheProductsType()
        {
            Seed("ACM/PRD/PRODUCT_A");
            using (var iis = new ServerManager())
            {
                // The site exists before install, with .json already mapped to text/json.
                ConfigurationElementCollection mimes = iis.Sites.Add("ACM_PRODUCT_A_PRD", "http", "*:8081:", Path.Combine(Product, "IIS"))
                    .GetWebConfiguration().GetSection("system.webServer/staticContent").GetCollection();
                ConfigurationElement json = mimes.CreateElement("mimeMap");
                json["fileExtension"] = ".json";
                json["mimeType"] = "text/json";
                mimes.Add(json);
                iis.CommitChanges();
            }

            Run(Window(), "BT_INSTALL_ALL");

            using (var iis = new ServerManager())
            {
                ConfigurationElement mime = iis.Sites["ACM_PRODUCT_A_PRD"].GetWebConfiguration().GetSection("system.webServer/staticContent").GetCollection().Single();
                // Single would throw on two entries, so install must change the existing mapping
                // to application/json rather than add a second one.
                Assert.Equal(".json application/json", mime["fileExtension"] + " " + mime["mimeType"]);
            }
        }

        [Fact]
        public void AFailedInstallStepIsAnErrorRowOfTheInstallLog()
        {
            Seed("ACM/PRD/PRODUCT_A");
            // The package brings a base-config folder where the product keeps a file of that name.
            Directory.CreateDirectory(Path.Combine(Product, "000_ToInstall", "000_BaseConfigs", "NOTES.TXT"));
            File.WriteAllText(Path.Combine(Product, "000_BaseConfigs", "NOTES.TXT"), "notes");
            var form = Window();
            Run(form, "BT_INSTALL_ALL");

            SelectProduct(form);

            // Exactly one log row has status E, so the failure is logged once and the other steps
            // keep their own status.
            UltraGridRow error = Field<UltraGrid>(form, "UG_INSTALL_LOGS").Rows.Single(r => (string)r.Cells["LogStatus"].Value == "E");
            Assert.StartsWith("ERROR ON UPDATE MAIN FOLDER BASE CONFIGS: ", (string)error.Cells["LogMsg"].Value);
            // Error rows are shown with red text in the message cell.
            Assert.Equal(Color.Red, error.Cells["LogMsg"].Appearance.ForeColor);
        }

        [Fact]
        public void WebDeployConfigOpensTheConfiguredAddress()
        {
            // The address that WebPage gives must then be seen opened once the button is clicked.
            string opened = WebPage();
            var form = Window();

            Field<Button>(form, "BT_OPEN_WEB_DEPLOY_CONFIG").PerformClick();

            Assert.True(Appears(opened));
        }

        [Fact]
        public void ClientIISManagerOpensForTheChosenClient()
        {
            Seed("ACM/PRD/PRODUCT_A");
            var form = Window();
            SelectProduct(form);
            string client = null;
            // The dialog is read and cancelled at once, so only the client name handed to it is
            // checked and nothing runs against IIS.
            OnDialog = f => { client = Field<TextBox>((IISStopAndStarClient)f, "TB_CLIENT_NAME").Text; f.DialogResult = DialogResult.Cancel; };

            Field<Button>(form, "BT_OPEN_CLIENT_IIS_MANAGER").PerformClick();

            Assert.Equal("ACM", client);
        }

        [Fact]
        public void DoubleClickingADictionaryValueShowsItInFull()
        {
            Seed("ACM/PRD/PRODUCT_A");
            var form = Window();
            SelectProduct(form);
            // The dictionary grid sits on the third tab, which has to be selected before its cell
            // can be double-clicked.
            Field<TabControl>(form, "UTC_FILL").SelectedIndex = 2;
            string shown = null;
            OnDialog = f => { shown = Field<TextBox>((PreViewText)f, "TB_TEXT").Text; f.DialogResult = DialogResult.Cancel; };

            // A double click on a dictionary value opens a PreViewText dialog that holds the full
            // text.
            ClickCell(Field<UltraGrid>(form, "UG_DICTIONARY"), 0, "Value", twice: true);

            Assert.Equal("acm-prd.local", shown);
        }

        [Fact]
        public void ClosingAsksAndNoKeepsTheWindowOpen()
        {
            var form = Window();
            Answer = DialogResult.No; // never Yes: it ends the process

            form.Close();
            Pump();

            Assert.Equal(new[] { "Tem a certeza que pretende abandonar o aplicação?\n" }, Messages);
            // Answering No cancels the close, so the form stays visible after the question.
            Assert.True(form.Visible);
        }

        [Fact]
        public void ResizingMovesTheModeButtonsAndSizesTheBoxesWithTheWindow()
        {
            var form = Window();
            var folder = Field<TextBox>(form, "TB_INSTALL_FOLDER");
            var dev = Field<RadioButton>(form, "RB_DEV");
            var pool = Field<GroupBox>(form, "GB_FILL_TOP_POOL_INFO");
            var siteName = Field<UltraTextEditor>(form, "UT_SITE_NAME");
            form.Width = 1200;
            Pump();
            int[] wide = { folder.Width, dev.Left, pool.Width, siteName.Width };

            form.Width = 1000;
            Pump();

            // Narrowing by 200 pixels shrinks the folder box and shifts RB_DEV left by the full
            // 200, while the pool group and site name box shrink by half of it, 100.
            Assert.Equal(new[] { wide[0] - 200, wide[1] - 200, wide[2] - 100, wide[3] - 100 }, new[] { folder.Width, dev.Left, pool.Width, siteName.Width });
        }

        [Theory]
        [InlineData("ReplaceKeyWithVariables", "SERVER", "acm-prd.local")]
        [InlineData("None", "PROTOCOL", "http")] // V2 reads None as a dictionary key
        [InlineData("GetGlobalVar", "API_URL", "http://acm-prd.local:8081/WebApi")]
        [InlineData("GetDerivedVariableValue", "SEARCH_PROVIDER_DB_TYPE", "Oracle")]
        public void AFileReplacerArgumentWritesWhatItsFunctionGives(string function, string replaceWith, string expected)
        {
            Seed("ACM/PRD/PRODUCT_A");
            Setting("download_deploy_web", "false");
            File.WriteAllText(Deploy, File.ReadAllText(Deploy).Replace("<ReplaceWith>PROTOCOL</ReplaceWith><ReplaceFunction>ReplaceKeyWithVariables</ReplaceFunction>",
                "<ReplaceWith>" + replaceWith + "</ReplaceWith><ReplaceFunction>" + function + "</ReplaceFunction>"));

            Run(Window(), "BT_PREPARE_PRODUCTS");

            // Only the Protocol entry is checked, since it is the one the rewritten replacer
            // feeds.
            Assert.Contains("<add key=\"Protocol\" value=\"" + expected + "\" />", PreInstalled("web.config"));
        }

        /// <summary>A file replacer without function writes the dictionary value as it stands, after the connection-string task.</summary>
        [Theory]
        [InlineData("<Value>http</Value>", "<Value>Pa$$w0rd</Value>", "Pa$$w0rd")]
        [InlineData("<Type>Oracle</Type>", "<Type>SQLServer</Type>", "http")]
        public void AFileReplacerWithoutFunctionWritesTheDictionaryValue(string from, string to, string expected)
        {
            Seed("ACM/PRD/PRODUCT_A");
            Setting("download_deploy_web", "false");
            // Every ReplaceKeyWithVariables replacer becomes None; the first case gives the
            // dictionary value dollar signs, which must appear as they stand, and the second
            // changes a database type, which must leave the protocol at http.
            File.WriteAllText(Deploy, File.ReadAllText(Deploy).Replace(from, to).Replace("<ReplaceFunction>ReplaceKeyWithVariables</ReplaceFunction>", "<ReplaceFunction>None</ReplaceFunction>"));

            Run(Window(), "BT_PREPARE_PRODUCTS");

            Assert.Contains("<add key=\"Protocol\" value=\"" + expected + "\" />", PreInstalled("web.config"));
        }

        [Fact]
        public void AGlobalVarOfTheModeThatCannotBeExpandedFillsItsLocalConfigPlaceholderAsItStands()
        {
            Seed("ACM/PRD/PRODUCT_A");
            Setting("download_deploy_web", "false");
            // Without a SERVER entry #SERVER# cannot be expanded.
            File.WriteAllText(Deploy, File.ReadAllText(Deploy).Replace("<Key>SERVER</Key><Value>acm-prd.local", "<Key>HOST</Key><Value>acm-prd.local")
                .Replace("<Key>API_URL</Key><LocalConfig />", "<Key>API_URL_PROD</Key><LocalConfig>API_URL</LocalConfig>"));

            Run(Window(), "BT_PREPARE_PRODUCTS");

            // With no SERVER key the #SERVER# token stays in the value that API_URL_PROD hands to
            // its LocalConfig key API_URL.
            Assert.Contains("<add key=\"ApiUrl\" value=\"http://#SERVER#:8081/WebApi\" />", PreInstalled("web.config"));
        }

        [Fact]
        public void ConnectionStringTasksWriteEachFolderKindFromItsCredentials()
        {
            Seed("ACM/PRD/PRODUCT_A");
            Setting("download_deploy_web", "false");
            // Adds a LINQ credential and a session credential, then points the connection-string
            // task at Link, Oracle-provider and custom Session folders, and adds a LINQ task that
            // writes to Entities with the PEM prefix.
            string text = File.ReadAllText(Deploy)
                .Replace("<IdApp>WEBAPI</IdApp></Credencial>", "<IdApp>WEBAPI</IdApp></Credencial>"
                    + "<Credencial><Server>ORA_LINQ</Server><User>LINQ_APP</User><Password>linq_pwd</Password><ToConnectionString>true</ToConnectionString><Linq>true</Linq><DatabaseCredentialId>LINQ_DB</DatabaseCredentialId><Company>ACM_LINQ</Company></Credencial>"
                    + "<Credencial><Server>ORA_SESSION</Server><User>SESSION_APP</User><Password>session_pwd</Password><ToConnectionString>true</ToConnectionString><CustomDatabaseCredentialId>SESSION_DB</CustomDatabaseCredentialId><Company>SessionState</Company></Credencial>")
                .Replace("<Folders><Folder>#IISInstalationFolder#\\WebApi</Folder></Folders></TaskGenerateConnectionStrings>",
                    "<Folders><Folder>#IISInstalationFolder#\\WebApi</Folder></Folders><FoldersLink><Folder>#IISInstalationFolder#\\WebApi\\Link</Folder></FoldersLink>"
                    + "<FoldersOracleProvider><Folder>#IISInstalationFolder#\\WebApi\\Oracle</Folder></FoldersOracleProvider>"
                    + "<CustomFolders><CustomFolder><Name>#IISInstalationFolder#\\WebApi\\Session</Name><CustomDatabaseCredentialId>SESSION_DB</CustomDatabaseCredentialId></CustomFolder></CustomFolders></TaskGenerateConnectionStrings>"
                    + "<TaskGenerateLinqConnectionStrings><TaskClass>PEMInstallerTaskGenerateLinqConnectionStrings.Task,PEMInstallerTaskGenerateLinqConnectionStrings</TaskClass>"
                    + "<ConnectionString><DatabaseCredentialId>LINQ_DB</DatabaseCredentialId><Prefix>PEM</Prefix><PrefixOnly>false</PrefixOnly><ConnectionStringMetadata>res://*/Model.csdl</ConnectionStringMetadata></ConnectionString>"
                    + "<Folders><Folder>#IISInstalationFolder#\\WebApi\\Entities</Folder></Folders></TaskGenerateLinqConnectionStrings>");
            File.WriteAllText(Deploy, text);
            // Each target folder gets a README so that it exists in the base configs and is
            // carried into 000_PreInstall.
            foreach (string folder in new[] { "Link", "Oracle", "Session", "Entities" })
                File.WriteAllText(Path.Combine(Directory.CreateDirectory(Path.Combine(Product, "000_BaseConfigs", "WebApi", folder)).FullName, "README.TXT"), folder);

            Run(Window(), "BT_PREPARE_PRODUCTS");

            // The entity connection tail is shared by the Link and Entities files: source,
            // password and user come from the LINQ credential, with quotes escaped as &quot;.
            string entity = "provider=Oracle.DataAccess.Client;provider connection string='data source=&quot;ORA_LINQ&quot;;password=linq_pwd;persist security info=True;user id=LINQ_APP'\" providerName=\"System.Data.EntityClient\" />";
            // The main WebApi folder keeps the plain OracleClient entry, unchanged by the extra
            // credentials.
            Assert.Equal("<connectionStrings>\n<add name=\"ACM\" providerName=\"System.Data.OracleClient\" connectionString=\"server=ORA_ACM_PRD;uid=ACM_APP;pwd=acm_prd_pwd\" />\n</connectionStrings>", PreInstalled("ConnectionStrings.config"));
            // A Link folder takes the LINQ credential, its name from Company, and fixed
            // PEMDataModel metadata under ~\bin.
            Assert.Equal("<connectionStrings>\n<add name=\"ACM_LINQ\" connectionString=\"metadata=~\\bin\\PEMDataModel.csdl|~\\bin\\PEMDataModel.ssdl|~\\bin\\PEMDataModel.msl;" + entity + "\n</connectionStrings>", PreInstalled("Link/ConnectionStrings.config"));
            // The Oracle-provider folder writes the same ACM credential in the
            // Oracle.DataAccess.Client form.
            Assert.Equal("<connectionStrings>\n<add name=\"ACM\" providerName=\"Oracle.DataAccess.Client\" connectionString=\"Data Source=ORA_ACM_PRD;User Id=ACM_APP;Password=acm_prd_pwd\" />\n</connectionStrings>", PreInstalled("Oracle/ConnectionStrings.config"));
            // The custom folder uses the credential whose CustomDatabaseCredentialId matches,
            // named by Company, with no line break before the closing tag.
            Assert.Equal("<connectionStrings>\n<add name=\"SessionState\" connectionString=\"User Id=SESSION_APP;Password=session_pwd;Data Source=ORA_SESSION\" /></connectionStrings>", PreInstalled("Session/ConnectionStrings.config"));
            // The LINQ task prefixes the name with PEM_ and takes its metadata from
            // ConnectionStringMetadata instead of the fixed model files.
            Assert.Equal("<connectionStrings>\n<add name=\"PEM_ACM_LINQ\" connectionString=\"metadata=res://*/Model.csdl;" + entity + "\n</connectionStrings>", PreInstalled("Entities/ConnectionStrings.config"));
        }
    }
}
