using System;
using System.Data;
using System.Linq;
using DevExpress.Drawing;
using DevExpress.XtraReports.UI;
using time.track.logic;
using time.track.resources.Resources.Localization;

namespace time.track
{
    /// <summary>
    /// The day resume: a group an employee, a row a day of the work resume (entries and exits, expected, effective, extra and late
    /// hours, absences and notes), and the employee's total of each hour column in the group footer. Its kinds (without extra hours,
    /// entries/exits, with zones, night work, per week) differ only in their columns and derive from it.
    /// </summary>
    public class EmplDayResumeMovsXtraReport : XtraReportDayResumePeriod
    {
        /// <summary>The columns summed in the totals (HH:mm texts).</summary>
        private static readonly string[] HourColumns = { "expectedHours", "efectiveHours", "extraHours", "late", "diurnalWork", "nightWork" };
        private string[] _fields;
        protected XRTableCell xrTableCellHead14, xrTableCellHead15, xrTableCellHead16;
        protected XRTableCell xrTableCellValue14, xrTableCellValue15, xrTableCellValue16;
        protected GroupFooterBand GroupFooter1;
        protected XRTable xrTable3;
        protected XRTableRow xrTableRow3;
        protected XRTableCell xrTableCellTotal1, xrTableCellTotal2, xrTableCellTotal3, xrTableCellTotal4, xrTableCellTotal5, xrTableCellTotal6, xrTableCellTotal7,
            xrTableCellTotal8, xrTableCellTotal9, xrTableCellTotal10, xrTableCellTotal11, xrTableCellTotal12, xrTableCellTotal13, xrTableCellTotal14,
            xrTableCellTotal15, xrTableCellTotal16;

        public EmplDayResumeMovsXtraReport(Logic logic) : this(logic, Resx.ReportDailySummary,
            ("date", Resx.Date), ("weekDayName", Resx.Day), ("movEntry1", Resx.Entry), ("movExit1", Resx.Exit), ("movEntry2", Resx.Entry), ("movExit2", Resx.Exit),
            ("movEntry3", Resx.Entry), ("movExit3", Resx.Exit), ("movEntry4", Resx.Entry), ("movExit4", Resx.Exit), ("expectedHours", Resx.ExpectedHours),
            ("efectiveHours", Resx.EffectiveHours), ("extraHours", Resx.ExtraHours), ("late", Resx.Delay), ("absenceInfo", Resx.Absences), ("extraInfo", Resx.Observations))
        {
        }

        /// <summary>Lays out the given columns (field, head) under the report's title.</summary>
        protected EmplDayResumeMovsXtraReport(Logic logic, string title, params (string field, string head)[] columns) : base(logic)
        {
            _fields = columns.Select(c => c.field).ToArray();
            LayOutEmployeeDays(_fields);
            SetTexts(title, columns.Select(c => c.head).ToArray());
            LayOutTotals(GroupFooter1, xrTable3, xrTableRow3, "xrTableCellTotal", Resx.Total, "idEmployee");
        }

        /// <summary>
        /// A footer row under the group of the given fields: the caption, then under each hour column the sum of that column over the
        /// group's rows.
        /// </summary>
        protected void LayOutTotals(GroupFooterBand footer, XRTable table, XRTableRow row, string cellPrefix, string caption, params string[] groupFields)
        {
            XRTableCell[] cells = ReportDesign.Cells(this, cellPrefix, 1, _fields.Length);
            footer.Controls.Add(ReportDesign.Table(table, 0F, 8F, ReportDesign.Row(row, cells)));
            table.Font = new DXFont("Arial", 8F, DXFontStyle.Bold);
            footer.HeightF = 35F;
            cells[0].Text = caption;
            footer.BeforePrint += (sender, e) =>
            {
                var current = (DataRowView)GetCurrentRow();
                var rows = current.Row.Table.Rows.Cast<DataRow>().Where(r => groupFields.All(f => Equals(r[f], current[f]))).ToList();
                for (int i = 1; i < cells.Length; i++)
                    cells[i].Text = HourColumns.Contains(_fields[i]) && current.Row.Table.Columns.Contains(_fields[i])
                        ? SharedUtils.TimeSpanToHourFormat(new TimeSpan(rows.Sum(r => SharedUtils.GetTimeSpanFromString(Convert.ToString(r[_fields[i]])).Ticks)))
                        : "";
            };
            Bands.Add(footer);
        }
    }
}
