/*
 * Declares the nested data types the installer form works with, plus one static field shared by
 * all instances of the form. A Product ties a name and id to a list of DeployClient entries and to
 * a DeployDefinition. Each client nests configurations, which hold IIS site, database credential
 * and dictionary lists. The definition holds global variables and tasks, and tasks reach down
 * through folders to credentials, files and apps. Further structs describe global machine and
 * client settings, install logs, IIS web service settings, mime types, pool settings and tasks,
 * all as plain value holders with no behaviour.
 */
using System;
using System.Web;
using System.Windows.Forms;
using System.Configuration;
using System.Collections.Generic;
using Ionic.Zip;
using Newtonsoft.Json;
using Microsoft.Web.Administration;
using FileHasher;
using Microsoft.CSharp.RuntimeBinder;
using System.Runtime.CompilerServices;

namespace SyraZo.Tools.ConfigDeployIIS
{
    public partial class Form_Install_IIS_V3 : Form
     {
        /// <summary>
        /// A struct, so copying a Product copies the reference to the deployClient list rather than
        /// the list itself, and both copies then see the same items; default(Product) leaves both
        /// the list and the definition's own lists null.
        /// </summary>
        public struct Product
        {
            public string product_name;
            public int product_id;
            public List<DeployClient> deployClient { get; set; }
            public DeployDefinition deployDefinition { get; set; }
        }
        /// <summary>
        /// Three values with the underlying numbers 0, 1 and 2, so Oracle is what
        /// default(DatabaseType) yields.
        /// </summary>
        public enum DatabaseType
        {
            Oracle,
            SQLServer,
            Other
        }
        /// <summary>
        /// ERROR is value 0 and therefore the default of an unset LogLevel field.
        /// </summary>
        public enum LogLevel
        {
            ERROR,
            PREPARE_INSTALL_APPLY_GLOBAL_VARS,
            PREPARE_INSTALL_APPLY_DICTIONARY
        }
        public enum LogColor
        {
            S,
            E
        }
        /// <summary>
        /// Credential fields picked for a linq connection string (Company, Server, User, Password).
        /// </summary>
        public class CredentialInfo<T1, T2, T3, T4>
        {
            /// <summary>
            /// Each argument is stored unchanged, and with get-only properties the four values
            /// cannot be reassigned after construction.
            /// </summary>
            public CredentialInfo(T1 company, T2 server, T3 user, T4 password)
            {
                Company = company;
                Server = server;
                User = user;
                Password = password;
            }
            public T1 Company { get; }
            public T2 Server { get; }
            public T3 User { get; }
            public T4 Password { get; }
        }
        /// <summary>
        /// A key and value pair. The generic Dictionary has another arity (two type parameters), so inside
        /// this class it is still written by its short name.
        /// </summary>
        public struct Dictionary
        {
            public string key;
            public string value;
        }

        /// <summary>
        /// A machine record that lists the clients attached to that machine by id, name and
        /// initials.
        /// </summary>
        public struct GlobalConfigMachine
        {
            public int machine_id;
            public string machine_name;
            public string machine_ip;
            public List<GlobalConfigMachineClient> globalConfigMachineClientList;
        }

        /// <summary>
        /// Uses auto-properties where most structs here use public fields; both kinds are read and
        /// written the same way in C#.
        /// </summary>
        public struct GlobalConfigMachineClient
        {
            public int client_id { get; set; }
            public string client_name { get; set; }
            public string client_initials { get; set; }
        }

        /// <summary>
        /// One named setting inside an environment; config_value is kept as a string whatever it
        /// holds.
        /// </summary>
        public struct GlobalClientConfig
        {
            public int config_id;
            public string config_name;
            public string config_value;
        }

        /// <summary>
        /// An environment groups its settings, so a client's value is reached through client, then
        /// environment, then config.
        /// </summary>
        public struct GlobalClientEnv
        {
            public int env_id;
            public string env_name;
            public List<GlobalClientConfig> globalClientConfigList;
        }
        /// <summary>
        /// Top of the client, environment and config hierarchy; globalClientEnvList is null until
        /// assigned.
        /// </summary>
        public struct GlobalConfigClient
        {
            public int client_id;
            public string client_name;
            public string client_initials;
            public List<GlobalClientEnv> globalClientEnvList;
        }

        public struct InstallLogDet
        {
            public int log_id;
            public string log_type;
            public string log_msg;
            public DateTime log_date;
            public string log_user;
            public string log_status;
        }
        /// <summary>
        /// Pairs a product name with its ordered list of log detail records.
        /// </summary>
        public struct InstallLog
        {
            public string product;
            public List<InstallLogDet> installLogDetList;
        }
        public struct Config
        {
            public string config_name { get; set; }
            public string config_value { get; set; }
        }
        public struct Configuration
        {
            public string configuration_name;
        }
        public struct Client
        {
            public string client_name;
        }
        /// <summary>
        /// One client with its configuration list, each entry carrying a conf_type and three
        /// optional lists.
        /// </summary>
        public struct DeployClient
        {
            public string client_name;
            public List<DeployClientConfiguration> configurationList;
        }

        /// <summary>
        /// Any of the three lists may be null when a configuration carries only one kind of data,
        /// so readers must check each before looping.
        /// </summary>
        public struct DeployClientConfiguration
        {
            public string conf_type;
            public List<DeployClientConfigurationIIS> iisList;
            public List<DeployClientConfigurationDataBase> dbList;
            public List<DeployClientConfigurationDictionaryEntry> dictionaryList;
        }
        public struct DeployClientConfigurationIIS
        {
            /// <summary>
            /// All ten members are strings, including port and id, so numeric values must be parsed
            /// by whatever reads them.
            /// </summary>
            public string name, port, applicationPool, framework, architecture, poolType, poolIdentityType, poolUserName, poolPassword, id;
        }

        public struct DeployClientConfigurationDataBase
        {
            public string type;
            public List<DeployClientConfigurationDataBaseCred> credentialList;
        }

        /// <summary>
        /// One database credential; databaseCredentialId is the value matched by
        /// DeployDefinitionTasksGenConnFoldersCred.databaseCredentialId, and companyList names the
        /// companies this credential serves.
        /// </summary>
        public struct DeployClientConfigurationDataBaseCred
        {
            public string server;
            public string default_s;
            public string catalog;
            public string user;
            public string password;
            public string toConnectionString, databaseCredentialId;
            public string linq;
            public string idApp;
            public List<DeployClientConfigurationDataBaseCompany> companyList;
        }

        public struct DeployClientConfigurationDataBaseCompany
        {
            public string company;
        }
        public struct DeployClientConfigurationDictionary
        {
            public List<DeployClientConfigurationDictionaryEntry> entryList;
        }

        public struct DeployClientConfigurationDictionaryEntry
        {
            public string key;
            public string value;
        }
        /// <summary>
        /// The product-wide part of a deployment: variables to apply and tasks to run.
        /// </summary>
        public struct DeployDefinition
        {
            public List<DeployDefinitionGlobalVarsEntry> globalVarsEntryList;
            public List<DeployDefinitionTasks> tasksList;
        }
        /// <summary>
        /// Besides key and value it carries LocalConfig, also a string.
        /// </summary>
        public struct DeployDefinitionGlobalVarsEntry 
        {
            public string key;
            public string LocalConfig;
            public string value;
        }

        /// <summary>
        /// task_type selects the kind of task, and the two lists carry connection-folder and
        /// replacer-folder details.
        /// </summary>
        public struct DeployDefinitionTasks
        {
            public string task_type;
            public List<DeployDefinitionTasksGenConnFolders> deployDefinitionTasksGenConnFoldersList;
            public List<DeployDefinitionTasksReplacerFolders> deployDefinitionTasksReplacerFoldersList;
        }
        /// <summary>
        /// A folder for generated connections, with the credentials, prefixes and metadata to use
        /// in it.
        /// </summary>
        public struct DeployDefinitionTasksGenConnFolders
        {
            public string Name;
            public string Type;
            public List<DeployDefinitionTasksGenConnFoldersCred> deployDefinitionTasksGenConnFoldersCredList;
        }

        public struct DeployDefinitionTasksGenConnFoldersCred
        {
            public string databaseCredentialId;
            public string prefixOnly;
            public string prefix;
            public string connectionStringMetadata;
        }


        /// <summary>
        /// generateServiceDiscovery is a bool, so an entry that never sets it reads as false.
        /// </summary>
        public struct DeployDefinitionTasksReplacerFolders
        {
            public string name;
            public string specialPermission;
            public Boolean generateServiceDiscovery;
            public string idApp;
            public List<DeployDefinitionTasksReplacerFoldersFiles> deployDefinitionTasksReplacerFoldersFilesList;
            public List<DeployDefinitionTasksReplacerApps> deployDefinitionTasksReplacerAppsList;
        }

        public struct DeployDefinitionTasksReplacerFoldersFiles
        {
            public string file;
        }

        public struct DeployDefinitionTasksReplacerApps
        {
            public string idApp;
        }

        /// <summary>
        /// Groups web service folders of one product, each with name and value settings.
        /// </summary>
        public struct IISConfigs
        {
            public string product;
            public List<IISConfigsWebservices> iISConfigsWebservicesList;
        }
        public struct IISConfigsWebservices
        {
            public string folder;
            public List<IISConfigsWebservicesConfig> iISConfigsWebservicesConfigList;
        }
        public struct IISConfigsWebservicesConfig
        {
            public string name;
            public string value;
        }

        /// <summary>
        /// Maps a file extension to a mime type; MimeTypesForProduct groups these per product.
        /// </summary>
        public struct MimeTypes
        {
            public string fileExtension;
            public string mimeType;
        }
        public struct MimeTypesForProduct
        {
            public string product;
            public List<MimeTypes> mimeTypesList;
        }

        /// <summary>
        /// Application pool settings, all kept as strings, including memory limits, time-outs and
        /// intervals, so values need parsing before numeric use.
        /// </summary>
        public struct PoolDefinitionConfig
        {
            public string TYPE;

            public string MAX_VIR_MEM;

            public string IDLE_TIME_OUT;

            public string REG_TIME_INTVERVAL;

            public string FRAMEWORK;

            public string ARCHITECTURE;

            public string PIPELINE;

            public string IDENTITY_TYPE;
            public string IDENTITY_DOMAIN_USER;
            public string IDENTITY_PASSWORD;
        }
        /// <summary>
        /// Names a task for a product, with its type and a run value held as a string.
        /// </summary>
        public struct Tasks
        {
            public string product;
            public string task_name;
            public string task_type;
            public string task_run;
        }
        /// <summary>
        /// Static, so the path is shared by every instance of the form and starts empty until code
        /// sets it.
        /// </summary>
        private static string installerPath = String.Empty;
     }
}
