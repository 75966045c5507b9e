/*
 * Gathers one work resume with its employee, department, schedule, work information and hours
 * package resume. It also holds lists of absences, movements, vacations and extra hours.
 */
using System.Collections.Generic;

namespace time.track.logic.Dtos
{
    public class WorkResumeAggregateDto
    {
        public WorkResumeDto WorkResume { get; set; }
        public EmployeeDto Employee { get; set; }
        public DepartmentDto Department { get; set; }
        public ScheduleDto Schedule { get; set; }
        public WorkInformationDto WorkInformation { get; set; }
        public HourPackageResumeDto HoursPackageResume { get; set; }
        /// <summary>
        /// The lists start null, so a reader must check them before looping.
        /// </summary>
        public List<AbsenceWithReasonDto> Absences { get; set; }
        public List<MovementDto> Moviments { get; set; }
        public List<VacationDto> Vacations { get; set; }
        public List<WorkResumeExtraHoursDto> WorkResumeExtraHours { get; set; }
    }
}
