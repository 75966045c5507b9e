/*
 * The month schedule report for Month of Year: an employee's row each, plus the reasons and
 * schedules shown, with their abbreviations and colours.
 */
using System.Collections.Generic;

namespace time.track.utils.ReportViewModel
{
    public class ScheduleByMonthReportViewModel
    {
        public List<ScheduleByMonthReportEmployeeViewModel> Employees { get; set; }
        public int Month { get; set; }
        public List<SchedulesReportReasonViewModel> Reasons { get; set; }
        public List<SchedulesReportScheduleViewModel> Schedules { get; set; }
        public int Year { get; set; }
    }
}
