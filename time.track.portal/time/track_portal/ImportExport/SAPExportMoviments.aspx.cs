/*
 * Collects movement rows for the employees chosen in a selection tree over a date range, merges
 * them into one DataTable shown in a grid, and writes that table to a downloadable text file. The
 * merged table is stored through the session helpers under "_finalresult31", so it survives
 * postbacks. Page_Load restores the grid from it, Consult (ButtonImport_Click) validates the
 * dates, clears the table and refills it, and Create File (ButtonCreate_Click) exports the last
 * Consult result. Page_Load creates the sap instance on every request, before any handler uses it.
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
    public partial class SAPExportMoviments : BasePageExtended
    {
        /// <summary>
        /// Gets or sets the final result31.
        /// </summary>
        /// <value>
        /// The final result31.
        /// </value>
        public DataTable _finalresult31 { get { return GetSessionValue<DataTable>("_finalresult31"); } set { SetSessionValue("_finalresult31", value); } }

        /// <summary>
        /// Recreated in each Page_Load and used by AddEmployeeData and BuildConfFile1.
        /// </summary>
        private time.track.logic.SAP sap;
        protected void Page_Load(object sender, EventArgs e)
        {
            // Cloud installations pass without a licence check. Otherwise the licence must have
            // ModuleExportation set, and a null logic object or licence counts as false. If the
            // check fails, nothing else in Page_Load runs.
            if (!ValidateUserAccess(null, !(TimeTrackLogic?.IsCloud() ?? false) ? (TimeTrackLogic?.fLicence?.ModuleExportation ?? false) : true)) return;

            loadLanguageResources();

            sap = new time.track.logic.SAP(TimeTrackLogic.Logic);

            if (!IsCallback && !IsPostBack)
            {
                LoadInitialData();
                // Only on the first load are the pickers seeded from the stored employee filter
                // dates. After that the user's own choices are kept.
                ASPxDateEdit1.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
                ASPxDateEdit2.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;
            }
            else
            {
                // Postbacks and callbacks rebind the grid to the stored table so the previous
                // result stays visible. Before any Consult it is null and nothing is bound.
                if (_finalresult31 != null)
                {
                    ASPxGridView1.DataSource = _finalresult31;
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

            PageHeaderLabel.Text = resources.Resources.Localization.Resx.SAPExportMoviments;
            ASPxLabel2.Text = resources.Resources.Localization.Resx.Employees + ":";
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
                // The comparison uses the full DateTime values. Equal dates pass, so a one-day
                // range is allowed.
                ShowAlertBox(resources.Resources.Localization.Resx.TheStartDateMayNotExceedTheEndDate, "Error", "");
                return;
            }
            #endregion

            if (_finalresult31 != null)
            {
                // The table is emptied in place, so AddEmployeeData takes its first-row branch and
                // rebuilds the table from a copy.
                _finalresult31.Rows.Clear();
            }

            // Runs only after the date check, so both pickers form a valid range when
            // AddEmployeeData reads them.
            loadData();

            ASPxGridView1.DataSource = _finalresult31;
            ASPxGridView1.DataBind();
        }

        /// <summary>
        /// Loads the data.
        /// </summary>
        private void loadData()
        {
            // Each selected node triggers its own getMoviments query. Results are appended in the
            // tree's order, and duplicates are not removed.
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
            // The bounds are aligned to whole days. With 5 March picked as start and 7 March as
            // end, the query covers 5 March 00:00:00 through 7 March 23:59:59, whatever time part
            // the pickers carried.
            DateTime startDate = new DateTime(ASPxDateEdit1.Date.Year, ASPxDateEdit1.Date.Month, ASPxDateEdit1.Date.Day, 0, 0, 0);
            DateTime endDate = new DateTime(ASPxDateEdit2.Date.Year, ASPxDateEdit2.Date.Month, ASPxDateEdit2.Date.Day, 23, 59, 59);

            DataTable datatableMoviments = sap.getMoviments(idEmployee, startDate, endDate);

            // Employees with no movements in the range add nothing.
            if (datatableMoviments != null && datatableMoviments.Rows.Count > 0)
            {
                // The first non-empty result is copied and becomes the stored table, defining its
                // columns. Later results are appended by ItemArray, which matches values by column
                // position, so each result must share that column order.
                if (_finalresult31 == null || _finalresult31.Rows.Count == 0)
                {
                    _finalresult31 = datatableMoviments.Copy();
                }
                else
                {
                    // Merge Datatables
                    for (int i = 0; i < datatableMoviments.Rows.Count; i++)
                    {
                        _finalresult31.Rows.Add(datatableMoviments.Rows[i].ItemArray);
                    }
                }
            }
        }

        protected void ButtonCreate_Click(object sender, EventArgs e)
        {
            // Blocks an export when no Consult has run or the last one found no rows.
            if (_finalresult31 == null || _finalresult31.Rows.Count == 0)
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
                // A 32-digit hex folder name with no hyphens, unique to this export and valid in
                // both the path and the URL.
                string folder = Guid.NewGuid().ToString("N");
                string path = TimeTrackLogic.DownloadsPath + folder + Path.DirectorySeparatorChar;

                try
                {
                    Directory.CreateDirectory(path);
                }
                catch (Exception ex)
                {
                    // A failure is only logged, and the method still goes on to write the file.
                    Log.Error("", ex);
                }

                /*
                *  Files writed in the path
                */
                string nameFileMoviments = "8_marcacoes.txt";
                // DownloadsPath must end with a separator because the name is appended directly.
                // Each export writes the fixed name in its own subfolder.
                sap.generateFileMoviments(path + nameFileMoviments, _finalresult31);

                // Open file automatically
                FileInfo file = new FileInfo(path + nameFileMoviments);
                // The download window opens only when the file exists. The script is registered
                // under the key "OpenWindow" with script tags added.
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

                // Shown whenever no exception occurred, whether or not the file check above
                // succeeded.
                ShowAlertBox(resources.Resources.Localization.Resx.FileCreatedSuccess, "Success", "");

            }
            catch (Exception ex)
            {
                // Any exception from writing or locating the file is logged here, and a generic
                // error alert is shown.
                Log.Error("Error exporting absences to SAP!", ex);
                ShowAlertBox(resources.Resources.Localization.Resx.ErrorCreatingFile + "!", "Error", "");
            }
        }
    }
}
