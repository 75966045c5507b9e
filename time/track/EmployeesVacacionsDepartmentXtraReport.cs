using time.track.logic;

namespace time.track
{
    /// <summary>The vacations of the year grouped by department.</summary>
    public class EmployeesVacacionsDepartmentXtraReport : EmployeesVacacionsXtraReport
    {
        public EmployeesVacacionsDepartmentXtraReport(Logic logic) : base(logic, false, true) { }
    }
}
