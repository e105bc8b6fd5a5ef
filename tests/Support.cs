using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using Infragistics.Win.UltraWinGrid;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SyraZo.Tools.ConfigDeployIIS.Tests
{
    [CollectionDefinition("app")]
    public class AppCollection : ICollectionFixture<Services> { }

    /// <summary>
    /// Starts the web-service stand-in (stubs/server/services.py) on 127.0.0.1:8090, the address of
    /// the program's settings, with its install folders under <see cref="Root"/>.
    /// </summary>
    public class Services : IDisposable
    {
        public static readonly string Repo = FindRepo();
        public static readonly string Root = Path.Combine(Path.GetTempPath(), "cdi-tests-" + Process.GetCurrentProcess().Id);
        public static readonly string ExeDir = Path.GetDirectoryName(typeof(Form_Install_IIS_V3).Assembly.Location);
        private readonly Process server;

        public Services()
        {
            server = Process.Start(new ProcessStartInfo("python3", $"stubs/server/services.py --port 8090 --root {Root}")
            { WorkingDirectory = Repo, UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true });
            var listening = new ManualResetEventSlim();
            server.OutputDataReceived += (s, e) => { if (e.Data != null && e.Data.StartsWith("listening")) listening.Set(); };
            server.ErrorDataReceived += (s, e) => { };
            server.BeginOutputReadLine();
            server.BeginErrorReadLine();
            for (int i = 0; i < 100 && !listening.Wait(100); i++)
                if (server.HasExited) throw new InvalidOperationException("stubs/server/services.py exited: is 127.0.0.1:8090 taken by another server?");
            if (!listening.IsSet) throw new InvalidOperationException("web-service stand-in did not start");
        }

        public void Dispose()
        {
            try { server.Kill(); } catch (InvalidOperationException) { }
        }

        private static string FindRepo()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "stubs", "server", "services.py"))) dir = Path.GetDirectoryName(dir);
            return dir;
        }
    }

    /// <summary>A fresh machine for each test: install root, IIS state, settings, downloaded global configuration and logs next to the program.</summary>
    [Collection("app")]
    public abstract class AppTest : IDisposable
    {
        protected readonly string Root = Services.Root;
        protected readonly List<string> Messages = new List<string>();
        protected DialogResult Answer = DialogResult.Yes;
        private readonly System.Windows.Forms.Timer watcher = new System.Windows.Forms.Timer { Interval = 50 };
        private readonly List<Form> opened = new List<Form>();

        protected AppTest()
        {
            if (Directory.Exists(Root)) Directory.Delete(Root, true);
            Directory.CreateDirectory(Root);
            File.Delete(Path.Combine(Services.ExeDir, "IISINSTALLGLOBALCONFIGS.ENC"));
            string logs = Path.Combine(Services.ExeDir, "LOGS");
            if (Directory.Exists(logs)) Directory.Delete(logs, true);
            Environment.SetEnvironmentVariable("IIS_STANDIN_FILE", Path.Combine(Root, "applicationHost.xml"));
            string settings = File.ReadAllText(Path.Combine(Services.Repo, "src", "IISInstallConfigs_Client.xml"));
            File.WriteAllText(Path.Combine(Services.ExeDir, "IISInstallConfigs_Client.xml"), settings.Replace("/tmp/cdi", Root));
            File.Copy(Path.Combine(Services.Repo, "src", "IISInstallConfigs.xml"), Path.Combine(Services.ExeDir, "IISInstallConfigs.xml"), true);
            Directory.SetCurrentDirectory(Services.ExeDir);
            watcher.Tick += (s, e) => AnswerDialogs();
            watcher.Start();
        }

        /// <summary>Answers every message box with <see cref="Answer"/>, keeping its text; closes other dialogs.</summary>
        private void AnswerDialogs()
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
            {
                if (!f.Modal || opened.Contains(f)) continue;
                if (f.GetType().Name.Contains("MessageBox"))
                {
                    FieldInfo text = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    Messages.Add(text != null ? (string)text.GetValue(f) : f.Text);
                    f.DialogResult = Answer;
                }
                else if (OnDialog != null) OnDialog(f);
                else f.DialogResult = DialogResult.Cancel;
            }
        }

        /// <summary>What to do with a modal window other than a message box (default: close it).</summary>
        protected Action<Form> OnDialog;

        /// <summary>
        /// Clicks a button that shows a dialog modally, as a user would, and runs <paramref name="body"/> inside
        /// the dialog's own message loop, then closes the dialog; what fails in there fails the test.
        /// </summary>
        protected void InDialog(Button button, Action<Form> body)
        {
            Exception error = null;
            OnDialog = f =>
            {
                opened.Add(f);
                f.BeginInvoke(new MethodInvoker(() =>
                {
                    try { body(f); } catch (Exception e) { error = e; }
                    f.DialogResult = DialogResult.Cancel;
                }));
            };
            button.PerformClick();
            OnDialog = null;
            if (error != null) System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(error).Throw();
        }

        /// <summary>
        /// Copies the demo install folders of stubs/seed below <paramref name="part"/> into the test root,
        /// as start.sh does, their paths pointed at this root.
        /// </summary>
        protected void Seed(string part)
        {
            string seed = Path.Combine(Services.Repo, "stubs", "seed", part);
            foreach (string file in Directory.GetFiles(seed, "*", SearchOption.AllDirectories))
            {
                string to = Path.Combine(Root, part) + file.Substring(seed.Length);
                Directory.CreateDirectory(Path.GetDirectoryName(to));
                File.Copy(file, to, true);
                string text = File.ReadAllText(to);
                if (text.Contains("/tmp/cdi")) File.WriteAllText(to, text.Replace("/tmp/cdi", Root));
            }
        }

        /// <summary>Reads a setting next to the program, or writes it when a value is given.</summary>
        protected static string Setting(string name, string value = null)
        {
            string file = Path.Combine(Services.ExeDir, "IISInstallConfigs_Client.xml");
            XDocument settings = XDocument.Load(file);
            XElement config = settings.Descendants("Config").First(c => (string)c.Element("name") == name).Element("value");
            if (value == null) return config.Value;
            config.Value = value;
            settings.Save(file);
            return value;
        }

        /// <summary>
        /// Points SYRAZO_TOOLS_WEB_URL at an executable that stands for the page (this machine has no
        /// browser) and returns the file it creates when it is opened.
        /// </summary>
        protected string WebPage()
        {
            string page = Path.Combine(Root, "page.sh"), opened = Path.Combine(Root, "opened");
            File.WriteAllText(page, "#!/bin/sh\ntouch " + opened + "\n");
            Process.Start("chmod", "+x " + page).WaitForExit();
            Setting("SYRAZO_TOOLS_WEB_URL", page);
            return opened;
        }

        protected static bool Appears(string file)
        {
            for (int i = 0; i < 50 && !File.Exists(file); i++) Thread.Sleep(100);
            return File.Exists(file);
        }

        /// <summary>Opens the main window, chooses client ACM and clicks product PRODUCT_A.</summary>
        protected Form_Install_IIS_V3 OpenOnProduct()
        {
            var form = Open(new Form_Install_IIS_V3("tester"));
            Field<ComboBox>(form, "CB_CLIENT_CHOOSE").SelectedIndex = 0;
            ClickCell(Field<UltraGrid>(form, "UG_PRODUCTS"), 0, "Product");
            return form;
        }

        protected T Open<T>(T form) where T : Form
        {
            opened.Add(form);
            form.Show();
            Pump();
            return form;
        }

        protected static void Pump()
        {
            for (int i = 0; i < 5; i++) { Application.DoEvents(); Thread.Sleep(10); }
        }

        /// <summary>Calls a private method of the window, for steps no button reaches.</summary>
        protected static object Call(object owner, string method, params object[] args)
        {
            return owner.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(owner, args);
        }

        protected static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static).GetValue(owner);
        }

        /// <summary>Clicks (or double-clicks) the cell of a grid row as a user would.</summary>
        protected static void ClickCell(UltraGrid grid, int row, string key, bool twice = false)
        {
            Pump();
            DataGridView view = grid.Controls.OfType<DataGridView>().Single();
            int column = Column(grid, key);
            System.Drawing.Rectangle r = view.GetCellDisplayRectangle(column, row, false);
            object args = twice ? (object)new MouseEventArgs(MouseButtons.Left, 2, r.X + r.Width / 2, r.Y + r.Height / 2, 0)
                : new DataGridViewCellEventArgs(column, row);
            typeof(DataGridView).GetMethod(twice ? "OnMouseDoubleClick" : "OnCellClick", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(view, new[] { args });
            Pump();
        }

        /// <summary>Ticks or clears a checkbox cell as a user would.</summary>
        protected static void Tick(UltraGrid grid, int row, string key, bool value = true)
        {
            Pump();
            DataGridView view = grid.Controls.OfType<DataGridView>().Single();
            view[Column(grid, key), row].Value = value;
            Pump();
        }

        private static int Column(UltraGrid grid, string key)
        {
            var shown = (System.Collections.IList)typeof(UltraGrid).GetField("shownColumns", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(grid);
            for (int i = 0; i < shown.Count; i++)
            {
                var column = (UltraGridColumn)shown[i].GetType().GetProperty("Item1").GetValue(shown[i]);
                if (column.Key == key) return i;
            }
            throw new ArgumentException("no column " + key);
        }

        public virtual void Dispose()
        {
            watcher.Stop();
            foreach (Form f in opened) { if (!f.IsDisposed) f.Dispose(); }
            Pump();
        }
    }
}
