/*
 * Lists the schedule changes of the employees picked in the selection tree between two dates, then
 * writes them to a downloadable text file. A consult click checks the range, empties the session
 * table, fills it with one getChangeSchedule call per employee and binds it to the grid. Postbacks
 * and callbacks rebind the saved rows from session. The create click needs rows, then has the SAP
 * helper write them into a new folder under the downloads path and opens the file's URL in a new
 * window.
 */
using DevExpress.Web;
using System;
using System.Collections.Generic;
using System.Data;
using System.Web.UI;

using time.track.logic;
using time.track.logic.Dtos;

using System.IO;

using DevExpress.Data;
using System.Windows.Forms;
using System.Web.UI.WebControls;
using time.track.utils;
using Shared = time.track.utils.Shared;

namespace time.track_portal.ImportExport
{
    public partial class SAPExportChangeSchedule : BasePageExtended
    {
        /// <summary>
        /// Recreated on each request after the access check, since page fields do not carry over
        /// between requests.
        /// </summary>
        private SAP sap;

        /// <summary>
        /// Session-backed result table, read again from the session store on every access.
        /// </summary>
        public DataTable _finalresult25
        {
            get { return GetSessionValue<DataTable>("_finalresult25"); }
            set { SetSessionValue("_finalresult25", value); }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // Open only in the cloud edition or with the exportation module licensed; a missing
            // logic object or licence counts as false.
            if (!ValidateUserAccess(null, (TimeTrackLogic?.IsCloud() ?? false) || (TimeTrackLogic?.fLicence?.ModuleExportation ?? false))) return;

            loadLanguageResources();
            sap = new SAP(TimeTrackLogic.Logic);

            // The first plain request seeds both editors from the user's stored filter range;
            // later requests only rebind saved rows.
            if (!IsCallback && !IsPostBack)
            {
                LoadInitialData();
                ASPxDateEdit1.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
                ASPxDateEdit2.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;
            }
            else
            {
                if (_finalresult25 != null)
                {
                    ASPxGridView1.DataSource = _finalresult25;
                    ASPxGridView1.DataBind();
                }
            }
        }

        private void loadLanguageResources()
        {
            UpdateBreadcrumbText(time.track.resources.Resources.Localization.Resx.ImportExport, "");
            SetActiveMenuItems("ParentImportExport", "");

            PageHeaderLabel.Text = time.track.resources.Resources.Localization.Resx.SAPExportChangeSchedule;
            ASPxLabel2.Text = time.track.resources.Resources.Localization.Resx.Employees + ":";
            ASPxLabel5.Text = time.track.resources.Resources.Localization.Resx.StartDate + ":";
            ASPxLabel1.Text = time.track.resources.Resources.Localization.Resx.EndDate + ":";

            ButtonImport.Text = time.track.resources.Resources.Localization.Resx.Consult;
            ButtonCreate.Text = time.track.resources.Resources.Localization.Resx.CreateFile;


            ConfigureGridResources(ASPxGridView1);
        }

        private void LoadInitialData()
        {
        }

        protected void ButtonImport_Click(object sender, EventArgs e)
        {

            // Equal dates pass; only an end before the start is refused, and the session table is
            // left as it was.
            if (ASPxDateEdit2.Date < ASPxDateEdit1.Date)
            {
                ShowAlertBox(time.track.resources.Resources.Localization.Resx.TheStartDateMayNotExceedTheEndDate, "Error");
                return;
            }

            // Emptying leaves a zero-row table, so the first employee below takes its place rather
            // than being appended after old rows.
            if (_finalresult25 != null)
            {
                _finalresult25.Rows.Clear();
            }

            loadData();

            ASPxGridView1.DataSource = _finalresult25;
            ASPxGridView1.DataBind();
        }

        private void loadData()
        {
            List<EmployeeReportDto> list = SelectionTree.GetSelectedNodesReport();

            foreach (EmployeeReportDto d in list)
            {
                AddEmployeeData(d.IdEmployees.ToString());
            }
        }

        private void AddEmployeeData(string idEmployee)
        {
            // Both editor values go to the helper as they are, with no end-of-day stretch. The
            // first employee's table itself becomes the session table, not a copy. If it has zero
            // rows, the next employee replaces it again; later rows are added by position, so
            // every result must share the first one's column order.
            DataTable result = sap.getChangeSchedule(idEmployee, ASPxDateEdit1.Date, ASPxDateEdit2.Date);


            // The first employee's rows set the session table; the next employees' rows are added to it.
            if (_finalresult25 == null || _finalresult25.Rows.Count == 0) _finalresult25 = result;
            else foreach (DataRow row in result.Rows) _finalresult25.Rows.Add(row.ItemArray);
            
        }

        protected void ButtonCreate_Click(object sender, EventArgs e)
        {
            // Covers a page with no consult yet and a consult whose employees had no schedule
            // changes.
            if (_finalresult25 == null || _finalresult25.Rows.Count == 0)
            {
                ShowAlertBox(time.track.resources.Resources.Localization.Resx.TheTableHasNoData, "Error");
                return;
            }

            BuildConfFile1();
        }

        private void BuildConfFile1()
        {
            try
            {
                // The "N" format GUID is 32 hex digits with no dashes, giving each export its own
                // folder for the fixed file name.
                string folder = Guid.NewGuid().ToString("N");
                string path = TimeTrackLogic.DownloadsPath + folder + Path.DirectorySeparatorChar;

                // try to create downloads directory            
                try { Directory.CreateDirectory(path); } catch (Exception ex) { Shared.Log.Error("", ex); }
                // The file name is fixed, and each export writes it to its own subfolder.
                // DownloadsPath must already end with a separator.
                string file_ausencias = "2_Subst.txt";
                // A throw while writing goes to the outer catch, which logs it and shows the error
                // alert instead of the success one.
                sap.generateFileChangeSchedule(path + file_ausencias, _finalresult25);
                FileInfo info = new FileInfo(path + file_ausencias);
                // A URL is built only for a file that exists, with "/" as the web separator
                // between folder and file name.
                if ((info.Exists))
                {
                    string url = TimeTrackLogic.DownloadsUrl + folder + "/" + info.Name;
                    ScriptManager.RegisterStartupScript(this, GetType(), "OpenWindow", "window.open('" + url + "','_blank');", true);

                }

                ShowAlertBox(time.track.resources.Resources.Localization.Resx.FileCreatedSuccess, "Success");
            }
            catch (Exception ex)
            {
                Shared.Log.Error("Error exporting absences to SAP!", ex);
                ShowAlertBox(time.track.resources.Resources.Localization.Resx.ErrorCreatingFile + "!", "Error");
            }
        }
    }
}
