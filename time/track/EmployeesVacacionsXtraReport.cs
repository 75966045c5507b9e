/*
 * Yearly vacations listing on the shared employee-list layout, with an optional department column
 * and optional grouping by department. The constructor chooses the columns and, when grouping,
 * adds a group-header band keyed on Department. AddData sets the heading and, in that case, sorts
 * the rows by department before they become the data source.
 */
using System.Collections.Generic;
using System.Linq;
using DevExpress.XtraReports.UI;
using time.track.logic;
using time.track.resources.Resources.Localization;
using time.track.utils.ReportViewModel;
using static time.track.ReportDesign;

namespace time.track
{
    /// <summary>Vacations of the year: each employee's vacation periods, days taken, days allowed and the balance.</summary>
    public class EmployeesVacacionsXtraReport : EmployeesListXtraReport
    {
        /// <summary>
        /// Set once in the constructor and read by AddData to decide whether to sort the rows.
        /// </summary>
        private readonly bool _groupByDepartment;
        protected GroupHeaderBand GroupHeaderDepartment;
        protected XRLabel xrLabelDepartment;
        protected XRTableCell xrTableCellDepartment, xrTableCellPeriods, xrTableCellDays, xrTableCellTotal, xrTableCellRemaining;
        protected XRTableCell xrTableCellDepartmentValue, xrTableCellPeriodsValue, xrTableCellDaysValue, xrTableCellTotalValue, xrTableCellRemainingValue;

        public EmployeesVacacionsXtraReport(Logic logic) : this(logic, false, false) { }

        /// <param name="withDepartment">a department column on each row</param>
        /// <param name="groupByDepartment">the rows grouped under a heading per department</param>
        protected EmployeesVacacionsXtraReport(Logic logic, bool withDepartment, bool groupByDepartment) : base(logic)
        {
            _groupByDepartment = groupByDepartment;
            Create(this);
            var columns = new[] { (xrTableCellPeriods, xrTableCellPeriodsValue, "Periods", Resx.Vacations), (xrTableCellDays, xrTableCellDaysValue, "Days", Resx.Days),
                (xrTableCellTotal, xrTableCellTotalValue, "Total", Resx.Total), (xrTableCellRemaining, xrTableCellRemainingValue, "Remaining", Resx.Balance) };
            Layout(withDepartment ? columns.Prepend((xrTableCellDepartment, xrTableCellDepartmentValue, "Department", Resx.Department)).ToArray() : columns);
            Fix(70F, xrTableCellDays, xrTableCellDaysValue, xrTableCellTotal, xrTableCellTotalValue, xrTableCellRemaining, xrTableCellRemainingValue);
            if (groupByDepartment)
            {
                GroupHeaderDepartment.GroupFields.Add(new GroupField("Department"));
                // The label is bound to the Department field, so each group shows its department
                // once as a heading.
                GroupHeaderDepartment.Controls.Add(Put(xrLabelDepartment, 0F, 5F, 600F, 20F, "[Department]"));
                GroupHeaderDepartment.HeightF = 25F;
                // The band is added to Bands only here, so without grouping it is never part of
                // the report.
                Bands.Add(GroupHeaderDepartment);
            }
        }

        public void AddData(List<VacationReportViewModel> data, int year, string username, string title, bool brandConfig)
        {
            SetHeader(title, Resx.Year + ": " + year, username, brandConfig);
            // OrderBy is stable, so rows of one department keep their input order, and a null
            // department sorts before the others. Without grouping, the list is used as given.
            DataSource = _groupByDepartment ? data.OrderBy(x => x.Department).ToList() : data;
        }
    }
}
