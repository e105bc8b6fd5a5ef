using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace SyraZo.Tools.ConfigDeployIIS.Tests
{
    public class MainWindowTests : AppTest
    {
        [Fact]
        public void StartDownloadsGlobalConfigAndListsThisMachinesClients()
        {
            var form = Open(new Form_Install_IIS_V3("tester"));

            var clients = Field<ComboBox>(form, "CB_CLIENT_CHOOSE");
            var initials = clients.Items.Cast<object>().Select(c => clients.GetItemText(c)).ToList();
            Assert.Equal(new[] { "ACM", "BRV" }, initials);
            Assert.True(File.Exists(Path.Combine(Services.ExeDir, "IISINSTALLGLOBALCONFIGS.ENC")));
            Assert.StartsWith("SyraZo IIS Install - tester - ", form.Text);
            Assert.EndsWith("Versão de Deploy: 1.0", form.Text);
        }
    }
}
