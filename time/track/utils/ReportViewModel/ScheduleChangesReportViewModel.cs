using System;

namespace time.track.utils.ReportViewModel
{
    /// <summary>A change of an employee's schedule on a day (SchedulesChanges): the schedule before and after, and its status (0 pending, 1 approved, 2 refused).</summary>
    public class ScheduleChangesReportViewModel
    {
        public int Number { get; set; }
        public string Name { get; set; }
        public DateTime Date { get; set; }
        public string ScheduleBefore { get; set; }
        public string ScheduleAfter { get; set; }
        public int Status { get; set; }
        public string StatusName { get; set; }
    }
}
