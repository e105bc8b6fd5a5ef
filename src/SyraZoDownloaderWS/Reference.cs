#pragma warning disable 1591

namespace SyraZo.Tools.ConfigDeployIIS.SyraZoDownloaderWS {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.1586.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="Service1Soap", Namespace="http://tempuri.org/")]
    public partial class Service1 : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        public Service1() {
            this.Url = global::SyraZo.Tools.ConfigDeployIIS.Properties.Settings.Default.SyraZo_Tools_ConfigDeployIIS_SyraZoDownloaderWS_Service1;
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetUrlZipPatchBinariesPreRelease", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetUrlZipPatchBinariesPreRelease(string product, string version, string patch, string machineName) {
            object[] results = this.Invoke("GetUrlZipPatchBinariesPreRelease", new object[] {
                        product,
                        version,
                        patch,
                        machineName});
            return ((string)(results[0]));
        }
    }
}

#pragma warning restore 1591
