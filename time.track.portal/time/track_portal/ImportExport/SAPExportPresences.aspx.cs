/*
 * Gathers presence rows for the employees selected in a tree over a chosen date range, merges them
 * into one DataTable shown in a grid, and writes that table to a downloadable text file. The
 * merged table is stored through the session helpers under "_finalresult27", so it persists across
 * postbacks. Page_Load restores the grid from it, Consult (ButtonImport_Click) validates the
 * range, clears the table and refills it, and Create File (ButtonCreate_Click) exports the last
 * Consult result. Page_Load rebuilds the sap instance on each request, ahead of the handlers that
 * use it.
 */
using time.track.logic;
using time.track.logic.Dtos;
using static time.track.utils.Shared;
using System;
using System.Data;
using System.IO;
using System.Web.UI;
using resources = time.track.resources;

namespace time.track_portal.ImportExport
{
    public partial class SAPExportPresences : BasePageExtended
    {
        /// <summary>
        /// Gets or sets the final result27.
        /// </summary>
        /// <value>
        /// The final result27.
        /// </value>
        public DataTable _finalresult27 { get { return GetSessionValue<DataTable>("_finalresult27"); } set { SetSessionValue("_finalresult27", value); } }

        /// <summary>
        /// Recreated in each Page_Load. AddEmployeeData and BuildConfFile1 both call it.
        /// </summary>
        private time.track.logic.SAP sap;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Cloud mode skips the licence check. Otherwise the licence needs ModuleExportation,
            // and a null logic object or licence is treated as false. If the check fails,
            // Page_Load returns at once.
            if (!ValidateUserAccess(null, !(TimeTrackLogic?.IsCloud() ?? false) ? (TimeTrackLogic?.fLicence?.ModuleExportation ?? false) : true)) return;

            loadLanguageResources();

            sap = new time.track.logic.SAP(TimeTrackLogic.Logic);

            if (!IsCallback && !IsPostBack)
            {
                LoadInitialData();
                // Seeded from the stored employee filter dates only on the first load, so the
                // user's later picks survive postbacks.
                ASPxDateEdit1.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
                ASPxDateEdit2.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;
            }
            else
            {
                // Each postback or callback rebinds the grid from the stored table so the last
                // Consult stays on screen. Before any Consult the value is null and nothing is
                // bound.
                if (_finalresult27 != null)
                {
                    ASPxGridView1.DataSource = _finalresult27;
                    ASPxGridView1.DataBind();
                }
            }
        }

        /// <summary>
        /// Loads the language resources.
        /// </summary>
        private void loadLanguageResources()
        {
            UpdateBreadcrumbText(resources.Resources.Localization.Resx.ImportExport, "");
            SetActiveMenuItems("ParentImportExport", "");
            PageHeaderLabel.Text = resources.Resources.Localization.Resx.SAPExportPresences;
            ASPxLabel2.Text = resources.Resources.Localization.Resx.Employees+":";
            ASPxLabel5.Text = resources.Resources.Localization.Resx.StartDate + ":";
            ASPxLabel1.Text = resources.Resources.Localization.Resx.EndDate + ":";
            ButtonImport.Text = resources.Resources.Localization.Resx.Consult;
            ButtonCreate.Text = resources.Resources.Localization.Resx.CreateFile;
            
            ConfigureGridResources(ASPxGridView1);
        }


        /// <summary>
        /// Loads the initial data.
        /// </summary>
        private void LoadInitialData()
        {
        }

        protected void ButtonImport_Click(object sender, EventArgs e)
        {
            #region Validations
            // Verify if start date is less than end date
            if (ASPxDateEdit2.Date < ASPxDateEdit1.Date)
            {
                // Full DateTime values are compared, so equal start and end dates are accepted.
                ShowAlertBox(resources.Resources.Localization.Resx.TheStartDateMayNotExceedTheEndDate, "Error", "");
                return;
            }
            #endregion

            if (_finalresult27 != null)
            {
                // Clearing leaves a table with zero rows, so the first employee with results
                // replaces it with a copy. With no results at all, the grid binds to the empty
                // table.
                _finalresult27.Rows.Clear();
            }

            loadData();

            ASPxGridView1.DataSource = _finalresult27;
            ASPxGridView1.DataBind();
        }

        /// <summary>
        /// Loads the data.
        /// </summary>
        private void loadData()
        {
            // getPresences runs once per selected node, in tree order. Rows are appended with no
            // removal of duplicates.
            var selectedNodesReport = SelectionTree.GetSelectedNodesReport();
            foreach (EmployeeReportDto reportDto in selectedNodesReport)
            {
                AddEmployeeData(reportDto.IdEmployees.ToString());
            }
        }

        /// <summary>
        /// Adds the rows of one employee.
        /// </summary>
        /// <param name="idEmployee">The id employee.</param>
        private void AddEmployeeData(string idEmployee)
        {
            // Both bounds are reduced to whole days. For 10 to 12 June, .Date gives 10 June
            // 00:00:00 as the start, and the end becomes 13 June 00:00:00 minus one second, that
            // is 12 June 23:59:59.
            DataTable dtPresences = sap.getPresences(idEmployee, ASPxDateEdit1.Date.Date, ASPxDateEdit2.Date.Date.AddDays(1).AddSeconds(-1));

            if (dtPresences != null && dtPresences.Rows.Count > 0)
            {
                // The first non-empty result is copied and becomes the stored table, fixing its
                // columns. Later results are appended by ItemArray, which places values by column
                // position, so each result must keep the same column order.
                if (_finalresult27 == null || _finalresult27.Rows.Count == 0)
                {
                    _finalresult27 = dtPresences.Copy();
                }
                else
                {
                    // Merge Datatables
                    for (int i = 0; i < dtPresences.Rows.Count; i++)
                    {
                        _finalresult27.Rows.Add(dtPresences.Rows[i].ItemArray);
                    }
                }
            }
        }

        protected void ButtonCreate_Click(object sender, EventArgs e)
        {
            // Prevents an export when no Consult has run or the last one returned nothing.
            if (_finalresult27 == null || _finalresult27.Rows.Count == 0)
            {
                ShowAlertBox(resources.Resources.Localization.Resx.TheTableHasNoData, "Error", "");
                return;
            }

            BuildConfFile1();
        }

        private void BuildConfFile1()
        {
            try
            {
                // A 32-digit hex name with no hyphens gives each export its own folder, valid in
                // both the path and the URL.
                string folder = Guid.NewGuid().ToString("N");
                string path = TimeTrackLogic.DownloadsPath + folder + Path.DirectorySeparatorChar;

                try
                {
                    Directory.CreateDirectory(path);
                }
                catch (Exception ex)
                {
                    // A failure is only logged, and the method still tries to write the file.
                    Log.Error("", ex);
                }

                /*
                *  Files writed in the path
                */
                string nameWPresences = "4_presencas.txt";
                // DownloadsPath needs a trailing separator; each export writes the fixed name in
                // its own subfolder.
                sap.generateFilePresences(path + nameWPresences, _finalresult27);

                // Open file automatically
                FileInfo file = new FileInfo(path + nameWPresences);
                // A new window opens only if the file exists. The script is registered under the
                // key "OpenWindow" and wrapped in script tags.
                if (file.Exists)
                {
                    string url = TimeTrackLogic.DownloadsUrl + folder + "/" + file.Name;

                    ScriptManager.RegisterStartupScript(
                        this,
                        this.GetType(),
                        "OpenWindow",
                        "window.open('" + url + "','_blank');",
                        true);
                }

                // Shown whenever no exception occurred, regardless of the existence check.
                ShowAlertBox(resources.Resources.Localization.Resx.FileCreatedSuccess, "Success", "");

            }
            catch(Exception ex)
            {
                // Any exception from writing or locating the file is logged and reported with a
                // generic error alert.
                Log.Error("Error exporting absences to SAP!", ex);
                ShowAlertBox(resources.Resources.Localization.Resx.ErrorCreatingFile + "!", "Error", "");
            }
        }
    }
}
