// Stand-in for the Infragistics tooltip manager (UltraToolTipManager): keeps one tooltip info per
// control and shows its text on hover through a WinForms ToolTip.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinToolTip
{
    public class UltraToolTipManager : Component
    {
        private readonly ToolTip toolTip = new ToolTip { ShowAlways = true };
        private readonly Dictionary<Control, UltraToolTipInfo> infos = new Dictionary<Control, UltraToolTipInfo>();

        public UltraToolTipManager(IContainer container)
        {
            container.Add(this);
        }

        public Control ContainingControl { get; set; }

        // Created on demand for a control that has none yet.
        public UltraToolTipInfo GetUltraToolTip(Control control)
        {
            UltraToolTipInfo info;
            if (!infos.TryGetValue(control, out info))
                SetUltraToolTip(control, info = new UltraToolTipInfo(null, ToolTipImage.Default, null, DefaultableBoolean.Default));
            return info;
        }

        public void SetUltraToolTip(Control control, UltraToolTipInfo info)
        {
            infos[control] = info;
            info.Show = text => toolTip.SetToolTip(control, text);
            info.Show(info.ToolTipText);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) toolTip.Dispose();
            base.Dispose(disposing);
        }
    }

    public class UltraToolTipInfo
    {
        private string toolTipText;
        internal Action<string> Show;

        /// <summary>
        /// The image, title and enabled arguments are ignored here, while Infragistics keeps them
        /// on the tooltip info, so titles and disabled tooltips have no effect in this stub.
        /// </summary>
        public UltraToolTipInfo(string toolTipText, ToolTipImage toolTipImage, string toolTipTitle, DefaultableBoolean enabled)
        {
            this.toolTipText = toolTipText;
        }

        public string ToolTipText
        {
            get { return toolTipText; }
            set { toolTipText = value; Show?.Invoke(value); }
        }
    }
}
