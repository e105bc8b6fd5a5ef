/*
 * Each icon getter asks one shared, lazily built ResourceManager for its name under Culture and
 * casts the result to Icon, so nothing is loaded until a window first reads an icon.
 */
namespace SyraZo.Tools.ConfigDeployIIS.Properties
{
    /// <summary>
    /// The icons of Properties/Resources.resx that the windows use, each read by name through a ResourceManager;
    /// written by hand with only those members.
    /// </summary>
    internal static class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                // There is no lock, so two threads reading at once may each build a manager; the
                // later assignment is the one kept.
                if (resourceMan == null)
                {
                    // The base name must match the embedded resources file; if none matches,
                    // GetObject throws MissingManifestResourceException on the first icon read.
                    resourceMan = new global::System.Resources.ResourceManager("SyraZo.Tools.ConfigDeployIIS.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        /// <summary>
        /// Left null, lookups use the thread's current UI culture.
        /// </summary>
        internal static global::System.Globalization.CultureInfo Culture { get; set; }

        internal static global::System.Drawing.Icon ComileDB_16x161
        {
            // An unknown name gives null, which the cast passes through as a null icon; a stored
            // object of another type makes the cast throw InvalidCastException.
            get { return (global::System.Drawing.Icon)ResourceManager.GetObject("ComileDB_16x161", Culture); }
        }

        internal static global::System.Drawing.Icon icon_config_blue_16x161
        {
            get { return (global::System.Drawing.Icon)ResourceManager.GetObject("icon_config_blue_16x161", Culture); }
        }

        internal static global::System.Drawing.Icon icon_config_orange_16x16
        {
            get { return (global::System.Drawing.Icon)ResourceManager.GetObject("icon_config_orange_16x16", Culture); }
        }

        internal static global::System.Drawing.Icon icon_config_red_16x16
        {
            get { return (global::System.Drawing.Icon)ResourceManager.GetObject("icon_config_red_16x16", Culture); }
        }

        internal static global::System.Drawing.Icon recycle_iis_16x16
        {
            get { return (global::System.Drawing.Icon)ResourceManager.GetObject("recycle_iis_16x16", Culture); }
        }

        internal static global::System.Drawing.Icon start_iis_16x16
        {
            get { return (global::System.Drawing.Icon)ResourceManager.GetObject("start_iis_16x16", Culture); }
        }

        internal static global::System.Drawing.Icon stop_iis_16x16
        {
            get { return (global::System.Drawing.Icon)ResourceManager.GetObject("stop_iis_16x16", Culture); }
        }
    }
}
