/*
 * One day's cell in the vacations by group report: its text and colours.
 */
namespace time.track.utils.ReportViewModel
{
    public class VacationByGroupDayViewModel
    {
        public int Day { get; set; }
        public string BackColor { get; set; }
        public string TextColor { get; set; }
        public string Value { get; set; }
    }
}
