/*
 * Builds night-work rows for employees chosen in a selection tree between two picked dates, merges
 * them into one DataTable shown in a grid, and exports that table as a downloadable text file. The
 * merged table is kept through the session helpers under "_finalresult30", so it survives
 * postbacks. Page_Load restores the grid from it, Consult (ButtonImport_Click) checks the dates,
 * clears the table and refills it, and Create File (ButtonCreate_Click) writes out the last
 * Consult result. The sap instance is rebuilt in Page_Load on every request, before the handlers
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
    public partial class SAPExportNightWork : BasePageExtended
    {
        /// <summary>
        /// Gets or sets the final result30.
        /// </summary>
        /// <value>
        /// The final result30.
        /// </value>
        public DataTable _finalresult30 { get { return GetSessionValue<DataTable>("_finalresult30"); } set { SetSessionValue("_finalresult30", value); } }

        /// <summary>
        /// Created fresh in each Page_Load. Both the Consult and the export path call it.
        /// </summary>
        private time.track.logic.SAP sap;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Cloud mode always passes. On-premise access needs the licence's ModuleExportation
            // flag, and a null logic object or licence means no access. A failed check ends
            // Page_Load here.
            if (!ValidateUserAccess(null, !(TimeTrackLogic?.IsCloud() ?? false) ? (TimeTrackLogic?.fLicence?.ModuleExportation ?? false) : true)) return;

            loadLanguageResources();

            sap = new time.track.logic.SAP(TimeTrackLogic.Logic);

            if (!IsCallback && !IsPostBack)
            {
                LoadInitialData();
                // The pickers take the stored employee filter dates only on the first load, so
                // later postbacks keep whatever the user chose.
                ASPxDateEdit1.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
                ASPxDateEdit2.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;
            }
            else
            {
                // Rebinding from the stored table on every postback or callback keeps the last
                // result visible. Before any Consult the value is null and the grid is left
                // unbound.
                if (_finalresult30 != null)
                {
                    ASPxGridView1.DataSource = _finalresult30;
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
            PageHeaderLabel.Text = resources.Resources.Localization.Resx.SAPExportNightWork;
            ASPxLabel2.Text = resources.Resources.Localization.Resx.Employees + ":";
            ASPxLabel5.Text = resources.Resources.Localization.Resx.StartDate+":";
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
                // The full DateTime values are compared, so the same start and end date passes as
                // a one-day range.
                ShowAlertBox(resources.Resources.Localization.Resx.TheStartDateMayNotExceedTheEndDate, "Error", "");
                return;
            }
            #endregion

            if (_finalresult30 != null)
            {
                // Emptying the table in place leaves it with zero rows, so the first employee with
                // results replaces it with a fresh copy. If nobody returns rows, the grid shows
                // the empty table.
                _finalresult30.Rows.Clear();
            }

            loadData();

            ASPxGridView1.DataSource = _finalresult30;
            ASPxGridView1.DataBind();
        }

        /// <summary>
        /// Loads the data.
        /// </summary>
        private void loadData()
        {
            // getNightWork is called once per selected node, in tree order. Rows are appended
            // without removing duplicates.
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
            // The picker values are passed as they are, with no start-of-day or end-of-day
            // adjustment.
            DataTable datatableNightWork = sap.getNightWork(idEmployee, ASPxDateEdit1.Date, ASPxDateEdit2.Date);

            if (datatableNightWork != null && datatableNightWork.Rows.Count > 0)
            {
                // The first non-empty result is copied and becomes the stored table with its
                // columns. Later results are appended through ItemArray, which places values by
                // column position, so all results need the same column order.
                if (_finalresult30 == null || _finalresult30.Rows.Count == 0)
                {
                    _finalresult30 = datatableNightWork.Copy();
                }
                else
                {
                    // Merge Datatables
                    for (int i = 0; i < datatableNightWork.Rows.Count; i++)
                    {
                        _finalresult30.Rows.Add(datatableNightWork.Rows[i].ItemArray);
                    }
                }
            }
        }

        protected void ButtonCreate_Click(object sender, EventArgs e)
        {
            // Refuses to export before a Consult, or after one that returned no rows.
            if (_finalresult30 == null || _finalresult30.Rows.Count == 0)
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
                // The "N" format yields 32 hex digits and no hyphens, giving each export its own
                // folder name for both the path and the URL.
                string folder = Guid.NewGuid().ToString("N");
                string path = TimeTrackLogic.DownloadsPath + folder + Path.DirectorySeparatorChar;

                try
                {
                    Directory.CreateDirectory(path);
                }
                catch (Exception ex)
                {
                    // A failure is only logged. Execution continues to the file write.
                    Log.Error("", ex);
                }

                /*
                *  Files writed in the path
                */
                string nameFileNightWork= "7_TrabalhoNocturno.txt";
                // Concatenation requires DownloadsPath to end with a separator; the fixed name
                // goes in the export's own subfolder.
                sap.generateFileNightWork(path + nameFileNightWork, _finalresult30);

                // Open file automatically
                FileInfo file = new FileInfo(path + nameFileNightWork);
                // The file is opened in a new window only if it exists. The script is registered
                // under the key "OpenWindow", with script tags added.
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

                // Shown whenever no exception was thrown, even if the existence check failed.
                ShowAlertBox(resources.Resources.Localization.Resx.FileCreatedSuccess, "Success", "");

            }
            catch(Exception ex)
            {
                // Any exception from writing or locating the file is logged here and reported with
                // a generic error alert.
                Log.Error("Error exporting absences to SAP!", ex);
                ShowAlertBox(resources.Resources.Localization.Resx.ErrorCreatingFile + "!", "Error", "");
            }
        }
    }
}
