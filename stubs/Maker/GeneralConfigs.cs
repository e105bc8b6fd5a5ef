// Stand-in for the maker's general configuration helpers (SyraZo.Tools.GeneralConfigs).
using System.Reflection;

namespace SyraZo.Tools
{
    public static class GeneralConfigs
    {
        // The program's version: the entry assembly's version, e.g. "3.0.0.0".
        public static string GetVersionApl()
        {
            return (Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly()).GetName().Version.ToString();
        }
    }
}
