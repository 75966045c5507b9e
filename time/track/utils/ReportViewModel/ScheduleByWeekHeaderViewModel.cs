/*
 * The week grid's column headers, one text value for each weekday from Monday to Sunday.
 */
namespace time.track.utils.ReportViewModel
{
    public class ScheduleByWeekHeaderViewModel
    {
        public string MondayValue { get; set; }
        public string TuesdayValue { get; set; }
        public string WednesdayValue { get; set; }
        public string ThursdayValue { get; set; }
        public string FridayValue { get; set; }
        public string SaturdayValue { get; set; }
        public string SundayValue { get; set; }
    }
}
