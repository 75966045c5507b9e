/*
 * Vacation summary per employee on the shared employee-list layout. The constructor picks five or
 * six columns and hands them to Layout, and AddData sets the heading and the rows. The department
 * column is added only in the with-department variant.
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
    /// <summary>Vacation days of the year per employee: older, the year's total, approved, pending and the balance.</summary>
    public class EmployeesVacacionsResumeXtraReport : EmployeesListXtraReport
    {
        protected XRTableCell xrTableCellDepartment, xrTableCellOlder, xrTableCellTotal, xrTableCellUsed, xrTableCellNotApproved, xrTableCellRemaining;
        protected XRTableCell xrTableCellDepartmentValue, xrTableCellOlderValue, xrTableCellTotalValue, xrTableCellUsedValue, xrTableCellNotApprovedValue, xrTableCellRemainingValue;

        public EmployeesVacacionsResumeXtraReport(Logic logic) : this(logic, false) { }

        /// <param name="withDepartment">a department column on each row</param>
        protected EmployeesVacacionsResumeXtraReport(Logic logic, bool withDepartment) : base(logic)
        {
            Create(this);
            // Each entry pairs a header cell, its value cell, a name and the localized header
            // caption; the order here is the order passed to Layout.
            var columns = new[] { (xrTableCellOlder, xrTableCellOlderValue, "Older", Resx.NoOfDaysNotUsedInThePreviousYear), (xrTableCellTotal, xrTableCellTotalValue, "Total", Resx.Total),
                (xrTableCellUsed, xrTableCellUsedValue, "Used", Resx.NumberOfDaysApproved), (xrTableCellNotApproved, xrTableCellNotApprovedValue, "NotApproved", Resx.Pending),
                (xrTableCellRemaining, xrTableCellRemainingValue, "Remaining", Resx.Balance) };
            // Prepend puts the department entry first, giving six entries instead of five.
            Layout(withDepartment ? columns.Prepend((xrTableCellDepartment, xrTableCellDepartmentValue, "Department", Resx.Department)).ToArray() : columns);
            Fix(200F, xrTableCellDepartment, xrTableCellDepartmentValue);
        }

        public void AddData(List<VacationResumeReportViewModel> data, int year, string username, string title, bool brandConfig)
        {
            // The heading line reads the localized year caption, a colon and a space, then the
            // year.
            SetHeader(title, Resx.Year + ": " + year, username, brandConfig);
            DataSource = data;
        }
    }
}
