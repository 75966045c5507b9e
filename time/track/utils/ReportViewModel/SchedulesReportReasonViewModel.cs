/*
 * A reason shown in the schedule reports: its id, name, abbreviation and colours.
 */
using System;

namespace time.track.utils.ReportViewModel
{
    public class SchedulesReportReasonViewModel
    {
        public string Abbreviation { get; set; }
        public string BackgroundColor { get; set; }
        public string ForegroundColor { get; set; }
        public Guid IdReason { get; set; }
        public string Name { get; set; }
    }
}
