/*
 * Builds a monthly export of overtime and absence hours for the employees picked in SelectionTree.
 * It shows the result in a grid and writes it as a fixed-width text file for download.
 * ButtonImport_Click stores the chosen dates, refills two parallel DataTables through loadData and
 * AddEmployeeData, and binds _finalresult4 to the grid. On every later postback Page_Load binds
 * that table again, and BuildConfFile1 depends on this because it reads the rows back from the
 * grid's DataSource. Both the consult and the file creation write a system audit entry in four
 * languages.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using DevExpress.Web;
using time.track.logic;
using time.track.logic.Dtos;
using time.track.resources.Resources.Localization;

using Shared = time.track.utils.Shared;
namespace time.track_portal.ImportExport
{
    public partial class WinGSL : BasePageExtended
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Cloud installs always get access. Otherwise the licence's export module flag
            // decides, and a null TimeTrackLogic or licence yields false.
            bool? userAccess = TimeTrackLogic?.IsCloud() == true ? true : TimeTrackLogic?.fLicence?.ModuleExportation ?? false;

            if (!ValidateUserAccess(null, userAccess))
                return;

            loadLanguageResources();

            if (IsCallback == false && IsPostBack == false)
            {
                AddViewPageAudit("WinGSL", "");

                // These dates come from EmployeeDetails, where ButtonImport_Click stores them, so
                // a new visit reopens with the last consulted range.
                this.ASPxDateEdit1.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
                this.ASPxDateEdit2.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;

                // Only the empty column layout is created here; rows are added when the user
                // consults.
                this.LoadInitialData();
            }
            else
            {
                // A control's DataSource is not kept between requests. The last consulted table is
                // therefore bound again on every postback and callback, and the file export reads
                // its rows from this binding.
                if (_finalresult4 != null)
                {
                    this.ASPxGridView1.DataSource = _finalresult4;
                    this.ASPxGridView1.DataBind();
                }
            }
        }

        private void loadLanguageResources()
        {
            this.UpdateBreadcrumbText(Resx.ImportExport, "WinGSL");
            this.SetActiveMenuItems("ParentImportExport", "WinGSL");
            this.ConfigureGridResources(ASPxGridView1);

            this.PageHeaderLabel.Text = "WinGSL";
            this.ASPxLabel1.Text = Resx.EndDate + ":";
            this.ASPxLabel5.Text = Resx.StartDate + ":";
            this.ASPxLabel2.Text = Resx.Employees + ":";
            this.ButtonImport.Text = Resx.Consult;
            this.ButtonCreate.Text = Resx.CreateFile;
        }

        private void LoadInitialData()
        {
            BuildFinalTable();
        }

        /// <summary>
        /// Both tables get the same seven columns, all strings except the integer idColumn, so
        /// formatted values such as "0042" keep their leading zeros.
        /// </summary>
        private void BuildFinalTable()
        {
            //Preenche os campo do DataTable que irá ser adicionado as linhas da tabela de resultado!
            _finalresult4 = new DataTable();
            _finalresult4.Columns.Add("idColumn", typeof(System.Int32));
            _finalresult4.Columns.Add("regType", typeof(System.String));
            _finalresult4.Columns.Add("ref", typeof(System.String));
            _finalresult4.Columns.Add("numFunc", typeof(System.String));
            _finalresult4.Columns.Add("year", typeof(System.String));
            _finalresult4.Columns.Add("month", typeof(System.String));
            _finalresult4.Columns.Add("nHoras", typeof(System.String));

            // AddEmployeeData adds the same rows to _finalresultForm2 as to _finalresult4. Only
            // _finalresult4 is bound to the grid and exported.
            _finalresultForm2 = new DataTable();
            _finalresultForm2.Columns.Add("idColumn", typeof(System.Int32));
            _finalresultForm2.Columns.Add("regType", typeof(System.String));
            _finalresultForm2.Columns.Add("ref", typeof(System.String));
            _finalresultForm2.Columns.Add("numFunc", typeof(System.String));
            _finalresultForm2.Columns.Add("year", typeof(System.String));
            _finalresultForm2.Columns.Add("month", typeof(System.String));
            _finalresultForm2.Columns.Add("nHoras", typeof(System.String));
        }

        protected void ButtonImport_Click(object sender, EventArgs e)
        {
            // Rejects an end date before the start; equal dates pass.
            if (this.ASPxDateEdit2.Date < this.ASPxDateEdit1.Date)
            {
                ShowAlertBox(Resx.TheStartDateMayNotExceedTheEndDate, "Error");
                return;
            }

            // Saved so that later first loads of the page start from this range.
            this.TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = this.ASPxDateEdit1.Date;
            this.TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = this.ASPxDateEdit2.Date;

            // Clear drops the earlier rows but keeps the columns, so a repeated consult does not
            // append to the previous result.
            _finalresult4.Clear();
            _finalresultForm2.Clear();
            loadData();

            string logPT = string.Format(Shared.Rm_GetString("ConsultMoviments", "PT"), "WinGSL", this.SelectionTree.DdNodes.Text, this.ASPxDateEdit1.Text, this.ASPxDateEdit2.Text);
            string logEN = string.Format(Shared.Rm_GetString("ConsultMoviments", "EN"), "WinGSL", this.SelectionTree.DdNodes.Text, this.ASPxDateEdit1.Text, this.ASPxDateEdit2.Text);
            string logFR = string.Format(Shared.Rm_GetString("ConsultMoviments", "FR"), "WinGSL", this.SelectionTree.DdNodes.Text, this.ASPxDateEdit1.Text, this.ASPxDateEdit2.Text);
            string logES = string.Format(Shared.Rm_GetString("ConsultMoviments", "ES"), "WinGSL", this.SelectionTree.DdNodes.Text, this.ASPxDateEdit1.Text, this.ASPxDateEdit2.Text);
            // Every language uses the same audit id and message key; only the resource culture
            // changes.
            TimeTrackLogic.Logic.Core.addSystemAudit("4a6e396f-1d89-4f5d-b315-097aa408b859", logPT, logEN, logFR, logES, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");

            // The grid is bound even when the table is empty, so rows from an earlier consult
            // disappear.
            if (_finalresult4.Rows.Count == 0)
            {
                ShowAlertBox(Resx.NoDataToDisplayCheckIfHaveCodesParameterized, "Info");
            }

            this.ASPxGridView1.DataSource = _finalresult4;
            this.ASPxGridView1.DataBind();
        }

        /// <summary>
        /// Rows are added one selected node at a time, in the order GetSelectedNodesReport returns
        /// them, with the employee id passed as a string.
        /// </summary>
        private void loadData()
        {
            //Select Selected Node
            List<EmployeeReportDto> empList = this.SelectionTree.GetSelectedNodesReport();

            foreach (EmployeeReportDto selectedNodeInfo in empList)
            {
                AddEmployeeData(selectedNodeInfo.IdEmployees.ToString());
            }

            DataTable orderByTable = _finalresultForm2.Clone();
            foreach (DataRow row in orderByTable.Select("", "numFunc ASC"))
            {
                _finalresultForm2.Rows.Add(row.ItemArray);
            }
        }

        /// <summary>
        /// For one employee, adds at most one overtime row ("H") and one absence row ("F") per
        /// absence code to both tables. The count starts at 0 for each employee, so idColumn
        /// restarts for every employee.
        /// </summary>
        private void AddEmployeeData(string idEmployee)
        {
            int count = 0;
            //Select workResume de horas extraordinária
            DataTable workResume = TimeTrackLogic.Logic.DbMethods.GetWorkResume(this.ASPxDateEdit1.Date, this.ASPxDateEdit2.Date.Date.AddDays(1).AddSeconds(-1), idEmployee, "", false, false, true, true, false, false);

            if (workResume != null)
            {
                // Verifica se o funcionário teve horas extras registadas, caso não tenha, não é criada a linha.
                if (workResume.Rows.Count > 0)
                {
                    _finalresult4.Rows.Add();
                    _finalresult4.Rows[_finalresult4.Rows.Count - 1]["idColumn"] = count;
                    _finalresult4.Rows[_finalresult4.Rows.Count - 1]["regType"] = "H";
                    _finalresult4.Rows[_finalresult4.Rows.Count - 1]["ref"] = "HE ";
                    // The employee number is padded to four digits: 42 becomes "0042".
                    _finalresult4.Rows[_finalresult4.Rows.Count - 1]["numFunc"] = Convert.ToInt32(workResume.Rows[0]["number"]).ToString("#0000");
                    // Year and month come from the first returned row only, so a range spanning
                    // several months is labelled with that row's month.
                    DateTime firstDate = Convert.ToDateTime(workResume.Rows[0]["date"]);
                    _finalresult4.Rows[_finalresult4.Rows.Count - 1]["year"] = firstDate.Year.ToString();
                    string mon = "";
                    // Zero-pads the month: 3 becomes "03".
                    if (firstDate.Month < 10)
                    {
                        mon += "0";
                    }
                    mon += firstDate.Month.ToString();
                    _finalresult4.Rows[_finalresult4.Rows.Count - 1]["month"] = mon;
                    double totalHours = 0;
                    for (int k = 0; k < workResume.Rows.Count; k++)
                    {
                        // Only the time of day of each extraHours value is summed: 01:30:00 and
                        // 00:45:00 give 2.25 hours.
                        var auxTime = Convert.ToDateTime(workResume.Rows[k]["extraHours"]);
                        var tsAux = new TimeSpan(auxTime.Hour, auxTime.Minute, auxTime.Second);
                        totalHours += tsAux.TotalHours;
                    }
                    // The "#000.00" format pads to three integer digits: 2.25 becomes "002.25",
                    // with the current culture's decimal separator.
                    _finalresult4.Rows[_finalresult4.Rows.Count - 1]["nHoras"] = totalHours.ToString("#000.00");

                    _finalresultForm2.Rows.Add();
                    _finalresultForm2.Rows[_finalresultForm2.Rows.Count - 1]["idColumn"] = count;
                    _finalresultForm2.Rows[_finalresultForm2.Rows.Count - 1]["regType"] = "H";
                    _finalresultForm2.Rows[_finalresultForm2.Rows.Count - 1]["ref"] = "HE ";
                    _finalresultForm2.Rows[_finalresultForm2.Rows.Count - 1]["numFunc"] = Convert.ToInt32(workResume.Rows[0]["number"]).ToString("#0000");
                    _finalresultForm2.Rows[_finalresultForm2.Rows.Count - 1]["year"] = firstDate.Year.ToString();
                    _finalresultForm2.Rows[_finalresultForm2.Rows.Count - 1]["month"] = mon;
                    _finalresultForm2.Rows[_finalresultForm2.Rows.Count - 1]["nHoras"] = totalHours.ToString("#000.00");

                    // The next row for this employee gets the following idColumn value.
                    count++;
                }
            }

            // Keyed by the padded absence code and holding total hours per code, so each code
            // produces exactly one "F" row.
            Dictionary<string, double> holidays = new Dictionary<string, double>();
            DataTable abs = TimeTrackLogic.Logic.DbMethods.GetEmployeeDatePeriodAbsencesAll(idEmployee

            , this.ASPxDateEdit1.Date
            , this.ASPxDateEdit2.Date, true);

            if (abs != null)
            {
                // Verifica se o funcionário teve Folgas registadas, caso não tenha, não é criada a linha.
                if (abs.Rows.Count > 0)
                {
                    for (int k = 0; k < abs.Rows.Count; k++)
                    {
                        string reason = abs.Rows[k]["codeReason"].ToString();
                        // Pads the code to three characters for the fixed-width ref field: "F"
                        // becomes "F  ". Longer codes are kept whole.
                        while (reason.Length < 3)
                        {
                            reason += " ";
                        }

                        double tmp = 0;

                        // A new code starts from 0; a code seen before continues its running
                        // total.
                        if (holidays.ContainsKey(reason))
                        {
                            tmp = holidays[reason];
                        }
                        else
                        {
                            holidays.Add(reason, tmp);
                        }


                        // An absence of one day or less adds its hours and minutes, so 3 h 30 adds
                        // 3.5. A longer absence adds 8 hours per day, so 3 days add 24.
                        if (Convert.ToInt32(abs.Rows[k]["numberDays"]) <= 1)
                        {
                            TimeSpan ts = new TimeSpan(Convert.ToInt32(abs.Rows[k]["hours"]), Convert.ToInt32(abs.Rows[k]["minutes"]), 0);
                            tmp += ts.TotalHours;
                        }
                        else
                        {
                            int numberDays = Convert.ToInt32(abs.Rows[k]["numberDays"]);
                            tmp += numberDays * 8;
                        }

                        holidays[reason] = tmp;
                    }
                }
            }

            // The dictionary only gets entries when abs has rows, so abs.Rows[0] below is reached
            // only then. Year, month and number come from that first absence row for every code.
            foreach (string reason in holidays.Keys)
            {
                double nHoras = holidays[reason];
                _finalresult4.Rows.Add();
                _finalresult4.Rows[_finalresult4.Rows.Count - 1]["idColumn"] = count;
                _finalresult4.Rows[_finalresult4.Rows.Count - 1]["regType"] = "F";
                DateTime absAux = Convert.ToDateTime(abs.Rows[0]["startDate"]);
                _finalresult4.Rows[_finalresult4.Rows.Count - 1]["year"] = absAux.Year.ToString();
                string mon = "";
                if (absAux.Month < 10)
                {
                    mon += "0";
                }
                mon += absAux.Month.ToString();
                _finalresult4.Rows[_finalresult4.Rows.Count - 1]["month"] = mon;
                _finalresult4.Rows[_finalresult4.Rows.Count - 1]["ref"] = reason;
                _finalresult4.Rows[_finalresult4.Rows.Count - 1]["numFunc"] = Convert.ToInt32(abs.Rows[0]["number"]).ToString("#0000");
                _finalresult4.Rows[_finalresult4.Rows.Count - 1]["nHoras"] = nHoras.ToString("#000.00");

                _finalresultForm2.Rows.Add();
                _finalresultForm2.Rows[_finalresultForm2.Rows.Count - 1]["idColumn"] = count;
                _finalresultForm2.Rows[_finalresultForm2.Rows.Count - 1]["regType"] = "F";
                _finalresultForm2.Rows[_finalresultForm2.Rows.Count - 1]["ref"] = reason;
                _finalresultForm2.Rows[_finalresultForm2.Rows.Count - 1]["numFunc"] = Convert.ToInt32(abs.Rows[0]["number"]).ToString("#0000");
                _finalresultForm2.Rows[_finalresultForm2.Rows.Count - 1]["year"] = absAux.Year.ToString();
                _finalresultForm2.Rows[_finalresultForm2.Rows.Count - 1]["month"] = mon;
                _finalresultForm2.Rows[_finalresultForm2.Rows.Count - 1]["nHoras"] = nHoras.ToString("#000.00");

                count++;
            }
        }

        /// <summary>
        /// The export works from the last consult; without one the table is empty and an error is
        /// shown.
        /// </summary>
        protected void ButtonCreate_Click(object sender, EventArgs e)
        {
            if (_finalresult4.Rows.Count == 0)
            {
                ShowAlertBox(Resx.TheTableHasNoData, "Error");
                return;
            }

            BuildConfFile1();
        }

        private void BuildConfFile1()
        {
            // Declared outside the inner try so that it can be closed whether writing succeeds or
            // fails.
            System.IO.StreamWriter fileAux = null;
            try
            {
                #region AUDIT LOG

                string logPT = string.Format(Shared.Rm_GetString("ExportFilesIntegration", "PT"), "WinGSL");
                string logEN = string.Format(Shared.Rm_GetString("ExportFilesIntegration", "EN"), "WinGSL");
                string logFR = string.Format(Shared.Rm_GetString("ExportFilesIntegration", "FR"), "WinGSL");
                string logES = string.Format(Shared.Rm_GetString("ExportFilesIntegration", "ES"), "WinGSL");
                TimeTrackLogic.Logic.Core.addSystemAudit("4a6e396f-1d89-4f5d-b315-097aa408b859", logPT, logEN, logFR, logES, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");

                #endregion AUDIT LOG

                // The month is not padded here, so a month of 3 gives a name ending in "_3.txt".
                // File.CreateText replaces an existing file, so a second export in the same month
                // overwrites the first.
                string confFilename = "WinGSL_" + DateTime.Now.Year + "_" + DateTime.Now.Month + ".txt";

                string company = "";
                // Any failure here is swallowed. The company then stays empty or null,
                // StringBuilder.Append writes nothing for it, and lines start directly with
                // numFunc.
                try
                {
                    // Forced to exactly four characters: "AB" becomes "AB  " and "ABCDEFG" becomes
                    // "ABCD".
                    company = TimeTrackLogic.Logic.Parameters.ParametersDto.CompanyName;
                    while (company.Length < 4)
                    {
                        company += " ";
                    }
                    if (company.Length > 4)
                    {
                        company = company.Substring(0, 4);
                    }
                }
                catch { }

                string filePath = System.IO.Path.Combine(TimeTrackLogic.DownloadsPath, confFilename);
                // Runs before CreateText, which throws if the target directory does not exist.
                Utils.EnsureDirectoryExists(filePath);

                fileAux = System.IO.File.CreateText(filePath);

                try
                {
                    var rowValue = new System.Text.StringBuilder();
                    // Rows come from the grid's DataSource, which Page_Load set from _finalresult4
                    // earlier in this same postback.
                    DataTable t = (DataTable)this.ASPxGridView1.DataSource;
                    // Each line is written as company (4), numFunc (at least 4), year (4), month
                    // (2), regType (1), ref (3 for short codes), then nHoras and "00000000". An
                    // example is "ABCD0042", the year, "03H", "HE ", "002.25", then the zeros.
                    for (int i = 0; i < t.Rows.Count; i++)
                    {
                        rowValue.Append(company);
                        rowValue.Append(t.Rows[i]["numFunc"].ToString());
                        rowValue.Append(t.Rows[i]["year"].ToString());
                        rowValue.Append(t.Rows[i]["month"].ToString());
                        rowValue.Append(t.Rows[i]["regType"].ToString());
                        rowValue.Append(t.Rows[i]["ref"].ToString());
                        // Turns a comma decimal separator left by the culture-dependent formatting
                        // into a dot, so "002,25" is written as "002.25".
                        rowValue.Append(t.Rows[i]["nHoras"].ToString().Replace(',','.'));
                        rowValue.Append("00000000");

                        // A fresh builder for each row keeps a line from carrying the previous
                        // row's text.
                        fileAux.WriteLine(rowValue);
                        rowValue = new System.Text.StringBuilder();
                    }

                    //Abertura de ficheiro
                    System.IO.FileInfo fileInfo = new System.IO.FileInfo(filePath);
                    // When the file exists, a startup script opens DownloadsUrl plus the file name
                    // in a new browser window.
                    if (fileInfo.Exists == true)
                    {
                        string path = TimeTrackLogic.DownloadsUrl + fileInfo.Name;
                        ScriptManager.RegisterStartupScript(this, GetType(), "OpenWindow", "window.open('" + path + "','_blank');", true);
                    }

                    ShowAlertBox(Resx.FileCreatedSuccess, "Success");
                    t?.Dispose();
                }
                catch (Exception ex)
                {
                    // Errors while writing are logged and reported, and execution then continues
                    // to close the file.
                    time.track.utils.Shared.Log.Error(nameof(BuildConfFile1), ex);
                    ShowAlertBox(Resx.ErrorCreatingFile, "Error");
                }

                // Reached after success and after a logged writing error. A failure earlier, in
                // the audit, the path or CreateText, skips this and goes to the outer catch.
                fileAux?.Close();
            }
            catch (Exception ex)
            {
                // Covers failures before writing starts, such as creating the file.
                time.track.utils.Shared.Log.Error(nameof(BuildConfFile1), ex);
                ShowAlertBox(Resx.ErrorCreatingFile, "Error");
            }
        }
    }
}
