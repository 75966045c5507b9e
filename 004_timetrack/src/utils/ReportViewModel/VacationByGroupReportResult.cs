using System.Collections.Generic;

namespace time.track.utils.ReportViewModel
{
    public class VacationByGroupReportResult
    {
        public int Rows { get; set; }
        public bool SelectedMonths { get; set; }
        public List<VacationByGroupTotalsRowViewModel> Totals { get; set; }
    }
}
