/*
 * Lists vacation quota rows for the employees picked in the selection tree for one year and writes
 * them to a downloadable text file. A consult click empties the session table, fills it with one
 * getVacations call per employee and binds it to the grid. Postbacks and callbacks rebind the
 * saved rows from session. The create click needs rows, then has the SAP helper write them into a
 * new folder under the downloads path and opens the file's URL in a new window.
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
    public partial class SAPExportContingentes : BasePageExtended
    {
        /// <summary>
        /// Recreated on each request after the access check, since page fields do not carry over
        /// between requests.
        /// </summary>
        private SAP sap;

        /// <summary>
        /// Session-backed result table, read again from the session store on every access.
        /// </summary>
        public DataTable _finalresult28
        {
            get { return GetSessionValue<DataTable>("_finalresult28"); }
            set { SetSessionValue("_finalresult28", value); }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // Open only in the cloud edition or with the exportation module licensed; a missing
            // logic object or licence counts as false.
            if (!ValidateUserAccess(null, (TimeTrackLogic?.IsCloud() ?? false) || (TimeTrackLogic?.fLicence?.ModuleExportation ?? false))) return;

            loadLanguageResources();
            sap = new SAP(TimeTrackLogic.Logic);

            if (!IsCallback && !IsPostBack)
            {
                LoadInitialData();
                // Building the date from year, month and day drops the time part, so both editors
                // start on today at midnight.
                ASPxDateEdit1.Date = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day); // Vais exportar o ano ateul
                ASPxDateEdit2.Date = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
            }
            else
            {
                // Postbacks and callbacks rebind the saved rows so the grid keeps showing the last
                // consult.
                if (_finalresult28 != null)
                {
                    ASPxGridView1.DataSource = _finalresult28;
                    ASPxGridView1.DataBind();
                }
            }
        }

        private void loadLanguageResources()
        {
            UpdateBreadcrumbText(time.track.resources.Resources.Localization.Resx.ImportExport, "");
            SetActiveMenuItems("ParentImportExport", "");

            PageHeaderLabel.Text = time.track.resources.Resources.Localization.Resx.SAPExportContingentes;
            ASPxLabel2.Text = time.track.resources.Resources.Localization.Resx.Employees + ":";
            ASPxLabel5.Text = time.track.resources.Resources.Localization.Resx.StartDate + ":";

            ButtonImport.Text = time.track.resources.Resources.Localization.Resx.Consult;
            ButtonCreate.Text = time.track.resources.Resources.Localization.Resx.CreateFile;


            ConfigureGridResources(ASPxGridView1);
        }

        private void LoadInitialData()
        {
        }

        protected void ButtonImport_Click(object sender, EventArgs e)
        {

            // Emptying leaves a zero-row table, so the first employee with data below replaces it
            // with a fresh copy.
            if (_finalresult28 != null)
            {
                _finalresult28.Rows.Clear();
            }

            loadData();

            ASPxGridView1.DataSource = _finalresult28;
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
            // Only the start editor's year reaches the helper, so any start date in year N asks
            // each employee's data for year N, whatever the day or month.
            DataTable result = sap.getVacations(idEmployee, ASPxDateEdit1.Date.Year); // Vais exportar o ano ateul

            if (result != null && result.Rows.Count > 0)
            {
                // Example: employees A with 4 rows and B with 2 rows give a copy of A's four rows,
                // then B's two appended, six in all. A null or empty result changes nothing, and
                // rows are copied by position, so column order must match.
                if (_finalresult28 == null || _finalresult28.Rows.Count == 0)
                {
                    _finalresult28 = result.Copy();
                }
                else
                {
                    for (int i = 0; i < result.Rows.Count; i++)
                    {
                        _finalresult28.Rows.Add(result.Rows[i].ItemArray);
                    }
                }
            }
        }

        protected void ButtonCreate_Click(object sender, EventArgs e)
        {
            // Covers a page with no consult yet and a consult that found no rows for any employee.
            if (_finalresult28 == null || _finalresult28.Rows.Count == 0)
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
                // A 32-digit "N" format GUID gives each export its own folder for the fixed file
                // name.
                string folder = Guid.NewGuid().ToString("N");
                string path = TimeTrackLogic.DownloadsPath + folder + Path.DirectorySeparatorChar;

                // try to create downloads directory            
                try { Directory.CreateDirectory(path); } catch (Exception ex) { Shared.Log.Error("", ex); }
                // The file name is fixed, and each export writes it to its own subfolder.
                // DownloadsPath must already end with a separator.
                string file_ausencias = "5_contigentes.txt";
                sap.generateFileVacations(path + file_ausencias, _finalresult28);
                FileInfo info = new FileInfo(path + file_ausencias);
                // A URL is built only for a file that exists, joining folder and file name with
                // "/" as a web path.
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
