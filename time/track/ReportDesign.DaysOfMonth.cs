using System;
using DevExpress.XtraReports.UI;
using time.track.utils.ReportViewModel;

namespace time.track
{
    internal static partial class ReportDesign
    {
        /// <summary>
        /// Numbers the header's day cells 1 to 31, and for each month the report prints (its current row, a
        /// SelectedMonthViewModel) leaves the days past the month's last day blank: November has no day 31.
        /// </summary>
        public static void NumberDaysOfMonth(XtraReport report, XRTableCell[] days)
        {
            for (int i = 0; i < days.Length; i++) days[i].Text = (i + 1).ToString();
            report.DataSourceRowChanged += (sender, e) =>
            {
                if (report.GetCurrentRow() is SelectedMonthViewModel month)
                    for (int i = 0; i < days.Length; i++)
                        days[i].Text = i < DateTime.DaysInMonth(month.Year, month.Month) ? (i + 1).ToString() : string.Empty;
            };
        }
    }
}
