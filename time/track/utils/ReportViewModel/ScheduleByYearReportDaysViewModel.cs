/*
 * One day's cell in the year schedule report: the day of month and weekday, its text and its
 * colours.
 */
using System;

namespace time.track.utils.ReportViewModel
{
    public class ScheduleByYearReportDaysViewModel
    {
        public string BackgroundColor { get; set; }
        public int Day { get; set; }
        public DayOfWeek DayOfWeek { get; set; }
        public string ForegroundColor { get; set; }
        public string Value { get; set; }
    }
}
