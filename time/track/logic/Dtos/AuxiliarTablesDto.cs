/*
 * Bundles the reference lists the application loads together into one object, one List per lookup
 * table, from academic degrees to cost centres. Every property is a plain settable List that
 * starts null, so a consumer must check or fill each one before use. Several lists hold the shared
 * GenericDto element type: alert templates and types, cloud service types, moviment directions and
 * types, scale rules, and vacation types. The class is partial, so other members may be declared
 * in another part.
 */
using System.Collections.Generic;

namespace time.track.logic.Dtos
{
    public partial class AuxiliarTablesDto
    {
        public List<AcademicDegreeDto> AcademicDegrees { get; set; }
        public List<GenericDto> AlertsEmailTemplates { get; set; }
        public List<GenericDto> AlertsTypes { get; set; }
        public List<AptitudeExamDto> AptitudeExams { get; set; }
        public List<BreakTypeDto> BreakTypes { get; set; }
        public List<BreakDto> Breaks { get; set; }
        public List<CareerFunctionDto> CareerFunctions { get; set; }
        public List<CityDto> Cities { get; set; }
        public List<GenericDto> CloudServiceTypes { get; set; }
        public List<ContingentDto> Contingents { get; set; }
        public List<ContractDto> Contracts { get; set; }
        public List<CountryDto> Countries { get; set; }
        /// <summary>
        /// Brands reuse DeviceTypeModelDto, which carries IdDevicesTypeBrand, IdDevicesTypeModel
        /// and a Name. The brand and model lists therefore have the same element shape.
        /// </summary>
        public List<DeviceTypeModelDto> DeviceTypeBrands { get; set; }
        public List<DeviceTypeModelDto> DeviceTypeModels { get; set; }
        public List<DeviceDto> Devices { get; set; }
        public List<DocumentTypeDto> DocumentTypes { get; set; }
        public List<FunctionDto> Functions { get; set; }
        public List<GroupDto> Groups { get; set; }
        public List<MaterialRequestOptionDto> MaterialRequestOptions { get; set; }
        public List<GenericDto> MovimentDirections { get; set; }
        public List<MovimentReasonDto> MovimentReasons { get; set; }
        public List<GenericDto> MovimentTypes { get; set; }
        public List<NationalityDto> Nationalities { get; set; }
        public List<NewTypeDto> NewTypes { get; set; }
        public List<OperationalRequirementDto> OperationalRequirements { get; set; }
        public List<ProfileDto> Profiles { get; set; }
        public List<ReasonDto> Reasons { get; set; }
        public List<RoleDto> Roles { get; set; }
        public List<GenericDto> ScaleRules { get; set; }
        /// <summary>
        /// Holds full ScheduleDto items; the break rows linked to schedules by IdSchedules come
        /// separately in Breaks above.
        /// </summary>
        public List<ScheduleDto> Schedules { get; set; }
        public List<SkillDto> Skills { get; set; }
        public List<TaskManagementProfileDto> TaskManagementProfiles { get; set; }
        public List<TaskManagementUnitDto> TaskManagementUnits { get; set; }
        public List<TaskManagementDto> TaskManagements { get; set; }
        public List<TypeExtraHourDto> TypeExtraHours { get; set; }
        public List<UserDto> Users { get; set; }
        public List<GenericDto> VacationTypes { get; set; }
        public List<ZoneDto> Zones { get; set; }
        /// <summary>
        /// Holds bare EmployeeDto items, not the EmployeeAggregateDto pairs of EmployeeDetailsDto,
        /// so no department name comes with them.
        /// </summary>
        public List<EmployeeDto> Employees { get; set; }
        public List<DepartmentDto> Departments { get; set; }
        public List<CostCenterDto> CostCenters { get; set; }
    }
}
