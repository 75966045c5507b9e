/*
 * A month picked for a report, as month and year numbers.
 */
namespace time.track.utils.ReportViewModel
{
    public class SelectedMonthViewModel
    {
        public int Month { get; set; }
        public int Year { get; set; }
    }
}
