/*
 * The vacations by group report: an employee's rows for each month, the months chosen, and the
 * totals for each month.
 */
using System.Collections.Generic;

namespace time.track.utils.ReportViewModel
{
    public class VacationByGroupReportResult
    {
        public List<VacationByGroupReportViewModel> Rows { get; set; }
        public List<SelectedMonthViewModel> SelectedMonths { get; set; }
        public List<VacationByGroupTotalsRowViewModel> Totals { get; set; }
    }
}
