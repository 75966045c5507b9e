using System.Collections.Generic;

namespace time.track.utils.ReportViewModel
{
    public class AbsenceReportViewModel
    {
        public List<AbsenceReportDaysViewModel> Days { get; set; }
    }
}
