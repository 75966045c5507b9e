/*
 * Lists the selected employees' vacation periods for a chosen date range and exports them as a
 * tab-separated file for download. Consulting clears both result tables, adds rows for each
 * selected employee by merging that employee's consecutive vacation days into one period per row,
 * records an audit entry and binds the grid to the copy table. Creating the file reads the table
 * the grid is bound to, writes a header line, a blank line and one line per period, then opens the
 * file's download URL in a new window. The start and end dates are read from and saved back to the
 * filter dates in TimeTrackLogic.Logic.EmployeeDetails, so they reappear on the next first load.
 */
using System;
using System.IO;
using System.Text;
using System.Web;
using DevExpress.Web;
using System.Data;
using DataLayer;
using log4net;
using System.Web.UI.WebControls;
using time.track.logic;
using time.track.logic.Dtos;
using time.track.utils;
using System.Web.Services;
using System.Web.Script.Serialization;

namespace time.track_portal.ImportExport
{
    public partial class Meta4 : BasePageExtended
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Validate user access
            if (!ValidateUserAccess(module: (TimeTrackLogic?.IsCloud() ?? false) || (TimeTrackLogic?.fLicence?.ModuleExportation ?? false))) return;

            // Load language resources
            loadLanguageResources();

            // check if page load for first time
            if (!IsCallback && !IsPostBack)
            {
                // add usage audit
                AddViewPageAudit("META4");

                // On the first load the date pickers are restored from the filter dates that
                // ButtonImport_Click stores, so a range chosen earlier reappears.
                ASPxDateEdit1.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
                ASPxDateEdit2.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;

                // load initial data
                LoadInitialData();
            }
            else
            {
                // bind grid
                if (_finalresult9 != null)
                {
                    // On postbacks and callbacks the grid is rebound to _finalresult9 before any
                    // click handler runs, which is why BuildConfFile1 later finds that table as
                    // the grid's DataSource.
                    this.ASPxGridView1.DataSource = _finalresult9;
                    this.ASPxGridView1.DataBind();
                }
            }
        } //End Page_Load

        private void loadLanguageResources()
        {
            UpdateBreadcrumbText(time.track.resources.Resources.Localization.Resx.ImportExport, time.track.resources.Resources.Localization.Resx.META4);
            SetActiveMenuItems("ParentImportExport", "META4");

            ConfigureGridResources(ASPxGridView1);

            PageHeaderLabel.Text = time.track.resources.Resources.Localization.Resx.META4;
            // ASPxLabel1 labels the end-date picker ASPxDateEdit2, and ASPxLabel5 labels the
            // start-date picker ASPxDateEdit1.
            ASPxLabel1.Text = time.track.resources.Resources.Localization.Resx.EndDate + ":";
            ASPxLabel5.Text = time.track.resources.Resources.Localization.Resx.StartDate + ":";
            ASPxLabel2.Text = time.track.resources.Resources.Localization.Resx.Employees + ":";
            ButtonImport.Text = time.track.resources.Resources.Localization.Resx.Consult;
            ButtonCreate.Text = time.track.resources.Resources.Localization.Resx.CreateFile;
        }

        private void LoadInitialData()
        {
            BuildFinalTable();
        }

        /// <summary>
        /// Build First table
        /// </summary>
        private void BuildFinalTable()
        {
            // fill the result table
            _finalresult9 = new DataTable();
            // Every column except idColumn is text, so the dates from the vacation query are
            // stored and later written out as strings.
            _finalresult9.Columns.Add("idColumn", typeof(int));
            _finalresult9.Columns.Add("regType", typeof(string));
            _finalresult9.Columns.Add("numFunc", typeof(string));
            _finalresult9.Columns.Add("dateInit", typeof(string));
            _finalresult9.Columns.Add("dateEnd", typeof(string));
            _finalresult9.Columns.Add("typeF", typeof(string));
            _finalresult9.Columns.Add("name", typeof(string));

            // _finalresultForm6 has the same schema; AddEmployeeData replaces it with a copy of
            // _finalresult9, and that copy is what a consult binds to the grid.
            _finalresultForm6 = new DataTable();
            _finalresultForm6.Columns.Add("idColumn", typeof(int));
            _finalresultForm6.Columns.Add("regType", typeof(string));
            _finalresultForm6.Columns.Add("numFunc", typeof(string));
            _finalresultForm6.Columns.Add("dateInit", typeof(string));
            _finalresultForm6.Columns.Add("dateEnd", typeof(string));
            _finalresultForm6.Columns.Add("typeF", typeof(string));
            _finalresultForm6.Columns.Add("name", typeof(string));
        }

        protected void ButtonImport_Click(object sender, EventArgs e)
        {
            // An end date earlier than the start date is rejected before the filters are saved or
            // any data is loaded; equal dates are allowed.
            if (ASPxDateEdit2.Date < ASPxDateEdit1.Date)
            {
                ShowAlertBox(time.track.resources.Resources.Localization.Resx.TheStartDateMayNotExceedTheEndDate, "Error", "");
                return;
            }

            // Save dates
            TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = ASPxDateEdit1.Date;
            // The dates are saved only after the check above, so a rejected range never becomes
            // the remembered filter.
            TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = ASPxDateEdit2.Date;

            // Both tables are emptied before loading, because AddEmployeeData only ever adds rows.
            _finalresult9.Clear();
            // Clearing _finalresultForm6 matters when no employees are selected: AddEmployeeData
            // never runs, so without this the previous result would stay bound.
            _finalresultForm6.Clear();

            loadData();

            // Each audit message fills the same localized template with the module name, the
            // selection tree's displayed text and the two date strings as shown in the pickers.
            string webMessagePT = String.Format(time.track.logic.Shared.Rm_GetString("ConsultMoviments", "PT"), time.track.logic.Shared.Rm_GetString("META4", "PT"), SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);
            string webMessageEN = String.Format(time.track.logic.Shared.Rm_GetString("ConsultMoviments", "EN"), time.track.logic.Shared.Rm_GetString("META4", "EN"), SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);
            string webMessageFR = String.Format(time.track.logic.Shared.Rm_GetString("ConsultMoviments", "FR"), time.track.logic.Shared.Rm_GetString("META4", "FR"), SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);
            string webMessageES = String.Format(time.track.logic.Shared.Rm_GetString("ConsultMoviments", "ES"), time.track.logic.Shared.Rm_GetString("META4", "ES"), SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);

            TimeTrackLogic.Logic.Core.addSystemAudit("4a6e396f-1d89-4f5d-b315-097aa408b859", webMessagePT, webMessageEN, webMessageFR, webMessageES, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");

            // The alert is informational only; the grid is still bound below and shows an empty
            // table.
            if (_finalresultForm6.Rows.Count == 0)
            {
                ShowAlertBox(time.track.resources.Resources.Localization.Resx.NoDataToDisplayCheckIfHaveCodesParameterized, "Info", "");
            }

            ASPxGridView1.DataSource = _finalresultForm6;
            ASPxGridView1.DataBind();
        }

        private void loadData()
        {
            // Rows are appended in the order the selection tree returns the selected employees,
            // with one AddEmployeeData call each.
            var selectedNodesReport = SelectionTree.GetSelectedNodesReport();
            foreach (EmployeeReportDto node in selectedNodesReport)
            {
                AddEmployeeData(node.IdEmployees.ToString());
            }
        }

        private void AddEmployeeData(string idEmployee)
        {
            // idColumn restarts at zero for each employee, so it numbers the periods within one
            // employee rather than across the whole table.
            int idColumn = 0;
            //load vacations
            DataTable resV = TimeTrackLogic.Logic.DbMethods.GetEmployeeDatePeriodVacations(idEmployee, ASPxDateEdit1.Date.Date, ASPxDateEdit2.Date);
            // After joining, each row is one run of consecutive days, so a five-day vacation gives
            // one output row instead of five.
            resV = JoinVacationsPeriodes(resV);
            if (resV != null && resV.Rows.Count > 0 && resV.Rows.Count > 0)
            {
                for (int i = 0; i < resV.Rows.Count; i++)
                {
                    _finalresult9.Rows.Add();
                    _finalresult9.Rows[_finalresult9.Rows.Count - 1]["idColumn"] = idColumn;
                    //Meta4
                    _finalresult9.Rows[_finalresult9.Rows.Count - 1]["regType"] = "44";
                    _finalresult9.Rows[_finalresult9.Rows.Count - 1]["dateInit"] = resV.Rows[i]["startDate"];
                    _finalresult9.Rows[_finalresult9.Rows.Count - 1]["dateEnd"] = resV.Rows[i]["endDate"];
                    _finalresult9.Rows[_finalresult9.Rows.Count - 1]["numFunc"] = resV.Rows[i]["number"];
                    _finalresult9.Rows[_finalresult9.Rows.Count - 1]["name"] = resV.Rows[i]["emplName"];

                    // The old flag chooses the absence type: true gives "FE" and false gives "FA".
                    if (Convert.ToBoolean(resV.Rows[i]["old"]))
                    {
                        _finalresult9.Rows[_finalresult9.Rows.Count - 1]["typeF"] = "FE";
                    }
                    else
                    {
                        _finalresult9.Rows[_finalresult9.Rows.Count - 1]["typeF"] = "FA";
                    }

                    idColumn++;

                }
            }

            // Copying after every employee leaves _finalresultForm6 holding the rows of all
            // employees processed so far, so after the last call both tables have the same
            // content.
            _finalresultForm6 = _finalresult9.Copy();


        } //end AddEmployeeData

        /// <summary>
        /// Merges adjacent rows into periods. A row joins the current run only if its date is
        /// exactly one day after the run's last date and its old flag and employee id match;
        /// otherwise the run is written out and a new run starts from that row. Only neighbouring
        /// rows are compared, so the input must already be ordered by employee and date. Example:
        /// days 1, 2, 3 and 5 of a month with the same flag give 1 to 3 with count 2, then 5 to 5
        /// with count 0.
        /// </summary>
        private DataTable JoinVacationsPeriodes(DataTable resV)
        {
            DataTable dtResult = resV.Clone();
            if (resV != null && resV.Rows.Count > 0)
            {
                // All fields except the dates and count are taken from the first row of each run.
                string idEmployees = resV.Rows[0]["idEmployees"].ToString();
                string idVacations = resV.Rows[0]["idVacations"].ToString();
                DateTime startDate = Convert.ToDateTime(resV.Rows[0]["startDate"]);

                string observations = resV.Rows[0]["observations"].ToString();
                int number = Convert.ToInt32(resV.Rows[0]["number"]);
                string emplName = resV.Rows[0]["emplName"].ToString();
                string depName = resV.Rows[0]["depName"].ToString();
                var old = Convert.ToBoolean(resV.Rows[0]["old"]);

                var startDateTemp = startDate;

                int count = 0;
                for (int i = 1; i < resV.Rows.Count; i++)
                {
                    var dat = Convert.ToDateTime(resV.Rows[i]["startDate"]);

                    var old2 = Convert.ToBoolean(resV.Rows[i]["old"]);

                    string idEmployees2 = resV.Rows[i]["idEmployees"].ToString();
                    // Comparing .Date values ignores any time of day stored in startDate.
                    if (startDateTemp.Date.AddDays(1) == dat.Date && old == old2 && idEmployees == idEmployees2)
                    {
                        count++;
                        startDateTemp = dat;
                    }
                    else
                    {
                        // Values are added by position, so their order must follow the column
                        // order of the table returned by GetEmployeeDatePeriodVacations;
                        // startDateTemp, the last day of the run, fills the fourth position.
                        dtResult.Rows.Add(idEmployees, idVacations, startDate, startDateTemp, observations, number, emplName, depName, count, old);
                        idEmployees = resV.Rows[i]["idEmployees"].ToString();
                        idVacations = resV.Rows[i]["idVacations"].ToString();
                        startDate = Convert.ToDateTime(resV.Rows[i]["startDate"]);
                        observations = resV.Rows[i]["observations"].ToString();
                        number = Convert.ToInt32(resV.Rows[i]["number"]);
                        emplName = resV.Rows[i]["emplName"].ToString();
                        depName = resV.Rows[i]["depName"].ToString();
                        old = Convert.ToBoolean(resV.Rows[i]["old"]);
                        startDateTemp = startDate;
                        count = 0;
                    }

                }
                // The last run is never closed inside the loop, so it is written here; a
                // single-row input produces one row with count 0.
                dtResult.Rows.Add(idEmployees, idVacations, startDate, startDateTemp, observations, number, emplName, depName, count, old);
            }
            return dtResult;
        }

        protected void ButtonCreate_Click(object sender, EventArgs e)
        {
            // The check uses _finalresult9, and BuildConfFile1 writes from the grid's DataSource,
            // which Page_Load sets to that same table on this postback.
            if (_finalresult9.Rows.Count == 0)
            {
                ShowAlertBox(time.track.resources.Resources.Localization.Resx.TheTableHasNoData, "Error", "");
                return;
            }
            BuildConfFile1();
        }

        private void BuildConfFile1()
        {
            try
            {
                string ficheiro = string.Empty;
                // Formatar nome do ficheiro
                ficheiro = "META4" + DateTime.Now.ToString("yyyy_MM_dd_HH_mm") + "_" + Guid.NewGuid().ToString("N") + ".xls";
                string filename = Path.Combine(TimeTrackLogic.DownloadsPath, ficheiro);
                time.track.logic.Utils.EnsureDirectoryExists(filename);
                StreamWriter sw = new StreamWriter(filename, false, System.Text.Encoding.GetEncoding(1252));
                try //try create file
                {
                    // add export audit
                    string webMessagePT = String.Format(time.track.logic.Shared.Rm_GetString("ExportFilesIntegration", "PT"), "META4");
                    string webMessageEN = String.Format(time.track.logic.Shared.Rm_GetString("ExportFilesIntegration", "EN"), "META4");
                    string webMessageFR = String.Format(time.track.logic.Shared.Rm_GetString("ExportFilesIntegration", "FR"), "META4");
                    string webMessageES = String.Format(time.track.logic.Shared.Rm_GetString("ExportFilesIntegration", "ES"), "META4");
                    TimeTrackLogic.Logic.Core.addSystemAudit("4a6e396f-1d89-4f5d-b315-097aa408b859", webMessagePT, webMessageEN, webMessageFR, webMessageES, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");
                    DataTable dt = (DataTable)ASPxGridView1.DataSource;
                    string strLine;
                    // Headers
                    strLine = time.track.resources.Resources.Localization.Resx.Society;
                    strLine = strLine + '\t';
                    // Any º character is stripped from the employee-number caption before it is
                    // written.
                    strLine = strLine + time.track.resources.Resources.Localization.Resx.NoEmployee.Replace("º", "");
                    strLine = strLine + '\t';
                    strLine = strLine + time.track.resources.Resources.Localization.Resx.Name;
                    strLine = strLine + '\t';
                    strLine = strLine + time.track.resources.Resources.Localization.Resx.StartDate;
                    // Each date header is followed by two tabs, which leaves an empty column after
                    // it; the data lines use the same double tabs so values stay under their
                    // headers.
                    strLine = strLine + '\t' + '\t';
                    strLine = strLine + time.track.resources.Resources.Localization.Resx.EndDate;
                    strLine = strLine + '\t' + '\t';
                    strLine = strLine + time.track.resources.Resources.Localization.Resx.AbsenceType;

                    sw.WriteLine(strLine);

                    strLine = String.Empty;

                    // An empty line separates the header from the data lines.
                    sw.WriteLine(strLine);

                    // The "Society" column is filled with regType, which is always "44" for rows
                    // built in AddEmployeeData.
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        strLine = dt.Rows[i]["regType"].ToString();
                        strLine = strLine + '\t';
                        strLine = strLine + dt.Rows[i]["numFunc"].ToString();
                        strLine = strLine + '\t';
                        strLine = strLine + dt.Rows[i]["name"].ToString();
                        strLine = strLine + '\t';
                        strLine = strLine + dt.Rows[i]["dateInit"].ToString();
                        strLine = strLine + '\t' + '\t';
                        strLine = strLine + dt.Rows[i]["dateEnd"].ToString();
                        strLine = strLine + '\t' + '\t';
                        strLine = strLine + dt.Rows[i]["typeF"].ToString();
                        sw.WriteLine(strLine);

                        strLine = String.Empty;

                    }

                    FileInfo file = new FileInfo(filename);
                    if (file.Exists)
                    {
                        // The download URL is the configured downloads URL plus the bare file
                        // name. A startup script opens it in a new browser window.
                        var url = TimeTrackLogic.DownloadsUrl + file.Name;
                        System.Web.UI.ScriptManager.RegisterStartupScript(this, this.GetType(), "OpenWindow", "window.open('" + url + "','_blank');", true);
                    }

                    ShowAlertBox(time.track.resources.Resources.Localization.Resx.FileCreatedSuccess, "Success", "");

                    dt?.Dispose();
                }

                catch (Exception ex)
                {
                    time.track.utils.Shared.Log.Error("BuildConfFile1", ex);
                    ShowAlertBox(time.track.resources.Resources.Localization.Resx.ErrorCreatingFile, "Error", "");
                }

                // Closing sits after the inner catch, so the writer is closed both when writing
                // succeeds and when its exception has been logged and reported.
                if (sw != null)
                    sw.Close();
            }
            catch (Exception fileEx)
            {
                // The outer handler covers failures before writing starts, such as building the
                // path, creating the directory or opening the writer. These get the same log entry
                // and error message as failures while writing.
                time.track.utils.Shared.Log.Error("BuildConfFile1", fileEx);
                ShowAlertBox(time.track.resources.Resources.Localization.Resx.ErrorCreatingFile, "Error", "");
            }
        }
    }
}
