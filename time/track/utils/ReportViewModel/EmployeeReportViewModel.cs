/*
 * Plain data holder for one employee row of the employees report, carrying identification,
 * department, contact fields and an enabled flag, with no logic of its own.
 */
namespace time.track.utils.ReportViewModel
{
    /// <summary>An employee with the contacts the employees report shows.</summary>
    public class EmployeeReportViewModel
    {
        public int Number { get; set; }
        public string Name { get; set; }
        public string DepartmentName { get; set; }
        public string Profession { get; set; }
        public string CompanyEmail { get; set; }
        public string PersonalMobilePhone { get; set; }
        public bool Enable { get; set; }
    }
}
