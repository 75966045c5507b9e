using DataLayer.Repositories;
using System;
using System.Collections.Generic;
using System.Linq;
using time.track.logic;
using time.track.logic.Dtos;
using time.track.utils.ViewModels;

namespace DataLayer
{
    public partial class DataLayerDtos
    {
        private static string Table<T>() => GenericRepository.Table(typeof(T));

        // A left-joined package resume that is missing comes back with an empty id.
        private static HourPackageResumeDto OrNull(HourPackageResumeDto dto) => dto?.IdHoursPackageResume == Guid.Empty ? null : dto;

        #region Cloud account

        public AccountDto GetAccountDto(string clientId)
        {
            string query = $@"SELECT * FROM {Table<AccountDto>()} WHERE deletedAt IS NULL AND ClientId = @ClientId";
            return GenericRepositoryCloud.QueryCustom<AccountDto>(query, new { ClientId = clientId }).FirstOrDefault();
        }

        #endregion

        #region Add / Update / Delete

        public bool AddEmployeeFaceDto(EmployeeFaceDto dto) => GenericRepository.Insert(dto);
        public bool AddEmployeeFaceVisibleLightDto(EmployeeFaceVisibleLightDto dto) => GenericRepository.Insert(dto);
        public bool AddEmployeeFingerPrintDto(EmployeeFingerPrintDto dto) => GenericRepository.Insert(dto);
        public bool AddEmployeeBioPhotoDto(EmployeeBioPhotoDto dto) => GenericRepository.Insert(dto);
        public bool AddEmployeeRfidCardDto(EmployeeRfidCardDto dto) => GenericRepository.Insert(dto);
        public bool DeleteRfidCardDto(Guid idRfidCards) => GenericRepository.Delete<RfidCardDto>(idRfidCards);

        public bool AddMovementDto(MovementDto dto) => GenericRepository.Insert(dto);
        public bool UpdateMovementDto(MovementDto dto) => GenericRepository.Update(dto);
        public bool AddApprovalDto(ApprovalDto dto) => GenericRepository.Insert(dto);
        public bool UpdateApprovalDto(ApprovalDto dto) => GenericRepository.Update(dto);
        public bool AddTrackingRequestDto(TrackingRequestDto dto) => GenericRepository.Insert(dto);
        public bool UpdateTrackingRequestDto(TrackingRequestDto dto) => GenericRepository.Update(dto);
        public bool AddEmployeeMonthBalanceDto(EmployeeMonthBalanceDto dto) => GenericRepository.Insert(dto);
        public bool UpdateEmployeeMonthBalanceDto(EmployeeMonthBalanceDto dto) => GenericRepository.Update(dto);
        public bool AddAppVersionDto(AppVersionDto dto) => GenericRepository.Insert(dto);
        public bool UpdateAppVersionDto(AppVersionDto dto) => GenericRepository.Update(dto);

        /// <summary>Inserts the resume; IsNew is cleared so the next save updates it.</summary>
        public bool AddVacationResumeDto(VacationResumeDto dto)
        {
            bool added = GenericRepository.Insert(dto);
            if (added)
                dto.IsNew = false;
            return added;
        }

        public bool UpdateVacationResumeDto(VacationResumeDto dto) => GenericRepository.Update(dto);

        #endregion

        #region Get all

        public EmployeeDto GetEmployeeDto(Guid idEmployees) => GenericRepository.Get<EmployeeDto>(idEmployees);

        public List<EmployeeDto> GetAllEmployeeDto() =>
            GenericRepository.QueryCustom<EmployeeDto>("SELECT * FROM Employees WHERE deletedAt IS NULL ORDER BY number").ToList();

        public List<DepartmentDto> GetAllDepartmentDto() =>
            GenericRepository.QueryCustom<DepartmentDto>("SELECT * FROM Department WHERE deletedAt IS NULL ORDER BY name").ToList();

        public List<CostCenterDto> GetAllCostCenterDto() =>
            GenericRepository.QueryCustom<CostCenterDto>($"SELECT * FROM {Table<CostCenterDto>()} WHERE deletedAt IS NULL ORDER BY Name").ToList();

        public List<VacationConfigurationDto> GetAllVacationConfigurationDto() => GenericRepository.GetAll<VacationConfigurationDto>().ToList();

        public List<VacationEnhancementRuleDto> GetAllVacationEnhancementRuleDto() => GenericRepository.GetAll<VacationEnhancementRuleDto>().ToList();

        #endregion

        #region By user

        // Employees a user sees: all for an admin, only the own one for a data-only role, else the
        // own one and those whose superior it is.
        private string EmployeesOfUserQuery(bool isAdmin, bool onlyIsData) =>
            isAdmin ? "SELECT e.idEmployees FROM Employees e WHERE e.deletedAt IS NULL"
            : onlyIsData ? "SELECT e.idEmployees FROM Employees e WHERE e.deletedAt IS NULL AND e.idEmployees = @IdEmployee"
            : $@"SELECT e.idEmployees FROM Employees e WHERE e.deletedAt IS NULL AND (e.idEmployees = @IdEmployee OR e.idEmployees IN (
                    SELECT s.IdEmployees FROM {Table<EmployeeSuperiorDto>()} s WHERE s.deletedAt IS NULL AND s.IdEmployeesSuperior = @IdEmployee))";

        private Guid EmployeeOfUser(Guid idUsers) => GetUserDto(idUsers)?.IdEmployees ?? Guid.Empty;

        public List<EmployeeAggregateDto> GetEmployeeListDtoByUser(Guid idUsers, bool isAdmin, bool onlyIsData, Guid idEmployee)
        {
            string query = $@"SELECT e.idEmployees FROM Employees e WHERE e.idEmployees IN ({EmployeesOfUserQuery(isAdmin, onlyIsData)})";
            return GetEmployeeAggregateDto(GenericRepository.QueryCustom<Guid>(query, new { IdEmployee = idEmployee }).ToList()).OrderBy(e => e.Number).ToList();
        }

        public List<DepartmentDto> GetDepartmentListDtoByUser(Guid idUsers, bool isAdmin)
        {
            string query = $@"
                SET DATEFORMAT ymd;
                SELECT d.* FROM Department d
                WHERE d.deletedAt IS NULL {(isAdmin ? "" : $"AND d.idDepartment IN (SELECT e2.idDepartment FROM Employees e2 WHERE e2.idEmployees IN ({EmployeesOfUserQuery(false, false)}))")}
                ORDER BY d.name";
            return GenericRepository.QueryCustom<DepartmentDto>(query, new { IdEmployee = EmployeeOfUser(idUsers) }).ToList();
        }

        public List<CostCenterDto> GetCostCenterListDtoByUser(Guid idUsers, bool isAdmin)
        {
            string query = $@"
                SET DATEFORMAT ymd;
                SELECT c.* FROM {Table<CostCenterDto>()} c
                WHERE c.deletedAt IS NULL {(isAdmin ? "" : $"AND c.IdCostCenter IN (SELECT e2.IdCostCenter FROM Employees e2 WHERE e2.idEmployees IN ({EmployeesOfUserQuery(false, false)}))")}
                ORDER BY c.Name";
            return GenericRepository.QueryCustom<CostCenterDto>(query, new { IdEmployee = EmployeeOfUser(idUsers) }).ToList();
        }

        #endregion

        #region By employee

        public List<EmployeeSuperiorDto> GetEmployeeSuperiorListDtoByEmployee(Guid idEmployee) =>
            GenericRepository.QueryCustom<EmployeeSuperiorDto>($"SELECT * FROM {Table<EmployeeSuperiorDto>()} WHERE deletedAt IS NULL AND IdEmployees = @IdEmployee ORDER BY Level",
                new { IdEmployee = idEmployee }).ToList();

        public List<AptitudeExamEmployeeDto> GetAptitudeExamEmployeeListDto(List<Guid> idEmployeesList) =>
            GenericRepository.QueryCustom<AptitudeExamEmployeeDto>($"SELECT * FROM {Table<AptitudeExamEmployeeDto>()} WHERE deletedAt IS NULL AND IdEmployees IN @Ids ORDER BY ExameDate",
                new { Ids = idEmployeesList }).ToList();

        public List<EmployeeCareerFunctionDto> GetEmployeeCareerFunctionListDto(List<Guid> idEmployeesList) =>
            GenericRepository.QueryCustom<EmployeeCareerFunctionDto>($"SELECT * FROM {Table<EmployeeCareerFunctionDto>()} WHERE deletedAt IS NULL AND IdEmployee IN @Ids ORDER BY StartDate",
                new { Ids = idEmployeesList }).ToList();

        public List<EmployeeMonthBalanceDto> GetEmployeeMonthBalanceListDtoByEmployees(List<Guid> idEmployeesList) =>
            GenericRepository.QueryCustom<EmployeeMonthBalanceDto>($"SELECT * FROM {Table<EmployeeMonthBalanceDto>()} WHERE deletedAt IS NULL AND IdEmployees IN @Ids",
                new { Ids = idEmployeesList }).ToList();

        public List<HourPackageDto> GetHourPackageListDto(List<Guid> idEmployeesList) =>
            GenericRepository.QueryCustom<HourPackageDto>("SELECT * FROM HoursPackage WHERE deletedAt IS NULL AND idEmployee IN @Ids ORDER BY Day",
                new { Ids = idEmployeesList }).ToList();

        public List<HourPackageResumeDto> GetHourPackageResumeListDto(List<Guid> idEmployees, DateTime startDate, DateTime endDate) =>
            GenericRepository.QueryCustom<HourPackageResumeDto>("SELECT * FROM HoursPackageResume WHERE deletedAt IS NULL AND idEmployee IN @Ids AND Date BETWEEN @Start AND @End ORDER BY Date",
                new { Ids = idEmployees, Start = startDate, End = endDate }).ToList();

        public VacationResumeDto GetVacationResumeDtoByEmployeeAndYear(Guid idEmployee, int year) =>
            GenericRepository.QueryCustom<VacationResumeDto>($"SELECT * FROM {Table<VacationResumeDto>()} WHERE deletedAt IS NULL AND IdEmployee = @IdEmployee AND Year = @Year",
                new { IdEmployee = idEmployee, Year = year }).FirstOrDefault();

        public MovementDto GetMovementDtoByEmployeeAndDate(Guid idEmployees, DateTime date) =>
            GenericRepository.QueryCustom<MovementDto>("SELECT * FROM Moviments WHERE deletedAt IS NULL AND idEmployee = @IdEmployee AND date = @Date",
                new { IdEmployee = idEmployees, Date = date }).FirstOrDefault();

        public List<ZoneDto> GetZoneListDtoByEmployee(Guid idEmployees) =>
            GenericRepository.QueryCustom<ZoneDto>($@"
                SELECT z.* FROM Zones z
                INNER JOIN {Table<EmployeeZoneDto>()} ez ON ez.IdZones = z.idZones
                WHERE z.deletedAt IS NULL AND ez.deletedAt IS NULL AND ez.IdEmployees = @IdEmployees",
                new { IdEmployees = idEmployees }).ToList();

        public List<AiScheduleDto> GetAiSchedulesByEmployee(List<Guid> idEmployeesList) =>
            GenericRepository.QueryCustom<AiScheduleDto>($"SELECT * FROM {Table<AiScheduleDto>()} WHERE deletedAt IS NULL AND IdEmployee IN @Ids ORDER BY Date",
                new { Ids = idEmployeesList }).ToList();

        #endregion

        #region By key

        public AppVersionDto GetAppVersionDto(string hardwareId) =>
            GenericRepository.QueryCustom<AppVersionDto>($"SELECT * FROM {Table<AppVersionDto>()} WHERE deletedAt IS NULL AND App = 'Portal' AND HardwareID = @HardwareID",
                new { HardwareID = hardwareId }).FirstOrDefault();

        public ApprovalDto GetApprovalDto(Guid idGeneral) =>
            GenericRepository.QueryCustom<ApprovalDto>($"SELECT * FROM {Table<ApprovalDto>()} WHERE deletedAt IS NULL AND IdGeneral = @IdGeneral",
                new { IdGeneral = idGeneral }).FirstOrDefault();

        public List<ApprovalDto> GetApprovalDtoByIdGeneralList(List<Guid> idGeneralList) =>
            GenericRepository.QueryCustom<ApprovalDto>($"SELECT * FROM {Table<ApprovalDto>()} WHERE deletedAt IS NULL AND IdGeneral IN @Ids",
                new { Ids = idGeneralList }).ToList();

        public TrackingRequestDto GetTrackingRequestDtoByIdGeneral(Guid idGeneral) =>
            GenericRepository.QueryCustom<TrackingRequestDto>($"SELECT * FROM {Table<TrackingRequestDto>()} WHERE deletedAt IS NULL AND IdGeneral = @IdGeneral",
                new { IdGeneral = idGeneral }).FirstOrDefault();

        public TaskManagementDto GetTaskManagementDtoByCode(string code) =>
            GenericRepository.QueryCustom<TaskManagementDto>($"SELECT * FROM {Table<TaskManagementDto>()} WHERE deletedAt IS NULL AND Code = @Code",
                new { Code = code }).FirstOrDefault();

        public List<ZoneTaskManagementDto> GetZoneTaskManagementListDtoByZone(Guid idZones) =>
            GenericRepository.QueryCustom<ZoneTaskManagementDto>($"SELECT * FROM {Table<ZoneTaskManagementDto>()} WHERE deletedAt IS NULL AND IdZones = @IdZones",
                new { IdZones = idZones }).ToList();

        public List<ZoneGeofenceDto> GetZoneGeofenceListDtoByZone(Guid idZones) =>
            GenericRepository.QueryCustom<ZoneGeofenceDto>("SELECT * FROM ZonesGeofences WHERE deletedAt IS NULL AND idZones = @IdZones",
                new { IdZones = idZones }).ToList();

        public List<AbsencesJustificationDto> GetAbsencesJustificationListDtoByAbsence(Guid idAbsences) =>
            GenericRepository.QueryCustom<AbsencesJustificationDto>($"SELECT * FROM {Table<AbsencesJustificationDto>()} WHERE deletedAt IS NULL AND IdAbsences = @IdAbsences",
                new { IdAbsences = idAbsences }).ToList();

        #endregion

        #region Period lists

        public List<ScheduleChangeDto> GetScheduleChangeListDto(List<Guid> idEmployeesList, DateTime startDate, DateTime endDate) =>
            GenericRepository.QueryCustom<ScheduleChangeDto>(@"
                SELECT * FROM SchedulesChanges
                WHERE deletedAt IS NULL AND idEmployee IN @Ids AND date BETWEEN @Start AND @End
                ORDER BY date", new { Ids = idEmployeesList, Start = startDate, End = endDate }).ToList();

        public List<ScheduleChangeRequestDto> GetScheduleChangeRequestListDto(List<Guid> idEmployeesList, DateTime startDate, DateTime endDate) =>
            GenericRepository.QueryCustom<ScheduleChangeRequestDto>($@"
                SELECT * FROM {Table<ScheduleChangeRequestDto>()}
                WHERE deletedAt IS NULL AND (IdEmployees1 IN @Ids OR IdEmployees2 IN @Ids) AND Date BETWEEN @Start AND @End
                ORDER BY Date", new { Ids = idEmployeesList, Start = startDate, End = endDate }).ToList();

        public List<EmployeeScaleServiceDto> GetScaleListDto(List<Guid> idEmployeesList, DateTime startDate, DateTime endDate) =>
            GenericRepository.QueryCustom<EmployeeScaleServiceDto>($@"
                SELECT * FROM {Table<EmployeeScaleServiceDto>()}
                WHERE deletedAt IS NULL AND IdEmployees IN @Ids AND StartDate <= @End AND EndDate >= @Start
                ORDER BY StartDate", new { Ids = idEmployeesList, Start = startDate, End = endDate }).ToList();

        public List<WorkResumeDto> GetWorkResumeListDto(List<Guid> idEmployeesList, DateTime startDate, DateTime endDate) =>
            GenericRepository.QueryCustom<WorkResumeDto>($@"
                SELECT * FROM {Table<WorkResumeDto>()}
                WHERE deletedAt IS NULL AND IdEmployee IN @Ids AND Date BETWEEN @Start AND @End
                ORDER BY IdEmployee, Date", new { Ids = idEmployeesList, Start = startDate, End = endDate }).ToList();

        public List<ExtraHourDto> GetExtraHoursListDto(List<Guid> idEmployeesList, DateTime startDate, DateTime endDate) =>
            GenericRepository.QueryCustom<ExtraHourDto>($@"
                SELECT * FROM {Table<ExtraHourDto>()}
                WHERE deletedAt IS NULL AND IdEmployee IN @Ids AND StartDate BETWEEN @Start AND @End
                ORDER BY IdEmployee, StartDate", new { Ids = idEmployeesList, Start = startDate, End = endDate }).ToList();

        /// <summary>Absences joined with their reason; approvedFilter 1 = approved, 2 = not approved, else all.</summary>
        public List<AbsenceWithReasonDto> GetAbsencesWithReasonListDto(List<Guid> idEmployeesList, DateTime startDate, DateTime endDate,
            Guid? idReasons = null, int onlyFault = 0, int approvedFilter = 1, SchedulePropertiesShowApprovalStateType? onlyApproved = null)
        {
            if (idEmployeesList == null || !idEmployeesList.Any()) {
                return new List<AbsenceWithReasonDto>();
            }

            if (onlyApproved == SchedulePropertiesShowApprovalStateType.ApprovedOnly)
                approvedFilter = 1;

            string approvedQuery = approvedFilter == 1 ? " AND a.approved = 1 AND a.approvedBySuperior = 1"
                : approvedFilter == 2 ? " AND (a.approved = 0 OR a.approvedBySuperior = 0)" : "";

            string query = $@"
                SET DATEFORMAT ymd;
                SELECT a.*, '' AS Split1, r.*
                FROM Absences a
                INNER JOIN {Table<ReasonDto>()} r ON r.IdReasons = a.Reason
                WHERE a.deletedAt IS NULL
                  AND a.idEmployees IN @Ids
                  AND (a.startDate BETWEEN @Start AND @End OR a.endDate BETWEEN @Start AND @End OR @Start BETWEEN a.startDate AND a.endDate)
                  {(idReasons.HasValue ? "AND a.Reason = @IdReasons" : "")}
                  {(onlyFault == 1 ? "AND r.IsUnjustifiedAbsence = 1" : "")}
                  {approvedQuery}
                ORDER BY a.idEmployees, a.startDate";

            return GenericRepository.QueryMultipleObjects<AbsenceWithReasonDto>(query, new[] { typeof(AbsenceDto), typeof(ReasonDto) },
                objects => new AbsenceWithReasonDto { Absence = (AbsenceDto)objects[0], Reason = (ReasonDto)objects[1] },
                new { Ids = idEmployeesList, Start = startDate, End = endDate, IdReasons = idReasons }, "Split1").ToList();
        }

        public List<EmployeeTreatmentViewModel> GetWorkResumeEmployeeTreatmentViewModel(List<Guid> idEmployeesList, DateTime startDate, DateTime endDate)
        {
            string query = $@"
                SET DATEFORMAT ymd;
                SELECT w.*, h.IdHoursPackageResume AS Split1, h.*
                FROM {Table<WorkResumeDto>()} w
                LEFT JOIN HoursPackageResume h ON h.idEmployee = w.IdEmployee AND CAST(h.Date AS date) = CAST(w.Date AS date) AND h.deletedAt IS NULL
                WHERE w.deletedAt IS NULL AND w.IdEmployee IN @Ids AND w.Date BETWEEN @Start AND @End
                ORDER BY w.IdEmployee, w.Date";

            return GenericRepository.QueryMultipleObjects<EmployeeTreatmentViewModel>(query, new[] { typeof(WorkResumeDto), typeof(HourPackageResumeDto) },
                objects => new EmployeeTreatmentViewModel { WorkResume = (WorkResumeDto)objects[0], HourPackageResume = OrNull((HourPackageResumeDto)objects[1]) },
                new { Ids = idEmployeesList, Start = startDate, End = endDate }, "Split1").ToList();
        }

        /// <summary>
        /// Work resume rows with employee, department, schedule, work information and package
        /// resume; the only* flags keep matching rows, loadDetails fills each employee's absences,
        /// movements, vacations and extra hours.
        /// </summary>
        public List<WorkResumeAggregateDto> GetWorkResumeAggregate(List<Guid> idEmployeesList, DateTime startDate, DateTime endDate, bool onlyFaults, bool onlyExceptions,
            bool onlyExtraHours, bool onlyLateTime, bool onlyAbsences, bool onlyExtraHoursNotApproved, bool loadDetails)
        {
            if (idEmployeesList == null || !idEmployeesList.Any()) {
                return new List<WorkResumeAggregateDto>();
            }

            string query = $@"
                SET DATEFORMAT ymd;
                SELECT w.*, e.idEmployees AS Split1, e.*, d.idDepartment AS Split2, d.*, s.idSchedules AS Split3, s.*,
                    wi.IdWorkInformation AS Split4, wi.*, h.IdHoursPackageResume AS Split5, h.*
                FROM {Table<WorkResumeDto>()} w
                INNER JOIN Employees e ON e.idEmployees = w.IdEmployee
                LEFT JOIN Department d ON d.idDepartment = e.idDepartment
                LEFT JOIN Schedules s ON s.idSchedules = w.IdSchedules
                LEFT JOIN {Table<WorkInformationDto>()} wi ON wi.IdWorkInformation = w.IdWorkInformation
                LEFT JOIN HoursPackageResume h ON h.idEmployee = w.IdEmployee AND CAST(h.Date AS date) = CAST(w.Date AS date) AND h.deletedAt IS NULL
                WHERE w.deletedAt IS NULL AND w.IdEmployee IN @Ids AND w.Date BETWEEN @Start AND @End
                ORDER BY e.number, w.Date";

            List<WorkResumeAggregateDto> list = GenericRepository.QueryMultipleObjects<WorkResumeAggregateDto>(query,
                new[] { typeof(WorkResumeDto), typeof(EmployeeDto), typeof(DepartmentDto), typeof(ScheduleDto), typeof(WorkInformationDto), typeof(HourPackageResumeDto) },
                objects => new WorkResumeAggregateDto {
                    WorkResume = (WorkResumeDto)objects[0],
                    Employee = (EmployeeDto)objects[1],
                    Department = (DepartmentDto)objects[2],
                    Schedule = (ScheduleDto)objects[3],
                    WorkInformation = (WorkInformationDto)objects[4],
                    HoursPackageResume = OrNull((HourPackageResumeDto)objects[5])
                },
                new { Ids = idEmployeesList, Start = startDate, End = endDate }, "Split1,Split2,Split3,Split4,Split5")
                .Where(x => (!onlyFaults || x.WorkResume.Fault) && (!onlyExceptions || x.WorkResume.HasExceptions == 1)
                    && (!onlyExtraHours || x.WorkResume.ExtraHours.TimeOfDay > TimeSpan.Zero) && (!onlyLateTime || x.WorkResume.LateTime.TimeOfDay > TimeSpan.Zero)
                    && (!onlyAbsences || !string.IsNullOrEmpty(x.WorkResume.AbsenceDescription)) && (!onlyExtraHoursNotApproved || !x.WorkResume.ExtraHoursAproved))
                .ToList();

            if (loadDetails) {
                List<AbsenceWithReasonDto> absences = GetAbsencesWithReasonListDto(idEmployeesList, startDate, endDate);
                List<MovementDto> movements = GetMovementListDto(idEmployeesList, startDate, endDate.AddDays(1));
                List<VacationDto> vacations = GetVacationListDto(idEmployeesList, startDate, endDate);
                List<WorkResumeExtraHoursDto> extraHours = GenericRepository.QueryCustom<WorkResumeExtraHoursDto>($@"
                    SELECT x.* FROM {Table<WorkResumeExtraHoursDto>()} x
                    INNER JOIN {Table<WorkResumeDto>()} w ON w.IdWorkResume = x.IdWorkResume
                    WHERE x.deletedAt IS NULL AND w.deletedAt IS NULL AND w.IdEmployee IN @Ids AND w.Date BETWEEN @Start AND @End",
                    new { Ids = idEmployeesList, Start = startDate, End = endDate }).ToList();
                foreach (IGrouping<Guid, WorkResumeAggregateDto> employeeRows in list.GroupBy(x => x.WorkResume.IdEmployee)) {
                    Guid id = employeeRows.Key;
                    HashSet<Guid> resumes = new HashSet<Guid>(employeeRows.Select(x => x.WorkResume.IdWorkResume));
                    List<AbsenceWithReasonDto> employeeAbsences = absences.Where(a => a.Absence.IdEmployees == id).ToList();
                    List<MovementDto> employeeMovements = movements.Where(m => m.IdEmployee == id).ToList();
                    List<VacationDto> employeeVacations = vacations.Where(v => v.IdEmployees == id).ToList();
                    List<WorkResumeExtraHoursDto> employeeExtraHours = extraHours.Where(x => resumes.Contains(x.IdWorkResume)).ToList();
                    foreach (WorkResumeAggregateDto item in employeeRows) {
                        item.Absences = employeeAbsences;
                        item.Moviments = employeeMovements;
                        item.Vacations = employeeVacations;
                        item.WorkResumeExtraHours = employeeExtraHours;
                    }
                }
            }

            return list;
        }

        public List<VacationDto> GetVacationListDto(List<Guid> idEmployeesList, DateTime startDate, DateTime endDate, SchedulePropertiesShowApprovalStateType onlyApproved) =>
            GetVacationListDto(idEmployeesList, (DateTime?)startDate, endDate, onlyApproved == SchedulePropertiesShowApprovalStateType.ApprovedOnly ? 1 : 0);

        private List<EmployeeProfileSchedulesDto> GetEmployeeProfileSchedulesListDtoBatch(List<Guid> idEmployeesList, DateTime startDate, DateTime endDate)
        {
            string query = @"
                SET DATEFORMAT ymd;
                SELECT ep.*, '' AS Split1, pms.*, '' AS Split2, ms.*
                FROM EmployeeProfile ep
                INNER JOIN ProfileMonthSchedules pms ON ep.idProfile = pms.idProfile
                INNER JOIN MonthSchedules ms ON pms.idMonthSchedules = ms.idMonthSchedules
                WHERE ep.deletedAt IS NULL AND pms.deletedAt IS NULL AND ms.deletedAt IS NULL
                  AND ep.idEmployee IN @Ids
                  AND ep.dataInit <= @End AND ep.dataEnd >= @Start
                  AND pms.year * 100 + pms.month BETWEEN @StartMonth AND @EndMonth
                ORDER BY ep.idEmployee, pms.year, pms.month";

            return GenericRepository.QueryMultipleObjects<EmployeeProfileSchedulesDto>(query,
                new[] { typeof(EmployeeProfileDto), typeof(ProfileMonthScheduleDto), typeof(MonthScheduleDto) },
                objects => new EmployeeProfileSchedulesDto {
                    EmployeeProfile = (EmployeeProfileDto)objects[0],
                    ProfileMonthSchedule = (ProfileMonthScheduleDto)objects[1],
                    MonthSchedule = (MonthScheduleDto)objects[2]
                },
                new { Ids = idEmployeesList, Start = startDate, End = endDate, StartMonth = startDate.Year * 100 + startDate.Month, EndMonth = endDate.Year * 100 + endDate.Month },
                "Split1,Split2").ToList();
        }

        #endregion

        #region Home page

        public List<NewDto> GetAllNewDto() => GenericRepository.GetAll<NewDto>().ToList();
        public MailBoxDto GetMailBoxDto(Guid id) => GenericRepository.Get<MailBoxDto>(id);
        public bool UpdateMailBoxDto(MailBoxDto dto) => GenericRepository.Update(dto);
        public EmployeeWarningDto GetEmployeeWarningDto(Guid id) => GenericRepository.Get<EmployeeWarningDto>(id);
        public bool UpdateEmployeeWarningDto(EmployeeWarningDto dto) => GenericRepository.Update(dto);
        public WarningDocumentEmployeeDto GetWarningDocumentEmployeeDto(Guid id) => GenericRepository.Get<WarningDocumentEmployeeDto>(id);
        public bool UpdateWarningDocumentEmployeeDto(WarningDocumentEmployeeDto dto) => GenericRepository.Update(dto);

        #endregion
    }
}
