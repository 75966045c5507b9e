/*
 * Lists extra hours for the employees picked in the selection tree between two dates, keeps only
 * those on days whose work resume is closed, and writes them to a downloadable text file. A
 * consult click checks the range, empties the session table, and for each employee fetches the
 * extra hours, then checks every row's day against GetWorkResume before adding it. The grid is
 * bound to the session table and rebound from it on postbacks and callbacks. The create click
 * needs rows, then has the SAP helper write them into a new folder under the downloads path and
 * opens the file's URL.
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
    public partial class SAPExportExtraHours : BasePageExtended
    {
        /// <summary>
        /// Recreated on each request after the access check, since page fields do not carry over
        /// between requests.
        /// </summary>
        private SAP sap;

        /// <summary>
        /// Session-backed result table, read again from the session store on every access.
        /// </summary>
        public DataTable _finalresult29
        {
            get { return GetSessionValue<DataTable>("_finalresult29"); }
            set { SetSessionValue("_finalresult29", value); }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // Open only in the cloud edition or with the exportation module licensed; a missing
            // logic object or licence counts as false.
            if (!ValidateUserAccess(null, (TimeTrackLogic?.IsCloud() ?? false) || (TimeTrackLogic?.fLicence?.ModuleExportation ?? false))) return;

            loadLanguageResources();
            sap = new SAP(TimeTrackLogic.Logic);

            // The first plain request seeds the editors from the user's stored filter range; later
            // requests rebind the saved rows.
            if (!IsCallback && !IsPostBack)
            {
                LoadInitialData();
                ASPxDateEdit1.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
                ASPxDateEdit2.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;
            }
            else
            {
                if (_finalresult29 != null)
                {
                    ASPxGridView1.DataSource = _finalresult29;
                    ASPxGridView1.DataBind();
                }
            }
        }

        private void loadLanguageResources()
        {
            UpdateBreadcrumbText(time.track.resources.Resources.Localization.Resx.ImportExport, "");
            SetActiveMenuItems("ParentImportExport", "");

            PageHeaderLabel.Text = time.track.resources.Resources.Localization.Resx.SAPExportExtraHours;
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

            // Equal dates pass; only an end before the start is refused, leaving the session table
            // as it was.
            if (ASPxDateEdit2.Date < ASPxDateEdit1.Date)
            {
                ShowAlertBox(time.track.resources.Resources.Localization.Resx.TheStartDateMayNotExceedTheEndDate, "Error");
                return;
            }

            // Emptying leaves a zero-row table, so the first employee's approved rows take its
            // place.
            if (_finalresult29 != null)
            {
                _finalresult29.Rows.Clear();
            }

            loadData();

            ASPxGridView1.DataSource = _finalresult29;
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

        /// <summary>
        /// Worked range: an end editor value at 14:30 loses its time through .Date, then one day
        /// minus one second gives 23:59:59 of that same day, while the start falls to 00:00:00.
        /// </summary>
        private void AddEmployeeData(string idEmployee)
        {
            // Remove o time do begin date e remove time do end date + AddDays(1).AddSecond(-1) => para obter os registos dentro destas dates as horas dentro das datas
            DataTable result = sap.getExtraHours(idEmployee, ASPxDateEdit1.Date.Date, ASPxDateEdit2.Date.Date.AddDays(1).AddSeconds(-1));

            // Rows are filtered into a clone of the result, which has the same columns and no
            // rows, so approved rows copy across by position.
            if (result != null && result.Rows.Count > 0)
            {

                // Vais remover as datas que não tenham aprovação => Nao tendo aprovação não exporto isso a SAP
                DataTable result_com_aprovação = result.Clone();
                for (int i = 0; i < result.Rows.Count; i++)
                {
                    // Each row's "date" value fixes the single day, 00:00:00 to 23:59:59, whose
                    // work resume is looked up.
                    DateTime date = Convert.ToDateTime(result.Rows[i]["date"]);

                    DateTime start = new DateTime(date.Year, date.Month, date.Day, 0, 0, 0);
                    DateTime end = new DateTime(date.Year, date.Month, date.Day, 23, 59, 59);

                    // One database call per extra-hours row: three rows on the same day query that
                    // day's resume three times.
                    DataTable workresume = TimeTrackLogic.Logic.DbMethods.GetWorkResume(start, end, idEmployee, "", false, false, false, false, false, false);
                    // A day with no work resume row drops its extra hours just as an open day
                    // does.
                    if (workresume != null && workresume.Rows.Count > 0)
                    {
                        // A "closed" value Convert.ToBoolean cannot handle, such as DBNull,
                        // throws; the empty catch swallows it and the row is left out.
                        try
                        {
                            // The day's own work resume row (its first) tells whether it is closed.
                            bool aprovado = Convert.ToBoolean(workresume.Rows[0]["closed"]);
                            if (aprovado)
                            {
                                result_com_aprovação.Rows.Add(result.Rows[i].ItemArray);
                            }
                        }
                        catch
                        {
                        }
                    }
                } 
                

                // Example: if the first employee's rows are all unapproved, the session table
                // becomes an empty copy; because its count is still zero, the next employee with
                // approved rows replaces it instead of appending.
                if (_finalresult29 == null || _finalresult29.Rows.Count == 0)
                {
                    _finalresult29 = result_com_aprovação.Copy();
                }
                else
                {
                    for (int i = 0; i < result_com_aprovação.Rows.Count; i++)
                    {
                        // Later employees' approved rows are appended by position, so column order
                        // must match the first result.
                        _finalresult29.Rows.Add(result_com_aprovação.Rows[i].ItemArray);
                    }
                }
            }
        }

        protected void ButtonCreate_Click(object sender, EventArgs e)
        {
            // Covers a page with no consult yet and a consult where no extra hours fell on closed
            // days.
            if (_finalresult29 == null || _finalresult29.Rows.Count == 0)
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
                string file_ausencias = "6_TrabalhoSuplementar.txt";
                // A throw while writing goes to the outer catch, which logs it and shows the error
                // alert instead of the success one.
                sap.generateFileExtraHours(path + file_ausencias, _finalresult29);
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
