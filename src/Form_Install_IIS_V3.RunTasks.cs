/*
 * Runs per-product deployment tasks and produces connection-string configuration for an IIS
 * install. RunTaskForProduct starts batch or executable tasks from the static tasksList and does
 * not wait for them. RunTaskConnectionStrings walks a deployment descriptor's tasks. It builds
 * <connectionStrings> blocks through helper methods and writes them into folders whose placeholder
 * paths are expanded, or it applies text replacements to files. RunTaskConnectionStringsV2 and
 * GenerateConnString read the static productList instead: the first sends folder entries to
 * generator methods by type, and the second rewrites each ConnectionStrings.config below the
 * install folder from template lines and the credentials for the environment picked by the form's
 * radio buttons. Each method catches its own exceptions and logs a warning to the event log; the
 * bool methods then return false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;

namespace SyraZo.Tools.ConfigDeployIIS
{
    public partial class Form_Install_IIS_V3 : Form
    {
        /// <summary>
        /// Runs, in list order, every task whose product equals the given one; task types other
        /// than BAT and EXE are skipped. Each process is started and its handle released at once,
        /// so tasks can overlap and no exit code is checked. The first exception ends the loop, so
        /// later tasks for the product do not run.
        /// </summary>
        private void RunTaskForProduct(string product)
        {
            string log_src = "INSTALL_IIS_RUN_TASK";
            try
            {
                // tasksList is static, so every instance of the form reads the same list.
                foreach (Form_Install_IIS_V3.Tasks task in Form_Install_IIS_V3.tasksList)
                {
                    if (task.product == product)
                    {
                        switch (task.task_type)
                        {
                            case "BAT":
                                InsertLog(product, log_src, " RUN BAT " + task.task_name, "S");
                                // The script path is install folder, product, then task_name plus
                                // .bat; for example folder C:\inst, product P1 and task Setup give
                                // C:\inst\P1\Setup.bat.
                                FileInfo batFileInfo = new FileInfo(TB_INSTALL_FOLDER.Text + @"\" + product + @"\" + task.task_name + @".bat");
                                if (batFileInfo.Exists)
                                {
                                    batFileInfo.Delete();
                                }
                                // The first line changes into the product folder, on its drive too,
                                // so a relative command in task_run resolves against that folder.
                                StreamWriter sw_bat = new StreamWriter(batFileInfo.FullName);
                                sw_bat.WriteLine("cd /d " + TB_INSTALL_FOLDER.Text + @"\" + product);
                                sw_bat.WriteLine(task.task_run);
                                // Closing the writer flushes both lines to disk before the script
                                // is launched; launching first could run an empty or partial file.
                                sw_bat.Close();

                                ProcessStartInfo PI_bat = new ProcessStartInfo(batFileInfo.FullName);
                                PI_bat.CreateNoWindow = false;
                                // With shell execution the .bat is opened through its file
                                // association, and the CreateNoWindow setting has no effect, so a
                                // console window appears.
                                PI_bat.UseShellExecute = true;
                                Process proc_bat = Process.Start(PI_bat);
                                // Close frees only this handle; the script keeps running and
                                // nothing waits for it to finish.
                                proc_bat.Close();
                                break;

                            case "EXE":
                                InsertLog(product, log_src, " RUN EXE " + task.task_name, "S");
                                // Here task_run is a path relative to the install folder itself,
                                // not to the product subfolder. It is started directly, without
                                // the shell and without a window.
                                ProcessStartInfo PI_exe = new ProcessStartInfo(TB_INSTALL_FOLDER.Text + @"\" + task.task_run);
                                PI_exe.CreateNoWindow = true;
                                PI_exe.UseShellExecute = false;
                                Process proc_exe = Process.Start(PI_exe);
                                proc_exe.Close();
                                break;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // The stack frame belongs to this method, so the logged number is the line of this
                // catch, and it reads zero when no debug symbols are present.
                LogClassWriter.WriteInEventViewer(@"SyraZo.Tools.ConfigDeployIIS.RunTaskForProduct.001 (Line:" + new StackFrame(0, true).GetFileLineNumber() + ") - " + e.Message, EventLogEntryType.Warning, "ERR");
            }

            return;
        }

        //<!-------------------------- NEW DEPLOY - START ---------------------->
        private bool RunTaskConnectionStrings(string product, EnvironmentType environment, InstallerDeploymentDescriptor descriptor, InstallerGlobalVars globalVars, string installer_folder)
        {
            // Returns true once every descriptor task has been handled. Tasks are told apart by
            // comparing the TaskClass text with fixed type-and-assembly strings, and a task that
            // matches none of the three is ignored. Files written before an exception stay on disk
            // even though false is returned.
            try
            {
                // Stores the folder in the form-level installerPath field before any helper runs;
                // the value remains after this call returns.
                installerPath = installer_folder;

                // Indexing the first IIS entry throws when the list is empty, which lands in the
                // catch and returns false before any task is handled.
                var environmentFactoryCenter = environment.IIS[0];

                foreach (var task in descriptor.Tasks)
                {
                    if (task.TaskClass.ToString() == @"PEMInstallerGenerateConnectionStringsTask.Task,PEMInstallerGenerateConnectionStringsTask")
                    {
                        // Each block is assembled as text: an opening tag, then entries added by a
                        // helper through the ref string, then the closing tag.
                        string connectionStrings = @"<connectionStrings>" + "\n";
                        // The false flag here and the true flag below select the plain and the
                        // linked entry sets from the same helper; the first set feeds Folders and
                        // the second feeds FoldersLink.
                        AppendConnectionStrings(environment, false, ref connectionStrings, globalVars);
                        connectionStrings += @"</connectionStrings>";

                        foreach (string folder in ((InstallerDeploymentDescriptorTaskGenerateConnectionStrings)task).Folders)
                        {
                            // Placeholders are expanded in order, IIS install folder first and
                            // then synchronizer folder. For example, #IISInstalationFolder#\Web
                            // with installer_folder D:\inst becomes D:\inst\Web. String.Replace is
                            // case-sensitive, so a placeholder written in other letter case stays
                            // as it is.
                            string folderToUse = folder.Replace(@"#IISInstalationFolder#", installer_folder);
                            folderToUse = folderToUse.Replace(@"#PemSynchronizerInstalationFolder#", environment.PemSynchronizerInstalationFolder);
                            CreateConnectionStringsFile(connectionStrings, folderToUse);
                        }

                        string connectionStringLinked = @"<connectionStrings>" + "\n";
                        AppendConnectionStrings(environment, true, ref connectionStringLinked, globalVars);
                        connectionStringLinked += @"</connectionStrings>";

                        foreach (string folder in ((InstallerDeploymentDescriptorTaskGenerateConnectionStrings)task).FoldersLink)
                        {
                            string folderToUse = folder.Replace(@"#IISInstalationFolder#", installer_folder);
                            folderToUse = folderToUse.Replace(@"#PemSynchronizerInstalationFolder#", environment.PemSynchronizerInstalationFolder);
                            CreateConnectionStringsFile(connectionStringLinked, folderToUse);
                        }

                        string connectionStringsOracleProvider = @"<connectionStrings>" + "\n";
                        // Built only when a folder takes it: it throws for a non-Oracle database.
                        if (((InstallerDeploymentDescriptorTaskGenerateConnectionStrings)task).FoldersOracleProvider.Count > 0)
                            AppendConnectionStringsOracleProvider(environment, ref connectionStringsOracleProvider);
                        // With no Oracle folders the block is only the two tags, and the loop
                        // below writes nothing.
                        connectionStringsOracleProvider += @"</connectionStrings>";

                        foreach (string folder in ((InstallerDeploymentDescriptorTaskGenerateConnectionStrings)task).FoldersOracleProvider)
                        {
                            string folderToUse = folder.Replace(@"#IISInstalationFolder#", installer_folder);
                            folderToUse = folderToUse.Replace(@"#PemSynchronizerInstalationFolder#", environment.PemSynchronizerInstalationFolder);
                            CreateConnectionStringsFile(connectionStringsOracleProvider, folderToUse);
                        }

                        foreach (var folder in ((InstallerDeploymentDescriptorTaskGenerateConnectionStrings)task).CustomFolders)
                        {
                            string folderToUse = folder.Name.Replace(@"#IISInstalationFolder#", installer_folder);
                            folderToUse = folderToUse.Replace(@"#PemSynchronizerInstalationFolder#", environment.PemSynchronizerInstalationFolder);
                            // Each custom folder gets its own block, built from the credential id
                            // that folder names, so different folders can receive different
                            // entries.
                            string connectCustom = @"<connectionStrings>" + "\n";
                            AppendConnectionStringCustomFolder(environment, ref connectCustom, folder.CustomDatabaseCredentialId);
                            connectCustom += @"</connectionStrings>";

                            CreateConnectionStringsFile(connectCustom, folderToUse);
                        }

                    }
                    else if (task.TaskClass.ToString() == @"PEMInstallerTaskGenerateLinqConnectionStrings.Task,PEMInstallerTaskGenerateLinqConnectionStrings")
                    {
                        var currentTask = (InstallerDeploymentDescriptorTaskGenerateLinqConnectionStrings)task;
                        string connectionStrings = @"<connectionStrings>" + "\n";
                        // The Linq task uses its own ConnectionString setting and its own pair of
                        // append and write helpers, not the ones used for the task above.
                        LinqConnectionStrings_AppendConnectionStrings(environment, currentTask.ConnectionString, ref connectionStrings);
                        connectionStrings += @"</connectionStrings>";

                        foreach (string folder in currentTask.Folders)
                        {
                            string folderToUse = folder.Replace(@"#IISInstalationFolder#", installer_folder);
                            folderToUse = folderToUse.Replace(@"#PemSynchronizerInstalationFolder#", environment.PemSynchronizerInstalationFolder);
                            LinqConnectionStrings_CreateConnectionStringsFile(connectionStrings, folderToUse);
                        }
                    }
                    else if (task.TaskClass.ToString() == @"PEMInstallerFileReplacerTask.Task,PEMInstallerFileReplacerTask")
                    {
                        var currentTask = (InstallerDeploymentDescriptorTaskFileReplacer)task;
                        foreach (var ReplaceConfigurationN in currentTask.ReplaceConfiguration)
                        {
                            // FileRelativePath gets the same placeholder expansion as the folder
                            // lists, and each replace argument is then applied to that file in
                            // turn.
                            string folderToUse = ReplaceConfigurationN.FileRelativePath.Replace(@"#IISInstalationFolder#", installer_folder);
                            folderToUse = folderToUse.Replace(@"#PemSynchronizerInstalationFolder#", environment.PemSynchronizerInstalationFolder);
                            foreach (var replaceArg in ReplaceConfigurationN.ReplaceArgs)
                            {
                                // The empty catch drops a failing argument without logging, so the
                                // remaining arguments and files are still processed and the outer
                                // catch is never reached from here.
                                try
                                {
                                    // When a replace function is set, the inserted text is
                                    // computed by ReplaceFunction from ReplaceWith, the
                                    // environment and the global variables.
                                    if (replaceArg.ReplaceFunction != InstallerDeploymentDescriptorTaskFileReplacerReplaceConfigurationReplaceArgsReplaceFunction._NULL_)       //FUNCTION !=0
                                    {
                                        Replace(folderToUse, replaceArg.SearchFor, ReplaceFunction(replaceArg.ReplaceFunction,
                                                                                                   environment,
                                                                                                   replaceArg.ReplaceWith,
                                                                                                   globalVars,
                                                                                                   installer_folder), installer_folder);
                                    }
                                    else
                                    {
                                        // Without a function, ReplaceWith is a key into the
                                        // environment dictionary and the entry's value is
                                        // inserted; First throws when no entry has that key, and
                                        // the inner catch absorbs it.
                                        Replace(folderToUse, replaceArg.SearchFor, environment.Dictionary.Entry.First(a => a.Key == replaceArg.ReplaceWith).Value, installer_folder);
                                    }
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
            catch (Exception e)
            {
                LogClassWriter.WriteInEventViewer(@"SyraZo.Tools.ConfigDeployIIS.RunTaskConnectionStrings.001 (Line:" + new StackFrame(0, true).GetFileLineNumber() + ") - " + e.Message, EventLogEntryType.Warning, "ERR");
                return false;
            }
        }
        //<!-------------------------- NEW DEPLOY - END ---------------------->

        //<!-------------------------- OLD DEPLOY - START ---------------------->
        /* 
         * RUN GENRIC CONNECTION STRING
         '//<IIS>
         '//     <Deployment>
         '//       <Clients>
         '//         <Client name="GENERIC">
         '//           <Tasks>
         '//             <Task type="TaskGenerateConnectionStrings">
         '//               <Folders>
         '//                 <Folder Name="IIS_GENERATED_OUTPUT/Centers/FileHandler" Type="SimpleConnection">
         '//                   <Credential user="me" server="my_server" password="YOUR_PASSWORD"/>
         '//                 </Folder>
         '//               </Folders>
         '//             </Task>
         '//           </Tasks>
         '//         </Client>
         '//       </Clients>
         '//     </Deployment>
         '//</IIS>
         * 
         */
        private bool RunTaskConnectionStringsV2(string product, string installer_folder)
        {
            // Finds the product's deploy definition in the static productList. FindIndex gives -1
            // for an unknown product, so the indexer throws and the method logs and returns false.
            try
            {
                DeployDefinition deployDefinition = Form_Install_IIS_V3.productList[Form_Install_IIS_V3.productList.FindIndex(x => x.product_name == product)].deployDefinition;

                foreach (DeployDefinitionTasks task in deployDefinition.tasksList)
                {
                    // Only the first task of type TaskGenerateConnectionStrings is processed; the
                    // break after its folders ends the search through the task list.
                    if (task.task_type == "TaskGenerateConnectionStrings")
                    {
                        //always apply this files
                        foreach (DeployDefinitionTasksGenConnFolders genConnFolder in task.deployDefinitionTasksGenConnFoldersList)
                        {
                            // A folder named GENERIC, in any letter case, acts only when its type
                            // is SimpleConnection; with any other type it is skipped and never
                            // reaches the link generator.
                            if (genConnFolder.Name.ToUpper() == "GENERIC")
                            {
                                if (genConnFolder.Type == "SimpleConnection")
                                {
                                    GenerateGenericSimpleConnString(product, installer_folder, genConnFolder.deployDefinitionTasksGenConnFoldersCredList);
                                }
                            }
                            else if (genConnFolder.Type == "SimpleConnection")
                            {
                                // For other folders the Name is passed on as the target. Types
                                // other than SimpleConnection and LinkConnection are ignored.
                                GenerateSimpleConnString(product, installer_folder, genConnFolder.Name, genConnFolder.deployDefinitionTasksGenConnFoldersCredList);
                            }
                            else if (genConnFolder.Type == "LinkConnection")
                            {
                                GenerateLinkConnString(product, installer_folder, genConnFolder.Name, genConnFolder.deployDefinitionTasksGenConnFoldersCredList);
                            }
                        }
                        break;
                    }
                }

                return true;
            }
            catch (Exception e)
            {
                LogClassWriter.WriteInEventViewer(@"SyraZo.Tools.ConfigDeployIIS.RunTaskConnectionStrings.001 (Line:" + new StackFrame(0, true).GetFileLineNumber() + ") - " + e.Message, EventLogEntryType.Warning, "ERR");
                return false;
            }
        }

        /// <summary>
        /// Rewrites ConnectionStrings.config in each direct subfolder of installer_folder. Lines
        /// holding #COMPANY_DB# expand to one entry per company, lines holding #DB_USER# get a
        /// single credential, and all other lines are copied as they are. The result is wrapped in
        /// generated markers and passed to CreateConnectionStringsFileV2 with the same file path.
        /// </summary>
        private void GenerateConnString(string product, string installer_folder)
        {
            try
            {

                // mode is compared with each configuration's conf_type. The radio buttons are
                // tested in this order, and if none is checked mode stays empty.
                string mode = "";
                if (RB_PRODUTION.Checked)
                {
                    mode = "ProductionEnvironment";
                }
                else if (RB_UPGRADE.Checked)
                {
                    mode = "QualityEnvironment";
                }
                else if (RB_DEV.Checked)
                {
                    mode = "DevelopmentEnvironment";
                }

                DirectoryInfo instalationDirectory = new DirectoryInfo(installer_folder);
                // Only direct subfolders are searched, not deeper levels; a subfolder without the
                // config file is left untouched.
                foreach (DirectoryInfo subDirectory in instalationDirectory.GetDirectories())
                {
                    string myDirectory = subDirectory.Name;
                    FileInfo fileConfigHost = new FileInfo(installer_folder + @"\" + myDirectory + @"\ConnectionStrings.config");
                    if (fileConfigHost.Exists)
                    {
                        // The product lookup is repeated for each config file found. An unknown
                        // product makes the indexer throw, which skips every remaining subfolder.
                        List<DeployClient> deployClientList = Form_Install_IIS_V3.productList[Form_Install_IIS_V3.productList.FindIndex(x => x.product_name == product)].deployClient;
                        //NEW FILE
                        string newFile = @"<!--***INI GENERATED***-->" + "\n";
                        // Peek below zero marks end of file. The reader is closed when this block
                        // ends, before the new text is handed on for writing.
                        using (StreamReader sr = new StreamReader(fileConfigHost.FullName))
                        {
                            while (sr.Peek() >= 0)
                            {
                                string r = sr.ReadLine();
                                // The test upper-cases the line, so detection ignores case. A line
                                // with #COMPANY_DB# takes this branch even if it also holds
                                // #DB_USER#.
                                if (r.ToUpper().Contains("#COMPANY_DB#"))
                                {
                                    foreach (DeployClient deployClient in deployClientList)
                                    {
                                        foreach (DeployClientConfiguration conf in deployClient.configurationList)
                                        {
                                            if (conf.conf_type == mode)
                                            {
                                                foreach (DeployClientConfigurationDataBase db in conf.dbList)
                                                {
                                                    foreach (DeployClientConfigurationDataBaseCred cred in db.credentialList)
                                                    {
                                                        foreach (DeployClientConfigurationDataBaseCompany company in cred.companyList)
                                                        {
                                                            // Each company yields its own copy of the template
                                                            // line, with company, user, server and password
                                                            // filled in from the enclosing credential.
                                                            string replaceAdd = r;
                                                            replaceAdd = replaceAdd.Replace("#COMPANY_DB#", company.company).Replace("#DB_USER#", cred.user).Replace("#DB_TNS#", cred.server).Replace("#DB_PASS#", cred.password);
                                                            // For an add element with more than two
                                                            // space-separated parts, the duplicate key is its
                                                            // first two parts. For example, <add name="C1"
                                                            // connectionString="x" /> gives the key <add
                                                            // name="C1". Any other line uses its whole text as
                                                            // the key.
                                                            string[] replaceAdd_components = replaceAdd.Trim().Split(' ');
                                                            string replaceAdd_name = replaceAdd;
                                                            if (replaceAdd_components.Count() > 2 && replaceAdd.ToUpper().Trim().Contains(@"<ADD NAME="""))
                                                            {
                                                                replaceAdd_name = replaceAdd_components[0] + " " + replaceAdd_components[1];
                                                            }

                                                            // The line is appended only if its key appears
                                                            // nowhere in the text built so far. The first entry
                                                            // with a given name therefore wins, and later
                                                            // credentials with that name are dropped.
                                                            if (!newFile.Contains(replaceAdd_name))
                                                            {
                                                                newFile = newFile + replaceAdd + "\n";
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                else if (r.ToUpper().Contains("#DB_USER#"))
                                {
                                    //check if default
                                    bool definedAsDefault = false;
                                    // The default search covers only the first client, its first
                                    // configuration matching the mode, and that configuration's
                                    // first database. It scans the credentials there for a
                                    // default_s equal to TRUE in any letter case.
                                    foreach (DeployClient deployClient in deployClientList)
                                    {
                                        foreach (DeployClientConfiguration conf in deployClient.configurationList)
                                        {
                                            if (conf.conf_type == mode)
                                            {
                                                foreach (DeployClientConfigurationDataBase db in conf.dbList)
                                                {
                                                    foreach (DeployClientConfigurationDataBaseCred cred in db.credentialList)
                                                    {
                                                        if (cred.default_s.ToUpper() == "TRUE")
                                                        {
                                                            //Defined as Default
                                                            string replaceAdd = r;
                                                            replaceAdd = replaceAdd.Replace("#DB_USER#", cred.user).Replace("#DB_TNS#", cred.server).Replace("#DB_PASS#", cred.password);
                                                            string[] replaceAdd_components = replaceAdd.Trim().Split(' ');
                                                            string replaceAdd_name = replaceAdd;
                                                            if (replaceAdd_components.Count() > 2 && replaceAdd.ToUpper().Trim().Contains(@"<ADD NAME="""))
                                                            {
                                                                replaceAdd_name = replaceAdd_components[0] + " " + replaceAdd_components[1];
                                                            }
                                                            if (!newFile.Contains(replaceAdd_name))
                                                            {
                                                                newFile = newFile + replaceAdd + "\n";
                                                            }
                                                            // The flag is set even when the line was skipped as
                                                            // a duplicate, so the fallback below does not add a
                                                            // second entry for it.
                                                            definedAsDefault = true;
                                                            break;
                                                        }
                                                    }
                                                    break;
                                                }
                                                break;
                                            }
                                        }
                                        break;
                                    }
                                    // Fallback: the breaks limit this to the first credential of
                                    // the same first client, first matching configuration and
                                    // first database.
                                    if (!definedAsDefault)
                                    {
                                        foreach (DeployClient deployClient in deployClientList)
                                        {
                                            foreach (DeployClientConfiguration conf in deployClient.configurationList)
                                            {
                                                if (conf.conf_type == mode)
                                                {
                                                    foreach (DeployClientConfigurationDataBase db in conf.dbList)
                                                    {
                                                        foreach (DeployClientConfigurationDataBaseCred cred in db.credentialList)
                                                        {
                                                            //FIRST CRED
                                                            string replaceAdd = r;
                                                            replaceAdd = replaceAdd.Replace("#DB_USER#", cred.user).Replace("#DB_TNS#", cred.server).Replace("#DB_PASS#", cred.password);
                                                            string[] replaceAdd_components = replaceAdd.Trim().Split(' ');
                                                            string replaceAdd_name = replaceAdd;
                                                            if (replaceAdd_components.Count() > 2 && replaceAdd.ToUpper().Trim().Contains(@"<ADD NAME="""))
                                                            {
                                                                replaceAdd_name = replaceAdd_components[0] + " " + replaceAdd_components[1];
                                                            }
                                                            // If the key already exists the line is not added
                                                            // and no other credential is tried.
                                                            if (newFile.Contains(replaceAdd_name))
                                                            {
                                                                break;
                                                            }
                                                            newFile = newFile + replaceAdd + "\n";
                                                            break;
                                                        }
                                                        break;
                                                    }
                                                    break;
                                                }
                                            }
                                            break;
                                        }
                                    }
                                }
                                else
                                {
                                    // Lines without either placeholder pass through unchanged,
                                    // which keeps the rest of the template intact.
                                    newFile = newFile + r + "\n";
                                }
                            }
                        }
                        // The start and end markers wrap the whole rewritten content, including
                        // the copied lines.
                        newFile = newFile + @"<!--***END GENERATED***-->" + "\n";
                        //Do copy
                        CreateConnectionStringsFileV2(newFile, fileConfigHost.FullName);
                    }
                }
            }
            catch (Exception e)
            {
                // An exception stops the remaining subfolders, and files already rewritten keep
                // their new content.
                LogClassWriter.WriteInEventViewer(@"SyraZo.Tools.ConfigDeployIIS.GenerateConnString.001 (Line:" + new StackFrame(0, true).GetFileLineNumber() + ") - " + e.Message, EventLogEntryType.Warning, "ERR");
            }

        }
        //<!-------------------------- OLD DEPLOY - END ---------------------->
    }
}
