using System;
using System.Collections.Generic;
using System.Linq;
using time.track.logic.Dtos;

namespace DataLayer
{
    public partial class DataLayerDtos
    {
        public bool AddAiScheduleDto(AiScheduleDto dto) => GenericRepository.Insert(dto);
        public bool UpdateAiScheduleDto(AiScheduleDto dto) => GenericRepository.Update(dto);
        public bool DeleteAiScheduleDto(Guid id) => GenericRepository.Delete<AiScheduleDto>(id);
        public List<AiScheduleDto> GetAiSchedulesByEmployee(List<Guid> idEmployeesList, DateTime startDate, DateTime endDate) =>
            GenericRepository.QueryCustom<AiScheduleDto>($"SELECT * FROM {Table<AiScheduleDto>()} WHERE deletedAt IS NULL AND IdEmployee IN @Ids AND Date BETWEEN @Start AND @End ORDER BY Date",
                new { Ids = idEmployeesList, Start = startDate, End = endDate }).ToList();
        public bool AddAlarmDto(AlarmDto dto) => GenericRepository.Insert(dto);
        public bool UpdateAlarmDto(AlarmDto dto) => GenericRepository.Update(dto);
        public bool DeleteAlarmDto(Guid id) => GenericRepository.Delete<AlarmDto>(id);
        public AlarmDto GetAlarmDto(Guid id) => GenericRepository.Get<AlarmDto>(id);
        public List<AlarmDto> GetAllAlarmDto() => GenericRepository.GetAll<AlarmDto>().ToList();
        public bool AddAlertDto(AlertDto dto) => GenericRepository.Insert(dto);
        public bool UpdateAlertDto(AlertDto dto) => GenericRepository.Update(dto);
        public bool DeleteAlertDto(Guid id) => GenericRepository.Delete<AlertDto>(id);
        public AlertDto GetAlertDto(Guid id) => GenericRepository.Get<AlertDto>(id);
        public List<AlertDto> GetAllAlertDto() => GenericRepository.GetAll<AlertDto>().ToList();
        public bool AddBreakTypeDto(BreakTypeDto dto) => GenericRepository.Insert(dto);
        public bool UpdateBreakTypeDto(BreakTypeDto dto) => GenericRepository.Update(dto);
        public bool DeleteBreakTypeDto(Guid id) => GenericRepository.Delete<BreakTypeDto>(id);
        public bool AddBreakDto(BreakDto dto) => GenericRepository.Insert(dto);
        public bool UpdateBreakDto(BreakDto dto) => GenericRepository.Update(dto);
        public bool DeleteBreakDto(Guid id) => GenericRepository.Delete<BreakDto>(id);
        public List<BreakDto> GetAllBreakDto() => GenericRepository.GetAll<BreakDto>().ToList();
        public bool AddCloudServiceDto(CloudServiceDto dto) => GenericRepository.Insert(dto);
        public bool UpdateCloudServiceDto(CloudServiceDto dto) => GenericRepository.Update(dto);
        public CloudServiceDto GetCloudServiceDto(Guid id) => GenericRepository.Get<CloudServiceDto>(id);
        public bool AddCloudServiceEmployeeDto(CloudServiceEmployeeDto dto) => GenericRepository.Insert(dto);
        public bool DeleteCloudServiceEmployeeDto(Guid id) => GenericRepository.Delete<CloudServiceEmployeeDto>(id);
        public bool AddDepartmentDto(DepartmentDto dto) => GenericRepository.Insert(dto);
        public bool UpdateDepartmentDto(DepartmentDto dto) => GenericRepository.Update(dto);
        public bool AddEmployeeAlertDto(EmployeeAlertDto dto) => GenericRepository.Insert(dto);
        public bool DeleteEmployeeAlertDto(Guid id) => GenericRepository.Delete<EmployeeAlertDto>(id);
        public bool AddFunctionRoleDto(FunctionRoleDto dto) => GenericRepository.Insert(dto);
        public bool DeleteFunctionRoleDto(Guid id) => GenericRepository.Delete<FunctionRoleDto>(id);
        public List<FunctionRoleDto> GetAllFunctionRoleDto() => GenericRepository.GetAll<FunctionRoleDto>().ToList();
        public bool AddMonthScheduleDto(MonthScheduleDto dto) => GenericRepository.Insert(dto);
        public bool UpdateMonthScheduleDto(MonthScheduleDto dto) => GenericRepository.Update(dto);
        public MonthScheduleDto GetMonthScheduleDto(Guid id) => GenericRepository.Get<MonthScheduleDto>(id);
        public bool AddProfileMonthScheduleDto(ProfileMonthScheduleDto dto) => GenericRepository.Insert(dto);
        public bool AddReasonContingentDto(ReasonContingentDto dto) => GenericRepository.Insert(dto);
        public bool DeleteReasonContingentDto(Guid id) => GenericRepository.Delete<ReasonContingentDto>(id);
        public bool AddReasonDto(ReasonDto dto) => GenericRepository.Insert(dto);
        public bool UpdateReasonDto(ReasonDto dto) => GenericRepository.Update(dto);
        public bool AddRoleDto(RoleDto dto) => GenericRepository.Insert(dto);
        public bool UpdateRoleDto(RoleDto dto) => GenericRepository.Update(dto);
        public bool DeleteRoleDto(Guid id) => GenericRepository.Delete<RoleDto>(id);
        public bool AddScaleServiceDto(ScaleServiceDto dto) => GenericRepository.Insert(dto);
        public bool UpdateScaleServiceDto(ScaleServiceDto dto) => GenericRepository.Update(dto);
        public ScaleServiceDto GetScaleServiceDto(Guid id) => GenericRepository.Get<ScaleServiceDto>(id);
        public bool AddScaleServiceRuleDto(ScaleServiceRuleDto dto) => GenericRepository.Insert(dto);
        public bool UpdateScaleServiceRuleDto(ScaleServiceRuleDto dto) => GenericRepository.Update(dto);
        public bool DeleteScaleServiceRuleDto(Guid id) => GenericRepository.Delete<ScaleServiceRuleDto>(id);
        public bool AddScaleServiceScheduleDto(ScaleServiceScheduleDto dto) => GenericRepository.Insert(dto);
        public bool UpdateScaleServiceScheduleDto(ScaleServiceScheduleDto dto) => GenericRepository.Update(dto);
        public bool DeleteScaleServiceScheduleDto(Guid id) => GenericRepository.Delete<ScaleServiceScheduleDto>(id);
        public bool AddScheduleDepartmentDto(ScheduleDepartmentDto dto) => GenericRepository.Insert(dto);
        public bool AddScheduleDto(ScheduleDto dto) => GenericRepository.Insert(dto);
        public bool UpdateScheduleDto(ScheduleDto dto) => GenericRepository.Update(dto);
        public bool DeleteScheduleDto(Guid id) => GenericRepository.Delete<ScheduleDto>(id);
        public List<ScheduleDto> GetAllScheduleDto() => GenericRepository.GetAll<ScheduleDto>().ToList();
        public bool AddScheduleSequenceDto(ScheduleSequenceDto dto) => GenericRepository.Insert(dto);
        public bool UpdateScheduleSequenceDto(ScheduleSequenceDto dto) => GenericRepository.Update(dto);
        public bool DeleteScheduleSequenceDto(Guid id) => GenericRepository.Delete<ScheduleSequenceDto>(id);
        public ScheduleSequenceDto GetScheduleSequenceDto(Guid id) => GenericRepository.Get<ScheduleSequenceDto>(id);
        public List<ScheduleSequenceDto> GetAllScheduleSequenceDto() => GenericRepository.GetAll<ScheduleSequenceDto>().ToList();
        public bool AddSsElementDto(SsElementDto dto) => GenericRepository.Insert(dto);
        public bool UpdateSsElementDto(SsElementDto dto) => GenericRepository.Update(dto);
        public bool DeleteSsElementDto(Guid id) => GenericRepository.Delete<SsElementDto>(id);
        public bool AddTypeExtraHourByCountryDto(TypeExtraHourByCountryDto dto) => GenericRepository.Insert(dto);
        public bool UpdateTypeExtraHourByCountryDto(TypeExtraHourByCountryDto dto) => GenericRepository.Update(dto);
        public bool AddTypeExtraHourDto(TypeExtraHourDto dto) => GenericRepository.Insert(dto);
        public bool UpdateTypeExtraHourDto(TypeExtraHourDto dto) => GenericRepository.Update(dto);
        public bool DeleteTypeExtraHourDto(Guid id) => GenericRepository.Delete<TypeExtraHourDto>(id);
        public bool AddZoneDto(ZoneDto dto) => GenericRepository.Insert(dto);
        public bool UpdateZoneDto(ZoneDto dto) => GenericRepository.Update(dto);
        public bool DeleteZoneDto(Guid id) => GenericRepository.Delete<ZoneDto>(id);
        public ZoneDto GetZoneDto(Guid id) => GenericRepository.Get<ZoneDto>(id);
        public List<ZoneDto> GetAllZoneDto() => GenericRepository.GetAll<ZoneDto>().ToList();
        public bool UpdateUserDto(UserDto dto) => GenericRepository.Update(dto);

        private List<T> ListBy<T>(string column, Guid id, string orderBy = "CreatedAt") =>
            GenericRepository.QueryCustom<T>($"SELECT * FROM {Table<T>()} WHERE deletedAt IS NULL AND {column} = @Id ORDER BY {orderBy}", new { Id = id }).ToList();

        public List<BreakDto> GetBreakListDtoBySchedule(Guid idSchedules) => ListBy<BreakDto>("IdSchedules", idSchedules, "EntryHour");
        public List<CloudServiceEmployeeDto> GetCloudServiceEmployeeListDtoByCloudService(Guid idCloudService) => ListBy<CloudServiceEmployeeDto>("IdCloudService", idCloudService);
        public List<EmployeeAlertDto> GetEmployeeAlertListDtoByAlert(Guid idAlerts) => ListBy<EmployeeAlertDto>("IdAlerts", idAlerts);
        public List<ReasonContingentDto> GetReasonContingentListDtoByReason(Guid idReasons) => ListBy<ReasonContingentDto>("IdReasons", idReasons);
        public List<ProfileMonthScheduleDto> GetProfileMonthScheduleDtoByProfile(Guid idProfile) => ListBy<ProfileMonthScheduleDto>("IdProfile", idProfile, "Year, Month");
        public List<TypeExtraHourByCountryDto> GetTypeExtraHourByCountryListDto(Guid idCountry) => ListBy<TypeExtraHourByCountryDto>("idCountry", idCountry, "Code");
        public List<SsElementDto> GetSsElementDtoByScheduleSequence(Guid idScheduleSequence) => ListBy<SsElementDto>("IdScheduleSequence", idScheduleSequence, "Number");

        /// <summary>The sequence's elements in order, each with its schedule.</summary>
        public List<SsElementWithScheduleDto> GetSsElementWithScheduleDtoByScheduleSequence(Guid idScheduleSequence) =>
            GetSsElementDtoByScheduleSequence(idScheduleSequence)
                .Select(e => new SsElementWithScheduleDto { SsElement = e, Schedule = GenericRepository.Get<ScheduleDto>(e.IdSchedule) }).ToList();

        public List<DepartmentDto> GetDepartmentListDtoBySchedule(Guid idSchedules) =>
            GenericRepository.QueryCustom<DepartmentDto>($@"SELECT d.* FROM Department d INNER JOIN {Table<ScheduleDepartmentDto>()} sd ON sd.IdDepartment = d.IdDepartment
                WHERE d.deletedAt IS NULL AND sd.deletedAt IS NULL AND sd.IdSchedules = @IdSchedules ORDER BY d.Name", new { IdSchedules = idSchedules }).ToList();

        /// <summary>Schedules of the departments, and those of no department.</summary>
        public List<ScheduleDto> GetScheduleListDtos(List<Guid> idDepartmentList) =>
            GenericRepository.QueryCustom<ScheduleDto>($@"SELECT * FROM Schedules s WHERE s.deletedAt IS NULL AND (NOT EXISTS (SELECT 1 FROM {Table<ScheduleDepartmentDto>()} sd WHERE sd.deletedAt IS NULL AND sd.IdSchedules = s.IdSchedules)
                OR EXISTS (SELECT 1 FROM {Table<ScheduleDepartmentDto>()} sd WHERE sd.deletedAt IS NULL AND sd.IdSchedules = s.IdSchedules AND sd.IdDepartment IN @Ids)) ORDER BY s.Name", new { Ids = idDepartmentList }).ToList();

        public bool DeleteScheduleBreakDtoBySchedule(Guid idSchedules)
        {
            GenericRepository.Execute($"UPDATE {Table<BreakDto>()} SET DeletedAt = @Now WHERE IdSchedules = @Id AND DeletedAt IS NULL", new { Now = DateTime.Now, Id = idSchedules });
            return true;
        }

        public bool DeleteScheduleDepartmentDtoBySchedule(Guid idSchedules) => DeleteScheduleDepartments(idSchedules, null);
        public bool DeleteScheduleDepartmentDtoByScheduleAndDepartment(Guid idSchedules, Guid idDepartment) => DeleteScheduleDepartments(idSchedules, idDepartment);

        private bool DeleteScheduleDepartments(Guid idSchedules, Guid? idDepartment)
        {
            GenericRepository.Execute($"UPDATE {Table<ScheduleDepartmentDto>()} SET DeletedAt = @Now WHERE IdSchedules = @Id AND DeletedAt IS NULL" + (idDepartment.HasValue ? " AND IdDepartment = @IdDepartment" : ""),
                new { Now = DateTime.Now, Id = idSchedules, IdDepartment = idDepartment });
            return true;
        }

        /// <summary>The highest superior level of any employee (0 when none).</summary>
        public int GetMaxEmployeeSuperior() =>
            GenericRepository.QueryCustom<int?>($"SELECT MAX(Level) FROM {Table<EmployeeSuperiorDto>()} WHERE deletedAt IS NULL").FirstOrDefault() ?? 0;
    }
}
