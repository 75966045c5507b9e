/*
 * Lists, per employee, the justified and unjustified absence counts of an AbsenteeismReportResult,
 * and adds a total and an index measured against the days of the requested period. The constructor
 * lays out the columns and hooks the row handler. AddData must run before printing, since it sets
 * the header, the period length and the data source.
 */
using System;
using DevExpress.XtraReports.UI;
using time.track.logic;
using time.track.logic.Dtos;
using time.track.resources.Resources.Localization;
using time.track.utils.ReportViewModel;
using static time.track.ReportDesign;

namespace time.track
{
    /// <summary>Absenteeism: each employee's justified and unjustified days absent in the period and their share of the period's days.</summary>
    public class AbsenteeismXtraReport : EmployeesListXtraReport
    {
        private int _periodDays;
        private XRTableCell xrTableCellDepartment, xrTableCellJustified, xrTableCellUnjustified, xrTableCellTotal, xrTableCellIndex;
        private XRTableCell xrTableCellDepartmentValue, xrTableCellJustifiedValue, xrTableCellUnjustifiedValue, xrTableCellTotalValue, xrTableCellIndexValue;

        public AbsenteeismXtraReport(Logic logic) : base(logic)
        {
            Create(this);
            // Total and Index have no data field; the row handler fills their value cells.
            Layout((xrTableCellDepartment, xrTableCellDepartmentValue, "Department", Resx.Department),
                (xrTableCellJustified, xrTableCellJustifiedValue, "TotalJustifiedAbsences", Resx.JustifiedFaults),
                (xrTableCellUnjustified, xrTableCellUnjustifiedValue, "TotalUnjustifiedAbsences", Resx.UnjustifiedAbsences),
                (xrTableCellTotal, xrTableCellTotalValue, null, Resx.Total), (xrTableCellIndex, xrTableCellIndexValue, null, Resx.Index + " (%)"));
            Fix(200F, xrTableCellDepartment, xrTableCellDepartmentValue);
            DataSourceRowChanged += AbsenteeismXtraReport_DataSourceRowChanged;
        }

        public void AddData(AbsenteeismReportResult data, DateTime startDate, DateTime endDate, bool brandConfig)
        {
            SetHeader(Resx.Absenteeism, startDate.ToString("dd-MM-yyyy") + " - " + endDate.ToString("dd-MM-yyyy"), _logic.EmployeeDetails.User.Username, brandConfig);
            // Counts both ends, so the 1st to the 30th gives 30. The divisor stays at least 1 when
            // the end precedes the start.
            _periodDays = Math.Max(1, (endDate.Date - startDate.Date).Days + 1);
            DataSource = data.Items;
        }

        /// <summary>The row's total days absent and that total as a percentage of the period's days.</summary>
        private void AbsenteeismXtraReport_DataSourceRowChanged(object sender, DataSourceRowEventArgs e)
        {
            // Rows of any other type leave the two computed cells as they were.
            if (!(GetCurrentRow() is AbsenceReportViewModel row)) return;
            int total = row.TotalJustifiedAbsences + row.TotalUnjustifiedAbsences;
            xrTableCellTotalValue.Text = total.ToString();
            // Example: 3 justified and 3 unjustified days over a 30-day period give a total of 6
            // and an index of 100 × 6 / 30 = 20.00.
            xrTableCellIndexValue.Text = (100.0 * total / _periodDays).ToString("0.00");
        }
    }
}
