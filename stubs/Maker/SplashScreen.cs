// Stand-in for the maker's splash-screen library (SyraZo.SplashScreen): a small "please wait" window
// shown on its own UI thread (STA, Application.Run) while the caller's thread works.
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace SyraZo.SplashScreen
{
    public static class SplashScreen
    {
        private static readonly object gate = new object();
        private static Form form;
        private static Thread thread;

        public static void ShowSplashScreen()
        {
            ShowSplashScreen(null);
        }

        // Does nothing while a splash screen is already shown.
        public static void ShowSplashScreen(string userLogin)
        {
            lock (gate)
            {
                if (form != null) return;
                Form shown = null;
                ManualResetEvent ready = new ManualResetEvent(false);
                thread = new Thread(() =>
                {
                    try
                    {
                        shown = new Form { FormBorderStyle = FormBorderStyle.FixedToolWindow, StartPosition = FormStartPosition.CenterScreen, ShowInTaskbar = false, TopMost = true, ControlBox = false, Text = "", ClientSize = new Size(260, 70) };
                        shown.Controls.Add(new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter, Text = "Please wait..." + (String.IsNullOrEmpty(userLogin) ? "" : "\n" + userLogin) });
                        shown.Shown += (s, e) => ready.Set();
                        Application.Run(shown);
                    }
                    catch (Exception)
                    {
                        // No display: the program goes on without a splash screen.
                    }
                    finally
                    {
                        ready.Set();
                    }
                });
                thread.IsBackground = true;
                thread.SetApartmentState(ApartmentState.STA);
                thread.Start();
                ready.WaitOne();
                form = shown;
            }
        }

        // Does nothing when no splash screen is shown.
        public static void CloseForm()
        {
            lock (gate)
            {
                if (form == null) return;
                try
                {
                    form.BeginInvoke(new MethodInvoker(form.Close));
                    thread.Join();
                }
                catch (Exception)
                {
                    // The window is already gone.
                }
                form = null;
                thread = null;
            }
        }
    }
}
