// Stand-in for the Infragistics editors and label (UltraTextEditor, UltraPictureBox, UltraLabel): the
// WinForms TextBox, PictureBox and Label with an Appearance whose ForeColor shows on the control.
using System;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinEditors
{
    public class UltraTextEditor : TextBox
    {
        public UltraTextEditor()
        {
            Appearance.Changed = () => ForeColor = Appearance.ForeColor;
        }

        public Appearance Appearance { get; } = new Appearance();

        public event EventHandler ValueChanged;

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            ValueChanged?.Invoke(this, e);
        }
    }

    public class UltraPictureBox : PictureBox
    {
    }
}

namespace Infragistics.Win.Misc
{
    public class UltraLabel : Label
    {
        public UltraLabel()
        {
            Appearance.Changed = () => ForeColor = Appearance.ForeColor;
        }

        public Appearance Appearance { get; } = new Appearance();
    }
}
