/*
 * Resolves one IIS application pool setting for the installer form by finding the most specific
 * matching row in poolDefinitionConfigList and returning the requested column as a string. The
 * permission argument picks a search chain: READWRITE, FRAMEWORK or plain. Each chain tries
 * product plus app id, then product, then the bare keyword, and the first two chains then fall
 * back to the DEFAULT keys in the same order. Every value starts from a hard-coded default and is
 * replaced only when the chosen row holds a non-empty value. Lookup failures are swallowed, so
 * callers get defaults, and inTypeDef then selects which value is returned.
 */
using System;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Principal;
using System.Windows.Forms;
using InfragisticsWinTextControl = Infragistics.Win.Misc;
using Microsoft.Win32;
using System.Diagnostics;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Web.Services;
using Newtonsoft.Json;
using Ionic.Zip;
using Inf = Infragistics.Win;
using InfUP = Infragistics.Win.UltraWinTabControl;
using InfUG = Infragistics.Win.UltraWinGrid;
using InfUE = Infragistics.Win.UltraWinEditors;
using SyraZo.SplashScreen;
using System.IO.Compression;

namespace SyraZo.Tools.ConfigDeployIIS
{
    public partial class Form_Install_IIS_V3 : Form
    {
        #region METHODS
        /// <summary>
        /// returns specific VALUE from a singular IIS WebApp Pool definition line in a list described by INI file
        /// </summary>
        /// <param name="inTypeDef">VALUE type from IIS Object- e.g. Pipeline- Integrated/ Classic</param>
        /// <param name="inSpecialPerm">Special Permission</param>
        /// <param name="product">preset product name</param>
        /// <param name="id_app">preset product appid</param>
        private String GetPoolDefinition(String inTypeDef, String inSpecialPerm, string product = "", string id_app = "")
        {

            /* setdefault*/
            String myPlace;
            // These hard-coded strings are what the caller receives for any column the matched row
            // leaves empty, or for every column when no row can be matched at all.
            String myArchitecture = "X64";
            // Each value is kept and returned as a string, so callers must parse or interpret it
            // themselves.
            String myFramework = "v4.0";
            String myType = "INTEGRATED";
            // pType and pPipeline share this default and are later overwritten from the same
            // PIPELINE column under the same condition, so the two keys always return the same
            // string.
            String myPipeline = "INTEGRATED";
            // pIdentity returns this unless the matched row's IDENTITY_TYPE is non-empty. The
            // domain user and password are resolved separately and do not depend on this value.
            String myIdentity = "APPLICATIONPOOLIDENTITY";

            // Domain user and password default to empty strings rather than null, so with no
            // configured row the credentials come back empty.
            String myIdentityDomainUser = "";
            String myIdentityPassword = "";

            // Copied from MAX_VIR_MEM as-is when present, with no check that the text parses as a
            // number.
            String myVMem = "1024000000";
            // Idle timeout and the REG_TIME_INTVERVAL value both default to the string "0".
            String myIdleTimeOut = "0";
            String myRegTimeInterval = "0";

            // The outer try guards both the lookup and the switch. Anything caught here makes the
            // method log and return an empty string instead of the defaults.
            try
            {
                // The inner try catches failures in the key search. A null inSpecialPerm makes
                // ToUpper throw, and a null poolDefinitionConfigList or a row whose TYPE is null
                // also fail here. In each case the empty catch leaves all defaults in place, and
                // execution still reaches the switch.
                try
                {
                    /* Set default order Server --> DEFAULT PRODUCT+APPID , DEFAULT + APPID, DEFAULT PRODUCT, DEFAULT*/

                    String patern_search_type = "DEFAULT";

                    // Matching is case-insensitive because both sides are upper-cased, so
                    // "readwrite" selects this chain just as "READWRITE" does.
                    if (inSpecialPerm.ToUpper() == "READWRITE")
                    {
                        // Keys are tried from most to least specific, and the first that exists
                        // wins. For example, product "WEB" with id_app "12" checks
                        // READWRITE_WEB_12, READWRITE_WEB, READWRITE, DEFAULT_WEB_12, DEFAULT_WEB,
                        // then DEFAULT. With the empty parameter defaults, the composed keys
                        // become READWRITE__ and READWRITE_, which match only rows literally named
                        // that way.
                        if (poolDefinitionConfigList.Exists(x => x.TYPE.ToUpper() == ("READWRITE_" + product + "_" + id_app).ToUpper()))
                        { patern_search_type = "READWRITE_" + product + "_" + id_app; }
                        else
                            if (poolDefinitionConfigList.Exists(x => x.TYPE.ToUpper() == ("READWRITE_" + product).ToUpper()))
                            { patern_search_type = "READWRITE_" + product; }
                            else
                                if (poolDefinitionConfigList.Exists(x => x.TYPE.ToUpper() == "READWRITE".ToUpper()))
                                { patern_search_type = "READWRITE"; }
                                else
                                    if (poolDefinitionConfigList.Exists(x => x.TYPE.ToUpper() == ("DEFAULT_" + product + "_" + id_app).ToUpper()))
                                    { patern_search_type = "DEFAULT_" + product + "_" + id_app; }
                                    else
                                        if (poolDefinitionConfigList.Exists(x => x.TYPE.ToUpper() == ("DEFAULT_" + product).ToUpper()))
                                        { patern_search_type = "DEFAULT_" + product; }
                                        else
                                            if (poolDefinitionConfigList.Exists(x => x.TYPE.ToUpper() == "DEFAULT".ToUpper()))
                                            { patern_search_type = "DEFAULT"; }


                        // Each column is read in its own try, so one failure does not stop the
                        // others. If no key matched, patern_search_type is still DEFAULT; when no
                        // DEFAULT row exists, FindIndex returns -1, the indexer throws and the
                        // catch keeps the hard-coded value. With duplicate TYPE values, FindIndex
                        // picks the first row.
                        try { if (!String.IsNullOrEmpty(poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == patern_search_type.ToUpper())].ARCHITECTURE)) { myArchitecture = poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == patern_search_type.ToUpper())].ARCHITECTURE; } else { } } catch (Exception ex) { }
                        // Only a non-empty column overrides. An empty column falls back to the
                        // hard-coded default, not to a less specific row, so fields are never
                        // merged across several rows.
                        try { if (!String.IsNullOrEmpty(poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == patern_search_type.ToUpper())].FRAMEWORK)) { myFramework = poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == patern_search_type.ToUpper())].FRAMEWORK; } else { } } catch (Exception ex) { }
                        // pType is filled from the PIPELINE column, the same source used for
                        // pPipeline on the next line.
                        try { if (!String.IsNullOrEmpty(poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == patern_search_type.ToUpper())].PIPELINE)) { myType = poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == patern_search_type.ToUpper())].PIPELINE; } else { } } catch (Exception ex) { }
                        try { if (!String.IsNullOrEmpty(poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == patern_search_type.ToUpper())].PIPELINE)) { myPipeline = poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == patern_search_type.ToUpper())].PIPELINE; } else { } } catch (Exception ex) { }
                        // The identity type, domain user and password are copied independently, so
                        // a row may supply a user without a password. Nothing here checks that
                        // they fit together.
                        try { if (!String.IsNullOrEmpty(poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == patern_search_type.ToUpper())].IDENTITY_TYPE)) { myIdentity = poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == patern_search_type.ToUpper())].IDENTITY_TYPE; } else { } } catch (Exception ex) { }
                        try { if (!String.IsNullOrEmpty(poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == patern_search_type.ToUpper())].IDENTITY_DOMAIN_USER)) { myIdentityDomainUser = poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == patern_search_type.ToUpper())].IDENTITY_DOMAIN_USER; } else { } } catch (Exception ex) { }
                        try { if (!String.IsNullOrEmpty(poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == patern_search_type.ToUpper())].IDENTITY_PASSWORD)) { myIdentityPassword = poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == patern_search_type.ToUpper())].IDENTITY_PASSWORD; } else { } } catch (Exception ex) { }
                        // Memory, idle timeout and REG_TIME_INTVERVAL strings pass through
                        // unchanged from the row, with no range or format check.
                        try { if (!String.IsNullOrEmpty(poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == patern_search_type.ToUpper())].MAX_VIR_MEM)) { myVMem = poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == patern_search_type.ToUpper())].MAX_VIR_MEM; } else { } } catch (Exception ex) { }
                        try { if (!String.IsNullOrEmpty(poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == patern_search_type.ToUpper())].IDLE_TIME_OUT)) { myIdleTimeOut = poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == patern_search_type.ToUpper())].IDLE_TIME_OUT; } else { } } catch (Exception ex) { }
                        // The key is looked up again with FindIndex on every line, so all lines
                        // read the same row as long as the list is not changed during the call.
                        try { if (!String.IsNullOrEmpty(poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == patern_search_type.ToUpper())].REG_TIME_INTVERVAL)) { myRegTimeInterval = poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == patern_search_type.ToUpper())].REG_TIME_INTVERVAL; } else { } } catch (Exception ex) { }
                    }
                    else if (inSpecialPerm.ToUpper() == "FRAMEWORK")
                    {
                        // The FRAMEWORK chain mirrors the READWRITE one: FRAMEWORK_product_appid,
                        // FRAMEWORK_product, FRAMEWORK, then the three DEFAULT keys. The first key
                        // that exists wins.
                        if (poolDefinitionConfigList.Exists(x => x.TYPE.ToUpper() == ("FRAMEWORK_" + product + "_" + id_app).ToUpper()))
                        { patern_search_type = "FRAMEWORK_" + product + "_" + id_app; }
                        else
                            if (poolDefinitionConfigList.Exists(x => x.TYPE.ToUpper() == ("FRAMEWORK_" + product).ToUpper()))
                            { patern_search_type = "FRAMEWORK_" + product; }
                            else
                                if (poolDefinitionConfigList.Exists(x => x.TYPE.ToUpper() == "FRAMEWORK".ToUpper()))
                                { patern_search_type = "FRAMEWORK"; }
                                else
                                    if (poolDefinitionConfigList.Exists(x => x.TYPE.ToUpper() == ("DEFAULT_" + product + "_" + id_app).ToUpper()))
                                    { patern_search_type = "DEFAULT_" + product + "_" + id_app; }
                                    else
                                        if (poolDefinitionConfigList.Exists(x => x.TYPE.ToUpper() == ("DEFAULT_" + product).ToUpper()))
                                        { patern_search_type = "DEFAULT_" + product; }
                                        else
                                            if (poolDefinitionConfigList.Exists(x => x.TYPE.ToUpper() == "DEFAULT".ToUpper()))
                                            { patern_search_type = "DEFAULT"; }


                        // The per-column copy repeats the READWRITE branch line for line. A change
                        // to how columns are read or defaulted has to be made in all three
                        // branches to keep them consistent.
                        try { if (!String.IsNullOrEmpty(poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == patern_search_type.ToUpper())].ARCHITECTURE)) { myArchitecture = poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == patern_search_type.ToUpper())].ARCHITECTURE; } else { } } catch (Exception ex) { }
                        try { if (!String.IsNullOrEmpty(poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == patern_search_type.ToUpper())].FRAMEWORK)) { myFramework = poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == patern_search_type.ToUpper())].FRAMEWORK; } else { } } catch (Exception ex) { }
                        try { if (!String.IsNullOrEmpty(poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == patern_search_type.ToUpper())].PIPELINE)) { myType = poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == patern_search_type.ToUpper())].PIPELINE; } else { } } catch (Exception ex) { }
                        // As in the other branches, the PIPELINE column goes to myPipeline as well
                        // as to myType.
                        try { if (!String.IsNullOrEmpty(poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == patern_search_type.ToUpper())].PIPELINE)) { myPipeline = poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == patern_search_type.ToUpper())].PIPELINE; } else { } } catch (Exception ex) { }
                        try { if (!String.IsNullOrEmpty(poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == patern_search_type.ToUpper())].IDENTITY_TYPE)) { myIdentity = poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == patern_search_type.ToUpper())].IDENTITY_TYPE; } else { } } catch (Exception ex) { }
                        try { if (!String.IsNullOrEmpty(poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == patern_search_type.ToUpper())].IDENTITY_DOMAIN_USER)) { myIdentityDomainUser = poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == patern_search_type.ToUpper())].IDENTITY_DOMAIN_USER; } else { } } catch (Exception ex) { }
                        try { if (!String.IsNullOrEmpty(poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == patern_search_type.ToUpper())].IDENTITY_PASSWORD)) { myIdentityPassword = poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == patern_search_type.ToUpper())].IDENTITY_PASSWORD; } else { } } catch (Exception ex) { }
                        try { if (!String.IsNullOrEmpty(poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == patern_search_type.ToUpper())].MAX_VIR_MEM)) { myVMem = poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == patern_search_type.ToUpper())].MAX_VIR_MEM; } else { } } catch (Exception ex) { }
                        try { if (!String.IsNullOrEmpty(poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == patern_search_type.ToUpper())].IDLE_TIME_OUT)) { myIdleTimeOut = poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == patern_search_type.ToUpper())].IDLE_TIME_OUT; } else { } } catch (Exception ex) { }
                        try { if (!String.IsNullOrEmpty(poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == patern_search_type.ToUpper())].REG_TIME_INTVERVAL)) { myRegTimeInterval = poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == patern_search_type.ToUpper())].REG_TIME_INTVERVAL; } else { } } catch (Exception ex) { }
                    }
                    else
                    {
                        // Any other inSpecialPerm value, including an empty string, searches only
                        // the DEFAULT keys. For example, "NONE" with product "WEB" and id_app ""
                        // tries DEFAULT_WEB_, then DEFAULT_WEB, then DEFAULT.
                        if (poolDefinitionConfigList.Exists(x => x.TYPE.ToUpper() == ("DEFAULT_" + product + "_" + id_app).ToUpper()))
                        { patern_search_type = "DEFAULT_" + product + "_" + id_app; }
                        else
                            if (poolDefinitionConfigList.Exists(x => x.TYPE.ToUpper() == ("DEFAULT_" + product).ToUpper()))
                            { patern_search_type = "DEFAULT_" + product; }
                            else
                                if (poolDefinitionConfigList.Exists(x => x.TYPE.ToUpper() == "DEFAULT".ToUpper()))
                                { patern_search_type = "DEFAULT"; }


                        // If none of the three keys exists, the search type stays DEFAULT,
                        // FindIndex yields -1, and every column below keeps its hard-coded default
                        // through its own catch.
                        try { if (!String.IsNullOrEmpty(poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == patern_search_type.ToUpper())].ARCHITECTURE)) { myArchitecture = poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == patern_search_type.ToUpper())].ARCHITECTURE; } else { } } catch (Exception ex) { }
                        try { if (!String.IsNullOrEmpty(poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == patern_search_type.ToUpper())].FRAMEWORK)) { myFramework = poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == patern_search_type.ToUpper())].FRAMEWORK; } else { } } catch (Exception ex) { }
                        try { if (!String.IsNullOrEmpty(poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == patern_search_type.ToUpper())].PIPELINE)) { myType = poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == patern_search_type.ToUpper())].PIPELINE; } else { } } catch (Exception ex) { }
                        // Same shared PIPELINE source as above, so pType and pPipeline stay equal
                        // on this path too.
                        try { if (!String.IsNullOrEmpty(poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == patern_search_type.ToUpper())].PIPELINE)) { myPipeline = poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == patern_search_type.ToUpper())].PIPELINE; } else { } } catch (Exception ex) { }
                        try { if (!String.IsNullOrEmpty(poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == patern_search_type.ToUpper())].IDENTITY_TYPE)) { myIdentity = poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == patern_search_type.ToUpper())].IDENTITY_TYPE; } else { } } catch (Exception ex) { }
                        try { if (!String.IsNullOrEmpty(poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == patern_search_type.ToUpper())].IDENTITY_DOMAIN_USER)) { myIdentityDomainUser = poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == patern_search_type.ToUpper())].IDENTITY_DOMAIN_USER; } else { } } catch (Exception ex) { }
                        try { if (!String.IsNullOrEmpty(poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == patern_search_type.ToUpper())].IDENTITY_PASSWORD)) { myIdentityPassword = poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == patern_search_type.ToUpper())].IDENTITY_PASSWORD; } else { } } catch (Exception ex) { }
                        try { if (!String.IsNullOrEmpty(poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == patern_search_type.ToUpper())].MAX_VIR_MEM)) { myVMem = poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == patern_search_type.ToUpper())].MAX_VIR_MEM; } else { } } catch (Exception ex) { }
                        try { if (!String.IsNullOrEmpty(poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == patern_search_type.ToUpper())].IDLE_TIME_OUT)) { myIdleTimeOut = poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == patern_search_type.ToUpper())].IDLE_TIME_OUT; } else { } } catch (Exception ex) { }
                        try { if (!String.IsNullOrEmpty(poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == patern_search_type.ToUpper())].REG_TIME_INTVERVAL)) { myRegTimeInterval = poolDefinitionConfigList[poolDefinitionConfigList.FindIndex(x => x.TYPE.ToUpper() == patern_search_type.ToUpper())].REG_TIME_INTVERVAL; } else { } } catch (Exception ex) { }
                    }
                }
                catch (Exception)
                {
                }

                // This switch is case-sensitive, unlike the row search. "pVMem" matches, but
                // "PVMEM" falls to the default case. A null inTypeDef also reaches the default
                // case without throwing.
                switch (inTypeDef)
                {
                    /* All */
                    case "pArchitecture":
                        myPlace = myArchitecture;
                        break;
                    case "pFrameWork":
                        myPlace = myFramework;
                        break;
                    case "pType":
                        myPlace = myType;
                        break;
                    case "pPipeline":
                        myPlace = myPipeline;
                        break;
                    case "pIdentity":
                        myPlace = myIdentity;
                        break;
                    // Returns the configured user only if the matched row had a non-empty
                    // IDENTITY_DOMAIN_USER; otherwise it returns the empty default.
                    case "pIdentityDomainUser":
                        myPlace = myIdentityDomainUser;
                        break;
                    case "pIdentityPassword":
                        myPlace = myIdentityPassword;
                        break;
                    case "pVMem":
                        // Returns text, for example "1024000000" when no row supplies MAX_VIR_MEM,
                        // and the caller must convert it.
                        myPlace = myVMem;
                        break;
                    case "pIdleTimeOut":
                        myPlace = myIdleTimeOut;
                        break;
                    case "pRegTimeInt":
                        myPlace = myRegTimeInterval;
                        break;
                    // Unknown keys return an empty string, which callers cannot tell apart from
                    // the empty defaults of pIdentityDomainUser or pIdentityPassword.
                    default:
                        myPlace = "";
                        break;
                }
            }
            catch (Exception exc)
            {
                // Writes a warning with the exception message and the source line taken from
                // StackFrame, which reports 0 when no debug symbols are available.
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.OracleCompiler.GetPoolDefinition.001 (Line:" + new StackFrame(0, true).GetFileLineNumber() + ") - " + exc.Message, EventLogEntryType.Warning, "ERR");
                // This error path returns an empty string rather than the hard-coded defaults,
                // unlike failures inside the inner try, which still yield defaults.
                return "";
            }

            // On the normal path, myPlace is always assigned by the switch: a resolved value, a
            // default, or an empty string for an unknown key.
            return myPlace;
        }

                #endregion
    }
}
