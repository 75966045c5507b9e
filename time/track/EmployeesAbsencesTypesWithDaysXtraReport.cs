using time.track.logic;

namespace time.track
{
    /// <summary>The absences by type with the list of days absent on each row.</summary>
    public class EmployeesAbsencesTypesWithDaysXtraReport : EmployeesAbsencesTypesXtraReport
    {
        public EmployeesAbsencesTypesWithDaysXtraReport(Logic logic) : base(logic, true) { }
    }
}
