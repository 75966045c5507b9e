/*
 * Builds a task-sheet report from employee and machine task movements in the chosen departments
 * and date range, and shows it in the web document viewer. Page_Load checks access, sets labels
 * and, on the first request only, restores the saved date filters. The report button turns the
 * selected tree nodes into a quoted id list, loads the movements and derives missing normal hours,
 * writing them back to the database. It then folds the rows into one report row per day, task and
 * sector before passing both the folded table and the raw movements to the report class.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using DevExpress.Web;
using time.track.utils;

public partial class ReportTaskManagementTaskSheet : BasePageExtended
{
    #region Page Events
    /// <summary>
    /// Runs on every request; when ValidateUserAccess returns false nothing else on the page is set
    /// up.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!ValidateUserAccess(time.track.logic.Oids.idFunctionstimetrackPortalTaskManagementReportTaskManagementTaskSheet, TimeTrackLogic.fLicence.ModuleTaskManagement)) return;

        // Labels are set on every request, postbacks included, while the filter values below are
        // set only on the first load so user edits are kept.
        loadLanguageResources();
        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("HoursOfTasksBySectors", "");

            // These read the same EmployeeDetails properties that the report button writes, so the
            // last dates used are shown again here.
            ASPxDateEditStartDate.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
            ASPxDateEditEndDate.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;

            InitData();
        }
    }
    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(time.track.resources.Resources.Localization.Resx.TaskManagement, "Folha de tarefa");
        SetActiveMenuItems("ParentTaskManagement", "ReportTaskManagementTaskSheet");

        ASPxLabelDep.Text = time.track.resources.Resources.Localization.Resx.Tasks + ":";
        ASPxButtonReport.Text = time.track.resources.Resources.Localization.Resx.Consult;

        PageHeaderLabel.Text = "Folha de tarefa";
    }

    /// <summary>
    /// Starts the page with an empty movement table.
    /// </summary>
    private void InitData()
    {
        resultHoursPerTaskPerSectors = new DataTable();
    }

    #endregion

    /// <summary>
    /// The report button handler; it stops early when no task is chosen or no movements are found,
    /// and hides the viewer in the second case.
    /// </summary>
    protected void ButtonGenerateReport_Click(object sender, EventArgs e)
    {
        try
        {
            var treeDepsCodes = "";
            // Selected nodes become a comma-separated list of quoted ids, e.g. two nodes give
            // 'id1', 'id2', in the form the movement query takes.
            foreach (var depNode in SelectionTree.TreeDeps.GetSelectedNodes())
            {
                if (treeDepsCodes != "")
                {
                    treeDepsCodes += ", ";
                }
                treeDepsCodes += string.Format("'{0}'", ((time.track.logic.Dtos.TreeDto)depNode.DataItem).Id.ToString());
            }
            // This check runs after the id list is built, so no query is made when the task text
            // is empty.
            if (string.IsNullOrEmpty(SelectionTree.DdNodes.Text))
            {
                this.ShowAlertBox(time.track.resources.Resources.Localization.Resx.YouHaveToChooseATask, "Error");
                return;
            }
            TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = ASPxDateEditStartDate.Date;
            TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = ASPxDateEditEndDate.Date;

            var initialDate = ASPxDateEditStartDate.Date.Date;
            // The end day is widened to its last second, e.g. an end day chosen as a date becomes
            // 23:59:59 of that day, so movements during that whole day are included.
            var finalDate = ASPxDateEditEndDate.Date.Date.AddDays(1).AddSeconds(-1);

            resultHoursPerTaskPerSectors = TimeTrackLogic.Logic.DbMethods.GetTaskManagementEmployeesOrMachinesMovements(treeDepsCodes, initialDate, finalDate);

            if (resultHoursPerTaskPerSectors == null || resultHoursPerTaskPerSectors.Rows.Count == 0)
            {
                ASPxWebDocumentViewer1.Visible = false;
                this.ShowAlertBox(time.track.resources.Resources.Localization.Resx.ThereArentDataToGenerateTheReport, "Info");
                return;
            }


            // Every column is text, so the hour totals are kept as formatted strings and parsed
            // again each time a row is merged.
            DataTable resultDataReport = new DataTable();

            resultDataReport.Columns.Add("day", typeof(string));
            resultDataReport.Columns.Add("task", typeof(string));
            resultDataReport.Columns.Add("codeAuxiliar", typeof(string));
            resultDataReport.Columns.Add("name", typeof(string));
            resultDataReport.Columns.Add("taskObservations", typeof(string));
            resultDataReport.Columns.Add("sector", typeof(string));
            resultDataReport.Columns.Add("driveHours", typeof(string));
            resultDataReport.Columns.Add("totalNormalHours", typeof(string));
            resultDataReport.Columns.Add("totalExtraHOurs", typeof(string));
            resultDataReport.Columns.Add("totalDriveHours", typeof(string));
            resultDataReport.Columns.Add("observations", typeof(string));
            resultDataReport.Columns.Add("employee", typeof(string));

            foreach (DataRow dr in resultHoursPerTaskPerSectors.Rows)
            {
                DateTime startDate = Convert.ToDateTime(dr["startDate"]);
                // An empty end date falls back to the start date, giving a zero span that the
                // clamp below keeps at zero.
                DateTime endDate = dr["endDate"].ToString() != "" ? Convert.ToDateTime(dr["endDate"]) : startDate;
                DateTime extraHours = Convert.ToDateTime(dr["extraHours"]);
                DateTime breakHours = Convert.ToDateTime(dr["breakHours"]);
                DateTime driveHours = Convert.ToDateTime(dr["driveHours"]);
                DateTime normalHours;

                // Normal hours are derived only when the stored value is empty: the whole span
                // minus extra and break time, e.g. 08:00 to 17:30 with 01:00 extra and 00:30 break
                // gives 08:00.
                if (string.IsNullOrEmpty(dr["normalHours"].ToString()))
                {
                    TimeSpan totalTime = endDate - startDate;
                    totalTime = totalTime.Subtract(new TimeSpan(extraHours.Hour, extraHours.Minute, extraHours.Second)).Subtract(new TimeSpan(breakHours.Hour, breakHours.Minute, breakHours.Second));
                    // A span smaller than the extra and break time would be negative, so it is set
                    // to zero instead.
                    if (totalTime.TotalHours < 0)
                    {
                        totalTime = new TimeSpan();
                    }
                    // Only the Hours, Minutes and Seconds parts of the span go into the DateTime;
                    // any Days part is not carried over, and the date itself is a fixed
                    // placeholder.
                    normalHours = new DateTime(2000, 1, 1, totalTime.Hours, totalTime.Minutes, totalTime.Seconds);

                    // The derived value is saved on the movement, so later runs take the else
                    // branch and read it back.
                    TimeTrackLogic.Logic.DbMethods.UpdateTaskManagementEmployeesOrMachinesMovementsNormalHours(dr["idTaskManagementEmployeesOrMachinesMovements"].ToString(), normalHours);
                }
                else
                {
                    normalHours = Convert.ToDateTime(dr["normalHours"]);
                }
                DataRow[] foundRows;
                // Single quotes are doubled because the values are placed inside quoted literals
                // of the DataTable.Select filter.
                foundRows = resultDataReport.Select(string.Format("day = '{0}' AND task = '{1}' AND sector = '{2}'",
                    dr["day"].ToString().Replace("'", "''"), dr["code"].ToString().Replace("'", "''"), dr["sector"].ToString().Replace("'", "''")));
                if (foundRows.Length == 0)
                {
                    // The first movement for a day, task and sector creates the row; its own hours
                    // start the three totals.
                    resultDataReport.Rows.Add(new object[] { dr["day"].ToString(), dr["code"].ToString(), dr["codeAuxiliar"].ToString(), dr["name"].ToString(), dr["taskObservations"].ToString(), dr["sector"].ToString(), driveHours.ToString("HH:mm"), normalHours.ToString("HH:mm"), extraHours.ToString("HH:mm"), driveHours.ToString("HH:mm"), dr["observations"].ToString(), dr["employee"].ToString() });
                }
                else
                {
                    TimeSpan total = time.track.logic.SharedUtils.GetTimeSpanFromString(foundRows[0]["totalNormalHours"].ToString());
                    // Totals print their whole hours, so a sum of 24 hours or more keeps its
                    // Days portion, e.g. 20:00 plus 05:00 prints as 25:00.
                    foundRows[0]["totalNormalHours"] = time.track.logic.SharedUtils.TimeSpanToHourFormat(total.Add(new TimeSpan(normalHours.Hour, normalHours.Minute, normalHours.Second)));

                    total = time.track.logic.SharedUtils.GetTimeSpanFromString(foundRows[0]["totalExtraHours"].ToString());
                    foundRows[0]["totalExtraHOurs"] = time.track.logic.SharedUtils.TimeSpanToHourFormat(total.Add(new TimeSpan(extraHours.Hour, extraHours.Minute, extraHours.Second)));

                    total = time.track.logic.SharedUtils.GetTimeSpanFromString(foundRows[0]["totalDriveHours"].ToString());
                    foundRows[0]["totalDriveHours"] = time.track.logic.SharedUtils.TimeSpanToHourFormat(total.Add(new TimeSpan(driveHours.Hour, driveHours.Minute, driveHours.Second)));

                    // An observation is appended on a new line only when its text is not already
                    // contained in the merged text.
                    if (!foundRows[0]["observations"].ToString().Contains(dr["observations"].ToString()))
                    {
                        foundRows[0]["observations"] = foundRows[0]["observations"].ToString() + "\n" + dr["observations"].ToString();
                    }

                    // Employees are joined with semicolons, skipping a name already contained in
                    // the list.
                    if (!foundRows[0]["employee"].ToString().Contains(dr["employee"].ToString()))
                    {
                        foundRows[0]["employee"] = foundRows[0]["employee"].ToString() + ";" + dr["employee"].ToString();
                    }
                }
            }

            
            time.track.XtraReportTaskManagementTaskSheet xtra = new time.track.XtraReportTaskManagementTaskSheet(TimeTrackLogic.Logic);

            // The report gets the folded rows and the raw movements.
            xtra.addData(resultDataReport, resultHoursPerTaskPerSectors, TimeTrackLogic.BrandConfig);
            ASPxWebDocumentViewer1.Visible = true;
            DevExpress.XtraReports.Web.CachedReportSourceWeb rs = new DevExpress.XtraReports.Web.CachedReportSourceWeb(xtra);
            ASPxWebDocumentViewer1.OpenReport(rs);
        }
        catch (Exception ex)
        {
            // Any failure is logged, the earlier report is hidden and the user is shown an alert.
            Shared.Log.Error("", ex);
            ASPxWebDocumentViewer1.Visible = false;
            this.ShowAlertBox(time.track.resources.Resources.Localization.Resx.AnUnexpectedErrorOccurred, "Error");
        }

    }
}
