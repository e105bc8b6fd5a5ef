#pragma warning disable 1591

namespace SyraZo.Tools.ConfigDeployIIS.ServiceToolsWS {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1586.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class DataSourceGeneric {
        
        private string col1Field;
        
        private string col2Field;
        
        private string col3Field;
        
        private string col4Field;
        
        private string col5Field;
        
        private string col6Field;
        
        private string col7Field;
        
        private string col8Field;
        
        private string col9Field;
        
        private string col10Field;
        
        /// <remarks/>
        public string col1 {
            get {
                return this.col1Field;
            }
            set {
                this.col1Field = value;
            }
        }
        
        /// <remarks/>
        public string col2 {
            get {
                return this.col2Field;
            }
            set {
                this.col2Field = value;
            }
        }
        
        /// <remarks/>
        public string col3 {
            get {
                return this.col3Field;
            }
            set {
                this.col3Field = value;
            }
        }
        
        /// <remarks/>
        public string col4 {
            get {
                return this.col4Field;
            }
            set {
                this.col4Field = value;
            }
        }
        
        /// <remarks/>
        public string col5 {
            get {
                return this.col5Field;
            }
            set {
                this.col5Field = value;
            }
        }
        
        /// <remarks/>
        public string col6 {
            get {
                return this.col6Field;
            }
            set {
                this.col6Field = value;
            }
        }
        
        /// <remarks/>
        public string col7 {
            get {
                return this.col7Field;
            }
            set {
                this.col7Field = value;
            }
        }
        
        /// <remarks/>
        public string col8 {
            get {
                return this.col8Field;
            }
            set {
                this.col8Field = value;
            }
        }
        
        /// <remarks/>
        public string col9 {
            get {
                return this.col9Field;
            }
            set {
                this.col9Field = value;
            }
        }
        
        /// <remarks/>
        public string col10 {
            get {
                return this.col10Field;
            }
            set {
                this.col10Field = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1586.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class ScriptsStepByStep {
        
        private string fileNameField;
        
        private string filePathField;
        
        private string fileDirPathField;
        
        /// <remarks/>
        public string fileName {
            get {
                return this.fileNameField;
            }
            set {
                this.fileNameField = value;
            }
        }
        
        /// <remarks/>
        public string filePath {
            get {
                return this.filePathField;
            }
            set {
                this.filePathField = value;
            }
        }
        
        /// <remarks/>
        public string fileDirPath {
            get {
                return this.fileDirPathField;
            }
            set {
                this.fileDirPathField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1586.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class ScriptsConfigsFiles {
        
        private string nameSchemaField;
        
        private string pwdSchemaField;
        
        private string dbSchemaField;
        
        private string conStrNameField;
        
        /// <remarks/>
        public string nameSchema {
            get {
                return this.nameSchemaField;
            }
            set {
                this.nameSchemaField = value;
            }
        }
        
        /// <remarks/>
        public string pwdSchema {
            get {
                return this.pwdSchemaField;
            }
            set {
                this.pwdSchemaField = value;
            }
        }
        
        /// <remarks/>
        public string dbSchema {
            get {
                return this.dbSchemaField;
            }
            set {
                this.dbSchemaField = value;
            }
        }
        
        /// <remarks/>
        public string ConStrName {
            get {
                return this.conStrNameField;
            }
            set {
                this.conStrNameField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1586.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class ScriptsLogs {
        
        private string fileNameField;
        
        private string filePathField;
        
        /// <remarks/>
        public string fileName {
            get {
                return this.fileNameField;
            }
            set {
                this.fileNameField = value;
            }
        }
        
        /// <remarks/>
        public string filePath {
            get {
                return this.filePathField;
            }
            set {
                this.filePathField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1586.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class SchemasDefaultsForApp {
        
        private int idField;
        
        private string descrField;
        
        /// <remarks/>
        public int id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        /// <remarks/>
        public string descr {
            get {
                return this.descrField;
            }
            set {
                this.descrField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1586.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class InfoScope {
        
        private int idField;
        
        private string descrField;
        
        /// <remarks/>
        public int id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        /// <remarks/>
        public string descr {
            get {
                return this.descrField;
            }
            set {
                this.descrField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1586.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class InfoType {
        
        private int idField;
        
        private string descrField;
        
        /// <remarks/>
        public int id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        /// <remarks/>
        public string descr {
            get {
                return this.descrField;
            }
            set {
                this.descrField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1586.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class Info_Adic {
        
        private int id_info_adicField;
        
        private int id_clientField;
        
        private string descr_clientField;
        
        private string type_infoField;
        
        private string infoField;
        
        private string ticketField;
        
        private string user_criField;
        
        private string user_cri_nameField;
        
        private System.DateTime dt_criField;
        
        private string user_actField;
        
        private string user_act_nameField;
        
        private System.DateTime dt_actField;
        
        private int id_scopeField;
        
        private string desc_scopeField;
        
        /// <remarks/>
        public int id_info_adic {
            get {
                return this.id_info_adicField;
            }
            set {
                this.id_info_adicField = value;
            }
        }
        
        /// <remarks/>
        public int id_client {
            get {
                return this.id_clientField;
            }
            set {
                this.id_clientField = value;
            }
        }
        
        /// <remarks/>
        public string descr_client {
            get {
                return this.descr_clientField;
            }
            set {
                this.descr_clientField = value;
            }
        }
        
        /// <remarks/>
        public string type_info {
            get {
                return this.type_infoField;
            }
            set {
                this.type_infoField = value;
            }
        }
        
        /// <remarks/>
        public string info {
            get {
                return this.infoField;
            }
            set {
                this.infoField = value;
            }
        }
        
        /// <remarks/>
        public string ticket {
            get {
                return this.ticketField;
            }
            set {
                this.ticketField = value;
            }
        }
        
        /// <remarks/>
        public string user_cri {
            get {
                return this.user_criField;
            }
            set {
                this.user_criField = value;
            }
        }
        
        /// <remarks/>
        public string user_cri_name {
            get {
                return this.user_cri_nameField;
            }
            set {
                this.user_cri_nameField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime dt_cri {
            get {
                return this.dt_criField;
            }
            set {
                this.dt_criField = value;
            }
        }
        
        /// <remarks/>
        public string user_act {
            get {
                return this.user_actField;
            }
            set {
                this.user_actField = value;
            }
        }
        
        /// <remarks/>
        public string user_act_name {
            get {
                return this.user_act_nameField;
            }
            set {
                this.user_act_nameField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime dt_act {
            get {
                return this.dt_actField;
            }
            set {
                this.dt_actField = value;
            }
        }
        
        /// <remarks/>
        public int id_scope {
            get {
                return this.id_scopeField;
            }
            set {
                this.id_scopeField = value;
            }
        }
        
        /// <remarks/>
        public string desc_scope {
            get {
                return this.desc_scopeField;
            }
            set {
                this.desc_scopeField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1586.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class Info_Version {
        
        private int id_info_versionField;
        
        private int id_appField;
        
        private string descr_appField;
        
        private int id_dbField;
        
        private string descr_dbField;
        
        private int id_versionField;
        
        private string abbreField;
        
        private int id_patchField;
        
        private string descr_patchField;
        
        private string user_criField;
        
        private System.DateTime dt_criField;
        
        private string user_actField;
        
        private System.DateTime dt_actField;
        
        private int id_scopeField;
        
        private string desc_scopeField;
        
        private string path_appField;
        
        private string company_nameField;
        
        private string schema_baseField;
        
        /// <remarks/>
        public int id_info_version {
            get {
                return this.id_info_versionField;
            }
            set {
                this.id_info_versionField = value;
            }
        }
        
        /// <remarks/>
        public int id_app {
            get {
                return this.id_appField;
            }
            set {
                this.id_appField = value;
            }
        }
        
        /// <remarks/>
        public string descr_app {
            get {
                return this.descr_appField;
            }
            set {
                this.descr_appField = value;
            }
        }
        
        /// <remarks/>
        public int id_db {
            get {
                return this.id_dbField;
            }
            set {
                this.id_dbField = value;
            }
        }
        
        /// <remarks/>
        public string descr_db {
            get {
                return this.descr_dbField;
            }
            set {
                this.descr_dbField = value;
            }
        }
        
        /// <remarks/>
        public int id_version {
            get {
                return this.id_versionField;
            }
            set {
                this.id_versionField = value;
            }
        }
        
        /// <remarks/>
        public string abbre {
            get {
                return this.abbreField;
            }
            set {
                this.abbreField = value;
            }
        }
        
        /// <remarks/>
        public int id_patch {
            get {
                return this.id_patchField;
            }
            set {
                this.id_patchField = value;
            }
        }
        
        /// <remarks/>
        public string descr_patch {
            get {
                return this.descr_patchField;
            }
            set {
                this.descr_patchField = value;
            }
        }
        
        /// <remarks/>
        public string user_cri {
            get {
                return this.user_criField;
            }
            set {
                this.user_criField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime dt_cri {
            get {
                return this.dt_criField;
            }
            set {
                this.dt_criField = value;
            }
        }
        
        /// <remarks/>
        public string user_act {
            get {
                return this.user_actField;
            }
            set {
                this.user_actField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime dt_act {
            get {
                return this.dt_actField;
            }
            set {
                this.dt_actField = value;
            }
        }
        
        /// <remarks/>
        public int id_scope {
            get {
                return this.id_scopeField;
            }
            set {
                this.id_scopeField = value;
            }
        }
        
        /// <remarks/>
        public string desc_scope {
            get {
                return this.desc_scopeField;
            }
            set {
                this.desc_scopeField = value;
            }
        }
        
        /// <remarks/>
        public string path_app {
            get {
                return this.path_appField;
            }
            set {
                this.path_appField = value;
            }
        }
        
        /// <remarks/>
        public string company_name {
            get {
                return this.company_nameField;
            }
            set {
                this.company_nameField = value;
            }
        }
        
        /// <remarks/>
        public string schema_base {
            get {
                return this.schema_baseField;
            }
            set {
                this.schema_baseField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1586.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class Info_DB {
        
        private int id_info_dbField;
        
        private int id_dbField;
        
        private string id_db_descField;
        
        private string type_dbField;
        
        private string tnsField;
        
        private string environmentField;
        
        private int id_schemaField;
        
        private string id_schema_descField;
        
        private string pwd_encField;
        
        private string user_criField;
        
        private System.DateTime dt_criField;
        
        private string user_actField;
        
        private System.DateTime dt_actField;
        
        private int id_scopeField;
        
        private string desc_scopeField;
        
        private int id_clientField;
        
        private string desc_clientField;
        
        /// <remarks/>
        public int id_info_db {
            get {
                return this.id_info_dbField;
            }
            set {
                this.id_info_dbField = value;
            }
        }
        
        /// <remarks/>
        public int id_db {
            get {
                return this.id_dbField;
            }
            set {
                this.id_dbField = value;
            }
        }
        
        /// <remarks/>
        public string id_db_desc {
            get {
                return this.id_db_descField;
            }
            set {
                this.id_db_descField = value;
            }
        }
        
        /// <remarks/>
        public string type_db {
            get {
                return this.type_dbField;
            }
            set {
                this.type_dbField = value;
            }
        }
        
        /// <remarks/>
        public string tns {
            get {
                return this.tnsField;
            }
            set {
                this.tnsField = value;
            }
        }
        
        /// <remarks/>
        public string environment {
            get {
                return this.environmentField;
            }
            set {
                this.environmentField = value;
            }
        }
        
        /// <remarks/>
        public int id_schema {
            get {
                return this.id_schemaField;
            }
            set {
                this.id_schemaField = value;
            }
        }
        
        /// <remarks/>
        public string id_schema_desc {
            get {
                return this.id_schema_descField;
            }
            set {
                this.id_schema_descField = value;
            }
        }
        
        /// <remarks/>
        public string pwd_enc {
            get {
                return this.pwd_encField;
            }
            set {
                this.pwd_encField = value;
            }
        }
        
        /// <remarks/>
        public string user_cri {
            get {
                return this.user_criField;
            }
            set {
                this.user_criField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime dt_cri {
            get {
                return this.dt_criField;
            }
            set {
                this.dt_criField = value;
            }
        }
        
        /// <remarks/>
        public string user_act {
            get {
                return this.user_actField;
            }
            set {
                this.user_actField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime dt_act {
            get {
                return this.dt_actField;
            }
            set {
                this.dt_actField = value;
            }
        }
        
        /// <remarks/>
        public int id_scope {
            get {
                return this.id_scopeField;
            }
            set {
                this.id_scopeField = value;
            }
        }
        
        /// <remarks/>
        public string desc_scope {
            get {
                return this.desc_scopeField;
            }
            set {
                this.desc_scopeField = value;
            }
        }
        
        /// <remarks/>
        public int id_client {
            get {
                return this.id_clientField;
            }
            set {
                this.id_clientField = value;
            }
        }
        
        /// <remarks/>
        public string desc_client {
            get {
                return this.desc_clientField;
            }
            set {
                this.desc_clientField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1586.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class Info_APPTypes {
        
        private int idField;
        
        private string descrField;
        
        /// <remarks/>
        public int id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        /// <remarks/>
        public string descr {
            get {
                return this.descrField;
            }
            set {
                this.descrField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1586.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class Info_APP {
        
        private int id_info_appField;
        
        private int id_appField;
        
        private string id_app_descField;
        
        private int id_clientField;
        
        private string id_client_descField;
        
        private string descr_srvField;
        
        private string ip_srvField;
        
        private string domain_srvField;
        
        private string type_srvField;
        
        private string user_winField;
        
        private string pwd_encField;
        
        private string user_criField;
        
        private System.DateTime dt_criField;
        
        private string user_actField;
        
        private System.DateTime dt_actField;
        
        private int id_scopeField;
        
        private string desc_scopeField;
        
        /// <remarks/>
        public int id_info_app {
            get {
                return this.id_info_appField;
            }
            set {
                this.id_info_appField = value;
            }
        }
        
        /// <remarks/>
        public int id_app {
            get {
                return this.id_appField;
            }
            set {
                this.id_appField = value;
            }
        }
        
        /// <remarks/>
        public string id_app_desc {
            get {
                return this.id_app_descField;
            }
            set {
                this.id_app_descField = value;
            }
        }
        
        /// <remarks/>
        public int id_client {
            get {
                return this.id_clientField;
            }
            set {
                this.id_clientField = value;
            }
        }
        
        /// <remarks/>
        public string id_client_desc {
            get {
                return this.id_client_descField;
            }
            set {
                this.id_client_descField = value;
            }
        }
        
        /// <remarks/>
        public string descr_srv {
            get {
                return this.descr_srvField;
            }
            set {
                this.descr_srvField = value;
            }
        }
        
        /// <remarks/>
        public string ip_srv {
            get {
                return this.ip_srvField;
            }
            set {
                this.ip_srvField = value;
            }
        }
        
        /// <remarks/>
        public string domain_srv {
            get {
                return this.domain_srvField;
            }
            set {
                this.domain_srvField = value;
            }
        }
        
        /// <remarks/>
        public string type_srv {
            get {
                return this.type_srvField;
            }
            set {
                this.type_srvField = value;
            }
        }
        
        /// <remarks/>
        public string user_win {
            get {
                return this.user_winField;
            }
            set {
                this.user_winField = value;
            }
        }
        
        /// <remarks/>
        public string pwd_enc {
            get {
                return this.pwd_encField;
            }
            set {
                this.pwd_encField = value;
            }
        }
        
        /// <remarks/>
        public string user_cri {
            get {
                return this.user_criField;
            }
            set {
                this.user_criField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime dt_cri {
            get {
                return this.dt_criField;
            }
            set {
                this.dt_criField = value;
            }
        }
        
        /// <remarks/>
        public string user_act {
            get {
                return this.user_actField;
            }
            set {
                this.user_actField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime dt_act {
            get {
                return this.dt_actField;
            }
            set {
                this.dt_actField = value;
            }
        }
        
        /// <remarks/>
        public int id_scope {
            get {
                return this.id_scopeField;
            }
            set {
                this.id_scopeField = value;
            }
        }
        
        /// <remarks/>
        public string desc_scope {
            get {
                return this.desc_scopeField;
            }
            set {
                this.desc_scopeField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1586.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class File {
        
        private int id_fileField;
        
        private string descr_fileField;
        
        private string file_dataField;
        
        private int id_patchField;
        
        private string descr_patchField;
        
        private int id_versionField;
        
        private string descr_versionField;
        
        private int id_appField;
        
        private string descr_appField;
        
        private string type_fileField;
        
        private string type_scriptField;
        
        private int id_schemaField;
        
        private string descr_schemaField;

        private int order_scriptField;

        private string user_criField;

        private System.DateTime dt_criField;

        private string user_actField;

        private System.DateTime dt_actField;
        
        /// <remarks/>
        public int id_file {
            get {
                return this.id_fileField;
            }
            set {
                this.id_fileField = value;
            }
        }
        
        /// <remarks/>
        public string descr_file {
            get {
                return this.descr_fileField;
            }
            set {
                this.descr_fileField = value;
            }
        }
        
        /// <remarks/>
        public string file_data {
            get {
                return this.file_dataField;
            }
            set {
                this.file_dataField = value;
            }
        }
        
        /// <remarks/>
        public int id_patch {
            get {
                return this.id_patchField;
            }
            set {
                this.id_patchField = value;
            }
        }
        
        /// <remarks/>
        public string descr_patch {
            get {
                return this.descr_patchField;
            }
            set {
                this.descr_patchField = value;
            }
        }
        
        /// <remarks/>
        public int id_version {
            get {
                return this.id_versionField;
            }
            set {
                this.id_versionField = value;
            }
        }
        
        /// <remarks/>
        public string descr_version {
            get {
                return this.descr_versionField;
            }
            set {
                this.descr_versionField = value;
            }
        }
        
        /// <remarks/>
        public int id_app {
            get {
                return this.id_appField;
            }
            set {
                this.id_appField = value;
            }
        }
        
        /// <remarks/>
        public string descr_app {
            get {
                return this.descr_appField;
            }
            set {
                this.descr_appField = value;
            }
        }
        
        /// <remarks/>
        public string type_file {
            get {
                return this.type_fileField;
            }
            set {
                this.type_fileField = value;
            }
        }
        
        /// <remarks/>
        public string type_script {
            get {
                return this.type_scriptField;
            }
            set {
                this.type_scriptField = value;
            }
        }
        
        /// <remarks/>
        public int id_schema {
            get {
                return this.id_schemaField;
            }
            set {
                this.id_schemaField = value;
            }
        }
        
        /// <remarks/>
        public string descr_schema {
            get {
                return this.descr_schemaField;
            }
            set {
                this.descr_schemaField = value;
            }
        }

        /// <remarks/>
        public int order_script {
            get {
                return this.order_scriptField;
            }
            set {
                this.order_scriptField = value;
            }
        }

        /// <remarks/>
        public string user_cri {
            get {
                return this.user_criField;
            }
            set {
                this.user_criField = value;
            }
        }

        /// <remarks/>
        public System.DateTime dt_cri {
            get {
                return this.dt_criField;
            }
            set {
                this.dt_criField = value;
            }
        }

        /// <remarks/>
        public string user_act {
            get {
                return this.user_actField;
            }
            set {
                this.user_actField = value;
            }
        }

        /// <remarks/>
        public System.DateTime dt_act {
            get {
                return this.dt_actField;
            }
            set {
                this.dt_actField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1586.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class FileTypeScript {
        
        private int idField;
        
        private string descrField;
        
        /// <remarks/>
        public int id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        /// <remarks/>
        public string descr {
            get {
                return this.descrField;
            }
            set {
                this.descrField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1586.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class FileType {
        
        private int idField;
        
        private string descrField;
        
        /// <remarks/>
        public int id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        /// <remarks/>
        public string descr {
            get {
                return this.descrField;
            }
            set {
                this.descrField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1586.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class PatchDependencie {
        
        private int id_patch_depField;
        
        private int id_patch_dep_onField;
        
        private string user_criField;
        
        private System.DateTime dt_criField;
        
        private string user_actField;
        
        private System.DateTime dt_actField;
        
        /// <remarks/>
        public int id_patch_dep {
            get {
                return this.id_patch_depField;
            }
            set {
                this.id_patch_depField = value;
            }
        }
        
        /// <remarks/>
        public int id_patch_dep_on {
            get {
                return this.id_patch_dep_onField;
            }
            set {
                this.id_patch_dep_onField = value;
            }
        }
        
        /// <remarks/>
        public string user_cri {
            get {
                return this.user_criField;
            }
            set {
                this.user_criField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime dt_cri {
            get {
                return this.dt_criField;
            }
            set {
                this.dt_criField = value;
            }
        }
        
        /// <remarks/>
        public string user_act {
            get {
                return this.user_actField;
            }
            set {
                this.user_actField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime dt_act {
            get {
                return this.dt_actField;
            }
            set {
                this.dt_actField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1586.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class PreReleaseExtended {
        
        private int id_pre_releaseField;
        
        private int id_appField;
        
        private string descr_appField;
        
        private string desc_qualityField;
        
        private int id_versionField;
        
        private string abbreField;
        
        private int id_patchField;
        
        private string desc_pt_qualField;
        
        private string patch_path_reqField;
        
        private string flg_vetField;
        
        private System.DateTime dt_vetField;
        
        private string flg_veidField;
        
        private System.DateTime dt_veidField;
        
        private string flg_veqField;
        
        private System.DateTime dt_veqField;
        
        private string user_criField;
        
        private System.DateTime dt_criField;
        
        private string user_actField;
        
        private System.DateTime dt_actField;
        
        private string user_vetField;
        
        private string user_veidField;
        
        private string user_veqField;
        
        private string flg_status_syntaxField;
        
        private string flg_status_svnField;
        
        /// <remarks/>
        public int id_pre_release {
            get {
                return this.id_pre_releaseField;
            }
            set {
                this.id_pre_releaseField = value;
            }
        }
        
        /// <remarks/>
        public int id_app {
            get {
                return this.id_appField;
            }
            set {
                this.id_appField = value;
            }
        }
        
        /// <remarks/>
        public string descr_app {
            get {
                return this.descr_appField;
            }
            set {
                this.descr_appField = value;
            }
        }
        
        /// <remarks/>
        public string desc_quality {
            get {
                return this.desc_qualityField;
            }
            set {
                this.desc_qualityField = value;
            }
        }
        
        /// <remarks/>
        public int id_version {
            get {
                return this.id_versionField;
            }
            set {
                this.id_versionField = value;
            }
        }
        
        /// <remarks/>
        public string abbre {
            get {
                return this.abbreField;
            }
            set {
                this.abbreField = value;
            }
        }
        
        /// <remarks/>
        public int id_patch {
            get {
                return this.id_patchField;
            }
            set {
                this.id_patchField = value;
            }
        }
        
        /// <remarks/>
        public string desc_pt_qual {
            get {
                return this.desc_pt_qualField;
            }
            set {
                this.desc_pt_qualField = value;
            }
        }
        
        /// <remarks/>
        public string patch_path_req {
            get {
                return this.patch_path_reqField;
            }
            set {
                this.patch_path_reqField = value;
            }
        }
        
        /// <remarks/>
        public string flg_vet {
            get {
                return this.flg_vetField;
            }
            set {
                this.flg_vetField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime dt_vet {
            get {
                return this.dt_vetField;
            }
            set {
                this.dt_vetField = value;
            }
        }
        
        /// <remarks/>
        public string flg_veid {
            get {
                return this.flg_veidField;
            }
            set {
                this.flg_veidField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime dt_veid {
            get {
                return this.dt_veidField;
            }
            set {
                this.dt_veidField = value;
            }
        }
        
        /// <remarks/>
        public string flg_veq {
            get {
                return this.flg_veqField;
            }
            set {
                this.flg_veqField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime dt_veq {
            get {
                return this.dt_veqField;
            }
            set {
                this.dt_veqField = value;
            }
        }
        
        /// <remarks/>
        public string user_cri {
            get {
                return this.user_criField;
            }
            set {
                this.user_criField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime dt_cri {
            get {
                return this.dt_criField;
            }
            set {
                this.dt_criField = value;
            }
        }
        
        /// <remarks/>
        public string user_act {
            get {
                return this.user_actField;
            }
            set {
                this.user_actField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime dt_act {
            get {
                return this.dt_actField;
            }
            set {
                this.dt_actField = value;
            }
        }
        
        /// <remarks/>
        public string user_vet {
            get {
                return this.user_vetField;
            }
            set {
                this.user_vetField = value;
            }
        }
        
        /// <remarks/>
        public string user_veid {
            get {
                return this.user_veidField;
            }
            set {
                this.user_veidField = value;
            }
        }
        
        /// <remarks/>
        public string user_veq {
            get {
                return this.user_veqField;
            }
            set {
                this.user_veqField = value;
            }
        }
        
        /// <remarks/>
        public string flg_status_syntax {
            get {
                return this.flg_status_syntaxField;
            }
            set {
                this.flg_status_syntaxField = value;
            }
        }
        
        /// <remarks/>
        public string flg_status_svn {
            get {
                return this.flg_status_svnField;
            }
            set {
                this.flg_status_svnField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1586.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class PreRelease {
        
        private int id_pre_releaseField;
        
        private int id_appField;
        
        private int id_versionField;
        
        private int id_patchField;
        
        private string patch_path_reqField;
        
        private string flg_vetField;
        
        private System.DateTime dt_vetField;
        
        private string flg_veidField;
        
        private System.DateTime dt_veidField;
        
        private string flg_veqField;
        
        private System.DateTime dt_veqField;
        
        private string user_criField;
        
        private System.DateTime dt_criField;
        
        private string user_actField;
        
        private System.DateTime dt_actField;
        
        private string user_vetField;
        
        private string user_veidField;
        
        private string user_veqField;
        
        private string flg_status_syntaxField;
        
        /// <remarks/>
        public int id_pre_release {
            get {
                return this.id_pre_releaseField;
            }
            set {
                this.id_pre_releaseField = value;
            }
        }
        
        /// <remarks/>
        public int id_app {
            get {
                return this.id_appField;
            }
            set {
                this.id_appField = value;
            }
        }
        
        /// <remarks/>
        public int id_version {
            get {
                return this.id_versionField;
            }
            set {
                this.id_versionField = value;
            }
        }
        
        /// <remarks/>
        public int id_patch {
            get {
                return this.id_patchField;
            }
            set {
                this.id_patchField = value;
            }
        }
        
        /// <remarks/>
        public string patch_path_req {
            get {
                return this.patch_path_reqField;
            }
            set {
                this.patch_path_reqField = value;
            }
        }
        
        /// <remarks/>
        public string flg_vet {
            get {
                return this.flg_vetField;
            }
            set {
                this.flg_vetField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime dt_vet {
            get {
                return this.dt_vetField;
            }
            set {
                this.dt_vetField = value;
            }
        }
        
        /// <remarks/>
        public string flg_veid {
            get {
                return this.flg_veidField;
            }
            set {
                this.flg_veidField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime dt_veid {
            get {
                return this.dt_veidField;
            }
            set {
                this.dt_veidField = value;
            }
        }
        
        /// <remarks/>
        public string flg_veq {
            get {
                return this.flg_veqField;
            }
            set {
                this.flg_veqField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime dt_veq {
            get {
                return this.dt_veqField;
            }
            set {
                this.dt_veqField = value;
            }
        }
        
        /// <remarks/>
        public string user_cri {
            get {
                return this.user_criField;
            }
            set {
                this.user_criField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime dt_cri {
            get {
                return this.dt_criField;
            }
            set {
                this.dt_criField = value;
            }
        }
        
        /// <remarks/>
        public string user_act {
            get {
                return this.user_actField;
            }
            set {
                this.user_actField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime dt_act {
            get {
                return this.dt_actField;
            }
            set {
                this.dt_actField = value;
            }
        }
        
        /// <remarks/>
        public string user_vet {
            get {
                return this.user_vetField;
            }
            set {
                this.user_vetField = value;
            }
        }
        
        /// <remarks/>
        public string user_veid {
            get {
                return this.user_veidField;
            }
            set {
                this.user_veidField = value;
            }
        }
        
        /// <remarks/>
        public string user_veq {
            get {
                return this.user_veqField;
            }
            set {
                this.user_veqField = value;
            }
        }
        
        /// <remarks/>
        public string flg_status_syntax {
            get {
                return this.flg_status_syntaxField;
            }
            set {
                this.flg_status_syntaxField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1586.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class Pacth {
        
        private int id_patchField;
        
        private string descr_patchField;
        
        private int id_versionField;
        
        private string descr_versionField;
        
        private int id_appField;
        
        private string descr_appField;
        
        private string user_criField;
        
        private System.DateTime dt_criField;
        
        private string user_actField;
        
        private System.DateTime dt_actField;

        private string descr_path_patchField;

        private string flg_fecho_minor_segField;

        /// <remarks/>
        public int id_patch {
            get {
                return this.id_patchField;
            }
            set {
                this.id_patchField = value;
            }
        }
        
        /// <remarks/>
        public string descr_patch {
            get {
                return this.descr_patchField;
            }
            set {
                this.descr_patchField = value;
            }
        }
        
        /// <remarks/>
        public int id_version {
            get {
                return this.id_versionField;
            }
            set {
                this.id_versionField = value;
            }
        }
        
        /// <remarks/>
        public string descr_version {
            get {
                return this.descr_versionField;
            }
            set {
                this.descr_versionField = value;
            }
        }
        
        /// <remarks/>
        public int id_app {
            get {
                return this.id_appField;
            }
            set {
                this.id_appField = value;
            }
        }
        
        /// <remarks/>
        public string descr_app {
            get {
                return this.descr_appField;
            }
            set {
                this.descr_appField = value;
            }
        }
        
        /// <remarks/>
        public string user_cri {
            get {
                return this.user_criField;
            }
            set {
                this.user_criField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime dt_cri {
            get {
                return this.dt_criField;
            }
            set {
                this.dt_criField = value;
            }
        }
        
        /// <remarks/>
        public string user_act {
            get {
                return this.user_actField;
            }
            set {
                this.user_actField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime dt_act {
            get {
                return this.dt_actField;
            }
            set {
                this.dt_actField = value;
            }
        }

        /// <remarks/>
        public string descr_path_patch {
            get {
                return this.descr_path_patchField;
            }
            set {
                this.descr_path_patchField = value;
            }
        }

        /// <remarks/>
        public string flg_fecho_minor_seg {
            get {
                return this.flg_fecho_minor_segField;
            }
            set {
                this.flg_fecho_minor_segField = value;
            }
        }
    }
}

#pragma warning restore 1591
