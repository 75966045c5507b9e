using time.track.logic;

namespace time.track
{
    /// <summary>The vacations of the year with each employee's department.</summary>
    public class EmployeesVacacionsWithDepartmentXtraReport : EmployeesVacacionsXtraReport
    {
        public EmployeesVacacionsWithDepartmentXtraReport(Logic logic) : base(logic, true, false) { }
    }
}
