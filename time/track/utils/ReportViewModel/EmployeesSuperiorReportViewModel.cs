/*
 * An employee and their department with a superior's name, plus a Level that is null when not set.
 */
namespace time.track.utils.ReportViewModel
{
    public class EmployeesSuperiorReportViewModel
    {
        public int Number { get; set; }
        public string Name { get; set; }
        public string Department { get; set; }
        public string SuperiorName { get; set; }
        public int? Level { get; set; }
    }
}
