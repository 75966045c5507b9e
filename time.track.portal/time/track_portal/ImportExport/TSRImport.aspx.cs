/*
 * Imports two kinds of XML export into the time-tracking database: daily plans, which hold a code
 * with entry, exit and break times, and monthly work plans, which hold an employee number, a day
 * and a plan code. Each kind follows the same path: an upload handler saves the file and stores
 * its path in a session property, a Consult button parses it with a forward-only XmlTextReader
 * into dtExcel5 or dtExcel6 and binds a grid, a Delete button drops the focused row, and an Import
 * button writes the table through DbMethods and records a system audit. LoadInitialData must
 * create both tables before any consult or import runs. Daily plans should be imported before work
 * plans are consulted, because a work-plan row resolves its schedule id by name at consult time,
 * and import rejects rows left at "0".
 */
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using DevExpress.Web;
using time.track.logic;
using time.track.logic.Dtos;
using time.track.resources.Resources.Localization;
using time.track.utils;
using Utils = time.track.logic.Utils;
using Shared = time.track.utils.Shared;
namespace time.track_portal.ImportExport
{
    /// <summary>
    /// Page class for the two-part import; dtExcel5, dtExcel6 and tempPath come from the base page
    /// and are shared by every handler below.
    /// </summary>
    public class TSRImport : BasePageExtended
    {
        /// <summary>
        /// Controls wired from the markup: ASPxGridView1 with ASPxUploadControl1,
        /// ASPxButtonConsult1, ASPxButton9 and ASPxButton1 serve daily plans, while ASPxGridView2
        /// with UploadControl, ASPxButtonConsult, ASPxButton3 and ASPxButton2 serve work plans.
        /// </summary>
        protected UpdatePanel UpdatePanel1;
        protected ASPxImage PageHeaderImage;
        protected ASPxLabel PageHeaderLabel;
        protected ASPxButton ASPxButtonConsult;
        protected ASPxButton ASPxButtonConsult1;
        protected Label Label1;
        protected ASPxUploadControl ASPxUploadControl1;
        protected ASPxGridView ASPxGridView1;
        protected ASPxButton ASPxButton9;
        protected ASPxButton ASPxButton1;
        protected Label Label3;
        protected ASPxUploadControl UploadControl;
        protected ASPxGridView ASPxGridView2;
        protected ASPxButton ASPxButton3;
        protected ASPxButton ASPxButton2;

        /// <summary>
        /// Full server path of the uploaded work-plan XML. It is kept in session because the upload
        /// callback sets it and a later click of ASPxButtonConsult reads it.
        /// </summary>
        public string TSRImportFileName
        {
            get => GetSessionValue<string>("TSRImportFileName");
            set => SetSessionValue("TSRImportFileName", value);
        }

        /// <summary>
        /// Full server path of the uploaded daily-plan XML, set by
        /// ASPxUploadControl1_FileUploadComplete and read by ASPxButtonConsult1_Click.
        /// </summary>
        public string TSRImportFileName1
        {
            get => GetSessionValue<string>("TSRImportFileName1");
            set => SetSessionValue("TSRImportFileName1", value);
        }

        /// <summary>
        /// Checks access on every request, then either builds the empty tables on first load or
        /// rebinds the current tables on later requests.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // && binds tighter than ||, so access is granted when the install is cloud, or when it
            // is not cloud and the licence enables ModuleExportation. If TimeTrackLogic is null,
            // IsCloud() yields null, so the left test passes but the licence test is false, and
            // the right test is false as well, which denies access.
            if (!ValidateUserAccess(null, TimeTrackLogic?.IsCloud() != true && TimeTrackLogic?.fLicence?.ModuleExportation == true || TimeTrackLogic?.IsCloud() == true))
            {
                return;
            }

            // Runs before the first-load branch, so labels and grid texts are set on postbacks and
            // callbacks too.
            loadLanguageResources();

            // On the first plain GET the tables are created but not bound, so both grids show
            // nothing until a Consult fills them.
            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("TsrSoftwareIpssMisericórdias", "");
                LoadInitialData();
                UpdateTempPath();
                return;
            }

            // On postbacks the grids are rebound to the current tables, so a grid keeps showing
            // what the last Consult or Delete left in them.
            if (dtExcel5 != null)
            {
                ASPxGridView1.Visible = true;
                ASPxGridView1.DataSource = dtExcel5;
                ASPxGridView1.DataBind();
            }

            if (dtExcel6 != null)
            {
                ASPxGridView2.Visible = true;
                ASPxGridView2.DataSource = dtExcel6;
                ASPxGridView2.DataBind();
            }
        }

        /// <summary>
        /// Applies localized texts to the breadcrumb, the menu, both grids, the labels and the
        /// Delete and Import buttons.
        /// </summary>
        private void loadLanguageResources()
        {
            //Breadcrumb e Menu
            UpdateBreadcrumbText(Resx.ImportExport, Resx.TsrSoftwareIpssMisericórdias);
            SetActiveMenuItems("ParentImportExport", "TSRImport");

            //Grid
            ConfigureGridResources(ASPxGridView1);
            ConfigureGridResources(ASPxGridView2);

            PageHeaderLabel.Text = Resx.TsrSoftwareIpssMisericórdias;
            Label1.Text = Resx.ImportPlansDaily;
            Label3.Text = Resx.ImportWorkPlans;

            ASPxButton9.Text = Resx.Delete;
            ASPxButton3.Text = Resx.Delete;
            ASPxButton2.Text = Resx.Import;
            ASPxButton1.Text = Resx.Import;
        }

        /// <summary>
        /// Creates both tables with the column order that the Rows.Add calls in the Consult
        /// handlers rely on. In dtExcel5, h1 to h4 hold entry, exit, break start and break end in
        /// that order.
        /// </summary>
        private void LoadInitialData()
        {
            dtExcel5 = new DataTable();

            dtExcel5.Columns.Add("id", typeof(int));
            dtExcel5.Columns.Add("name", typeof(string));
            dtExcel5.Columns.Add("h1", typeof(DateTime));
            dtExcel5.Columns.Add("h2", typeof(DateTime));
            dtExcel5.Columns.Add("h3", typeof(DateTime));
            dtExcel5.Columns.Add("h4", typeof(DateTime));

            dtExcel6 = new DataTable();

            // idSchedule is a string because it holds either the id text found by
            // GetScheduleByName or "0" when no schedule matched.
            dtExcel6.Columns.Add("id", typeof(int));
            dtExcel6.Columns.Add("year", typeof(int));
            dtExcel6.Columns.Add("month", typeof(int));
            dtExcel6.Columns.Add("day", typeof(int));
            dtExcel6.Columns.Add("employee", typeof(string));
            dtExcel6.Columns.Add("emplName", typeof(string));
            dtExcel6.Columns.Add("schedule", typeof(string));
            dtExcel6.Columns.Add("idSchedule", typeof(string));
        }

        /// <summary>
        /// Turns each previewed daily plan into a schedule, creating it or updating it by name. A
        /// row with no break is stored as a single period. A row with a break gets a total of both
        /// periods and a break record spanning the gap between them. When all is done, one audit
        /// entry lists every name.
        /// </summary>
        protected void ButtonImport_Click(object sender, EventArgs e)
        {
            // Guards against importing before a Consult, or after every row has been deleted.
            if (dtExcel5.Rows.Count == 0)
            {
                ShowAlertBox(Resx.ThereAreNoPlansToImportDiariesPleaseViewTheFirst, "Error", "");
                return;
            }

            var hasSchedules = false;
            for (var i = 0; i < dtExcel5.Rows.Count; i++)
            {
                var qrSchedule = TimeTrackLogic.Logic.DbMethods.GetScheduleByName(dtExcel5.Rows[i]["name"].ToString());
                if (qrSchedule != null && qrSchedule.Rows.Count > 0)
                {
                    hasSchedules = true;
                    break;
                }
            }

            // Each row is handled on its own; an exception from a DbMethods call stops the loop,
            // and the rows already written stay written.
            for (var i = 0; i < dtExcel5.Rows.Count; i++)
            {
                var scheduleName = dtExcel5.Rows[i]["name"].ToString();
                // new DateTime() is the minimum DateTime, passed for the start/stop entry and exit
                // window fields that this import does not fill.
                DateTime defaultHour = new DateTime();
                var h1 = Convert.ToDateTime((dtExcel5.Rows[i]["h1"]));
                var h2 = Convert.ToDateTime(dtExcel5.Rows[i]["h2"]);
                var h3 = Convert.ToDateTime(dtExcel5.Rows[i]["h3"]);
                var h4 = Convert.ToDateTime(dtExcel5.Rows[i]["h4"]);
                // Midnight of h1's date, the value that a blank time in the export carries. For
                // example, h1 at 08:00 on some day gives 00:00 of that same day.
                var hours = new DateTime(h1.Year, h1.Month, h1.Day, 0, 0, 0);
                // A row whose four times all equal that midnight carries no hours and is skipped.
                if (h1 != hours ||
                h2 != hours ||
                h3 != hours ||
                h4 != hours)
                {
                    // A break end and break start both at midnight mean the plan has a single
                    // period from h1 to h2.
                    if (h3 == hours && h4 == hours)
                    {
                        // Overnight shift: for entry 22:00 and exit 06:00 on the same date, h1 >
                        // h2, so h1 moves back one day and the span becomes 8 hours instead of a
                        // negative value.
                        if (h1 > h2)
                        {
                            h1 = h1.AddDays(-1);
                        }

                        TimeSpan span = h2 - h1;
                        // Work hours are passed as the time of day of a DateTime on a fixed date,
                        // built only from the span's Hours, Minutes and Seconds components.
                        AddSchedule(scheduleName, new DateTime(1800, 1, 1, span.Hours, span.Minutes, span.Seconds), h1, h2, defaultHour, defaultHour, defaultHour, defaultHour, false);
                    }
                    else
                    {
                        // Split plan: each period is corrected for midnight crossing on its own.
                        // For example, 08:00–12:00 and 13:00–17:00 give 4h + 4h = 8h, and the
                        // schedule runs from h1 (08:00) to h4 (17:00).
                        if (h1 > h2)
                        {
                            h1 = h1.AddDays(-1);
                        }

                        TimeSpan span1 = h2 - h1;
                        if (h3 > h4)
                        {
                            h3 = h3.AddDays(-1);
                        }

                        TimeSpan span2 = h4 - h3;
                        TimeSpan span = span1 + span2;
                        // The returned id is either the updated schedule found by name or the
                        // newly added one, and the break handling below works on that id.
                        var idSchedule = AddSchedule(scheduleName, new DateTime(1800, 1, 1, span.Hours, span.Minutes, span.Seconds), h1, h4, defaultHour, defaultHour, defaultHour, defaultHour, false);
                        // Existing breaks are read before unlinking, so their idBreaks values are
                        // still known when each break is deleted. This makes a re-import replace
                        // the break instead of adding another one.
                        var qrSchedulesBreaks = TimeTrackLogic.Logic.DbMethods.getSchedulesBreaks(idSchedule);
                        if (qrSchedulesBreaks != null &&
                            qrSchedulesBreaks.Rows.Count > 0)
                        {
                            TimeTrackLogic.Logic.DbMethods.DelSchedulesBreaks(idSchedule);
                            for (var j = 0; j < qrSchedulesBreaks.Rows.Count; j++)
                            {
                                var idBreaks = qrSchedulesBreaks.Rows[j]["idBreaks"].ToString();
                                TimeTrackLogic.Logic.DbMethods.DelBreak(idBreaks);
                            }
                        }

                        // Adds the single break, which spans from the end of the first period (h2)
                        // to the start of the second (h3).
                        TimeTrackLogic.Logic.DbMethods.addSchedulesBreaks(idSchedule, "2651fc27-3a15-446d-8b5f-9d1e14e61e2d", defaultHour, h2, h3, defaultHour, defaultHour, defaultHour, defaultHour, true, false);
                    }
                }
            }

            // Builds a "name ; name ; " list of every row, including skipped all-midnight rows,
            // and formats it into the audit text for each of the four languages.
            var temp = "";
            for (var i = 0; i < dtExcel5.Rows.Count; i++)
            {
                temp += dtExcel5.Rows[i]["name"] + " ; ";
            }

            var PT = string.Format(Shared.Rm_GetString("ImportDailyPlans", "PT"), temp);
            var EN = string.Format(Shared.Rm_GetString("ImportDailyPlans", "EN"), temp);
            var FR = string.Format(Shared.Rm_GetString("ImportDailyPlans", "FR"), temp);
            var ES = string.Format(Shared.Rm_GetString("ImportDailyPlans", "ES"), temp);
            TimeTrackLogic.Logic.Core.addSystemAudit("4a6e396f-1d89-4f5d-b315-097aa408b859", PT, EN, FR, ES, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");
            ShowAlertBox(Resx.DataAddedSuccessfully, "Success", "");
        }

        /// <summary>
        /// Creates or updates a schedule by name and returns its id as a string. Exactly one
        /// existing match is updated in place. Zero or several matches lead to a new schedule. Each
        /// path writes its own audit code before touching the schedule, and every other schedule
        /// field gets the same fixed literals, with date fields set to today at midnight.
        /// </summary>
        private string AddSchedule(string scheduleName, DateTime workHours, DateTime entryHour, DateTime exitHour, DateTime startEntryHour, DateTime stopEntryHour, DateTime startExitHour, DateTime stopExitHour, bool isIsento)
        {
            var qrSchedules = TimeTrackLogic.Logic.DbMethods.GetScheduleByName(scheduleName);
            // With two or more schedules of the same name, this test fails and a further schedule
            // is added rather than one of them being updated.
            if (qrSchedules != null && qrSchedules.Rows.Count == 1)
            {
                var result = qrSchedules.Rows[0]["idSchedules"].ToString();

                var PT = string.Format(Shared.Rm_GetString("ScheduleIntegration", "PT"), "TSR", scheduleName);
                var EN = string.Format(Shared.Rm_GetString("ScheduleIntegration", "EN"), "TSR", scheduleName);
                var FR = string.Format(Shared.Rm_GetString("ScheduleIntegration", "FR"), "TSR", scheduleName);
                var ES = string.Format(Shared.Rm_GetString("ScheduleIntegration", "ES"), "TSR", scheduleName);
                TimeTrackLogic.Logic.Core.addSystemAudit("4a6e396f-1d89-4f5d-b315-097aa408b857", PT, EN, FR, ES, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");

                // The update keeps the existing id, so any data linked to the schedule by id, such
                // as breaks and month plans, stays attached.
                TimeTrackLogic.Logic.DbMethods.UpdateSchedules(result, scheduleName, workHours, entryHour, exitHour, startEntryHour, stopEntryHour, startExitHour, stopExitHour, isIsento,
                    "White", 1, 1, "", "Black", false, false, default, new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0), false, "",
                    new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0), false, DateTime.Now.Date, DateTime.Now.Date, false, DateTime.Now.Date,
                    DateTime.Now.Date, DateTime.Now.Date, true, true, false, false, DateTime.Now.Date, false, DateTime.Now.Date, DateTime.Now.Date, false);

                return result;
            }

            var PT1 = string.Format(Shared.Rm_GetString("ScheduleIntegration", "PT"), "TSR", scheduleName);
            var EN1 = string.Format(Shared.Rm_GetString("ScheduleIntegration", "EN"), "TSR", scheduleName);
            var FR1 = string.Format(Shared.Rm_GetString("ScheduleIntegration", "FR"), "TSR", scheduleName);
            var ES1 = string.Format(Shared.Rm_GetString("ScheduleIntegration", "ES"), "TSR", scheduleName);
            TimeTrackLogic.Logic.Core.addSystemAudit("4a6e396f-1d89-4f5d-b315-097aa408b855", PT1, EN1, FR1, ES1, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");

            // The id comes straight from addSchedules, and ButtonImport_Click uses it for the
            // break queries without checking it.
            return TimeTrackLogic.Logic.DbMethods.addSchedules(scheduleName, workHours, entryHour, exitHour, startEntryHour, stopEntryHour, startExitHour, stopExitHour, isIsento,
                "White", 1, 1, "", "Black", false, false, default, new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0), false, "",
                new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0), false, DateTime.Now.Date, DateTime.Now.Date, false, DateTime.Now.Date,
                DateTime.Now.Date, DateTime.Now.Date, true, true, false, false, DateTime.Now.Date, false, DateTime.Now.Date, DateTime.Now.Date, false);
        }

        /// <summary>
        /// Removes the focused daily-plan row from ASPxGridView1, which Page_Load binds to
        /// dtExcel5, and audits the removed plan name.
        /// </summary>
        protected void ASPxButton9_Click(object sender, EventArgs e)
        {
            try
            {
                // FocusedRowIndex is -1 when no row is focused, in which case nothing is deleted
                // or audited.
                int key = ASPxGridView1.FocusedRowIndex;
                if (key != -1)
                {
                    ASPxGridView1.GetRowValues(key, "id").ToString();
                    string temp = ASPxGridView1.GetRowValues(key, "name").ToString();
                    ASPxGridView1.DeleteRow(key);

                    var PT = string.Format(Shared.Rm_GetString("DailyPlan", "PT") + " {0}", temp);
                    var EN = string.Format(Shared.Rm_GetString("DailyPlan", "EN") + " {0}", temp);
                    var FR = string.Format(Shared.Rm_GetString("DailyPlan", "FR") + " {0}", temp);
                    var ES = string.Format(Shared.Rm_GetString("DailyPlan", "ES") + " {0}", temp);
                    TimeTrackLogic.Logic.Core.addSystemAudit("4a6e396f-1d89-4f5d-b315-097aa408b858", PT, EN, FR, ES, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Same as ASPxButton9_Click but for the work-plan grid; the audit text uses the row's
        /// schedule code and the same "DailyPlan" label.
        /// </summary>
        protected void ASPxButton3_Click(object sender, EventArgs e)
        {
            try
            {
                int key = ASPxGridView2.FocusedRowIndex;
                if (key != -1)
                {
                    ASPxGridView2.GetRowValues(key, "id").ToString();
                    string temp = ASPxGridView2.GetRowValues(key, "schedule").ToString();
                    ASPxGridView2.DeleteRow(key);

                    var PT = string.Format(Shared.Rm_GetString("DailyPlan", "PT") + " {0}", temp);
                    var EN = string.Format(Shared.Rm_GetString("DailyPlan", "EN") + " {0}", temp);
                    var FR = string.Format(Shared.Rm_GetString("DailyPlan", "FR") + " {0}", temp);
                    var ES = string.Format(Shared.Rm_GetString("DailyPlan", "ES") + " {0}", temp);
                    TimeTrackLogic.Logic.Core.addSystemAudit("4a6e396f-1d89-4f5d-b315-097aa408b858", PT, EN, FR, ES, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Imports work plans in two passes. The first pass groups rows by employee number and
        /// makes sure every employee exists and has a profile, creating one when needed. The second
        /// pass builds a 31-day table per employee and writes it as that profile's month schedule.
        /// Any failure returns with an alert, and changes already made for earlier employees are
        /// kept.
        /// </summary>
        protected void ASPxButton2_Click(object sender, EventArgs e)
        {
            if (dtExcel6.Rows.Count == 0)
            {
                ShowAlertBox(Resx.ThereAreNoPlansToImportWorkPleaseViewTheFirst, "Error", "");
                return;
            }

            // Maps each employee number to the subset of dtExcel6 rows for that number, so each
            // employee is checked and processed only once.
            var employeesTable = new Hashtable();
            for (var i = 0; i < dtExcel6.Rows.Count; i++)
            {
                var idEmployee = "0";
                // Starts from a fixed profile id. The id keeps this value when the employee is not
                // found, or when GetEmployeeProfile returns this same value, and the test further
                // down acts on that value.
                var profileId = "88ef540a-3a00-4187-9cd8-89bd5877e692";
                var employeeNumber = Convert.ToInt32(dtExcel6.Rows[i]["employee"]);
                // Only the first row for each employee number does the checks; later rows for the
                // same number are already covered by the filtered table.
                if (!employeesTable.Contains(employeeNumber))
                {
                    employeesTable.Add(employeeNumber, Utils.FilterTable(dtExcel6, "employee = '" + employeeNumber + "'"));
                    var qrEmployee = TimeTrackLogic.Logic.DbMethods.GetEmployeeFromNumber(employeeNumber, false, false);
                    if (qrEmployee != null && qrEmployee.Rows.Count > 0)
                    {
                        idEmployee = qrEmployee.Rows[0]["idEmployees"].ToString();
                        profileId = TimeTrackLogic.Logic.DbMethods.GetEmployeeProfile(idEmployee, DateTime.Now);
                    }

                    // One unknown employee number stops the whole import, so unknown employees
                    // must be added to the application or deleted from the grid first.
                    if (idEmployee == "0")
                    {
                        ShowAlertBox(Resx.ThereAreNotAddedToTheEmployeeApplicationAddThemOrElemineThemFromTheList, "Error", "");
                        return;
                    }

                    // The employee's profile still equals the starting value, so a profile named
                    // after the employee number is created with the description "TSR Import".
                    if (profileId == "88ef540a-3a00-4187-9cd8-89bd5877e692")
                    {
                        profileId = TimeTrackLogic.Logic.Core.AddProfileDto(employeeNumber.ToString(), "TSR Import", "", "", true, true).IdProfile.ToString();
                        // "1", "0" and "-1" are treated as failed creation results, and the import
                        // stops with an error.
                        if (profileId != "1" && profileId != "0" && profileId != "-1")
                        {
                            var changeResult = TimeTrackLogic.Logic.DbMethods.ChangeEmployeeProfile(idEmployee, profileId);
                            // The new profile is made current and is also recorded as the
                            // employee's profile for a fixed wide date range. changeResult is only
                            // checked after both calls have run.
                            TimeTrackLogic.Logic.DbMethods.addEmployeeProfile(idEmployee, profileId,
                                new DateTime(1900, 1, 1), new DateTime(2100, 1, 1));
                            if (changeResult == -1)
                            {
                                ShowAlertBox(Resx.ErrorFoundPleaseContactTheAdministrator, "Error", "");
                                return;
                            }
                        }
                        else
                        {
                            ShowAlertBox(Resx.ErrorFoundPleaseContactTheAdministrator, "Error", "");
                            return;
                        }
                    }
                }
            }

            // Second pass; every key here passed the first-pass check, so the lookup below assumes
            // Rows[0] exists.
            foreach (int employeeShiftsNumber in employeesTable.Keys)
            {
                var idEmployeeShifts =
                    TimeTrackLogic.Logic.DbMethods.GetEmployeeFromNumber(employeeShiftsNumber, false, false).Rows[0][
                        "idEmployees"].ToString();
                var turnos = (DataTable) employeesTable[employeeShiftsNumber];
                var month = 0;
                var year = 0;
                // Each day from 1 to 31 starts at 1, and days with no row keep that value when the
                // table is written.
                var monthTable = BuildMonthHashTable();
                for (var i = 0; i < turnos.Rows.Count; i++)
                {
                    var employee = Convert.ToInt32(turnos.Rows[i]["employee"]);
                    var rowYear = Convert.ToInt32(turnos.Rows[i]["year"]);
                    var rowMonth = Convert.ToInt32(turnos.Rows[i]["month"]);
                    var rowDay = Convert.ToInt32(turnos.Rows[i]["day"]);
                    var idSchiftsEmployee = turnos.Rows[i]["idSchedule"].ToString();
                    // A row whose plan code did not match a schedule at consult time stops the
                    // import. Only the current and earlier employees have been written by then.
                    if (idSchiftsEmployee == "0")
                    {
                        ShowAlertBox(Resx.TheDailyPlanWithTheName + " " + turnos.Rows[i]["schedule"] + " " +
                                     Resx.OtFoundPleaseAddIt, "Error", "");
                        return;
                    }

                    // turnos already holds only this employee's rows, so this skip only acts if
                    // the filter returned other numbers.
                    if (employeeShiftsNumber != employee)
                        continue;
                    // The first row fixes the year and month, and rows from any other month are
                    // skipped. For example, rows for month 3 days 1 and 2 with ids A and B, plus a
                    // row for month 4 day 1, give day 1 = A, day 2 = B, days 3–31 = 1, and the
                    // month 4 row is ignored.
                    if (year == 0)
                    {
                        year = rowYear;
                    }
                    else if (year != rowYear)
                    {
                        continue;
                    }

                    if (month == 0)
                    {
                        month = rowMonth;
                    }
                    else if (month != rowMonth)
                    {
                        continue;
                    }

                    // A later row for the same day overwrites an earlier one.
                    monthTable[rowDay] = idSchiftsEmployee;
                }

                // The profile is taken as of the first day of the imported month. For a newly
                // created profile, that is the one set up in the first pass.
                var profileIdEmployee =
                    TimeTrackLogic.Logic.DbMethods.GetEmployeeProfile(idEmployeeShifts, new DateTime(year, month, 1));
                var idProfileMonthSchedules = "0";

                // If the profile already has a month schedule for this month and year, all 31 day
                // values are overwritten. All 31 are passed even for shorter months.
                var dtProfileMonthSchedules = TimeTrackLogic.Logic.DbMethods.getProfileMonthSchedules(profileIdEmployee, month, year);
                if (dtProfileMonthSchedules != null && dtProfileMonthSchedules.Rows.Count > 0)
                {
                    idProfileMonthSchedules = dtProfileMonthSchedules.Rows[0]["idMonthSchedules"].ToString();
                    TimeTrackLogic.Logic.DbMethods.updateMonthSchedules(idProfileMonthSchedules,
                            monthTable[1].ToString(),
                            monthTable[2].ToString(),
                            monthTable[3].ToString(),
                            monthTable[4].ToString(),
                            monthTable[5].ToString(),
                            monthTable[6].ToString(),
                            monthTable[7].ToString(),
                            monthTable[8].ToString(),
                            monthTable[9].ToString(),
                            monthTable[10].ToString(),
                            monthTable[11].ToString(),
                            monthTable[12].ToString(),
                            monthTable[13].ToString(),
                            monthTable[14].ToString(),
                            monthTable[15].ToString(),
                            monthTable[16].ToString(),
                            monthTable[17].ToString(),
                            monthTable[18].ToString(),
                            monthTable[19].ToString(),
                            monthTable[20].ToString(),
                            monthTable[21].ToString(),
                            monthTable[22].ToString(),
                            monthTable[23].ToString(),
                            monthTable[24].ToString(),
                            monthTable[25].ToString(),
                            monthTable[26].ToString(),
                            monthTable[27].ToString(),
                            monthTable[28].ToString(),
                            monthTable[29].ToString(),
                            monthTable[30].ToString(),
                            monthTable[31].ToString());
                }

                // The id is still "0" only when no month schedule exists yet, so the update branch
                // above and this insert branch never both run.
                if (idProfileMonthSchedules == "0")
                {
                    idProfileMonthSchedules =
                        TimeTrackLogic.Logic.DbMethods.addMonthSchedules(monthTable[1].ToString(),
                            monthTable[2].ToString(),
                            monthTable[3].ToString(),
                            monthTable[4].ToString(),
                            monthTable[5].ToString(),
                            monthTable[6].ToString(),
                            monthTable[7].ToString(),
                            monthTable[8].ToString(),
                            monthTable[9].ToString(),
                            monthTable[10].ToString(),
                            monthTable[11].ToString(),
                            monthTable[12].ToString(),
                            monthTable[13].ToString(),
                            monthTable[14].ToString(),
                            monthTable[15].ToString(),
                            monthTable[16].ToString(),
                            monthTable[17].ToString(),
                            monthTable[18].ToString(),
                            monthTable[19].ToString(),
                            monthTable[20].ToString(),
                            monthTable[21].ToString(),
                            monthTable[22].ToString(),
                            monthTable[23].ToString(),
                            monthTable[24].ToString(),
                            monthTable[25].ToString(),
                            monthTable[26].ToString(),
                            monthTable[27].ToString(),
                            monthTable[28].ToString(),
                            monthTable[29].ToString(),
                            monthTable[30].ToString(),
                            monthTable[31].ToString());
                    // "0" and "-1" from addMonthSchedules are treated as insert failures.
                    if (idProfileMonthSchedules == "0" || idProfileMonthSchedules == "-1")
                    {
                        ShowAlertBox(Resx.ErrorInsertingDataInTheDatabasePleaseContactTheAdministrator, "Error", "");
                        return;
                    }

                    // The new month schedule is linked to the profile for this year and month; any
                    // nonzero result counts as a failure.
                    if (TimeTrackLogic.Logic.DbMethods.addProfileMonthSchedule(year, month, profileIdEmployee, idProfileMonthSchedules) != 0)
                    {
                        ShowAlertBox(Resx.ErrorInsertingDataInTheDatabasePleaseContactTheAdministrator, "Error", "");
                        return;
                    }
                }
            }

            // One entry per row, so an employee with several days appears several times, for
            // example "12 ; 12 ; 40 ; ".
            var temp = "";
            for (var i = 0; i < dtExcel6.Rows.Count; i++)
            {
                temp += dtExcel6.Rows[i]["employee"] + " ; ";
            }


            var PT = string.Format(Shared.Rm_GetString("ImportDailyWorks", "PT"), temp);
            var EN = string.Format(Shared.Rm_GetString("ImportDailyWorks", "EN"), temp);
            var FR = string.Format(Shared.Rm_GetString("ImportDailyWorks", "FR"), temp);
            var ES = string.Format(Shared.Rm_GetString("ImportDailyWorks", "ES"), temp);
            TimeTrackLogic.Logic.Core.addSystemAudit("4a6e396f-1d89-4f5d-b315-097aa408b859", PT, EN, FR, ES, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");
            ShowAlertBox(Resx.DataAddedSuccessfully, "Success", "");
        }

        /// <summary>
        /// Builds the day table with int keys 1 to 31, each set to the int 1. The keys must be ints
        /// because the writers look days up as monthTable[1] through monthTable[31].
        /// </summary>
        private Hashtable BuildMonthHashTable()
        {
            var result = new Hashtable();
            for (var i = 1; i < 32; i++)
            {
                result.Add(i, 1);
            }
            return result;
        }

        /// <summary>
        /// Saves the work-plan upload under tempPath. Path.GetFileName drops any client-side folder
        /// part, and the full path is remembered for ASPxButtonConsult_Click.
        /// </summary>
        protected void UploadControl_FileUploadComplete(object sender, FileUploadCompleteEventArgs e)
        {
            TSRImportFileName = tempPath + "\\" + Path.GetFileName(e.UploadedFile.FileName);
            e.UploadedFile.SaveAs(TSRImportFileName);
        }

        /// <summary>
        /// Saves the daily-plan upload under tempPath in the same way and shows Label1.
        /// </summary>
        protected void ASPxUploadControl1_FileUploadComplete(object sender, FileUploadCompleteEventArgs e)
        {
            TSRImportFileName1 = tempPath + "\\" + Path.GetFileName(e.UploadedFile.FileName);
            e.UploadedFile.SaveAs(TSRImportFileName1);
            Label1.Visible = true;
        }

        /// <summary>
        /// Parses the work-plan XML into dtExcel6. Each Consulta2 record is read by stepping node
        /// by node and checking element names in a fixed order: Ano, Mês, Dia, then CódigoFunc,
        /// CódigoSectTurno and Expr1 to Expr4. A record whose layout differs at any step fails a
        /// name check and is silently skipped.
        /// </summary>
        protected void ASPxButtonConsult_Click(object sender, EventArgs e)
        {
             System.Xml.XmlTextReader reader;
            try
            {
                reader = new System.Xml.XmlTextReader(TSRImportFileName);
                // A null XmlResolver stops the reader from fetching external resources referenced
                // by the document.
                reader.XmlResolver = null;
            }
            catch (ArgumentNullException)
            {
                ShowAlertBox(Resx.TheSelectedFileIsInvalidPleaseSelectAnother, "Error", "");
                return;
            }
            catch (ArgumentException)
            {
                ShowAlertBox(Resx.TheSelectedFileIsInvalidPleaseSelectAnother, "Error", "");
                return;
            }

            // counter gives each complete record a sequential id, and records dropped by the
            // all-midnight test still use up a number.
            var counter = 0;
            // Clearing first means a new Consult replaces the previous preview instead of
            // appending to it.
            dtExcel6.Rows.Clear();
            while (reader.Read())
            {
                // if node type is an element
                if (reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    try
                    {
                        if (reader.Name == "Consulta2")
                        {
                            // Two reads move from the Consulta2 start tag to the first child
                            // element, past the whitespace node the reader returns between them.
                            reader.Read();
                            reader.Read();
                            if (reader.Name == "Ano")
                            {
                                var year = reader.ReadElementContentAsInt();
                                int month = 0;
                                int day = 0;
                                int employee = 0;
                                var shift = string.Empty;

                                reader.Read();
                                if (reader.Name == "Mês")
                                {
                                    month = reader.ReadElementContentAsInt();
                                    reader.Read();
                                    if (reader.Name == "Dia")
                                    {
                                        day = reader.ReadElementContentAsInt();

                                        // Five reads step over the nodes between Dia and
                                        // CódigoFunc. The count only matches the expected export
                                        // layout, and any other layout leaves the reader on a
                                        // different name.
                                        reader.Read(); reader.Read(); reader.Read(); reader.Read(); reader.Read();
                                        if (reader.Name == "CódigoFunc")
                                        {
                                            employee = reader.ReadElementContentAsInt();
                                            reader.Read();

                                            if (reader.Name == "CódigoSectTurno")
                                            {
                                                shift = reader.ReadElementContentAsString();

                                                DateTime start = new DateTime();
                                                DateTime end = new DateTime();
                                                DateTime startBreak = new DateTime();
                                                DateTime endBreak = new DateTime();
                                                DateTime empty;

                                                reader.Read();
                                                if (reader.Name == "Expr1")
                                                {
                                                    start = reader.ReadElementContentAsDateTime();
                                                    reader.Read();

                                                    if (reader.Name == "Expr2")
                                                    {
                                                        end = reader.ReadElementContentAsDateTime();
                                                        reader.Read();

                                                        if (reader.Name == "Expr3")
                                                        {
                                                            startBreak = reader.ReadElementContentAsDateTime();
                                                            reader.Read();

                                                            if (reader.Name == "Expr4")
                                                            {
                                                                endBreak = reader.ReadElementContentAsDateTime();
                                                                counter++;
                                                                // The employee name and the schedule id are resolved
                                                                // now for display and for import. An unknown
                                                                // employee shows Resx.NotFoundF, and an unknown plan
                                                                // code keeps "0", which the Import button later
                                                                // rejects.
                                                                var employeeName = Resx.NotFoundF;
                                                                var scheduleId = "0";
                                                                var qrEmployee = TimeTrackLogic.Logic.DbMethods.GetEmployeeFromNumber(employee, false, false);
                                                                if (qrEmployee != null &&
                                                                    qrEmployee.Rows.Count > 0)
                                                                {
                                                                    employeeName = qrEmployee.Rows[0]["name"].ToString();
                                                                }

                                                                var qrSchedule =
                                                                    TimeTrackLogic.Logic.DbMethods.GetScheduleByName(
                                                                        shift.ToString());
                                                                if (qrSchedule != null &&
                                                                    qrSchedule.Rows.Count > 0)
                                                                {
                                                                    scheduleId = qrSchedule.Rows[0]["idSchedules"].ToString();
                                                                }
                                                                // A record is kept only if at least one of its four
                                                                // times differs from midnight of endBreak's date, so
                                                                // records with no hours are dropped.
                                                                empty = new DateTime(endBreak.Year, endBreak.Month, endBreak.Day);
                                                                if (start != empty ||
                                                                    end != empty ||
                                                                    startBreak != empty ||
                                                                    endBreak != empty)
                                                                {
                                                                    dtExcel6.Rows.Add(counter, year, month, day, employee, employeeName, shift, scheduleId);
                                                                }
                                                            }
                                                        }
                                                    }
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
                        // A parse error within one record, such as a non-numeric value, is logged,
                        // and reading continues with the next node.
                        time.track.utils.Shared.Log.Error("Integration_TSR - MonthSchedule Error parsing XML.", ex);
                    }
                }
            }
            reader.Close();

            // The import button is left as it was when nothing usable was found.
            if (dtExcel6.Rows.Count == 0)
            {
                ShowAlertBox(Resx.TheXmlFileContainsNoInformationAboutWorkPlans, "Error", "");
                return;
            }

            // Enabling the button and binding the grid here is what makes the Import step
            // available after a successful Consult.
            ASPxButton2.Enabled = true;
            ASPxGridView2.Visible = true;
            ASPxGridView2.DataSource = dtExcel6;
            ASPxGridView2.DataBind();
        }

        /// <summary>
        /// Parses the daily-plan XML into dtExcel5. Each Chorários record is expected as
        /// CódigoSectTurno followed by Expr1 to Expr4, and is read with the same step-and-check
        /// pattern as the work-plan parser.
        /// </summary>
        protected void ASPxButtonConsult1_Click(object sender, EventArgs e)
        {
            System.Xml.XmlTextReader reader;
            // Plan codes already added. The first non-empty record for a code wins, and later
            // records with the same code are ignored.
            var codes = new ArrayList();
            try
            {
                reader = new System.Xml.XmlTextReader(TSRImportFileName1);
                reader.XmlResolver = null;
            }
            catch (ArgumentNullException)
            {
                ShowAlertBox(Resx.TheSelectedFileIsInvalidPleaseSelectAnother, "Error", "");
                return;
            }
            catch (ArgumentException)
            {
                ShowAlertBox(Resx.TheSelectedFileIsInvalidPleaseSelectAnother, "Error", "");
                return;
            }

            var counter = 0;
            // Clearing first means a new Consult replaces the previous list.
            dtExcel5.Rows.Clear();
            while (reader.Read())
            {
                // if node type is an element
                if (reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    try
                    {
                        if (reader.Name == "Chorários")
                        {
                            reader.Read();
                            reader.Read();
                            if (reader.Name == "CódigoSectTurno")
                            {
                                var temp = reader.ReadElementContentAsString();
                                DateTime start = new DateTime();
                                DateTime end = new DateTime();
                                DateTime startBreak = new DateTime();
                                DateTime endBreak = new DateTime();
                                DateTime empty;

                                reader.Read();
                                if (reader.Name == "Expr1")
                                {
                                    start = reader.ReadElementContentAsDateTime();
                                    reader.Read();

                                    if (reader.Name == "Expr2")
                                    {
                                        end = reader.ReadElementContentAsDateTime();
                                        reader.Read();

                                        if (reader.Name == "Expr3")
                                        {
                                            startBreak = reader.ReadElementContentAsDateTime();
                                            reader.Read();

                                            if (reader.Name == "Expr4")
                                            {
                                                endBreak = reader.ReadElementContentAsDateTime();
                                                counter++;
                                                // Midnight of endBreak's date; a record whose four
                                                // times all equal it has no hours and is not listed.
                                                empty = new DateTime(endBreak.Year, endBreak.Month, endBreak.Day);
                                                if (start != empty ||
                                                    end != empty ||
                                                    startBreak != empty ||
                                                    endBreak != empty)
                                                {
                                                    // For example, two records with code M add only the
                                                    // first, so the import never creates or updates the
                                                    // same schedule twice from one file.
                                                    if (!codes.Contains(temp))
                                                    {
                                                        codes.Add(temp);
                                                        dtExcel5.Rows.Add(counter, temp, start, end, startBreak, endBreak);
                                                    }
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
                        // A malformed record is logged, and parsing continues with the next node.
                        time.track.utils.Shared.Log.Error("Integration_TSR - Error parsing XML.", ex);
                    }
                }
            }
            reader.Close();

            // With no usable daily plans the Import button is disabled, so an empty list cannot be
            // imported.
            if (dtExcel5.Rows.Count == 0)
            {
                ShowAlertBox(Resx.TheXmlFileContainsNoInformationAboutWorkPlans, "Error", "");
                ASPxButton1.Enabled = false;
                return;
            }

            // The grid is bound to the new table, and Page_Load keeps rebinding it on later
            // postbacks.
            ASPxButton1.Enabled = true;
            ASPxGridView1.Visible = true;
            ASPxGridView1.DataSource = dtExcel5;
            ASPxGridView1.DataBind();
        }
    }
}
