/*
 * Tests drive the IIS manager dialog and the package download dialog through their controls. The
 * IIS tests first write an applicationHost-shaped XML file to the path taken from the environment
 * and then open the dialog. They leave the client-name box so the site grid loads, act through
 * buttons or row cells, and read the file back to check site states and pool recycle counts. The
 * download tests open the dialog in one of two ways: from the main window on a seeded folder tree,
 * or directly against a local TCP listener that serves one fixed HTML listing. They check the
 * combo contents, what lands in the ToInstall folder and the messages shown. The listener is kept
 * in a field so that Dispose can stop it after each test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using Infragistics.Win.UltraWinGrid;
using Xunit;

namespace SyraZo.Tools.ConfigDeployIIS.Tests
{
    /// <summary>The IIS manager (IISStopAndStarClient) and the package download (DownloadPackage) dialogs.</summary>
    public class DialogTests : AppTest
    {
        /// <summary>
        /// Success is the only message expected after an accepted download. Refused is the only
        /// message expected when the chosen first version and patch come after the last ones.
        /// </summary>
        private const string Success = "Download efetuado com sucesso!";
        private const string Refused = "A versão inicial é superior a versão final!\nRever versões para download...";
        /// <summary>
        /// Set by ServeListing. One test stops it early so that the repository stops answering, and
        /// Dispose stops it after every test that started it.
        /// </summary>
        private TcpListener listing;

        /// <summary>
        /// Read from the environment on every access. OpenIisManager overwrites this file, the
        /// dialog's list and actions are expected to follow it, and IisValue reads it back.
        /// </summary>
        private string IisFile => Environment.GetEnvironmentVariable("IIS_STANDIN_FILE");
        /// <summary>
        /// The folder the download dialog unzips patches into for client ACM, environment PRD and
        /// product PRODUCT_A.
        /// </summary>
        private string ToInstall => Path.Combine(Root, "ACM", "PRD", "TO_INSTALL", "PRODUCT_A", "000_ToInstall");

        // ---------- IIS manager ----------

        /// <summary>Three sites in IIS, two of them ACM's (one stopped), and opens the dialog as the main windows do.</summary>
        private IISStopAndStarClient OpenIisManager()
        {
            // Builds one site element. The comma-separated ports become one http binding each, so
            // "8081,8443" gives bindings *:8081: and *:8443:, which the grid later shows as
            // "8081;8443;". The physical path is Root followed by the site name.
            Func<string, int, string, string, string, string> site = (name, id, state, pool, ports) =>
                $"<site name='{name}' id='{id}' state='{state}'><bindings>" + string.Concat(ports.Split(',').Select(p => $"<binding protocol='http' bindingInformation='*:{p}:'/>")) +
                $"</bindings><application path='/' applicationPool='{pool}'><virtualDirectory path='/' physicalPath='{Root}/{name}'/></application></site>";
            // Order matters, because tests address grid rows 0 and 1. ACM_WebApi is started on two
            // ports with ACM_Pool. OldAcm_Portal is stopped with OLD_Pool, and even though ACM
            // appears in it in another case it is still expected for client ACM. BRV_WebApi is the
            // one that must stay out of ACM's list.
            File.WriteAllText(IisFile, "<applicationHost><applicationPools><add name='ACM_Pool'/><add name='OLD_Pool'/><add name='BRV_Pool'/></applicationPools><sites>" +
                site("ACM_WebApi", 1, "Started", "ACM_Pool", "8081,8443") + site("OldAcm_Portal", 2, "Stopped", "OLD_Pool", "8082") +
                site("BRV_WebApi", 3, "Started", "BRV_Pool", "8083") + "</sites></applicationHost>");
            // The client name passed here fills TB_CLIENT_NAME, but the grid stays empty until the
            // name box is left.
            return Open(new IISStopAndStarClient("ACM"));
        }

        /// <summary>
        /// Moves focus into the name box and then out to the grid, pumping after each step so that
        /// every focus change is processed. The site list reloads only on leaving the box.
        /// </summary>
        private static void LeaveNameBox(IISStopAndStarClient form)
        {
            Field<TextBox>(form, "TB_CLIENT_NAME").Focus();
            Pump();
            Field<UltraGrid>(form, "UG_SITES_LIST").Focus();
            Pump();
        }

        /// <summary>
        /// Returns one column's value per row, in grid order. Convert.ToString turns the boolean
        /// SELECTED cells into "True" or "False".
        /// </summary>
        private static List<string> Cells(UltraGrid grid, string key)
        {
            return grid.Rows.Cast<UltraGridRow>().Select(r => Convert.ToString(r.Cells[key].Value)).ToList();
        }

        /// <summary>
        /// Reloads the file on every call, so it sees the dialog's latest writes. Single throws
        /// when the name is missing or duplicated. A missing attribute gives "", which is how an
        /// untouched pool reads for recycles.
        /// </summary>
        private string IisValue(string element, string name, string attribute)
        {
            XElement e = XDocument.Load(IisFile).Descendants(element).Single(x => (string)x.Attribute("name") == name);
            return (string)e.Attribute(attribute) ?? "";
        }

        [Fact]
        public void IisManagerOpensWithClientNameAndListsItsSitesOnLeavingTheName()
        {
            var form = OpenIisManager();
            var grid = Field<UltraGrid>(form, "UG_SITES_LIST");
            Assert.Equal("ACM", Field<TextBox>(form, "TB_CLIENT_NAME").Text);
            // Opening alone lists nothing; the grid is empty until LeaveNameBox.
            Assert.Empty(grid.Rows);

            LeaveNameBox(form);

            Assert.Equal(new[] { "ACM_WebApi", "OldAcm_Portal" }, Cells(grid, "SiteName"));
            Assert.Equal(new[] { "1", "2" }, Cells(grid, "SiteId"));
            // Every port is followed by a semicolon, including the last one.
            Assert.Equal(new[] { "8081;8443;", "8082;" }, Cells(grid, "SitePort"));
            Assert.Equal(new[] { Root + "/ACM_WebApi", Root + "/OldAcm_Portal" }, Cells(grid, "SitePath"));
            Assert.Equal(new[] { "Started", "Stopped" }, Cells(grid, "SiteState"));
            // The row button shows the opposite action: the started site at row 0 gets the stop
            // image, and the stopped site at row 1 gets the start image.
            Assert.Same(Field<System.Drawing.Bitmap>(form, "stop_iis_16x16"), grid.Rows.Cast<UltraGridRow>().ElementAt(0).Cells["STOP_START_SITE"].ButtonAppearance.Image);
            Assert.Same(Field<System.Drawing.Bitmap>(form, "start_iis_16x16"), grid.Rows.Cast<UltraGridRow>().ElementAt(1).Cells["STOP_START_SITE"].ButtonAppearance.Image);
            Assert.Same(Field<System.Drawing.Bitmap>(form, "recycle_iis_16x16"), grid.Rows.Cast<UltraGridRow>().ElementAt(1).Cells["RECICLE_POOLS_SITE"].ButtonAppearance.Image);
            Assert.NotNull(Field<Button>(form, "BT_STOP_IIS").Image);
        }

        [Fact]
        public void ANewNameListsOnlyItsSitesAndTheirHttpPorts()
        {
            var form = OpenIisManager();
            var grid = Field<UltraGrid>(form, "UG_SITES_LIST");
            // Adds a net.tcp binding to BRV_WebApi before any listing. The later assertion of
            // "8083;" alone shows that only http bindings become ports.
            XDocument iis = XDocument.Load(IisFile);
            iis.Descendants("site").Single(x => (string)x.Attribute("name") == "BRV_WebApi").Element("bindings")
                .Add(new XElement("binding", new XAttribute("protocol", "net.tcp"), new XAttribute("bindingInformation", "808:*")));
            iis.Save(IisFile);
            LeaveNameBox(form);

            Field<TextBox>(form, "TB_CLIENT_NAME").Text = "BRV";
            LeaveNameBox(form);
            Assert.Equal(new[] { "BRV_WebApi" }, Cells(grid, "SiteName"));
            Assert.Equal(new[] { "8083;" }, Cells(grid, "SitePort"));

            Field<TextBox>(form, "TB_CLIENT_NAME").Text = "XYZ";
            LeaveNameBox(form);
            // A name that matches no site empties the grid instead of keeping the previous rows.
            Assert.Empty(grid.Rows);
        }

        /// <summary>
        /// Stop and start write the site's state attribute. Recycle leaves the states alone and is
        /// expected to set the pool's recycles attribute to "1".
        /// </summary>
        [Theory]
        [InlineData("BT_STOP_IIS", 0, "site", "ACM_WebApi", "state", "Stopped")]
        [InlineData("BT_START_IIS", 1, "site", "OldAcm_Portal", "state", "Started")]
        [InlineData("BT_RECYCLE_IIS", 0, "add", "ACM_Pool", "recycles", "1")]
        public void ActionButtonActsOnTickedSitesAndReloadsTheList(string button, int row, string element, string name, string attribute, string value)
        {
            var form = OpenIisManager();
            var grid = Field<UltraGrid>(form, "UG_SITES_LIST");
            LeaveNameBox(form);
            Tick(grid, row, "SELECTED");

            Field<Button>(form, button).PerformClick();
            Pump();

            Assert.Equal(value, IisValue(element, name, attribute));
            // After the action, the grid's states are reloaded and must equal what the file now
            // holds.
            Assert.Equal(new[] { IisValue("site", "ACM_WebApi", "state"), IisValue("site", "OldAcm_Portal", "state") }, Cells(grid, "SiteState"));
            // The row that was not ticked keeps its state and its pool is not recycled, so each
            // action touches only the ticked rows.
            Assert.Equal(row == 0 ? "Stopped" : "Started", IisValue("site", row == 0 ? "OldAcm_Portal" : "ACM_WebApi", "state"));
            Assert.Equal("", IisValue("add", row == 0 ? "OLD_Pool" : "ACM_Pool", "recycles"));
            // Every tick is cleared once the action completes, and the action shows no message.
            Assert.Equal(new[] { "False", "False" }, Cells(grid, "SELECTED"));
            Assert.Empty(Messages);
        }

        [Theory]
        [InlineData("BT_STOP_IIS", "No site has selected to stop!!")]
        [InlineData("BT_START_IIS", "No site has selected to start!!")]
        [InlineData("BT_RECYCLE_IIS", "No site has selected to recycle!!")]
        public void ActionButtonWarnsWhenNoSiteIsTicked(string button, string warning)
        {
            var form = OpenIisManager();
            LeaveNameBox(form);

            Field<Button>(form, button).PerformClick();
            Pump();

            // Exactly one warning per click, and neither site's state changes.
            Assert.Equal(new[] { warning }, Messages);
            Assert.Equal("Started", IisValue("site", "ACM_WebApi", "state"));
            Assert.Equal("Stopped", IisValue("site", "OldAcm_Portal", "state"));
        }

        /// <summary>
        /// Row buttons act on their own row without any tick. The third case recycles OLD_Pool, the
        /// pool of the stopped site at row 1.
        /// </summary>
        [Theory]
        [InlineData("STOP_START_SITE", 0, "site", "ACM_WebApi", "state", "Stopped")]
        [InlineData("STOP_START_SITE", 1, "site", "OldAcm_Portal", "state", "Started")]
        [InlineData("RECICLE_POOLS_SITE", 1, "add", "OLD_Pool", "recycles", "1")]
        public void RowButtonStartsStoppedSiteStopsStartedSiteOrRecyclesItsPool(string key, int row, string element, string name, string attribute, string value)
        {
            var form = OpenIisManager();
            var grid = Field<UltraGrid>(form, "UG_SITES_LIST");
            LeaveNameBox(form);

            ClickCell(grid, row, key);

            Assert.Equal(value, IisValue(element, name, attribute));
            Assert.Equal(new[] { IisValue("site", "ACM_WebApi", "state"), IisValue("site", "OldAcm_Portal", "state") }, Cells(grid, "SiteState"));
            Assert.Equal(row == 0 ? "Stopped" : "Started", IisValue("site", row == 0 ? "OldAcm_Portal" : "ACM_WebApi", "state"));
            Assert.Equal("", IisValue("add", row == 0 ? "OLD_Pool" : "ACM_Pool", "recycles"));
        }

        [Fact]
        public void SelectAllTicksAndClearsEveryRow()
        {
            var form = OpenIisManager();
            var grid = Field<UltraGrid>(form, "UG_SITES_LIST");
            var all = Field<CheckBox>(form, "CH_CHECK_ALL");
            LeaveNameBox(form);

            // Each change of the check box ticks or clears every row and swaps the box's label.
            all.Checked = true;
            Pump();
            Assert.Equal(new[] { "True", "True" }, Cells(grid, "SELECTED"));
            Assert.Equal("Unselect all sites", all.Text);

            all.Checked = false;
            Pump();
            Assert.Equal(new[] { "False", "False" }, Cells(grid, "SELECTED"));
            Assert.Equal("Select all sites", all.Text);
        }

        // ---------- Package download ----------

        /// <summary>
        /// Opens the main window on ACM's PRODUCT_A, clicks Download Package and, inside the dialog shown modally,
        /// chooses the repository (CH_WEB or CH_PRE_REL) and runs <paramref name="body"/>.
        /// </summary>
        private void InDownload(string source, Action<DownloadPackage> body)
        {
            // The seeded tree must exist before the main window opens on PRODUCT_A.
            Seed("ACM/PRD/TO_INSTALL");
            var main = OpenOnProduct();
            // The dialog is modal, so the repository choice and the body run inside the InDialog
            // callback while the dialog is still open.
            InDialog(Field<Button>(main, "BT_DOWNLOAD_PACKAGE_PRODUCT"), f =>
            {
                // Checking the repository radio button is what fills the version and patch combos,
                // and the Pump lets that happen before the body runs.
                Field<RadioButton>(f, source).Checked = true;
                Pump();
                body((DownloadPackage)f);
            });
        }

        /// <summary>Opens the dialog for PRODUCT_A on the SVN repository of the settings next to the program.</summary>
        private DownloadPackage OpenDownload()
        {
            // Opened without the main window. The repository address comes from the WEB_REP_SVN
            // setting, which OpenOnListing points at the local listener.
            var form = Open(new DownloadPackage("ACM", "PRODUCT_A", "tester"));
            Field<RadioButton>(form, "CH_WEB").Checked = true;
            Pump();
            return form;
        }

        /// <summary>
        /// Joins the displayed texts with commas, so an empty combo gives "" and the test data can
        /// expect "" for no items.
        /// </summary>
        private static string Items(DownloadPackage form, string combo)
        {
            ComboBox box = Field<ComboBox>(form, combo);
            return string.Join(",", box.Items.Cast<object>().Select(box.GetItemText));
        }

        /// <summary>
        /// If the text is absent, IndexOf returns -1, and a SelectedIndex of -1 clears the
        /// selection. The Pump lets the selection-change handlers refill any dependent combos.
        /// </summary>
        private static void Choose(DownloadPackage form, string combo, string text)
        {
            ComboBox box = Field<ComboBox>(form, combo);
            box.SelectedIndex = box.Items.Cast<object>().Select(box.GetItemText).ToList().IndexOf(text);
            Pump();
        }

        /// <summary>Adds version 1.1 (SVN patch 001 in the repository) to the known versions next to the program.</summary>
        private static void KnowVersion11()
        {
            string file = Path.Combine(Services.ExeDir, "IISInstallConfigs.xml");
            // Works only if the file holds a closing versions tag; otherwise Replace changes
            // nothing and 1.1 stays unknown.
            File.WriteAllText(file, File.ReadAllText(file).Replace("</versions>", "<version><name>1.1</name></version></versions>"));
        }

        [Theory]
        [InlineData("CH_WEB", "001,002")]
        [InlineData("CH_PRE_REL", "003")]
        public void ChoosingARepositoryListsVersionsWithPatchesAndTheFirstVersionsPatches(string source, string patches)
        {
            // The WEB repository has patches 001 and 002 under version 1.0, and the pre-release
            // one only 003. The first version's patches fill CB_INI_PATCH as soon as the
            // repository is chosen.
            InDownload(source, form =>
            {
                Assert.Equal("Download Package Filters PRODUCT_A", Field<GroupBox>(form, "GB_PACKAGE_DOWLOAD_INFO").Text);
                Assert.Equal("1.0", Items(form, "CB_INI_VERSION"));
                Assert.Equal("1.0", Items(form, "CB_END_VERSION"));
                Assert.Equal(patches, Items(form, "CB_INI_PATCH"));
            });
        }

        [Fact]
        public void ChoosingTheLastVersionListsItsOwnPatches()
        {
            KnowVersion11();
            InDownload("CH_WEB", form =>
            {
                // Choosing 1.1 as the last version refills only the last-patch combo, to 1.1's
                // single patch 001. The first-patch combo keeps 1.0's patches.
                Choose(form, "CB_END_VERSION", "1.1");

                Assert.Equal("1.0,1.1", Items(form, "CB_END_VERSION"));
                Assert.Equal("001", Items(form, "CB_END_PATCH"));
                Assert.Equal("001,002", Items(form, "CB_INI_PATCH"));
            });
        }

        [Theory]
        [InlineData("CH_WEB", "002", "1.0 002")]
        [InlineData("CH_PRE_REL", "003", "1.0 1.0.3")]
        public void DownloadUnzipsThePatchesIntoAClearedToInstallFolder(string source, string lastPatch, string version)
        {
            // An old folder and an old file are placed in ToInstall; with the clean box ticked,
            // both must be gone afterwards.
            Directory.CreateDirectory(Path.Combine(ToInstall, "Old"));
            File.WriteAllText(Path.Combine(ToInstall, "old.txt"), "old");
            InDownload(source, form =>
            {
                Choose(form, "CB_END_PATCH", lastPatch);
                Field<CheckBox>(form, "CH_CLEAN_TO_INSTALL_FOLDER").Checked = true;

                Field<Button>(form, "BT_DOWNLOAD").PerformClick();
            });

            // The clean-up confirmation comes first and the success message second. The assertion
            // on the directories shows that only the unzipped WebApi folder remains.
            Assert.Equal(new[] { "Tem a certeza que pretende limpar a pasta ToInstall ??", Success }, Messages);
            // VERSION.TXT tells which patch was unzipped last: "1.0 002" from the WEB repository
            // and "1.0 1.0.3" from the pre-release one.
            Assert.Equal(version, File.ReadAllText(Path.Combine(ToInstall, "WebApi", "VERSION.TXT")).Trim());
            Assert.Equal(new[] { "WebApi" }, Directory.GetDirectories(ToInstall).Select(Path.GetFileName));
            Assert.Empty(Directory.GetFiles(ToInstall));
        }

        /// <summary>
        /// The order is version first and patch second. For example, 1.0/002 to 1.1/001 is accepted
        /// even though 002 is greater than 001, because 1.1 comes after 1.0. Equal ends are
        /// accepted too.
        /// </summary>
        [Theory]
        [InlineData("1.0", "002", "1.0", "001", false)]
        [InlineData("1.1", "001", "1.0", "002", false)]
        [InlineData("1.0", "001", "1.0", "001", true)]
        [InlineData("1.0", "002", "1.1", "001", true)]
        public void DownloadRefusesAFirstVersionAfterTheLast(string firstVersion, string firstPatch, string lastVersion, string lastPatch, bool accepted)
        {
            KnowVersion11();
            InDownload("CH_WEB", form =>
            {
                Choose(form, "CB_INI_VERSION", firstVersion);
                Choose(form, "CB_END_VERSION", lastVersion);
                Choose(form, "CB_INI_PATCH", firstPatch);
                Choose(form, "CB_END_PATCH", lastPatch);

                Field<Button>(form, "BT_DOWNLOAD").PerformClick();
            });

            Assert.Equal(new[] { accepted ? Success : Refused }, Messages);
            // On refusal, the VERSION.TXT already in the seeded folder, "1.0.3", must stay
            // unchanged, which shows that nothing was downloaded.
            Assert.Equal(accepted ? lastVersion + " " + lastPatch : "1.0.3", File.ReadAllText(Path.Combine(ToInstall, "WebApi", "VERSION.TXT")).Trim());
        }

        /// <summary>Serves the same directory listing for every request; returns the repository address.</summary>
        private string ServeListing(string html)
        {
            // Port 0 lets the system choose a free port, which is read back from LocalEndpoint
            // below.
            listing = new TcpListener(IPAddress.Loopback, 0);
            listing.Start();
            // The thread keeps its own reference, so the field can be replaced or stopped without
            // the loop reading it again.
            TcpListener server = listing;
            new Thread(() =>
            {
                try
                {
                    // Serves one client at a time until Stop makes AcceptTcpClient throw. The
                    // catch then ends the thread quietly.
                    while (true)
                        using (TcpClient client = server.AcceptTcpClient())
                        {
                            NetworkStream stream = client.GetStream();
                            var reader = new StreamReader(stream);
                            // Reads the request's header lines up to the blank line, which ends an
                            // HTTP request head, before answering. The path is ignored, so every
                            // URL gets the same listing.
                            while (!string.IsNullOrEmpty(reader.ReadLine())) { }
                            byte[] body = Encoding.UTF8.GetBytes(html);
                            // An HTTP/1.0 reply with Content-Length and Connection: close, so the
                            // client reads exactly the body and then sees the connection end.
                            byte[] head = Encoding.ASCII.GetBytes($"HTTP/1.0 200 OK\r\nContent-Type: text/html\r\nContent-Length: {body.Length}\r\nConnection: close\r\n\r\n");
                            stream.Write(head, 0, head.Length);
                            stream.Write(body, 0, body.Length);
                        }
                }
                catch (Exception) { }
            }) { IsBackground = true }.Start();
            // The address ends in /repo/svn/, the prefix the absolute folder links of the listing
            // start with.
            return $"http://127.0.0.1:{((IPEndPoint)listing.LocalEndpoint).Port}/repo/svn/";
        }

        /// <summary>Opens the dialog on an SVN repository whose every listing shows the folder links (space-separated).</summary>
        private DownloadPackage OpenOnListing(string links)
        {
            // Each link is written as a dir entry after a parent-directory link. Because the
            // listener answers every path alike, the repository root and every version folder all
            // list these same links.
            Setting("WEB_REP_SVN", ServeListing("<pre><A HREF=\"/repo/svn/\">[To Parent Directory]</A><br><br>" +
                string.Concat(links.Split(' ').Select(link => $" &lt;dir&gt; <A HREF=\"{link}\">x</A><br>")) + "</pre>"));
            return OpenDownload();
        }

        /// <summary>
        /// The cases, traced: an absolute 1.0/002 link gives version 1.0 and patch 002. A 1.0.3
        /// folder is expected as patch 003. A 009 folder and a relative link list nothing. A 1.4
        /// link next to a 1.0/002 link leaves only 1.0.
        /// </summary>
        [Theory]
        [InlineData("/repo/svn/PRODUCT_A/1.0/002/", "1.0", "002")]
        [InlineData("/repo/svn/PRODUCT_A/1.0/1.0.3/", "1.0", "003")]
        [InlineData("/repo/svn/PRODUCT_A/1.0/009/", "", "")]
        [InlineData("1.0/002/", "", "")]
        [InlineData("/repo/svn/PRODUCT_A/1.4/ /repo/svn/PRODUCT_A/1.0/002/", "1.0", "002")]
        public void VersionsAndPatchesAreReadFromAbsoluteFolderLinksOfTheListing(string links, string versions, string patches)
        {
            var form = OpenOnListing(links);

            Assert.Equal(versions, Items(form, "CB_INI_VERSION"));
            Assert.Equal(patches, Items(form, "CB_INI_PATCH"));
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void DownloadReportsAPatchThatCannotBeFetchedOrUnzipped(bool repositoryGone)
        {
            var form = OpenOnListing("/repo/svn/PRODUCT_A/1.0/002/");
            // When the repository is gone, the fetch fails to connect. When it stays up, the fetch
            // gets the HTML listing instead of a zip, so unzipping fails. Both cases must give a
            // single message starting with the download error.
            if (repositoryGone) listing.Stop();

            Field<Button>(form, "BT_DOWNLOAD").PerformClick();

            Assert.StartsWith("Erro no download dos binarios!", Assert.Single(Messages));
        }

        /// <summary>
        /// An entry under WebApi is extracted inside the folder. A "../" entry makes Decompress
        /// throw and leaves nothing written one level up, in Root.
        /// </summary>
        [Theory]
        [InlineData("WebApi/a.txt", true)]
        [InlineData("../a.txt", false)]
        public void UnzippingWritesOnlyInsideTheFolder(string entry, bool extracted)
        {
            string zip = Path.Combine(Root, "patch.zip"), folder = Path.Combine(Root, "unzip");
            Directory.CreateDirectory(folder);
            // Builds a one-entry zip whose entry name is taken verbatim from the test data.
            using (ZipArchive archive = ZipFile.Open(zip, ZipArchiveMode.Create))
            using (var writer = new StreamWriter(archive.CreateEntry(entry).Open()))
                writer.Write("patch");

            Exception error = Record.Exception(() => DownloadPackage.Decompress(new FileInfo(zip), folder));

            Assert.Equal(extracted, error == null);
            Assert.Equal(extracted, File.Exists(Path.Combine(folder, "WebApi", "a.txt")));
            Assert.False(File.Exists(Path.Combine(Root, "a.txt")));
        }

        /// <summary>
        /// Stopping the listener makes the serving thread's pending accept throw, so the thread
        /// ends before the base class's own clean-up.
        /// </summary>
        public override void Dispose()
        {
            if (listing != null) listing.Stop();
            base.Dispose();
        }
    }
}
