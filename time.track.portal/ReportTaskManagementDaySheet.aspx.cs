/*
 * Produces a day sheet of task movements for the tasks chosen in the selection tree, covering only
 * the day of the start date. The button handler queries the movements and works out normal hours
 * where none were entered, saving them back. It then folds the rows into one line per day, task
 * code and sector with summed hour totals, and passes both the folded and the raw tables to the
 * report viewer. Page_Load checks access and sets labels on every request, and loads the picker
 * dates from the saved filters only on the first request.
 */
using System;
using System.Data;
using System.Linq;
using DevExpress.Web.ASPxTreeList;
using time.track.logic;
using time.track.logic.Dtos;

public partial class ReportTaskManagementDaySheet : BasePageExtended
{
    private void Page_Load(object sender, System.EventArgs e)
    {
        // Access needs both this page's function id and the task-management module; on refusal
        // nothing else runs.
        if (!ValidateUserAccess(Oids.idFunctionstimetrackPortalTaskManagementReportTaskManagementDaySheet, TimeTrackLogic.fLicence.ModuleTaskManagement))
            return;

        loadLanguageResources();

        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("HoursOfTasksBySectors", "");

            ASPxDateEditStartDate.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
            ASPxDateEditEndDate.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;

            InitData();
        }
    }

    private void loadLanguageResources()
    {
        // The breadcrumb and header use a fixed literal text rather than a resource string.
        UpdateBreadcrumbText(time.track.resources.Resources.Localization.Resx.TaskManagement, "Folha do dia");

        SetActiveMenuItems("ParentTaskManagement", "ReportTaskManagementDaySheet");

        ASPxLabelDep.Text = time.track.resources.Resources.Localization.Resx.Tasks + ":";
        ASPxButtonReport.Text = time.track.resources.Resources.Localization.Resx.Consult;
        PageHeaderLabel.Text = "Folha do dia";
    }

    private void InitData()
    {
        // Starts empty so the field is never null before the first query.
        resultHoursPerTaskPerSectors = new DataTable();
    }

    protected void ButtonGenerateReport_Click(object sender, EventArgs e)
    {
        try
        {
            string taskPortalSelected = "";

            // Task ids are collected as a quoted, comma-separated list, e.g. "'3', '7'".
            foreach (TreeListNode taskNode in SelectionTree.TreeDeps.GetSelectedNodes())
            {
                if (!string.IsNullOrEmpty(taskPortalSelected)) taskPortalSelected += ", ";
                taskPortalSelected += $"'{((TreeDto)taskNode.DataItem).Id.ToString()}'";
            }

            // The empty check looks at the dropdown's text, not at the collected id list.
            if (string.IsNullOrEmpty(SelectionTree.DdNodes.Text))
            {
                ShowAlertBox(time.track.resources.Resources.Localization.Resx.YouHaveToChooseATask, "Error");
                return;
            }

            // Both picker dates are saved as the user's filters for later visits.
            TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = ASPxDateEditStartDate.Date;
            TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = ASPxDateEditEndDate.Date;

            // Both query bounds come from the start picker: from midnight to 23:59:59 of that
            // single day.
            resultHoursPerTaskPerSectors = TimeTrackLogic.Logic.DbMethods.GetTaskManagementEmployeesOrMachinesMovements(taskPortalSelected, ASPxDateEditStartDate.Date.Date, ASPxDateEditStartDate.Date.Date.AddDays(1).AddSeconds(-1));

            // With no rows the viewer is hidden so an earlier report is not left on screen.
            if (resultHoursPerTaskPerSectors == null || resultHoursPerTaskPerSectors.Rows.Count == 0)
            {
                ASPxWebDocumentViewer1.Visible = false;
                ShowAlertBox(time.track.resources.Resources.Localization.Resx.ThereArentDataToGenerateTheReport, "Info");
                return;
            }

            // Folded table: the row-level hour columns hold the first row's values, and the total
            // columns are added up as more rows join the group.
            DataTable dt = new DataTable();
            dt.Columns.Add("day", typeof(string));
            dt.Columns.Add("task", typeof(string));
            dt.Columns.Add("codeAuxiliar", typeof(string));
            dt.Columns.Add("name", typeof(string));
            dt.Columns.Add("taskObservations", typeof(string));
            dt.Columns.Add("sector", typeof(string));
            dt.Columns.Add("driveHours", typeof(string));
            dt.Columns.Add("totalNormalHours", typeof(string));
            dt.Columns.Add("totalExtraHOurs", typeof(string));
            dt.Columns.Add("totalDriveHours", typeof(string));
            dt.Columns.Add("observations", typeof(string));
            dt.Columns.Add("employee", typeof(string));

            foreach (DataRow dr in resultHoursPerTaskPerSectors.Rows)
            {
                DateTime startDate = Convert.ToDateTime(dr["startDate"]);
                // An empty end date falls back to the start date, which makes the computed span
                // zero.
                DateTime endDate = dr["endDate"].ToString() != "" ? Convert.ToDateTime(dr["endDate"]) : startDate;
                // Extra, break and drive values are read as times of day, and only their clock
                // parts are used as durations.
                DateTime extraHours = Convert.ToDateTime(dr["extraHours"]);
                DateTime breakHours = Convert.ToDateTime(dr["breakHours"]);
                DateTime driveHours = Convert.ToDateTime(dr["driveHours"]);
                DateTime normalHours;

                // Example: start 08:00, end 17:30, extra 01:00 and break 00:30 give 9:30 − 1:00 −
                // 0:30 = 8:00 normal hours.
                if (string.IsNullOrEmpty(dr["normalHours"].ToString())) // calcula se não tiver horas lançada
                {
                    TimeSpan span = endDate - startDate;
                    span = span.Subtract(new TimeSpan(extraHours.Hour, extraHours.Minute, extraHours.Second)).Subtract(new TimeSpan(breakHours.Hour, breakHours.Minute, breakHours.Second));
                    // A negative result, such as extra plus break longer than the span, is clamped
                    // to zero.
                    if (span.TotalHours < 0) span = new TimeSpan();
                    // The fixed calendar date only carries the time; only the span's hours,
                    // minutes and seconds are kept.
                    normalHours = new DateTime(2000, 1, 1, span.Hours, span.Minutes, span.Seconds);

                    // The computed value is saved, so later runs read it from the normalHours
                    // column instead of computing it again.
                    TimeTrackLogic.Logic.DbMethods.UpdateTaskManagementEmployeesOrMachinesMovementsNormalHours(dr["idTaskManagementEmployeesOrMachinesMovements"].ToString(), normalHours);
                }
                else
                {
                    normalHours = Convert.ToDateTime(dr["normalHours"]);
                }

                // Grouping key is day, task code and sector; single quotes are doubled so values
                // containing them stay valid in the Select filter.
                DataRow[] newRows = dt.Select($@"day = '{dr["day"].ToString().Replace("'", "''")}' AND task = '{dr["code"].ToString().Replace("'", "''")}' AND sector = '{dr["sector"].ToString().Replace("'", "''")}'");

                if (newRows.Length == 0)
                {
                    // The first row of a group seeds both driveHours and totalDriveHours with its
                    // drive time.
                    dt.Rows.Add(
                        dr["day"].ToString(),
                        dr["code"].ToString(),
                        dr["codeAuxiliar"].ToString(),
                        dr["name"].ToString(),
                        dr["taskObservations"].ToString(),
                        dr["sector"].ToString(),
                        driveHours.ToString("HH:mm"),
                        normalHours.ToString("HH:mm"),
                        extraHours.ToString("HH:mm"),
                        driveHours.ToString("HH:mm"),
                        dr["observations"].ToString(),
                        dr["employee"].ToString()
                    );
                }
                else
                {
                    TimeSpan span = time.track.logic.SharedUtils.GetTimeSpanFromString(newRows[0]["totalNormalHours"].ToString());
                    // Totals are kept as total-hours:minutes strings and parsed again for each added row.
                    newRows[0]["totalNormalHours"] = time.track.logic.SharedUtils.TimeSpanToHourFormat(span.Add(new TimeSpan(normalHours.Hour, normalHours.Minute, normalHours.Second)));

                    span = time.track.logic.SharedUtils.GetTimeSpanFromString(newRows[0]["totalExtraHours"].ToString());
                    newRows[0]["totalExtraHOurs"] = time.track.logic.SharedUtils.TimeSpanToHourFormat(span.Add(new TimeSpan(extraHours.Hour, extraHours.Minute, extraHours.Second)));

                    span = time.track.logic.SharedUtils.GetTimeSpanFromString(newRows[0]["totalDriveHours"].ToString());
                    newRows[0]["totalDriveHours"] = time.track.logic.SharedUtils.TimeSpanToHourFormat(span.Add(new TimeSpan(driveHours.Hour, driveHours.Minute, driveHours.Second)));

                    // Observations are appended on a new line unless the existing text already
                    // contains them; this is a substring test on the whole text.
                    if (!newRows[0]["observations"].ToString().Contains(dr["observations"].ToString()))
                        newRows[0]["observations"] = newRows[0]["observations"].ToString() + "\n" + dr["observations"].ToString();

                    // Employees are joined with ";" under the same substring test.
                    if (!newRows[0]["employee"].ToString().Contains(dr["employee"].ToString()))
                        newRows[0]["employee"] = newRows[0]["employee"].ToString() + ";" + dr["employee"].ToString();

                }
            }

            time.track.XtraReportTaskManagementDaySheet report = new time.track.XtraReportTaskManagementDaySheet(TimeTrackLogic.Logic);

            // The report receives the folded rows and also the raw query rows.
            report.addData(dt, resultHoursPerTaskPerSectors, TimeTrackLogic.BrandConfig);

            ASPxWebDocumentViewer1.Visible = true;

            DevExpress.XtraReports.Web.CachedReportSourceWeb css = new DevExpress.XtraReports.Web.CachedReportSourceWeb(report);
            ASPxWebDocumentViewer1.OpenReport(css);
        }
        catch (Exception ex)
        {
            // Any failure is logged, the viewer is hidden and a generic error is shown.
            time.track.utils.Shared.Log.Error("", ex);
            ASPxWebDocumentViewer1.Visible = false;
            ShowAlertBox(time.track.resources.Resources.Localization.Resx.AnUnexpectedErrorOccurred, "Error");
        }
    }
}
