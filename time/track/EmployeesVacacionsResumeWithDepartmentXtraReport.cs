using time.track.logic;

namespace time.track
{
    /// <summary>The vacation days of the year with each employee's department.</summary>
    public class EmployeesVacacionsResumeWithDepartmentXtraReport : EmployeesVacacionsResumeXtraReport
    {
        public EmployeesVacacionsResumeWithDepartmentXtraReport(Logic logic) : base(logic, true) { }
    }
}
