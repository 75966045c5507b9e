/*
 * Bundles an employee profile with a month schedule and its profile month schedule; carries no
 * TableName or key.
 */
namespace time.track.logic.Dtos
{
    public class EmployeeProfileSchedulesDto
    {
        public EmployeeProfileDto EmployeeProfile { get; set; }
        public MonthScheduleDto MonthSchedule { get; set; }
        public ProfileMonthScheduleDto ProfileMonthSchedule { get; set; }
    }
}
