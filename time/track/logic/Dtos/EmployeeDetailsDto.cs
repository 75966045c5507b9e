/*
 * Gathers what an employee view needs into one object: the current employee with its department,
 * user and role; lists of devices, schedules, profiles, reasons and cost centres; several TreeDto
 * lists; and a date range for filters. Most members are plain settable lists that start null. The
 * employee and profile enabled lists are computed from EmployeeList and ProfileList, and each read
 * builds a new list. The schedule and device enabled lists, by contrast, are stored separately and
 * do not follow their full lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace time.track.logic.Dtos
{
    public partial class EmployeeDetailsDto
    {
        public List<GenericDto> ColorsList { get; set; }
        public List<CostCenterDto> CostCenterList { get; set; }
        public string DepartmentIds { get; set; }
        public List<DepartmentDto> DepartmentList { get; set; }
        public List<DeviceDto> DeviceEnabledList { get; set; }
        public List<DeviceDto> DeviceEnabledWithoutSystemList { get; set; }
        public List<DeviceDto> DeviceList { get; set; }
        /// <summary>The disabled employees of EmployeeList, as it is now (it follows a reload or a change of it).</summary>
        public List<EmployeeAggregateDto> EmployeeDisabledList => (EmployeeList ?? new List<EmployeeAggregateDto>()).Where(e => !e.Employee.Enable).ToList();
        /// <summary>The enabled employees of EmployeeList, as it is now.</summary>
        public List<EmployeeAggregateDto> EmployeeEnabledList => (EmployeeList ?? new List<EmployeeAggregateDto>()).Where(e => e.Employee.Enable).ToList();
        /// <summary>
        /// Every entry needs a non-null Employee, since the enabled and disabled lists above read
        /// e.Employee.Enable.
        /// </summary>
        public List<EmployeeAggregateDto> EmployeeList { get; set; }
        public List<EmployeeReportDto> EmployeeReportList { get; set; }
        public DateTime EndDateFilters { get; set; }
        public string HeaderName { get; set; }
        public string HomeUrl { get; set; }
        public Guid IdEmployee { get; set; }
        public List<Guid> IdEmployeeList { get; set; }
        /// <summary>The enabled plans of ProfileList, as it is now (a plan added or deleted there follows).</summary>
        public List<ProfileDto> ProfileEnabledList => (ProfileList ?? new List<ProfileDto>()).Where(x => x.Enabled).ToList();
        /// <summary>
        /// Reads through ProfileEnabledList, so a null ProfileList gives an empty result. The
        /// profile whose IdProfile equals Oids.idProfile is left out.
        /// </summary>
        public List<ProfileDto> ProfileEnabledWithoutSystemList => ProfileEnabledList.Where(x => x.IdProfile != Oids.idProfile).ToList();
        public List<ProfileDto> ProfileList { get; set; }
        public List<ReasonDto> ReasonList { get; set; }
        public List<ScaleServiceDto> ScaleServiceList { get; set; }
        /// <summary>
        /// Set independently of ScheduleList, so changing ScheduleList leaves this list and the
        /// WithoutSystem list unchanged until they are reassigned.
        /// </summary>
        public List<ScheduleDto> ScheduleEnabledList { get; set; }
        public List<ScheduleDto> ScheduleEnabledWithoutSystemList { get; set; }
        public List<ScheduleDto> ScheduleList { get; set; }
        public DateTime StartDateFilters { get; set; }
        public List<TreeDto> TreeCostCenterList { get; set; }
        public List<TreeDto> TreeCostCenterTasksList { get; set; }
        public List<TreeDto> TreeDepartmentsEmployeesList { get; set; }
        public List<TreeDto> TreeDepartmentsList { get; set; }
        public List<TreeDto> TreeEmployeesSectorsAddMovementsList { get; set; }
        public List<TreeDto> TreeEmployeesSelectedList { get; set; }
        public EmployeeDto Employee { get; set; }
        public DepartmentDto Department { get; set; }
        public UserDto User { get; set; }
        public RoleDto Role { get; set; }
    }
}
