/*
 * Tests that drive the main install window end to end on a fresh machine, which AppTest rebuilds
 * for each test. Each test first prepares its inputs: settings written with Setting, demo folders
 * copied by Seed, and an IIS state file written by Iis. It then opens the window with Open and
 * changes controls reached by reflection through Field or ClickCell. After each change it calls
 * Pump so queued window messages run, then reads grid cells, colours, tooltips or captured dialog
 * texts. Modal dialogs are handled by AppTest's timer, and Answer and OnDialog choose how each one
 * is closed.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolTip;
using Xunit;

namespace SyraZo.Tools.ConfigDeployIIS.Tests
{
    public class MainWindowTests : AppTest
    {
        // IIS: site ACM_PRODUCT_A_PRD on 8081 with the application /PRODUCT_A/WebApi, site OTHER on 8082.
        private const string Sites = "<sites><site name='ACM_PRODUCT_A_PRD' id='1'><bindings><binding protocol='http' bindingInformation='*:8081:'/></bindings>"
            + "<application path='/PRODUCT_A/WebApi' applicationPool='ACM_PRODUCT_A_PRD'/></site>"
            + "<site name='OTHER' id='2'><bindings><binding protocol='http' bindingInformation='*:8082:'/></bindings></site></sites>";

        [Fact]
        public void StartDownloadsGlobalConfigAndListsThisMachinesClients()
        {
            // The window should start in the development mode named by this setting, which is why
            // RB_DEV is expected to be checked below.
            Setting("DEFAULT_CONFIGURATION", "Development");
            var form = Open(new Form_Install_IIS_V3("tester"));

            var clients = Field<ComboBox>(form, "CB_CLIENT_CHOOSE");
            // GetItemText reads each item's displayed text, so the assert holds whatever objects
            // the combo box stores.
            var initials = clients.Items.Cast<object>().Select(c => clients.GetItemText(c)).ToList();
            Assert.Equal(new[] { "ACM", "BRV" }, initials);
            Assert.True(Field<RadioButton>(form, "RB_DEV").Checked);
            // AppTest deletes this file before every test, so finding it proves the window
            // downloaded it during this test.
            Assert.True(File.Exists(Path.Combine(Services.ExeDir, "IISINSTALLGLOBALCONFIGS.ENC")));
            // The title carries the login passed to the constructor.
            Assert.StartsWith("SyraZo IIS Install - tester - ", form.Text);
            Assert.EndsWith("Versão de Deploy: 1.0", form.Text);
        }

        [Fact]
        public void StartZipsLogsOlderThanADayAndDeletesOldZips()
        {
            // AppTest wipes LOGS before each test; the finally below also removes this subfolder
            // so later tests start without it.
            string logs = Path.Combine(Services.ExeDir, "LOGS", "old-logs");
            Directory.CreateDirectory(logs);
            try
            {
                File.WriteAllText(Path.Combine(logs, "PRODUCT_A_2020_01_01"), "old");
                // A last-write time two days back makes this log older than a day, so it should be
                // zipped and removed.
                File.SetLastWriteTime(Path.Combine(logs, "PRODUCT_A_2020_01_01"), DateTime.Now.AddDays(-2));
                // Written just now, so it must stay untouched.
                File.WriteAllText(Path.Combine(logs, "PRODUCT_A_today"), "new");
                File.WriteAllText(Path.Combine(logs, "old-logs_2020.zip"), "");
                // Dated 31 days back, so this old zip should be deleted.
                File.SetLastWriteTime(Path.Combine(logs, "old-logs_2020.zip"), DateTime.Now.AddDays(-31));

                Open(new Form_Install_IIS_V3("tester"));

                string[] left = Directory.GetFiles(logs).Select(Path.GetFileName).ToArray();
                // Two files remain: today's log and one new zip. This shows both the old log and
                // the old zip are gone.
                Assert.Equal(2, left.Length);
                Assert.Contains("PRODUCT_A_today", left);
                // The new zip's name is known only by its prefix and extension, and Single also
                // fails if there is more than one.
                string zip = Path.Combine(logs, left.Single(f => f.StartsWith("old-logs_") && f.EndsWith(".zip")));
                using (var archive = Ionic.Zip.ZipFile.Read(zip))
                    Assert.Equal(new[] { "old-logs/PRODUCT_A_2020_01_01" }, archive.EntryFileNames.ToArray());
            }
            finally { Directory.Delete(logs, true); }
        }

        [Fact]
        public void ChoosingAClientMergesItsSettingsAndListsItsProducts()
        {
            // An empty PRODUCT_A folder under BRV's production install folder is enough for BRV to
            // list one product.
            Directory.CreateDirectory(Path.Combine(Root, "BRV", "PRD", "TO_INSTALL", "PRODUCT_A"));
            var form = Open(new Form_Install_IIS_V3("tester"));

            // Index 1 is BRV, given the client order ACM, BRV asserted in the first test.
            Field<ComboBox>(form, "CB_CLIENT_CHOOSE").SelectedIndex = 1;
            Pump();

            // Setting reads the settings file next to the program, so these values show the window
            // merged BRV's settings into it; Root replaces the seeded /tmp/cdi paths.
            Assert.Equal(Root + "/BRV/PRD", Setting("INSTALL_FOLDER"));
            Assert.Equal("2", Setting("CLIENT_ID"));
            Assert.Equal(new[] { "PRODUCT_A" }, Cells(form, "UG_PRODUCTS", "Product"));
        }

        [Fact]
        public void SwitchingModeLoadsThatEnvironment()
        {
            Seed();
            var form = OpenOnProduct();

            // Upgrade mode maps to the QUA folders, as the install folder, site name and database
            // asserted below show.
            Field<RadioButton>(form, "RB_UPGRADE").Checked = true;
            Pump();

            Assert.True(Field<RadioButton>(form, "RB_UPGRADE").Checked);
            Assert.Equal(Root + "/ACM/QUA", Setting("INSTALL_FOLDER"));
            Assert.Equal("ACM_PRODUCT_A_QUA", Field<UltraTextEditor>(form, "UT_SITE_NAME").Text);
            Assert.Equal(new[] { "WebApi" }, Cells(form, "UG_WEB_SITES", "Name"));
            Assert.Equal(new[] { "ORA_ACM_QUA" }, Cells(form, "UG_DATA_BASES", "Server"));
            Assert.Contains("acm-qua.local", Cells(form, "UG_DICTIONARY", "Value"));
        }

        [Fact]
        public void SwitchingModeBeforeChoosingAClientKeepsTheListedProducts()
        {
            Seed();
            // Opened without a login, the window lists the products of the local settings at once.
            var form = Open(new Form_Install_IIS_V3());

            Field<RadioButton>(form, "RB_UPGRADE").Checked = true;
            Pump();

            Assert.Equal(new[] { "PRODUCT_A" }, Cells(form, "UG_PRODUCTS", "Product"));
        }

        [Fact]
        public void SelectingAProductDownloadsItsDeployFileAndShowsItsClientsAndLogs()
        {
            Seed();
            // The seeded deploy file is deleted, so finding it afterwards proves selecting the
            // product downloaded it again.
            string deployClient = Path.Combine(Root, "ACM", "PRD", "TO_INSTALL", "PRODUCT_A", "000_BaseConfigs", "DEPLOY_CLIENT.XML");
            File.Delete(deployClient);

            var form = OpenOnProduct();

            // The client name is read from Clients/Client/Name in the downloaded XML.
            Assert.Equal("ACM", XDocument.Load(deployClient).Root.Element("Clients").Element("Client").Element("Name").Value);
            var clients = Field<ComboBox>(form, "UC_CLIENTS");
            Assert.Equal(new[] { "ACM" }, clients.Items.Cast<object>().Select(clients.GetItemText));
            // The log grid shows the pool check the window ran on selection.
            Assert.Contains("BEGIN VERIFY POOL EXISTS ACM_PRODUCT_A_PRD", Cells(form, "UG_INSTALL_LOGS", "LogMsg"));
        }

        [Fact]
        public void SelectingAProductClientShowsItsSiteWebSitesDatabasesAndDictionary()
        {
            Seed();
            // IIS already holds the production pool and both sites.
            Iis("<applicationPools><add name='ACM_PRODUCT_A_PRD'/></applicationPools>" + Sites);
            var form = OpenOnProduct();
            var clients = Field<ComboBox>(form, "UC_CLIENTS");

            // Going to -1 first makes the switch to 0 a real change, even if ACM was already
            // selected, so the selection handling runs again.
            clients.SelectedIndex = -1;
            clients.SelectedIndex = 0;
            Pump();

            // 8081 comes from the binding '*:8081:' of ACM_PRODUCT_A_PRD in Sites.
            Assert.Equal("8081", Field<UltraTextEditor>(form, "UT_SITE_PORT").Text);
            Assert.Equal("ACM_PRODUCT_A_PRD", Field<UltraTextEditor>(form, "UT_POOL_NAME").Text);
            Assert.Equal(new[] { "Converted" }, Cells(form, "UG_WEB_SITES", "FolderState"));
            // Orange goes with a pool IIS already has, as in the pool-name test further down.
            Assert.Equal(Color.Orange, Field<UltraGrid>(form, "UG_WEB_SITES").Rows.Single().Cells["ApplicationPool"].Appearance.ForeColor);
            Assert.Equal(new[] { "ORA_ACM_PRD" }, Cells(form, "UG_DATA_BASES", "Server"));
            // The dictionary keys are expected in exactly this order.
            Assert.Equal(new[] { "SERVER", "PROTOCOL", "PORT" }, Cells(form, "UG_DICTIONARY", "Key"));
        }

        [Fact]
        public void WebSiteArchitectureIsCheckedAgainstItsRow()
        {
            // Opened without a login and with the download off, the window uses the local deploy file: x86, as the pool is.
            Seed();
            // With the download off, the local deploy file edited on the next line is the one the
            // window reads.
            Setting("download_deploy_web", "false");
            string deployClient = Path.Combine(Root, "ACM", "PRD", "TO_INSTALL", "PRODUCT_A", "000_BaseConfigs", "DEPLOY_CLIENT.XML");
            File.WriteAllText(deployClient, File.ReadAllText(deployClient).Replace("x64", "x86"));
            // enable32BitAppOnWin64='true' makes the pool 32-bit, matching the x86 row, which is
            // expected to turn blue.
            Iis("<applicationPools><add name='ACM_PRODUCT_A_PRD' enable32BitAppOnWin64='true'/></applicationPools>" + Sites);
            var form = Open(new Form_Install_IIS_V3());

            // No client is chosen here; the product row is clicked straight away.
            ClickCell(Field<UltraGrid>(form, "UG_PRODUCTS"), 0, "Product");

            Assert.Equal(new[] { "x86" }, Cells(form, "UG_WEB_SITES", "Architecture"));
            Assert.Equal(Color.Blue, Field<UltraGrid>(form, "UG_WEB_SITES").Rows.Single().Cells["Architecture"].Appearance.ForeColor);
        }

        [Fact]
        public void TypingASiteNameShowsWhetherIisHasIt()
        {
            // Only the sites are written, with no pools.
            Iis(Sites);
            var form = Open(new Form_Install_IIS_V3("tester"));
            var name = Field<UltraTextEditor>(form, "UT_SITE_NAME");

            name.Text = "ACM_PRODUCT_A_PRD";
            Assert.Equal(Color.Orange, name.Appearance.ForeColor);
            // The tooltip texts are the window's own strings, mixed languages included.
            Assert.Equal("Site name existe!!!", ToolTip(form, "UI_STATE_SITE_NAME"));

            name.Text = "NEW_SITE";
            Assert.Equal(Color.Black, name.Appearance.ForeColor);
            Assert.Equal("Site name não existe!!!", ToolTip(form, "UI_STATE_SITE_NAME"));
        }

        [Theory]
        [InlineData("8085", "Black", "Port is free!!!")]
        [InlineData("8081", "Blue", "Port used for the selected site!!!")]
        [InlineData("8082", "Red", "Port in use!!!")]
        public void PortIsCheckedAgainstTheSitesOfIis(string port, string colour, string tip)
        {
            Iis(Sites);
            var form = Open(new Form_Install_IIS_V3("tester"));

            // The site name is set before the port because the blue case compares the port with
            // that site's binding.
            Field<UltraTextEditor>(form, "UT_SITE_NAME").Text = "ACM_PRODUCT_A_PRD";
            Field<UltraTextEditor>(form, "UT_SITE_PORT").Text = port;

            Assert.Equal(Color.FromName(colour), Field<UltraTextEditor>(form, "UT_SITE_PORT").Appearance.ForeColor);
            Assert.Equal(tip, ToolTip(form, "UI_STATE_PORT"));
        }

        [Theory]
        [InlineData(null, "Black", "Black", "Black")]
        [InlineData("<add name='ACM_PRODUCT_A_PRD'/>", "Orange", "Black", "Black")]
        [InlineData("<add name='ACM_PRODUCT_A_PRD' managedRuntimeVersion='v2.0'><processModel identityType='LocalSystem'/></add>", "Orange", "Red", "Red")]
        public void PoolIsCheckedAgainstIisAndThePoolDefinition(string pool, string name, string framework, string identity)
        {
            Seed();
            Iis("<applicationPools>" + pool + "</applicationPools>");
            var form = Open(new Form_Install_IIS_V3("tester"));
            // Choosing ACM here loads its settings before the pool name is typed.
            Field<ComboBox>(form, "CB_CLIENT_CHOOSE").SelectedIndex = 0;
            Pump();

            Field<UltraTextEditor>(form, "UT_POOL_NAME").Text = "ACM_PRODUCT_A_PRD";

            Assert.Equal(Color.FromName(name), Field<UltraTextEditor>(form, "UT_POOL_NAME").Appearance.ForeColor);
            Assert.Equal(Color.FromName(framework), Field<UltraTextEditor>(form, "UT_FRAMEWORK").Appearance.ForeColor);
            Assert.Equal(Color.FromName(identity), Field<UltraTextEditor>(form, "UT_POOL_IDENTITY").Appearance.ForeColor);
        }

        /// <summary>Before a client and a product are chosen the pool is checked against the pool definition alone.</summary>
        [Theory]
        [InlineData("v4.0", "X64", "v4.0", "false")]
        [InlineData("No Managed Code", "X64", "", "false")]
        [InlineData("v4.0", "X86", "v4.0", "true")]
        public void PoolIsCheckedBeforeAProductIsChosen(string framework, string architecture, string runtime, string bit32)
        {
            // A single DEFAULT pool definition is built from the test row.
            Setting("POOL_DEFINITION", "[{\"TYPE\":\"DEFAULT\",\"FRAMEWORK\":\"" + framework + "\",\"ARCHITECTURE\":\"" + architecture + "\"}]");
            // Each row's IIS pool matches its definition: "No Managed Code" goes with an empty
            // runtime and X86 with 32-bit on. So only the name turns orange, because the pool
            // exists.
            Iis("<applicationPools><add name='ACM_PRODUCT_A_PRD' managedRuntimeVersion='" + runtime + "' enable32BitAppOnWin64='" + bit32 + "'/></applicationPools>");
            var form = Open(new Form_Install_IIS_V3("tester"));
            // With no client or product chosen, nothing else loads the definition, so the private
            // method is called directly.
            Call(form, "LoadPoolDefinition");

            Field<UltraTextEditor>(form, "UT_POOL_NAME").Text = "ACM_PRODUCT_A_PRD";

            Assert.Equal(Color.Orange, Field<UltraTextEditor>(form, "UT_POOL_NAME").Appearance.ForeColor);
            Assert.Equal(Color.Black, Field<UltraTextEditor>(form, "UT_FRAMEWORK").Appearance.ForeColor);
            Assert.Equal(Color.Black, Field<Control>(form, "UL_POOL_ARCHITECTURE").ForeColor);
        }

        [Fact]
        public void WebDeployConfigButtonOpensTheConfiguredUrl()
        {
            // WebPage points the URL setting at a script that creates the returned file, and
            // Appears polls for it for up to five seconds.
            string opened = WebPage();
            var form = Open(new Form_Install_IIS_V3("tester"));

            Field<Button>(form, "BT_OPEN_WEB_DEPLOY_CONFIG").PerformClick();

            Assert.True(Appears(opened));
        }

        [Fact]
        public void ClientIisManagerAndPackageDownloadOpenForTheChosenClientAndProduct()
        {
            Seed();
            var form = OpenOnProduct();
            var shown = new List<string>();
            OnDialog = f =>
            {
                // Each dialog type shows its subject in a different control, so this reads the one
                // that type has; Cancel then closes it.
                shown.Add(f is IISStopAndStarClient ? Field<TextBox>(f, "TB_CLIENT_NAME").Text : Field<Control>(f, "GB_PACKAGE_DOWLOAD_INFO").Text);
                f.DialogResult = DialogResult.Cancel;
            };

            Field<Button>(form, "BT_OPEN_CLIENT_IIS_MANAGER").PerformClick();
            Field<Button>(form, "BT_DOWNLOAD_PACKAGE_PRODUCT").PerformClick();

            // The entries follow the click order, and the package dialog's caption ends with the
            // chosen product.
            Assert.Equal(new[] { "ACM", "Download Package Filters PRODUCT_A" }, shown);
        }

        [Fact]
        public void PackageDownloadOpensWithNoProductChosen()
        {
            var form = Open(new Form_Install_IIS_V3("tester"));
            var shown = new List<string>();
            OnDialog = f => { shown.Add(Field<Control>(f, "GB_PACKAGE_DOWLOAD_INFO").Text); f.DialogResult = DialogResult.Cancel; };

            Field<Button>(form, "BT_DOWNLOAD_PACKAGE_PRODUCT").PerformClick();

            // With no product chosen, the caption keeps its trailing space and nothing follows it.
            Assert.Equal(new[] { "Download Package Filters " }, shown);
        }

        [Fact]
        public void DoubleClickingALogMessageOrDictionaryValueShowsItsText()
        {
            Seed();
            var form = OpenOnProduct();
            var shown = new List<string>();
            OnDialog = f => { shown.Add(Field<TextBox>(f, "TB_TEXT").Text); f.DialogResult = DialogResult.Cancel; };
            var tabs = Field<TabControl>(form, "UTC_FILL");

            // The tab holding the grid is selected first, because the double-click in ClickCell is
            // aimed at the cell's displayed rectangle.
            tabs.SelectedIndex = 2;
            ClickCell(Field<UltraGrid>(form, "UG_DICTIONARY"), 0, "Value", true);
            tabs.SelectedIndex = 3;
            ClickCell(Field<UltraGrid>(form, "UG_INSTALL_LOGS"), 0, "LogMsg", true);

            Assert.Equal(new[] { "acm-prd.local", "BEGIN VERIFY POOL EXISTS ACM_PRODUCT_A_PRD" }, shown);
        }

        [Fact]
        public void ClosingAsksAndNoKeepsTheWindowOpen()
        {
            var form = Open(new Form_Install_IIS_V3("tester"));
            // The close confirmation is answered No through AnswerDialogs.
            Answer = DialogResult.No;

            form.Close();
            Pump();

            // Messages holds each message box's text, captured by AnswerDialogs.
            Assert.Equal(new[] { "Tem a certeza que pretende abandonar o aplicação?\n" }, Messages);
            Assert.True(form.Visible);
        }

        [Fact]
        public void ResizingRepositionsTheTopControls()
        {
            var form = Open(new Form_Install_IIS_V3("tester"));

            // The new width makes the window lay out its top panel again.
            form.Width = 1000;
            Pump();

            int top = Field<Panel>(form, "PN_INSTALL_TOP").Width;
            // The folder box and the mode buttons are placed at fixed offsets from the panel's new
            // width.
            Assert.Equal(top - 710, Field<TextBox>(form, "TB_INSTALL_FOLDER").Width);
            Assert.Equal(new[] { top - 300, top - 190, top - 100 }, new[] { "RB_PRODUTION", "RB_UPGRADE", "RB_DEV" }.Select(r => Field<RadioButton>(form, r).Left));
        }

        /// <summary>The main window's demo folders (ACM/PRD/PRODUCT_A is the older window's product).</summary>
        private void Seed()
        {
            // Only ACM's TO_INSTALL subtree under PRD is copied; QUA and DEV are copied whole.
            foreach (string part in new[] { "ACM/PRD/TO_INSTALL", "ACM/QUA", "ACM/DEV" }) Seed(part);
        }

        private void Iis(string content)
        {
            // AppTest points IIS_STANDIN_FILE at this path, so this file acts as the IIS state the
            // window reads.
            File.WriteAllText(Path.Combine(Root, "applicationHost.xml"), "<applicationHost>" + content + "</applicationHost>");
        }

        private static List<string> Cells(Form form, string grid, string key)
        {
            // Convert.ToString turns an empty cell into "", so the lists never hold null.
            return Field<UltraGrid>(form, grid).Rows.Select(r => Convert.ToString(r.Cells[key].Value)).ToList();
        }

        private static string ToolTip(Form form, string control)
        {
            // Every tooltip on the window comes from this one manager field.
            return Field<UltraToolTipManager>(form, "ultraToolTipManager").GetUltraToolTip(Field<Control>(form, control)).ToolTipText;
        }
    }
}
