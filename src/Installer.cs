/*
 * Maps a deploy XML document onto plain classes that XmlSerializer fills: Installer is the root,
 * holding the client list, global variables and a list of deployment descriptors, and each nested
 * class mirrors one element, with its child elements as properties. Each constructor shown sets
 * its list and object properties to empty instances, so code walking a parsed file finds empty
 * collections and default objects rather than null where an element is absent. Order values fix
 * the element sequence, enums are matched by member name, and string elements are kept as raw text
 * without further parsing.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

// Deployment model of DEPLOY.XML (root <Installer>, no namespace), the part of the XSD classes that
// Client_Identifiers.cs does not hold. Only the members the forms read are declared; other
// elements of a deploy file are skipped by XmlSerializer.
namespace SyraZo.Tools.ConfigDeployIIS {
    [Serializable()]
    [XmlType(AnonymousType=true)]
    [XmlRoot(Namespace="", IsNullable=false)]
    public class Installer {
        /// <summary>
        /// XmlSerializer runs this parameterless constructor before reading, so a file without
        /// Clients or GlobalVars still yields non-null Clients and GlobalVars, each with an empty
        /// Entry or Client list.
        /// </summary>
        public Installer() {
            this.Clients = new InstallerClients();
            this.GlobalVars = new InstallerGlobalVars();
            this.DeploymentDescriptor = new List<InstallerDeploymentDescriptor>();
        }

        /// <summary>
        /// Once any member of a class carries an Order, XmlSerializer requires one on every
        /// serialized member of that class; 0, 1 and 2 make the written sequence Clients,
        /// GlobalVars, DeploymentDescriptor.
        /// </summary>
        [XmlElement(Order=0)]
        public InstallerClients Clients { get; set; }

        [XmlElement(Order=1)]
        public InstallerGlobalVars GlobalVars { get; set; }

        /// <summary>
        /// XmlElement on a list means repeated elements directly under the root with no wrapper;
        /// three DeploymentDescriptor elements give a three-item list in file order.
        /// </summary>
        [XmlElement("DeploymentDescriptor", Order=2)]
        public List<InstallerDeploymentDescriptor> DeploymentDescriptor { get; set; }
    }

    [Serializable()]
    [XmlType(AnonymousType=true)]
    public class InstallerClients {
        public InstallerClients() {
            this.Client = new List<InstallerClientsClient>();
        }

        /// <summary>
        /// Client elements repeat directly inside Clients; a Clients element with no children
        /// leaves the constructor's empty list.
        /// </summary>
        [XmlElement("Client", Order=0)]
        public List<InstallerClientsClient> Client { get; set; }
    }

    [Serializable()]
    [XmlType(AnonymousType=true)]
    public class InstallerClientsClient {
        /// <summary>
        /// Key and Configuration start as empty instances, so a client missing either element still
        /// exposes an object whose members sit at their defaults.
        /// </summary>
        public InstallerClientsClient() {
            this.Key = new InstallerClientsClientKey();
            this.Configuration = new Configuration();
        }

        [XmlElement(Order=0)]
        public string Name { get; set; }

        [XmlElement(Order=1)]
        public InstallerClientsClientKey Key { get; set; }

        [XmlElement(Order=2)]
        public Configuration Configuration { get; set; }
    }

    /// <summary>
    /// Carries no AnonymousType flag, so it stays a named schema type, unlike most of the nested
    /// classes around it.
    /// </summary>
    [Serializable()]
    public class EnvironmentType {
        public EnvironmentType() {
            this.IIS = new List<EnvironmentTypeIIS>();
            this.Database = new EnvironmentTypeDatabase();
            this.Dictionary = new EnvironmentTypeDictionary();
        }

        /// <summary>
        /// One IIS element per site, repeated without a wrapper; a file with no IIS element leaves
        /// the constructor's empty list.
        /// </summary>
        [XmlElement("IIS", Order=0)]
        public List<EnvironmentTypeIIS> IIS { get; set; }

        [XmlElement(Order=1)]
        public EnvironmentTypeDatabase Database { get; set; }

        [XmlElement(Order=2)]
        public EnvironmentTypeDictionary Dictionary { get; set; }

        [XmlElement(Order=3)]
        public string PemSynchronizerInstalationFolder { get; set; }

        [XmlElement(Order=4)]
        public string PemSynchronizerServiceName { get; set; }
    }

    // A site: the members of a virtual directory, then Port, Id and the site's applications.
    [Serializable()]
    [XmlType(AnonymousType=true)]
    public class EnvironmentTypeIIS : IISDefinitionType {
        /// <summary>
        /// Application starts empty, so a site with no Application elements reports zero
        /// applications rather than null.
        /// </summary>
        public EnvironmentTypeIIS() {
            this.Application = new List<IISDefinitionType>();
        }

        [XmlElement(Order=0)]
        public string Port { get; set; }

        [XmlElement(Order=1)]
        public string Id { get; set; }

        [XmlElement("Application", Order=2)]
        public List<IISDefinitionType> Application { get; set; }
    }

    // A virtual directory (application) with its pool; InstalationFolder is relative, e.g. "a\b\c".
    [Serializable()]
    public class IISDefinitionType {
        [XmlElement(Order=0)]
        public string Name { get; set; }

        [XmlElement(Order=1)]
        public string InstalationFolder { get; set; }

        [XmlElement(Order=2)]
        public string ApplicationPool { get; set; }

        [XmlElement(Order=3)]
        public string Framework { get; set; }

        [XmlElement(Order=4)]
        public string Architecture { get; set; }

        [XmlElement(Order=5)]
        public string PoolType { get; set; }

        [XmlElement(Order=6)]
        public string PoolIdentityType { get; set; }

        [XmlElement(Order=7)]
        public string PoolUserName { get; set; }

        [XmlElement(Order=8)]
        public string PoolPassword { get; set; }
    }

    [Serializable()]
    [XmlType(AnonymousType=true)]
    public class EnvironmentTypeDatabase {
        public EnvironmentTypeDatabase() {
            this.Credencial = new List<CredencialType>();
        }

        /// <summary>
        /// Read by member name, for example Type set to SQLServer; any other text makes
        /// deserialization fail, and a missing element leaves Oracle, the first member and value 0.
        /// </summary>
        [XmlElement(Order=0)]
        public EnvironmentTypeDatabaseType Type { get; set; }

        [XmlElement("Credencial", Order=1)]
        public List<CredencialType> Credencial { get; set; }
    }

    [Serializable()]
    [XmlType(AnonymousType=true)]
    public enum EnvironmentTypeDatabaseType {
        Oracle,
        SQLServer,
    }

    [Serializable()]
    public class CredencialType {
        public CredencialType() {
            this.Company = new List<string>();
        }

        [XmlElement(Order=0)]
        public string Server { get; set; }

        [XmlElement(Order=1)]
        public string Catalog { get; set; }

        [XmlElement(Order=2)]
        public string User { get; set; }

        [XmlElement(Order=3)]
        public string Password { get; set; }

        [XmlElement(Order=4)]
        public string Default { get; set; }

        /// <summary>
        /// Parsed as xs:boolean, so "true" or "1" gives true and "false" or "0" gives false; a
        /// missing element leaves it false.
        /// </summary>
        [XmlElement(Order=5)]
        public bool ToConnectionString { get; set; }

        [XmlElement(Order=6)]
        public bool Linq { get; set; }

        [XmlElement(Order=7)]
        public string DatabaseCredentialId { get; set; }

        [XmlElement(Order=8)]
        public string CustomDatabaseCredentialId { get; set; }

        /// <summary>
        /// Company strings repeat directly under the credential, so two Company elements give a
        /// two-item list.
        /// </summary>
        [XmlElement("Company", Order=9)]
        public List<string> Company { get; set; }
    }

    [Serializable()]
    [XmlType(AnonymousType=true)]
    public class EnvironmentTypeDictionary {
        public EnvironmentTypeDictionary() {
            this.Entry = new List<EnvironmentTypeDictionaryEntry>();
        }

        [XmlElement("Entry", Order=0)]
        public List<EnvironmentTypeDictionaryEntry> Entry { get; set; }
    }

    [Serializable()]
    [XmlType(AnonymousType=true)]
    public class EnvironmentTypeDictionaryEntry {
        [XmlElement(Order=0)]
        public string Key { get; set; }

        [XmlElement(Order=1)]
        public string Value { get; set; }
    }

    [Serializable()]
    [XmlType(AnonymousType=true)]
    public class InstallerGlobalVars {
        public InstallerGlobalVars() {
            this.Entry = new List<InstallerGlobalVarsEntry>();
        }

        /// <summary>
        /// Entry elements repeat directly inside GlobalVars; a GlobalVars element with no entries
        /// leaves the constructor's empty list.
        /// </summary>
        [XmlElement("Entry", Order=0)]
        public List<InstallerGlobalVarsEntry> Entry { get; set; }
    }

    [Serializable()]
    [XmlType(AnonymousType=true)]
    public class InstallerGlobalVarsEntry {
        [XmlElement(Order=0)]
        public string Key { get; set; }

        [XmlElement(Order=1)]
        public string LocalConfig { get; set; }

        [XmlElement(Order=2)]
        public string Value { get; set; }
    }

    /// <summary>
    /// Values are read and written by member name, so a file must hold, for example,
    /// ProductionEnvironment exactly; renaming a member stops existing files from parsing.
    /// </summary>
    [Serializable()]
    [XmlType(AnonymousType=true)]
    public enum InstallerDeploymentDescriptorEnviroment {
        QualityEnvironment,
        ProductionEnvironment,
        DevelopmentEnvironment,
    }

    // Base of every <Tasks> item; the item's element name picks the subclass, TaskClass the code path.
    [Serializable()]
    public class TaskType {
        [XmlElement(Order=0)]
        public string TaskClass { get; set; }
    }

    [Serializable()]
    [XmlType(AnonymousType=true)]
    public class InstallerDeploymentDescriptorTaskGenerateConnectionStrings : TaskType {
        public InstallerDeploymentDescriptorTaskGenerateConnectionStrings() {
            this.Folders = new List<string>();
            this.FoldersLink = new List<string>();
            this.FoldersOracleProvider = new List<string>();
            this.CustomFolders = new List<CustomFolder>();
        }

        /// <summary>
        /// XmlArray adds a wrapper, so a Folders element holding Folder items "a" and "b" gives
        /// ["a","b"]; all three folder lists use the item name Folder and are told apart only by
        /// their wrapper element.
        /// </summary>
        [XmlArray(Order=0)]
        [XmlArrayItem("Folder", IsNullable=false)]
        public List<string> Folders { get; set; }

        [XmlArray(Order=1)]
        [XmlArrayItem("Folder", IsNullable=false)]
        public List<string> FoldersLink { get; set; }

        [XmlArray(Order=2)]
        [XmlArrayItem("Folder", IsNullable=false)]
        public List<string> FoldersOracleProvider { get; set; }

        /// <summary>
        /// Items are CustomFolder elements inside a CustomFolders wrapper, each read into a
        /// CustomFolder with its name and credential ids.
        /// </summary>
        [XmlArray(Order=3)]
        [XmlArrayItem("CustomFolder", IsNullable=false)]
        public List<CustomFolder> CustomFolders { get; set; }
    }

    [Serializable()]
    public class CustomFolder {
        public CustomFolder() {
            this.CustomDatabaseCredentialId = new List<string>();
        }

        [XmlElement(Order=0)]
        public string Name { get; set; }

        /// <summary>
        /// Unlike the folder lists above, these ids repeat directly inside CustomFolder with no
        /// wrapper element.
        /// </summary>
        [XmlElement("CustomDatabaseCredentialId", Order=1)]
        public List<string> CustomDatabaseCredentialId { get; set; }
    }

    [Serializable()]
    [XmlType(AnonymousType=true)]
    public class InstallerDeploymentDescriptorTaskGenerateLinqConnectionStrings : TaskType {
        public InstallerDeploymentDescriptorTaskGenerateLinqConnectionStrings() {
            this.ConnectionString = new List<InstallerDeploymentDescriptorTaskGenerateLinqConnectionStringsConnectionString>();
            this.Folders = new List<string>();
        }

        /// <summary>
        /// ConnectionString entries repeat inline under the task, while Folders below still needs
        /// its wrapper around Folder items.
        /// </summary>
        [XmlElement("ConnectionString", Order=0)]
        public List<InstallerDeploymentDescriptorTaskGenerateLinqConnectionStringsConnectionString> ConnectionString { get; set; }

        [XmlArray(Order=1)]
        [XmlArrayItem("Folder", IsNullable=false)]
        public List<string> Folders { get; set; }
    }

    [Serializable()]
    [XmlType(AnonymousType=true)]
    public class InstallerDeploymentDescriptorTaskGenerateLinqConnectionStringsConnectionString {
        [XmlElement(Order=0)]
        public string DatabaseCredentialId { get; set; }

        [XmlElement(Order=1)]
        public string Prefix { get; set; }

        /// <summary>
        /// A missing PrefixOnly element leaves false.
        /// </summary>
        [XmlElement(Order=2)]
        public bool PrefixOnly { get; set; }

        [XmlElement(Order=3)]
        public string ConnectionStringMetadata { get; set; }
    }

    [Serializable()]
    [XmlType(AnonymousType=true)]
    public class InstallerDeploymentDescriptorTaskFileReplacer : TaskType {
        public InstallerDeploymentDescriptorTaskFileReplacer() {
            this.ReplaceConfiguration = new List<InstallerDeploymentDescriptorTaskFileReplacerReplaceConfiguration>();
        }

        [XmlElement("ReplaceConfiguration", Order=0)]
        public List<InstallerDeploymentDescriptorTaskFileReplacerReplaceConfiguration> ReplaceConfiguration { get; set; }
    }

    [Serializable()]
    [XmlType(AnonymousType=true)]
    public class InstallerDeploymentDescriptorTaskFileReplacerReplaceConfiguration {
        public InstallerDeploymentDescriptorTaskFileReplacerReplaceConfiguration() {
            this.ReplaceArgs = new List<InstallerDeploymentDescriptorTaskFileReplacerReplaceConfigurationReplaceArgs>();
        }

        [XmlElement(Order=0)]
        public string FileRelativePath { get; set; }

        [XmlElement("ReplaceArgs", Order=1)]
        public List<InstallerDeploymentDescriptorTaskFileReplacerReplaceConfigurationReplaceArgs> ReplaceArgs { get; set; }
    }

    [Serializable()]
    [XmlType(AnonymousType=true)]
    public class InstallerDeploymentDescriptorTaskFileReplacerReplaceConfigurationReplaceArgs {
        [XmlElement(Order=0)]
        public string SearchFor { get; set; }

        [XmlElement(Order=1)]
        public string ReplaceWith { get; set; }

        /// <summary>
        /// A ReplaceArgs without a ReplaceFunction element keeps the enum default, _NULL_, because
        /// that member is declared first and so has value 0.
        /// </summary>
        [XmlElement(Order=2)]
        public InstallerDeploymentDescriptorTaskFileReplacerReplaceConfigurationReplaceArgsReplaceFunction ReplaceFunction { get; set; }
    }

    [Serializable()]
    [XmlType(AnonymousType=true)]
    public enum InstallerDeploymentDescriptorTaskFileReplacerReplaceConfigurationReplaceArgsReplaceFunction {
        /// <summary>
        /// Reordering these members renumbers them, so a different name would become the value of
        /// an omitted ReplaceFunction.
        /// </summary>
        _NULL_,
        None,
        ReplaceKeyWithVariables,
        GetSessionStateSection,
        GetDerivedVariableValue,
        GetGlobalVar,
    }

    /// <summary>
    /// These task types add nothing to TaskType, so deserializing one keeps only its TaskClass text
    /// and drops every other child element.
    /// </summary>
    [Serializable()]
    [XmlType(AnonymousType=true)]
    public class InstallerDeploymentDescriptorTaskDatabaseScript : TaskType {
    }

    [Serializable()]
    [XmlType(AnonymousType=true)]
    public class InstallerDeploymentDescriptorTaskGACInstall : TaskType {
    }

    [Serializable()]
    [XmlType(AnonymousType=true)]
    public class InstallerDeploymentDescriptorTaskIISConfig : TaskType {
    }

    [Serializable()]
    [XmlType(AnonymousType=true)]
    public class InstallerDeploymentDescriptorTaskWindowsSchedulerTask : TaskType {
    }

    [Serializable()]
    [XmlType(AnonymousType=true)]
    public class InstallerDeploymentDescriptorRunCommandTask : TaskType {
    }

    /// <summary>
    /// Neither derives from TaskType nor declares members, so an element read into it becomes an
    /// empty instance whatever it contains.
    /// </summary>
    [Serializable()]
    [XmlType(AnonymousType=true)]
    public class InstallerDeploymentDescriptorManageServiceTaskManageServiceTaskConfiguration {
    }
}
