/*
 * Creates a named IIS application pool through Microsoft.Web.Administration and takes its settings
 * from the pool definitions held in poolDefinitionConfigList. A lookup key is built from the
 * special-permission mode, the product and the application id. The most specific definition found
 * supplies architecture, runtime, pipeline, identity, memory and timeout values, and hard-coded
 * defaults cover any field it leaves empty. Those values are mapped onto the new pool, with
 * unknown strings falling back to 64-bit, v4.0, Integrated and ApplicationPoolIdentity, and then
 * written in a single CommitChanges call. Lookup failures are swallowed, bad numeric settings are
 * logged and skipped, and any other failure is logged and returned as false.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.Net.Sockets;
using Infragistics.Win;
using Infragistics.Win.UltraWinDataSource;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.Misc;
using System.Runtime.InteropServices;
using Microsoft.VisualBasic;
using Ionic.Zip;
using Microsoft.Web.Administration;
namespace SyraZo.Tools.ConfigDeployIIS
{
    public partial class Form_Install_IIS_V3 : System.Windows.Forms.Form
    {
        #region @Create
        /// <summary>
        /// Returns true once the pool has been committed and false if creating or committing it
        /// threw. The lookup of definitions can never make the call fail. The pool is always added
        /// under pool_name, and product and id_app only shape the lookup keys. With their empty
        /// defaults a key such as "DEFAULT__" is built, which matches only a definition named
        /// exactly that way.
        /// </summary>
        private bool CreateNewPool(string pool_name, string architecture, string pool_framework, string pool_type, string pool_identity,
                                string pool_user, string pool_password, string id_app="", string product="", string specialPerm="")
        {


            // Everything from opening the ServerManager to the commit sits in this try, so an
            // exception here, including one from Add or CommitChanges, is logged with code 001 and
            // becomes a false result.
            try
            {
                // ServerManager changes are held in memory until CommitChanges below, so an
                // exception before that point leaves the IIS configuration unchanged.
                using (Microsoft.Web.Administration.ServerManager iispoolsvmgr = new Microsoft.Web.Administration.ServerManager())
                {
                    // Fallback values, used when no definition matches or the chosen definition
                    // leaves a field empty: 64-bit, CLR v4.0, Integrated pipeline and the built-in
                    // pool identity.
                    string pool_bit = "X64";
                    string pool_runtime = "v4.0";
                    string pool_mode = "INTEGRATED";
                    string pool_pipe = "INTEGRATED";
                    string pool_ident = "APPLICATIONPOOLIDENTITY";
                    // Credentials stay empty unless the chosen definition supplies them, and they
                    // are applied only when the identity resolves to SPECIFICUSER.
                    string pool_indent_username = "";
                    string pool_indent_password = "";
                    // The value is passed unchanged to PeriodicRestart.Memory, which IIS
                    // reads in kilobytes.
                    string max_virtual_mem = "1024000000";
                    // Idle timeout and recycling interval are minute counts kept as text; the
                    // exact string "0" is turned into TimeSpan.Zero further down.
                    string idle_time = "0";
                    string reg_interval = "0";

                    // Any exception in the lookup is swallowed by the empty catch below, for
                    // example a null specialPerm or a missing entry. Settings assigned before the
                    // failure keep their new value and the rest keep the defaults above.
                    try
                    {
                        // Starting point for the key; it stays "DEFAULT" when none of the
                        // candidate keys below exists in the list.
                        string pattern_search_type = "DEFAULT";
                        // Only READWRITE and FRAMEWORK, in any case, get their own key family. Any
                        // other value, including the empty default, takes the DEFAULT-only chain
                        // in the final else.
                        if (specialPerm.ToUpper() == "READWRITE")
                        {
                            // Keys are tried from most to least specific and the first one that
                            // exists wins; matching ignores case because both sides are
                            // upper-cased. Example: specialPerm "readwrite", product "P1", id_app
                            // "7" with only "DEFAULT_P1" in the list skips READWRITE_P1_7,
                            // READWRITE_P1, READWRITE and DEFAULT_P1_7, then settles on
                            // DEFAULT_P1.
                            if (poolDefinitionConfigList.Exists(x => x.TYPE.ToUpper() == ("READWRITE_" + product + "_" + id_app).ToUpper()))
                            {
                                // The stored key keeps the caller's casing, for example
                                // READWRITE_P1_7; later lookups upper-case it again, so casing
                                // never affects which entry is read.
                                pattern_search_type = "READWRITE_" + product + "_" + id_app;
                            }
                            else if (poolDefinitionConfigList.Exists(x => x.TYPE.ToUpper() == ("READWRITE_" + product).ToUpper()))
                            {
                                pattern_search_type = "READWRITE_" + product;
                            }
                            else if (poolDefinitionConfigList.Exists(x => x.TYPE.ToUpper() == ("READWRITE").ToUpper()))
                            {
                                // A generic READWRITE entry is preferred over any product-specific
                                // DEFAULT entry.
                                pattern_search_type = "READWRITE";
                            }
                            else if (poolDefinitionConfigList.Exists(x => x.TYPE.ToUpper() == ("DEFAULT_" + product + "_" + id_app).ToUpper()))
                            {
                                // From here the chain falls back to the same DEFAULT keys that are
                                // used when no special permission is given.
                                pattern_search_type = "DEFAULT_" + product + "_" + id_app;
                            }
                            else if (poolDefinitionConfigList.Exists(x => x.TYPE.ToUpper() == ("DEFAULT_" + product).ToUpper()))
                            {
                                pattern_search_type = "DEFAULT_" + product;
                            }
                            else if (poolDefinitionConfigList.Exists(x => x.TYPE.ToUpper() == ("DEFAULT").ToUpper()))
                            {
                                pattern_search_type = "DEFAULT";
                            }

                            // Each setting re-runs FindIndex for the chosen key and keeps the
                            // current default when the field is null or empty. If no key matched
                            // and there is no DEFAULT entry either, FindIndex returns -1 and the
                            // indexer throws ArgumentOutOfRangeException here. Every setting then
                            // keeps its default.
                            pool_bit = string.IsNullOrEmpty(poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == (pattern_search_type).ToUpper())].ARCHITECTURE) ?
                                            (pool_bit) : (poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == (pattern_search_type).ToUpper())].ARCHITECTURE);

                            // FRAMEWORK holds the runtime text that is later matched against v4.0,
                            // v2.0 and No Managed Code.
                            pool_runtime = string.IsNullOrEmpty(poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == (pattern_search_type).ToUpper())].FRAMEWORK) ?
                                            (pool_runtime) : (poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == (pattern_search_type).ToUpper())].FRAMEWORK);

                            pool_mode = string.IsNullOrEmpty(poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == (pattern_search_type).ToUpper())].TYPE) ?
                                           (pool_mode) : (poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == (pattern_search_type).ToUpper())].TYPE);

                            pool_pipe = string.IsNullOrEmpty(poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == (pattern_search_type).ToUpper())].PIPELINE) ?
                                            (pool_pipe) : (poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == (pattern_search_type).ToUpper())].PIPELINE);

                            // IDENTITY_TYPE text is later matched against the five IIS identity
                            // names; unrecognised text ends up as ApplicationPoolIdentity.
                            pool_ident = string.IsNullOrEmpty(poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == (pattern_search_type).ToUpper())].IDENTITY_TYPE) ?
                                            (pool_ident) : (poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == (pattern_search_type).ToUpper())].IDENTITY_TYPE);

                            // Username and password are copied as stored. An identity other than
                            // SPECIFICUSER ignores them when the pool is configured.
                            pool_indent_username = string.IsNullOrEmpty(poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == (pattern_search_type).ToUpper())].IDENTITY_DOMAIN_USER) ?
                                                    (pool_indent_username) : (poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == (pattern_search_type).ToUpper())].IDENTITY_DOMAIN_USER);

                            pool_indent_password = string.IsNullOrEmpty(poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == (pattern_search_type).ToUpper())].IDENTITY_PASSWORD) ?
                                                    (pool_indent_password) : (poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == (pattern_search_type).ToUpper())].IDENTITY_PASSWORD);

                            // A definition's MAX_VIR_MEM replaces the default string without any
                            // check. It is parsed only when applied to the pool, where a bad value
                            // is logged instead of failing the call.
                            max_virtual_mem = string.IsNullOrEmpty(poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == (pattern_search_type).ToUpper())].MAX_VIR_MEM) ?
                                              (max_virtual_mem) : (poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == (pattern_search_type).ToUpper())].MAX_VIR_MEM);

                            // IDLE_TIME_OUT and REG_TIME_INTVERVAL are likewise copied as text and
                            // read as minutes later on.
                            idle_time = string.IsNullOrEmpty(poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == (pattern_search_type).ToUpper())].IDLE_TIME_OUT) ?
                                            (idle_time) : (poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == (pattern_search_type).ToUpper())].IDLE_TIME_OUT);

                            reg_interval = string.IsNullOrEmpty(poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == (pattern_search_type).ToUpper())].REG_TIME_INTVERVAL) ?
                                            (reg_interval) : (poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == (pattern_search_type).ToUpper())].REG_TIME_INTVERVAL);


                        }
                        else if (specialPerm.ToUpper() == "FRAMEWORK")
                        {
                            // Same precedence as the READWRITE chain, with FRAMEWORK keys in place
                            // of READWRITE keys: FRAMEWORK_product_id, FRAMEWORK_product,
                            // FRAMEWORK, then the three DEFAULT keys.
                            if (poolDefinitionConfigList.Exists(x => x.TYPE.ToUpper() == ("FRAMEWORK_" + product + "_" + id_app).ToUpper()))
                            {
                                pattern_search_type = "FRAMEWORK_" + product + "_" + id_app;
                            }
                            else if (poolDefinitionConfigList.Exists(x => x.TYPE.ToUpper() == ("FRAMEWORK_" + product).ToUpper()))
                            {
                                pattern_search_type = "FRAMEWORK_" + product;
                            }
                            else if (poolDefinitionConfigList.Exists(x => x.TYPE.ToUpper() == ("FRAMEWORK").ToUpper()))
                            {
                                pattern_search_type = "FRAMEWORK";
                            }
                            else if (poolDefinitionConfigList.Exists(x => x.TYPE.ToUpper() == ("DEFAULT_" + product + "_" + id_app).ToUpper()))
                            {
                                pattern_search_type = "DEFAULT_" + product + "_" + id_app;
                            }
                            else if (poolDefinitionConfigList.Exists(x => x.TYPE.ToUpper() == ("DEFAULT_" + product).ToUpper()))
                            {
                                pattern_search_type = "DEFAULT_" + product;
                            }
                            else if (poolDefinitionConfigList.Exists(x => x.TYPE.ToUpper() == ("DEFAULT").ToUpper()))
                            {
                                pattern_search_type = "DEFAULT";
                            }

                            // Field copy identical to the READWRITE branch, reading from whichever
                            // FRAMEWORK or DEFAULT entry was chosen.
                            pool_bit = string.IsNullOrEmpty(poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == (pattern_search_type).ToUpper())].ARCHITECTURE) ?
                                            (pool_bit) : (poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == (pattern_search_type).ToUpper())].ARCHITECTURE);

                            pool_runtime = string.IsNullOrEmpty(poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == (pattern_search_type).ToUpper())].FRAMEWORK) ?
                                            (pool_runtime) : (poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == (pattern_search_type).ToUpper())].FRAMEWORK);

                            pool_mode = string.IsNullOrEmpty(poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == (pattern_search_type).ToUpper())].TYPE) ?
                                           (pool_mode) : (poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == (pattern_search_type).ToUpper())].TYPE);

                            pool_pipe = string.IsNullOrEmpty(poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == (pattern_search_type).ToUpper())].PIPELINE) ?
                                            (pool_pipe) : (poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == (pattern_search_type).ToUpper())].PIPELINE);

                            pool_ident = string.IsNullOrEmpty(poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == (pattern_search_type).ToUpper())].IDENTITY_TYPE) ?
                                            (pool_ident) : (poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == (pattern_search_type).ToUpper())].IDENTITY_TYPE);

                            pool_indent_username = string.IsNullOrEmpty(poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == (pattern_search_type).ToUpper())].IDENTITY_DOMAIN_USER) ?
                                                    (pool_indent_username) : (poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == (pattern_search_type).ToUpper())].IDENTITY_DOMAIN_USER);

                            pool_indent_password = string.IsNullOrEmpty(poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == (pattern_search_type).ToUpper())].IDENTITY_PASSWORD) ?
                                                    (pool_indent_password) : (poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == (pattern_search_type).ToUpper())].IDENTITY_PASSWORD);

                            max_virtual_mem = string.IsNullOrEmpty(poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == (pattern_search_type).ToUpper())].MAX_VIR_MEM) ?
                                              (max_virtual_mem) : (poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == (pattern_search_type).ToUpper())].MAX_VIR_MEM);

                            idle_time = string.IsNullOrEmpty(poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == (pattern_search_type).ToUpper())].IDLE_TIME_OUT) ?
                                            (idle_time) : (poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == (pattern_search_type).ToUpper())].IDLE_TIME_OUT);

                            reg_interval = string.IsNullOrEmpty(poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == (pattern_search_type).ToUpper())].REG_TIME_INTVERVAL) ?
                                            (reg_interval) : (poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == (pattern_search_type).ToUpper())].REG_TIME_INTVERVAL);
                        }
                        else
                        {
                            // Without a recognised special permission only the DEFAULT family is
                            // searched, from DEFAULT_product_id down to DEFAULT.
                            if (poolDefinitionConfigList.Exists(x => x.TYPE.ToUpper() == ("DEFAULT_" + product + "_" + id_app).ToUpper()))
                            {
                                pattern_search_type = "DEFAULT_" + product + "_" + id_app;
                            }
                            else if (poolDefinitionConfigList.Exists(x => x.TYPE.ToUpper() == ("DEFAULT_" + product).ToUpper()))
                            {
                                pattern_search_type = "DEFAULT_" + product;
                            }
                            else if (poolDefinitionConfigList.Exists(x => x.TYPE.ToUpper() == ("DEFAULT").ToUpper()))
                            {
                                pattern_search_type = "DEFAULT";
                            }

                            // Field copy as in the branches above. With no matching key and no
                            // DEFAULT entry, the -1 index throws and all defaults remain.
                            pool_bit = string.IsNullOrEmpty(poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == (pattern_search_type).ToUpper())].ARCHITECTURE) ?
                                            (pool_bit) : (poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == (pattern_search_type).ToUpper())].ARCHITECTURE);

                            pool_runtime = string.IsNullOrEmpty(poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == (pattern_search_type).ToUpper())].FRAMEWORK) ?
                                            (pool_runtime) : (poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == (pattern_search_type).ToUpper())].FRAMEWORK);

                            pool_mode = string.IsNullOrEmpty(poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == (pattern_search_type).ToUpper())].TYPE) ?
                                           (pool_mode) : (poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == (pattern_search_type).ToUpper())].TYPE);

                            pool_pipe = string.IsNullOrEmpty(poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == (pattern_search_type).ToUpper())].PIPELINE) ?
                                            (pool_pipe) : (poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == (pattern_search_type).ToUpper())].PIPELINE);

                            pool_ident = string.IsNullOrEmpty(poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == (pattern_search_type).ToUpper())].IDENTITY_TYPE) ?
                                            (pool_ident) : (poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == (pattern_search_type).ToUpper())].IDENTITY_TYPE);

                            pool_indent_username = string.IsNullOrEmpty(poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == (pattern_search_type).ToUpper())].IDENTITY_DOMAIN_USER) ?
                                                    (pool_indent_username) : (poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == (pattern_search_type).ToUpper())].IDENTITY_DOMAIN_USER);

                            pool_indent_password = string.IsNullOrEmpty(poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == (pattern_search_type).ToUpper())].IDENTITY_PASSWORD) ?
                                                    (pool_indent_password) : (poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == (pattern_search_type).ToUpper())].IDENTITY_PASSWORD);

                            max_virtual_mem = string.IsNullOrEmpty(poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == (pattern_search_type).ToUpper())].MAX_VIR_MEM) ?
                                              (max_virtual_mem) : (poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == (pattern_search_type).ToUpper())].MAX_VIR_MEM);

                            idle_time = string.IsNullOrEmpty(poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == (pattern_search_type).ToUpper())].IDLE_TIME_OUT) ?
                                            (idle_time) : (poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == (pattern_search_type).ToUpper())].IDLE_TIME_OUT);

                            reg_interval = string.IsNullOrEmpty(poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == (pattern_search_type).ToUpper())].REG_TIME_INTVERVAL) ?
                                            (reg_interval) : (poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == (pattern_search_type).ToUpper())].REG_TIME_INTVERVAL);

                        }


                    }
                    catch (Exception) { }


                    // The pool is created under pool_name as given; the settings below only change
                    // the in-memory object until CommitChanges.
                    ApplicationPool iispool = iispoolsvmgr.ApplicationPools.Add(pool_name);
                    // Matching ignores case but not surrounding spaces, so " x86" counts as
                    // unknown. X86 turns on 32-bit worker processes, while X64 or any other value
                    // leaves them 64-bit.
                    if (pool_bit.ToUpper() == "X86")
                    {
                        // Setting this to true makes the pool's worker process run as 32-bit on a
                        // 64-bit server.
                        iispool.Enable32BitAppOnWin64 = true;
                    }
                    else if (pool_bit.ToUpper() == "X64")
                    {
                        iispool.Enable32BitAppOnWin64 = false;
                    }
                    else
                    {
                        iispool.Enable32BitAppOnWin64 = false;
                    }
                    // The value is trimmed and compared case-insensitively; No Managed Code is
                    // stored as IIS stores it, empty. Unrecognised runtimes fall back to "v4.0"
                    // rather than being written through.
                    if (pool_runtime.ToUpper().Trim() == "v4.0".ToUpper())
                    {
                        iispool.ManagedRuntimeVersion = "v4.0";
                    }
                    else if (pool_runtime.ToUpper().Trim() == "v2.0".ToUpper())
                    {
                        iispool.ManagedRuntimeVersion = "v2.0";
                    }
                    else if (pool_runtime.ToUpper().Trim() == "No Managed Code".ToUpper())
                    {
                        iispool.ManagedRuntimeVersion = "";
                    }
                    else
                    {
                        iispool.ManagedRuntimeVersion = "v4.0";
                    }
                    // Only CLASSIC selects the classic pipeline. INTEGRATED, a variant with spaces
                    // or any other text gives Integrated.
                    if (pool_pipe.ToUpper() == "INTEGRATED")
                    {
                        iispool.ManagedPipelineMode = ManagedPipelineMode.Integrated;
                    }
                    else if (pool_pipe.ToUpper() == "CLASSIC")
                    {
                        iispool.ManagedPipelineMode = ManagedPipelineMode.Classic;
                    }
                    else
                    {
                        iispool.ManagedPipelineMode = ManagedPipelineMode.Integrated;
                    }
                    // Identity names are compared upper-cased but untrimmed; anything unrecognised
                    // falls back to ApplicationPoolIdentity in the final else.
                    if (pool_ident.ToUpper() == "SPECIFICUSER")
                    {
                        iispool.ProcessModel.IdentityType = ProcessModelIdentityType.SpecificUser;
                        // Credentials are set only for SPECIFICUSER. If the definition supplied
                        // none, empty strings are written.
                        iispool.ProcessModel.UserName = pool_indent_username;
                        iispool.ProcessModel.Password = pool_indent_password;
                    }
                    else if (pool_ident.ToUpper() == "APPLICATIONPOOLIDENTITY")
                    {
                        iispool.ProcessModel.IdentityType = ProcessModelIdentityType.ApplicationPoolIdentity;
                    }
                    else if (pool_ident.ToUpper() == "LOCALSERVICE")
                    {
                        iispool.ProcessModel.IdentityType = ProcessModelIdentityType.LocalService;
                    }
                    else if (pool_ident.ToUpper() == "LOCALSYSTEM")
                    {
                        iispool.ProcessModel.IdentityType = ProcessModelIdentityType.LocalSystem;
                    }
                    else if (pool_ident.ToUpper() == "NETWORKSERVICE")
                    {
                        iispool.ProcessModel.IdentityType = ProcessModelIdentityType.NetworkService;
                    }
                    else
                    {
                        iispool.ProcessModel.IdentityType = ProcessModelIdentityType.ApplicationPoolIdentity;
                    }
                    // Each of the three numeric settings has its own try, so one bad value is
                    // logged as a warning and skipped. The pool is still created and committed.
                    try
                    {
                        // An empty value leaves the new pool with IIS's default memory limit.
                        if (!String.IsNullOrEmpty(max_virtual_mem))
                        {
                            // Convert.ToInt64 throws FormatException for non-numeric text and
                            // OverflowException for values outside the Int64 range; either one
                            // lands in the catch below.
                            iispool.Recycling.PeriodicRestart.Memory = Convert.ToInt64(max_virtual_mem);
                        }
                    }
                    catch (Exception e2)
                    {
                        // Each warning carries its own code, 002 here, plus a line number from a
                        // StackFrame. That number reads 0 when no debug symbols are available.
                        LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.CreateNewPool.002 (Line:" + new StackFrame(0, true).GetFileLineNumber() + ") - " + e2.Message, EventLogEntryType.Warning, "ERR");
                    }
                    try
                    {
                        if (!String.IsNullOrEmpty(idle_time))
                        {
                            // "0" maps to TimeSpan.Zero, which IIS treats as no idle timeout.
                            // Other values count minutes, so "20" becomes TimeSpan(0,0,20,0,0),
                            // twenty minutes. Non-numeric text throws and is logged under code
                            // 003.
                            iispool.ProcessModel.IdleTimeout = (idle_time == "0") ? TimeSpan.Zero : new TimeSpan(0, 0, Convert.ToInt32(idle_time), 0, 0);
                        }
                    }
                    catch (Exception e2)
                    {
                        LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.CreateNewPool.003 (Line:" + new StackFrame(0, true).GetFileLineNumber() + ") - " + e2.Message, EventLogEntryType.Warning, "ERR");
                    }
                    try
                    {
                        if (!String.IsNullOrEmpty(reg_interval))
                        {
                            // Same conversion for the periodic recycle interval: "0" gives
                            // TimeSpan.Zero, meaning no time-based recycling, and "120" gives two
                            // hours. Failures are logged under code 004.
                            iispool.Recycling.PeriodicRestart.Time = (reg_interval == "0") ? TimeSpan.Zero : new TimeSpan(0, 0, Convert.ToInt32(reg_interval), 0, 0);
                        }
                    }
                    catch (Exception e2)
                    {
                        LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.CreateNewPool.004 (Line:" + new StackFrame(0, true).GetFileLineNumber() + ") - " + e2.Message, EventLogEntryType.Warning, "ERR");
                    }

                    // Writes the pool and all its settings to the IIS configuration in one step.
                    // An exception here reaches the outer catch and the method returns false.
                    iispoolsvmgr.CommitChanges();
                    iispoolsvmgr.Dispose();
                    GC.Collect();
                }

                // Reached only after CommitChanges succeeded; warnings logged by the inner catches
                // do not change this result.
                return true;
            }
            catch (Exception e0)
            {
                // Failures outside the inner catches are logged as warnings with code 001. The
                // exception is not rethrown, so callers learn of the failure only through the
                // false return value.
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.CreateNewPool.001 (Line:" + new StackFrame(0, true).GetFileLineNumber() + ") - " + e0.Message, EventLogEntryType.Warning, "ERR");
                return false;
            }
        }
        #endregion
    }
}
