/*
 * Builds a monthly summary for each employee: minimum, effective and extra hours and their
 * balance, for the month and year chosen in two combo boxes. GetTable works out the month's bounds
 * and calls GetWorkResume once per employee: only the user's own id for OnlyIsData roles,
 * otherwise each employee selected in the tree. It sums the returned rows into DateTime
 * accumulators and formats the totals as hours:minutes strings. The table is kept in dtWorkResume
 * and rebound on postbacks. The details button stores employee, department, month and year in
 * fields and redirects; a later first load restores month and year from them and clears them.
 */
using System;
using System.Data;
using System.Linq;
using time.track.logic.Dtos;
using DevExpress.Web;
using time.track.resources.Resources.Localization;
using time.track.logic;
using System.Web.UI.WebControls;
using time.track.utils;
using SharedUtils = time.track.logic.SharedUtils;

public partial class EmployeeWorkResume : BasePageExtended
{
    #region UI

    private void Page_Load(object sender, EventArgs e)
    {
        // Without the month-summary function the request ends here.
        if (!ValidateUserAccess(Oids.idFunctionstimetrackPortalMonthResume))
            return;

        loadLanguageResources();

        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("MonthSummary", "");
            // Clears any table from an earlier visit, so a postback made before the first Consult
            // binds nothing instead of an old month.
            dtWorkResume = null;

            // The month items must exist before the stored month is restored below, because the
            // restore sets SelectedIndex on them.
            BuildMonthComboBox();
            InitData();
            ASPxComboBoxYear.DataSource = YearDto.GetData(2010, 2050);
            ASPxComboBoxYear.DataBind();
            ASPxComboBoxYear.Value = DateTime.Now.Year;

            try
            {
                // A value other than "0" means ImageButtonDetails_Command stored a selection
                // before redirecting. Month and year are restored, and all four fields are reset
                // so the restore happens only once. Any exception is swallowed, leaving whatever
                // had been set so far.
                if (idEmpWorkRes != null && idEmpWorkRes != "0")
                {
                    idDepWorkRes = "0";
                    idEmpWorkRes = "0";
                    // monthWorkRes is 1-based while SelectedIndex is 0-based, hence the minus one.
                    ASPxComboBoxMonth.SelectedIndex = monthWorkRes - 1;
                    ASPxComboBoxYear.Value = yearWorkRes;
                    monthWorkRes = 0;
                    yearWorkRes = 0;
                }
            }
            catch
            {
            }
        }

        if (IsPostBack)
        {
            if (dtWorkResume != null)
            {
                // Postbacks rebind the table last stored by GetTable, keyed on idEmployee as in
                // refreshDataView, so the grid keeps its rows without recomputing them.
                ASPxGridView1.KeyFieldName = "idEmployee";
                ASPxGridView1.DataSource = dtWorkResume;
                ASPxGridView1.DataBind();
            }
        }
    }

    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(
            Resx.Time,
            Resx.MonthSummary
        );

        SetActiveMenuItems(
            "ParentTime",
            "MonthSummary"
        );

        ConfigureGridResources(ASPxGridView1);

        PageHeaderLabel.Text = Resx.MonthSummary;
        ASPxLabelDepartamento.Text = Resx.Department + ":";
        ASPxLabelYear.Text = Resx.Year + ":";
        ASPxLabel000.Text = Resx.Month + ":";
        ASPxButtonConsult.Text = Resx.Consult;
    }

    #endregion

    #region inits

    private void InitData()
    {
        //when selecting a Role = OnlyIsData, a user is a manager, then he sees just his own data
        if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
        {
            // For OnlyIsData roles the department tree and its label are hidden, because GetTable
            // ignores the selection for these roles and reports only the user's own hours.
            SelectionTree.TreeDeps.Visible = false;
            ASPxLabelDepartamento.Visible = false;
            SelectionTree.DdNodes.Visible = false;
        }
        else
        {
            SelectionTree.TreeDeps.Visible = true;
            ASPxLabelDepartamento.Visible = true;
            SelectionTree.DdNodes.Visible = true;
        }
    }

    private void BuildMonthComboBox()
    {
        ASPxComboBoxMonth.Items.Clear();
        ASPxComboBoxMonth.Items.AddRange(TimeTrackLogic.Logic.Parameters.Months);
        // Index Month - 1 relies on the parameter list being in calendar order, starting with the
        // first month.
        ASPxComboBoxMonth.SelectedIndex = DateTime.Now.Month - 1;
    }
    #endregion

    #region Grid

    /// <summary>
    /// Creates a data table with all the employee data to show on the grid
    /// </summary>
    /// <returns>The list with all the worked hours for each employee</returns>
    private DataTable GetTable()
    {
        movs = new DataTable();

        // Every figure is stored as a formatted string; only app, val and preApp are booleans.
        DataTable table = new DataTable();
        table.Columns.Add("idEmployee", typeof(string));
        table.Columns.Add("emplName", typeof(string));

        table.Columns.Add("minWorkHours", typeof(string));
        table.Columns.Add("efectiveWorkHours", typeof(string));
        table.Columns.Add("extraHours", typeof(string));
        table.Columns.Add("saldoHoras", typeof(string));
        table.Columns.Add("bolsa", typeof(string));

        table.Columns.Add("ignored", typeof(string));
        table.Columns.Add("lateTime", typeof(string));
        table.Columns.Add("hComp", typeof(string));

        table.Columns.Add("app", typeof(bool));
        table.Columns.Add("val", typeof(bool));
        table.Columns.Add("preApp", typeof(bool));

        table.Columns.Add("Aprovar", typeof(string));

        // The month is SelectedIndex + 1, and the current year is passed to SharedUtils.GetInt as
        // the default for the year combo's value.
        DateTime inicioMes = new DateTime(SharedUtils.GetInt(ASPxComboBoxYear.Value, DateTime.Now.Year), ASPxComboBoxMonth.SelectedIndex + 1, 1);
        DateTime finalMes = inicioMes.AddMonths(1);
        finalMes = finalMes.AddDays(-1);

        inicioMes = inicioMes.AddHours(-inicioMes.Hour);
        inicioMes = inicioMes.AddMinutes(-inicioMes.Minute);
        inicioMes = inicioMes.AddMinutes(-inicioMes.Second);

        finalMes = finalMes.AddHours(-finalMes.Hour);
        finalMes = finalMes.AddMinutes(-finalMes.Minute);
        finalMes = finalMes.AddMinutes(-finalMes.Second);

        // finalMes moves from midnight of the month's last day to one second before the next
        // midnight. Example: for month 4, inicioMes is the 1st at 00:00:00 and finalMes ends as
        // the 30th at 23:59:59; both are passed to GetWorkResume.
        finalMes = finalMes.AddDays(1);
        finalMes = finalMes.AddSeconds(-1);

        string nomeEmp = "";
        bool aprovado = false;
        bool validado = false;

        // The accumulators start at DateTime's minimum value (day 1, midnight), so every 24 hours
        // added shows up as an extra day, which the formatting below turns back into hours.
        DateTime minimoworkhoursEmp = new DateTime();
        DateTime efectiveworkhoursEmp = new DateTime();
        DateTime extrahoursEmp = new DateTime();

        string minWork;
        string efecWork;
        string extraWork;
        string saldoH;
        string bolsa;
        string ignored;
        string lateTime;
        string holidayCompensation;

        // OnlyIsData roles get a single row for EmployeeDetails.Employee's own id, whatever is
        // selected in the tree.
        if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
        {
            //when Role = onlyIsData all data returned by the SP is filtered, showing only the user data. Schedule filters = {false, false, false, false, false, false} 
            string idEmp = TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString();

            DataTable empLst = TimeTrackLogic.Logic.DbMethods.GetWorkResume(inicioMes, finalMes, idEmp, "", false,
                    false, false, false, false, false);
            // No data here returns an empty table without setting dtWorkResume or showing the
            // no-data alert.
            if (empLst == null || empLst.Rows.Count == 0)
            {
                return new DataTable();
            }

            for (int dr = 0; dr < empLst.Rows.Count; dr++)
            {
                // Only the time-of-day part of each returned value is added, so each row adds at
                // most 23:59:59 to each total.
                DateTime horagravminWorkHours = Convert.ToDateTime(empLst.Rows[dr]["minWorkHours"]);
                minimoworkhoursEmp = minimoworkhoursEmp.AddHours(horagravminWorkHours.Hour);
                minimoworkhoursEmp = minimoworkhoursEmp.AddMinutes(horagravminWorkHours.Minute);
                minimoworkhoursEmp = minimoworkhoursEmp.AddSeconds(horagravminWorkHours.Second);

                DateTime horagravefectiveWorkHours = Convert.ToDateTime(empLst.Rows[dr]["efectiveWorkHours"]);
                efectiveworkhoursEmp = efectiveworkhoursEmp.AddHours(horagravefectiveWorkHours.Hour);
                efectiveworkhoursEmp = efectiveworkhoursEmp.AddMinutes(horagravefectiveWorkHours.Minute);
                efectiveworkhoursEmp = efectiveworkhoursEmp.AddSeconds(horagravefectiveWorkHours.Second);

                DateTime horagravextraHours = Convert.ToDateTime(empLst.Rows[dr]["extraHours"]);
                extrahoursEmp = extrahoursEmp.AddHours(horagravextraHours.Hour);
                extrahoursEmp = extrahoursEmp.AddMinutes(horagravextraHours.Minute);
                extrahoursEmp = extrahoursEmp.AddSeconds(horagravextraHours.Second);

                // The name and both flags take the values of the last row, not a combined value.
                nomeEmp = empLst.Rows[dr]["emplName"].ToString();


                aprovado = Convert.ToBoolean(empLst.Rows[dr]["closed"]);
                validado = Convert.ToBoolean(empLst.Rows[dr]["closed"]);
            }

            // Hours are Hour plus 24 for each day past the first, and minutes are padded to two
            // digits. Example: totals of 25h30m give day 2 at 01:30, so (2 - 1) * 24 + 1 = 25 and
            // the text is "25:30".
            minWork = (minimoworkhoursEmp.Hour + ((minimoworkhoursEmp.Day - 1) * 24)) + ":";
            if (minimoworkhoursEmp.Minute < 10)
                minWork += "0";
            minWork += minimoworkhoursEmp.Minute;

            efecWork = (efectiveworkhoursEmp.Hour + ((efectiveworkhoursEmp.Day - 1) * 24)) + ":";
            if (efectiveworkhoursEmp.Minute < 10)
                efecWork += "0";
            efecWork += efectiveworkhoursEmp.Minute;

            extraWork = (extrahoursEmp.Hour + ((extrahoursEmp.Day - 1) * 24)) + ":";
            if (extrahoursEmp.Minute < 10 && extrahoursEmp.Minute >= 0)
                extraWork += "0";
            if (extrahoursEmp.Minute < 0 && extraWork[0] != '-')
                extraWork = "-" + extraWork + extrahoursEmp.Minute;
            else
                extraWork += extrahoursEmp.Minute;

            // Both accumulators start from the same base, so their difference is effective total
            // minus minimum total, which can be negative.
            TimeSpan tmpsaldoHoras = efectiveworkhoursEmp - minimoworkhoursEmp;
            saldoH = ConvertTimeSpanToHour(tmpsaldoHoras);

            bolsa = "";
            ignored = "";
            lateTime = "";
            holidayCompensation = "";

            // Thirteen values fill the first thirteen columns: preApp is false and Aprovar is left
            // empty.
            table.Rows.Add(idEmp, nomeEmp, minWork, efecWork, extraWork, saldoH, bolsa, ignored, lateTime, holidayCompensation, aprovado, validado, false);
            // idEmployee becomes the primary key, matching the grid's KeyFieldName.
            table.PrimaryKey = new DataColumn[] { table.Columns["idEmployee"] };

            dtWorkResume = table;
            if (dtWorkResume.Rows.Count == 0)
                ShowAlertBox(Resx.DontExistDataForSelectedEmployeesAndInterval, "Info");

            return table;
        }

        // Otherwise one row is built per employee selected in the tree; employees with no data for
        // the month are skipped rather than shown with zero.
        foreach (EmployeeReportDto node in SelectionTree.GetSelectedNodesReport())
        {
            string idEmp = node.IdEmployees.ToString();

            DataTable empLst = TimeTrackLogic.Logic.DbMethods.GetWorkResume(inicioMes, finalMes, idEmp, "", false, false, false, false, false, false);
            if (empLst == null || empLst.Rows.Count == 0)
                continue;

            for (int dr = 0; dr < empLst.Rows.Count; dr++)
            {
                DateTime horagravminWorkHours = Convert.ToDateTime(empLst.Rows[dr]["minWorkHours"]);
                minimoworkhoursEmp = minimoworkhoursEmp.AddHours(horagravminWorkHours.Hour);
                minimoworkhoursEmp = minimoworkhoursEmp.AddMinutes(horagravminWorkHours.Minute);
                minimoworkhoursEmp = minimoworkhoursEmp.AddSeconds(horagravminWorkHours.Second);

                DateTime horagravefectiveWorkHours = Convert.ToDateTime(empLst.Rows[dr]["efectiveWorkHours"]);
                efectiveworkhoursEmp = efectiveworkhoursEmp.AddHours(horagravefectiveWorkHours.Hour);
                efectiveworkhoursEmp = efectiveworkhoursEmp.AddMinutes(horagravefectiveWorkHours.Minute);
                efectiveworkhoursEmp = efectiveworkhoursEmp.AddSeconds(horagravefectiveWorkHours.Second);

                DateTime horagravextraHours = Convert.ToDateTime(empLst.Rows[dr]["extraHours"]);
                extrahoursEmp = extrahoursEmp.AddHours(horagravextraHours.Hour);
                extrahoursEmp = extrahoursEmp.AddMinutes(horagravextraHours.Minute);
                extrahoursEmp = extrahoursEmp.AddSeconds(horagravextraHours.Second);

                nomeEmp = empLst.Rows[dr]["emplName"].ToString();


                aprovado = Convert.ToBoolean(empLst.Rows[dr]["closed"]);
                validado = Convert.ToBoolean(empLst.Rows[dr]["closed"]);
            }

            minWork = (minimoworkhoursEmp.Hour + ((minimoworkhoursEmp.Day - 1) * 24)) + ":";
            if (minimoworkhoursEmp.Minute < 10)
                minWork += "0";
            minWork += minimoworkhoursEmp.Minute;

            efecWork = (efectiveworkhoursEmp.Hour + ((efectiveworkhoursEmp.Day - 1) * 24)) + ":";
            if (efectiveworkhoursEmp.Minute < 10)
                efecWork += "0";
            efecWork += efectiveworkhoursEmp.Minute;

            extraWork = (extrahoursEmp.Hour + ((extrahoursEmp.Day - 1) * 24)) + ":";
            if (extrahoursEmp.Minute < 10 && extrahoursEmp.Minute >= 0)
                extraWork += "0";
            if (extrahoursEmp.Minute < 0 && extraWork[0] != '-')
                extraWork = "-" + extraWork + extrahoursEmp.Minute;
            else
                extraWork += extrahoursEmp.Minute;

            TimeSpan tmpsaldoHoras = efectiveworkhoursEmp - minimoworkhoursEmp;
            saldoH = ConvertTimeSpanToHour(tmpsaldoHoras);

            bolsa = "";
            ignored = "";
            lateTime = "";
            holidayCompensation = "";

            table.Rows.Add(idEmp, nomeEmp, minWork, efecWork, extraWork, saldoH, bolsa, ignored, lateTime, holidayCompensation, aprovado, validado, false);

            // The accumulators are shared by every pass of the loop and must be reset here, or
            // each employee's totals would include the hours of all the employees before it.
            minimoworkhoursEmp = new DateTime();
            efectiveworkhoursEmp = new DateTime();
            extrahoursEmp = new DateTime();
        }

        // The key is set after all rows are added, so each selected employee id must appear only
        // once.
        table.PrimaryKey = new DataColumn[] { table.Columns["idEmployee"] };

        dtWorkResume = table;
        // The alert appears when no selected employee had data; the empty table is still stored
        // and returned.
        if (dtWorkResume.Rows.Count == 0)
            ShowAlertBox(Resx.DontExistDataForSelectedEmployeesAndInterval, "Info");

        return table;
    }

    /// <summary>
    /// Formats the time proceeding from the time span given
    /// </summary>
    /// <param name="tmpsaldoHoras">The time span</param>
    /// <returns>The time formated</returns>
    private string ConvertTimeSpanToHour(TimeSpan tmpsaldoHoras)
    {
        string tmpHour = "";
        // In a negative TimeSpan every nonzero component is negative, so checking days, hours and
        // minutes decides the sign. Seconds are dropped, so a balance of only -30 seconds prints
        // as "0:00".
        if ((tmpsaldoHoras.Hours < 0) || (tmpsaldoHoras.Minutes < 0)
             || (tmpsaldoHoras.Days < 0))
        {
            tmpHour += "-";
        }

        // Total hours are the absolute days times 24 plus the absolute hours. Example: -1 day, -2
        // hours, -5 minutes gives "-", then 26, then "05", so "-26:05"; 1 hour 5 minutes gives
        // "1:05".
        int days = Math.Abs(tmpsaldoHoras.Days * 24) + Math.Abs(tmpsaldoHoras.Hours);

        tmpHour += days;

        tmpHour += ":";
        if (Math.Abs(tmpsaldoHoras.Minutes) < 10)
        {
            tmpHour += "0";
        }

        tmpHour += Math.Abs(tmpsaldoHoras.Minutes);

        return tmpHour;
    }
    #endregion


    #region Events

    /// <summary>
    /// Loads the grid with all the data asked by the user
    /// </summary>
    protected void refreshDataView()
    {
        // Rebuilds the table for the current month, year and selection, binds it and sorts it by
        // employee name in ascending order.
        DataTable employeeHoursTable = GetTable();

        ASPxGridView1.DataSource = employeeHoursTable;
        ASPxGridView1.KeyFieldName = "idEmployee";
        ASPxGridView1.DataBind();
        ASPxGridView1.SortBy(ASPxGridView1.Columns["emplName"], DevExpress.Data.ColumnSortOrder.Ascending);
    }

    /// <summary>
    /// Treats the data in the grid
    /// </summary>
    /// <param name="sender">The DevExpress grid</param>
    /// <param name="e">The event that triggered the function</param>
    private void GridView_CustomColumnDisplayText(object sender, ASPxGridViewColumnDisplayTextEventArgs e)
    {
        // Replaces the "true" and "false" values of the listed fields with localized Yes and No,
        // ignoring case; any other field or value keeps its default text.
        switch (e.Column.FieldName)
        {
            case "fault":
                if (e.Value.ToString().ToLower() == "false") e.DisplayText = Resx.No;
                if (e.Value.ToString().ToLower() == "true") e.DisplayText = Resx.Yes;
                break;
            case "late":
                if (e.Value.ToString().ToLower() == "false") e.DisplayText = Resx.No;
                if (e.Value.ToString().ToLower() == "true") e.DisplayText = Resx.Yes;
                break;
            case "isento":
                if (e.Value.ToString().ToLower() == "false") e.DisplayText = Resx.No;
                if (e.Value.ToString().ToLower() == "true") e.DisplayText = Resx.Yes;
                break;
            case "changedSchedule":
                if (e.Value.ToString().ToLower() == "false") e.DisplayText = Resx.No;
                if (e.Value.ToString().ToLower() == "true") e.DisplayText = Resx.Yes;
                break;
            case "isOnAbsences":
                if (e.Value.ToString().ToLower() == "false") e.DisplayText = Resx.No;
                if (e.Value.ToString().ToLower() == "true") e.DisplayText = Resx.Yes;
                break;
            case "isOnVacancies":
                if (e.Value.ToString().ToLower() == "false") e.DisplayText = Resx.No;
                if (e.Value.ToString().ToLower() == "true") e.DisplayText = Resx.Yes;
                break;
        }
    }

    /// <summary>
    /// Verifies if the user wants to see the data for the selected employees
    /// </summary>
    /// <param name="sender">grid</param>
    /// <param name="e">event</param>
    protected void ButtonLoad_Click(object sender, EventArgs e)
    {
        refreshDataView();
    }

    protected void ImageButtonDetails_Command(object sender, CommandEventArgs e)
    {
        // The command argument must be an employee Guid string; Guid.Parse throws for anything
        // else.
        string idEmp = e.CommandArgument.ToString();

        int month = ASPxComboBoxMonth.SelectedIndex + 1;
        int year = SharedUtils.GetInt(ASPxComboBoxYear.Value, DateTime.Now.Year);

        EmployeeDto dptEmployee =
            AuxiliarTables.Employees.FirstOrDefault(x => x.IdEmployees == Guid.Parse(idEmp));

        idEmpWorkRes = idEmp;
        // The department is "0" when the employee is not found in AuxiliarTables.Employees.
        idDepWorkRes = dptEmployee != null ? dptEmployee.IdDepartment.ToString() : "0";

        // These values, together with idEmpWorkRes, are what Page_Load checks on a first load to
        // restore the month and year when the user comes back.
        monthWorkRes = month;
        yearWorkRes = year;

        Response.Redirect("../Attendance/EmployeeMovements.aspx");
    }
    #endregion

    protected void ASPxComboBoxMonth_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Changing the month or the year rebuilds the table at once, without pressing Consult.
        refreshDataView();
    }

    protected void ASPxComboBoxYear_SelectedIndexChanged(object sender, EventArgs e)
    {
        refreshDataView();
    }
}
