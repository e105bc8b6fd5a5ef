/*
 * Reconfigures an existing IIS application pool from a profile picked out of
 * poolDefinitionConfigList, the form's shared list of pool definitions. ChangePool first picks one
 * profile key. It tries the specialPerm kind combined with product and id_app, most specific
 * first, then the same fallbacks under DEFAULT. Each non-empty field of the chosen entry overrides
 * a built-in default. It then opens the server configuration through ServerManager, maps each text
 * setting onto the pool's architecture, runtime, pipeline, identity, memory limit, idle timeout
 * and recycle interval, and commits them together. Lookup failures silently keep the defaults, a
 * failed memory, idle timeout or recycle time step is logged and skipped, and any other failure is
 * logged and makes the result false.
 */
using System;
using System.Data.Common;
#region USING
using System.Windows.Forms;
using Infragistics.Win.UltraWinTabControl;

#endregion
using System.Diagnostics;
using Microsoft.Web.Administration;

namespace SyraZo.Tools.ConfigDeployIIS
{
    #region EXPLICIT USINGS
    #endregion USING

    public partial class Form_Install_IIS_V3 : System.Windows.Forms.Form
    {
        /// <summary>
        /// Settings come from poolDefinitionConfigList, matched through specialPerm, product and
        /// id_app, and are applied to the pool named pool_name. Returns true once the changes are
        /// committed, and false when anything outside the three guarded numeric settings throws.
        /// </summary>
        private bool ChangePool(string pool_name, string architecture, string pool_framework, string pool_type, string pool_identity, string pool_user, string pool_password, string id_app = "", string product = "", string specialPerm = "")
        {
            // This outer try covers the whole method, so a failed pool lookup, a failed commit or
            // any unguarded property write ends in the catch at the bottom, which logs and returns
            // false.
            try
            {
                // Built-in defaults. They are used for any field the chosen profile leaves empty,
                // and for every field when no profile can be found. All values stay text until
                // they are mapped onto the pool further down.
                string tmp_pool_architecture = "X64";
                string tmp_pool_managed_runtime_version = "v4.0";
                string tmp_pool_managed_pipeline_mode = "INTEGRATED";
                string tmp_pool_identity_type = "APPLICATIONPOOLIDENTITY";
                string tmp_pool_identity_domain_user = "";
                string tmp_pool_identity_password = "";
                // Parsed later with Convert.ToInt64, so this must stay a plain integer string.
                string tmp_pool_identity_virtual_memory = "1024000000";
                // Both "0" values are turned into TimeSpan.Zero below, which in IIS turns off idle
                // shutdown and time-based recycling respectively.
                string tmp_pool_identity_idle_timeout = "0";
                string tmp_pool_identity_time_reg = "0";

                // Any exception while choosing or reading the profile is swallowed by the empty
                // catch after this block; fields already copied keep their new values and the rest
                // keep their defaults.
                try
                {
                    // Starts at DEFAULT, so if none of the candidates below exists the reads still
                    // target DEFAULT. If there is no DEFAULT entry either, FindIndex yields -1,
                    // the first indexed read throws and every built-in default survives.
                    string patern_search_type = "DEFAULT";
                    // The comparison ignores case through ToUpper; a null specialPerm throws here
                    // and the catch absorbs it, leaving all defaults in place.
                    if (specialPerm.ToUpper() == "READWRITE")
                    {
                        // Candidates are tried from most to least specific, and every READWRITE
                        // key outranks the DEFAULT ones. For example, product "P1" and id_app "12"
                        // try READWRITE_P1_12, READWRITE_P1, READWRITE, DEFAULT_P1_12, DEFAULT_P1
                        // and DEFAULT in that order; the first TYPE that matches, ignoring case,
                        // wins.
                        if (poolDefinitionConfigList.Exists(x => x.TYPE.ToUpper() == ("READWRITE_" + product + "_" + id_app).ToUpper()))
                        {
                            patern_search_type = "READWRITE_" + product + "_" + id_app;
                        }
                        else if (poolDefinitionConfigList.Exists(x => x.TYPE.ToUpper() == ("READWRITE_" + product).ToUpper()))
                        {
                            patern_search_type = "READWRITE_" + product;
                        }
                        else if (poolDefinitionConfigList.Exists(x => x.TYPE.ToUpper() == ("READWRITE").ToUpper()))
                        {
                            patern_search_type = "READWRITE";
                        }
                        else if (poolDefinitionConfigList.Exists(x => x.TYPE.ToUpper() == ("DEFAULT_" + product + "_" + id_app).ToUpper()))
                        {
                            patern_search_type = "DEFAULT_" + product + "_" + id_app;
                        }
                        else if (poolDefinitionConfigList.Exists(x => x.TYPE.ToUpper() == ("DEFAULT_" + product).ToUpper()))
                        {
                            patern_search_type = "DEFAULT_" + product;
                        }
                        else if (poolDefinitionConfigList.Exists(x => x.TYPE.ToUpper() == ("DEFAULT").ToUpper()))
                        {
                            patern_search_type = "DEFAULT";
                        }

                        // Each field is read from the one chosen entry only, so an empty field
                        // there falls back to the built-in default, not to a less specific
                        // profile. FindIndex locates the entry again on every line. When several
                        // entries share a TYPE ignoring case, Exists and FindIndex both settle on
                        // the first of them.
                        tmp_pool_architecture = string.IsNullOrEmpty(poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == patern_search_type.ToUpper())].ARCHITECTURE) ? tmp_pool_architecture : poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == patern_search_type.ToUpper())].ARCHITECTURE;
                        tmp_pool_managed_runtime_version = string.IsNullOrEmpty(poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == patern_search_type.ToUpper())].FRAMEWORK) ? tmp_pool_managed_runtime_version : poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == patern_search_type.ToUpper())].FRAMEWORK;
                        tmp_pool_managed_pipeline_mode = string.IsNullOrEmpty(poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == patern_search_type.ToUpper())].PIPELINE) ? tmp_pool_managed_pipeline_mode : poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == patern_search_type.ToUpper())].PIPELINE;
                        tmp_pool_identity_type = string.IsNullOrEmpty(poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == patern_search_type.ToUpper())].IDENTITY_TYPE) ? tmp_pool_identity_type : poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == patern_search_type.ToUpper())].IDENTITY_TYPE;
                        tmp_pool_identity_domain_user = string.IsNullOrEmpty(poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == patern_search_type.ToUpper())].IDENTITY_DOMAIN_USER) ? tmp_pool_identity_domain_user : poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == patern_search_type.ToUpper())].IDENTITY_DOMAIN_USER;
                        tmp_pool_identity_password = string.IsNullOrEmpty(poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == patern_search_type.ToUpper())].IDENTITY_PASSWORD) ? tmp_pool_identity_password : poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == patern_search_type.ToUpper())].IDENTITY_PASSWORD;
                        tmp_pool_identity_virtual_memory = string.IsNullOrEmpty(poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == patern_search_type.ToUpper())].MAX_VIR_MEM) ? tmp_pool_identity_virtual_memory : poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == patern_search_type.ToUpper())].MAX_VIR_MEM;
                        tmp_pool_identity_idle_timeout = string.IsNullOrEmpty(poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == patern_search_type.ToUpper())].IDLE_TIME_OUT) ? tmp_pool_identity_idle_timeout : poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == patern_search_type.ToUpper())].IDLE_TIME_OUT;
                        tmp_pool_identity_time_reg = string.IsNullOrEmpty(poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == patern_search_type.ToUpper())].REG_TIME_INTVERVAL) ? tmp_pool_identity_time_reg : poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == patern_search_type.ToUpper())].REG_TIME_INTVERVAL;
                    }
                    else if (specialPerm.ToUpper() == "FRAMEWORK")
                    {
                        // Same cascade as the READWRITE branch but with FRAMEWORK keys first. For
                        // product "P1" and id_app "12" the order is FRAMEWORK_P1_12, FRAMEWORK_P1,
                        // FRAMEWORK, then the three DEFAULT keys.
                        if (poolDefinitionConfigList.Exists(x => x.TYPE.ToUpper() == ("FRAMEWORK_" + product + "_" + id_app).ToUpper()))
                        {
                            patern_search_type = "FRAMEWORK_" + product + "_" + id_app;
                        }
                        else if (poolDefinitionConfigList.Exists(x => x.TYPE.ToUpper() == ("FRAMEWORK_" + product).ToUpper()))
                        {
                            patern_search_type = "FRAMEWORK_" + product;
                        }
                        else if (poolDefinitionConfigList.Exists(x => x.TYPE.ToUpper() == ("FRAMEWORK").ToUpper()))
                        {
                            patern_search_type = "FRAMEWORK";
                        }
                        else if (poolDefinitionConfigList.Exists(x => x.TYPE.ToUpper() == ("DEFAULT_" + product + "_" + id_app).ToUpper()))
                        {
                            patern_search_type = "DEFAULT_" + product + "_" + id_app;
                        }
                        else if (poolDefinitionConfigList.Exists(x => x.TYPE.ToUpper() == ("DEFAULT_" + product).ToUpper()))
                        {
                            patern_search_type = "DEFAULT_" + product;
                        }
                        else if (poolDefinitionConfigList.Exists(x => x.TYPE.ToUpper() == ("DEFAULT").ToUpper()))
                        {
                            patern_search_type = "DEFAULT";
                        }

                        // Same per-field override as in the READWRITE branch, applied to the
                        // FRAMEWORK or DEFAULT entry chosen above.
                        tmp_pool_architecture = string.IsNullOrEmpty(poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == patern_search_type.ToUpper())].ARCHITECTURE) ? tmp_pool_architecture : poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == patern_search_type.ToUpper())].ARCHITECTURE;
                        tmp_pool_managed_runtime_version = string.IsNullOrEmpty(poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == patern_search_type.ToUpper())].FRAMEWORK) ? tmp_pool_managed_runtime_version : poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == patern_search_type.ToUpper())].FRAMEWORK;
                        tmp_pool_managed_pipeline_mode = string.IsNullOrEmpty(poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == patern_search_type.ToUpper())].PIPELINE) ? tmp_pool_managed_pipeline_mode : poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == patern_search_type.ToUpper())].PIPELINE;
                        tmp_pool_identity_type = string.IsNullOrEmpty(poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == patern_search_type.ToUpper())].IDENTITY_TYPE) ? tmp_pool_identity_type : poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == patern_search_type.ToUpper())].IDENTITY_TYPE;
                        tmp_pool_identity_domain_user = string.IsNullOrEmpty(poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == patern_search_type.ToUpper())].IDENTITY_DOMAIN_USER) ? tmp_pool_identity_domain_user : poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == patern_search_type.ToUpper())].IDENTITY_DOMAIN_USER;
                        tmp_pool_identity_password = string.IsNullOrEmpty(poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == patern_search_type.ToUpper())].IDENTITY_PASSWORD) ? tmp_pool_identity_password : poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == patern_search_type.ToUpper())].IDENTITY_PASSWORD;
                        tmp_pool_identity_virtual_memory = string.IsNullOrEmpty(poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == patern_search_type.ToUpper())].MAX_VIR_MEM) ? tmp_pool_identity_virtual_memory : poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == patern_search_type.ToUpper())].MAX_VIR_MEM;
                        tmp_pool_identity_idle_timeout = string.IsNullOrEmpty(poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == patern_search_type.ToUpper())].IDLE_TIME_OUT) ? tmp_pool_identity_idle_timeout : poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == patern_search_type.ToUpper())].IDLE_TIME_OUT;
                        tmp_pool_identity_time_reg = string.IsNullOrEmpty(poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == patern_search_type.ToUpper())].REG_TIME_INTVERVAL) ? tmp_pool_identity_time_reg : poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == patern_search_type.ToUpper())].REG_TIME_INTVERVAL;
                    }
                    else // SI NO ES READWRITE NI FRAMEWORK , EL VALOR QUE COGE POR DEFECTO SON LOS VALORES DEL INICIALIZADOR SI NO HAY NINGUNO EN EL CONFIG GENERAL
                    {
                        // Any other specialPerm, including the empty default, searches only the
                        // DEFAULT keys. With empty product and id_app the first two candidates
                        // become DEFAULT__ and DEFAULT_, which match only entries whose TYPE is
                        // spelled exactly that way.
                        if (poolDefinitionConfigList.Exists(x => x.TYPE.ToUpper() == ("DEFAULT_" + product + "_" + id_app).ToUpper()))
                        {
                            patern_search_type = "DEFAULT_" + product + "_" + id_app;
                        }
                        else if (poolDefinitionConfigList.Exists(x => x.TYPE.ToUpper() == ("DEFAULT_" + product).ToUpper()))
                        {
                            patern_search_type = "DEFAULT_" + product;
                        }
                        else if (poolDefinitionConfigList.Exists(x => x.TYPE.ToUpper() == ("DEFAULT").ToUpper()))
                        {
                            patern_search_type = "DEFAULT";
                        }

                        // Per-field override from the chosen DEFAULT entry, as in the branches
                        // above.
                        tmp_pool_architecture = string.IsNullOrEmpty(poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == patern_search_type.ToUpper())].ARCHITECTURE) ? tmp_pool_architecture : poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == patern_search_type.ToUpper())].ARCHITECTURE;
                        tmp_pool_managed_runtime_version = string.IsNullOrEmpty(poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == patern_search_type.ToUpper())].FRAMEWORK) ? tmp_pool_managed_runtime_version : poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == patern_search_type.ToUpper())].FRAMEWORK;
                        tmp_pool_managed_pipeline_mode = string.IsNullOrEmpty(poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == patern_search_type.ToUpper())].PIPELINE) ? tmp_pool_managed_pipeline_mode : poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == patern_search_type.ToUpper())].PIPELINE;
                        tmp_pool_identity_type = string.IsNullOrEmpty(poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == patern_search_type.ToUpper())].IDENTITY_TYPE) ? tmp_pool_identity_type : poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == patern_search_type.ToUpper())].IDENTITY_TYPE;
                        tmp_pool_identity_domain_user = string.IsNullOrEmpty(poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == patern_search_type.ToUpper())].IDENTITY_DOMAIN_USER) ? tmp_pool_identity_domain_user : poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == patern_search_type.ToUpper())].IDENTITY_DOMAIN_USER;
                        tmp_pool_identity_password = string.IsNullOrEmpty(poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == patern_search_type.ToUpper())].IDENTITY_PASSWORD) ? tmp_pool_identity_password : poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == patern_search_type.ToUpper())].IDENTITY_PASSWORD;
                        tmp_pool_identity_virtual_memory = string.IsNullOrEmpty(poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == patern_search_type.ToUpper())].MAX_VIR_MEM) ? tmp_pool_identity_virtual_memory : poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == patern_search_type.ToUpper())].MAX_VIR_MEM;
                        tmp_pool_identity_idle_timeout = string.IsNullOrEmpty(poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == patern_search_type.ToUpper())].IDLE_TIME_OUT) ? tmp_pool_identity_idle_timeout : poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == patern_search_type.ToUpper())].IDLE_TIME_OUT;
                        tmp_pool_identity_time_reg = string.IsNullOrEmpty(poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == patern_search_type.ToUpper())].REG_TIME_INTVERVAL) ? tmp_pool_identity_time_reg : poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == patern_search_type.ToUpper())].REG_TIME_INTVERVAL;
                    }
                }
                catch (Exception) { }

                // ServerManager works on the local IIS configuration; the changes below live only
                // in this object until CommitChanges runs.
                using (ServerManager serverManager = new ServerManager())
                {

                    #region IIS 7
                    // If pool_name names no existing pool, this lookup or the first property write
                    // below fails, and the outer catch returns false before anything is committed.
                    ApplicationPool pool = serverManager.ApplicationPools[pool_name];

                    // Architecture is matched ignoring case but is not trimmed. Only X86 turns on
                    // 32-bit mode; X64, " x86" with a leading space and any other text all run the
                    // pool as 64-bit.
                    if (tmp_pool_architecture.ToUpper() == "X86")
                    {
                        pool.Enable32BitAppOnWin64 = true;
                    }
                    else if (tmp_pool_architecture.ToUpper() == "X64")
                    {
                        pool.Enable32BitAppOnWin64 = false;
                    }
                    else
                    {
                        pool.Enable32BitAppOnWin64 = false;
                    }

                    // The runtime value is trimmed and compared case-insensitively, then written
                    // back as IIS stores it, empty for No Managed Code. Unrecognised text falls
                    // back to v4.0.
                    if (tmp_pool_managed_runtime_version.ToUpper().Trim() == "v4.0".ToUpper())
                    {
                        pool.ManagedRuntimeVersion = "v4.0";
                    }
                    else if (tmp_pool_managed_runtime_version.ToUpper().Trim() == "v2.0".ToUpper())
                    {
                        pool.ManagedRuntimeVersion = "v2.0";
                    }
                    else if (tmp_pool_managed_runtime_version.ToUpper().Trim() == "No Managed Code".ToUpper())
                    {
                        pool.ManagedRuntimeVersion = "";
                    }
                    else
                    {
                        pool.ManagedRuntimeVersion = "v4.0";
                    }

                    // Pipeline text is matched ignoring case; anything other than CLASSIC,
                    // misspellings included, yields Integrated.
                    if (tmp_pool_managed_pipeline_mode.ToUpper() == "INTEGRATED")
                    {
                        pool.ManagedPipelineMode = Microsoft.Web.Administration.ManagedPipelineMode.Integrated;
                    }
                    else if (tmp_pool_managed_pipeline_mode.ToUpper() == "CLASSIC")
                    {
                        pool.ManagedPipelineMode = Microsoft.Web.Administration.ManagedPipelineMode.Classic;
                    }
                    else
                    {
                        pool.ManagedPipelineMode = Microsoft.Web.Administration.ManagedPipelineMode.Integrated;
                    }

                    // Identity text is matched ignoring case, and unknown values fall back to
                    // ApplicationPoolIdentity in the last branch.
                    if (tmp_pool_identity_type.ToUpper() == "SPECIFICUSER")
                    {
                        pool.ProcessModel.IdentityType = ProcessModelIdentityType.SpecificUser;
                        // UserName and Password are written only for SpecificUser, and they are
                        // empty strings when the profile gave none. The other identity types leave
                        // whatever credentials the pool already stored untouched.
                        pool.ProcessModel.UserName = tmp_pool_identity_domain_user;
                        pool.ProcessModel.Password = tmp_pool_identity_password;
                    }
                    else if (tmp_pool_identity_type.ToUpper() == "APPLICATIONPOOLIDENTITY")
                    {
                        pool.ProcessModel.IdentityType = ProcessModelIdentityType.ApplicationPoolIdentity;
                    }
                    else if (tmp_pool_identity_type.ToUpper() == "LOCALSERVICE")
                    {
                        pool.ProcessModel.IdentityType = ProcessModelIdentityType.LocalService;
                    }
                    else if (tmp_pool_identity_type.ToUpper() == "LOCALSYSTEM")
                    {
                        pool.ProcessModel.IdentityType = ProcessModelIdentityType.LocalSystem;
                    }
                    else if (tmp_pool_identity_type.ToUpper() == "NETWORKSERVICE")
                    {
                        pool.ProcessModel.IdentityType = ProcessModelIdentityType.NetworkService;
                    }
                    else
                    {
                        pool.ProcessModel.IdentityType = ProcessModelIdentityType.ApplicationPoolIdentity;
                    }

                    //MAX. VIRTUAL MEMORY USED
                    try
                    {
                        // A value that is not a whole number within Int64 range makes
                        // Convert.ToInt64 throw. The catch then logs a warning, the pool keeps its
                        // previous memory limit, and the remaining settings still apply.
                        if (!string.IsNullOrEmpty(tmp_pool_identity_virtual_memory))
                        {
                            pool.Recycling.PeriodicRestart.Memory = Convert.ToInt64(tmp_pool_identity_virtual_memory);
                        }
                    }
                    catch (Exception ex2) 
                    {
                        // Each warning carries a fixed tag plus the line number from a StackFrame
                        // built here; that number is 0 when no debug symbols are available.
                        LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.CreateNewPool.002 (Line:" + new StackFrame(0, true).GetFileLineNumber() + ") - " + ex2.Message, EventLogEntryType.Warning, "ERR");
                    }

                    //IDLE TIMEOUT
                    try
                    {
                        if (!string.IsNullOrEmpty(tmp_pool_identity_idle_timeout))
                        {
                            // The number is read as minutes: "20" gives new TimeSpan(0, 0, 20, 0,
                            // 0), which is twenty minutes. "0" is special-cased to TimeSpan.Zero,
                            // and "00" reaches the same value through the general branch.
                            if (tmp_pool_identity_idle_timeout == "0")
                            {
                                pool.ProcessModel.IdleTimeout = TimeSpan.Zero;
                            }
                            else
                            {
                                pool.ProcessModel.IdleTimeout = new TimeSpan(0, 0, Convert.ToInt32(tmp_pool_identity_idle_timeout), 0, 0);
                            }
                        }

                    }
                     catch (Exception ex2)
                    {
                        // Same warning format as the memory setting, with its own numbered tag, so
                        // one bad value does not stop the recycle time or the commit.
                        LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.CreateNewPool.003 (Line:" + new StackFrame(0, true).GetFileLineNumber() + ") - " + ex2.Message, EventLogEntryType.Warning, "ERR");
                    }
                    //REG. TIME INTERVAL
                    try
                    {

                        if (!string.IsNullOrEmpty(tmp_pool_identity_time_reg))
                        {
                            // Also minutes: "1740" becomes 1740 minutes, that is 29 hours between
                            // scheduled recycles. Convert.ToInt32 rejects text with decimals or
                            // beyond Int32 range, and that failure lands in the catch below.
                            if (tmp_pool_identity_time_reg == "0")
                            {
                                pool.Recycling.PeriodicRestart.Time = TimeSpan.Zero;
                            }
                            else
                            {
                                pool.Recycling.PeriodicRestart.Time = new TimeSpan(0, 0, Convert.ToInt32(tmp_pool_identity_time_reg), 0, 0);
                            }
                        }
                    }
                     catch (Exception ex2)
                    {
                        LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.CreateNewPool.004 (Line:" + new StackFrame(0, true).GetFileLineNumber() + ") - " + ex2.Message, EventLogEntryType.Warning, "ERR");
                    }

                    // Writes every change made through this manager at once; if it throws, the
                    // outer catch logs it and returns false.
                    serverManager.CommitChanges();

                    serverManager.Dispose();
                    GC.Collect();
                    #endregion 



                }


                // Reached after a successful commit even when the memory, idle timeout or recycle
                // time step only logged a warning, so true does not prove every setting was
                // applied.
                return true;
            }
            catch (Exception ex)
            {
                // The logged message carries the exception text and the line number from
                // StackFrame; the caller only receives the false below.
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.ChangePool.001 (Line:" + new System.Diagnostics.StackFrame(0, true).GetFileLineNumber() + ") - " + ex.Message, EventLogEntryType.Warning, "ERR");
                return false;
            }


        }

    }


}
