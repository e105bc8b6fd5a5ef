using System.Windows.Forms;

namespace SyraZo.Tools.ConfigDeployIIS
{
    /// <summary>
    /// Shows a long text (a log message or a dictionary value) read-only in its own window.
    /// </summary>
    public partial class PreViewText : Form
    {
        public PreViewText(string text)
        {
            InitializeComponent();
            TB_TEXT.Text = text;
            TB_TEXT.Select(0, 0);
        }
    }
}
