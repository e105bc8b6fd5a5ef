/*
 * Fills #KEY# placeholder tokens in a deployment file with values from the selected product's
 * entry in productList. The environment comes from whichever of the RB_PRODUTION, RB_UPGRADE or
 * RB_DEV radio buttons is checked. Each apply method reads the whole file as text, runs a chain of
 * literal, case-sensitive String.Replace calls on that one string, and writes it back to the same
 * path. Because of this, a token is replaced only by the first Replace that still finds it, so the
 * order of the calls decides which value wins. ApplyDictionaryToFile calls GetDefaultCompanyName
 * for the company tokens and then applies per-environment dictionary entries.
 * ApplyGloBalVarsToFile applies product global vars, IIS site data, machine names, protocol and
 * server, proxy defaults, install paths and product names.
 */
using System;
using System.Linq;
using System.IO;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace SyraZo.Tools.ConfigDeployIIS
{
    /// <summary>
    /// Classe que efetua a instalação da aplicação Web do cliente nos ciclos
    /// </summary>
    public partial class Form_Install_IIS_V3 : Form
    {
        /// <summary>
        /// Método que aplica as configurações por dicionário ao ficheiro especificado
        /// </summary>
        /// <param name="file">ficheiro onde aplicar as configurações</param>
        private void ApplyDictionaryToFile(String product, String baseConfigPath, FileInfo file)
        {
            // Any exception, such as a product name not found in productList or a read or write
            // failure, is logged below. The file is rewritten only if every step before the final
            // write succeeds.
            try
            {
                // Textual representation of the configuration
                String ConfigurationType = "";
                // The radio buttons are tested in this order and the first checked one wins. If
                // none is checked, ConfigurationType stays empty and the loop below matches no
                // configuration unless one has an empty conf_type, so only the company tokens are
                // replaced.
                if (RB_PRODUTION.Checked)
                {
                    ConfigurationType = "ProductionEnvironment";
                }
                else if (RB_UPGRADE.Checked)
                {
                    ConfigurationType = "QualityEnvironment";
                }
                else if (RB_DEV.Checked)
                {
                    ConfigurationType = "DevelopmentEnvironment";
                }

                // Set log prefix
                String logPrefix = "PREPARE_INSTALL_APPLY_DICTIONARY";

                // Get file
                var fileInfo = new FileInfo(file.FullName);
                // The whole file is held in memory as one string, and every later Replace works on
                // that copy until it is written back.
                var fileContents = File.ReadAllText(fileInfo.FullName);

                // Apply default company name
                String companyName = GetDefaultCompanyName(product);
                // All four company tokens get the same value whatever environment is selected.
                // Since this runs before the dictionary loop, a dictionary key named COMPANY_NAME
                // cannot override these tokens, because they are already gone.
                fileContents = fileContents.Replace("#COMPANY_NAME#", companyName);
                fileContents = fileContents.Replace("#COMPANY_NAME_DEV#", companyName);
                fileContents = fileContents.Replace("#COMPANY_NAME_PROD#", companyName);
                fileContents = fileContents.Replace("#COMPANY_NAME_QUAL#", companyName);

                // Get product deployClient
                var deployClient = productList[productList.FindIndex(x => x.product_name == product)].deployClient;

                // Get specific conf keys
                foreach (var client in deployClient)
                {
                    // Every deploy client is scanned, not just the first. The break below leaves
                    // only the configuration loop of the current client, so later clients with the
                    // same conf_type still apply their keys, but earlier clients win on shared
                    // tokens.
                    foreach (var configuration in client.configurationList)
                    {
                        if (configuration.conf_type == ConfigurationType)
                        {
                            // Each key is tried in three spellings: as written, upper case and
                            // lower case. For example, key "DbName" with value "X" replaces
                            // #DbName#, #DBNAME# and #dbname#, but not #dbName#.
                            foreach (var d in configuration.dictionaryList)
                            {
                                // Each substitution is logged with status "S" before it is
                                // applied, whether or not the token occurs in the file.
                                InsertLog(product, logPrefix, "APPLY KEY " + d.key + " WITH VALUE " + d.value + " TO FILE " + fileInfo.FullName, "S");
                                fileContents = fileContents.Replace("#" + d.key + "#", d.value);
                                fileContents = fileContents.Replace("#" + d.key.ToUpper() + "#", d.value);
                                fileContents = fileContents.Replace("#" + d.key.ToLower() + "#", d.value);
                            }
                            // Only the first configuration of this client whose conf_type matches
                            // is used.
                            break;
                        }
                    }
                }

                // The original file is overwritten in place with the substituted text.
                File.WriteAllText(fileInfo.FullName, fileContents);
            }
            catch (Exception ex)
            {
                // The error message goes both to the product log with status "E" and to the event
                // viewer as a warning.
                InsertLog(product, "ERROR", ex.Message, "E");
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.ApplyDictionaryToFile.001 (Line:" + new System.Diagnostics.StackFrame(0, true).GetFileLineNumber() + ") - " + ex.Message, System.Diagnostics.EventLogEntryType.Warning, "ERR");
            }
        }

        /// <summary>
        /// Get the default company name using the default settings
        /// </summary>
        /// <param name="product"></param>
        /// <returns></returns>
        private String GetDefaultCompanyName(String product)
        {
            // Any failure in this lookup chain, including a missing product, configuration, deploy
            // client, database or credential, is caught and turned into "DEFAULT".
            try
            {
                // Textual representation of the configuration
                String ConfigurationType = "";
                if (RB_PRODUTION.Checked)
                {
                    ConfigurationType = "ProductionEnvironment";
                }
                else if (RB_UPGRADE.Checked)
                {
                    ConfigurationType = "QualityEnvironment";
                }
                else if (RB_DEV.Checked)
                {
                    ConfigurationType = "DevelopmentEnvironment";
                }

                // This takes the product matched by exact name, its first deploy client, the
                // configuration whose conf_type matches case-insensitively, that configuration's
                // first database and its credential list. If FindIndex returns -1, the list
                // indexer throws, and the catch below handles it.
                var credList = productList[productList.FindIndex(x => x.product_name == product)].deployClient[0].configurationList[productList[productList.FindIndex(x => x.product_name == product)].deployClient[0].configurationList.FindIndex(c=> (c.conf_type.ToUpper()==ConfigurationType.ToUpper()))].dbList[0].credentialList;

                // The pattern matches a run of letters, digits or underscores enclosed in square
                // brackets. For example, in "app[C_1]" it matches "C_1". Users without a bracketed
                // part are ignored.
                var regexPattern = @"(?<=\[)[A-Za-z0-9_]+(?=\])";
                List<String> users = new List<string>();

                foreach (var item in credList)
                {
                    var regex = Regex.Match(item.user, regexPattern, RegexOptions.IgnoreCase);
                    if (regex.Success)
                    {
                        // The distinct user name is the text before the first '['. For example,
                        // "app[C_1]" gives "app".
                        var splitUser = item.user.Split('[');
                        var splitUserData = splitUser[0];
                        // Duplicates are compared case-insensitively, so "App[C1]" and "app[C2]"
                        // count as one user, and the spelling kept is the first one seen.
                        if (!users.Exists((pu) => pu.ToUpper() == splitUserData.ToUpper()))
                        {
                            users.Add(splitUserData);
                        }
                    }
                }
            
                // With more than one distinct bracketed user the company is ambiguous and
                // "DEFAULT" is returned. With zero or one user, the code falls through to the
                // first company.
                if (users.Count() > 1)
                {
                    return "DEFAULT";
                }

                // The company field of the first credential's first company entry may hold several
                // names separated by ';'. For example, "C1;C2" yields "C1". An empty credential
                // list or company list throws here, and the result becomes "DEFAULT".
                String[] dbCompanies = credList[0].companyList[0].company.Split(';');

                return dbCompanies[0];
            }
            catch (Exception ex)
            {
                // Only the event viewer is written here, not the product log.
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.GetDefaultCompanyName.001 (Line:" + new System.Diagnostics.StackFrame(0, true).GetFileLineNumber() + ") - " + ex.Message, System.Diagnostics.EventLogEntryType.Warning, "ERR");
                return "DEFAULT";
            }
        }

        /// <summary>
        /// Método que aplica as configurações globais ao ficheiro especificado
        /// </summary>
        /// <param name="file">ficheiro onde aplicar as configurações</param>
        private void ApplyGloBalVarsToFile(String product, String baseConfigPath, FileInfo file)
        {
            // Any exception, such as a missing product, deploy client, configuration or IIS entry,
            // skips the final write, so none of the substitutions, global vars included, reach the
            // file.
            try
            {
                // Textual representation of the configuration
                String ConfigurationType = "";
                // If no radio button is checked, ConfigurationType is empty and the configuration
                // lookup further down gets index -1 and throws, so the file is left unchanged.
                if (RB_PRODUTION.Checked)
                {
                    ConfigurationType = "ProductionEnvironment";
                }
                else if (RB_UPGRADE.Checked)
                {
                    ConfigurationType = "QualityEnvironment";
                }
                else if (RB_DEV.Checked)
                {
                    ConfigurationType = "DevelopmentEnvironment";
                }

                // Set log prefix
                String logPrefix = "PREPARE_INSTALL_APPLY_GLOBAL_VARS";

                // Get file
                var fileInfo = new FileInfo(file.FullName);
                var fileContents = File.ReadAllText(fileInfo.FullName);

                // Get product object
                var productObject = productList[productList.FindIndex(x => x.product_name == product)];

                // Get product global vars list
                var deployDefList = productObject.deployDefinition;

                // Append each global var
                foreach (var globalVar in deployDefList.globalVarsEntryList)
                {
                    // Each global var is logged with status "S" before its tokens are replaced.
                    InsertLog(product, logPrefix, "APPLY KEY " + globalVar.key + " WITH VALUE " + globalVar.value + " TO FILE " + fileInfo.FullName, "S");
                    // Each global var fills twelve token forms with the same value whatever
                    // environment is selected: base, _PROD, _DEV and _QUAL, each with the key as
                    // written, upper case and lower case. The suffix is appended after the case
                    // change, so key "Db" gives #db_PROD#, not #db_prod#.
                    fileContents = fileContents.Replace("#" + globalVar.key + "#", globalVar.value);
                    fileContents = fileContents.Replace("#" + globalVar.key.ToUpper() + "#", globalVar.value);
                    fileContents = fileContents.Replace("#" + globalVar.key.ToLower() + "#", globalVar.value);
                    fileContents = fileContents.Replace("#" + globalVar.key + "_PROD#", globalVar.value);
                    fileContents = fileContents.Replace("#" + globalVar.key.ToUpper() + "_PROD#", globalVar.value);
                    fileContents = fileContents.Replace("#" + globalVar.key.ToLower() + "_PROD#", globalVar.value);
                    fileContents = fileContents.Replace("#" + globalVar.key + "_DEV#", globalVar.value);
                    fileContents = fileContents.Replace("#" + globalVar.key.ToUpper() + "_DEV#", globalVar.value);
                    fileContents = fileContents.Replace("#" + globalVar.key.ToLower() + "_DEV#", globalVar.value);
                    fileContents = fileContents.Replace("#" + globalVar.key + "_QUAL#", globalVar.value);
                    fileContents = fileContents.Replace("#" + globalVar.key.ToUpper() + "_QUAL#", globalVar.value);
                    fileContents = fileContents.Replace("#" + globalVar.key.ToLower() + "_QUAL#", globalVar.value);

                    // When the key equals "DB_USER_" plus the product name, ignoring case, its
                    // value also fills the generic DB user tokens. For example, product "app" and
                    // key "Db_User_App" qualify. Tokens already consumed by an earlier global var
                    // are no longer present to be replaced.
                    if (globalVar.key.ToUpper() == ("DB_USER_" + product.ToUpper()))
                    {
                        fileContents = fileContents.Replace("#DB_USER_QUAL#", globalVar.value);
                        fileContents = fileContents.Replace("#DB_USER_DEV#", globalVar.value);
                        fileContents = fileContents.Replace("#DB_USER_PROD#", globalVar.value);
                    }

                }

                // Append web client configurations workspace (Ciclo fixado a zero, pois só existe sempre uma definição por produto, as das instancias)
                var deployClient = productList[productList.FindIndex(x => x.product_name == product)].deployClient;
                // An empty deployClient list throws here. Unlike ApplyDictionaryToFile, the
                // configuration below is found by exact, case-sensitive conf_type comparison, and
                // a missing one gives index -1 and throws.
                DeployClient client = deployClient[0];

                // Get specific conf keys
                var conf = client.configurationList[client.configurationList.FindIndex(x => x.conf_type == ConfigurationType)]; 
                // Apenas uma iis por conf type!!!!! Esta fixado a zero, pois cada configuração só tem uma lista de IIS (o iisList é um array)
                var iis = conf.iisList[0];

                // Machine FQN 
                fileContents = fileContents.Replace("#MACHINE_FQN#", GetMachineFQN());
                // The machine name lookups are called again for each token rather than cached.
                fileContents = fileContents.Replace("#AI_MACHINE_FQN#", GetMachineFQN());

                // Machine 
                fileContents = fileContents.Replace("#MACHINE_NAME#", GetMachineName());
                fileContents = fileContents.Replace("#AI_MACHINE_NAME#", GetMachineName());

                // Set IIS port
                fileContents = fileContents.Replace("#PORT#", iis.port);
                // The port is inserted as the string stored on the IIS entry, without conversion.
                fileContents = fileContents.Replace("#AI_PORT#", iis.port);

                // Set IIS application pool
                fileContents = fileContents.Replace("#DEFAULTPOOLNAME#", iis.applicationPool);
                fileContents = fileContents.Replace("#AI_DEFAULTPOOLNAME#", iis.applicationPool);

                // Set Unique GUID global var
                string generatedGuid = DateTime.Now.ToString("yyyyMMddHHmmssfff");
                // The value is a 17-digit local timestamp down to milliseconds, not a real GUID,
                // so two files processed in the same millisecond get the same number.
                fileContents = fileContents.Replace("#NUMBER_GUID#", generatedGuid);
                fileContents = fileContents.Replace("#AI_NUMBER_GUID#", generatedGuid);

                // Set server keys
                fileContents = fileContents.Replace("#SERVER_KEY#", "#PROTOCOL#://#SERVER#:" + iis.port + "/");
                fileContents = fileContents.Replace("#AI_SERVER_KEY#", "#AI_PROTOCOL#://#AI_SERVER#:" + iis.port + "/");

                // The protocol comes from the selected configuration's dictionary by fixed
                // priority, whatever the environment: PROTOCOL_DEV, then PROTOCOL_PROD, then
                // PROTOCOL_QUAL, then PROTOCOL, matched case-insensitively. The value found fills
                // the generic tokens and only that suffix's tokens, and the other suffixed
                // protocol tokens stay in the file.
                if (conf.dictionaryList.Exists(d => d.key.ToUpper() == ("PROTOCOL_DEV").ToUpper()))
                {
                    fileContents = fileContents.Replace("#PROTOCOL#", conf.dictionaryList[conf.dictionaryList.FindIndex(d => d.key.ToUpper() == ("PROTOCOL_DEV").ToUpper())].value);
                    fileContents = fileContents.Replace("#AI_PROTOCOL#", conf.dictionaryList[conf.dictionaryList.FindIndex(d => d.key.ToUpper() == ("PROTOCOL_DEV").ToUpper())].value);
                    fileContents = fileContents.Replace("#PROTOCOL_DEV#", conf.dictionaryList[conf.dictionaryList.FindIndex(d => d.key.ToUpper() == ("PROTOCOL_DEV").ToUpper())].value);
                    fileContents = fileContents.Replace("#AI_PROTOCOL_DEV#", conf.dictionaryList[conf.dictionaryList.FindIndex(d => d.key.ToUpper() == ("PROTOCOL_DEV").ToUpper())].value);
                }
                else if (conf.dictionaryList.Exists(d => d.key.ToUpper() == ("PROTOCOL_PROD").ToUpper()))
                {
                    fileContents = fileContents.Replace("#PROTOCOL#", conf.dictionaryList[conf.dictionaryList.FindIndex(d => d.key.ToUpper() == ("PROTOCOL_PROD").ToUpper())].value);
                    fileContents = fileContents.Replace("#AI_PROTOCOL#", conf.dictionaryList[conf.dictionaryList.FindIndex(d => d.key.ToUpper() == ("PROTOCOL_PROD").ToUpper())].value);
                    fileContents = fileContents.Replace("#PROTOCOL_PROD#", conf.dictionaryList[conf.dictionaryList.FindIndex(d => d.key.ToUpper() == ("PROTOCOL_PROD").ToUpper())].value);
                    fileContents = fileContents.Replace("#AI_PROTOCOL_PROD#", conf.dictionaryList[conf.dictionaryList.FindIndex(d => d.key.ToUpper() == ("PROTOCOL_PROD").ToUpper())].value);
                }
                else if (conf.dictionaryList.Exists(d => d.key.ToUpper() == ("PROTOCOL_QUAL").ToUpper()))
                {
                    fileContents = fileContents.Replace("#PROTOCOL#", conf.dictionaryList[conf.dictionaryList.FindIndex(d => d.key.ToUpper() == ("PROTOCOL_QUAL").ToUpper())].value);
                    fileContents = fileContents.Replace("#AI_PROTOCOL#", conf.dictionaryList[conf.dictionaryList.FindIndex(d => d.key.ToUpper() == ("PROTOCOL_QUAL").ToUpper())].value);
                    fileContents = fileContents.Replace("#PROTOCOL_QUAL#", conf.dictionaryList[conf.dictionaryList.FindIndex(d => d.key.ToUpper() == ("PROTOCOL_QUAL").ToUpper())].value);
                    fileContents = fileContents.Replace("#AI_PROTOCOL_QUAL#", conf.dictionaryList[conf.dictionaryList.FindIndex(d => d.key.ToUpper() == ("PROTOCOL_QUAL").ToUpper())].value);
                }
                else if (conf.dictionaryList.Exists(d => d.key.ToUpper() == ("PROTOCOL").ToUpper()))
                {
                    // A plain PROTOCOL key fills only the generic tokens and leaves every suffixed
                    // protocol token untouched.
                    fileContents = fileContents.Replace("#PROTOCOL#", conf.dictionaryList[conf.dictionaryList.FindIndex(d => d.key.ToUpper() == ("PROTOCOL").ToUpper())].value);
                    fileContents = fileContents.Replace("#AI_PROTOCOL#", conf.dictionaryList[conf.dictionaryList.FindIndex(d => d.key.ToUpper() == ("PROTOCOL").ToUpper())].value);
                }
                else
                {
                    // Only when no protocol key exists are all eight protocol tokens defaulted to
                    // "http".
                    fileContents = fileContents.Replace("#PROTOCOL#", "http");
                    fileContents = fileContents.Replace("#PROTOCOL_DEV#", "http");
                    fileContents = fileContents.Replace("#PROTOCOL_PROD#", "http");
                    fileContents = fileContents.Replace("#PROTOCOL_QUAL#", "http");

                    fileContents = fileContents.Replace("#AI_PROTOCOL#", "http");
                    fileContents = fileContents.Replace("#AI_PROTOCOL_DEV#", "http");
                    fileContents = fileContents.Replace("#AI_PROTOCOL_PROD#", "http");
                    fileContents = fileContents.Replace("#AI_PROTOCOL_QUAL#", "http");
                }

                // The server follows the same priority as the protocol: SERVER_DEV, SERVER_PROD,
                // SERVER_QUAL, then SERVER. Only the matching suffix's tokens are filled besides
                // the generic ones.
                if (conf.dictionaryList.Exists(d => d.key.ToUpper() == ("SERVER_DEV").ToUpper()))
                {
                    fileContents = fileContents.Replace("#SERVER#", conf.dictionaryList[conf.dictionaryList.FindIndex(d => d.key.ToUpper() == ("SERVER_DEV").ToUpper())].value);
                    fileContents = fileContents.Replace("#AI_SERVER#", conf.dictionaryList[conf.dictionaryList.FindIndex(d => d.key.ToUpper() == ("SERVER_DEV").ToUpper())].value);
                    fileContents = fileContents.Replace("#SERVER_DEV#", conf.dictionaryList[conf.dictionaryList.FindIndex(d => d.key.ToUpper() == ("SERVER_DEV").ToUpper())].value);
                    fileContents = fileContents.Replace("#AI_SERVER_DEV#", conf.dictionaryList[conf.dictionaryList.FindIndex(d => d.key.ToUpper() == ("SERVER_DEV").ToUpper())].value);
                }
                else if (conf.dictionaryList.Exists(d => d.key.ToUpper() == ("SERVER_PROD").ToUpper()))
                {
                    fileContents = fileContents.Replace("#SERVER#", conf.dictionaryList[conf.dictionaryList.FindIndex(d => d.key.ToUpper() == ("SERVER_PROD").ToUpper())].value);
                    fileContents = fileContents.Replace("#AI_SERVER#", conf.dictionaryList[conf.dictionaryList.FindIndex(d => d.key.ToUpper() == ("SERVER_PROD").ToUpper())].value);
                    fileContents = fileContents.Replace("#SERVER_PROD#", conf.dictionaryList[conf.dictionaryList.FindIndex(d => d.key.ToUpper() == ("SERVER_PROD").ToUpper())].value);
                    fileContents = fileContents.Replace("#AI_SERVER_PROD#", conf.dictionaryList[conf.dictionaryList.FindIndex(d => d.key.ToUpper() == ("SERVER_PROD").ToUpper())].value);
                }
                else if (conf.dictionaryList.Exists(d => d.key.ToUpper() == ("SERVER_QUAL").ToUpper()))
                {
                    fileContents = fileContents.Replace("#SERVER#", conf.dictionaryList[conf.dictionaryList.FindIndex(d => d.key.ToUpper() == ("SERVER_QUAL").ToUpper())].value);
                    fileContents = fileContents.Replace("#AI_SERVER#", conf.dictionaryList[conf.dictionaryList.FindIndex(d => d.key.ToUpper() == ("SERVER_QUAL").ToUpper())].value);
                    fileContents = fileContents.Replace("#SERVER_QUAL#", conf.dictionaryList[conf.dictionaryList.FindIndex(d => d.key.ToUpper() == ("SERVER_QUAL").ToUpper())].value);
                    fileContents = fileContents.Replace("#AI_SERVER_QUAL#", conf.dictionaryList[conf.dictionaryList.FindIndex(d => d.key.ToUpper() == ("SERVER_QUAL").ToUpper())].value);
                }
                else if (conf.dictionaryList.Exists(d => d.key.ToUpper() == ("SERVER").ToUpper()))
                {
                    fileContents = fileContents.Replace("#SERVER#", conf.dictionaryList[conf.dictionaryList.FindIndex(d => d.key.ToUpper() == ("SERVER").ToUpper())].value);
                    fileContents = fileContents.Replace("#AI_SERVER#", conf.dictionaryList[conf.dictionaryList.FindIndex(d => d.key.ToUpper() == ("SERVER").ToUpper())].value);
                }
                else
                {
                    // The "localhost" default fills only the generic server tokens, and any
                    // suffixed server tokens stay unreplaced.
                    fileContents = fileContents.Replace("#SERVER#", "localhost");
                    fileContents = fileContents.Replace("#AI_SERVER#", "localhost");
                }

                // Apply default proxy settings
                fileContents = fileContents.Replace("#DEFAULT_WEBPROXY#", "true");
                fileContents = fileContents.Replace("#PROXY_USER#", string.Empty);
                fileContents = fileContents.Replace("#PROXY_DOMAIN#", string.Empty);
                fileContents = fileContents.Replace("#PROXY_URI#", string.Empty);
                fileContents = fileContents.Replace("#PROXY_SERVER#", string.Empty);
                fileContents = fileContents.Replace("#PROXY_PORT#", string.Empty);

                // The IIS path is the INSTALL_FOLDER config value, a backslash and the product
                // name. For example, "D:\Sites" and product "app" give "D:\Sites\app". All suffix
                // variants get the same path.
                fileContents = fileContents.Replace("#CAMINHO_IIS#", GetConfigValue("INSTALL_FOLDER") + "\\" + product);
                fileContents = fileContents.Replace("#CAMINHO_IIS_PROD#", GetConfigValue("INSTALL_FOLDER") + "\\" + product);
                fileContents = fileContents.Replace("#CAMINHO_IIS_DEV#", GetConfigValue("INSTALL_FOLDER") + "\\" + product);
                fileContents = fileContents.Replace("#CAMINHO_IIS_QUAL#", GetConfigValue("INSTALL_FOLDER") + "\\" + product);

                fileContents = fileContents.Replace("#AI_CAMINHO_IIS#", GetConfigValue("INSTALL_FOLDER") + "\\" + product);

                fileContents = fileContents.Replace("#INSTALL_PATH_IIS#", GetConfigValue("INSTALL_FOLDER") + "\\" + product);
                fileContents = fileContents.Replace("#INSTALL_PATH_IIS_PROD#", GetConfigValue("INSTALL_FOLDER") + "\\" + product);
                fileContents = fileContents.Replace("#INSTALL_PATH_IIS_DEV#", GetConfigValue("INSTALL_FOLDER") + "\\" + product);
                fileContents = fileContents.Replace("#INSTALL_PATH_IIS_QUAL#", GetConfigValue("INSTALL_FOLDER") + "\\" + product);
                fileContents = fileContents.Replace("#AI_INSTALL_PATH_IIS#", GetConfigValue("INSTALL_FOLDER") + "\\" + product);

                //Apply the current product name as a Global Var in order to be able to isolate product sites in IIS Wizard by name search
                foreach (var availableProduct in Form_Install_IIS_V3.productList)
                {
                    // For every product in the static productList, not only the current one,
                    // #NAME# in upper case is replaced by the upper-case name itself. For example,
                    // product "app" turns #APP# into APP. This runs after the global vars, so a
                    // global var whose key matches a product name takes precedence.
                    fileContents = fileContents.Replace("#" + availableProduct.product_name.ToUpper() + "#", availableProduct.product_name.ToUpper());
                    fileContents = fileContents.Replace("#AI_" + availableProduct.product_name.ToUpper() + "#", availableProduct.product_name.ToUpper());
                }

                // The file is overwritten in place only after every replacement above has run.
                File.WriteAllText(fileInfo.FullName, fileContents);
            }
            catch (Exception ex)
            {

                // The error is logged to the product log with status "E" and to the event viewer
                // as a warning, and the method returns without writing.
                InsertLog(product, "ERROR", ex.Message, "E");
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.ApplyGloBalVarsToFile.001 (Line:" + new System.Diagnostics.StackFrame(0, true).GetFileLineNumber() + ") - " + ex.Message, System.Diagnostics.EventLogEntryType.Warning, "ERR");
                return;
            }
        }


    }
}
