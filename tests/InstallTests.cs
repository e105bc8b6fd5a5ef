/*
 * Tests run the main install window on a seeded ACM production tree for PRODUCT_A, tick the
 * product row, and click prepare or install. Prepare is checked through the files written under
 * 000_PreInstall. Install is checked through the copied product files, the applicationHost.xml
 * under Root, backup zips, hash files, the shown messages and the per-user daily log. Some tests
 * reach private methods by name through Call: the connection-strings task with hand-written deploy
 * XMLs, and pool creation or change after a POOL_DEFINITION setting is written. Every test starts
 * from the tree seeded in the constructor.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using Infragistics.Win.UltraWinGrid;
using Ionic.Zip;
using Xunit;

namespace SyraZo.Tools.ConfigDeployIIS.Tests
{
    /// <summary>Prepare (BT_PREPARE_PRODUCTS) and install (BT_INSTALL_ALL) of the ticked products in the main window.</summary>
    public class InstallTests : AppTest
    {
        /// <summary>
        /// The installed product lives under Prd/PRODUCT_A. Staging/000_ToInstall holds the
        /// package, and Staging/000_BaseConfigs holds the deploy XMLs.
        /// </summary>
        private string Prd => Path.Combine(Root, "ACM", "PRD");
        private string Staging => Path.Combine(Prd, "TO_INSTALL", "PRODUCT_A");
        private string Backups => Path.Combine(Staging, "000_BACKUPS");
        /// <summary>
        /// The log for user tester, named PRODUCT_A_ followed by the current date in yyyy_MM_dd
        /// form. Both the date and the path are computed again on each read.
        /// </summary>
        private static string InstallLog => Path.Combine(Services.ExeDir, "LOGS", "tester", "PRODUCT_A_" + DateTime.Now.ToString("yyyy_MM_dd"));

        public InstallTests()
        {
            Seed("ACM/PRD/TO_INSTALL");
        }

        [Fact]
        public void PrepareBuildsPreInstallWithPlaceholdersReplacedAndConnectionFiles()
        {
            var form = OpenProduct();

            Tick(Field<UltraGrid>(form, "UG_PRODUCTS"), 0, "SELECTED");
            Field<Button>(form, "BT_PREPARE_PRODUCTS").PerformClick();

            // Prepare writes its output to 000_PreInstall. The WEB.CONFIG placeholders must be
            // replaced there, so no '#' remains and the URL carries the server, port and product
            // path.
            string web = Path.Combine(Staging, "000_PreInstall", "WebApi");
            string config = File.ReadAllText(Path.Combine(web, "WEB.CONFIG"));
            Assert.Contains("key=\"ApiUrl\" value=\"http://acm-prd.local:8081/PRODUCT_A/WebApi\"", config);
            Assert.Contains("key=\"Company\" value=\"ACM\"", config);
            Assert.DoesNotContain("#", config);
            Assert.True(File.Exists(Path.Combine(web, "VERSION.TXT")));
            // The base configs are used for preparing but are not copied into the prepared output.
            Assert.False(Directory.Exists(Path.Combine(Staging, "000_PreInstall", "000_BaseConfigs")));
            // Two connection files are expected next to the config: one that states the
            // credentials in words, and one tab-separated line per company and application id.
            Assert.Contains("Server: ORA_ACM_PRD Company: ACM User: ACM_APP Password: acm_prd_pwd IdApp: WEBAPI", File.ReadAllText(Path.Combine(web, "GlinttDefConStr.config")));
            Assert.Contains("ACM\tWEBAPI\tORA_ACM_PRD\tACM_APP\tacm_prd_pwd", File.ReadAllLines(Path.Combine(web, "connections.txt")));
            Assert.Contains("Preparation completed for product PRODUCT_A!!", Messages);
        }

        /// <summary>
        /// The connection-strings task writes the folder's ConnectionStrings.config (GENERIC: every folder) from the
        /// credentials of the mode with the task's ids, or without an id when it lists none: plain entries for those
        /// without linq (company SessionState in its short form), entity entries for linq ones; values XML-escaped.
        /// </summary>
        [Theory]
        [InlineData("GENERIC", "SimpleConnection", "", "<add name=\"ACM\" providerName=\"System.Data.OracleClient\" connectionString=\"server=ORA;uid=U;pwd=a&amp;b\" />", "\"LQ\"")]
        [InlineData("GENERIC", "SimpleConnection", "CUS,LNQ", "<add name=\"CUS\" providerName=\"System.Data.OracleClient\"", "\"ENT\"")]
        [InlineData("WebApi", "SimpleConnection", "", "<add name=\"SessionState\" connectionString=\"User Id=U;Password=a&amp;b;Data Source=ORA\" />", "\"SessionState\" providerName")]
        [InlineData("WebApi", "SimpleConnection", "CUS", "<add name=\"SessionState\" connectionString=\"User Id=C;Password=p;Data Source=ORA\" />", "\"SessionState\" providerName")]
        [InlineData("WebApi", "LinkConnection", "SQL", "provider connection string='data source=&quot;SQ&quot;;password=p;persist security info=True;user id=S'", "string=&quot;")]
        public void ConnectionStringsTaskWritesTheModesCredentials(string folder, string type, string ids, string entry, string absent)
        {
            var form = OpenProduct();
            // Four Oracle credentials: one without an id for companies ACM and SessionState, one
            // linq credential without an id for LQ, CUS for CUS and SessionState, and the linq
            // credential LNQ for ENT. The password a&amp;b is the text a&b, which must come back
            // escaped as a&amp;b.
            string oracle = "<Credencial><Server>ORA</Server><User>U</User><Password>a&amp;b</Password><Company>ACM</Company><Company>SessionState</Company></Credencial>"
                + "<Credencial><Server>ORA</Server><User>U</User><Password>p</Password><Linq>TRUE</Linq><Company>LQ</Company></Credencial>"
                + "<Credencial><DatabaseCredentialId>CUS</DatabaseCredentialId><Server>ORA</Server><User>C</User><Password>p</Password><Company>CUS</Company><Company>SessionState</Company></Credencial>"
                + "<Credencial><DatabaseCredentialId>LNQ</DatabaseCredentialId><Server>ORA</Server><User>L</User><Password>p</Password><Linq>TRUE</Linq><Company>ENT</Company></Credencial>";
            string sql = "<Credencial><DatabaseCredentialId>SQL</DatabaseCredentialId><Server>SQ</Server><User>S</User><Password>p</Password><Linq>TRUE</Linq><Company>SQ</Company></Credencial>";
            File.WriteAllText(Path.Combine(Staging, "000_BaseConfigs", "DEPLOY_CLIENT.XML"), "<Installer><Clients><Client><Name>ACM</Name><Configuration><ProductionEnvironment><Database><Type>Oracle</Type>"
                + oracle + "</Database><Database><Type>SQLServer</Type>" + sql + "</Database></ProductionEnvironment></Configuration></Client></Clients></Installer>");
            // "CUS,LNQ" gives two CustomDatabaseCredentialId elements. An empty ids string gives
            // none, because empty entries are removed, and the task then uses the credentials
            // without an id.
            string credIds = string.Concat(ids.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(id => "<CustomDatabaseCredentialId><DatabaseCredentialId>" + id + "</DatabaseCredentialId></CustomDatabaseCredentialId>"));
            File.WriteAllText(Path.Combine(Staging, "000_BaseConfigs", "DEPLOY_DEFINITION.XML"), "<Installer><DeploymentDescriptor><Tasks><Task><Type>TaskGenerateConnectionStrings</Type><Folders><Folder><Name>"
                + folder + "</Name><Type>" + type + "</Type><CustomDatabaseCredentialsId>" + credIds + "</CustomDatabaseCredentialsId></Folder></Folders></Task></Tasks></DeploymentDescriptor></Installer>");
            string output = Path.Combine(Root, "output");
            // Only a WebApi folder exists, so a GENERIC task writes just
            // WebApi/ConnectionStrings.config, the same file a WebApi task writes.
            Directory.CreateDirectory(Path.Combine(output, "WebApi"));

            // LoadDeployInfoBase is called before the task so that the task runs on the XMLs
            // written above.
            Call(form, "LoadDeployInfoBase", "PRODUCT_A");
            Assert.True((bool)Call(form, "RunTaskConnectionStringsV2", "PRODUCT_A", output));

            string file = File.ReadAllText(Path.Combine(output, "WebApi", "ConnectionStrings.config"));
            // Parse throws if the written file is not well-formed XML, which checks the escaping.
            XDocument.Parse(file);
            Assert.Contains(entry, file);
            // The cases, traced: with SimpleConnection, the linq companies LQ and ENT are not
            // expected. For WebApi, SessionState takes the short form without providerName, from U
            // without ids and from C when CUS is chosen. LinkConnection with SQL gives the entity
            // string, with &quot; only around the data source.
            Assert.DoesNotContain(absent, file);
        }

        [Fact]
        public void PrepareAcceptsAGlobalVarNamedLikeADictionaryKey()
        {
            string definition = Path.Combine(Staging, "000_BaseConfigs", "DEPLOY_DEFINITION.XML");
            // Inserts a global variable with the key SERVER just before the closing GlobalVars
            // tag. Prepare must still complete and log no error line.
            File.WriteAllText(definition, File.ReadAllText(definition).Replace("</GlobalVars>", "<Entry><Key>SERVER</Key><LocalConfig></LocalConfig><Value>acm-prd.local</Value></Entry></GlobalVars>"));
            var form = OpenProduct();

            Tick(Field<UltraGrid>(form, "UG_PRODUCTS"), 0, "SELECTED");
            Field<Button>(form, "BT_PREPARE_PRODUCTS").PerformClick();

            Assert.Contains("Preparation completed for product PRODUCT_A!!", Messages);
            Assert.DoesNotContain("ERROR ( E )", File.ReadAllText(InstallLog));
        }

        [Fact]
        public void SilentPrepareReportsAProductThatFails()
        {
            // The package holds a folder where the base configs hold the file WEB.CONFIG, so merging them fails.
            File.Delete(Path.Combine(Staging, "000_ToInstall", "WebApi", "WEB.CONFIG"));
            // A folder named WEB.CONFIG replaces the package's file.
            Directory.CreateDirectory(Path.Combine(Staging, "000_ToInstall", "WebApi", "WEB.CONFIG"));
            var form = OpenProduct();
            // In silent mode, the failure must still be reported as a message naming the product.
            Field<CheckBox>(form, "CH_SILENT_MODE_MULTI_PRODUCT").Checked = true;

            Tick(Field<UltraGrid>(form, "UG_PRODUCTS"), 0, "SELECTED");
            Field<Button>(form, "BT_PREPARE_PRODUCTS").PerformClick();

            Assert.Contains(Messages, m => m.StartsWith("Preparation failed for product PRODUCT_A!!"));
        }

        [Fact]
        public void InstallCreatesPoolSiteApplicationsAndMimeTypesAndLogs()
        {
            var form = OpenProduct();

            Tick(Field<UltraGrid>(form, "UG_PRODUCTS"), 0, "SELECTED");
            Field<Button>(form, "BT_INSTALL_ALL").PerformClick();

            XElement iis = XDocument.Load(Path.Combine(Root, "applicationHost.xml")).Root;
            XElement pool = iis.Element("applicationPools").Elements("add").Single(p => (string)p.Attribute("name") == "ACM_PRODUCT_A_PRD");
            Assert.Equal("Started", (string)pool.Attribute("state"));
            Assert.Equal("v4.0", (string)pool.Attribute("managedRuntimeVersion"));
            XElement site = iis.Element("sites").Elements("site").Single();
            Assert.Equal("ACM_PRODUCT_A_PRD", (string)site.Attribute("name"));
            // The pool and site both take the name client_product_environment, and the id string
            // is checked as it stands.
            Assert.Equal("3998081001", (string)site.Attribute("id"));
            Assert.Equal("Started", (string)site.Attribute("state"));
            // The site is bound to port 8081 over http. The root application runs in the site
            // pool, and each application runs in a pool named after the site pool with the
            // application id added.
            Assert.Equal("*:8081:", (string)site.Element("bindings").Element("binding").Attribute("bindingInformation"));
            Assert.Equal("ACM_PRODUCT_A_PRD", (string)site.Element("applicationDefaults").Attribute("applicationPool"));
            Assert.Equal(".json", (string)site.Element("system.webServer").Element("staticContent").Element("mimeMap").Attribute("fileExtension"));
            XElement app = site.Elements("application").Single(a => (string)a.Attribute("path") == "/PRODUCT_A/WebApi");
            // Backslashes in the written path are turned into slashes before resolving, so the
            // comparison works on either separator.
            Assert.Equal(Path.Combine(Prd, "PRODUCT_A", "WebApi"), Path.GetFullPath(((string)app.Element("virtualDirectory").Attribute("physicalPath")).Replace('\\', '/')));
            Assert.Equal("ACM_PRODUCT_A_PRD.WEBAPI", (string)app.Attribute("applicationPool"));
            Assert.Equal("false", (string)app.Element("system.webServer").Element("directoryBrowse").Attribute("enabled"));
            Assert.Equal("font/woff2", (string)app.Element("system.webServer").Element("staticContent").Element("mimeMap").Attribute("mimeType"));

            // Install copies the prepared WEB.CONFIG, not the package's one, and the messages show
            // that it prepares before installing.
            Assert.Equal(File.ReadAllText(Path.Combine(Staging, "000_PreInstall", "WebApi", "WEB.CONFIG")), File.ReadAllText(Path.Combine(Prd, "PRODUCT_A", "WebApi", "WEB.CONFIG")));
            Assert.Equal(new[] { "Preparation completed for product PRODUCT_A!!", "Installation completed for product PRODUCT_A!!" }, Messages);
            // POSTINSTALL.TXT appears after the click returns, so this polls every 100 ms for up
            // to 50 tries, about 5 seconds.
            for (int i = 0; i < 50 && !File.Exists(Path.Combine(Prd, "PRODUCT_A", "POSTINSTALL.TXT")); i++) Thread.Sleep(100);
            Assert.True(File.Exists(Path.Combine(Prd, "PRODUCT_A", "POSTINSTALL.TXT")));

            string log = File.ReadAllText(InstallLog);
            Assert.Contains("INSTALL_IIS_VAL_HASH ( S ) - END Validate Hash Install", log);
            Assert.DoesNotContain("( E )", log);
            // Clicking the product cell fills UG_INSTALL_LOGS, whose hash row must carry the same
            // message and status S as the log file.
            ClickCell(Field<UltraGrid>(form, "UG_PRODUCTS"), 0, "Product");
            UltraGridRow hash = Field<UltraGrid>(form, "UG_INSTALL_LOGS").Rows.Single(r => r.Cells["LogType"].Value.ToString() == "INSTALL_IIS_VAL_HASH");
            Assert.Equal(new object[] { "END Validate Hash Install", "S" }, new[] { hash.Cells["LogMsg"].Value, hash.Cells["LogStatus"].Value });
        }

        [Fact]
        public void InstallGivesAnExtensionMappedToAnotherTypeTheProductsType()
        {
            var form = OpenProduct();
            string file = Path.Combine(Root, "applicationHost.xml");
            Func<string, string, string> mime = (ext, type) => $"<system.webServer><staticContent><mimeMap fileExtension='{ext}' mimeType='{type}'/></staticContent></system.webServer>";
            // The site already maps .woff2 in the application and .json at the site, each to
            // another type.
            File.WriteAllText(file, "<applicationHost><applicationPools/><sites><site name='ACM_PRODUCT_A_PRD' id='3998081001' state='Started'><bindings><binding protocol='http' bindingInformation='*:8081:'/></bindings>"
                + $"<application path='/'><virtualDirectory path='/' physicalPath='{Prd}'/></application><application path='/PRODUCT_A/WebApi'><virtualDirectory path='/' physicalPath='{Prd}/PRODUCT_A/WebApi'/>{mime(".woff2", "font/x-woff2")}</application>{mime(".json", "text/json")}</site></sites></applicationHost>");

            Tick(Field<UltraGrid>(form, "UG_PRODUCTS"), 0, "SELECTED");
            Field<Button>(form, "BT_INSTALL_ALL").PerformClick();

            // Exactly these two mimeMaps must remain, in file order, with their types replaced:
            // font/x-woff2 becomes font/woff2 and text/json becomes application/json. No duplicate
            // entries are added.
            Assert.Equal(new[] { ".woff2 font/woff2", ".json application/json" },
                XDocument.Load(file).Descendants("mimeMap").Select(m => (string)m.Attribute("fileExtension") + " " + (string)m.Attribute("mimeType")));
        }

        /// <summary>A new pool takes its settings from the POOL_DEFINITION entry chosen by special permission, product and app id, else DEFAULT; missing fields keep the built-in defaults.</summary>
        [Theory]
        [InlineData("", "", "true", "v2.0", "Classic", "SpecificUser", "1024", "00:20:00")]
        [InlineData("READWRITE", "WEBAPI", "false", "", "Integrated", "LocalSystem", "1024000000", "00:00:00")]
        [InlineData("framework", "WEBAPI", "false", "v4.0", "Integrated", "NetworkService", "1024000000", "00:00:00")]
        public void NewPoolTakesTheMatchingPoolDefinition(string permission, string app, string bit32, string runtime, string pipeline, string identity, string memory, string idle)
        {
            // The settings file next to the program is edited in place before the window opens.
            string settings = Path.Combine(Services.ExeDir, "IISInstallConfigs_Client.xml");
            XDocument xml = XDocument.Load(settings);
            // Three entries. DEFAULT sets every field, with the user ACM\svc after C# and JSON
            // unescaping, memory 1024 and idle 20. READWRITE_PRODUCT_A is the permission joined
            // with the product. FRAMEWORK is matched from the lowercase permission "framework".
            xml.Descendants("Config").Single(c => (string)c.Element("name") == "POOL_DEFINITION").Element("value").Value =
                "[{\"TYPE\":\"DEFAULT\",\"MAX_VIR_MEM\":\"1024\",\"IDLE_TIME_OUT\":\"20\",\"FRAMEWORK\":\"v2.0\",\"ARCHITECTURE\":\"X86\",\"PIPELINE\":\"CLASSIC\",\"IDENTITY\":{\"TYPE\":\"SPECIFICUSER\",\"DOMAIN_USER\":\"ACM\\\\svc\",\"PASSWORD\":\"pw\"}},"
                + "{\"TYPE\":\"READWRITE_PRODUCT_A\",\"FRAMEWORK\":\"No Managed Code\",\"IDENTITY\":{\"TYPE\":\"LOCALSYSTEM\"}},"
                + "{\"TYPE\":\"FRAMEWORK\",\"ARCHITECTURE\":\"X64\",\"IDENTITY\":{\"TYPE\":\"NETWORKSERVICE\"}}]";
            xml.Save(settings);
            var form = Open(new Form_Install_IIS_V3("tester"));

            Call(form, "LoadPoolDefinition");
            // The pool settings passed here are x86, Framework2, Classic and LocalService. The
            // expected values show the chosen definition wins, and fields it leaves out fall back
            // to the built-in defaults, not to these arguments. For example, the FRAMEWORK case
            // gives v4.0, Integrated, 1024000000 and 00:00:00, and the DEFAULT case turns idle 20
            // into 00:20:00.
            Assert.True((bool)Call(form, "CreateNewPool", "ACM_POOL", "x86", "Framework2", "Classic", "LocalService", "u", "p", app, "PRODUCT_A", permission));

            XElement pool = XDocument.Load(Path.Combine(Root, "applicationHost.xml")).Root.Element("applicationPools").Element("add");
            Assert.Equal(new[] { "ACM_POOL", bit32, runtime, pipeline, identity, memory, idle },
                new[] { (string)pool.Attribute("name"), (string)pool.Attribute("enable32BitAppOnWin64"), (string)pool.Attribute("managedRuntimeVersion"), (string)pool.Attribute("managedPipelineMode"),
                    (string)pool.Element("processModel").Attribute("identityType"), (string)pool.Element("recycling").Element("periodicRestart").Attribute("memory"), (string)pool.Element("processModel").Attribute("idleTimeout") });
            // Only a SpecificUser identity writes userName; the others leave the attribute out.
            Assert.Equal(identity == "SpecificUser" ? "ACM\\svc" : null, (string)pool.Element("processModel").Attribute("userName"));
        }

        /// <summary>An existing pool changed to a definition without managed code gets the empty runtime version IIS uses for it.</summary>
        [Fact]
        public void ChangedPoolTakesNoManagedCodeAsAnEmptyRuntime()
        {
            Setting("POOL_DEFINITION", "[{\"TYPE\":\"DEFAULT\",\"FRAMEWORK\":\"No Managed Code\"}]");
            // The pool starts at v4.0, so the empty runtime expected afterwards can only come from
            // ChangePool applying the DEFAULT definition.
            File.WriteAllText(Path.Combine(Root, "applicationHost.xml"), "<applicationHost><applicationPools><add name='ACM_POOL' managedRuntimeVersion='v4.0'/></applicationPools></applicationHost>");
            var form = Open(new Form_Install_IIS_V3("tester"));

            Call(form, "LoadPoolDefinition");
            Assert.True((bool)Call(form, "ChangePool", "ACM_POOL", "x64", "Framework4", "Integrated", "ApplicationPoolIdentity", "", "", "", "PRODUCT_A", ""));

            XElement pool = XDocument.Load(Path.Combine(Root, "applicationHost.xml")).Root.Element("applicationPools").Element("add");
            Assert.Equal("", (string)pool.Attribute("managedRuntimeVersion"));
        }

        /// <summary>Install zips the installed files the package replaces into 000_BACKUPS; start deletes backup zips older than CLEAN_ZIP_BACKUPS_IN_DAYS.</summary>
        [Fact]
        public void InstallZipsReplacedFilesAndStartDeletesOldBackupZips()
        {
            Directory.CreateDirectory(Path.Combine(Prd, "PRODUCT_A", "WebApi"));
            File.WriteAllText(Path.Combine(Prd, "PRODUCT_A", "WebApi", "WEB.CONFIG"), "installed before");
            File.WriteAllText(Path.Combine(Prd, "PRODUCT_A", "WebApi", "LOCAL.TXT"), "not in the package");
            Directory.CreateDirectory(Backups);
            // Backup zips dated 31 and 29 days back. Opening the main window is expected to keep
            // only recent.zip.
            foreach (var zip in new[] { Tuple.Create("old.zip", -31), Tuple.Create("recent.zip", -29) })
            {
                File.WriteAllText(Path.Combine(Backups, zip.Item1), "");
                File.SetLastWriteTime(Path.Combine(Backups, zip.Item1), DateTime.Now.AddDays(zip.Item2));
            }
            // Creates the LOGS folder next to the program before the window opens.
            Directory.CreateDirectory(Path.Combine(Services.ExeDir, "LOGS"));

            var form = OpenProduct();
            Assert.Equal(new[] { "recent.zip" }, Directory.GetFiles(Backups, "*.zip").Select(Path.GetFileName));

            Tick(Field<UltraGrid>(form, "UG_PRODUCTS"), 0, "SELECTED");
            Field<Button>(form, "BT_INSTALL_ALL").PerformClick();

            // Exactly one new backup is expected, named starting with the user, tester_.
            string backup = Directory.GetFiles(Backups, "tester_*.zip").Single();
            using (ZipFile zip = ZipFile.Read(backup))
            {
                string folder = Path.GetFileNameWithoutExtension(backup);
                // The zip holds its files under a folder named after the zip. Only WEB.CONFIG is
                // there, because LOCAL.TXT is not in the package and so is not replaced.
                Assert.Equal(new[] { folder + "/WebApi/WEB.CONFIG" }, zip.Entries.Where(e => !e.IsDirectory).Select(e => e.FileName));
                var copy = new MemoryStream();
                zip[folder + "/WebApi/WEB.CONFIG"].Extract(copy);
                Assert.Equal("installed before", Encoding.UTF8.GetString(copy.ToArray()));
            }
        }

        /// <summary>Install checks the product folder against its highest-versioned .hash file (the others are deleted); a file that differs gives the hash message.</summary>
        [Theory]
        [InlineData("1.0.2")]
        [InlineData("0.9.10")]
        public void InstallReportsFilesThatDifferFromTheHighestHashFile(string older)
        {
            // The package's VERSION.TXT matches only an older hash file left in the product folder.
            File.WriteAllText(Path.Combine(Staging, "000_ToInstall", "WebApi", "VERSION.TXT"), older);
            Directory.CreateDirectory(Path.Combine(Prd, "PRODUCT_A"));
            // A hash file holds lines of the form relative path, tab, uppercase SHA-256 hex,
            // newline. This one is named by the older version and matches the package's
            // VERSION.TXT.
            File.WriteAllText(Path.Combine(Prd, "PRODUCT_A", older + ".hash"), "WebApi\\VERSION.TXT\t" + Sha256(older) + "\n");
            var form = OpenProduct();

            Tick(Field<UltraGrid>(form, "UG_PRODUCTS"), 0, "SELECTED");
            Field<Button>(form, "BT_INSTALL_ALL").PerformClick();

            // Both older names, 1.0.2 and 0.9.10, lose to 1.0.3. The check therefore uses
            // 1.0.3.hash, the file differs from it, and the log lists that file under the
            // invalid-hash header.
            Assert.Contains(Messages, m => m.StartsWith("Hash validations doesn't match with the install folder for product PRODUCT_A!!"));
            Assert.Contains("******  INI INVALID HASH ********\nWebApi\\VERSION.TXT\n", File.ReadAllText(InstallLog));
            // The older hash file is deleted, leaving only the highest one.
            Assert.Equal(new[] { "1.0.3.hash" }, Directory.GetFiles(Path.Combine(Prd, "PRODUCT_A"), "*.hash").Select(Path.GetFileName));
        }

        /// <summary>Start, choose client ACM (Production), click PRODUCT_A: its client ACM is chosen with it.</summary>
        private Form_Install_IIS_V3 OpenProduct()
        {
            // Also checks that opening on the product selects client ACM in UC_CLIENTS.
            var form = OpenOnProduct();
            Assert.Equal("ACM", Field<ComboBox>(form, "UC_CLIENTS").Text);
            return form;
        }

        private static string Sha256(string text)
        {
            // Hashes the UTF-8 bytes and returns 64 uppercase hex digits without dashes, the form
            // the hash files use.
            using (SHA256 sha = SHA256.Create()) return BitConverter.ToString(sha.ComputeHash(Encoding.UTF8.GetBytes(text))).Replace("-", "");
        }
    }
}
