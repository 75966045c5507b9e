using System.Collections.Generic;

namespace time.track.utils.ReportViewModel
{
    public class VacationByGroupReportViewModel
    {
        public List<VacationByGroupDayViewModel> Days { get; set; }
    }
}
