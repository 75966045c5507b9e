/*
 * Approved and not approved vacation totals per day for one month, as arrays of doubles.
 */
namespace time.track.utils.ReportViewModel
{
    public class VacationByGroupTotalsRowViewModel
    {
        public double[] ApprovedByDay { get; set; }
        public double[] NotApprovedByDay { get; set; }
        public int Month { get; set; }
        public int Year { get; set; }
    }
}
