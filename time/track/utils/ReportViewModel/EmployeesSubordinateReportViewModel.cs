/*
 * A superior and one of their subordinates, each by number and name, with a Level number.
 */
namespace time.track.utils.ReportViewModel
{
    public class EmployeesSubordinateReportViewModel
    {
        public int Number { get; set; }
        public string Name { get; set; }
        public int SubordinateNumber { get; set; }
        public string SubordinateName { get; set; }
        public int Level { get; set; }
    }
}
