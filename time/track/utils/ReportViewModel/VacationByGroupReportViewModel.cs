/*
 * An employee's row for one Month of Year in the vacations by group report, with a cell for each
 * day in Days.
 */
using System.Collections.Generic;

namespace time.track.utils.ReportViewModel
{
    public class VacationByGroupReportViewModel
    {
        public List<VacationByGroupDayViewModel> Days { get; set; }
        public string Department { get; set; }
        public int Month { get; set; }
        public string Name { get; set; }
        public int Number { get; set; }
        public string RhEmployeeNumber { get; set; }
        public int Year { get; set; }
    }
}
