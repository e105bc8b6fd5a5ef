/*
 * Reads the pool definition setting as JSON text, parses it and builds a new list of pool settings
 * with one entry per element, stored in the form's poolDefinitionConfigList field. Flat fields and
 * the nested identity fields are copied from each element. Any failure outside the per-field
 * handlers, including a parse error, is written to the event log as a warning instead of being
 * thrown.
 */
namespace SyraZo.Tools.ConfigDeployIIS
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Resources;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;

    public partial class Form_Install_IIS_V3 : Form
    {
         private void LoadPoolDefinition()
        {
            try
            {
                string json = this.GetConfigValue("POOL_DEFINITION");
                dynamic config = Newtonsoft.Json.JsonConvert.DeserializeObject(json);
                // If reading or parsing throws, control jumps past this line and the earlier list
                // stays in place. A failure inside the loop leaves only the pools added so far.
                this.poolDefinitionConfigList = new List<PoolDefinitionConfig>();
                // Each element of the parsed value becomes one pool entry. An element whose fields
                // all fail is still added, with every field empty.
                foreach (dynamic eval in config)
                {
                    PoolDefinitionConfig olist = new PoolDefinitionConfig();
                    // Each field has its own try/catch. A field that is missing or cannot be read or
                    // converted becomes an empty string, and the other fields of the same pool are still
                    // loaded.
                    try
                    {
                        // A key that is absent from the element reads as null through the dynamic
                        // object, and the null-coalescing operator turns it into an empty string.
                        olist.TYPE = eval.TYPE ?? "";
                    }
                    catch
                    {
                        olist.TYPE = "";
                    }
                    try
                    {
                        olist.MAX_VIR_MEM = eval.MAX_VIR_MEM ?? "";
                    }
                    catch
                    {
                        olist.MAX_VIR_MEM = "";
                    }
                    try
                    {
                        olist.IDLE_TIME_OUT = eval.IDLE_TIME_OUT ?? "";
                    }
                    catch
                    {
                        olist.IDLE_TIME_OUT = "";
                    }
                    try
                    {
                        olist.REG_TIME_INTVERVAL = eval.REG_TIME_INTVERVAL ?? "";
                    }
                    catch
                    {
                        olist.REG_TIME_INTVERVAL = "";
                    }
                    try
                    {
                        olist.FRAMEWORK = eval.FRAMEWORK ?? "";
                    }
                    catch
                    {
                        olist.FRAMEWORK = "";
                    }
                    try
                    {
                        olist.ARCHITECTURE = eval.ARCHITECTURE ?? "";
                    }
                    catch
                    {
                        olist.ARCHITECTURE = "";
                    }
                    try
                    {
                        olist.PIPELINE = eval.PIPELINE ?? "";
                    }
                    catch
                    {
                        olist.PIPELINE = "";
                    }
                    try
                    {
                        // The identity values have no null-coalescing fallback. A missing IDENTITY
                        // object makes the member access on null throw, so the catch stores an
                        // empty string. A missing key inside IDENTITY is stored as null.
                        olist.IDENTITY_TYPE = eval.IDENTITY.TYPE;
                    }
                    catch
                    {
                        olist.IDENTITY_TYPE = "";
                    }
                    try
                    {
                        olist.IDENTITY_DOMAIN_USER = eval.IDENTITY.DOMAIN_USER;
                    }
                    catch
                    {
                        olist.IDENTITY_DOMAIN_USER = "";
                    }
                    try
                    {
                        olist.IDENTITY_PASSWORD = eval.IDENTITY.PASSWORD;
                    }
                    catch
                    {
                        olist.IDENTITY_PASSWORD = "";
                    }
                    this.poolDefinitionConfigList.Add(olist);
                }
            }
            catch (Exception ex)
            {
                // The line number comes from debugging symbols and is 0 when none are available.
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.OracleCompiler.LoadPoolDefinition.001 (Line:" + new StackFrame(0, true).GetFileLineNumber() + ") - " + ex.Message, EventLogEntryType.Warning, "ERR");
            }
        }
    }
}
