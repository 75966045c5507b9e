/*
 * The year schedule report for Year: rows of an employee and a month, plus the reasons and
 * schedules shown.
 */
using System.Collections.Generic;

namespace time.track.utils.ReportViewModel
{
    public class ScheduleByYearReportViewModel
    {
        public List<ScheduleByYearReportEmployeeViewModel> Employees { get; set; }
        public List<SchedulesReportReasonViewModel> Reasons { get; set; }
        public List<SchedulesReportScheduleViewModel> Schedules { get; set; }
        public int Year { get; set; }
    }
}
