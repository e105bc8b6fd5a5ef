// Stand-in for the maker's splash-screen library (SyraZo.SplashScreen): a small "please wait" window
// that the calling thread shows while it works and closes afterwards.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace SyraZo.SplashScreen
{
    public static class SplashScreen
    {
        private static Form form;

        public static void ShowSplashScreen()
        {
            ShowSplashScreen(null);
        }

        // Does nothing while a splash screen is already shown.
        public static void ShowSplashScreen(string userLogin)
        {
            if (form != null) return;
            form = new Form { FormBorderStyle = FormBorderStyle.FixedToolWindow, StartPosition = FormStartPosition.CenterScreen, ShowInTaskbar = false, TopMost = true, ControlBox = false, Text = "", ClientSize = new Size(260, 70) };
            Label text = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter, Text = "Please wait..." + (String.IsNullOrEmpty(userLogin) ? "" : "\n" + userLogin) };
            form.Controls.Add(text);
            form.Show();
            // Painted and sent to the screen now: the caller works without pumping messages until CloseForm.
            text.Refresh();
            using (Graphics g = form.CreateGraphics()) g.Flush(FlushIntention.Sync);
        }

        // Does nothing when no splash screen is shown. Disposed, not closed: Mono ignores Close while a modal dialog is active.
        public static void CloseForm()
        {
            if (form == null) return;
            form.Dispose();
            form = null;
        }
    }
}
