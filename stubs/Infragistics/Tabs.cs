// Stand-in for the Infragistics tab control (UltraTabControl and its pages): the WinForms TabControl
// and TabPage; pages are added with Controls.Add and titled with Text.
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinTabControl
{
    public class UltraTabControl : TabControl
    {
    }

    public class UltraTabPageControl : TabPage
    {
    }

    public class UltraTabSharedControlsPage : TabPage
    {
    }
}
