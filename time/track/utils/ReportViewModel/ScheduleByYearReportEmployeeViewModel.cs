/*
 * An employee's cells for one Month of the year schedule report, so an employee can take several
 * rows in one year.
 */
using System;
using System.Collections.Generic;

namespace time.track.utils.ReportViewModel
{
    public class ScheduleByYearReportEmployeeViewModel
    {
        public List<ScheduleByYearReportDaysViewModel> Days { get; set; }
        public string Department { get; set; }
        public Guid IdEmployee { get; set; }
        public int Month { get; set; }
        public string Name { get; set; }
        public int Number { get; set; }
        public string RhEmployeeNumber { get; set; }
    }
}
