/*
 * An employee's day in the days closed report, with a flag for whether it is closed.
 */
using System;

namespace time.track.utils.ReportViewModel
{
    public class EmployeesDaysClosedReportViewModel
    {
        public int Number { get; set; }
        public string Name { get; set; }
        public DateTime Date { get; set; }
        public bool Closed { get; set; }
    }
}
