/*
 * Builds a per-day attendance table for the chosen employees and date range, shows it in a grid
 * and offers it as an Excel download. The consult button loads the work summary, absences,
 * vacations and punch movements once for all selected employees. It then filters those tables in
 * memory for each employee and summary day, and writes one row per entry/exit pair into
 * DtReportSGACustomExcel. Those rows are then copied into DtToExportReportSGACustomExcel, where
 * time strings become TimeSpan values under Portuguese headers and the total columns are filled
 * with zero. The Excel button exports only that second table, so a consult must have filled it
 * first.
 */
using DevExpress.Utils;
using DevExpress.Web;
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using time.track.framework;
using time.track.logic;
using time.track.resources.Resources.Localization;
using time.track.utils;
using SharedUtils = time.track.logic.SharedUtils;

public partial class ReportSGACustomExcel : BasePageExtended
{
    #region Events

    /// <summary>
    /// Runs on every request, but the date editors and filters are set up only on the first load,
    /// so postbacks keep the dates the user picked.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        // Returns before any page setup when ValidateUserAccess refuses the user.
        if (!ValidateUserAccess()) return;

        this.loadLanguageResources();
        if (!this.IsCallback && !this.IsPostBack)
        {
            AddViewPageAudit("SGA", "");
            // Starts from the date filters kept in EmployeeDetails, which the timesheet page also
            // writes when it generates a report.
            ASPxDateEdit1.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
            ASPxDateEdit2.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;
            InitData();
        }
    }

    #endregion

    #region Methods

    /// <summary>
    /// Language resources assigned to the page.
    /// </summary>
    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(Resx.Reports, "SGA");
        this.SetActiveMenuItems("ParentReports", nameof(ReportSGACustomExcel));
        PageHeaderLabel.Text = "SGA";
        ASPxLabel1.Text = Resx.Employees + ":";
        ASPxLabel3.Text = Resx.StartDate + ":";
        ASPxLabel2.Text = Resx.EndDate + ":";
    }
    /// <summary>
    /// Initial Load of data/filters
    /// </summary>
    private void InitData()
    {
        // A role limited to its own data gets no employee tree; the consult then uses the user's
        // own id instead.
        if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
        {
            this.SelectionTree.TreeDeps.Enabled = false;
            this.SelectionTree.TreeDeps.Visible = false;
            this.SelectionTree.DdNodes.Visible = false;
            ASPxLabel1.Visible = false;
        }
    }
    #endregion

    #region Events from Components

    protected void ASPxButtonConsult_Click(object sender, EventArgs e)
    {
        try
        {
            // A new table is built on every click, so rows from an earlier consult never mix in.
            // Times are kept as strings here and become TimeSpan only in the export table.
            DtReportSGACustomExcel = new DataTable();
            DtReportSGACustomExcel.Columns.Add("number", typeof(int));
            DtReportSGACustomExcel.Columns.Add("card", typeof(string));
            DtReportSGACustomExcel.Columns.Add("name", typeof(string));
            DtReportSGACustomExcel.Columns.Add("area", typeof(string));
            DtReportSGACustomExcel.Columns.Add("acronym", typeof(string));
            DtReportSGACustomExcel.Columns.Add("date", typeof(DateTime));
            DtReportSGACustomExcel.Columns.Add("entry", typeof(string));
            DtReportSGACustomExcel.Columns.Add("exit", typeof(string));
            DtReportSGACustomExcel.Columns.Add("justification", typeof(string));
            DtReportSGACustomExcel.Columns.Add("fr", typeof(string));
            DtReportSGACustomExcel.Columns.Add("vacations", typeof(string));
            DtReportSGACustomExcel.Columns.Add("proc", typeof(string));
            DtReportSGACustomExcel.Columns.Add("schedule", typeof(string));
            DtReportSGACustomExcel.Columns.Add("scheduleEntry", typeof(string));
            DtReportSGACustomExcel.Columns.Add("scheduleExit", typeof(string));
            DtReportSGACustomExcel.Columns.Add("scheduleBreak", typeof(string));
            DtReportSGACustomExcel.Columns.Add("scheduleHours", typeof(string));

            string idEmployees = "";

            if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
            {
                // Only the logged-in employee, wrapped in single quotes like the id list handed to
                // the database methods.
                idEmployees = "'" + TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString() + "'";
            }
            else
            {
                idEmployees = SelectionTree.GetSelectedIdEmployeesList();
                // An empty selection stops with a warning and leaves both tables from any earlier
                // consult as they were.
                if (idEmployees == "")
                {
                    ShowAlertBox(Resx.YouMustSelectAtLeastOneEmployee, "Warning");
                    return;
                }
            }

            // The start is cut to midnight, and the end day is passed through
            // SharedUtils.GetEndDay.
            DateTime start = ASPxDateEdit1.Date.Date;
            DateTime end = SharedUtils.GetEndDay(ASPxDateEdit2.Date);

            DataTable workResume = TimeTrackLogic.Logic.DbMethods.GetWorkResume(start, end, "", idEmployees, false, false, false, false, false, false);
            // Absences, vacations and movements are loaded one day wider on each side, so a
            // summary day whose startOfDay or endOfDay bound falls before start or after end still
            // finds its rows.
            DataTable absences = TimeTrackLogic.Logic.DbMethods.GetAllEmployeesAbsences(idEmployees, start.AddDays(-1), end.AddDays(1), true);
            DataTable vacations = TimeTrackLogic.Logic.DbMethods.GetAllEmployeesVacations(idEmployees, start.AddDays(-1), end.AddDays(1));
            DataTable attendances = TimeTrackLogic.Logic.DbMethods.GetAllEmployeesMovements(idEmployees, start.AddDays(-1), end.AddDays(1));

            // Walks the employees selected in the tree; an employee with no work summary rows in
            // the range adds nothing.
            foreach (var employee in SelectionTree.GetSelectedNodesReport())
            {
                string id = employee.IdEmployees.ToString();

                DataRow[] rows = workResume.Select("idEmployees = '" + id + "'");

                if (rows == null || rows.Length == 0) continue;

                int number = employee.Number;
                // Makes one database call per employee for the card number; a card value of "0" is
                // written as an empty cell.
                string cardNumber = TimeTrackLogic.Logic.DbMethods.getEmployeeCardNumber(id);
                string name = employee.Name;
                string departmentName = employee.DepartmentName;
                // The acronym stays empty on every row.
                string acronym = string.Empty;

                foreach (DataRow row in rows)
                {
                    List<string> justificationArr = new List<string>();
                    string fr = "N";
                    string vacs = "N";
                    // PROC is "S" when the summary row's isento flag is true and "N" otherwise,
                    // with false as the GetBool default.
                    string proc = SharedUtils.GetBool(row["isento"], false) ? "S" : "N";
                    DateTime date = SharedUtils.GetDateTime(row["date"]);
                    DateTime day = SharedUtils.GetDateTime(row["startOfDay"]);
                    DateTime nextDay = SharedUtils.GetDateTime(row["endOfDay"]);
                    string scheduleName = row["schedule"].ToString();
                    // Schedule entry and exit stay empty when the row's schedule id equals
                    // Oids.idSchedules; break and minimum hours are always formatted as HH:mm.
                    string scheduleEntry = row["idSchedules"].ToString() != Oids.idSchedules.ToString() ? SharedUtils.GetDateTime(row["entryHour"]).ToString("HH:mm") : string.Empty;
                    string scheduleExit = row["idSchedules"].ToString() != Oids.idSchedules.ToString() ? SharedUtils.GetDateTime(row["exitHour"]).ToString("HH:mm") : string.Empty;
                    string scheduleBreak = SharedUtils.GetDateTime(row["expectedBreakHours"]).ToString("HH:mm");
                    string scheduleHours = SharedUtils.GetDateTime(row["minWorkHours"]).ToString("HH:mm");

                    // Picks the punches whose date lies between startOfDay and endOfDay, both ends
                    // included, in the order the movements table holds them.
                    DataRow[] dayAttendances = attendances.Select("idEmployee = '" + id + "' AND date >= '"+ SharedUtils.DateTimeToString(day, "yyyy-MM-dd HH:mm:ss") + "' AND date <= '" + SharedUtils.DateTimeToString(nextDay, "yyyy-MM-dd HH:mm:ss") + "' ");

                    // An absence counts for this day only if it both starts and ends inside the
                    // day's bounds; one that runs past either bound is not picked up here.
                    DataRow[] dayAbsences = absences.Select("idEmployee = '" + id + "' AND startDate >= '" + SharedUtils.DateTimeToString(day, "yyyy-MM-dd HH:mm:ss") + "' AND startDate <= '" + SharedUtils.DateTimeToString(nextDay, "yyyy-MM-dd HH:mm:ss") + "' AND endDate >= '" + SharedUtils.DateTimeToString(day, "yyyy-MM-dd HH:mm:ss") + "' AND endDate <= '" + SharedUtils.DateTimeToString(nextDay, "yyyy-MM-dd HH:mm:ss") + "'");

                    // Every reason name goes into the justification text. FR becomes "S" only when
                    // none of the day's absences has a reason that SharedUtils.IsSystemFault
                    // flags; a single flagged reason keeps it at "N".
                    if (dayAbsences.Length > 0)
                    {
                        bool add = false;
                        foreach (DataRow row2 in dayAbsences)
                        {
                            justificationArr.Add(row2["reasonName"].ToString());

                            if(SharedUtils.IsSystemFault(row2["idReason"].ToString()))
                            {
                                add = true;
                            }
                        }

                        if (!add)
                        {
                            fr = "S";
                        }
                    }

                    // A vacation that overlaps the calendar date sets both FR and vacations to
                    // "S", even when an absence left FR at "N". Overlap here means it ends on or
                    // after the date's midnight and starts no later than GetEndDay of that date.
                    if (vacations.Select("idEmployees = '" + id + "' AND endDate >= '" + SharedUtils.DateTimeToString(date.Date, "yyyy-MM-dd HH:mm:ss") + "' AND startDate <= '" + SharedUtils.DateTimeToString(SharedUtils.GetEndDay(date), "yyyy-MM-dd HH:mm:ss") + "'").Length > 0)
                    {
                        fr = "S";
                        vacs = "S";
                    }

                    // A day with no punches and no absence or vacation yields no rows; a day with
                    // an absence or vacation but no punches yields one row with empty entry and exit.
                    if (dayAttendances.Length == 0 && justificationArr.Count == 0 && vacs == "N") continue;

                    // Punches are paired in order, with each even index as an entry and the next
                    // one as its exit. Three punches at 08:00, 12:00 and 13:00 give the rows
                    // (08:00, 12:00) and (13:00, empty). With no punches, Math.Max forces one pass
                    // that writes a single row with both times empty.
                    for (int j = 0; j < Math.Max(dayAttendances.Length, 1); j = j + 2)
                    {
                        string hourEntry = j < dayAttendances.Length ? SharedUtils.GetDateTime(dayAttendances[j]["date"]).ToString("HH:mm:ss") : string.Empty;
                        string hourExit = j + 1 < dayAttendances.Length ? SharedUtils.GetDateTime(dayAttendances[j + 1]["date"]).ToString("HH:mm:ss") : string.Empty;
                        DtReportSGACustomExcel.Rows.Add(number, cardNumber == "0" ? "" : cardNumber, name, departmentName, acronym, date, hourEntry, hourExit, string.Join(", ", justificationArr), fr, vacs, proc, scheduleName, scheduleEntry, scheduleExit, scheduleBreak, scheduleHours);
                    }
                }
            }

            if (DtReportSGACustomExcel != null)
            {
                DtToExportReportSGACustomExcel = new DataTable();
                // Holds the headers used in the Excel file; every column from Total through Saldo
                // Horas Faltas is filled with TimeSpan.Zero below.
                DtToExportReportSGACustomExcel.Columns.Add("MEC", typeof(int));
                DtToExportReportSGACustomExcel.Columns.Add("Cartão", typeof(string));
                DtToExportReportSGACustomExcel.Columns.Add("Nome", typeof(string));
                DtToExportReportSGACustomExcel.Columns.Add("Área", typeof(string));
                DtToExportReportSGACustomExcel.Columns.Add("Acrónimo", typeof(string));
                DtToExportReportSGACustomExcel.Columns.Add("Data", typeof(DateTime));
                DtToExportReportSGACustomExcel.Columns.Add("Entrada", typeof(TimeSpan));
                DtToExportReportSGACustomExcel.Columns.Add("Saída", typeof(TimeSpan));
                DtToExportReportSGACustomExcel.Columns.Add("Total", typeof(TimeSpan));
                DtToExportReportSGACustomExcel.Columns.Add("Tempo fora", typeof(TimeSpan));
                DtToExportReportSGACustomExcel.Columns.Add("Atraso", typeof(TimeSpan));
                DtToExportReportSGACustomExcel.Columns.Add("Total Horas Faltas", typeof(TimeSpan));
                DtToExportReportSGACustomExcel.Columns.Add("Total Horas Extras", typeof(TimeSpan));
                DtToExportReportSGACustomExcel.Columns.Add("Saldo Horas Extras", typeof(TimeSpan));
                DtToExportReportSGACustomExcel.Columns.Add("Saldo Horas Faltas", typeof(TimeSpan));
                DtToExportReportSGACustomExcel.Columns.Add("JUSTIFICAÇÃO", typeof(string));
                DtToExportReportSGACustomExcel.Columns.Add("FR", typeof(string));
                DtToExportReportSGACustomExcel.Columns.Add("FÉRIAS", typeof(string));
                DtToExportReportSGACustomExcel.Columns.Add("PROC", typeof(string));
                DtToExportReportSGACustomExcel.Columns.Add("TURNO", typeof(string));
                // The trailing space keeps ENTRADA apart from Entrada, because DataTable column
                // names that differ only by case count as duplicates and Add would throw.
                DtToExportReportSGACustomExcel.Columns.Add("ENTRADA ", typeof(TimeSpan));
                DtToExportReportSGACustomExcel.Columns.Add("SAIDA ", typeof(TimeSpan));
                DtToExportReportSGACustomExcel.Columns.Add("ALMOÇO", typeof(TimeSpan));
                DtToExportReportSGACustomExcel.Columns.Add("HORAS_DIA", typeof(TimeSpan));

                for (int i = 0; i < DtReportSGACustomExcel.Rows.Count; i++)
                {
                    TimeSpan? entry = null;
                    // Empty strings from the first pass become null here, so the export cell stays
                    // blank instead of showing a zero time.
                    if (!string.IsNullOrEmpty(DtReportSGACustomExcel.Rows[i]["entry"].ToString()))
                    {
                        entry = SharedUtils.GetTimeSpan(DtReportSGACustomExcel.Rows[i]["entry"]);
                    }

                    TimeSpan? exit = null;
                    if (!string.IsNullOrEmpty(DtReportSGACustomExcel.Rows[i]["exit"].ToString()))
                    {
                        exit = SharedUtils.GetTimeSpan(DtReportSGACustomExcel.Rows[i]["exit"]);
                    }

                    TimeSpan? scheduleEntry = null;
                    if (!string.IsNullOrEmpty(DtReportSGACustomExcel.Rows[i]["scheduleEntry"].ToString()))
                    {
                        scheduleEntry = SharedUtils.GetTimeSpan(DtReportSGACustomExcel.Rows[i]["scheduleEntry"]);
                    }

                    TimeSpan? scheduleEntryExit = null;
                    if (!string.IsNullOrEmpty(DtReportSGACustomExcel.Rows[i]["scheduleExit"].ToString()))
                    {
                        scheduleEntryExit = SharedUtils.GetTimeSpan(DtReportSGACustomExcel.Rows[i]["scheduleExit"]);
                    }

                    TimeSpan? scheduleBreak = null;
                    if (!string.IsNullOrEmpty(DtReportSGACustomExcel.Rows[i]["scheduleBreak"].ToString()))
                    {
                        scheduleBreak = SharedUtils.GetTimeSpan(DtReportSGACustomExcel.Rows[i]["scheduleBreak"]);
                    }

                    TimeSpan? scheduleHours = null;
                    if (!string.IsNullOrEmpty(DtReportSGACustomExcel.Rows[i]["scheduleHours"].ToString()))
                    {
                        scheduleHours = SharedUtils.GetTimeSpan(DtReportSGACustomExcel.Rows[i]["scheduleHours"]);
                    }

                    // Values are passed by position and must follow the exact order of the Add
                    // calls above.
                    DtToExportReportSGACustomExcel.Rows.Add(
                        Convert.ToInt32(DtReportSGACustomExcel.Rows[i]["number"]),
                        DtReportSGACustomExcel.Rows[i]["card"].ToString(),
                        DtReportSGACustomExcel.Rows[i]["name"].ToString(),
                        DtReportSGACustomExcel.Rows[i]["area"].ToString(),
                        DtReportSGACustomExcel.Rows[i]["acronym"].ToString(),
                        Convert.ToDateTime(DtReportSGACustomExcel.Rows[i]["date"]),
                        entry,
                        exit,
                        TimeSpan.Zero,
                        TimeSpan.Zero,
                        TimeSpan.Zero,
                        TimeSpan.Zero,
                        TimeSpan.Zero,
                        TimeSpan.Zero,
                        TimeSpan.Zero,
                        DtReportSGACustomExcel.Rows[i]["justification"].ToString(),
                        DtReportSGACustomExcel.Rows[i]["fr"].ToString(),
                        DtReportSGACustomExcel.Rows[i]["vacations"].ToString(),
                        DtReportSGACustomExcel.Rows[i]["proc"].ToString(),
                        DtReportSGACustomExcel.Rows[i]["schedule"].ToString(),
                        scheduleEntry,
                        scheduleEntryExit,
                        scheduleBreak,
                        scheduleHours
                    );
                }
            }

            // The grid shows the first table, with its times as text; the export copy is read only
            // by the Excel button.
            ASPxGridView1.DataSource = DtReportSGACustomExcel;
            ASPxGridView1.KeyFieldName = "number"; // Setting a KeyFieldName
            ASPxGridView1.DataBind();
        }
        catch (Exception ex)
        {
            // A failure is logged and the grid is not rebound, so the page keeps whatever it
            // showed before.
            TimeTrackLogic.Logic.LogExceptions("", ex, MethodInfo.GetCurrentMethod().Name);
        }
    }

    protected void ImageButtonXLS_Click(object sender, ImageClickEventArgs e)
    {
        try
        {
            // Without an earlier consult that produced rows, the click does nothing; export errors
            // are logged, not shown to the user.
            if (DtToExportReportSGACustomExcel != null && DtToExportReportSGACustomExcel.Rows.Count > 0)
            {
                DownloadExcelFile(Resx.CustomExport, DtToExportReportSGACustomExcel);
            }
        }
        catch (Exception ex)
        {
            time.track.utils.Shared.Log.Error("", ex);
        }
    }
    #endregion
}
