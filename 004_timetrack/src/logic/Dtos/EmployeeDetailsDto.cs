using System;
using System.Collections.Generic;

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
        public List<EmployeeAggregateDto> EmployeeDisabledList { get; set; }
        public List<EmployeeAggregateDto> EmployeeEnabledList { get; set; }
        public List<EmployeeAggregateDto> EmployeeList { get; set; }
        public List<EmployeeReportDto> EmployeeReportList { get; set; }
        public DateTime EndDateFilters { get; set; }
        public string HeaderName { get; set; }
        public string HomeUrl { get; set; }
        public Guid IdEmployee { get; set; }
        public List<Guid> IdEmployeeList { get; set; }
        public List<ProfileDto> ProfileEnabledList { get; set; }
        public List<ProfileDto> ProfileEnabledWithoutSystemList { get; set; }
        public List<ProfileDto> ProfileList { get; set; }
        public List<ReasonDto> ReasonList { get; set; }
        public List<ScaleServiceDto> ScaleServiceList { get; set; }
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
