/*
 * One day's cell in the absence report: its text and its two colours.
 */
namespace time.track.utils.ReportViewModel
{
    public class AbsenceReportDaysViewModel
    {
        public string BackgroundColor { get; set; }
        public string ForegroundColor { get; set; }
        public string Value { get; set; }
    }
}
