/*
 * Gives typed, read-only access to two web service URLs: each getter reads its entry through the
 * settings base indexer, which takes the value from the application's config file and falls back
 * to the DefaultSettingValue when no entry is there.
 */
namespace SyraZo.Tools.ConfigDeployIIS.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "16.10.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        /// <summary>
        /// Built once when the type is initialized and wrapped by Synchronized, so reads from
        /// several threads go through one lock.
        /// </summary>
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        /// <summary>
        /// Application scope leaves the setting without a setter and keeps Save from writing it, so
        /// changing the URL means editing the config file.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        [global::System.Configuration.DefaultSettingValueAttribute("http://127.0.0.1:8090/ServiceTools.asmx")]
        public string SyraZo_Tools_ConfigDeployIIS_ServiceToolsWS_ServiceTools {
            get {
                // The indexer key has to equal the property name, or the lookup throws
                // SettingsPropertyNotFoundException.
                return ((string)(this["SyraZo_Tools_ConfigDeployIIS_ServiceToolsWS_ServiceTools"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        [global::System.Configuration.DefaultSettingValueAttribute("http://127.0.0.1:8090/Service1.asmx")]
        public string SyraZo_Tools_ConfigDeployIIS_SyraZoDownloaderWS_Service1 {
            get {
                return ((string)(this["SyraZo_Tools_ConfigDeployIIS_SyraZoDownloaderWS_Service1"]));
            }
        }
    }
}
