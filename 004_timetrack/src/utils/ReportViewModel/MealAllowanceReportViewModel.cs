using System.Collections.Generic;

namespace time.track.utils.ReportViewModel
{
    public class MealAllowanceReportViewModel
    {
        public List<object> Rows { get; set; }
    }
}
