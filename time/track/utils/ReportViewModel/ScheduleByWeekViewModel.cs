/*
 * A week schedule grid: its header values and one data row for each employee.
 */
using System.Collections.Generic;

namespace time.track.utils.ReportViewModel
{
    public class ScheduleByWeekViewModel
    {
        public List<ScheduleByWeekDataViewModel> ScheduleByWeekData { get; set; }
        public ScheduleByWeekHeaderViewModel ScheduleByWeekHeader { get; set; }
    }
}
