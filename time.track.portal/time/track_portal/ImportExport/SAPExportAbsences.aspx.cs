/*
 * Lists the absences of the employees picked in the selection tree over a chosen date range, then
 * writes them to a downloadable text file. A consult click builds a six-column table in session,
 * fills it with one getAbsences call per employee and binds it to the grid. Later postbacks and
 * grid callbacks rebind that same session table. The create click needs the table to hold rows,
 * then has the SAP helper write it into a new folder under the downloads path and opens the file's
 * URL in a new browser window.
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
    public partial class SAPExportAbsences : BasePageExtended
    {
        /// <summary>
        /// Built again in every Page_Load after the access check, because page fields do not
        /// survive from one request to the next.
        /// </summary>
        private SAP sap;

        /// <summary>
        /// Result table kept in session under its own key, so it outlives the request that filled
        /// it; every read goes back to the session store.
        /// </summary>
        public DataTable _finalresult26
        {
            get { return GetSessionValue<DataTable>("_finalresult26"); }
            set { SetSessionValue("_finalresult26", value); }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // The page opens only in the cloud edition or when the licence has the exportation
            // module; a missing logic object or licence counts as false, and a refused check skips
            // the rest of the load.
            if (!ValidateUserAccess(null, (TimeTrackLogic?.IsCloud() ?? false) || (TimeTrackLogic?.fLicence?.ModuleExportation ?? false))) return;

            loadLanguageResources();
            sap = new SAP(TimeTrackLogic.Logic);

            // On the first plain request the date editors take the user's stored filter range; on
            // postbacks and callbacks the grid is rebound from session so it keeps showing the
            // consulted rows.
            if (!IsCallback && !IsPostBack)
            {
                LoadInitialData();
                ASPxDateEdit1.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
                ASPxDateEdit2.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;
            }
            else
            {
                if (_finalresult26 != null)
                {
                    ASPxGridView1.DataSource = _finalresult26;
                    ASPxGridView1.DataBind();
                }
            }
        }

        private void loadLanguageResources()
        {
            UpdateBreadcrumbText(time.track.resources.Resources.Localization.Resx.ImportExport, "");
            SetActiveMenuItems("ParentImportExport", "");

            PageHeaderLabel.Text = time.track.resources.Resources.Localization.Resx.SAPExportAbsences;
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
           

            if (ASPxDateEdit2.Date < ASPxDateEdit1.Date)
            {
                ShowAlertBox(time.track.resources.Resources.Localization.Resx.TheStartDateMayNotExceedTheEndDate, "Error");
                return;
            }

            // A new table replaces any earlier result, so a second consult never appends to the
            // first. Rows copied in below are matched by position through ItemArray, so each
            // absence row must list its values in this column order; more values than columns
            // makes Rows.Add throw.
            _finalresult26 = new DataTable();
            _finalresult26.Columns.Add("rhEmployeeNumber", typeof(string));
            _finalresult26.Columns.Add("emplName", typeof(string));
            _finalresult26.Columns.Add("startDate", typeof(string));
            _finalresult26.Columns.Add("endDate", typeof(string));
            _finalresult26.Columns.Add("reasonName", typeof(string));
            _finalresult26.Columns.Add("codereason", typeof(string));

            loadData();

            ASPxGridView1.DataSource = _finalresult26;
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

            // The end is stretched to the last second of its day: an end at 00:00 becomes 23:59:59
            // of that same day, so absences on the final day are included when the editor holds no
            // time part.
            DataTable result = sap.getAbsences(idEmployee, ASPxDateEdit1.Date,  ASPxDateEdit2.Date.AddDays(1).AddSeconds(-1));

            if (result != null && result.Rows.Count > 0)
            {
                for (int i = 0; i < result.Rows.Count; i++)
                {
                    _finalresult26.Rows.Add(result.Rows[i].ItemArray);
                }
            }
        }

        protected void ButtonCreate_Click(object sender, EventArgs e)
        {
            // Covers both a page with no consult yet (null) and a consult whose employees had no
            // absences.
            if (_finalresult26 == null || _finalresult26.Rows.Count == 0)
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
                // A GUID in "N" format is 32 hex digits with no dashes, so each export gets its
                // own folder and a fixed file name from one export does not overwrite another's.
                string folder = Guid.NewGuid().ToString("N");
                string path = TimeTrackLogic.DownloadsPath + folder + Path.DirectorySeparatorChar;

                // try to create downloads directory            
                try { Directory.CreateDirectory(path); } catch (Exception ex) { Shared.Log.Error("", ex); }
                // The file name is fixed, and each export writes it to its own subfolder of the
                // downloads folder.
                string file_ausencias = "3_ausencias.txt";
                sap.generateFileAbsences(path + file_ausencias, _finalresult26);
                FileInfo info = new FileInfo(path + file_ausencias);
                // The download window opens only when the file is on disk; the URL reuses the
                // folder name with a forward slash because it is a web path, not a file path.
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
