/*
 * Lists extra hours and absences for the employees and date range picked on the page, and exports
 * a summary of that list to an Excel workbook. The consult button clears the table _finalresult3,
 * then loadData calls AddEmployeeData once per selected employee, which appends rows from the
 * extra-hours query, the absences query or both, depending on the radio list. The grid is bound to
 * that same table, and Page_Load binds it again on each postback or callback while the table is
 * not null. The Excel button reads _finalresult3 directly, so it exports whatever the last consult
 * loaded.
 */
using ClosedXML.Excel;
using DevExpress.Web;
using log4net;
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Web;
using time.track.logic;
using time.track.logic.Dtos;
using time.track.resources.Resources.Localization;
using time.track.utils;


using SharedUtils = time.track.logic.SharedUtils;
namespace time.track_portal.ImportExport
{
    public partial class MicrosoftExcelAbsencesExtraHours : BasePageExtended
    {
        /// <summary>
        /// Runs on every request. When the access check fails it returns at once, so nothing below
        /// runs. The module flag passed to it is true on cloud installs or when the licence enables
        /// exportation.
        /// </summary>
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
                AddViewPageAudit("Excel");

                // On the first load, the date editors start from the range last saved by a
                // consult, which ButtonImport_Click stores back into these same EmployeeDetails
                // properties.
                ASPxDateEdit1.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
                ASPxDateEdit2.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;

                // load initial data
                LoadInitialData();
            }
            else
            {
                // bind grid
                if (_finalresult3 != null)
                {
                    // The grid needs its DataSource set again on each postback or callback,
                    // including the Excel button's, so it is pointed at the current contents of
                    // _finalresult3.
                    this.ASPxGridView1.DataSource = _finalresult3;
                    this.ASPxGridView1.DataBind();
                }
            }
        } //End Page_Load

        private void loadLanguageResources()
        {
            // The breadcrumb and page header use the fixed text "Excel" rather than a resource
            // string, so they are not translated.
            UpdateBreadcrumbText(time.track.resources.Resources.Localization.Resx.ImportExport, "Excel");
            SetActiveMenuItems("ParentImportExport", "MicrosoftExcelAbsencesExtraHours");

            ConfigureGridResources(ASPxGridView1);

            PageHeaderLabel.Text = "Excel";
            ASPxLabel3.Text = time.track.resources.Resources.Localization.Resx.ExportType + ":";
            // Item texts are set by position, so the radio list must have at least three items in
            // this order. AddEmployeeData reads the selected value as "0", "1" or "2" to choose
            // what to load.
            ASPxRadioButtonList1.Items[0].Text = time.track.resources.Resources.Localization.Resx.AllM;
            ASPxRadioButtonList1.Items[1].Text = time.track.resources.Resources.Localization.Resx.ExtraHours;
            ASPxRadioButtonList1.Items[2].Text = time.track.resources.Resources.Localization.Resx.Absences;
            ASPxLabel1.Text = time.track.resources.Resources.Localization.Resx.EndDate + ":";
            ASPxLabel5.Text = time.track.resources.Resources.Localization.Resx.StartDate + ":";
            ASPxLabel2.Text = time.track.resources.Resources.Localization.Resx.Employees + ":";
            ButtonImport.Text = time.track.resources.Resources.Localization.Resx.Consult;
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
            _finalresult3 = new DataTable();
            // Duracao holds decimal hours as a double and total holds the same amount as a
            // TimeSpan. The Excel export sums only total.
            _finalresult3.Columns.Add("Numero", typeof(string));
            _finalresult3.Columns.Add("Funcionario", typeof(string));
            _finalresult3.Columns.Add("Data", typeof(string));
            _finalresult3.Columns.Add("Codigo", typeof(string));
            _finalresult3.Columns.Add("Duracao", typeof(double));
            _finalresult3.Columns.Add("reason", typeof(string));
            _finalresult3.Columns.Add("total", typeof(TimeSpan));
        }

        /// <summary>
        /// Consult handler. It checks the range, stores it as the user's date filters, rebuilds
        /// _finalresult3 from the selected employees, writes an audit entry and binds the grid.
        /// </summary>
        protected void ButtonImport_Click(object sender, EventArgs e)
        {
            // Equal dates are allowed and give a one-day range, because both queries in
            // AddEmployeeData extend the end date to the last second of that day.
            if (ASPxDateEdit2.Date < ASPxDateEdit1.Date)
            {
                ShowAlertBox(time.track.resources.Resources.Localization.Resx.TheStartDateMayNotExceedTheEndDate, "Error", "");
                return;
            }

            // Save dates
            TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = ASPxDateEdit1.Date;
            TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = ASPxDateEdit2.Date;

            _finalresult3.Clear();

            // The table is cleared first because AddEmployeeData only adds rows.
            loadData();

            // The alert does not stop the method, so the audit is still written and the grid is
            // bound again, showing an empty list.
            if (_finalresult3.Rows.Count == 0)
            {
                ShowAlertBox(time.track.resources.Resources.Localization.Resx.NoDataToDisplayCheckIfHaveCodesParameterized, "Info", "");
            }

            // The audit text names the export type by the selected radio item's text and the
            // employee selection by the tree's display text, once in each of the four languages.
            string webMessagePT = String.Format(time.track.logic.Shared.Rm_GetString("ConsultMicrosoftExcelAbsencesExtraHours", "PT"), "MicrosoftExcelAbsencesExtraHours", ASPxRadioButtonList1.SelectedItem.Text, SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);
            string webMessageEN = String.Format(time.track.logic.Shared.Rm_GetString("ConsultMicrosoftExcelAbsencesExtraHours", "EN"), "MicrosoftExcelAbsencesExtraHours", ASPxRadioButtonList1.SelectedItem.Text, SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text); ;
            string webMessageFR = String.Format(time.track.logic.Shared.Rm_GetString("ConsultMicrosoftExcelAbsencesExtraHours", "FR"), "MicrosoftExcelAbsencesExtraHours", ASPxRadioButtonList1.SelectedItem.Text, SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text); ;
            string webMessageES = String.Format(time.track.logic.Shared.Rm_GetString("ConsultMicrosoftExcelAbsencesExtraHours", "ES"), "MicrosoftExcelAbsencesExtraHours", ASPxRadioButtonList1.SelectedItem.Text, SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text); ;

            TimeTrackLogic.Logic.Core.addSystemAudit("4a6e396f-1d89-4f5d-b315-097aa408b859", webMessagePT, webMessageEN, webMessageFR, webMessageES, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");

            ASPxGridView1.DataSource = _finalresult3;
            ASPxGridView1.DataBind();
        }

        private void loadData()
        {
            // Rows are appended in the order the tree returns the nodes, so each employee's extra
            // hours come first, then that employee's absences, before the next employee's rows.
            var selectedNodesReport = SelectionTree.GetSelectedNodesReport();
            foreach (EmployeeReportDto node in selectedNodesReport)
            {
                AddEmployeeData(node.IdEmployees.ToString());
            }
        }

        private void AddEmployeeData(string idEmployee)
        {
            // Despite its name, extraHours is set only when "all" is selected, and it then enables
            // both the extra-hours block and the absences block below.
            bool extraHours = false;
            // Extra hours and absences are loaded in separate try blocks, so an error in one is
            // logged and the other still runs for the same employee.
            try
            {
                // Value "0" means "all", so both extra hours and absences are loaded. "1" loads
                // extra hours only and "2" loads absences only.
                if (ASPxRadioButtonList1.Value.ToString().CompareTo("0") == 0)
                {
                    extraHours = true;
                }

                if (ASPxRadioButtonList1.Value.ToString().CompareTo("1") == 0 || extraHours)
                {
                    DataTable resH = null;
                    // The end date is moved to 23:59:59 of the chosen day so the whole last day is
                    // included. For example, 31/01 becomes 31/01 23:59:59.
                    resH = TimeTrackLogic.Logic.DbMethods.GetEmployeeDatePeriodExtraHours(idEmployee, ASPxDateEdit1.Date.Date, ASPxDateEdit2.Date.Date.AddDays(1).AddSeconds(-1), "");

                    if (resH != null && resH.Rows.Count > 0)
                    {
                        int minHornario = 0;

                        // A failure while reading the employee parameters is only logged, and the
                        // extra-hours rows below are still added.
                        try
                        {
                            DataTable dt = TimeTrackLogic.Logic.DbMethods.GetEmployeesParameters(idEmployee);

                            if (dt != null && dt.Rows.Count > 0)
                            {
                                for (int i = 0; i < dt.Rows.Count; i++)
                                {
                                    // If the parameter appears more than once, the last match
                                    // wins. If it is missing, minHornario stays 0.
                                    if (dt.Rows[i]["name"].ToString() == "minExtraHoursToExport")
                                    {
                                        minHornario = Convert.ToInt32(dt.Rows[i]["value"]);
                                    }
                                }
                            }
                        }
                        catch (Exception parametersEx)
                        {
                            time.track.utils.Shared.Log.Error("", parametersEx);
                        }


                        for (int i = 0; i < resH.Rows.Count; i++)
                        {
                            string quantity = resH.Rows[i]["quantity"].ToString();
                            string numero = resH.Rows[i]["rhEmployeeNumber"].ToString().Trim();
                            // The HR number is used when it is not blank, and the internal number
                            // is used otherwise.
                            if (resH.Rows[i]["rhEmployeeNumber"].ToString().Trim() == string.Empty)
                            {
                                numero = resH.Rows[i]["number"].ToString();
                            }

                            // quantity is read as text and converted to decimal hours, the same
                            // unit that TimeSpan.FromHours uses below.
                            double durRegisto = SharedUtils.GetDouble(quantity);

                            // Entries with zero or negative duration are left out.
                            if (durRegisto > 0)
                            {
                                _finalresult3.Rows.Add();
                                _finalresult3.Rows[_finalresult3.Rows.Count - 1]["Numero"] = numero;
                                _finalresult3.Rows[_finalresult3.Rows.Count - 1]["Funcionario"] = resH.Rows[i]["emplName"];
                                _finalresult3.Rows[_finalresult3.Rows.Count - 1]["Data"] = resH.Rows[i]["date"];
                                _finalresult3.Rows[_finalresult3.Rows.Count - 1]["Codigo"] = resH.Rows[i]["code"];
                                _finalresult3.Rows[_finalresult3.Rows.Count - 1]["Duracao"] = durRegisto;
                                _finalresult3.Rows[_finalresult3.Rows.Count - 1]["reason"] = resH.Rows[i]["description"];

                                // Duration is in decimal hours, so 1.5 becomes 01:30:00.
                                _finalresult3.Rows[_finalresult3.Rows.Count - 1]["total"] = TimeSpan.FromHours(durRegisto);
                            }
                        }
                    }
                }
            }
            catch (Exception extrahoursEx)
            {
                // When an error stops the loop part way through, the rows already added for this
                // employee stay in the table and the remaining rows of that result are skipped.
                time.track.utils.Shared.Log.Error("Adding GetEmployeeDatePeriodExtraHours MicrosoftExcelAbsencesExtraHours Soft", extrahoursEx);
            }

            try
            {
                if (ASPxRadioButtonList1.Value.ToString().CompareTo("2") == 0 || extraHours)
                {

                    // The end date gets the same end-of-day extension as the extra-hours query, so
                    // both queries cover the same range.
                    DataTable resA = TimeTrackLogic.Logic.DbMethods.GetEmployeeDatePeriodAbsencesAll(idEmployee, ASPxDateEdit1.Date.Date, ASPxDateEdit2.Date.Date.AddDays(1).AddSeconds(-1), true);
                    if ((resA != null) && resA.Rows.Count > 0 && (resA != null) && resA.Rows.Count > 0)
                    {
                        for (int i = 0; i < resA.Rows.Count; i++)
                        {
                            // hours and minutes are combined, so 2 and 30 give 2.5 hours.
                            TimeSpan accountOfTime = new TimeSpan(Convert.ToInt32(resA.Rows[i]["hours"]), Convert.ToInt32(resA.Rows[i]["minutes"]), 0);

                            // Absences with no time are left out.
                            if (accountOfTime.TotalMinutes > 0)
                            {
                                // As for extra hours, the internal number is used when the HR
                                // number is blank, so both kinds of row carry the same number and
                                // group together in the export.
                                string numero = resA.Rows[i]["rhEmployeeNumber"].ToString().Trim();
                                if (resA.Rows[i]["rhEmployeeNumber"].ToString().Trim() == string.Empty)
                                {
                                    numero = resA.Rows[i]["number"].ToString();
                                }
                                _finalresult3.Rows.Add();
                                _finalresult3.Rows[_finalresult3.Rows.Count - 1]["Numero"] = numero;
                                _finalresult3.Rows[_finalresult3.Rows.Count - 1]["Funcionario"] = resA.Rows[i]["emplName"];
                                // Absence rows take the start date and the reason code and name,
                                // so they fill the same columns as extra-hour rows.
                                _finalresult3.Rows[_finalresult3.Rows.Count - 1]["Data"] = resA.Rows[i]["startDate"];
                                _finalresult3.Rows[_finalresult3.Rows.Count - 1]["Codigo"] = resA.Rows[i]["codeReason"];
                                _finalresult3.Rows[_finalresult3.Rows.Count - 1]["reason"] = resA.Rows[i]["reasonName"];
                                _finalresult3.Rows[_finalresult3.Rows.Count - 1]["Duracao"] = accountOfTime.TotalHours;
                                _finalresult3.Rows[_finalresult3.Rows.Count - 1]["total"] = accountOfTime;
                            }
                        }
                    }
                    resA = null;
                }
            }
            catch (Exception absencesEx)
            {
                time.track.utils.Shared.Log.Error("Adding GetEmployeeDatePeriodAbsences MicrosoftExcelAbsencesExtraHours Soft", absencesEx);
            }
        } //end AddEmployeeData

        /// <summary>
        /// Builds a summary workbook from _finalresult3 with one row for each employee number and
        /// code, saves it, then opens it in a new browser window.
        /// </summary>
        protected void ASPxButtonCreateExcel_Click(object sender, EventArgs e)
        {
            // Any error here is only logged, so the user sees no message when the file cannot be
            // created.
            try
            {
                // With no rows, nothing happens and the user gets no message.
                if (_finalresult3 != null && _finalresult3.Rows.Count > 0)
                {
                    //criar nome do ficheiro
                    string pdfFullName = Path.Combine(TimeTrackLogic.ExcelPath, $"MicrosoftExcelAbsencesExtraHours_{DateTime.Now:yyyy-MM-dd_HHmmss}.xlsx");
                    // The file name includes the time down to the second. The file is written
                    // under ExcelPath and later served from ExcelUrl under the same name.
                    time.track.logic.Utils.EnsureDirectoryExists(pdfFullName);
                    time.track.utils.Shared.Log.Debug($"FileName: {pdfFullName}");
                    XLWorkbook wb = new XLWorkbook();
                    // The summary keeps only number, name, code, description and total. The date
                    // and the decimal-hours column are not carried over.
                    DataTable dt = new DataTable();
                    dt.Columns.Add("Número", typeof(string));
                    dt.Columns.Add("Nome funcionario", typeof(string));

                    dt.Columns.Add("Codigo", typeof(string));
                    dt.Columns.Add("Descrição", typeof(string));
                    dt.Columns.Add("Quantidade (H)", typeof(TimeSpan));

                    foreach (DataRow dr in _finalresult3.Rows)
                    {
                        // Rows are grouped by employee number and code. Single quotes are doubled
                        // so the Select filter stays valid for values that contain them.
                        DataRow[] existentDt = dt.Select($"Número = '{dr["Numero"].ToString().Replace("'", "''")}' AND Codigo = '{dr["Codigo"].ToString().Replace("'", "''")}'");
                        if (existentDt.Length == 0)
                        {
                            // The first row seen for a given number and code supplies the name and
                            // description kept for the whole group.
                            dt.Rows.Add(dr["Numero"].ToString(), dr["Funcionario"].ToString(), dr["Codigo"].ToString(), dr["reason"].ToString(), dr["total"]);
                        }
                        else
                        {
                            TimeSpan ts = (TimeSpan)dr["total"];
                            // Totals for the same number and code are added together. For example,
                            // 01:30 plus 02:00 gives 03:30. Date and the individual reason rows
                            // are dropped.
                            existentDt[0]["Quantidade (H)"] = ts.Add((TimeSpan)existentDt[0]["Quantidade (H)"]);
                        }
                    }

                    // Worksheets.Add with a DataTable writes the column names as the header row
                    // and the data rows below them, on a sheet named "A".
                    var ws = wb.Worksheets.Add(dt, "A");

                    // Two rows are inserted above the table so the "Periodo" line sits above it
                    // with an empty row in between.
                    ws.Row(1).InsertRowsAbove(2);
                    ws.Row(1).Cell(1).Value = "Periodo";
                    // The period cells hold the editors' dates as date values, start date in the
                    // second column and end date in the third.
                    ws.Row(1).Cell(2).Value = ASPxDateEdit1.Date;
                    ws.Row(1).Cell(3).Value = ASPxDateEdit2.Date;
                    // Column widths are adjusted after the period row is added, so the date cells
                    // count toward the widths.
                    wb.Worksheet(1).Columns().AdjustToContents(); // adjust to contents
                    wb.SaveAs(pdfFullName);//salvar o arquivo

                    FileInfo file = new FileInfo(pdfFullName);
                    // The download window opens only when the file is found on disk after saving.
                    if (file.Exists)
                    {
                        var url = TimeTrackLogic.ExcelUrl + file.Name;
                        // The URL is built from the file name alone. The script runs when the
                        // response reaches the browser.
                        System.Web.UI.ScriptManager.RegisterStartupScript(this, this.GetType(), "OpenWindow", "window.open('" + url + "','_blank');", true);
                    }
                }
            }
            catch (Exception ex)
            {
                time.track.utils.Shared.Log.Error("", ex);
            }

        }
    }

}
