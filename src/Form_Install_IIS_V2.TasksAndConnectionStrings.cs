/*
 * Logs install progress, runs product tasks and writes ConnectionStrings.config files for an IIS
 * deployment. InsertLog keeps an in-memory log grouped by product and adds a line to a per-user
 * daily file. RunTaskForProduct writes and launches batch files, or starts executables, from the
 * shared tasksList. RunTaskConnectionStrings walks a deployment descriptor's tasks, builds
 * <connectionStrings> fragments from the environment's database credentials through the Append
 * helpers, and writes them through CreateConnectionStringsFile. Placeholder tokens are filled from
 * installer_folder, the environment dictionary and the global vars by way of GetGlobalVar,
 * ReplaceKeyWithVariables and ReplaceVariables. RunTaskConnectionStrings first stores
 * installer_folder in the shared installerPath field, so every path that GetInstallerPath resolves
 * during that run is relative to it.
 */
#region using

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Ionic.Zip;
using System.Reflection;
using System.Net.NetworkInformation;
using System.Net;
using Microsoft.Web.Administration;
using System.Data;
using System.Windows.Forms;
using static SyraZo.Tools.ConfigDeployIIS.Form_Install_IIS_V3;

#endregion using

namespace SyraZo.Tools.ConfigDeployIIS
{
    public partial class Form_Install_IIS_V2 : Form
    {
        #region Form_Install_IIS_V2

        /// <summary>
        /// Records one entry in two places: the shared installLogList, which holds one InstallLog
        /// per product, and a text file under LOGS\&lt;User_LOGIN&gt; beside the running assembly.
        /// log_id_cur rises by one for every entry across all products, so ids follow call order.
        /// Any failure, in memory or on disk, goes to the event log and is not rethrown, so callers
        /// never see a logging error.
        /// </summary>
        private void InsertLog(string product, string log_type, string log_msg, string log_status = "S")
        {
            try
            {
                // The first entry for a product creates its group with a fresh detail list; later
                // entries go to the else branch.
                if (!installLogList.Exists(x => x.product == product))
                {
                    InstallLog itemInstallLog = new InstallLog();
                    itemInstallLog.product = product;
                    itemInstallLog.installLogDetList = new List<InstallLogDet>();

                    InstallLogDet itemlogDet = new InstallLogDet();
                    itemlogDet.log_id = log_id_cur++;
                    itemlogDet.log_type = log_type;
                    itemlogDet.log_msg = log_msg;
                    itemlogDet.log_user = User_LOGIN;
                    itemlogDet.log_date = DateTime.Now;
                    itemlogDet.log_status = log_status;

                    itemInstallLog.installLogDetList.Add(itemlogDet);

                    installLogList.Add(itemInstallLog);
                }
                else
                {
                    // The index is counted by hand so the matching group can be reached through
                    // the list indexer; break stops at the first group with that product name, and
                    // the Exists check above guarantees there is one.
                    int indexInstallLog = 0;
                    foreach (InstallLog itemInstallLog in installLogList)
                    {
                        if (itemInstallLog.product == product)
                        {
                            InstallLogDet itemlogDet = new InstallLogDet();
                            itemlogDet.log_id = log_id_cur++;
                            itemlogDet.log_type = log_type;
                            itemlogDet.log_msg = log_msg;
                            itemlogDet.log_user = User_LOGIN;
                            itemlogDet.log_date = DateTime.Now;
                            itemlogDet.log_status = log_status;
                            installLogList[indexInstallLog].installLogDetList.Add(itemlogDet);

                            break;
                        }
                        indexInstallLog++;
                    }
                }

                #region Inserir em arquivo de log

                DirectoryInfo dirInfoLogFolder;

                // Log files live under a LOGS folder in the assembly's directory, with one
                // subfolder for each User_LOGIN value.
                dirInfoLogFolder = new DirectoryInfo(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\LOGS");
                if (!dirInfoLogFolder.Exists)
                {
                    dirInfoLogFolder.Create();
                }

                dirInfoLogFolder = new DirectoryInfo(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\LOGS" + @"\" + User_LOGIN);
                if (!dirInfoLogFolder.Exists)
                {
                    dirInfoLogFolder.Create();
                }

                // The file name is the product followed by year, month and day padded to 4, 2 and
                // 2 digits, in the form PRODUCT_YYYY_MM_DD with no extension, so each product
                // starts a new file every day.
                FileInfo fileInfo = new FileInfo(dirInfoLogFolder + "\\" + product + "_" + DateTime.Now.Year.ToString().PadLeft(4, '0') + "_" + DateTime.Now.Month.ToString().PadLeft(2, '0') + "_" + DateTime.Now.Day.ToString().PadLeft(2, '0'));

                StreamWriter streamWriter;
                // A new StreamWriter creates the missing file; an existing file is opened for
                // append, so the day's earlier entries are kept.
                if (!File.Exists(fileInfo.FullName))
                {
                    streamWriter = new StreamWriter(fileInfo.FullName);
                }
                else
                {
                    streamWriter = File.AppendText(fileInfo.FullName);
                }

                // The timestamp runs down to the second, with parts joined by underscores, in the
                // same padded style as the file name.
                string logDate = DateTime.Now.Year.ToString().PadLeft(4, '0') + "_" + DateTime.Now.Month.ToString().PadLeft(2, '0') + "_" + DateTime.Now.Day.ToString().PadLeft(2, '0') + "_" + DateTime.Now.Hour.ToString().PadLeft(2, '0') + "_" + DateTime.Now.Minute.ToString().PadLeft(2, '0') + "_" + DateTime.Now.Second.ToString().PadLeft(2, '0');

                // Each line reads: timestamp - user - product - type ( status ) - message, where
                // the status defaults to S.
                streamWriter.WriteLine(logDate + " - " + User_LOGIN + " - " + product + " - " + log_type + " ( " + log_status + " ) - " + log_msg);
                streamWriter.Close();
                #endregion Inserir em arquivo de log
            }
            catch (Exception erro)
            {
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.InsertLog.001 (Line:" + new StackFrame(0, true).GetFileLineNumber() + ") - " + erro.Message + ""
                        , EventLogEntryType.Warning, "ERR");
            }
        }


        /// <summary>
        /// Runs, in list order, every tasksList entry whose product matches. A BAT task writes
        /// task_run into a batch file and runs it, an EXE task starts a program beside the
        /// assembly, and any other task_type is ignored. Processes are started and their handles
        /// closed without waiting, so tasks can overlap and their exit codes are not read. An
        /// exception stops the remaining tasks for the product and is written to the event log.
        /// </summary>
        private void RunTaskForProduct(string product)
        {
            string log_type = "INSTALL_IIS_RUN_TASK";

            try
            {
                foreach (Tasks task in tasksList)
                {
                    if (task.product == product)
                    {
                        switch (task.task_type)
                        {
                            case "BAT":

                                #region BAT

                                InsertLog(product, log_type, " RUN BAT " + task.task_name);

                                // The batch file sits at
                                // TB_INSTALL_FOLDER\<product>\IIS\<task_name>.bat; an older copy
                                // is deleted so each run writes it afresh.
                                FileInfo fileInfoBAT = new FileInfo(TB_INSTALL_FOLDER.Text + @"\" + product + @"\IIS" + @"\" + task.task_name + ".bat");

                                if (fileInfoBAT.Exists)
                                {
                                    fileInfoBAT.Delete();
                                }

                                StreamWriter streamWriterBAT = new StreamWriter(fileInfoBAT.FullName);
                                // The first batch line uses cd /d so that it switches drive as
                                // well as folder, and task_run then runs relative to the product's
                                // IIS folder.
                                streamWriterBAT.WriteLine(@"cd /d """ + TB_INSTALL_FOLDER.Text + @"\" + product + @"\IIS""");
                                streamWriterBAT.WriteLine(task.task_run);
                                streamWriterBAT.Close();

                                ProcessStartInfo cmdsiBAT = new ProcessStartInfo(fileInfoBAT.FullName);
                                cmdsiBAT.CreateNoWindow = false;
                                // UseShellExecute true lets the shell open the .bat file; with
                                // false, a batch file could not be started directly by name.
                                cmdsiBAT.UseShellExecute = true;
                                Process cmdBAT = Process.Start(cmdsiBAT);
                                cmdBAT.Close();


                                #endregion BAT

                                break;

                            case "EXE":

                                #region EXE

                                InsertLog(product, log_type, " RUN EXE " + task.task_name);

                                // task_run is a path relative to the assembly's directory, not to
                                // the install folder; the program starts without the shell and
                                // without a window.
                                ProcessStartInfo psi = new ProcessStartInfo(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\" + task.task_run);
                                psi.CreateNoWindow = true;
                                psi.UseShellExecute = false;
                                Process p = Process.Start(psi);
                                // Close only releases this process handle; the started program
                                // keeps running.
                                p.Close();

                                #endregion EXE

                                break;
                        }
                    }
                }
            }
            catch (Exception erro)
            {
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.RunTaskForProduct.001 (Line:" + new StackFrame(0, true).GetFileLineNumber() + ") - " + erro.Message + ""
                        , EventLogEntryType.Warning, "ERR");
            }
        }

        /// <summary>
        /// Applies a deployment descriptor to one environment. It returns true once every task has
        /// been walked and false when an exception reaches the outer catch. Tasks are matched on
        /// the string form of TaskClass. Three classes are handled: connection string generation,
        /// Linq connection strings and file replacement; any other class is skipped.
        /// </summary>
        bool RunTaskConnectionStrings(string product, EnvironmentType environment, InstallerDeploymentDescriptor descriptor, InstallerGlobalVars globalVars, string installer_folder)
        {
            try
            {
                installerPath = installer_folder;

                // environment.IIS must hold at least one entry; an empty array throws here and the
                // method returns false before any task runs.
                EnvironmentTypeIIS environment_type_iis = environment.IIS[0];
                foreach (TaskType chTaskType in descriptor.Tasks)
                {
                    if (chTaskType.TaskClass.ToString() == "PEMInstallerGenerateConnectionStringsTask.Task,PEMInstallerGenerateConnectionStringsTask")
                    {
                        #region Normal

                        // Append Connection Strings

                        string connectionStringsDefault = "<connectionStrings>\n";
                        // The normal set holds only non-Linq credentials (linq false): one <add>
                        // for each company of each credential marked ToConnectionString that has
                        // no CustomDatabaseCredentialId.
                        AppendConnectionStrings(environment, false, ref connectionStringsDefault, globalVars);
                        connectionStringsDefault += "</connectionStrings>";
                        // Create file
                        foreach (string chFolder in ((InstallerDeploymentDescriptorTaskGenerateConnectionStrings)chTaskType).Folders)
                        {
                            // In each folder template, #IISInstalationFolder# and
                            // #PemSynchronizerInstalationFolder# are replaced, and the same
                            // fragment is written into every listed folder.
                            string item = chFolder.Replace("#IISInstalationFolder#", installer_folder);
                            item = item.Replace("#PemSynchronizerInstalationFolder#", environment.PemSynchronizerInstalationFolder);
                            CreateConnectionStringsFile(connectionStringsDefault, item);
                        }

                        #endregion Normal

                        #region Folders to replace ConnectionStringLink

                        // Append Connection Strings
                        string connectionStrings = "<connectionStrings>\n";
                        // With linq true, only Linq credentials are included, as EntityClient
                        // entries whose metadata comes from the global vars; these go to the
                        // FoldersLink folders.
                        AppendConnectionStrings(environment, true, ref connectionStrings, globalVars);
                        connectionStrings += "</connectionStrings>";
                        // Create file
                        foreach (string chFolder in ((InstallerDeploymentDescriptorTaskGenerateConnectionStrings)chTaskType).FoldersLink)
                        {
                            string item = chFolder.Replace("#IISInstalationFolder#", installer_folder);
                            item = item.Replace("#PemSynchronizerInstalationFolder#", environment.PemSynchronizerInstalationFolder);
                            CreateConnectionStringsFile(connectionStrings, item);
                        }

                        #endregion Folders to replace ConnectionStringLink

                        #region Folders to oracle Provider

                        string connectionStringsOracleProvider = "<connectionStrings>\n";
                        // The Oracle.DataAccess.Client provider set is built only when
                        // FoldersOracleProvider lists a folder. Credentials that are not Linq make
                        // it throw for a non-Oracle database, which aborts every task after it.
                        if (((InstallerDeploymentDescriptorTaskGenerateConnectionStrings)chTaskType).FoldersOracleProvider.Count > 0)
                            AppendConnectionStringsOracleProvider(environment, ref connectionStringsOracleProvider);
                        // When FoldersOracleProvider is empty, this bare element is built, but the
                        // loop below has no folder to write it to.
                        connectionStringsOracleProvider += "</connectionStrings>";
                        // Create file
                        foreach (string chFolder in ((InstallerDeploymentDescriptorTaskGenerateConnectionStrings)chTaskType).FoldersOracleProvider)
                        {
                            string item = chFolder.Replace("#IISInstalationFolder#", installer_folder);
                            item = item.Replace("#PemSynchronizerInstalationFolder#", environment.PemSynchronizerInstalationFolder);
                            CreateConnectionStringsFile(connectionStringsOracleProvider, item);
                        }

                        #endregion Folders to oracle Provider

                        #region Custom Folders

                        // Each custom folder gets its own file. It holds only the credentials
                        // whose CustomDatabaseCredentialId appears in that folder's id list, which
                        // are exactly the credentials the sets above leave out.
                        foreach (CustomFolder chCustomFolder in ((InstallerDeploymentDescriptorTaskGenerateConnectionStrings)chTaskType).CustomFolders)
                        {
                            string customFolder = chCustomFolder.Name.Replace("#IISInstalationFolder#", installer_folder);
                            customFolder = customFolder.Replace("#PemSynchronizerInstalationFolder#", environment.PemSynchronizerInstalationFolder);

                            string customConnectionStrings = "<connectionStrings>\n";
                            AppendConnectionStringCustomFolder(environment, ref customConnectionStrings, chCustomFolder.CustomDatabaseCredentialId);
                            customConnectionStrings += "</connectionStrings>";
                            CreateConnectionStringsFile(customConnectionStrings, customFolder);
                        }

                        #endregion Custom Folders
                    }
                    else if (chTaskType.TaskClass.ToString() == "PEMInstallerTaskGenerateLinqConnectionStrings.Task,PEMInstallerTaskGenerateLinqConnectionStrings")
                    {
                        // A Linq task builds one fragment from its ConnectionString entries and
                        // writes it, through LinqConnectionStrings_CreateConnectionStringsFile,
                        // into each of its folders.
                        InstallerDeploymentDescriptorTaskGenerateLinqConnectionStrings task = (InstallerDeploymentDescriptorTaskGenerateLinqConnectionStrings)chTaskType;

                        string content = "<connectionStrings>\n";
                        LinqConnectionStrings_AppendConnectionStrings(environment, task.ConnectionString, ref content);
                        content += "</connectionStrings>";

                        foreach (string folder in task.Folders)
                        {
                            string item = folder.Replace("#IISInstalationFolder#", installer_folder);
                            item = item.Replace("#PemSynchronizerInstalationFolder#", environment.PemSynchronizerInstalationFolder);
                            LinqConnectionStrings_CreateConnectionStringsFile(content, item);
                        }
                    }
                    else if (chTaskType.TaskClass.ToString() == "PEMInstallerFileReplacerTask.Task,PEMInstallerFileReplacerTask")
                    {
                        // For each configured file, every ReplaceArgs entry swaps SearchFor for a
                        // value. With ReplaceFunction None, the value is the environment
                        // dictionary entry keyed by ReplaceWith; otherwise ReplaceFunction
                        // computes it.
                        InstallerDeploymentDescriptorTaskFileReplacer replacerTask = (InstallerDeploymentDescriptorTaskFileReplacer)chTaskType;

                        foreach (InstallerDeploymentDescriptorTaskFileReplacerReplaceConfiguration chContentConfig in replacerTask.ReplaceConfiguration)
                        {
                            string item = chContentConfig.FileRelativePath.Replace("#IISInstalationFolder#", installer_folder);
                            item = item.Replace("#PemSynchronizerInstalationFolder#", environment.PemSynchronizerInstalationFolder);

                            foreach (InstallerDeploymentDescriptorTaskFileReplacerReplaceConfigurationReplaceArgs replaceArg in chContentConfig.ReplaceArgs)
                            {
                                // When one argument fails, for example because First finds no
                                // dictionary key equal to ReplaceWith, only that argument is
                                // skipped; later arguments and files still run.
                                try
                                {
                                    if (replaceArg.ReplaceFunction == InstallerDeploymentDescriptorTaskFileReplacerReplaceConfigurationReplaceArgsReplaceFunction.None)
                                        Replace(item, replaceArg.SearchFor, environment.Dictionary.Entry.First(a => a.Key == replaceArg.ReplaceWith).Value, installer_folder);
                                    else
                                        Replace(item, replaceArg.SearchFor, ReplaceFunction(replaceArg.ReplaceFunction, environment, replaceArg.ReplaceWith, globalVars, installer_folder), installer_folder);
                                }
                                catch
                                {

                                }
                            }
                        }
                    }
                }

                return true;
            }
            catch (Exception erro)
            {
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.RunTaskConnectionStrings.001 (Line:" + new StackFrame(0, true).GetFileLineNumber() + ") - " + erro.Message + ""
                        , EventLogEntryType.Warning, "ERR");

                return false;
            }
        }

        /// <summary>
        /// Writes the fragment to ConnectionStrings.config inside item, which is resolved against
        /// GetInstallerPath; Path.Combine ignores the installer path when item is already absolute.
        /// The folder is not created here, so a missing folder makes WriteAllText throw. That
        /// error, like any other, goes to the event log and does not stop the caller.
        /// </summary>
        private void CreateConnectionStringsFile(string connectionString, string item)
        {
            try
            {
                string filePath = Path.GetFullPath(Path.Combine(GetInstallerPath(), Path.Combine(item, "ConnectionStrings.config")));
                if (File.Exists(filePath))
                {
                    // Attributes are reset to Normal so that a read-only existing file can be
                    // overwritten.
                    File.SetAttributes(filePath, FileAttributes.Normal);
                }

                File.WriteAllText(filePath, connectionString);
            }
            catch (Exception err)
            {
                LogClassWriter.WriteInEventViewer("Error write connection strings file" + item + " err:" + err.Message, EventLogEntryType.Warning, "ERR");
            }

        }

        /// <summary>
        /// Appends one &lt;add&gt; element for each company of each credential marked
        /// ToConnectionString that has no CustomDatabaseCredentialId. The linq flag selects which
        /// credentials count: true takes Linq credentials as EntityClient entries, false takes
        /// non-Linq credentials as plain provider strings, and the others add nothing. A database
        /// type other than Oracle or SQLServer throws "Invalid Database" at the first matching
        /// company. The exception propagates to RunTaskConnectionStrings and leaves content partly
        /// built.
        /// </summary>
        private void AppendConnectionStrings(EnvironmentType env, bool linq, ref string content, InstallerGlobalVars globalVars)
        {
            string metadata;
            foreach (CredencialType item in env.Database.Credencial)
            {
                if (item.ToConnectionString && string.IsNullOrEmpty(item.CustomDatabaseCredentialId))
                {
                    foreach (string chCompany in item.Company)
                    {
                        if (linq && item.Linq)
                        {
                            // tem entidades e é para criar connectionstring entidades

                            // Verificar se existe metadata
                            metadata = string.Empty;

                            // Metadata comes from the global var LINQ_METADATA_ORACLE or
                            // LINQ_METADATA_TSQL after token substitution. When that lookup
                            // throws, for instance because the key is absent from globalVars, the
                            // fixed model paths under ~\bin below are used instead.
                            try
                            {
                                if (env.Database.Type == EnvironmentTypeDatabaseType.Oracle)
                                {
                                    metadata = GetGlobalVar(env, "LINQ_METADATA_ORACLE", globalVars); ;
                                }
                                else if (env.Database.Type == EnvironmentTypeDatabaseType.SQLServer)
                                {
                                    metadata = GetGlobalVar(env, "LINQ_METADATA_TSQL", globalVars);
                                }
                            }
                            catch (Exception)
                            {
                                if (env.Database.Type == EnvironmentTypeDatabaseType.Oracle)
                                {
                                    metadata = "metadata=~\\bin\\PEMDataModel.csdl|~\\bin\\PEMDataModel.ssdl|~\\bin\\PEMDataModel.msl";
                                }
                                else if (env.Database.Type == EnvironmentTypeDatabaseType.SQLServer)
                                {
                                    metadata = "metadata=~\\bin\\PEMDataModel_sqlserver.csdl|~\\bin\\PEMDataModel_sqlserver.ssdl|~\\bin\\PEMDataModel_sqlserver.msl";
                                }
                            }

                            if (env.Database.Type == EnvironmentTypeDatabaseType.Oracle)
                            {
                                // The Oracle entity string quotes the data source with &quot;
                                // inside single quotes, so it stays valid inside the double-quoted
                                // XML attribute.
                                content += "<add name=\"" + chCompany + "\" connectionString=\"" + metadata + ";provider=Oracle.DataAccess.Client;provider connection string='data source=&quot;" + item.Server + "&quot;;password=" + item.Password + ";persist security info=True;user id=" + item.User + "'\" providerName=\"System.Data.EntityClient\" />\n";
                            }
                            else if (env.Database.Type == EnvironmentTypeDatabaseType.SQLServer)
                            {
                                // For SQL Server, the string from GetConnectionString is wrapped
                                // in &quot; and App=EntityFramework is appended, so it nests
                                // inside the EntityClient provider connection string.
                                content += "<add name=\"" + chCompany + "\" connectionString=\"" + metadata + ";provider=System.Data.SqlClient;provider connection string=&quot;" + GetConnectionString(GetDatabaseType(env.Database.Type), item.Server, item.User, item.Password, item.Catalog) + ";App=EntityFramework&quot;\" providerName=\"System.Data.EntityClient\" />";
                            }
                            else
                            {
                                throw new Exception("Invalid Database");
                            }
                        }
                        else if (!linq && !item.Linq)
                        {
                            if (env.Database.Type == EnvironmentTypeDatabaseType.Oracle)
                            {
                                // A company named SessionState gets a bare User Id/Password/Data
                                // Source string with no providerName. Other companies get
                                // System.Data.OracleClient with the server/uid/pwd form from
                                // GetConnectionString.
                                if (chCompany.Equals("SessionState"))
                                {
                                    content += "<add name=\"" + chCompany + "\" connectionString=\"User Id=" + item.User + ";Password=" + item.Password + ";Data Source=" + item.Server + "\" />";
                                }
                                else
                                {
                                    content += "<add name=\"" + chCompany + "\" providerName=\"System.Data.OracleClient\" connectionString=\"" + GetConnectionString(GetDatabaseType(env.Database.Type), item.Server, item.User, item.Password, item.Catalog) + "\" />\n";
                                }
                            }
                            else if (env.Database.Type == EnvironmentTypeDatabaseType.SQLServer)
                            {
                                content += "<add name=\"" + chCompany + "\" providerName=\"System.Data.SqlClient\" connectionString=\"" + GetConnectionString(GetDatabaseType(env.Database.Type), item.Server, item.User, item.Password, item.Catalog) + "\"/>\n";
                            }
                            else
                            {
                                throw new Exception("Invalid Database");
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds a provider connection string by plain concatenation. The Oracle form ignores
        /// catalog: server DB1, user u and password p give "server=DB1;uid=u;pwd=p". SQLServer with
        /// catalog C gives "Data Source=DB1;Initial Catalog=C;User
        /// ID=u;Password=p;MultipleActiveResultSets=True". Any other type throws.
        /// </summary>
        public static string GetConnectionString(DatabaseType type, string server, string user, string password, string catalog)
        {
            if (type == DatabaseType.Oracle)
            {
                return "server=" + server + ";uid=" + user + ";pwd=" + password;
            }

            if (type == DatabaseType.SQLServer)
            {
                return "Data Source=" + server + ";Initial Catalog=" + catalog + ";User ID=" + user + ";Password=" + password + ";MultipleActiveResultSets=True";
            }

            throw new Exception("Invalid Database");
        }

        /// <summary>
        /// Maps the environment's database enum onto DatabaseType. Any other value becomes Other,
        /// which GetConnectionString rejects with an exception.
        /// </summary>
        protected static DatabaseType GetDatabaseType(EnvironmentTypeDatabaseType databaseType)
        {
            switch (databaseType)
            {
                case EnvironmentTypeDatabaseType.Oracle:
                    return DatabaseType.Oracle;

                case EnvironmentTypeDatabaseType.SQLServer:
                    return DatabaseType.SQLServer;

                default:
                    return DatabaseType.Other;
            }
        }

        /// <summary>
        /// Looks up a global var by key, and First throws when the key is absent;
        /// AppendConnectionStrings relies on that throw to fall back to default metadata. When the
        /// entry names a LocalConfig key that exists in the environment dictionary, the dictionary
        /// value is used instead of the global value. Either result is passed through
        /// ReplaceVariables.
        /// </summary>
        public string GetGlobalVar(EnvironmentType environment, string replaceWith, InstallerGlobalVars globalVars)
        {
            var entry = globalVars.Entry.First(a => a.Key == replaceWith);
            string keyWithVariables = entry.Value;

            if (!string.IsNullOrEmpty(entry.LocalConfig))
            {
                if (environment.Dictionary.Entry.Exists(a =>a.Key == entry.LocalConfig))
                {
                    return ReplaceKeyWithVariables(environment, entry.LocalConfig);
                }
            }

            return ReplaceVariables(environment, keyWithVariables);
        }

        /// <summary>
        /// First throws when the environment dictionary has no such key; a found value then has its
        /// tokens substituted.
        /// </summary>
        public string ReplaceKeyWithVariables(EnvironmentType environment, string replaceWith)
        {
            string keyWithVariables = environment.Dictionary.Entry.First(a => a.Key == replaceWith).Value;

            return ReplaceVariables(environment, keyWithVariables);
        }

        /// <summary>
        /// Replaces the known #TOKEN# placeholders in a fixed order, and tokens not listed here
        /// stay in the text. A null or empty value is returned unchanged. Any exception is logged
        /// and turned into "", so callers get an empty value instead of an error. IIS[0] is read
        /// first, so an environment with no IIS entry yields "" for every input.
        /// </summary>
        private string ReplaceVariables(EnvironmentType environment, string keyWithVariables)
        {
            try
            {
                var iis = environment.IIS[0];
                if (string.IsNullOrEmpty(keyWithVariables))
                {
                    return keyWithVariables;
                }
                string requestedValue = keyWithVariables;
                if (requestedValue.Contains("#MACHINE_FQN#"))
                {
                    requestedValue = requestedValue.Replace("#MACHINE_FQN#", GetMachineFQN());
                }
                if (requestedValue.Contains("#MACHINE_NAME#"))
                {
                    requestedValue = requestedValue.Replace("#MACHINE_NAME#", GetMachineName());
                }
                if (requestedValue.Contains("#PORT#"))
                {
                    requestedValue = requestedValue.Replace("#PORT#", iis.Port);
                }
                if (requestedValue.Contains("#DEFAULTPOOLNAME#"))
                {
                    requestedValue = requestedValue.Replace("#DEFAULTPOOLNAME#", iis.ApplicationPool);
                }
                if (requestedValue.Contains("#NUMBER_GUID#"))
                {
                    // #NUMBER_GUID# becomes the current hour and minute in 24-hour form; at 14:05
                    // it is "1405".
                    requestedValue = requestedValue.Replace("#NUMBER_GUID#", string.Format("{0:HHmm}", DateTime.Now));
                }
                if (requestedValue.Contains("#IISFullPath#"))
                {
                    // #IISFullPath# becomes the IIS InstalationFolder resolved against
                    // GetInstallerPath into an absolute path.
                    requestedValue = requestedValue.Replace("#IISFullPath#", Path.GetFullPath(Path.Combine(GetInstallerPath(), iis.InstalationFolder)));
                }
                if (requestedValue.Contains("#SERVER#"))
                {
                    // #SERVER# takes the value of the dictionary key SERVER, after that value has
                    // had its own tokens substituted.
                    requestedValue = requestedValue.Replace("#SERVER#", ReplaceKeyWithVariables(environment, "SERVER"));
                }

                // The proxy tokens are filled whatever the environment holds: the default proxy is
                // set to true and every explicit proxy field to empty.
                requestedValue = requestedValue.Replace("#DEFAULT_WEBPROXY#", "true");
                requestedValue = requestedValue.Replace("#PROXY_USER#", string.Empty);
                requestedValue = requestedValue.Replace("#PROXY_PASSWORD#", string.Empty);
                requestedValue = requestedValue.Replace("#PROXY_DOMAIN#", string.Empty);
                requestedValue = requestedValue.Replace("#PROXY_URI#", string.Empty);
                requestedValue = requestedValue.Replace("#PROXY_SERVER#", string.Empty);
                requestedValue = requestedValue.Replace("#PROXY_PORT#", string.Empty);


                return requestedValue;
            }
            catch (Exception erro)
            {
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.ReplaceVariables.001 (Line:" + new StackFrame(0, true).GetFileLineNumber() + ") - " + erro.Message + ""
                        , EventLogEntryType.Warning, "ERR");

                return "";
            }
        }

        /// <summary>
        /// Get the Machine FQN name (fully qualified name) Ex: "myhost.mydomain.example"
        /// </summary>
        /// <returns></returns>
        public static string GetMachineFQN()
        {
            // The result is cached in the static machineFQN after the first call. A host name that
            // already contains the domain is kept as it is; otherwise the two are joined, so host
            // web01 in domain corp.example gives web01.corp.example. An empty DomainName counts as
            // contained, so the bare host name is returned.
            if (machineFQN != null)
                return machineFQN;

            var ipProperties = IPGlobalProperties.GetIPGlobalProperties();
            string domainName = ipProperties.DomainName;
            string hostName = Dns.GetHostName();

            if (!hostName.Contains(domainName))
                machineFQN = hostName + "." + domainName;
            else
                machineFQN = hostName;

            return machineFQN;
        }

        /// <summary>
        /// Get the Machine Name
        /// </summary>
        /// <returns></returns>
        public static string GetMachineName()
        {
            // The host name is cached in the static machineName after the first lookup.
            if (machineName != null)
                return machineName;

            machineName = Dns.GetHostName();
            return machineName;
        }

        private void DecodeProxyUriServerAndPort(string proxyUri, out string server, out string port)
        {
            server = string.Empty;
            port = string.Empty;
            if (string.IsNullOrEmpty(proxyUri))
                return;
            string proxyAddress = proxyUri;
            int idx = proxyAddress.IndexOf("://");
            if (idx > -1)
            {
                proxyAddress = proxyAddress.Substring(idx + 3);
            }
            idx = proxyAddress.IndexOf(':');
            string[] proxyUriParts = proxyAddress.Split(':');
            if (proxyUriParts.Length > 0)
            {
                server = proxyUriParts[0];
            }

            if (proxyUriParts.Length > 1)
            {
                port = proxyUriParts[1];
            }
        }

        /// <summary>
        /// When installerPath is unset, the assembly's directory is stored in it and returned.
        /// Later calls keep that value until RunTaskConnectionStrings assigns the field.
        /// </summary>
        public string GetInstallerPath()
        {
            if (string.IsNullOrEmpty(installerPath))
            {
                installerPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            }
            return installerPath;
        }

        /// <summary>
        /// Implementado a 15/10/2015 para envolver os web services de oracle.userToken com connectionStrings de provedor Oracle
        /// </summary>
        /// <param name="env"></param>
        /// <param name="content"></param>
        private void AppendConnectionStringsOracleProvider(EnvironmentType env, ref string content)
        {
            // For each eligible non-Linq credential, adds one Oracle.DataAccess.Client element per
            // company in Data Source/User Id/Password form. Linq credentials are skipped without
            // error.
            foreach (CredencialType item in env.Database.Credencial)
            {
                if (item.ToConnectionString && string.IsNullOrEmpty(item.CustomDatabaseCredentialId))
                {
                    foreach (string chCompany in item.Company)
                    {
                        if (!item.Linq)
                        {
                            if (env.Database.Type == EnvironmentTypeDatabaseType.Oracle)
                            {
                                content += "<add name=\"" + chCompany + "\" providerName=\"Oracle.DataAccess.Client\" connectionString=\"Data Source=" + item.Server + ";User Id=" + item.User + ";Password=" + item.Password + "\" />\n";
                            }
                            else
                            {
                                throw new Exception("Invalid Database");
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Uses only the credentials whose CustomDatabaseCredentialId is non-empty and in the given
        /// id list, and still requires ToConnectionString and non-Linq. It produces the same Oracle
        /// forms as the non-Linq path of AppendConnectionStrings, including the SessionState case.
        /// Any other database type throws, and the exception propagates to
        /// RunTaskConnectionStrings.
        /// </summary>
        private void AppendConnectionStringCustomFolder(EnvironmentType env, ref string content, List<string> credencialIdList)
        {
            var filteredDbCredentials = env.Database.Credencial
                .Where(x => !string.IsNullOrEmpty(x.CustomDatabaseCredentialId) && credencialIdList.Contains(x.CustomDatabaseCredentialId))
                .ToList();

            foreach (CredencialType item in filteredDbCredentials)
            {
                if (item.ToConnectionString)
                {
                    foreach (string chCompany in item.Company)
                    {
                        if (!item.Linq)
                        {
                            if (env.Database.Type == EnvironmentTypeDatabaseType.Oracle)
                            {
                                if (chCompany.Equals("SessionState"))
                                {
                                    content += "<add name=\"" + chCompany + "\" connectionString=\"User Id=" + item.User + ";Password=" + item.Password + ";Data Source=" + item.Server + "\" />";
                                }
                                else
                                {
                                    content += "<add name=\"" + chCompany + "\" providerName=\"System.Data.OracleClient\" connectionString=\"" + GetConnectionString(GetDatabaseType(env.Database.Type), item.Server, item.User, item.Password, item.Catalog) + "\" />\n";
                                }
                            }
                            else
                            {
                                throw new Exception("Invalid Database");
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// For each requested connection string, finds the Linq credentials with a matching
        /// DatabaseCredentialId and adds one EntityClient element per name, taking metadata from
        /// the request. With Prefix P and companies A and B, the names are P_A and P_B, or A and B
        /// when Prefix is empty. With PrefixOnly, each matching credential adds a single element
        /// named P. Only Oracle is supported; for any other type the exception is caught and logged
        /// here, and content keeps whatever was appended before it.
        /// </summary>
        private void LinqConnectionStrings_AppendConnectionStrings(EnvironmentType env, List<InstallerDeploymentDescriptorTaskGenerateLinqConnectionStringsConnectionString> connectionsStringList, ref string content)
        {
            try
            {
                foreach (InstallerDeploymentDescriptorTaskGenerateLinqConnectionStringsConnectionString conString in connectionsStringList)
                {
                    var credentialList = (from x in env.Database.Credencial
                                          where x.DatabaseCredentialId == conString.DatabaseCredentialId &&
                                                x.Linq == true
                                          select new
                                          {
                                              x.Company,
                                              x.Server,
                                              x.User,
                                              x.Password
                                          });

                    foreach (var item in credentialList)
                    {
                        // With PrefixOnly, the single DEFAULT entry only makes the loop run once,
                        // since its text is replaced by Prefix below.
                        List<string> iterationList = item.Company;
                        if (conString.PrefixOnly)
                            iterationList = new List<string> { "DEFAULT" };

                        foreach (string chCompany in iterationList)
                        {
                            string provName = chCompany;
                            if (conString.PrefixOnly)
                                provName = conString.Prefix;
                            else
                            {

                                if (!string.IsNullOrEmpty(conString.Prefix))
                                    provName = conString.Prefix + "_" + provName;
                            }

                            if (env.Database.Type == EnvironmentTypeDatabaseType.Oracle)
                            {
                                content += "<add name=\"" + provName + "\" connectionString=\"metadata=" + conString.ConnectionStringMetadata + ";provider=Oracle.DataAccess.Client;provider connection string='data source=&quot;" + item.Server + "&quot;;password=" + item.Password + ";persist security info=True;user id=" + item.User + "'\" providerName=\"System.Data.EntityClient\" />\n";
                            }
                            else
                            {
                                throw new Exception("Tipo de BD não suportado.");
                            }
                        }
                    }
                }
            }
            catch (Exception erro)
            {
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.LinqConnectionStrings_AppendConnectionStrings.001 (Line:" + new StackFrame(0, true).GetFileLineNumber() + ") - " + erro.Message + ""
                        , EventLogEntryType.Warning, "ERR");
            }
        }

        #endregion Form_Install_IIS_V2
    }
}
