/*
 * Builds a semicolon-separated integration file for the SiRHus export from an employee selection
 * and a date range. A consult (ButtonImport_Click) clears the two shared tables _finalresult8 and
 * _finalresultForm5. Through loadData and AddEmployeeData it then refills them row for row in
 * step: the first keeps the source date values, the second keeps date text for display. The grid
 * is bound to _finalresultForm5, and each consult is written to the system audit. Creating the
 * file (ButtonCreate_Click, then BuildConfFile1) writes the grid's bound table line by line to a
 * new file under the downloads path and opens its URL in a new browser window; BuildFinalTable
 * creates both tables on the first load, and the later handlers use them without null checks.
 */
using System;
using System.Data;
using System.IO;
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
    public partial class Sirhus : BasePageExtended
    {
        /// <summary>
        /// Runs on every request in a fixed order: access is checked first, and labels are
        /// localized each time. Only the first load that is neither a postback nor a callback seeds
        /// the date editors and creates the tables.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // The second argument is true when the logic reports a cloud deployment or the licence
            // has the export module. The null-conditional operators make a missing logic or
            // licence object count as false instead of throwing.
            if (!ValidateUserAccess(null, TimeTrackLogic?.IsCloud() == true || TimeTrackLogic?.fLicence?.ModuleExportation == true))
            {
                // When the access check fails, nothing else on the page is set up, not even the
                // labels.
                return;
            }

            // Called before the IsPostBack branch so that breadcrumb, menu and labels are set on
            // postbacks and callbacks too.
            loadLanguageResources();

            if (!IsCallback && !IsPostBack)
            {
                // Records the page view once per first visit, not on each postback.
                AddViewPageAudit("SiRHus", "");
                // The date filters are read from EmployeeDetails here and written back to it on
                // each consult, so the range chosen last is shown again on the next first load.
                ASPxDateEdit1.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
                ASPxDateEdit2.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;
                // On first load the tables are created but left empty, so the grid shows no rows
                // until a consult is run.
                LoadInitialData();
            }
            else
            {
                // This path rebinds _finalresultForm5 with formatted dates, the same table a consult
                // binds. The export reads whatever table the grid is bound to at that moment.
                if (_finalresultForm5 != null)
                {
                    ASPxGridView1.DataSource = _finalresultForm5;
                    ASPxGridView1.DataBind();
                }
            }
        }

        #region "Load Language Resources"

        /// <summary>
        /// Sets only display text from Resx: ButtonImport is the Consult button and ButtonCreate is
        /// the create-file button.
        /// </summary>
        private void loadLanguageResources()
        {
            UpdateBreadcrumbText(Resx.ImportExport, Resx.SiRHus);
			SetActiveMenuItems("ParentImportExport", "SiRHus");
            ConfigureGridResources(ASPxGridView1);
            PageHeaderLabel.Text = Resx.SiRHus;
            // ASPxDateEdit1 holds the start date and ASPxDateEdit2 the end date, as the range
            // check in ButtonImport_Click assumes; these two labels name them.
            ASPxLabel1.Text = Resx.EndDate + ":";
            ASPxLabel5.Text = Resx.StartDate + ":";
            ASPxLabel2.Text = Resx.Employees + ":";
            ButtonImport.Text = Resx.Consult;
            ButtonCreate.Text = Resx.CreateFile;
            ASPxCheckBoxSubsAlim.Text = Resx.SubFood;
        }

        #endregion

        #region "LoadInitialData"

        private void LoadInitialData()
        {
            BuildFinalTable();
        }

        #endregion

        #region "BuildFinalTable"

        /// <summary>
        /// Both tables get the same six columns, all text except idColumn. AddEmployeeData appends
        /// one row to each in step, and the rows differ only in what goes into data.
        /// </summary>
        private void BuildFinalTable()
        {
            // _finalresult8 keeps the source date values in data, which the food-subsidy duplicate
            // check reads back with Convert.ToDateTime.
            _finalresult8 = new System.Data.DataTable();
            _finalresult8.Columns.Add("idColumn", typeof(int));
            _finalresult8.Columns.Add("regType", typeof(string));
            _finalresult8.Columns.Add("ref", typeof(string));
            _finalresult8.Columns.Add("numFunc", typeof(string));
            _finalresult8.Columns.Add("data", typeof(string));
            _finalresult8.Columns.Add("nHoras", typeof(string));

            // _finalresultForm5 holds the same rows with data as formatted text. This is the table
            // the grid binds, and so the one the file is written from.
            _finalresultForm5 = new System.Data.DataTable();
            _finalresultForm5.Columns.Add("idColumn", typeof(int));
            _finalresultForm5.Columns.Add("regType", typeof(string));
            _finalresultForm5.Columns.Add("ref", typeof(string));
            _finalresultForm5.Columns.Add("numFunc", typeof(string));
            _finalresultForm5.Columns.Add("data", typeof(string));
            _finalresultForm5.Columns.Add("nHoras", typeof(string));
        }

        #endregion

        #region "ButtonImport_Click"
        /// <summary>
        /// Runs a consult: validates the range, stores it, rebuilds both tables for the selected
        /// employees, audits the consult and binds the result to the grid.
        /// </summary>
        protected void ButtonImport_Click(object sender, EventArgs e)
        {
            //Validar que a data inicio nao é maior que a final
            if (ASPxDateEdit2.Date < ASPxDateEdit1.Date)
            {
                // An equal start and end date passes; only a start after the end is rejected, and
                // the tables and grid are then left as they were.
                ShowAlertBox(Resx.TheStartDateMayNotExceedTheEndDate, "Error", "");
                return;
            }

            // Saved before loading so that the next first page load shows the same range.
            TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = ASPxDateEdit1.Date;
            TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = ASPxDateEdit2.Date;

            // Both tables are cleared, not recreated, so their columns from BuildFinalTable stay.
            // Without clearing, rows from earlier consults would remain, and the subsidy check
            // would see them.
            _finalresult8.Clear();
            _finalresultForm5.Clear();

            loadData();
            // The audit message differs only in naming the food-subsidy option when the box is
            // ticked.
            if (ASPxCheckBoxSubsAlim.Checked)
            {
                // Each language's text is built from that language's format string, filled with
                // the selection tree text and the two date editor texts. All four texts go to one
                // audit call.
                string action = String.Format(Shared.Rm_GetString("ConsultFilter", "PT"), Shared.Rm_GetString("SiRHus", "PT"), SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text, Shared.Rm_GetString("SubFood", "PT"));
                string action_en = String.Format(Shared.Rm_GetString("ConsultFilter", "EN"), Shared.Rm_GetString("SiRHus", "EN"), SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text, Shared.Rm_GetString("SubFood", "EN"));
                string action_fr = String.Format(Shared.Rm_GetString("ConsultFilter", "FR"), Shared.Rm_GetString("SiRHus", "FR"), SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text, Shared.Rm_GetString("SubFood", "FR"));
                string action_es = String.Format(Shared.Rm_GetString("ConsultFilter", "ES"), Shared.Rm_GetString("SiRHus", "ES"), SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text, Shared.Rm_GetString("SubFood", "ES"));

                // The same identifier string is passed here and in the export audit in
                // BuildConfFile1.
                TimeTrackLogic.Logic.Core.addSystemAudit("4a6e396f-1d89-4f5d-b315-097aa408b859", action, action_en, action_fr, action_es, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");

            }
            else
            {
                string action = String.Format(Shared.Rm_GetString("ConsultMoviments", "PT"), Shared.Rm_GetString("SiRHus", "PT"), SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);
                string action_en = String.Format(Shared.Rm_GetString("ConsultMoviments", "EN"), Shared.Rm_GetString("SiRHus", "EN"), SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);
                string action_fr = String.Format(Shared.Rm_GetString("ConsultMoviments", "FR"), Shared.Rm_GetString("SiRHus", "FR"), SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);
                string action_es = String.Format(Shared.Rm_GetString("ConsultMoviments", "ES"), Shared.Rm_GetString("SiRHus", "ES"), SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);

                TimeTrackLogic.Logic.Core.addSystemAudit("4a6e396f-1d89-4f5d-b315-097aa408b859", action, action_en, action_fr, action_es, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");
            }

            // The grid is still bound when the table is empty, so rows from a previous consult
            // disappear from view.
            if (_finalresultForm5.Rows.Count == 0)
            {
                ShowAlertBox(Resx.NoDataToDisplayCheckIfHaveCodesParameterized, "Info", "");
            }

            ASPxGridView1.DataSource = _finalresultForm5;
            ASPxGridView1.DataBind();
        }
        #endregion

        /// <summary>
        /// Appends each employee's rows after the previous one's, in the order
        /// GetSelectedNodesReport returns them; with no selection both tables stay empty.
        /// </summary>
        private void loadData()
        {
            foreach (EmployeeReportDto employee in SelectionTree.GetSelectedNodesReport())
            {
                // The employee id is passed on as text to the data-access calls.
                AddEmployeeData(employee.IdEmployees.ToString());
            } 
        }

        /// <summary>
        /// Appends one employee's rows in four blocks, in this order: food subsidy (SA, only when
        /// the box is ticked), extra hours (E), absences (A) and vacations (F). Each source row
        /// that is kept yields one row in each table at the same index.
        /// </summary>
        private void AddEmployeeData(string idEmployee)
        {
            // idColumn is local, so it restarts at 0 for each employee and counts only that
            // employee's rows: an employee with 2 subsidy days and 1 absence gets 0, 1, 2.
            int idColumn = 0;

            System.Data.DataTable dataTableHours;
            System.Data.DataTable dataTableAbsences;
            System.Data.DataTable dataTableVacations;


            #region
            //alimentaca
            if (ASPxCheckBoxSubsAlim.Checked)
            {
                // The upper bound is the last second of the end date: an end of 31 March becomes
                // 31 March 23:59:59, so movements on the final day are included. The other three
                // queries use the same bound.
                System.Data.DataTable dataTableSubsAlim = TimeTrackLogic.Logic.DbMethods.GetEmployeeAllMovimentsFrominterval(idEmployee, ASPxDateEdit1.Date.Date, ASPxDateEdit2.Date.Date.AddDays(1).AddSeconds(-1));
                if (dataTableSubsAlim != null)
                {
                    if (dataTableSubsAlim.Rows.Count > 0)
                    {

                        // Every movement row is checked, but at most one SA row is added per
                        // employee number and calendar day.
                        for (int i = 0; i < dataTableSubsAlim.Rows.Count; i++)
                        {
                            // verificar de existe algum subsidio de alimentacao no dia
                            bool existe = false;

                            DateTime dataDoMoviment = Convert.ToDateTime(dataTableSubsAlim.Rows[i]["date"]);
                            // Scans all rows already in _finalresult8, which by now also holds
                            // earlier employees' rows; matching on both day and numFunc keeps the
                            // check per employee. The scan is repeated for every movement, so its
                            // cost grows with the table.
                            for (int j = 0; j < _finalresult8.Rows.Count; j++)
                            {
                                // Reads the date that was stored unformatted, which is why this
                                // table is searched rather than _finalresultForm5.
                                DateTime dataLinha = Convert.ToDateTime(_finalresult8.Rows[j]["data"]);

                                // Compares only year, month and day, so movements at 08:00 and
                                // 17:30 on the same day give a single subsidy row.
                                if (dataDoMoviment.Day == dataLinha.Day && dataDoMoviment.Month == dataLinha.Month && dataDoMoviment.Year == dataLinha.Year
                                    && _finalresult8.Rows[j]["numFunc"].ToString() == dataTableSubsAlim.Rows[i]["number"].ToString())
                                {
                                    existe = true;
                                    break;
                                }
                            }

                            if (!existe)
                            {
                                // The new row is filled through index Count - 1, which is the row
                                // just added.
                                _finalresult8.Rows.Add();
                                _finalresult8.Rows[_finalresult8.Rows.Count - 1]["idColumn"] = idColumn;
                                _finalresult8.Rows[_finalresult8.Rows.Count - 1]["regType"] = "SA";
                                // Subsidy rows carry the fixed reference 000 and a quantity of 1
                                // per day.
                                _finalresult8.Rows[_finalresult8.Rows.Count - 1]["ref"] = "000";
                                _finalresult8.Rows[_finalresult8.Rows.Count - 1]["numFunc"] = dataTableSubsAlim.Rows[i]["number"];

                                DateTime data = Convert.ToDateTime(dataTableSubsAlim.Rows[i]["date"]);
                                // Builds yyyy-MM-dd by hand with zero padding: 5 March 2024 gives
                                // 2024-03-05.
                                string date = data.Year + "-";
                                if (data.Month < 10)
                                    date += "0";
                                date += data.Month + "-";
                                if (data.Day < 10)
                                    date += "0";
                                date += data.Day;

                                // "Data" finds the data column because DataTable column lookup
                                // falls back to a case-insensitive match.
                                _finalresult8.Rows[_finalresult8.Rows.Count - 1]["Data"] = dataTableSubsAlim.Rows[i]["date"];
                                _finalresult8.Rows[_finalresult8.Rows.Count - 1]["nHoras"] = "1";

                                _finalresultForm5.Rows.Add();
                                _finalresultForm5.Rows[_finalresultForm5.Rows.Count - 1]["idColumn"] = idColumn;
                                _finalresultForm5.Rows[_finalresultForm5.Rows.Count - 1]["regType"] = "SA";
                                _finalresultForm5.Rows[_finalresultForm5.Rows.Count - 1]["ref"] = "000";
                                _finalresultForm5.Rows[_finalresultForm5.Rows.Count - 1]["numFunc"] = dataTableSubsAlim.Rows[i]["number"];
                                // Only the display table receives the formatted text.
                                _finalresultForm5.Rows[_finalresultForm5.Rows.Count - 1]["Data"] = date;
                                _finalresultForm5.Rows[_finalresultForm5.Rows.Count - 1]["nHoras"] = "1";

                                idColumn++;
                            }
                        }
                    }
                }
            }


            #endregion



            // Only rows from this query pass through the minExtraHoursToExport threshold below.
            dataTableHours = TimeTrackLogic.Logic.DbMethods.GetEmployeeDatePeriodExtraHours(idEmployee, ASPxDateEdit1.Date.Date, ASPxDateEdit2.Date.Date.AddDays(1).AddSeconds(-1), "");
            if (dataTableHours != null)
            {
                if (dataTableHours.Rows.Count > 0)
                {
                    // Stays 0 when the parameter is absent or cannot be read, which turns the
                    // threshold off so each quantity is exported as returned.
                    int minExtraHoursToExport = 0;
                    try
                    {
                        System.Data.DataTable dtEmployesParameters = TimeTrackLogic.Logic.DbMethods.GetEmployeesParameters(idEmployee);
                        if (dtEmployesParameters != null && dtEmployesParameters.Rows.Count > 0)
                        {
                            for (int i = 0; i < dtEmployesParameters.Rows.Count; i++)
                            {
                                // The value of the row named minExtraHoursToExport is taken; if
                                // several rows share that name, the last one wins. A value that is
                                // not an integer throws and is logged by the catch below.
                                if (dtEmployesParameters.Rows[i]["name"].ToString() == "minExtraHoursToExport")
                                {
                                    minExtraHoursToExport = Convert.ToInt32(dtEmployesParameters.Rows[i]["value"]);
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        time.track.utils.Shared.Log.Error("", ex);
                    }


                    for (int i = 0; i < dataTableHours.Rows.Count; i++)
                    {
                        string quantity = dataTableHours.Rows[i]["quantity"].ToString();
                        // With a threshold, only the part above it is exported. A threshold of 2
                        // and a quantity of 5.5 give 3.5, written as "3.50" with the current
                        // culture's decimal separator; a quantity of 1.5 or exactly 2 skips the
                        // row.
                        if (minExtraHoursToExport > 0)
                        {
                            try
                            {
                                var realquantity = SharedUtils.GetDouble(dataTableHours.Rows[i]["quantity"], 0);
                                if (minExtraHoursToExport > realquantity)
                                {
                                    // Skipping with continue adds no row to either table and does
                                    // not advance idColumn.
                                    continue;
                                }
                                var dif = realquantity - minExtraHoursToExport;
                                if (dif > 0)
                                {
                                    // The threshold is subtracted only here; without one, the
                                    // source text of quantity is used unchanged.
                                    quantity = String.Format("{0:0.00}", dif);
                                }
                                else
                                {
                                    continue;
                                }
                            }
                            catch (Exception ex)
                            {
                                // If reading the quantity throws, the error is logged and the row
                                // is still added with its original quantity text.
                                time.track.utils.Shared.Log.Error("", ex);
                            }
                        }
                        _finalresult8.Rows.Add();
                        _finalresult8.Rows[_finalresult8.Rows.Count - 1]["idColumn"] = idColumn;
                        // Extra-hour rows use type E and reference 000.
                        _finalresult8.Rows[_finalresult8.Rows.Count - 1]["regType"] = "E";
                        _finalresult8.Rows[_finalresult8.Rows.Count - 1]["ref"] = "000";
                        _finalresult8.Rows[_finalresult8.Rows.Count - 1]["numFunc"] = dataTableHours.Rows[i]["number"];

                        DateTime data = Convert.ToDateTime(dataTableHours.Rows[i]["date"]);
                        string date = data.Year + "-";
                        if (data.Month < 10)
                            date += "0";
                        date += data.Month + "-";
                        if (data.Day < 10)
                            date += "0";
                        date += data.Day;

                        _finalresult8.Rows[_finalresult8.Rows.Count - 1]["Data"] = dataTableHours.Rows[i]["date"];
                        _finalresult8.Rows[_finalresult8.Rows.Count - 1]["nHoras"] = quantity;

                        _finalresultForm5.Rows.Add();
                        _finalresultForm5.Rows[_finalresultForm5.Rows.Count - 1]["idColumn"] = idColumn;
                        _finalresultForm5.Rows[_finalresultForm5.Rows.Count - 1]["regType"] = "E";
                        _finalresultForm5.Rows[_finalresultForm5.Rows.Count - 1]["ref"] = "000";
                        _finalresultForm5.Rows[_finalresultForm5.Rows.Count - 1]["numFunc"] = dataTableHours.Rows[i]["number"];
                        _finalresultForm5.Rows[_finalresultForm5.Rows.Count - 1]["Data"] = date;
                        _finalresultForm5.Rows[_finalresultForm5.Rows.Count - 1]["nHoras"] = quantity;

                        idColumn++;
                    }
                }
            }


            #region faltas

            // falta = filho; ausência=pai

            dataTableAbsences = TimeTrackLogic.Logic.DbMethods.GetEmployeeDatePeriodAbsencesAll(idEmployee, ASPxDateEdit1.Date.Date, ASPxDateEdit2.Date.Date.AddDays(1).AddSeconds(-1), true);
            // Absence rows are typed A and carry the absence's reason code as their reference.
            if (dataTableAbsences != null)
            {
                if (dataTableAbsences.Rows.Count > 0)
                {
                    if (dataTableAbsences != null)
                    {
                        if (dataTableAbsences.Rows.Count > 0)
                        {
                            for (int i = 0; i < dataTableAbsences.Rows.Count; i++)
                            {
                                _finalresult8.Rows.Add();
                                _finalresult8.Rows[_finalresult8.Rows.Count - 1]["idColumn"] = idColumn;
                                _finalresult8.Rows[_finalresult8.Rows.Count - 1]["regType"] = "A";
                                // The reference is the absence's codeReason instead of the fixed
                                // 000 used by the other types.
                                _finalresult8.Rows[_finalresult8.Rows.Count - 1]["ref"] = dataTableAbsences.Rows[i]["codeReason"];
                                _finalresult8.Rows[_finalresult8.Rows.Count - 1]["numFunc"] = dataTableAbsences.Rows[i]["number"];

                                // The row is dated by startDate only, so an absence spanning
                                // several days gives one row.
                                DateTime data = Convert.ToDateTime(dataTableAbsences.Rows[i]["startDate"]);
                                string date = data.Year + "-";
                                if (data.Month < 10)
                                    date += "0";
                                date += data.Month + "-";
                                if (data.Day < 10)
                                    date += "0";
                                date += data.Day;

                                _finalresult8.Rows[_finalresult8.Rows.Count - 1]["Data"] = dataTableAbsences.Rows[i]["startDate"];

                                double nHoras;
                                // Absences of one day or less export hours, and longer ones export
                                // the day count, so the unit changes with length: 3 h 30 min gives
                                // 3.5, while 4 days gives 4.
                                if (Convert.ToInt32(dataTableAbsences.Rows[i]["numberDays"]) <= 1)
                                {
                                    // hours and minutes are read as whole numbers, and seconds are
                                    // set to 0.
                                    TimeSpan diferenca = new TimeSpan(Convert.ToInt32(dataTableAbsences.Rows[i]["hours"]), Convert.ToInt32(dataTableAbsences.Rows[i]["minutes"]), 0);
                                    nHoras = diferenca.TotalHours;
                                }
                                else
                                {
                                    nHoras = Convert.ToInt32(dataTableAbsences.Rows[i]["numberDays"]);
                                }

                                // Any point in the number's text is replaced by a comma, so 3.5 is
                                // written as 3,5 whichever separator the culture produces.
                                _finalresult8.Rows[_finalresult8.Rows.Count - 1]["nHoras"] = nHoras.ToString().Replace('.', ',');

                                _finalresultForm5.Rows.Add();
                                _finalresultForm5.Rows[_finalresultForm5.Rows.Count - 1]["idColumn"] = idColumn;
                                _finalresultForm5.Rows[_finalresultForm5.Rows.Count - 1]["regType"] = "A";
                                _finalresultForm5.Rows[_finalresultForm5.Rows.Count - 1]["ref"] = dataTableAbsences.Rows[i]["codeReason"];
                                _finalresultForm5.Rows[_finalresultForm5.Rows.Count - 1]["numFunc"] = dataTableAbsences.Rows[i]["number"];
                                _finalresultForm5.Rows[_finalresultForm5.Rows.Count - 1]["Data"] = date;
                                _finalresultForm5.Rows[_finalresultForm5.Rows.Count - 1]["nHoras"] = nHoras.ToString().Replace('.', ',');

                                idColumn++;
                            }
                        }
                    }
                }
            }
            #endregion

            // Vacation rows are typed F with reference 000, and they export numberDays unchanged
            // as the quantity.
            dataTableVacations = TimeTrackLogic.Logic.DbMethods.GetEmployeeDatePeriodVacations(idEmployee, ASPxDateEdit1.Date.Date, ASPxDateEdit2.Date.Date.AddDays(1).AddSeconds(-1));
            if (dataTableVacations != null)
            {
                if (dataTableVacations.Rows.Count > 0)
                {
                    if (dataTableVacations != null)
                    {
                        if (dataTableVacations.Rows.Count > 0)
                        {
                            for (int i = 0; i < dataTableVacations.Rows.Count; i++)
                            {
                                _finalresult8.Rows.Add();
                                _finalresult8.Rows[_finalresult8.Rows.Count - 1]["idColumn"] = idColumn;
                                _finalresult8.Rows[_finalresult8.Rows.Count - 1]["regType"] = "F";
                                _finalresult8.Rows[_finalresult8.Rows.Count - 1]["ref"] = "000";
                                _finalresult8.Rows[_finalresult8.Rows.Count - 1]["numFunc"] = dataTableVacations.Rows[i]["number"];

                                DateTime data = Convert.ToDateTime(dataTableVacations.Rows[i]["startDate"]);
                                // Unlike the other blocks, this date has no separators: 5 March
                                // 2024 gives 20240305.
                                string date = data.Year.ToString();
                                if (data.Month < 10)
                                    date += "0";
                                date += data.Month.ToString();
                                if (data.Day < 10)
                                    date += "0";
                                date += data.Day;

                                _finalresult8.Rows[_finalresult8.Rows.Count - 1]["Data"] = dataTableVacations.Rows[i]["startDate"];
                                // numberDays is assigned as the source value into the text column,
                                // with no separator replacement.
                                _finalresult8.Rows[_finalresult8.Rows.Count - 1]["nHoras"] = dataTableVacations.Rows[i]["numberDays"];

                                _finalresultForm5.Rows.Add();
                                _finalresultForm5.Rows[_finalresultForm5.Rows.Count - 1]["idColumn"] = idColumn;
                                _finalresultForm5.Rows[_finalresultForm5.Rows.Count - 1]["regType"] = "F";
                                _finalresultForm5.Rows[_finalresultForm5.Rows.Count - 1]["ref"] = "000";
                                _finalresultForm5.Rows[_finalresultForm5.Rows.Count - 1]["numFunc"] = dataTableVacations.Rows[i]["number"];
                                _finalresultForm5.Rows[_finalresultForm5.Rows.Count - 1]["Data"] = date;
                                _finalresultForm5.Rows[_finalresultForm5.Rows.Count - 1]["nHoras"] = dataTableVacations.Rows[i]["numberDays"];

                                idColumn++;
                            }
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Checks _finalresult8 for rows, while BuildConfFile1 writes the grid's table.
        /// AddEmployeeData fills both in step, so after a consult their row counts agree.
        /// </summary>
        protected void ButtonCreate_Click(object sender, EventArgs e)
        {

            if (_finalresult8.Rows.Count == 0)
            {
                // No file is created when the last consult found nothing or when no consult has
                // been run on this page.
                ShowAlertBox(Resx.TheTableHasNoData, "Error", "");
                return;
            }

            BuildConfFile1();

        }

        /// <summary>
        /// Writes the grid's bound table to a new file and opens its download URL in a new window.
        /// Failures are logged and shown as an error alert instead of being thrown.
        /// </summary>
        private void BuildConfFile1()
        {
            try
            {
                //definirPathFicheiro
                string newFileName = "siRHus" + DateTime.Now.ToString("yyyy_MM_dd_HH_mm") + "_" + Guid.NewGuid().ToString("N") + ".xls";
                // The name combines a minute-level timestamp with a GUID in N format, such as
                // siRHus2024_03_05_14_30_ followed by 32 hex digits and .xls, so two exports in
                // the same minute get different files. Despite the extension, the content is plain
                // semicolon-separated text.
                string fileName = Path.Combine(TimeTrackLogic.DownloadsPath, newFileName);
                Utils.EnsureDirectoryExists(fileName); // Garante que a pasta existe para o ficheiro

                //criar ficheiro
                StreamWriter sw = File.CreateText(fileName);

                try
                {
                    string str;

                    // Takes the table from the grid's DataSource, which Page_Load rebinds to
                    // _finalresultForm5 on each postback.
                    System.Data.DataTable dataTable = (System.Data.DataTable)ASPxGridView1.DataSource;

                    //Auditar Exportção
                    string action = String.Format(Shared.Rm_GetString("ExportFilesIntegration", "PT"), "SiRHus");
                    string action_en = String.Format(Shared.Rm_GetString("ExportFilesIntegration", "EN"), "SiRHus");
                    string action_fr = String.Format(Shared.Rm_GetString("ExportFilesIntegration", "FR"), "SiRHus");
                    string action_es = String.Format(Shared.Rm_GetString("ExportFilesIntegration", "ES"), "SiRHus");

                    TimeTrackLogic.Logic.Core.addSystemAudit("4a6e396f-1d89-4f5d-b315-097aa408b859", action, action_en, action_fr, action_es, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");

                    // Each row becomes one line of the form regType;ref;numFunc;Data;nHoras, with
                    // no header line, for example E;000;123;2024-03-05;3.50.
                    for (int i = 0; i < dataTable.Rows.Count; i++)
                    {
                        str = dataTable.Rows[i]["regType"].ToString();
                        str += ";";
                        str += dataTable.Rows[i]["ref"].ToString();
                        str += ";";
                        str += dataTable.Rows[i]["numFunc"].ToString();
                        str += ";";
                        str += dataTable.Rows[i]["Data"].ToString();
                        str += ";";
                        str += dataTable.Rows[i]["nHoras"].ToString();

                        sw.WriteLine(str);
                        str = string.Empty;
                    }

                    //open file
                    FileInfo fileConf = new FileInfo(fileName);

                    // The URL is DownloadsUrl with the bare file name appended; no path separator
                    // is added here.
                    if (fileConf.Exists)
                    {
                        // Download file insted of open -> dont leave reserved in server 
                        string redirectURL = TimeTrackLogic.DownloadsUrl + fileConf.Name;

                        // Registering through ScriptManager lets the window.open script also run
                        // after partial-page updates.
                        ScriptManager.RegisterStartupScript(this, this.GetType(), "OpenWindow", "window.open('" + redirectURL + "','_blank');", true);
                    }

                    ShowAlertBox(Resx.FileCreatedSuccess, "Success", "");

                    dataTable?.Dispose();
                }
                catch (Exception ex)
                {
                    // Errors while writing are caught here, so the writer below is still closed,
                    // and the file may hold only the lines written before the error.
                    time.track.utils.Shared.Log.Error("BuildConfFile1", ex);
                    ShowAlertBox(Resx.ErrorCreatingFile, "Error", "");
                }

                //fechar cliente
                if (sw != null)
                {
                    // Closing flushes the buffered lines to disk. The download script registered
                    // above runs only in the browser after the response, by which time the file is
                    // complete.
                    sw.Close();
                }
            }
            catch (Exception ex)
            {
                // Catches failures that occur before writing starts, such as creating the folder
                // or the file.
                time.track.utils.Shared.Log.Error("BuildConfFile1", ex);
                ShowAlertBox(Resx.ErrorCreatingFile, "Error", "");
            }
        }

    }
}
