/*
 * Fills the web-sites grid of the install form with one row per application folder of the product
 * selected in the products grid, for one client and one configuration type. The method walks the
 * in-memory product list down to the matching client, configuration and IIS entry, then merges the
 * folders already in the install folder with those waiting only in the to-install folder. For each
 * folder it reads the app id and special permission from the product's IIS definition task,
 * derives the pool name and settings, and checks them against IIS through the Verify helpers. Cell
 * fore colors record each result, and later checks read the pool cell's color back, so within a
 * row the colors act as state. Any exception is written to the event log and ends the load.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using System.Linq;
using System.Drawing;


using SyraZo.SplashScreen;
using Infragistics.Win.UltraWinGrid;
using Microsoft.Web.Administration;

namespace SyraZo.Tools.ConfigDeployIIS
{
    public partial class Form_Install_IIS_V3 : Form
    {

        /// <summary>
        /// Reads the selected product from UG_PRODUCTS.ActiveRow, so a product row must be active
        /// before the call. ClientName and ConfigurationType are matched by exact, case-sensitive
        /// equality. Rows are only appended with AddNew, so any rows already in the grid stay in
        /// place.
        /// </summary>
        private void LoadWebSitesDataV2(string ClientName, string ConfigurationType)
        {

            // One try covers the whole load. A missing product, a missing install folder or a
            // failing IIS check jumps to the catch. The rows added so far stay in the grid, and
            // the later steps are skipped, including re-enabling the grid.
            try
            {
                UG_WEB_SITES.TextRenderingMode = Infragistics.Win.TextRenderingMode.GDI;
                UG_WEB_SITES.UpdateMode = Infragistics.Win.UltraWinGrid.UpdateMode.OnCellChangeOrLostFocus;
                // The grid is disabled while rows are built. It is enabled again only at the end
                // of the matching-client branch, so if no client matches ClientName it stays
                // disabled.
                UG_WEB_SITES.Enabled = false;

                // With no active product row, ActiveRow is null and this line throws into the
                // outer catch.
                String prod = UG_PRODUCTS.ActiveRow.Cells["Product"].Value.ToString();

                // FindIndex returns -1 when no product has this name. Indexing the list with -1
                // throws, which lands in the outer catch.
                List<Form_Install_IIS_V3.DeployClient> deployClientList = productList[productList.FindIndex(x => x.product_name == prod)].deployClient;

                foreach (Form_Install_IIS_V3.DeployClient dc in deployClientList)
                {
                    if (dc.client_name == ClientName)
                    {
                        foreach (Form_Install_IIS_V3.DeployClientConfiguration dcc in dc.configurationList)
                        {
                            if (dcc.conf_type == ConfigurationType)
                            {
                                // Although this loops over iisList, the break after the folder
                                // loop means only the first IIS entry of the configuration is
                                // used. An empty iisList adds no rows.
                                foreach (Form_Install_IIS_V3.DeployClientConfigurationIIS dccIIS in dcc.iisList)
                                {
                                    //
                                    //True se o Website existe no IIS, false se não existe no IIS
                                    //
                                    bool iisExists = VerifyWebSiteExists(dccIIS.name);

                                    ///
                                    /// Obter a lista de diretorios que encontram-se no Virtual Folder Actual
                                    /// Esta lista será a base para comparar
                                    /// já que os products que estão no To Install podem ainda não estar consolidados
                                    /// não aparecem na lista, estão no Install,
                                    /// Ordena os diretorios por ordem alfabética
                                    /// 
                                    DirectoryInfo di = new DirectoryInfo(GetConfigValue("INSTALL_FOLDER") + "\\" + prod);
                                    // The base list is each subfolder of INSTALL_FOLDER\product
                                    // except 000_BASECONFIGS. The name is compared in upper case,
                                    // so any casing of that name is skipped. GetDirectories throws
                                    // if the product folder does not exist, which ends the load
                                    // through the outer catch.
                                    List<DirectoryInfo> DirList = new List<DirectoryInfo>();
                                    foreach (DirectoryInfo s in di.GetDirectories())
                                    {
                                        if (s.Name.ToUpper() != "000_BASECONFIGS")
                                        {
                                            DirList.Add(s);
                                        }
                                    }
                                    ///
                                    /// Obtém os diretorios que estão no ToInstall e não estão no Virtual Folder actual
                                    /// Esta lista será um complemento da lista anterior
                                    /// 
                                    DirectoryInfo diToInstall = new DirectoryInfo(GetConfigValue("INSTALL_FOLDER") + "\\" + GetConfigValue("TO_INSTALL_FOLDER") + "\\" + prod + "\\" + "000_ToInstall");

                                    // To-install folders live under
                                    // INSTALL_FOLDER\TO_INSTALL_FOLDER\product\000_ToInstall.
                                    // GetDirectories here also throws if that folder is missing.
                                    foreach (DirectoryInfo s in diToInstall.GetDirectories())
                                    {
                                        // A to-install folder is added only if no folder of the
                                        // same name exists under the installed product folder, so
                                        // a name found in both places appears once, as the
                                        // installed DirectoryInfo. Example: installed A, C and
                                        // 000_BaseConfigs plus to-install B and C give the list A,
                                        // C, B.
                                        DirectoryInfo installedDir = new DirectoryInfo(GetConfigValue("INSTALL_FOLDER") + "\\" + prod + "\\" + s.Name);
                                        if (!installedDir.Exists && s.Name.ToUpper() != "000_BASECONFIGS")
                                        {
                                            DirList.Add(s);
                                        }
                                    }

                                    // After sorting by Name, the example list becomes A, B, C, and
                                    // rows are added in this order.
                                    DirList = DirList.OrderBy(o => o.Name).ToList();
                                    //
                                    // Loop de cada um dos virtual directory que serão o website
                                    //
                                    foreach (DirectoryInfo virtualDir in DirList)
                                    {

                                        ///
                                        /// Obter as definições per 
                                        /// FrameWork 
                                        /// Pipeline
                                        /// 
                                        /// 

                                        string _pos_app = "";
                                        // Finds the product's task whose task_type is
                                        // TaskIISDefinition, ignoring case. Within that task it
                                        // finds the replacer folder whose name equals this
                                        // folder's name, ignoring case, and takes the idApp of
                                        // that folder's first app. A missing task or folder gives
                                        // index -1, and an empty app list fails at [0]. Either
                                        // failure throws and is caught here, leaving _pos_app
                                        // empty.
                                        try
                                        {

                                            _pos_app = productList[productList.FindIndex(x => x.product_name == prod)].deployDefinition.tasksList[
                                                productList[productList.FindIndex(x => x.product_name == prod)].deployDefinition.tasksList.FindIndex(y => y.task_type.ToUpper() == "TaskIISDefinition".ToUpper())]
                                            .deployDefinitionTasksReplacerFoldersList[

                                                 productList[productList.FindIndex(x => x.product_name == prod)].deployDefinition.tasksList[
                                                    productList[productList.FindIndex(x => x.product_name == prod)].deployDefinition.tasksList.FindIndex(y => y.task_type.ToUpper() == "TaskIISDefinition".ToUpper())]
                                                .deployDefinitionTasksReplacerFoldersList.FindIndex(t => t.name.ToUpper() == virtualDir.Name.ToUpper())
                                            ].deployDefinitionTasksReplacerAppsList[0].idApp;
                                        }
                                        catch (Exception)
                                        {
                                            // The miss is not fatal: the row is still added, and
                                            // the empty _pos_app later makes the pool name fall
                                            // back to applicationPool alone.
                                            InsertLog(prod, "SyraZo.Tools.ConfigDeployIIS.LoadWebSitesDataV2.002", "Theres no list of id_app's for virtual dir " + prod + "/" + virtualDir.Name, "S");
                                        }

                                        string _special_perm = "";
                                        // Uses the same lookup chain as for _pos_app, but reads
                                        // specialPermission of the matched folder. On any failure
                                        // the value stays empty and the miss is logged under code
                                        // .003.
                                        try
                                        {

                                            _special_perm = productList[productList.FindIndex(x => x.product_name == prod)].deployDefinition.tasksList[
                                                productList[productList.FindIndex(x => x.product_name == prod)].deployDefinition.tasksList.FindIndex(y => y.task_type.ToUpper() == "TaskIISDefinition".ToUpper())]
                                            .deployDefinitionTasksReplacerFoldersList[

                                                 productList[productList.FindIndex(x => x.product_name == prod)].deployDefinition.tasksList[
                                                    productList[productList.FindIndex(x => x.product_name == prod)].deployDefinition.tasksList.FindIndex(y => y.task_type.ToUpper() == "TaskIISDefinition".ToUpper())]
                                                .deployDefinitionTasksReplacerFoldersList.FindIndex(t => t.name.ToUpper() == virtualDir.Name.ToUpper())
                                            ].specialPermission;
                                        }
                                        catch (Exception)
                                        {
                                            // An empty _special_perm is still passed to every
                                            // GetPoolDefinition call for this row.
                                            InsertLog(prod, "SyraZo.Tools.ConfigDeployIIS.LoadWebSitesDataV2.003", "Theres no list of special_perm for virtual dir " + prod + "/" + virtualDir.Name, "S");
                                        }
                                        // Each folder adds a new row to band 0 of the grid, and
                                        // the cells below are filled on that row.
                                        UltraGridRow rowWebSites = UG_WEB_SITES.DisplayLayout.Bands[0].AddNew();
                                        rowWebSites.Cells["Name"].Value = virtualDir.Name;

                                        // Rebuilds the to-install path from the active product row
                                        // and the name just written to the cell. This check does
                                        // not depend on where the folder came from, so a folder
                                        // present in both the installed and to-install locations
                                        // is still shown blue.
                                        DirectoryInfo _diToInstall = new DirectoryInfo(GetConfigValue("INSTALL_FOLDER") + "\\" + GetConfigValue("TO_INSTALL_FOLDER") + "\\" + UG_PRODUCTS.ActiveRow.Cells["Product"].Value.ToString() + "\\" + "000_ToInstall\\" + rowWebSites.Cells["Name"].Value.ToString());

                                        if (_diToInstall.Exists)
                                        {

                                            // All three appearances are set so the color holds
                                            // whether the cell is in a normal, active or selected
                                            // state.
                                            rowWebSites.Cells["Name"].ActiveAppearance.ForeColor = System.Drawing.Color.Blue;
                                            rowWebSites.Cells["Name"].Appearance.ForeColor = System.Drawing.Color.Blue;
                                            rowWebSites.Cells["Name"].SelectedAppearance.ForeColor = System.Drawing.Color.Blue;
                                            rowWebSites.Cells["Name"].ToolTipText = "Webservice in folder to install!!";

                                        }
                                        else
                                        {
                                            rowWebSites.Cells["Name"].ActiveAppearance.ForeColor = System.Drawing.Color.Black;
                                            rowWebSites.Cells["Name"].Appearance.ForeColor = System.Drawing.Color.Black;
                                            rowWebSites.Cells["Name"].SelectedAppearance.ForeColor = System.Drawing.Color.Black;
                                            rowWebSites.Cells["Name"].ToolTipText = "Webservice not in folder to install!!";
                                        }
                                        // InstalationFolder receives the same folder name as the
                                        // Name cell.
                                        rowWebSites.Cells["InstalationFolder"].Value = virtualDir.Name;
                                        // The pool name is the IIS entry's applicationPool alone
                                        // when no app id was found. Otherwise the app id is
                                        // appended after a dot. Example: pool PoolX with app id 07
                                        // gives PoolX.07.
                                        if (string.IsNullOrEmpty(_pos_app))
                                        {
                                            rowWebSites.Cells["ApplicationPool"].Value = dccIIS.applicationPool;
                                        }
                                        else
                                        {
                                            rowWebSites.Cells["ApplicationPool"].Value = dccIIS.applicationPool + "." + _pos_app;
                                        }

                                        // VerifyPoolExists receives the derived pool name and the
                                        // product. Orange marks a pool that already exists and
                                        // blue one that does not. The framework, architecture and
                                        // identity checks below branch on this ActiveAppearance
                                        // color, so changing these colors changes those branches.
                                        if (VerifyPoolExists(rowWebSites.Cells["ApplicationPool"].Value.ToString(), prod))
                                        {
                                            rowWebSites.Cells["ApplicationPool"].ActiveAppearance.ForeColor = System.Drawing.Color.Orange;
                                            rowWebSites.Cells["ApplicationPool"].Appearance.ForeColor = System.Drawing.Color.Orange;
                                            rowWebSites.Cells["ApplicationPool"].SelectedAppearance.ForeColor = System.Drawing.Color.Orange;
                                            rowWebSites.Cells["ApplicationPool"].ToolTipText = "Application Pool exists!!";
                                        }
                                        else
                                        {
                                            rowWebSites.Cells["ApplicationPool"].ActiveAppearance.ForeColor = System.Drawing.Color.Blue;
                                            rowWebSites.Cells["ApplicationPool"].Appearance.ForeColor = System.Drawing.Color.Blue;
                                            rowWebSites.Cells["ApplicationPool"].SelectedAppearance.ForeColor = System.Drawing.Color.Blue;
                                            rowWebSites.Cells["ApplicationPool"].ToolTipText = "Application Pool does not exists!!";
                                        }
                                        //receberá o valor deisponibilgiado na configuração
                                        rowWebSites.Cells["Framework"].Value = GetPoolDefinition("pFrameWork", _special_perm, prod, _pos_app);
                                        // Framework was just filled from GetPoolDefinition with
                                        // key pFrameWork plus the special permission, product and
                                        // app id. When the pool is missing (blue), the value is
                                        // shown blue without any comparison. When the pool exists
                                        // (orange), the value is compared against the live pool.
                                        if (rowWebSites.Cells["ApplicationPool"].ActiveAppearance.ForeColor == System.Drawing.Color.Blue)
                                        {
                                            //Se o pool não existe e terá que ser criada, neste caso o framework não ficará 
                                            rowWebSites.Cells["Framework"].ActiveAppearance.ForeColor = System.Drawing.Color.Blue;
                                            rowWebSites.Cells["Framework"].Appearance.ForeColor = System.Drawing.Color.Blue;
                                            rowWebSites.Cells["Framework"].SelectedAppearance.ForeColor = System.Drawing.Color.Blue;
                                            rowWebSites.Cells["Framework"].ToolTipText = "Application Pool does not exists!!";
                                        }
                                        else if (rowWebSites.Cells["ApplicationPool"].ActiveAppearance.ForeColor == System.Drawing.Color.Orange)
                                        {
                                            // VerifyPoolFrameWorkV2 compares the existing pool
                                            // with the configured framework text. A match shows
                                            // blue and a mismatch shows red.
                                            if (VerifyPoolFrameWorkV2(rowWebSites.Cells["ApplicationPool"].Value.ToString(), rowWebSites.Cells["Framework"].Value.ToString()))
                                            {
                                                rowWebSites.Cells["Framework"].ActiveAppearance.ForeColor = System.Drawing.Color.Blue;
                                                rowWebSites.Cells["Framework"].Appearance.ForeColor = System.Drawing.Color.Blue;
                                                rowWebSites.Cells["Framework"].SelectedAppearance.ForeColor = System.Drawing.Color.Blue;
                                                rowWebSites.Cells["Framework"].ToolTipText = "Framework match the definition for the pool!!";
                                            }
                                            else
                                            {
                                                rowWebSites.Cells["Framework"].ActiveAppearance.ForeColor = System.Drawing.Color.Red;
                                                rowWebSites.Cells["Framework"].Appearance.ForeColor = System.Drawing.Color.Red;
                                                rowWebSites.Cells["Framework"].SelectedAppearance.ForeColor = System.Drawing.Color.Red;
                                                rowWebSites.Cells["Framework"].ToolTipText = "Framework doet not match de definition for the pool!!";
                                            }
                                        }
                                        //receberá o valor disponibilizado na configuração
                                        rowWebSites.Cells["Architecture"].Value = GetPoolDefinition("pArchitecture", _special_perm, prod, _pos_app);
                                        // Architecture follows the same pattern, with the value
                                        // taken from key pArchitecture. It is blue without a check
                                        // when the pool is missing; otherwise it is blue or red
                                        // depending on VerifyPoolArchitectureV2.
                                        if (rowWebSites.Cells["ApplicationPool"].ActiveAppearance.ForeColor == System.Drawing.Color.Blue)
                                        {
                                            rowWebSites.Cells["Architecture"].ActiveAppearance.ForeColor = System.Drawing.Color.Blue;
                                            rowWebSites.Cells["Architecture"].Appearance.ForeColor = System.Drawing.Color.Blue;
                                            rowWebSites.Cells["Architecture"].SelectedAppearance.ForeColor = System.Drawing.Color.Blue;
                                            rowWebSites.Cells["Architecture"].ToolTipText = "Application Pool does not exists!!";
                                        }
                                        else if (rowWebSites.Cells["ApplicationPool"].ActiveAppearance.ForeColor == System.Drawing.Color.Orange)
                                        {
                                            // The existing pool is compared with the
                                            // Architecture value just set in the cell.
                                            if (VerifyPoolArchitectureV2(rowWebSites.Cells["ApplicationPool"].Value.ToString(), rowWebSites.Cells["Architecture"].Value.ToString()))
                                            {
                                                rowWebSites.Cells["Architecture"].ActiveAppearance.ForeColor = System.Drawing.Color.Blue;
                                                rowWebSites.Cells["Architecture"].Appearance.ForeColor = System.Drawing.Color.Blue;
                                                rowWebSites.Cells["Architecture"].SelectedAppearance.ForeColor = System.Drawing.Color.Blue;
                                                rowWebSites.Cells["Architecture"].ToolTipText = "Architecture match the definition for the pool!!";
                                            }
                                            else
                                            {
                                                rowWebSites.Cells["Architecture"].ActiveAppearance.ForeColor = System.Drawing.Color.Red;
                                                rowWebSites.Cells["Architecture"].Appearance.ForeColor = System.Drawing.Color.Red;
                                                rowWebSites.Cells["Architecture"].SelectedAppearance.ForeColor = System.Drawing.Color.Red;
                                                rowWebSites.Cells["Architecture"].ToolTipText = "Architecture doet not match de definition for the pool!!";
                                            }
                                        }

                                        //receberá o valor disponibilizado na configuração
                                        rowWebSites.Cells["PoolType"].Value = GetPoolDefinition("pPipeline", _special_perm, prod, _pos_app);
                                        //receberá o valor disponibilizado na configuração
                                        rowWebSites.Cells["PoolIdentityType"].Value = GetPoolDefinition("pIdentity", _special_perm, prod, _pos_app);
                                        // PoolType above is filled from pPipeline but is not
                                        // colored or checked. The identity type, from pIdentity,
                                        // gets the same blue/orange branching as the framework,
                                        // and is compared through VerifyPoolIdentityV2.
                                        if (rowWebSites.Cells["ApplicationPool"].ActiveAppearance.ForeColor == System.Drawing.Color.Blue)
                                        {
                                            rowWebSites.Cells["PoolIdentityType"].ActiveAppearance.ForeColor = System.Drawing.Color.Blue;
                                            rowWebSites.Cells["PoolIdentityType"].Appearance.ForeColor = System.Drawing.Color.Blue;
                                            rowWebSites.Cells["PoolIdentityType"].SelectedAppearance.ForeColor = System.Drawing.Color.Blue;
                                            rowWebSites.Cells["PoolIdentityType"].ToolTipText = "Application Pool does not exists!!";
                                        }
                                        else if (rowWebSites.Cells["ApplicationPool"].ActiveAppearance.ForeColor == System.Drawing.Color.Orange)
                                        {
                                            // A match with the existing pool's identity type shows
                                            // blue and a mismatch shows red. The user name and
                                            // password cells filled after this block are not
                                            // checked.
                                            if (VerifyPoolIdentityV2(rowWebSites.Cells["ApplicationPool"].Value.ToString(), rowWebSites.Cells["PoolIdentityType"].Value.ToString()))
                                            {
                                                rowWebSites.Cells["PoolIdentityType"].ActiveAppearance.ForeColor = System.Drawing.Color.Blue;
                                                rowWebSites.Cells["PoolIdentityType"].Appearance.ForeColor = System.Drawing.Color.Blue;
                                                rowWebSites.Cells["PoolIdentityType"].SelectedAppearance.ForeColor = System.Drawing.Color.Blue;
                                                rowWebSites.Cells["PoolIdentityType"].ToolTipText = "Pool Identity Type match the definition for the pool!!";
                                            }
                                            else
                                            {
                                                rowWebSites.Cells["PoolIdentityType"].ActiveAppearance.ForeColor = System.Drawing.Color.Red;
                                                rowWebSites.Cells["PoolIdentityType"].Appearance.ForeColor = System.Drawing.Color.Red;
                                                rowWebSites.Cells["PoolIdentityType"].SelectedAppearance.ForeColor = System.Drawing.Color.Red;
                                                rowWebSites.Cells["PoolIdentityType"].ToolTipText = "Pool Identity Type doet not match de definition for the pool!!";
                                            }
                                        }

                                        //receberá o valor disponibilizado na configuração
                                        rowWebSites.Cells["PoolUserName"].Value = GetPoolDefinition("pIdentityDomainUser", _special_perm, prod, _pos_app);
                                        //receberá o valor disponibilizado na configuração
                                        rowWebSites.Cells["PoolPassword"].Value = GetPoolDefinition("pIdentityPassword", _special_perm, prod, _pos_app);

                                        //se existir o website no IIS então a dir já foi convertida em app
                                        //    caso contrário não foi.

                                        if (iisExists)
                                        {
                                            // Runs only when the site named by the IIS entry
                                            // exists. The application path checked is
                                            // product/folder, for example Prod/Api. When the site
                                            // is missing, FolderState and STATE_IMG are left as
                                            // the new row has them.
                                            if (VerifyVirtualDirExists(dccIIS.name, prod + "/" + virtualDir.Name))
                                            {
                                                rowWebSites.Cells["FolderState"].Value = "Converted";
                                                // The converted image is applied to the button and
                                                // cell appearances so the state icon shows in each
                                                // display state of the cell.
                                                rowWebSites.Cells["STATE_IMG"].ButtonAppearance.ImageBackground = converted;
                                                rowWebSites.Cells["STATE_IMG"].ButtonAppearance.Image = converted;
                                                rowWebSites.Cells["STATE_IMG"].Appearance.ImageBackground = converted;
                                                rowWebSites.Cells["STATE_IMG"].ActiveAppearance.ImageBackground = converted;

                                                rowWebSites.Cells["STATE_IMG"].ToolTipText = "Folder converted to Application!!";
                                            }
                                            else
                                            {
                                                // The site exists but has no application at this
                                                // path, so the row is marked NotConverted with the
                                                // not_converted image.
                                                rowWebSites.Cells["FolderState"].Value = "NotConverted";
                                                rowWebSites.Cells["STATE_IMG"].ButtonAppearance.ImageBackground = not_converted;
                                                rowWebSites.Cells["STATE_IMG"].ButtonAppearance.Image = not_converted;
                                                rowWebSites.Cells["STATE_IMG"].Appearance.ImageBackground = not_converted;
                                                rowWebSites.Cells["STATE_IMG"].ActiveAppearance.ImageBackground = not_converted;
                                                rowWebSites.Cells["STATE_IMG"].ToolTipText = "Folder not converted to Application!!";
                                            }
                                        }
                                    };
                                    // Leaves the iisList loop after its first entry.
                                    break;
                                }
                                // Leaves the configuration loop at the first matching type, so
                                // later configurations with the same type are ignored.
                                break;
                            }
                        }
                        //
                        // Redimensionar as colunas e garantir que permitem a apresentação de texto
                        //
                        this.UG_WEB_SITES.DisplayLayout.Bands["WebSitesBand"].PerformAutoResizeColumns(false, Infragistics.Win.UltraWinGrid.PerformAutoSizeType.None);
                        // Column auto-resize and re-enabling run once the matching client has been
                        // handled, even when no configuration matched and no rows were added.
                        UG_WEB_SITES.Enabled = true;
                        // Stops at the first client whose name matches, so later clients with the
                        // same name are ignored.
                        break;
                    }
                }

            }
            catch (Exception ex)
            {

                // Logs a warning with code .001 and the exception message. The line number comes
                // from a stack trace created inside this catch, so frame 0 identifies this
                // statement in this method, not the point where the exception arose. The number is
                // 0 when no symbol file is available.
                LogClassWriter.WriteInEventViewer("SyraZo.Tools.ConfigDeployIIS.LoadWebSitesDataV2.001" + " (Line:" + new StackTrace(0, true).GetFrame(0).GetFileLineNumber() + ") - " + ex.Message, EventLogEntryType.Warning, "ERR");

            }

        }

    }



}
