/*
 * Shows one employee's task movements for a chosen month as a grid with one row per day and up to
 * ten "HH:mm - task" entries per row. Page_Load checks access and localizes the page, then on
 * first load picks the employee and month from the user's role, the query string, the WorkRes
 * values, or the last consulted selection; on postbacks it rebinds the cached
 * dtTaskManagementMovements. LoadData builds that table and records the selection in
 * yearTaskManagementMovements, monthTaskManagementMovements and idEmployeeTaskManagementMovements,
 * which a later first load reads back. The New and edit handlers set idEmployeeEdit and
 * dateEmployeeEdit before opening a client-side panel, and the back handler fills the WorkRes
 * values before redirecting to the work summary page.
 */
using DevExpress.Web;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using time.track.logic;
using time.track.logic.Dtos;
using time.track.utils;
using Resources = time.track.resources.Resources;

public partial class TaskManagement_TaskManagementMovements : BasePageExtended
{
    /// <summary>
    /// Holds the heading text; loadLanguageResources replaces it with the localized Movements
    /// string on every request that passes the access check.
    /// </summary>
    protected string textMoviments = "Movimentos";
    protected void Page_Load(object sender, EventArgs e)
    {
        // The movement-update function id and the module licence flag go to ValidateUserAccess;
        // when it returns false the page stops before any control is localized or bound.
        Guid? idFunction = Oids.idFunctionstimetrackPortalMovimentsUpdate;
        bool? licenceModuleCheck = TimeTrackLogic?.fLicence?.ModuleTaskManagement;

        // Verify license validity for module access
        if (!ValidateUserAccess(idFunction, licenceModuleCheck))
        {
            return;
        }

        loadLanguageResources(); // Load and display language resources

        // Editable grid
        EditTask = true;

        // Check if it's a new page load (not a callback or postback)
        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("EditMovements", "");

            // Hides the New button when the user lacks the add-movement function; this check runs
            // only on the first load.
            if (!TimeTrackLogic.Logic.FunctionExists(Oids.idFunctionstimetrackPortalMovimentsUpdateAddMoviment))
            {
                ASPxButtonNew.Visible = false;
            }

            // Clears the page's general memory cache
            dtTaskManagementMovements = null;

            // "0" in empSel means no employee came in the query string; monthSel and yearSel are
            // used only when empSel holds an employee id.
            string empSel = "0";
            int monthSel = 0;
            int yearSel = 0;

            // Check if the query string has the parameters idEmployee and date
            if (!TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool && Request.QueryString["idEmployee"] != null && Request.QueryString["date"] != null)
            {
                // Only for users who may see other employees' data, the idEmployee and date
                // parameters are copied into the WorkRes values, so the external-parameter block
                // below handles them the same way as values left by the work summary page.
                idEmpWorkRes = Request.QueryString["idEmployee"].ToString();
                idDepWorkRes = Oids.idDepartment.ToString();
                var date = Convert.ToDateTime(Request.QueryString["date"]);
                monthWorkRes = date.Month;
                yearWorkRes = date.Year;
            }

            // Check if the query string has the parameters emp, month and year
            if (Request.QueryString["emp"] != null)
            {
                // emp, month and year are read independently; month and year must be integers for
                // Convert.ToInt32.
                empSel = Request.QueryString["emp"].ToString();
            }
            if (Request.QueryString["month"] != null)
            {
                monthSel = Convert.ToInt32(Request.QueryString["month"]);
            }
            if (Request.QueryString["year"] != null)
            {
                yearSel = Convert.ToInt32(Request.QueryString["year"]);
            }

            // Load initial data for the page
            LoadInitialData();

            // The Back button starts hidden on every first load.
            ASPxButtonBack.Visible = false;

            try
            {
                // Parametros externos
                if (empSel == "0" && idEmpWorkRes != null && idEmpWorkRes != "0")
                {
                    // External parameters apply only when no emp was given and idEmpWorkRes holds
                    // a parseable employee found in EmployeeList; otherwise they are ignored.
                    if (Guid.TryParse(idEmpWorkRes, out Guid idEmployee))
                    {
                        var eSel = TimeTrackLogic.Logic.EmployeeDetails.EmployeeList.FirstOrDefault(x => x.IdEmployees == idEmployee);
                        if (eSel != null)
                        {
                            SelectionTree.SetFocusedNode(idEmployee, eSel.Name);

                            // The WorkRes values are reset to "0" and 0 after being copied, so
                            // they are used once and do not reapply on a later first load.
                            empSel = idEmpWorkRes;
                            idEmpWorkRes = "0";
                            monthSel = monthWorkRes;
                            monthWorkRes = 0;
                            yearSel = yearWorkRes;
                            yearWorkRes = 0;
                            idDepWorkRes = "0";
                            ASPxComboBoxYear.Value = yearSel;
                            // The month combo is zero-based, so month 3 (March) selects index 2;
                            // any exception in this block is swallowed.
                            ASPxComboBoxMonth.SelectedIndex = monthSel - 1;
                        }
                    }
                }
            }
            catch { }

            // Check if the employee is part of the movements
            if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool) // Employee part of the movements
            {
                // Users limited to their own data always see their own employee, for whatever
                // month and year the combos hold at this point.
                int yearSelD = Convert.ToInt32(ASPxComboBoxYear.SelectedItem.Value);
                int monthSelD = ASPxComboBoxMonth.SelectedIndex + 1;

                LoadData(TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString(), yearSelD, monthSelD);
            }
            else if (empSel == "0" && idEmployeeTaskManagementMovements != null && Guid.TryParse(idEmployeeTaskManagementMovements, out Guid idEmployee))
            {
                // If an employee code exists, the page loads data for that employee
                // Check if it is possible to view the employee's data
                var eSel = TimeTrackLogic.Logic.EmployeeDetails.EmployeeList.FirstOrDefault(x => x.IdEmployees == idEmployee);
                // Restores the last consulted employee only when that employee is still in
                // EmployeeList; otherwise nothing is loaded.
                if (eSel != null)
                {
                    // Set the year and month of the previously consulted employee
                    ASPxComboBoxYear.Value = yearTaskManagementMovements;
                    // The stored month is 1-based, so subtracting one gives the combo index.
                    ASPxComboBoxMonth.SelectedIndex = monthTaskManagementMovements - 1;
                    SelectionTree.SetFocusedNode(idEmployee, eSel.Name);

                    // Load the data
                    LoadData(idEmployeeTaskManagementMovements, yearTaskManagementMovements, monthTaskManagementMovements);
                }
            }
            else if (empSel != "0" && Guid.TryParse(empSel, out Guid idEmployeeSelected))
            {
                // An explicit emp parameter wins when it is in EmployeeList; if month or year was
                // not supplied they stay 0, the DateTime construction in LoadData throws, and the
                // grid is left unbound.
                var eSel = TimeTrackLogic.Logic.EmployeeDetails.EmployeeList.FirstOrDefault(x => x.IdEmployees == idEmployeeSelected);
                if (eSel != null)
                {
                    SelectionTree.SetFocusedNode(idEmployeeSelected, eSel.Name);
                    LoadData(empSel, yearSel, monthSel);
                }
            }
            else
            {
                // Passing "0" makes LoadData read the focused tree node and the combos; with no
                // focused node it returns without binding.
                LoadData("0", 0, 0);
            }
            // Collapsing detail rows and clearing focus starts the grid with nothing selected.
            ASPxGridView1.DetailRows.CollapseAllRows();
            ASPxGridView1.FocusedRowIndex = -1;
            // Returning here keeps the cached-table rebind below for postbacks and callbacks only.
            return;
        }
        // On postbacks the grid is rebound from the table kept by the last LoadData, so it has
        // rows before event handlers run; if nothing was loaded it stays unbound.
        if (dtTaskManagementMovements != null)
        {
            ASPxGridView1.DataSource = dtTaskManagementMovements;
            ASPxGridView1.DataBind(); // Bind task management data to the grid view
        }
    }

    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(
            Resources.Localization.Resx.TaskManagement,
            Resources.Localization.Resx.Movements
        );
        SetActiveMenuItems("ParentTaskManagement", "TaskManagementMovements");
        ConfigureGridResources(ASPxGridView1);
        PageHeaderLabel.Text = Resources.Localization.Resx.Movements;
        ASPxLabel6.Text = Resources.Localization.Resx.Employee + ":";
        ASPxLabelYear.Text = Resources.Localization.Resx.Year + ":";
        ASPxLabelMonth.Text = Resources.Localization.Resx.Month + ":";
        ASPxButtonConsult.Text = Resources.Localization.Resx.Consult;
        ASPxButtonBack.Text = Resources.Localization.Resx.Return;
        ASPxButtonNew.Text = Resources.Localization.Resx.New;
        textMoviments = Resources.Localization.Resx.Movements;
    }

    /// <summary>
    /// The rest of the page treats SelectedIndex + 1 as the month number, so the Months list must
    /// begin with January.
    /// </summary>
    private void LoadInitialData()
    {
        // Loads the initial data from the filters
        ASPxComboBoxYear.DataSource = YearDto.GetData(2010, 2050);
        // The year combo must bind before Value is set on the next line.
        ASPxComboBoxYear.DataBind();

        // Loads the initial values from the date filters
        ASPxComboBoxYear.Value = DateTime.Now.Year;
        // Clearing first keeps a repeated call from adding the months twice.
        ASPxComboBoxMonth.Items.Clear();
        ASPxComboBoxMonth.Items.AddRange(TimeTrackLogic.Logic.Parameters.Months);
        ASPxComboBoxMonth.SelectedIndex = DateTime.Now.Month - 1;
    }

    /// <summary>
    /// Consult and recalculate both rerun refreshData.
    /// </summary>
    protected void ButtonConsult_Click(object sender, EventArgs e)
    {
        refreshData();
    }

    protected void ButtonRecalc_Click(object sender, EventArgs e)
    {
        refreshData();
    }

    /// <summary>
    /// Rereads the grid for the current selection: users limited to their own data are checked
    /// against the selected month, everyone else against the selection tree.
    /// </summary>
    public void refreshData()
    {
        if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool == false)
        {
            // Users who may see other employees must have a node focused in the tree.
            TreeDto eSel = SelectionTree.GetFocusedNode();
            if (eSel == null)
            {
                ShowAlertBox(Resources.Localization.Resx.YouMustSelectTheEmployeeYouWantToLook, "Error");
                return;
            }

            // Check if a department is selected
            if (TimeTrackLogic.Logic.AuxiliarTables.Departments.Any(x => x.IdDepartment == eSel.Id))
            {
                // The tree holds departments as well as employees, so a focused id found in the
                // department list is rejected and the dropdown text is cleared.
                SelectionTree.DdNodes.Text = "";
                ShowAlertBox(Resources.Localization.Resx.YouMustSelectTheEmployeeYouWantToLook, "Error");
                return;
            }
        }

        if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool) // Employee is part of the movements
        {
            int yearSel = Convert.ToInt32(ASPxComboBoxYear.SelectedItem.Value);
            int monthSel = ASPxComboBoxMonth.SelectedIndex + 1;

            // Future months are refused: on 15 June, choosing July gives 1 July, which is later
            // than now, and shows the alert; June itself is allowed.
            if (DateTime.Now < new DateTime(yearSel, monthSel, 1))
            {
                ShowAlertBox(Resources.Localization.Resx.YouCanOnlyViewDataForMonthsAlreadyPassed, "Error");
                return;
            }

            LoadData(TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString(), yearSel, monthSel);
        }
        else
        {
            // "0" tells LoadData to take the employee from the tree and the month and year from
            // the combos.
            LoadData("0", 0, 0);
        }

        ASPxGridView1.DetailRows.CollapseAllRows();
        ASPxGridView1.FocusedRowIndex = -1;
    }

    /// <summary>
    /// Emp "0" means the employee, year and month come from the page controls; any other value uses
    /// the arguments as given.
    /// </summary>
    private void LoadData(string Emp, int Year, int Month)
    {
        try
        {
            // Initialize a new DataTable to store employee movement data
            DataTable dt = CreateTable();

            // Ten slots, one per movement column in CreateTable.
            string[] mov = new string[10];

            string sEmployee = "0";
            int iSelYear = 0;
            int iSelMonth = 0;

            // Set employee, year and month based on parameters or user selection
            if (Emp == "0")
            {
                // Retrieve focused node from the selection tree
                var eSel = SelectionTree.GetFocusedNode();
                // With no focused node nothing is loaded and the grid keeps its current binding.
                if (eSel == null)
                {
                    return;
                }

                sEmployee = eSel.Id.ToString();
                iSelYear = Convert.ToInt32(ASPxComboBoxYear.SelectedItem.Value);
                iSelMonth = ASPxComboBoxMonth.SelectedIndex + 1;
            }
            else
            {
                sEmployee = Emp;
                iSelYear = Year;
                iSelMonth = Month;
            }

            // Stores the year, month and employee code of the movements that were consulted
            yearTaskManagementMovements = iSelYear;
            // Storing the selection lets a later first load reopen the same employee and month.
            monthTaskManagementMovements = iSelMonth;
            idEmployeeTaskManagementMovements = sEmployee;

            // Calculate date range for the selected month and year
            DateTime date_start = new DateTime(iSelYear, iSelMonth, 1, 0, 0, 0);
            // The range covers the whole month to its last second, for example 2024-02-01 00:00:00
            // to 2024-02-29 23:59:59.
            DateTime date_end = date_start.AddMonths(1).AddSeconds(-1);

            // Fetch movement data for the specified employee and date range
            DataTable dtDataMovementsTaskManagement = TimeTrackLogic.Logic.DbMethods.GetLastEmployeeMovimentsWorkCodeFrominterval(sEmployee, date_start, date_end);


            // Iterate over each day of the month
            var iDays = DateTime.DaysInMonth(iSelYear, iSelMonth);
            // i is zero-based, so day i + 1 runs from 1 to the month's length.
            for (int i = 0; i < iDays; i++)
            {
                // Initialize variables for storing movement data
                mov = new string[10];

                // Filter movement data for a specific day
                DataRow[] dRows = dtDataMovementsTaskManagement.Select(string.Format("date >= '{0}' AND date <= '{1}'", new DateTime(iSelYear, iSelMonth, i + 1, 0, 0, 0).ToString("yyyy-MM-dd HH:mm:ss"), new DateTime(iSelYear, iSelMonth, i + 1, 23, 59, 59).ToString("yyyy-MM-dd HH:mm:ss")));
                // Each day is filtered by a DataTable Select expression from 00:00:00 to 23:59:59;
                // movements after the tenth on a day are dropped.
                for (int j = 0; j < dRows.Length && j < 10; j++)
                {
                    // Each cell reads time then task name, for example "08:30 - Meeting"; empty
                    // slots stay null and render blank.
                    mov[j] = Convert.ToDateTime(dRows[j]["date"]).ToString("HH:mm") + " - " + dRows[j]["taskName"];
                }

                // Add a row to the result DataTable for the current day
                dt.Rows.Add(i, i + 1, mov[0], mov[1], mov[2], mov[3], mov[4], mov[5], mov[6], mov[7], mov[8], mov[9]);
            }

            // The table is cached for the postback rebind in Page_Load.
            dtTaskManagementMovements = dt;
            ASPxGridView1.DataSource = dt;
            ASPxGridView1.DataBind();
        }
        catch (Exception ex)
        {
            // Errors are logged at Debug level only, and the grid keeps whatever it was last bound
            // to.
            time.track.utils.Shared.Log.Debug("Error loadData TaskManagementMovements: " + ex.Message, ex);
        }
    }

    /// <summary>
    /// Twelve columns: a numeric id, the day, and mov1 to mov10, in the order LoadData adds its
    /// values.
    /// </summary>
    private DataTable CreateTable()
    {
        var table = new DataTable
        {
            Columns =
                {
                    { "id" , typeof(int) },
                    { "day" , typeof(string) },
                    { "mov1" , typeof(string) },
                    { "mov2" , typeof(string) },
                    { "mov3" , typeof(string) },
                    { "mov4" , typeof(string) },
                    { "mov5" , typeof(string) },
                    { "mov6" , typeof(string) },
                    { "mov7" , typeof(string) },
                    { "mov8" , typeof(string) },
                    { "mov9" , typeof(string) },
                    { "mov10" , typeof(string) }
                }
        };

        return table;
    }


    protected void ASPxComboBoxDepartments_SelectedIndexChanged(object sender, EventArgs e)
    {

    }

    /// <summary>
    /// Styles each rendered data row: a "Total" row gets white text on dark gray; other rows are
    /// shaded for weekends, holidays or vacations, and errors.
    /// </summary>
    protected void ASPxGridView1_HtmlRowCreated(object sender, ASPxGridViewTableRowEventArgs e)
    {
        try
        {
            if (e.KeyValue != null)
            {
                if (e.GetValue("day").ToString() == "Total")
                {
                    for (int i = 0; i < e.Row.Cells.Count - 0; i++)
                    {
                        e.Row.Cells[i].Style.Add("color", ColorTranslator.ToHtml(Color.White));
                        e.Row.Cells[i].Style.Add("background-color", ColorTranslator.ToHtml(Color.DarkGray));
                        e.Row.Cells[i].Style.Add("text-align", "center");
                    }
                }
                else
                {
                    int iDay = 0;
                    bool bErro = false;
                    bool bFeriado = false;
                    bool bVacation = false;

                    try
                    {
                        // iDay is read first, so it keeps its value even when a later flag
                        // conversion fails; failed flags stay false.
                        iDay = Convert.ToInt32(e.GetValue("day"));
                        bErro = Convert.ToBoolean(e.GetValue("hasError"));
                        bFeriado = Convert.ToBoolean(e.GetValue("isHoliday"));
                        bVacation = Convert.ToBoolean(e.GetValue("hasVacations"));
                    }
                    catch (Exception)
                    { }

                    if (e.Row.Cells.Count > 2)
                    {
                        // Weekend shading uses the month and year currently in the combos, and the
                        // iDay check keeps the DateTime inside that month.
                        var mes = ASPxComboBoxMonth.SelectedIndex + 1;
                        var ano = Convert.ToInt32(ASPxComboBoxYear.SelectedItem.Value);
                        int dia = DateTime.DaysInMonth(ano, mes);
                        if (iDay <= dia)
                        {
                            DateTime d_aux = new DateTime(ano, mes, iDay);
                            // The three shadings run in order, so a later background-color
                            // replaces an earlier one: an error day shows light red even on a
                            // weekend or holiday.
                            if (d_aux.DayOfWeek.ToString().Equals("Saturday") || d_aux.DayOfWeek.ToString().Equals("Sunday"))
                            {
                                for (int i = 0; i < e.Row.Cells.Count - 0; i++)
                                {
                                    e.Row.Cells[i].Style.Add("background-color", ColorTranslator.ToHtml(Color.LightGray));
                                }
                            }

                            if (bFeriado || bVacation)
                            {
                                for (int i = 0; i < e.Row.Cells.Count - 0; i++)
                                {
                                    e.Row.Cells[i].Style.Add("background-color", "#E6E6E6");
                                }
                            }

                            if (bErro)
                            {
                                for (int i = 0; i < e.Row.Cells.Count - 0; i++)
                                {
                                    e.Row.Cells[i].Style.Add("background-color", ColorTranslator.ToHtml(ControlPaint.Light(Color.Red)));
                                }
                            }
                        }
                    }
                }
            }
        }
        catch (Exception ex)
        {
            time.track.utils.Shared.Log.Error("", ex);
        }
    }

    protected void Buttonback_Click(object sender, EventArgs e)
    {
        // Going back needs a focused employee, not a department, just as refreshData does.
        TreeDto eSel = SelectionTree.GetFocusedNode();
        if (eSel == null)
        {
            ShowAlertBox(Resources.Localization.Resx.YouMustSelectTheEmployeeYouWantToLook, "Error");
            return;
        }

        // Check if a department is selected
        if (TimeTrackLogic.Logic.AuxiliarTables.Departments.Any(x => x.IdDepartment == eSel.Id))
        {
            ShowAlertBox(Resources.Localization.Resx.YouMustSelectTheEmployeeYouWantToLook, "Error");
            return;
        }

        try
        {
            EmployeeDto e_aux = AuxiliarTables.Employees.FirstOrDefault(x => x.IdEmployees == eSel.Id);
            idEmpWorkRes = eSel.Id.ToString();
            monthWorkRes = ASPxComboBoxMonth.SelectedIndex + 1;
            yearWorkRes = Convert.ToInt32(ASPxComboBoxYear.SelectedItem.Value);
            // The employee's department comes from AuxiliarTables.Employees, or "0" when the
            // employee is not listed there.
            idDepWorkRes = e_aux != null ? e_aux.IdDepartment.ToString() : "0";
            // The WorkRes values just set give the work summary page its employee, month, year and
            // department.
            Page.Response.Redirect("../Attendance/EmployeeWorkResume.aspx");
        }
        catch (Exception ex)
        {
            time.track.utils.Shared.Log.Error("", ex);
        }
    }

    protected void ASPxGridView1_PreRender(object sender, EventArgs e)
    {
        // Only the first render clears the focused row; postbacks keep the user's focus.
        if (IsPostBack == false)
        {
            ASPxGridView1.FocusedRowIndex = -1;
        }
    }

    protected void ASPxButtonNew_Click(object sender, EventArgs e)
    {
        try
        {
            string codEmp = "";
            if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
            {
                // Users limited to their own data always add movements for themselves.
                codEmp = TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString();
            }
            else
            {
                TreeDto eSel = SelectionTree.GetFocusedNode();
                if (eSel == null)
                {
                    ShowAlertBox(Resources.Localization.Resx.YouMustSelectTheEmployeeYouWantToLook, "Error");
                    return;
                }

                // Check if a department is selected
                if (TimeTrackLogic.Logic.AuxiliarTables.Departments.Any(x => x.IdDepartment == eSel.Id))
                {
                    ShowAlertBox(Resources.Localization.Resx.YouMustSelectTheEmployeeYouWantToLook, "Error");
                    return;
                }
                codEmp = eSel.Id.ToString();
            }

            idEmployeeEdit = codEmp;
            // New movements default to the current date and time.
            dateEmployeeEdit = DateTime.Now;
            // Registers a startup script so the client-side showPanelNew function runs when the
            // page renders.
            System.Web.UI.ScriptManager.RegisterStartupScript(this, GetType(), "showPanelNew", $"showPanelNew();", true);
        }
        catch (Exception ex)
        {
            time.track.utils.Shared.Log.Error("", ex);
        }
    }

    protected void ImageButtonEditPanel_Command(object sender, System.Web.UI.WebControls.CommandEventArgs e)
    {
        try
        {
            var day = e.CommandArgument.ToString();
            // The command argument carries the row's day; "Total" rows are not editable.
            if (day != "Total")
            {
                string codEmp = "";
                if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
                {
                    codEmp = TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString();
                }
                else
                {
                    TreeDto eSel = SelectionTree.GetFocusedNode();
                    if (eSel == null)
                    {
                        // Unlike New, a missing selection returns silently without an alert, and
                        // no department check is made.
                        return;
                    }
                    codEmp = eSel.Id.ToString();
                }
                // The date string is built as year-month-day without padding, for example
                // "2024-3-7", and parsed with Convert.ToDateTime.
                var date = ASPxComboBoxYear.SelectedItem.Value?.ToString() + "-" + (ASPxComboBoxMonth.SelectedIndex + 1).ToString() + "-" + day;
                idEmployeeEdit = codEmp;
                dateEmployeeEdit = Convert.ToDateTime(date);
                // The client-side showPanel function opens the edit panel for the employee and
                // date stored just above.
                System.Web.UI.ScriptManager.RegisterStartupScript(this, GetType(), "showPanel", $"showPanel();", true);
            }
        }
        catch (Exception ex)
        {
            time.track.utils.Shared.Log.Error("", ex);
        }
    }
}
