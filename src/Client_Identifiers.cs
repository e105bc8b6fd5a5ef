using System;
using System.IO;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml;
using System.Xml.Serialization;

namespace SyraZo.Tools.ConfigDeployIIS {
    [Serializable()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.18060")]
    public class InstallerClientsClientKey {
        
        private System.Collections.Generic.List<string> serverFullNameField;
        
        private static System.Xml.Serialization.XmlSerializer serializer;
        
        public InstallerClientsClientKey() {
            this.serverFullNameField = new System.Collections.Generic.List<string>();
        }
        
        [System.Xml.Serialization.XmlElementAttribute("ServerFullName", Order=0)]
        public System.Collections.Generic.List<string> ServerFullName {
            get {
                return this.serverFullNameField;
            }
            set {
                this.serverFullNameField = value;
            }
        }
        
        private static System.Xml.Serialization.XmlSerializer Serializer {
            get {
                if (serializer == null) {
                    serializer = new System.Xml.Serialization.XmlSerializer(typeof(InstallerClientsClientKey));
                }
                return serializer;
            }
        }
        
        public virtual string Serialize() {
            using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream()) {
                Serializer.Serialize(memoryStream, this);
                memoryStream.Seek(0, System.IO.SeekOrigin.Begin);
                using (System.IO.StreamReader streamReader = new System.IO.StreamReader(memoryStream)) {
                    return streamReader.ReadToEnd();
                }
            }
        }
        
        public static bool Deserialize(string xml, out InstallerClientsClientKey obj, out System.Exception exception) {
            exception = null;
            obj = null;
            try {
                obj = Deserialize(xml);
                return true;
            }
            catch (System.Exception ex) {
                exception = ex;
                return false;
            }
        }
        
        public static bool Deserialize(string xml, out InstallerClientsClientKey obj) {
            System.Exception exception = null;
            return Deserialize(xml, out obj, out exception);
        }
        
        public static InstallerClientsClientKey Deserialize(string xml) {
            using (System.IO.StringReader stringReader = new System.IO.StringReader(xml)) {
                return (InstallerClientsClientKey)Serializer.Deserialize(System.Xml.XmlReader.Create(stringReader));
            }
        }
        
        public virtual bool SaveToFile(string fileName, out System.Exception exception) {
            exception = null;
            try {
                this.SaveToFile(fileName);
                return true;
            }
            catch (System.Exception ex) {
                exception = ex;
                return false;
            }
        }
        
        public virtual void SaveToFile(string fileName) {
            string xmlString = this.Serialize();
            System.IO.FileInfo xmlFile = new System.IO.FileInfo(fileName);
            using (System.IO.StreamWriter streamWriter = xmlFile.CreateText()) {
                streamWriter.WriteLine(xmlString);
            }
        }
        
        public static bool LoadFromFile(string fileName, out InstallerClientsClientKey obj, out System.Exception exception) {
            exception = null;
            obj = null;
            try {
                obj = LoadFromFile(fileName);
                return true;
            }
            catch (System.Exception ex) {
                exception = ex;
                return false;
            }
        }
        
        public static bool LoadFromFile(string fileName, out InstallerClientsClientKey obj) {
            System.Exception exception = null;
            return LoadFromFile(fileName, out obj, out exception);
        }
        
        public static InstallerClientsClientKey LoadFromFile(string fileName) {
            string xmlString;
            using (System.IO.FileStream file = new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read))
            using (System.IO.StreamReader streamReader = new System.IO.StreamReader(file)) {
                xmlString = streamReader.ReadToEnd();
            }
            return Deserialize(xmlString);
        }
    }

    [Serializable()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.18060")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public class Configuration {
        
        private EnvironmentType qualityEnvironmentField;
        
        private EnvironmentType productionEnvironmentField;

        private EnvironmentType developmentEnvironmentField;
        
        private static System.Xml.Serialization.XmlSerializer serializer;
        
        public Configuration() {
            this.developmentEnvironmentField = new EnvironmentType();
            this.productionEnvironmentField = new EnvironmentType();
            this.qualityEnvironmentField = new EnvironmentType();
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public EnvironmentType QualityEnvironment {
            get {
                return this.qualityEnvironmentField;
            }
            set {
                this.qualityEnvironmentField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public EnvironmentType ProductionEnvironment {
            get {
                return this.productionEnvironmentField;
            }
            set {
                this.productionEnvironmentField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public EnvironmentType DevelopmentEnvironment {
            get {
                return this.developmentEnvironmentField;
            }
            set {
                this.developmentEnvironmentField = value;
            }
        }
        
        private static System.Xml.Serialization.XmlSerializer Serializer {
            get {
                if (serializer == null) {
                    serializer = new System.Xml.Serialization.XmlSerializer(typeof(Configuration));
                }
                return serializer;
            }
        }
        
        public virtual string Serialize() {
            using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream()) {
                Serializer.Serialize(memoryStream, this);
                memoryStream.Seek(0, System.IO.SeekOrigin.Begin);
                using (System.IO.StreamReader streamReader = new System.IO.StreamReader(memoryStream)) {
                    return streamReader.ReadToEnd();
                }
            }
        }
        
        public static bool Deserialize(string xml, out Configuration obj, out System.Exception exception) {
            exception = null;
            obj = null;
            try {
                obj = Deserialize(xml);
                return true;
            }
            catch (System.Exception ex) {
                exception = ex;
                return false;
            }
        }
        
        public static bool Deserialize(string xml, out Configuration obj) {
            System.Exception exception = null;
            return Deserialize(xml, out obj, out exception);
        }
        
        public static Configuration Deserialize(string xml) {
            using (System.IO.StringReader stringReader = new System.IO.StringReader(xml)) {
                return (Configuration)Serializer.Deserialize(System.Xml.XmlReader.Create(stringReader));
            }
        }
        
        public virtual bool SaveToFile(string fileName, out System.Exception exception) {
            exception = null;
            try {
                this.SaveToFile(fileName);
                return true;
            }
            catch (System.Exception ex) {
                exception = ex;
                return false;
            }
        }
        
        public virtual void SaveToFile(string fileName) {
            string xmlString = this.Serialize();
            System.IO.FileInfo xmlFile = new System.IO.FileInfo(fileName);
            using (System.IO.StreamWriter streamWriter = xmlFile.CreateText()) {
                streamWriter.WriteLine(xmlString);
            }
        }
        
        public static bool LoadFromFile(string fileName, out Configuration obj, out System.Exception exception) {
            exception = null;
            obj = null;
            try {
                obj = LoadFromFile(fileName);
                return true;
            }
            catch (System.Exception ex) {
                exception = ex;
                return false;
            }
        }
        
        public static bool LoadFromFile(string fileName, out Configuration obj) {
            System.Exception exception = null;
            return LoadFromFile(fileName, out obj, out exception);
        }
        
        public static Configuration LoadFromFile(string fileName) {
            string xmlString;
            using (System.IO.FileStream file = new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read))
            using (System.IO.StreamReader streamReader = new System.IO.StreamReader(file)) {
                xmlString = streamReader.ReadToEnd();
            }
            return Deserialize(xmlString);
        }
    }

    [Serializable()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.18060")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class InstallerDeploymentDescriptor {
        
        private string idField;
        
        private string iISIdField;
        
        private InstallerDeploymentDescriptorEnviroment enviromentField;
        
        private System.Collections.Generic.List<TaskType> tasksField;
        
        private static System.Xml.Serialization.XmlSerializer serializer;
        
        public InstallerDeploymentDescriptor() {
            this.tasksField = new System.Collections.Generic.List<TaskType>();
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string ID {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string IISId {
            get {
                return this.iISIdField;
            }
            set {
                this.iISIdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public InstallerDeploymentDescriptorEnviroment Enviroment {
            get {
                return this.enviromentField;
            }
            set {
                this.enviromentField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayAttribute(Order=3)]
        [System.Xml.Serialization.XmlArrayItemAttribute("CopyFolderTask", typeof(InstallerDeploymentDescriptorCopyFolderTask), IsNullable=false)]
        [System.Xml.Serialization.XmlArrayItemAttribute("TaskDatabaseScript", typeof(InstallerDeploymentDescriptorTaskDatabaseScript), IsNullable=false)]
        [System.Xml.Serialization.XmlArrayItemAttribute("TaskFileReplacer", typeof(InstallerDeploymentDescriptorTaskFileReplacer), IsNullable=false)]
        [System.Xml.Serialization.XmlArrayItemAttribute("TaskGACInstall", typeof(InstallerDeploymentDescriptorTaskGACInstall), IsNullable=false)]
        [System.Xml.Serialization.XmlArrayItemAttribute("TaskGenerateConnectionStrings", typeof(InstallerDeploymentDescriptorTaskGenerateConnectionStrings), IsNullable=false)]
        [System.Xml.Serialization.XmlArrayItemAttribute("TaskGenerateLinqConnectionStrings", typeof(InstallerDeploymentDescriptorTaskGenerateLinqConnectionStrings), IsNullable=false)]
        [System.Xml.Serialization.XmlArrayItemAttribute("TaskIISConfig", typeof(InstallerDeploymentDescriptorTaskIISConfig), IsNullable=false)]
        [System.Xml.Serialization.XmlArrayItemAttribute("TaskWindowsSchedulerTask", typeof(InstallerDeploymentDescriptorTaskWindowsSchedulerTask), IsNullable=false)]
        [System.Xml.Serialization.XmlArrayItemAttribute("RunCommandTask", typeof(InstallerDeploymentDescriptorRunCommandTask), IsNullable=false)]
        [System.Xml.Serialization.XmlArrayItemAttribute("ManageServiceTask", typeof(InstallerDeploymentDescriptorManageServiceTask), IsNullable=false)]
        public System.Collections.Generic.List<TaskType> Tasks {
            get {
                return this.tasksField;
            }
            set {
                this.tasksField = value;
            }
        }
        
        private static System.Xml.Serialization.XmlSerializer Serializer {
            get {
                if (serializer == null) {
                    serializer = new System.Xml.Serialization.XmlSerializer(typeof(InstallerDeploymentDescriptor));
                }
                return serializer;
            }
        }
        
        public virtual string Serialize() {
            using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream()) {
                Serializer.Serialize(memoryStream, this);
                memoryStream.Seek(0, System.IO.SeekOrigin.Begin);
                using (System.IO.StreamReader streamReader = new System.IO.StreamReader(memoryStream)) {
                    return streamReader.ReadToEnd();
                }
            }
        }
        
        public static bool Deserialize(string xml, out InstallerDeploymentDescriptor obj, out System.Exception exception) {
            exception = null;
            obj = null;
            try {
                obj = Deserialize(xml);
                return true;
            }
            catch (System.Exception ex) {
                exception = ex;
                return false;
            }
        }
        
        public static bool Deserialize(string xml, out InstallerDeploymentDescriptor obj) {
            System.Exception exception = null;
            return Deserialize(xml, out obj, out exception);
        }
        
        public static InstallerDeploymentDescriptor Deserialize(string xml) {
            using (System.IO.StringReader stringReader = new System.IO.StringReader(xml)) {
                return (InstallerDeploymentDescriptor)Serializer.Deserialize(System.Xml.XmlReader.Create(stringReader));
            }
        }
        
        public virtual bool SaveToFile(string fileName, out System.Exception exception) {
            exception = null;
            try {
                this.SaveToFile(fileName);
                return true;
            }
            catch (System.Exception ex) {
                exception = ex;
                return false;
            }
        }
        
        public virtual void SaveToFile(string fileName) {
            string xmlString = this.Serialize();
            System.IO.FileInfo xmlFile = new System.IO.FileInfo(fileName);
            using (System.IO.StreamWriter streamWriter = xmlFile.CreateText()) {
                streamWriter.WriteLine(xmlString);
            }
        }
        
        public static bool LoadFromFile(string fileName, out InstallerDeploymentDescriptor obj, out System.Exception exception) {
            exception = null;
            obj = null;
            try {
                obj = LoadFromFile(fileName);
                return true;
            }
            catch (System.Exception ex) {
                exception = ex;
                return false;
            }
        }
        
        public static bool LoadFromFile(string fileName, out InstallerDeploymentDescriptor obj) {
            System.Exception exception = null;
            return LoadFromFile(fileName, out obj, out exception);
        }
        
        public static InstallerDeploymentDescriptor LoadFromFile(string fileName) {
            string xmlString;
            using (System.IO.FileStream file = new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read))
            using (System.IO.StreamReader streamReader = new System.IO.StreamReader(file)) {
                xmlString = streamReader.ReadToEnd();
            }
            return Deserialize(xmlString);
        }
    }

    [Serializable()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.18060")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class InstallerDeploymentDescriptorCopyFolderTask : TaskType {
        
        private System.Collections.Generic.List<InstallerDeploymentDescriptorCopyFolderTaskCopyFolderTaskConfiguration> copyFolderTaskConfigurationField;
        
        private static System.Xml.Serialization.XmlSerializer serializer;
        
        public InstallerDeploymentDescriptorCopyFolderTask() {
            this.copyFolderTaskConfigurationField = new System.Collections.Generic.List<InstallerDeploymentDescriptorCopyFolderTaskCopyFolderTaskConfiguration>();
        }
        
        [System.Xml.Serialization.XmlElementAttribute("CopyFolderTaskConfiguration", Order=0)]
        public System.Collections.Generic.List<InstallerDeploymentDescriptorCopyFolderTaskCopyFolderTaskConfiguration> CopyFolderTaskConfiguration {
            get {
                return this.copyFolderTaskConfigurationField;
            }
            set {
                this.copyFolderTaskConfigurationField = value;
            }
        }
        
        private static System.Xml.Serialization.XmlSerializer Serializer {
            get {
                if (serializer == null) {
                    serializer = new System.Xml.Serialization.XmlSerializer(typeof(InstallerDeploymentDescriptorCopyFolderTask));
                }
                return serializer;
            }
        }
        
        public virtual string Serialize() {
            using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream()) {
                Serializer.Serialize(memoryStream, this);
                memoryStream.Seek(0, System.IO.SeekOrigin.Begin);
                using (System.IO.StreamReader streamReader = new System.IO.StreamReader(memoryStream)) {
                    return streamReader.ReadToEnd();
                }
            }
        }
        
        public static bool Deserialize(string xml, out InstallerDeploymentDescriptorCopyFolderTask obj, out System.Exception exception) {
            exception = null;
            obj = null;
            try {
                obj = Deserialize(xml);
                return true;
            }
            catch (System.Exception ex) {
                exception = ex;
                return false;
            }
        }
        
        public static bool Deserialize(string xml, out InstallerDeploymentDescriptorCopyFolderTask obj) {
            System.Exception exception = null;
            return Deserialize(xml, out obj, out exception);
        }
        
        public static InstallerDeploymentDescriptorCopyFolderTask Deserialize(string xml) {
            using (System.IO.StringReader stringReader = new System.IO.StringReader(xml)) {
                return (InstallerDeploymentDescriptorCopyFolderTask)Serializer.Deserialize(System.Xml.XmlReader.Create(stringReader));
            }
        }
        
        public virtual bool SaveToFile(string fileName, out System.Exception exception) {
            exception = null;
            try {
                this.SaveToFile(fileName);
                return true;
            }
            catch (System.Exception ex) {
                exception = ex;
                return false;
            }
        }
        
        public virtual void SaveToFile(string fileName) {
            string xmlString = this.Serialize();
            System.IO.FileInfo xmlFile = new System.IO.FileInfo(fileName);
            using (System.IO.StreamWriter streamWriter = xmlFile.CreateText()) {
                streamWriter.WriteLine(xmlString);
            }
        }
        
        public static bool LoadFromFile(string fileName, out InstallerDeploymentDescriptorCopyFolderTask obj, out System.Exception exception) {
            exception = null;
            obj = null;
            try {
                obj = LoadFromFile(fileName);
                return true;
            }
            catch (System.Exception ex) {
                exception = ex;
                return false;
            }
        }
        
        public static bool LoadFromFile(string fileName, out InstallerDeploymentDescriptorCopyFolderTask obj) {
            System.Exception exception = null;
            return LoadFromFile(fileName, out obj, out exception);
        }
        
        public static InstallerDeploymentDescriptorCopyFolderTask LoadFromFile(string fileName) {
            string xmlString;
            using (System.IO.FileStream file = new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read))
            using (System.IO.StreamReader streamReader = new System.IO.StreamReader(file)) {
                xmlString = streamReader.ReadToEnd();
            }
            return Deserialize(xmlString);
        }
    }

    [Serializable()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.18060")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class InstallerDeploymentDescriptorCopyFolderTaskCopyFolderTaskConfiguration {
        
        private string sourceField;
        
        private string destinationField;
        
        private bool copySubfoldersField;
        
        private bool overwriteField;
        
        private static System.Xml.Serialization.XmlSerializer serializer;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string Source {
            get {
                return this.sourceField;
            }
            set {
                this.sourceField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string Destination {
            get {
                return this.destinationField;
            }
            set {
                this.destinationField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public bool CopySubfolders {
            get {
                return this.copySubfoldersField;
            }
            set {
                this.copySubfoldersField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public bool Overwrite {
            get {
                return this.overwriteField;
            }
            set {
                this.overwriteField = value;
            }
        }
        
        private static System.Xml.Serialization.XmlSerializer Serializer {
            get {
                if (serializer == null) {
                    serializer = new System.Xml.Serialization.XmlSerializer(typeof(InstallerDeploymentDescriptorCopyFolderTaskCopyFolderTaskConfiguration));
                }
                return serializer;
            }
        }
        
        public virtual string Serialize() {
            using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream()) {
                Serializer.Serialize(memoryStream, this);
                memoryStream.Seek(0, System.IO.SeekOrigin.Begin);
                using (System.IO.StreamReader streamReader = new System.IO.StreamReader(memoryStream)) {
                    return streamReader.ReadToEnd();
                }
            }
        }
        
        public static bool Deserialize(string xml, out InstallerDeploymentDescriptorCopyFolderTaskCopyFolderTaskConfiguration obj, out System.Exception exception) {
            exception = null;
            obj = null;
            try {
                obj = Deserialize(xml);
                return true;
            }
            catch (System.Exception ex) {
                exception = ex;
                return false;
            }
        }
        
        public static bool Deserialize(string xml, out InstallerDeploymentDescriptorCopyFolderTaskCopyFolderTaskConfiguration obj) {
            System.Exception exception = null;
            return Deserialize(xml, out obj, out exception);
        }
        
        public static InstallerDeploymentDescriptorCopyFolderTaskCopyFolderTaskConfiguration Deserialize(string xml) {
            using (System.IO.StringReader stringReader = new System.IO.StringReader(xml)) {
                return (InstallerDeploymentDescriptorCopyFolderTaskCopyFolderTaskConfiguration)Serializer.Deserialize(System.Xml.XmlReader.Create(stringReader));
            }
        }
        
        public virtual bool SaveToFile(string fileName, out System.Exception exception) {
            exception = null;
            try {
                this.SaveToFile(fileName);
                return true;
            }
            catch (System.Exception ex) {
                exception = ex;
                return false;
            }
        }
        
        public virtual void SaveToFile(string fileName) {
            string xmlString = this.Serialize();
            System.IO.FileInfo xmlFile = new System.IO.FileInfo(fileName);
            using (System.IO.StreamWriter streamWriter = xmlFile.CreateText()) {
                streamWriter.WriteLine(xmlString);
            }
        }
        
        public static bool LoadFromFile(string fileName, out InstallerDeploymentDescriptorCopyFolderTaskCopyFolderTaskConfiguration obj, out System.Exception exception) {
            exception = null;
            obj = null;
            try {
                obj = LoadFromFile(fileName);
                return true;
            }
            catch (System.Exception ex) {
                exception = ex;
                return false;
            }
        }
        
        public static bool LoadFromFile(string fileName, out InstallerDeploymentDescriptorCopyFolderTaskCopyFolderTaskConfiguration obj) {
            System.Exception exception = null;
            return LoadFromFile(fileName, out obj, out exception);
        }
        
        public static InstallerDeploymentDescriptorCopyFolderTaskCopyFolderTaskConfiguration LoadFromFile(string fileName) {
            string xmlString;
            using (System.IO.FileStream file = new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read))
            using (System.IO.StreamReader streamReader = new System.IO.StreamReader(file)) {
                xmlString = streamReader.ReadToEnd();
            }
            return Deserialize(xmlString);
        }
    }

    [Serializable()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.18060")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class InstallerDeploymentDescriptorManageServiceTask : TaskType {
        
        private System.Collections.Generic.List<InstallerDeploymentDescriptorManageServiceTaskManageServiceTaskConfiguration> manageServiceTaskConfigurationField;
        
        private static System.Xml.Serialization.XmlSerializer serializer;
        
        public InstallerDeploymentDescriptorManageServiceTask() {
            this.manageServiceTaskConfigurationField = new System.Collections.Generic.List<InstallerDeploymentDescriptorManageServiceTaskManageServiceTaskConfiguration>();
        }
        
        [System.Xml.Serialization.XmlElementAttribute("ManageServiceTaskConfiguration", Order=0)]
        public System.Collections.Generic.List<InstallerDeploymentDescriptorManageServiceTaskManageServiceTaskConfiguration> ManageServiceTaskConfiguration {
            get {
                return this.manageServiceTaskConfigurationField;
            }
            set {
                this.manageServiceTaskConfigurationField = value;
            }
        }
        
        private static System.Xml.Serialization.XmlSerializer Serializer {
            get {
                if (serializer == null) {
                    serializer = new System.Xml.Serialization.XmlSerializer(typeof(InstallerDeploymentDescriptorManageServiceTask));
                }
                return serializer;
            }
        }
        
        public virtual string Serialize() {
            using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream()) {
                Serializer.Serialize(memoryStream, this);
                memoryStream.Seek(0, System.IO.SeekOrigin.Begin);
                using (System.IO.StreamReader streamReader = new System.IO.StreamReader(memoryStream)) {
                    return streamReader.ReadToEnd();
                }
            }
        }
        
        public static bool Deserialize(string xml, out InstallerDeploymentDescriptorManageServiceTask obj, out System.Exception exception) {
            exception = null;
            obj = null;
            try {
                obj = Deserialize(xml);
                return true;
            }
            catch (System.Exception ex) {
                exception = ex;
                return false;
            }
        }
        
        public static bool Deserialize(string xml, out InstallerDeploymentDescriptorManageServiceTask obj) {
            System.Exception exception = null;
            return Deserialize(xml, out obj, out exception);
        }
        
        public static InstallerDeploymentDescriptorManageServiceTask Deserialize(string xml) {
            using (System.IO.StringReader stringReader = new System.IO.StringReader(xml)) {
                return (InstallerDeploymentDescriptorManageServiceTask)Serializer.Deserialize(System.Xml.XmlReader.Create(stringReader));
            }
        }
        
        public virtual bool SaveToFile(string fileName, out System.Exception exception) {
            exception = null;
            try {
                this.SaveToFile(fileName);
                return true;
            }
            catch (System.Exception ex) {
                exception = ex;
                return false;
            }
        }
        
        public virtual void SaveToFile(string fileName) {
            string xmlString = this.Serialize();
            System.IO.FileInfo xmlFile = new System.IO.FileInfo(fileName);
            using (System.IO.StreamWriter streamWriter = xmlFile.CreateText()) {
                streamWriter.WriteLine(xmlString);
            }
        }
        
        public static bool LoadFromFile(string fileName, out InstallerDeploymentDescriptorManageServiceTask obj, out System.Exception exception) {
            exception = null;
            obj = null;
            try {
                obj = LoadFromFile(fileName);
                return true;
            }
            catch (System.Exception ex) {
                exception = ex;
                return false;
            }
        }
        
        public static bool LoadFromFile(string fileName, out InstallerDeploymentDescriptorManageServiceTask obj) {
            System.Exception exception = null;
            return LoadFromFile(fileName, out obj, out exception);
        }
        
        public static InstallerDeploymentDescriptorManageServiceTask LoadFromFile(string fileName) {
            string xmlString;
            using (System.IO.FileStream file = new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read))
            using (System.IO.StreamReader streamReader = new System.IO.StreamReader(file)) {
                xmlString = streamReader.ReadToEnd();
            }
            return Deserialize(xmlString);
        }
    }
}
