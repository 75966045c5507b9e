/*
 * Builds an absence report with one row per employee and reason, showing the number of days and
 * the hours absent. The constructor lays out the reason, days and hours columns, plus a days-list
 * column when asked. AddData is then called to fill the header and bind the rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.XtraReports.UI;
using time.track.logic;
using time.track.resources.Resources.Localization;
using time.track.utils.ReportViewModel;
using static time.track.ReportDesign;

namespace time.track
{
    /// <summary>Absences by type: for each employee and chosen reason, the days and the time absent in the period.</summary>
    public class EmployeesAbsencesTypesXtraReport : EmployeesListXtraReport
    {
        protected XRTableCell xrTableCellReason, xrTableCellDays, xrTableCellHours, xrTableCellDaysList;
        protected XRTableCell xrTableCellReasonValue, xrTableCellDaysValue, xrTableCellHoursValue, xrTableCellDaysListValue;

        public EmployeesAbsencesTypesXtraReport(Logic logic) : this(logic, false) { }

        /// <param name="withDays">a column listing the days absent</param>
        protected EmployeesAbsencesTypesXtraReport(Logic logic, bool withDays) : base(logic)
        {
            // Must run before the tuples are built, because each tuple takes the cell fields'
            // current values and would hold nulls otherwise.
            Create(this);
            var columns = new[] { (xrTableCellReason, xrTableCellReasonValue, "Reason", Resx.Reason), (xrTableCellDays, xrTableCellDaysValue, "Days", Resx.NumberOfDays),
                (xrTableCellHours, xrTableCellHoursValue, "Hours", Resx.Hours) };
            // The days list is appended last, so it sits right of the hours column.
            Layout(withDays ? columns.Append((xrTableCellDaysList, xrTableCellDaysListValue, "DaysList", Resx.Days)).ToArray() : columns);
            Fix(80F, xrTableCellDays, xrTableCellDaysValue, xrTableCellHours, xrTableCellHoursValue);
            if (withDays) Fix(250F, xrTableCellReason, xrTableCellReasonValue);
        }

        public void AddData(List<AbsenceTypeReportViewModel> data, DateTime startDate, DateTime endDate, string title, bool brandConfig)
        {
            // The period prints as two dd-MM-yyyy dates joined by " - ".
            SetHeader(title, startDate.ToString("dd-MM-yyyy") + " - " + endDate.ToString("dd-MM-yyyy"), _logic.EmployeeDetails.User.Username, brandConfig);
            DataSource = data;
        }
    }
}
