namespace SyraZo.Tools.ConfigDeployIIS.ServiceToolsWS {
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    
    public partial class ServiceTools : System.Web.Services.Protocols.SoapHttpClientProtocol {
        /// <remarks/>
        public event GetAllPatchsDependenciesByIdPtDpOCompletedEventHandler GetAllPatchsDependenciesByIdPtDpOCompleted;

        /// <remarks/>
        public event DeletePatchDependencieCompletedEventHandler DeletePatchDependencieCompleted;

        /// <remarks/>
        public event GetAllFileTypesCompletedEventHandler GetAllFileTypesCompleted;

        /// <remarks/>
        public event GetAllFileTypeScriptCompletedEventHandler GetAllFileTypeScriptCompleted;

        /// <remarks/>
        public event GetAllFilesCompletedEventHandler GetAllFilesCompleted;

        /// <remarks/>
        public event InsertNewFilesCompletedEventHandler InsertNewFilesCompleted;

        /// <remarks/>
        public event UpdateFilesByIdFilesCompletedEventHandler UpdateFilesByIdFilesCompleted;

        /// <remarks/>
        public event UpdateFilesByIdFilesWDataCompletedEventHandler UpdateFilesByIdFilesWDataCompleted;

        /// <remarks/>
        public event GetFileDataByIDCompletedEventHandler GetFileDataByIDCompleted;

        /// <remarks/>
        public event GetAllInfoAppByClientIDCompletedEventHandler GetAllInfoAppByClientIDCompleted;

        /// <remarks/>
        public event GetAllInfoAppCompletedEventHandler GetAllInfoAppCompleted;

        /// <remarks/>
        public event InsertNewInfoAppCompletedEventHandler InsertNewInfoAppCompleted;

        /// <remarks/>
        public event UpdateInfoAppByIdInfoAppCompletedEventHandler UpdateInfoAppByIdInfoAppCompleted;

        /// <remarks/>
        public event GetAllInfoAppTypesCompletedEventHandler GetAllInfoAppTypesCompleted;

        /// <remarks/>
        public event GetAllInfoDBByClientIDCompletedEventHandler GetAllInfoDBByClientIDCompleted;

        /// <remarks/>
        public event GetAllInfoDBByClientIDAndIDDBCompletedEventHandler GetAllInfoDBByClientIDAndIDDBCompleted;

        /// <remarks/>
        public event GetAllInfoDBCompletedEventHandler GetAllInfoDBCompleted;

        /// <remarks/>
        public event InsertNewInfoDBCompletedEventHandler InsertNewInfoDBCompleted;

        /// <remarks/>
        public event UpdateInfoDBByIdInfoDBCompletedEventHandler UpdateInfoDBByIdInfoDBCompleted;

        /// <remarks/>
        public event GetAllInfoVersionsByClientIDCompletedEventHandler GetAllInfoVersionsByClientIDCompleted;

        /// <remarks/>
        public event GetAllInfoVersionsCompletedEventHandler GetAllInfoVersionsCompleted;

        /// <remarks/>
        public event GetInfoVersionsByIdsCompletedEventHandler GetInfoVersionsByIdsCompleted;

        /// <remarks/>
        public event InsertNewInfoVersionCompletedEventHandler InsertNewInfoVersionCompleted;

        /// <remarks/>
        public event UpdateInfoVersionByIdInfoVersionCompletedEventHandler UpdateInfoVersionByIdInfoVersionCompleted;

        /// <remarks/>
        public event GetAllInfoAdicByClientIDCompletedEventHandler GetAllInfoAdicByClientIDCompleted;

        /// <remarks/>
        public event GetAllInfoAdicCompletedEventHandler GetAllInfoAdicCompleted;
    }
}
