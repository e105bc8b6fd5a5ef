/*
 * Runs the V2 install window when the first argument is exactly "V2", otherwise the V3 one,
 * passing each the current user name.
 */
using System;
using System.Windows.Forms;

namespace SyraZo.Tools.ConfigDeployIIS
{
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            if (args.Length > 0 && args[0] == "V2")
                Application.Run(new Form_Install_IIS_V2(Environment.UserName));
            else
                Application.Run(new Form_Install_IIS_V3(Environment.UserName));
        }
    }
}
