namespace SyraZo.Tools.ConfigDeployIIS.ServiceToolsWS {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.1586.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="ServiceToolsSoap", Namespace="http://tempuri.org/")]
    public partial class ServiceTools : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback GetCatalogSchemaGrantSynOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetCatalogSchemaGrantSynByProductGOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetCatalogSchemaOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetAllClientsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetAllClientsByDescrOperationCompleted;
        
        private System.Threading.SendOrPostCallback InsertNewClientOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateClientByIdClientOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetAllAPPsOperationCompleted;
        
        private System.Threading.SendOrPostCallback InsertNewAPPOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateAppByIdAppOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetAllDBEnvOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetAllDBOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetAllDBByIdClientOperationCompleted;
        
        private System.Threading.SendOrPostCallback InsertNewDBOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateDBByIdDBOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetAllSchemasOperationCompleted;
        
        private System.Threading.SendOrPostCallback InsertNewSchemaOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateSchemaByIdSchemaOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetAllVersionsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetAllVersionsByIdAppOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetVersionsByIdOperationCompleted;
        
        private System.Threading.SendOrPostCallback InsertNewVersionOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateVersionByIdVersionOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetAllPacthsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetAllPacthsByVersionIdAndIdAppOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetPacthByVersionIdAndIdAppClosedMinorOperationCompleted;
        
        private System.Threading.SendOrPostCallback InsertNewPatchOperationCompleted;
        
        private System.Threading.SendOrPostCallback InsertNewPatchV2OperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdatePatchByIdPatchOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdatePatchByIdPatchV2OperationCompleted;
        
        private System.Threading.SendOrPostCallback GetAllPatchsRefOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetAllPreReleasesOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetAllPreReleasesWithFiltersOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetPreReleaseByAplVsPtOperationCompleted;
        
        private System.Threading.SendOrPostCallback InsertNewPreReleaseOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdatePreReleaseOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetPreReleaseExtendedByDateOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetPreReleaseExtendedOperationCompleted;
        
        private System.Threading.SendOrPostCallback InsertNewPatchDependencieOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetAllPatchsDependenciesOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetAllPatchsDependenciesByIdPtDpOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetAllPatchsDependenciesByIdPtDpOOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeletePatchDependencieOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetAllFileTypesOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetAllFileTypeScriptOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetAllFilesOperationCompleted;
        
        private System.Threading.SendOrPostCallback InsertNewFilesOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateFilesByIdFilesOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateFilesByIdFilesWDataOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetFileDataByIDOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetAllInfoAppByClientIDOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetAllInfoAppOperationCompleted;
        
        private System.Threading.SendOrPostCallback InsertNewInfoAppOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateInfoAppByIdInfoAppOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetAllInfoAppTypesOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetAllInfoDBByClientIDOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetAllInfoDBByClientIDAndIDDBOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetAllInfoDBOperationCompleted;
        
        private System.Threading.SendOrPostCallback InsertNewInfoDBOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateInfoDBByIdInfoDBOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetAllInfoVersionsByClientIDOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetAllInfoVersionsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetInfoVersionsByIdsOperationCompleted;
        
        private System.Threading.SendOrPostCallback InsertNewInfoVersionOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateInfoVersionByIdInfoVersionOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetAllInfoAdicByClientIDOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetAllInfoAdicOperationCompleted;
        
        private System.Threading.SendOrPostCallback InsertNewInfoOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateInfoByIdInfoOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetAllInfoTypesOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetAllInfoScopeOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetAllSchemasForAppOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetAllScriptsLogsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetAllScriptsConfigsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetAllScriptsStepByStepOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetAllDataSourceGenericOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetAllDbObjTypesOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetSetupActionsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetInfoInstallOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetAllDbObjsWsOperationCompleted;
        
        private System.Threading.SendOrPostCallback InsertLogOperationCompleted;
        
        private System.Threading.SendOrPostCallback InsertLogV2OperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteDataOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetDeployXmlByClientProcutVersionOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetAllGlobalConfigOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetAllGlobalConfigMachineOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetAllGlobalConfigBtIdClientOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;

        /// <remarks/>
        public ServiceTools() {
            this.Url = global::SyraZo.Tools.ConfigDeployIIS.Properties.Settings.Default.SyraZo_Tools_ConfigDeployIIS_ServiceToolsWS_ServiceTools;
            if ((this.IsLocalFileSystemWebService(this.Url) == true)) {
                this.UseDefaultCredentials = true;
                this.useDefaultCredentialsSetExplicitly = false;
            }
            else {
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }

        /// <remarks/>
        public new string Url {
            get {
                return base.Url;
            }
            set {
                if ((((this.IsLocalFileSystemWebService(base.Url) == true) 
                            && (this.useDefaultCredentialsSetExplicitly == false)) 
                            && (this.IsLocalFileSystemWebService(value) == false))) {
                    base.UseDefaultCredentials = false;
                }
                base.Url = value;
            }
        }
        
        /// <remarks/>
        public new bool UseDefaultCredentials {
            get {
                return base.UseDefaultCredentials;
            }
            set {
                base.UseDefaultCredentials = value;
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        /// <remarks/>
        public event GetCatalogSchemaGrantSynCompletedEventHandler GetCatalogSchemaGrantSynCompleted;
        
        /// <remarks/>
        public event GetCatalogSchemaGrantSynByProductGCompletedEventHandler GetCatalogSchemaGrantSynByProductGCompleted;
        
        /// <remarks/>
        public event GetCatalogSchemaCompletedEventHandler GetCatalogSchemaCompleted;
        
        /// <remarks/>
        public event GetAllClientsCompletedEventHandler GetAllClientsCompleted;
        
        /// <remarks/>
        public event GetAllClientsByDescrCompletedEventHandler GetAllClientsByDescrCompleted;
        
        /// <remarks/>
        public event InsertNewClientCompletedEventHandler InsertNewClientCompleted;
        
        /// <remarks/>
        public event UpdateClientByIdClientCompletedEventHandler UpdateClientByIdClientCompleted;
        
        /// <remarks/>
        public event GetAllAPPsCompletedEventHandler GetAllAPPsCompleted;
        
        /// <remarks/>
        public event InsertNewAPPCompletedEventHandler InsertNewAPPCompleted;
        
        /// <remarks/>
        public event UpdateAppByIdAppCompletedEventHandler UpdateAppByIdAppCompleted;
        
        /// <remarks/>
        public event GetAllDBEnvCompletedEventHandler GetAllDBEnvCompleted;
        
        /// <remarks/>
        public event GetAllDBCompletedEventHandler GetAllDBCompleted;
        
        /// <remarks/>
        public event GetAllDBByIdClientCompletedEventHandler GetAllDBByIdClientCompleted;
        
        /// <remarks/>
        public event InsertNewDBCompletedEventHandler InsertNewDBCompleted;
        
        /// <remarks/>
        public event UpdateDBByIdDBCompletedEventHandler UpdateDBByIdDBCompleted;
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetAllGlobalConfig", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetAllGlobalConfig() {
            object[] results = this.Invoke("GetAllGlobalConfig", new object[0]);
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetAllGlobalConfigMachine", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetAllGlobalConfigMachine() {
            object[] results = this.Invoke("GetAllGlobalConfigMachine", new object[0]);
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetAllGlobalConfigBtIdClient", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetAllGlobalConfigBtIdClient(string clientId) {
            object[] results = this.Invoke("GetAllGlobalConfigBtIdClient", new object[] {
                        clientId});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetDeployXmlByClientProcutVersion", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Xml.XmlNode GetDeployXmlByClientProcutVersion(string clientId, string product, string deployVersion) {
            object[] results = this.Invoke("GetDeployXmlByClientProcutVersion", new object[] {
                        clientId,
                        product,
                        deployVersion});
            return ((System.Xml.XmlNode)(results[0]));
        }
        
        private bool IsLocalFileSystemWebService(string url) {
            if (((url == null) 
                        || (url == string.Empty))) {
                return false;
            }
            System.Uri wsUri = new System.Uri(url);
            if (((wsUri.Port >= 1024) 
                        && (string.Compare(wsUri.Host, "localHost", System.StringComparison.OrdinalIgnoreCase) == 0))) {
                return true;
            }
            return false;
        }
    }
    
    public delegate void GetCatalogSchemaGrantSynCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void GetCatalogSchemaGrantSynByProductGCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void GetCatalogSchemaCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void GetAllClientsCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void GetAllClientsByDescrCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void InsertNewClientCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void UpdateClientByIdClientCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void GetAllAPPsCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void InsertNewAPPCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void UpdateAppByIdAppCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void GetAllDBEnvCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void GetAllDBCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void GetAllDBByIdClientCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void InsertNewDBCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void UpdateDBByIdDBCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void GetAllSchemasCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void InsertNewSchemaCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void UpdateSchemaByIdSchemaCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void GetAllVersionsCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void GetAllVersionsByIdAppCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void GetVersionsByIdCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void InsertNewVersionCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void UpdateVersionByIdVersionCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void GetAllPacthsCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void GetAllPacthsByVersionIdAndIdAppCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void GetPacthByVersionIdAndIdAppClosedMinorCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void InsertNewPatchCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void InsertNewPatchV2CompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void UpdatePatchByIdPatchCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void UpdatePatchByIdPatchV2CompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void GetAllPatchsRefCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void GetAllPreReleasesCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void GetAllPreReleasesWithFiltersCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void GetPreReleaseByAplVsPtCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void InsertNewPreReleaseCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void UpdatePreReleaseCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void GetPreReleaseExtendedByDateCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void GetPreReleaseExtendedCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void InsertNewPatchDependencieCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void GetAllPatchsDependenciesCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void GetAllPatchsDependenciesByIdPtDpCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void GetAllPatchsDependenciesByIdPtDpOCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void DeletePatchDependencieCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void GetAllFileTypesCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void GetAllFileTypeScriptCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void GetAllFilesCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void InsertNewFilesCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void UpdateFilesByIdFilesCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void UpdateFilesByIdFilesWDataCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void GetFileDataByIDCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void GetAllInfoAppByClientIDCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void GetAllInfoAppCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void InsertNewInfoAppCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void UpdateInfoAppByIdInfoAppCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void GetAllInfoAppTypesCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void GetAllInfoDBByClientIDCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void GetAllInfoDBByClientIDAndIDDBCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void GetAllInfoDBCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void InsertNewInfoDBCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void UpdateInfoDBByIdInfoDBCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void GetAllInfoVersionsByClientIDCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void GetAllInfoVersionsCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void GetInfoVersionsByIdsCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void InsertNewInfoVersionCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void UpdateInfoVersionByIdInfoVersionCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void GetAllInfoAdicByClientIDCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void GetAllInfoAdicCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
}
