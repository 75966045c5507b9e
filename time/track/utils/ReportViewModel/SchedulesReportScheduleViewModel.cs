/*
 * A schedule shown in the schedule reports: its id, name, abbreviation, colours and a text
 * describing its entry and exit.
 */
using System;

namespace time.track.utils.ReportViewModel
{
    public class SchedulesReportScheduleViewModel
    {
        public string Abbreviation { get; set; }
        public string BackgroundColor { get; set; }
        public string EntryExitDescription { get; set; }
        public string ForegroundColor { get; set; }
        public Guid IdSchedule { get; set; }
        public string Name { get; set; }
    }
}
