/*
 * Builds a monthly attendance grid for one employee and lets authorised users validate,
 * invalidate, recalculate or edit that month. Page_Load picks the employee and month from, in
 * order of precedence, the logged-in employee when the role flag OnlyIsDataBool is set, the
 * remembered last selection, or the query string. It then calls LoadData. LoadData merges, day by
 * day, one prefetched work-resume query with each day's clock movements into a DataTable with a
 * totals row, and stores that table in dtEmployeeMovements so later postbacks can rebind it.
 * ASPxGridView1_HtmlRowCreated reads the hidden columns of that table to colour rows and switch
 * the closed/approved icons. The button handlers act on the focused tree node and the year/month
 * combos, either writing closed states, recalculating with an audit entry, or setting
 * idEmployeeEdit and dateEmployeeEdit before opening a client-side panel.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;
using DevExpress.Web;
using Newtonsoft.Json;
using System.Linq;
using System.Web.Services;
using System.Drawing;
using time.track.logic.Dtos;
using time.track.logic;
using time.track.resources.Resources.Localization;
using System.Drawing.Drawing2D;
using StringBuilder = System.Text.StringBuilder;
using Color = System.Drawing.Color;
using Image = System.Web.UI.WebControls.Image;
using System.Web;
using System.Reflection;
using System.Web.UI.HtmlControls;
using System.Web.Configuration;

namespace time.track.portal.Employees
{
    public partial class Employees_EmployeeMovements : BasePageExtended
    {
        /// <summary>
        /// Holds a default caption that loadLanguageResources replaces with the localized text. It
        /// is protected, so the .aspx markup class, which derives from this one, can read it.
        /// </summary>
        protected string textMoviments = "Movimentos";
        protected string textConfirmation = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            // The access check runs before anything else. When it fails, the method returns before
            // any control is bound or any resource text is set.
            if (!ValidateUserAccess(Oids.idFunctionstimetrackPortalMovimentsUpdate)) { return; }
            loadLanguageResources();
            // EditTask is reset to false on every request, postbacks and callbacks included.
            EditTask = false;
            // Full initialisation runs only on the first GET. Postbacks and callbacks skip to the
            // else branch, which rebinds the table built earlier.
            if (!IsCallback && !IsPostBack)
            {
                // Each toolbar button is hidden unless its function id exists for the current
                // user. Validate and Invalidate each hide both their plain and "(Employees)"
                // variants.
                if (!TimeTrackLogic.Logic.FunctionExists(Oids.idFunctionstimetrackPortalMovimentsUpdateAddMoviment))
                {
                    ASPxButtonNew.Visible = false;
                }
                if (!TimeTrackLogic.Logic.FunctionExists(Oids.idFunctionstimetrackPortalMovimentsUpdateValidate))
                {
                    ASPxButtonValid.Visible = false;
                    ASPxButtonValidToEmployees.Visible = false;
                }
                if (!TimeTrackLogic.Logic.FunctionExists(Oids.idFunctionstimetrackPortalMovimentsUpdateInvalidate))
                {
                    ASPxButtonInvalid.Visible = false;
                    ASPxButtonInvalidToEmployees.Visible = false;
                }
                AddViewPageAudit("EditMovements", "");
                // Clears the table cached by LoadData, so a fresh visit never rebinds the rows of
                // a previous selection.
                dtEmployeeMovements = null;
                //Vem de mapa
                string Emp = "0";
                int Month = 0;
                int Year = 0;
                // Both idEmployee and date must be present. The pair is parked in the WorkRes
                // fields and consumed further down, after LoadInitialData has reset the combos.
                if (Request.QueryString["idEmployee"] != null && Request.QueryString["date"] != null)
                {
                    idEmpWorkRes = Request.QueryString["idEmployee"].ToString();
                    // Users with the OnlyIsDataBool role cannot open another employee this way.
                    // Any other id is silently replaced with their own.
                    if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
                    {
                        if (idEmpWorkRes != TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString())
                        {
                            idEmpWorkRes = TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString();
                        }
                    }
                    idDepWorkRes = "623e6c22-5f51-469d-851e-818b95d5bf33";
                    // Only the month and year of the passed date are kept. The day part is
                    // discarded.
                    var eDate = Convert.ToDateTime(Request.QueryString["date"]);
                    monthWorkRes = eDate.Month;
                    yearWorkRes = eDate.Year;
                }
                if (Request.QueryString["emp"] != null)
                {
                    Emp = Request.QueryString["emp"].ToString();
                }
                if (Request.QueryString["month"] != null)
                {
                    // Convert.ToInt32 accepts only numeric text here. A missing parameter leaves
                    // Month and Year at 0, which means "use the combo value" further down.
                    Month = Convert.ToInt32(Request.QueryString["month"]);
                }
                if (Request.QueryString["year"] != null)
                {
                    Year = Convert.ToInt32(Request.QueryString["year"]);
                }
                // Must run before the combos are set from query values, because it resets year and
                // month to today and hides mov5–mov10.
                LoadInitialData();
                try
                {
                    // Moves the parked WorkRes values into the locals and resets the fields to
                    // "0"/0, so they are consumed only once. Month 3 becomes SelectedIndex 2, and
                    // Emp becomes non-"0", so the third branch below loads the data.
                    if (Emp == "0" && idEmpWorkRes != null && idEmpWorkRes != "0")
                    {
                        Emp = idEmpWorkRes;
                        idEmpWorkRes = "0";
                        Month = monthWorkRes;
                        monthWorkRes = 0;
                        Year = yearWorkRes;
                        yearWorkRes = 0;
                        idDepWorkRes = "0";
                        ASPxComboBoxYear.Value = Year;
                        ASPxComboBoxMonth.SelectedIndex = Month - 1;
                        var employee = TimeTrackLogic.Logic.EmployeeDetails.EmployeeList.FirstOrDefault(x => x.IdEmployees.ToString() == Emp);
                        if (employee != null)
                        {
                            SelectionTree.SetFocusedNode(employee.IdEmployees, employee.Name);
                        }
                    }
                }
                catch
                {

                }
                // Branch precedence: role-limited users always see their own data. Otherwise, with
                // no emp given, the last remembered selection is reloaded. Otherwise the emp
                // parameter is used. Failing all of these, LoadData("0",0,0) reads the tree, which
                // normally has nothing focused yet.
                if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
                {
                    int selectedYear = SharedUtils.GetInt(ASPxComboBoxYear.Value, DateTime.Now.Year);
                    // The month items are in calendar order starting at index 0, so SelectedIndex
                    // + 1 is the month number.
                    int selectedMonth = Convert.ToInt32(ASPxComboBoxMonth.SelectedIndex + 1);
                    LoadData(TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString(), selectedYear, selectedMonth);
                }
                else if (idEmployeeEmployeeMovements != null && Emp == "0")
                {
                    // The remembered year and month were stored by the last LoadData call. They
                    // are restored into the combos so the grid and its header agree.
                    ASPxComboBoxYear.Value = yearEmployeeMovements;
                    ASPxComboBoxMonth.SelectedIndex = monthEmployeeMovements - 1;
                    var employee = TimeTrackLogic.Logic.EmployeeDetails.EmployeeList.FirstOrDefault(x => x.IdEmployees.ToString() == idEmployeeEmployeeMovements);
                    if (employee != null)
                    {
                        SelectionTree.SetFocusedNode(employee.IdEmployees, employee.Name);
                        LoadData(idEmployeeEmployeeMovements, yearEmployeeMovements, monthEmployeeMovements);
                    }
                }
                else if (Emp != "0")
                {
                    // Missing year or month falls back to the combos, which LoadInitialData set to
                    // today. For example, ?emp=X&month=4 shows April of the current year.
                    if (Year == 0) { Year = SharedUtils.GetInt(ASPxComboBoxYear.Value, DateTime.Now.Year); }
                    if (Month == 0) { Month = ASPxComboBoxMonth.SelectedIndex + 1; }
                    ASPxComboBoxYear.Value = Year;
                    ASPxComboBoxMonth.SelectedIndex = Month - 1;
                    var employee = TimeTrackLogic.Logic.EmployeeDetails.EmployeeList.FirstOrDefault(x => x.IdEmployees.ToString() == Emp);
                    // An id not found in EmployeeList loads nothing. The grid then stays empty,
                    // and the combos keep the values already assigned.
                    if (employee != null)
                    {
                        SelectionTree.SetFocusedNode(employee.IdEmployees, employee.Name);
                        LoadData(Emp, Year, Month);
                    }
                }
                else
                {
                    LoadData("0", 0, 0);
                }
                // The grid opens with every detail row collapsed and no row focused.
                ASPxGridView1.DetailRows.CollapseAllRows();
                ASPxGridView1.FocusedRowIndex = -1;
            }
            else
            {
                if (dtEmployeeMovements != null)
                {
                    // Rebinding on every postback keeps the grid populated without repeating the
                    // month's database queries.
                    ASPxGridView1.DataSource = dtEmployeeMovements;
                    ASPxGridView1.DataBind();
                }
            }
        }
        private void loadLanguageResources()
        {
            UpdateBreadcrumbText(Resx.Time, Resx.EditMovements);
            SetActiveMenuItems("ParentTime", "EditMovements");
            // Grid captions and edit-related configuration are tied to the edit-movement function
            // id.
            ConfigureGridResources(ASPxGridView1, Oids.idFunctionstimetrackPortalMovimentsUpdateEditMoviment);
            PageHeaderLabel.Text = Resx.EditMovements;
            ASPxLabel6.Text = Resx.Employee + ":";
            ASPxLabelYear.Text = Resx.Year + ":";
            ASPxLabelMonth.Text = Resx.Month + ":";
            ASPxButtonConsult.Text = Resx.Consult;
            ASPxButtonRecalc.Text = Resx.Recalculate;
            ASPxButtonNew.Text = Resx.New;
            ASPxButtonValid.Text = Resx.ValidateAttendanceSheet;
            ASPxButtonInvalid.Text = Resx.InvalidateAttendanceSheet;
            ASPxButtonValidToEmployees.Text = Resx.ValidateAttendanceSheet + " (" + Resx.Employees + ")";
            ASPxButtonInvalidToEmployees.Text = Resx.InvalidateAttendanceSheet + " (" + Resx.Employees + ")";
            // Overwrites the default text of the protected caption fields, so the markup shows the
            // localized wording.
            textMoviments = Resx.Movements;
            textConfirmation = Resx.DoesTheAttendanceSheetContainErrorsDoYouWantToValidateAnyway;
        }
        /// <summary>
        /// Sets up the selection controls shared by every first load. It must run before any code
        /// that assigns the combos.
        /// </summary>
        private void LoadInitialData()
        {
            // Role-limited users cannot choose another employee, so the department tree, its label
            // and the node dropdown are all hidden.
            if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
            {
                SelectionTree.TreeDeps.Enabled = false;
                SelectionTree.TreeDeps.Visible = false;
                ASPxLabel6.Visible = false;
                SelectionTree.DdNodes.Visible = false;
            }
            //============================================= YEAR =============================================
            ASPxComboBoxYear.DataSource = YearDto.GetData(2010, 2050);
            ASPxComboBoxYear.DataBind();
            ASPxComboBoxYear.Value = DateTime.Now.Year;
            //============================================= MONTHS =============================================
            ASPxComboBoxMonth.Items.Clear();
            // The combo is cleared first, so repeated calls never duplicate the month list.
            ASPxComboBoxMonth.Items.AddRange(TimeTrackLogic.Logic.Parameters.Months);
            ASPxComboBoxMonth.SelectedIndex = DateTime.Now.Month - 1;
            // Only mov1–mov4 start visible. LoadData turns each later column on once any day in
            // the month has that many movements.
            ASPxGridView1.Columns["mov5"].Visible = false;
            ASPxGridView1.Columns["mov6"].Visible = false;
            ASPxGridView1.Columns["mov7"].Visible = false;
            ASPxGridView1.Columns["mov8"].Visible = false;
            ASPxGridView1.Columns["mov9"].Visible = false;
            ASPxGridView1.Columns["mov10"].Visible = false;
        }
        protected void ButtonConsult_Click(object sender, EventArgs e)
        {
            refreshData();
        }
        /// <summary>
        /// Like the consult button, this only reloads the grid. The recalculation with its audit
        /// entry lives in ASPxButtonRecalc_Click.
        /// </summary>
        protected void ButtonRecalc_Click(object sender, EventArgs e)
        {
            refreshData();
        }
        /// <summary>
        /// Checks the current selection, then reloads. For a non-restricted user, a department node
        /// or no node aborts with an alert. A role-limited user may only view months whose first
        /// day is not after now: on 15 March, March is allowed and April is rejected.
        /// </summary>
        public void refreshData()
        {
            if (!TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
            {
                TreeDto selectedNode = SelectionTree.GetFocusedNode();
                if (selectedNode == null)
                {
                    ShowAlertBox(Resx.YouMustSelectTheEmployeeYouWantToLook, "Error", "");
                    return;
                }
                if (TimeTrackLogic.Logic.AuxiliarTables.Departments.Any(x => x.IdDepartment == selectedNode.Id))
                {
                    ShowAlertBox(Resx.YouMustSelectTheEmployeeYouWantToLook, "Error", "");
                    return;
                }
            }
            if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
            {
                int selectedYear = SharedUtils.GetInt(ASPxComboBoxYear.Value, DateTime.Now.Year);
                int selectedMonth = Convert.ToInt32(ASPxComboBoxMonth.SelectedIndex + 1);
                if (DateTime.Now < new DateTime(selectedYear, selectedMonth, 1))
                {
                    ShowAlertBox(Resx.YouCanOnlyViewDataForMonthsAlreadyPassed, "Error", "");
                    return;
                }
                LoadData(TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString(), selectedYear, selectedMonth);
            }
            else
            {
                // Passing "0" makes LoadData read the employee from the focused tree node and the
                // period from the combos itself.
                LoadData("0", 0, 0);
            }
            ASPxGridView1.DetailRows.CollapseAllRows();
            ASPxGridView1.FocusedRowIndex = -1;
        }
        /// <summary>
        /// Builds the grid table for one employee and month. Emp "0" means "read the tree and the
        /// combos"; any other value uses the Year and Month arguments. Each day gets one row,
        /// skipped rows aside, plus a Total row. Any exception is logged at Debug level, and both
        /// the grid and dtEmployeeMovements are then left as they were.
        /// </summary>
        private void LoadData(string Emp, int Year, int Month)
        {
            //====================================================================
            //Tabela que vai ser apresentada
            try
            {
                DataTable tmpT = CreateTable();
                string[] mov = new string[8];
                string justification = "";
                string id = String.Empty;
                string justificationHR = String.Empty;
                string idEmp = "0";
                int selectedYear = 0;
                int selectedMonth = 0;
                if (Emp == "0")
                {
                    TreeDto selectedNode = SelectionTree.GetFocusedNode();
                    if (selectedNode == null)
                    {
                        return;
                    }
                    else if (TimeTrackLogic.Logic.AuxiliarTables.Departments.Any(x => x.IdDepartment == selectedNode.Id))
                    {
                        SelectionTree.DdNodes.Text = "";
                        return;
                    }
                    else
                    {
                        Guid idemp = selectedNode.Id;
                        idEmp = idemp.ToString();
                        selectedYear = SharedUtils.GetInt(ASPxComboBoxYear.Value, DateTime.Now.Year);
                        selectedMonth = (int)(ASPxComboBoxMonth.SelectedIndex + 1);
                    }
                }
                else
                {
                    idEmp = Emp;
                    selectedYear = Year;
                    selectedMonth = Month;
                }
                // Remembers the selection, so Page_Load's second branch can reopen the same
                // employee and month on a later visit.
                yearEmployeeMovements = selectedYear;
                monthEmployeeMovements = selectedMonth;
                idEmployeeEmployeeMovements = idEmp;
                // Starts at the first of the month. It advances one day per iteration, the skip
                // path included.
                DateTime day = new DateTime(selectedYear, selectedMonth, 1);
                int diasMes = DateTime.DaysInMonth(selectedYear, selectedMonth);
                TimeSpan totalItinere = new TimeSpan(0, 0, 0);
                TimeSpan totalHoras = new TimeSpan(0, 0, 0);
                TimeSpan totalAusencias = new TimeSpan(0, 0, 0);
                //============================================================
                //Prefetch all the necessary data for the employee's work resume
                var prefetchedData = TimeTrackLogic.Logic.DbMethods.GetWorkResume(day.Date, day.Date.AddMonths(1).AddSeconds(-1), idEmp, "", false, false, false, false, false, false);
                // Holds the end of the previous day's window. It starts at the minimum date, so
                // the first day is never clamped.
                var dateToVerify = SharedUtils.GetMinimunDate();
                for (int i = 0; i < diasMes; i++)
                {
                    justification = "";
                    justificationHR = String.Empty;
                    id = string.Empty;
                    // Resized to ten slots each day, matching the mov1–mov10 columns that the row
                    // insertions read by position.
                    mov = new string[10];
                    string sheduleName = "";
                    string totHoursScales = "00:00";
                    string nHorasEfe = "00:00";
                    string terminals = "";
                    string terminalHR = string.Empty;
                    bool erro = false;
                    bool feriado = false;
                    bool ferias = false;
                    bool faltas = false;
                    string textFaltas = "";
                    bool closed = false;
                    bool closedToEmployees = false;
                    //==================================================================
                    DateTime dateMov = day.Date;
                    // The default window is the calendar day. It is replaced below by the work
                    // resume's startOfDay/endOfDay, or by the day's schedule.
                    DateTime endDateMov = dateMov.AddDays(1).AddSeconds(-1);

                    bool add = false;
                    if (prefetchedData != null && prefetchedData.Rows.Count > 0)
                    {
                        // DataTable.Select filters the prefetched rows to this calendar day. Only
                        // the first match is used.
                        DataRow[] results = prefetchedData.Select($"date >= '{Utils.DateTimeToString(dateMov)}' AND date <= '{Utils.DateTimeToString(endDateMov)}' ");
                        if (results.Length > 0)
                        {
                            add = true;
                            totHoursScales = Convert.ToDateTime(results[0]["minWorkHours"]).ToString("HH:mm");
                            feriado = TimeTrackLogic.Logic.Core.GetHolidayFromWorkResume(results[0], dateMov, idEmp);

                            // Full effective hours are shown only when extra hours are not hidden
                            // and FullEffectiveHours is on. Otherwise the plain effective hours
                            // are used.
                            if (!TimeTrackLogic.Logic.Parameters.ParametersDto.PortalHideExtraHours && TimeTrackLogic.Logic.Parameters.ParametersDto.FullEffectiveHours)
                            {
                                nHorasEfe = Convert.ToDateTime(results[0]["fullefectiveWorkHours"]).ToString("HH:mm");
                            }
                            else
                            {
                                nHorasEfe = Convert.ToDateTime(results[0]["efectiveWorkHours"]).ToString("HH:mm");
                            }
                            // The work resume's colours go into id and terminalHR. Those variables
                            // land in the backColor and textColor columns of the row added below.
                            id = results[0]["backColor"].ToString();
                            terminalHR = results[0]["textColor"].ToString();
                            sheduleName = results[0]["schedule"].ToString();
                            ferias = Convert.ToBoolean(results[0]["isOnVacancies"]);
                            faltas = Convert.ToBoolean(results[0]["isOnAbsences"]);
                            textFaltas = results[0]["absenceDescription"].ToString();
                            dateMov = Convert.ToDateTime(results[0]["startOfDay"]);
                            endDateMov = Convert.ToDateTime(results[0]["endOfDay"]);
                            var isento = Convert.ToBoolean(results[0]["isento"]);
                            var idSchedule = results[0]["idSchedule"].ToString();
                            closed = Convert.ToBoolean(results[0]["closed"]);
                            closedToEmployees = Convert.ToBoolean(results[0]["closedToEmployees"]);
                        }
                    }

                    //Verificação de feriados
                    if (!add)
                    {
                        feriado = TimeTrackLogic.Logic.Core.VerifyHolidays(dateMov, idEmp);

                        var scaleOfDay = Core.GetScheduleFromDate(idEmp, day);
                        if (scaleOfDay != null)
                        {
                            dateMov = scaleOfDay.StartOfDay;
                            endDateMov = scaleOfDay.EndOfDay;
                        }
                    }
                    // Keeps windows from overlapping. If the previous day ended at 02:00 and today
                    // starts at 00:00, today starts at 02:00 instead, so a 01:00 punch counts only
                    // for the previous day. An end earlier than the start collapses to the start.
                    if (dateMov < dateToVerify)
                    {
                        dateMov = dateToVerify;
                    }
                    if (endDateMov < dateMov)
                    {
                        endDateMov = dateMov;
                    }
                    dateToVerify = endDateMov;

                    // The schedule label gains " | Holiday", " | Vacations" or " | Absence" in
                    // that order. An empty label takes the bare word.
                    if (feriado)
                    {
                        if (sheduleName.Length < 1)
                        {
                            sheduleName = Resx.Holiday;
                        }
                        else
                        {
                            sheduleName = sheduleName + " | " + Resx.Holiday;
                        }
                    }
                    if (ferias)
                    {
                        if (sheduleName.Length < 1)
                        {
                            sheduleName = Resx.Vacations;
                        }
                        else
                        {
                            sheduleName = sheduleName + " | " + Resx.Vacations;
                        }
                    }
                    if (faltas)
                    {
                        if (sheduleName.Length < 1)
                        {
                            sheduleName = Resx.Absence;
                        }
                        else
                        {
                            sheduleName = sheduleName + " | " + Resx.Absence;
                        }
                        justification += textFaltas;
                    }
                    //Calculo das Faltas
                    try
                    {
                        // Absence hours are summed from the justification text. It is split on
                        // '|', then on '-', and the second part is parsed as a TimeSpan. "Medical
                        // - 02:30 | Course - 01:00" adds 3:30. Parts without a '-' or with an
                        // unparseable time add nothing.
                        if (justification != "")
                        {
                            foreach (string oneJustification in justification.Split('|'))
                            {
                                TimeSpan tsFaltas;
                                tsFaltas = new TimeSpan();
                                string[] jf = oneJustification.Split('-');
                                if (jf.Length > 1 && TimeSpan.TryParse(jf[1].Trim(), out tsFaltas))
                                {
                                    totalAusencias = totalAusencias.Add(tsFaltas);
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Shared.Log.Error("LoadData EmployeeMovements: " + justification + " " + ex.Message, ex);
                    }
                    // i is zero-based, so on the 10th of the current month, days 11 onward take
                    // this path. Those rows get no movements, "00:00" effective hours and no
                    // colours. They are never error-checked, and they add nothing to the expected
                    // or effective totals.
                    if ((i >= DateTime.Now.Day && selectedMonth >= DateTime.Now.Month) && selectedYear >= DateTime.Now.Year)
                    {
                        // Role-limited users with OnlyShowToRolesOnlyIsDataDaysWithErrors see no
                        // such upcoming rows at all.
                        if (!TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool || !TimeTrackLogic.Logic.Parameters.ParametersDto.OnlyShowToRolesOnlyIsDataDaysWithErrors)
                        {
                            tmpT.Rows.Add(i, day.Day.ToString(), mov[0], mov[1], mov[2], mov[3], mov[4], mov[5], mov[6], mov[7], mov[8], mov[9], sheduleName, totHoursScales, "00:00", justification, justificationHR, terminals, erro, feriado, ferias, "", "", closed, closedToEmployees);
                        }
                        day = day.AddDays(1);
                        continue;
                    }
                    DataTable tmpMov = new DataTable();
                    string marks = string.Empty;
                    // Movements are fetched for the clamped window, not the calendar day, so night
                    // shifts stay together on their starting day.
                    tmpMov = TimeTrackLogic.Logic.DbMethods.GetAllEmployeeMovimentsWithoutWorkCodeFrominterval(idEmp, dateMov, endDateMov);
                    if (tmpMov != null)
                    {
                        for (int k = 0; k < tmpMov.Rows.Count; k++)
                        {
                            // At most ten movements fill the columns and the terminal list. The
                            // parity check further down still counts every returned row.
                            if (k < 10)
                            {
                                // Columns are only ever switched on here. One day with six punches
                                // makes mov5 and mov6 visible for the whole month.
                                ASPxGridView1.Columns["mov" + (k + 1).ToString()].Visible = true;
                                string hours = Convert.ToDateTime(tmpMov.Rows[k]["date"]).ToString("HH:mm");
                                var nameTerminal = tmpMov.Rows[k]["deviceName"].ToString();
                                // Movements from this fixed device id get " (A)" when their
                                // justification matches the fixed text below, and " (M)"
                                // otherwise. The terminal name is replaced by the creating user's
                                // username when an idUser other than "0" resolves to one.
                                if (tmpMov.Rows[k]["device"].ToString() == "1b427d1e-48e0-43b4-b960-30020af78eaa")
                                {
                                    //Web
                                    if (tmpMov.Rows[k]["justification"].ToString() == "Saída automática de horário")
                                    {
                                        hours += " (A)";
                                    }
                                    else
                                    {
                                        hours += " (M)";
                                    }
                                    var idUsers = "0";
                                    try
                                    {
                                        idUsers = tmpMov.Rows[k]["idUser"].ToString();
                                    }
                                    catch
                                    {

                                    }
                                    if (idUsers != "0")
                                    {
                                        var moviUser = TimeTrackLogic.Logic.DbMethods.GetUserData(idUsers);
                                        var username = "";
                                        if (moviUser != null && moviUser.Rows.Count > 0)
                                        {
                                            username = moviUser.Rows[0]["username"].ToString();
                                        }

                                        if (username.Length > 0)
                                        {
                                            nameTerminal = username;
                                        }
                                    }
                                }
                                // Both approvals default to true when the columns are missing or
                                // unconvertible. Either one false appends " (NA)", giving for
                                // example "08:15 (M) (NA)".
                                var approved = true;
                                var approvedBySupervisor = true;
                                try
                                {
                                    approved = Convert.ToBoolean(tmpMov.Rows[k]["approved"]);
                                    approvedBySupervisor = Convert.ToBoolean(tmpMov.Rows[k]["approvedBySuperior"]);
                                }
                                catch
                                {

                                }
                                if (!approved || !approvedBySupervisor)
                                {
                                    hours += " (NA)";
                                }
                                mov[k] = hours;
                                // Builds " | T1 | T2" without repeats. The test is a substring
                                // match, so a name contained in an earlier one is skipped.
                                if (!marks.Contains(nameTerminal))
                                {
                                    marks = marks + " | " + nameTerminal;
                                }

                            }
                        }
                    }

                    if (tmpMov.Rows.Count > 0)
                    {
                        // Drops the first two characters of the built list, " |", leaving " T1 |
                        // T2".
                        terminals = marks.Substring(2);
                    }
                    // A day is flagged when its movement count is odd and its window starts before
                    // today. Three punches yesterday is an error; three punches today is not yet
                    // one.
                    if (sheduleName.Contains(Resx.Absence) || sheduleName.Contains(Resx.Vacations))
                    {
                        if (tmpMov.Rows.Count % 2 != 0 && dateMov.Date < DateTime.Now.Date)
                        {
                            erro = true;
                        }
                    }
                    else if (dateMov.Date < DateTime.Now.Date && tmpMov.Rows.Count % 2 != 0)
                    {
                        erro = true;
                    }
                    //===================
                    //Horas Totais
                    totalHoras = totalHoras.Add(TimeSpan.Parse(totHoursScales));
                    totalItinere = totalItinere.Add(TimeSpan.Parse(nHorasEfe));

                    // The non-short-circuit | means a day with an error is always added, even for
                    // role-limited users who are shown only errored days.
                    if ((!TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool || !TimeTrackLogic.Logic.Parameters.ParametersDto.OnlyShowToRolesOnlyIsDataDaysWithErrors) | erro)
                    {
                        tmpT.Rows.Add(i, day.Day.ToString(), mov[0], mov[1], mov[2], mov[3], mov[4], mov[5], mov[6], mov[7], mov[8], mov[9], sheduleName, totHoursScales, nHorasEfe, justification, justificationHR, terminals, erro, feriado, ferias, id, terminalHR, closed, closedToEmployees);
                    }
                    day = day.AddDays(1);
                }
                //===================
                //Horas Totais
                string hrsteo = ((totalHoras.Days * 24) + totalHoras.Hours).ToString();
                if (hrsteo.Length < 2)
                {
                    hrsteo = "0" + hrsteo;
                }
                hrsteo = hrsteo + ":";
                if (totalHoras.Minutes < 10)
                {
                    hrsteo = hrsteo + "0";
                }
                hrsteo = hrsteo + totalHoras.Minutes;
                //==============
                string hrsEfe = ((totalItinere.Days * 24) + totalItinere.Hours).ToString();
                if (hrsEfe.Length < 2)
                {
                    hrsEfe = "0" + hrsEfe;
                }
                hrsEfe = hrsEfe + ":";
                if (totalItinere.Minutes < 10)
                {
                    hrsEfe = hrsEfe + "0";
                }
                hrsEfe = hrsEfe + totalItinere.Minutes;
                //==============
                string jushor = ((totalAusencias.Days * 24) + totalAusencias.Hours).ToString();
                if (jushor.Length < 2)
                {
                    jushor = "0" + jushor;
                }
                jushor = jushor + ":";
                if (totalAusencias.Minutes < 10)
                {
                    jushor = jushor + "0";
                }
                jushor = jushor + totalAusencias.Minutes;
                // The Total row uses id 99 and day "Total". HtmlRowCreated and
                // ImageButtonEditPanel_Command both recognise that text, and the row is omitted
                // for users shown only errored days.
                if (!TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool || !TimeTrackLogic.Logic.Parameters.ParametersDto.OnlyShowToRolesOnlyIsDataDaysWithErrors)
                {
                    tmpT.Rows.Add(99, "Total", "", "", "", "", "", "", "", "", "", "", "", hrsteo, hrsEfe, jushor, "", "", false, false, false, "", "", false, false);
                }
                //============================================================
                dtEmployeeMovements = tmpT;
                ASPxGridView1.DataSource = tmpT;
                ASPxGridView1.DataBind();
            }
            catch (Exception exc)
            {
                Shared.Log.Debug("Error loadData EmployeeMovements: " + exc.Message, exc);
            }
        }
        /// <summary>
        /// The column order must match the 25 positional values passed to Rows.Add in LoadData.
        /// Reordering or inserting a column would shift every later value into the wrong field.
        /// </summary>
        private DataTable CreateTable()
        {
            DataTable tmpT = new DataTable();
            tmpT.Columns.Add("id", typeof(int));
            tmpT.Columns.Add("day", typeof(string));
            tmpT.Columns.Add("mov1", typeof(string));
            tmpT.Columns.Add("mov2", typeof(string));
            tmpT.Columns.Add("mov3", typeof(string));
            tmpT.Columns.Add("mov4", typeof(string));
            tmpT.Columns.Add("mov5", typeof(string));
            tmpT.Columns.Add("mov6", typeof(string));
            tmpT.Columns.Add("mov7", typeof(string));
            tmpT.Columns.Add("mov8", typeof(string));
            tmpT.Columns.Add("mov9", typeof(string));
            tmpT.Columns.Add("mov10", typeof(string));
            tmpT.Columns.Add("sheduleName", typeof(string));
            tmpT.Columns.Add("totHoursScales", typeof(string));
            tmpT.Columns.Add("nHorasEfe", typeof(string));
            tmpT.Columns.Add("justFunc", typeof(string));
            tmpT.Columns.Add("justRH", typeof(string));
            tmpT.Columns.Add("terminal", typeof(string));
            tmpT.Columns.Add("hasError", typeof(bool));
            tmpT.Columns.Add("isHoliday", typeof(bool));
            tmpT.Columns.Add("hasVacations", typeof(bool));
            tmpT.Columns.Add("backColor", typeof(string));
            tmpT.Columns.Add("textColor", typeof(string));
            tmpT.Columns.Add("closed", typeof(bool));
            tmpT.Columns.Add("closedToEmployees", typeof(bool));
            return tmpT;
        }
        protected void ASPxComboBoxDepartments_SelectedIndexChanged(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Ignores a null image. Any exception is logged instead of thrown, so one missing template
        /// control never stops row rendering.
        /// </summary>
        private void SetImageVisibility(Image img, bool isVisible)
        {
            try
            {
                if (img != null)
                {
                    img.Visible = isVisible;
                }
            }
            catch (Exception ex)
            {
                TimeTrackLogic.Logic.LogExceptions("", ex, MethodInfo.GetCurrentMethod().Name);
            }
        }

        /// <summary>
        /// Looks up a control in the row's cell template by id. It returns the control only when it
        /// is an Image, and null otherwise or on failure, with the client id prefixed to the logged
        /// error.
        /// </summary>
        private Image GetImage(ASPxGridView grid, string name, int index)
        {
            try
            {
                var control = grid.FindRowCellTemplateControl(index, null, name);
                return control is Image image ? image : null;
            }
            catch (Exception ex)
            {
                var methodName = MethodInfo.GetCurrentMethod().Name;
                var errorMessage = $"{(TimeTrackLogic.Logic.ClientId != "" ? TimeTrackLogic.Logic.ClientId + " " : "")}Error on {methodName}: {ex.Message} | StackTrace: {ex.StackTrace}";
                Shared.Log.Error(errorMessage, ex);
                return null;
            }
        }
        /// <summary>
        /// Styles each data row as it renders. Non-data rows, missing logic objects and an empty
        /// year combo all return early. Every exception is logged, so rendering continues.
        /// </summary>
        protected void ASPxGridView1_HtmlRowCreated(object sender, DevExpress.Web.ASPxGridViewTableRowEventArgs e)
        {
            try
            {

                if (TimeTrackLogic == null || TimeTrackLogic.Logic == null || TimeTrackLogic.Logic.EmployeeDetails == null || e == null || e.Row == null || sender == null || e.RowType != GridViewRowType.Data || ASPxComboBoxYear.SelectedItem == null)
                {
                    return;
                }
                var grid = sender as ASPxGridView;
                if (grid == null)
                {
                    return;
                }
                // All four icons are hidden first, then exactly one of each pair is shown:
                // approved/not approved from "closed", and closed/open to employees from
                // "closedToEmployees".
                var imageNotApp = GetImage(grid, "ImageNotApp", e.VisibleIndex);
                var imageApp = GetImage(grid, "ImageApp", e.VisibleIndex);
                var imageNotclosedToEmployees = GetImage(grid, "ImageNotclosedToEmployees", e.VisibleIndex);
                var imageclosedToEmployees = GetImage(grid, "ImageclosedToEmployees", e.VisibleIndex);
                SetImageVisibility(imageNotApp, false);
                SetImageVisibility(imageApp, false);
                SetImageVisibility(imageNotclosedToEmployees, false);
                SetImageVisibility(imageclosedToEmployees, false);

                // A null or unconvertible value counts as false, which shows the "not" icon.
                if (SharedUtils.GetBool(grid.GetRowValues(e.VisibleIndex, "closed") ?? false, false)) { SetImageVisibility(imageApp, true); } else { SetImageVisibility(imageNotApp, true); }
                if (SharedUtils.GetBool(grid.GetRowValues(e.VisibleIndex, "closedToEmployees"), false)) { SetImageVisibility(imageclosedToEmployees, true); } else { SetImageVisibility(imageNotclosedToEmployees, true); }
                if (e.KeyValue != null)
                {
                    // The Total row gets white text on dark gray and centred cells, and skips
                    // every other colouring rule.
                    if (e.GetValue("day")?.ToString() == "Total")
                    {
                        for (int i = 0; i < e.Row.Cells.Count; i++)
                        {
                            e.Row.Cells[i].Style.Add("color", ColorTranslator.ToHtml(Color.White));
                            e.Row.Cells[i].Style.Add("background-color", ColorTranslator.ToHtml(Color.DarkGray));
                            e.Row.Cells[i].Style.Add("text-align", "center");
                        }
                    }
                    else
                    {
                        int dataDay = 0;
                        bool hasError = false;
                        string backColor = "";
                        string textColor = "";
                        bool ferias = false;
                        bool feriados = false;

                        try
                        {
                            // Each value is read inside the try, so a failed conversion leaves the
                            // remaining defaults in place.
                            var dataDayObj = e.GetValue("day");
                            if (dataDayObj != null && int.TryParse(dataDayObj.ToString(), out int parsedDay))
                            {
                                dataDay = parsedDay;
                            }
                            hasError = Convert.ToBoolean(e.GetValue("hasError"));
                            feriados = Convert.ToBoolean(e.GetValue("isHoliday"));
                            ferias = Convert.ToBoolean(e.GetValue("hasVacations"));
                            backColor = e.GetValue("backColor")?.ToString() ?? string.Empty;
                            textColor = e.GetValue("textColor")?.ToString() ?? string.Empty;
                        }
                        catch (Exception) { }

                        if (e.Row.Cells.Count > 2)
                        {
                            var month = Convert.ToInt32(ASPxComboBoxMonth.SelectedIndex + 1);
                            var year = SharedUtils.GetInt(ASPxComboBoxYear.Value, DateTime.Now.Year);
                            int daysMonth = DateTime.DaysInMonth(year, month);
                            if (dataDay <= daysMonth)
                            {
                                // Colour precedence: the work resume's own colours first, with a
                                // missing one defaulting to White or Black. Then error colours,
                                // then vacations, then holidays, then weekends. Ordinary weekdays
                                // keep the grid's default style.
                                if (backColor != "" || textColor != "")
                                {
                                    if (backColor == "")
                                    {
                                        backColor = "White";
                                    }
                                    if (textColor == "")
                                    {
                                        textColor = "Black";
                                    }
                                    for (int i = 0; i < e.Row.Cells.Count; i++)
                                    {
                                        e.Row.Cells[i].Style.Add("background-color", backColor);
                                        e.Row.Cells[i].Style.Add("color", textColor);
                                    }
                                }
                                else if (hasError)
                                {
                                    for (int i = 0; i < e.Row.Cells.Count; i++)
                                    {
                                        e.Row.Cells[i].Style.Add("background-color", TimeTrackLogic.Logic.Parameters.ParametersDto.ExceptionsBackColor);
                                        e.Row.Cells[i].Style.Add("color", TimeTrackLogic.Logic.Parameters.ParametersDto.ExceptionsTextColor);
                                    }
                                }
                                else if (ferias)
                                {
                                    for (int i = 0; i < e.Row.Cells.Count; i++)
                                    {
                                        e.Row.Cells[i].Style.Add("background-color", TimeTrackLogic.Logic.Parameters.ParametersDto.VacationsBackColor);
                                        e.Row.Cells[i].Style.Add("color", TimeTrackLogic.Logic.Parameters.ParametersDto.VacationsTextColor);
                                    }
                                }
                                else if (feriados)
                                {
                                    for (int i = 0; i < e.Row.Cells.Count; i++)
                                    {
                                        e.Row.Cells[i].Style.Add("background-color", TimeTrackLogic.Logic.Parameters.ParametersDto.HolidaysBackColor);
                                        e.Row.Cells[i].Style.Add("color", TimeTrackLogic.Logic.Parameters.ParametersDto.HolidaysTextColor);
                                    }
                                }
                                else
                                {
                                    // The date is rebuilt from the combos and the row's day
                                    // number, so changing the combos without reloading colours
                                    // weekends for the newly selected month.
                                    DateTime dateToTest = new DateTime(year, month, dataDay);
                                    if (dateToTest.DayOfWeek.ToString().Equals("Saturday") || dateToTest.DayOfWeek.ToString().Equals("Sunday"))
                                    {
                                        for (int i = 0; i < e.Row.Cells.Count; i++)
                                        {
                                            e.Row.Cells[i].Style.Add("background-color", TimeTrackLogic.Logic.Parameters.ParametersDto.WeekendsBackColor);
                                            e.Row.Cells[i].Style.Add("color", TimeTrackLogic.Logic.Parameters.ParametersDto.WeekendsTextColor);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Shared.Log.Error(ex.Message, ex);
            }
        }
        /// <summary>
        /// Validates the selected month for the focused node. It marks the work-resume days closed
        /// and sets the movements' manually-classified flag over the same range.
        /// </summary>
        protected void ButtonValidar_Click(object sender, EventArgs e)
        {
            try
            {
                TreeDto selectedNode = SelectionTree.GetFocusedNode();
                if (selectedNode == null)
                {
                    ShowAlertBox(Resx.YouMustSelectTheEmployeeYouWantToLook, "Error", "");
                    return;
                }
                DateTime day = new DateTime(SharedUtils.GetInt(ASPxComboBoxYear.Value, DateTime.Now.Year), ASPxComboBoxMonth.SelectedIndex + 1, 1);
                DateTime endDate = day.AddMonths(1).AddSeconds(-1);
                // For the current month, the range stops at yesterday 23:59:59. On 10 March it
                // covers 1 March 00:00 to 9 March 23:59:59, so today is never closed.
                if (endDate > DateTime.Now)
                {
                    endDate = DateTime.Now.Date;
                    endDate = endDate.AddSeconds(-1);
                }
                TimeTrackLogic.Logic.DbMethods.UpdateWorkResumeClosedStateByDate(selectedNode.Id.ToString(), true, day, endDate);
                TimeTrackLogic.Logic.DbMethods.UpdateMovimentsManualyClassifiedByEmployeeAndDate(selectedNode.Id.ToString(), true, day, endDate);
                ShowAlertBox(Resx.LeafValidated, "Success", "");
            }
            catch (Exception ex)
            {
                Shared.Log.Error("", ex);
            }
        }
        protected void ASPxGridView1_PreRender(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // The first render always shows no focused row.
                ASPxGridView1.FocusedRowIndex = -1;
            }
        }
        /// <summary>
        /// Reopens the selected month. Unlike validation, it always covers the whole month, and it
        /// changes only the closed state, leaving the movements' classification flag untouched.
        /// </summary>
        protected void ButtonDesValidar_Click(object sender, EventArgs e)
        {
            try
            {
                TreeDto selectedNode = SelectionTree.GetFocusedNode();
                if (selectedNode == null)
                {
                    ShowAlertBox(Resx.YouMustSelectTheEmployeeYouWantToLook, "Error", "");
                    return;
                }
                var idEmp = selectedNode.Id.ToString();
                DateTime day = new DateTime(SharedUtils.GetInt(ASPxComboBoxYear.Value, DateTime.Now.Year), ASPxComboBoxMonth.SelectedIndex + 1, 1);
                DateTime endDate = day.AddMonths(1);
                endDate = endDate.AddSeconds(-1);
                TimeTrackLogic.Logic.DbMethods.UpdateWorkResumeClosedStateByDate(idEmp, false, day, endDate);
                // Shows an "Error"-type alert even after a successful update.
                ShowAlertBox(Resx.LeafNotValidated, "Error", "");
            }
            catch (Exception ex)
            {
                Shared.Log.Error("", ex);
            }
        }
        /// <summary>
        /// Prepares the add panel. It picks the employee (the user themself when role-limited,
        /// otherwise a focused non-department node), sets the edit fields with the current time as
        /// date and an empty movement id, then asks the client to open the panel.
        /// </summary>
        protected void ASPxButtonNew_Click(object sender, EventArgs e)
        {
            try
            {
                var idEmp = "";
                if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
                {
                    idEmp = TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString();
                }
                else
                {
                    TreeDto selectedNode = SelectionTree.GetFocusedNode();
                    if (selectedNode == null)
                    {
                        ShowAlertBox(Resx.YouMustSelectTheEmployeeYouWantToLook, "Error", "");
                        return;
                    }
                    else if (TimeTrackLogic.Logic.AuxiliarTables.Departments.Any(x => x.IdDepartment == selectedNode.Id))
                    {
                        SelectionTree.DdNodes.Text = "";
                        ShowAlertBox(Resx.YouMustSelectTheEmployeeYouWantToLook, "Error", "");
                        return;
                    }
                    idEmp = selectedNode.Id.ToString();
                }

                idEmployeeEdit = idEmp;
                dateEmployeeEdit = DateTime.Now;
                idMovimentsEdit = "";

                // The panel is opened by a startup script, so it runs in the browser after this
                // response is applied.
                ScriptManager.RegisterStartupScript(Page, Page.GetType(), "showPanelAddMovements", "showPanelAddMovements();", true);
            }
            catch (Exception ex)
            {
                Shared.Log.Error("", ex);
            }
        }
        /// <summary>
        /// Opens the edit panel for the clicked row. CommandArgument carries the row's day text,
        /// and "Total" is ignored.
        /// </summary>
        protected void ImageButtonEditPanel_Command(object sender, CommandEventArgs e)
        {
            try
            {
                if (TimeTrackLogic == null || TimeTrackLogic.Logic == null || TimeTrackLogic.Logic.EmployeeDetails == null)
                {
                    return;
                }
                string selectedButton = e.CommandArgument.ToString();
                if (selectedButton != "Total")
                {
                    string idEmp = "";
                    if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
                    {
                        idEmp = TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString();
                    }
                    else
                    {
                        TreeDto selectedNode = SelectionTree.GetFocusedNode();
                        if (selectedNode == null)
                        {
                            return;
                        }
                        idEmp = selectedNode.Id.ToString();
                    }
                    // Builds "year-month-day" from the combos and the day. For March, day 7, the
                    // string is the year followed by "-3-7", which Convert.ToDateTime then parses.
                    string date = ASPxComboBoxYear.SelectedItem.Value?.ToString() + "-" + (ASPxComboBoxMonth.SelectedIndex + 1).ToString() + "-" + selectedButton;
                    idEmployeeEdit = idEmp;
                    dateEmployeeEdit = Convert.ToDateTime(date);
                    // Editing is refused when the day is locked, or when a user edits their own
                    // record on a day locked to employees.
                    if (Database.CheckIfDayIsLocked(Guid.Parse(idEmployeeEdit), dateEmployeeEdit) || (idEmployeeEdit == TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString() && Database.CheckIfDayIsLockedToEmployees(Guid.Parse(idEmployeeEdit), dateEmployeeEdit)))
                    {
                        ShowAlertBox(Resx.ValidatedDayItIsNotPossibleToMakeChanges, "Warning", "");
                        return;
                    }
                    ScriptManager.RegisterStartupScript(Page, Page.GetType(), "showPanelEditMovements", "showPanelEditMovements();", true);
                }
            }
            catch (Exception ex)
            {
                Shared.Log.Error("", ex);
            }
        }
        /// <summary>
        /// Recalculates the selected month. It writes the audit entry first, recalculates only when
        /// AutomaticRecalcData is on, and then reloads the grid. The audit is written even when no
        /// recalculation runs.
        /// </summary>
        protected void ASPxButtonRecalc_Click(object sender, EventArgs e)
        {
            try
            {
                DateTime day = Convert.ToDateTime(ASPxComboBoxYear.SelectedItem.Value?.ToString() + "-" + (ASPxComboBoxMonth.SelectedIndex + 1).ToString() + "-1");
                DateTime endDate = day.AddMonths(1).AddSeconds(-1);
                var idEmp = "";
                var name = "";
                if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
                {
                    idEmp = TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString();
                    name = TimeTrackLogic.Logic.EmployeeDetails.Employee.Name;
                }
                else
                {
                    TreeDto selectedNode = SelectionTree.GetFocusedNode();
                    if (selectedNode == null)
                    {
                        ShowAlertBox(Resx.YouMustSelectTheEmployeeYouWantToLook, "Error", "");
                        return;
                    }
                    else if (TimeTrackLogic.Logic.AuxiliarTables.Departments.Any(x => x.IdDepartment == selectedNode.Id))
                    {
                        ShowAlertBox(Resx.YouMustSelectTheEmployeeYouWantToLook, "Error", "");
                        return;
                    }
                    idEmp = selectedNode.Id.ToString();
                    name = selectedNode.Name;
                }
                // The same message template is formatted in four languages. Each gets the employee
                // name and a "yyyy-MM-dd - yyyy-MM-dd" range for the whole month.
                var messagePt = string.Format(Shared.Rm_GetString("RecalculatedEmployeesWorkResume0ForDate1", "PT"), name, string.Format("{0} - {1}", day.ToString("yyyy-MM-dd"), endDate.ToString("yyyy-MM-dd")));
                var messageEN = string.Format(Shared.Rm_GetString("RecalculatedEmployeesWorkResume0ForDate1", "EN"), name, string.Format("{0} - {1}", day.ToString("yyyy-MM-dd"), endDate.ToString("yyyy-MM-dd")));
                var messageFR = string.Format(Shared.Rm_GetString("RecalculatedEmployeesWorkResume0ForDate1", "FR"), name, string.Format("{0} - {1}", day.ToString("yyyy-MM-dd"), endDate.ToString("yyyy-MM-dd")));
                var messageES = string.Format(Shared.Rm_GetString("RecalculatedEmployeesWorkResume0ForDate1", "ES"), name, string.Format("{0} - {1}", day.ToString("yyyy-MM-dd"), endDate.ToString("yyyy-MM-dd")));
                
                TimeTrackLogic.Logic.Core.addSystemAudit("4a6e396f-1d89-4f5d-b315-097aa408b859", messagePt, messageEN, messageFR, messageES, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");
                if (TimeTrackLogic.Logic.Parameters.ParametersDto.AutomaticRecalcData)
                {
                    TimeTrackLogic.Logic.Core.RecalcData(null, idEmp, day, endDate);
                }
                refreshData();
                // IgnoredRecalc reports days skipped because they were validated. It is read after
                // RecalcData, and it is reset after the alert so the next recalculation starts
                // from false.
                if (TimeTrackLogic.Logic.Core.IgnoredRecalc)
                {
                    ShowAlertBox(Resx.CalculationOfFinishedDataNthereAreDaysThatHaveNotBeenRecalculatedBecauseTheyHaveBeenValidated, "Warning", "");
                }
                else
                {
                    ShowAlertBox(Resx.DataCalculationIsOver, "Info", "");
                }
                TimeTrackLogic.Logic.Core.IgnoredRecalc = false;
            }
            catch (Exception ex)
            {
                Shared.Log.Error("", ex);
            }
        }
        protected void ASPxButtonValidToEmployees_Click(object sender, EventArgs e)
        {
            CloseToEmployees(true);
        }

        protected void ASPxButtonInvalidToEmployees_Click(object sender, EventArgs e)
        {
            CloseToEmployees(false);
        }
        /// <summary>
        /// Sets or clears the closed-to-employees state for the focused node. It uses the same
        /// range rule as month validation, stopping at yesterday for the current month. A "Success"
        /// alert follows in both directions.
        /// </summary>
        private void CloseToEmployees(bool state)
        {
            try
            {
                TreeDto selectedNode = SelectionTree.GetFocusedNode();
                if (selectedNode == null)
                {
                    ShowAlertBox(Resx.YouMustSelectTheEmployeeYouWantToLook, "Error", "");
                    return;
                }
                DateTime day = new DateTime(SharedUtils.GetInt(ASPxComboBoxYear.Value, DateTime.Now.Year), ASPxComboBoxMonth.SelectedIndex + 1, 1);
                DateTime endDate = day.AddMonths(1).AddSeconds(-1);
                if (endDate > DateTime.Now)
                {
                    endDate = DateTime.Now.Date;
                    endDate = endDate.AddSeconds(-1);
                }
                TimeTrackLogic.Logic.DbMethods.UpdateWorkResumeClosedToEmployeesStateByDate(selectedNode.Id.ToString(), state, day, endDate);
                ShowAlertBox(state ? Resx.LeafValidated : Resx.LeafNotValidated, "Success", "");
            }
            catch (Exception ex)
            {
                Shared.Log.Error("", ex);
            }
        }
    }
}
