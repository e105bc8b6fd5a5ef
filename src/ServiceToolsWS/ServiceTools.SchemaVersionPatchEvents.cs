namespace SyraZo.Tools.ConfigDeployIIS.ServiceToolsWS {
    
    
    /// <remarks/>
    public partial class ServiceTools : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        public event GetAllSchemasCompletedEventHandler GetAllSchemasCompleted;
        
        /// <remarks/>
        public event InsertNewSchemaCompletedEventHandler InsertNewSchemaCompleted;
        
        /// <remarks/>
        public event UpdateSchemaByIdSchemaCompletedEventHandler UpdateSchemaByIdSchemaCompleted;
        
        /// <remarks/>
        public event GetAllVersionsCompletedEventHandler GetAllVersionsCompleted;
        
        /// <remarks/>
        public event GetAllVersionsByIdAppCompletedEventHandler GetAllVersionsByIdAppCompleted;
        
        /// <remarks/>
        public event GetVersionsByIdCompletedEventHandler GetVersionsByIdCompleted;
        
        /// <remarks/>
        public event InsertNewVersionCompletedEventHandler InsertNewVersionCompleted;
        
        /// <remarks/>
        public event UpdateVersionByIdVersionCompletedEventHandler UpdateVersionByIdVersionCompleted;
        
        /// <remarks/>
        public event GetAllPacthsCompletedEventHandler GetAllPacthsCompleted;
        
        /// <remarks/>
        public event GetAllPacthsByVersionIdAndIdAppCompletedEventHandler GetAllPacthsByVersionIdAndIdAppCompleted;
        
        /// <remarks/>
        public event GetPacthByVersionIdAndIdAppClosedMinorCompletedEventHandler GetPacthByVersionIdAndIdAppClosedMinorCompleted;
        
        /// <remarks/>
        public event InsertNewPatchCompletedEventHandler InsertNewPatchCompleted;
        
        /// <remarks/>
        public event InsertNewPatchV2CompletedEventHandler InsertNewPatchV2Completed;
        
        /// <remarks/>
        public event UpdatePatchByIdPatchCompletedEventHandler UpdatePatchByIdPatchCompleted;
        
        /// <remarks/>
        public event UpdatePatchByIdPatchV2CompletedEventHandler UpdatePatchByIdPatchV2Completed;
        
        /// <remarks/>
        public event GetAllPatchsRefCompletedEventHandler GetAllPatchsRefCompleted;
        
        /// <remarks/>
        public event GetAllPreReleasesCompletedEventHandler GetAllPreReleasesCompleted;
        
        /// <remarks/>
        public event GetAllPreReleasesWithFiltersCompletedEventHandler GetAllPreReleasesWithFiltersCompleted;
        
        /// <remarks/>
        public event GetPreReleaseByAplVsPtCompletedEventHandler GetPreReleaseByAplVsPtCompleted;
        
        /// <remarks/>
        public event InsertNewPreReleaseCompletedEventHandler InsertNewPreReleaseCompleted;
        
        /// <remarks/>
        public event UpdatePreReleaseCompletedEventHandler UpdatePreReleaseCompleted;
        
        /// <remarks/>
        public event GetPreReleaseExtendedByDateCompletedEventHandler GetPreReleaseExtendedByDateCompleted;
        
        /// <remarks/>
        public event GetPreReleaseExtendedCompletedEventHandler GetPreReleaseExtendedCompleted;
        
        /// <remarks/>
        public event InsertNewPatchDependencieCompletedEventHandler InsertNewPatchDependencieCompleted;
        
        /// <remarks/>
        public event GetAllPatchsDependenciesCompletedEventHandler GetAllPatchsDependenciesCompleted;
        
        /// <remarks/>
        public event GetAllPatchsDependenciesByIdPtDpCompletedEventHandler GetAllPatchsDependenciesByIdPtDpCompleted;
    }
}
