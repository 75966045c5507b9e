/*
 * Reads and writes the program's time, attendance, access and staff records through
 * GenericRepository, and one cloud account through GenericRepositoryCloud. Most methods either
 * pass a DTO straight to Insert, Update, Delete, Get or GetAll, or build SQL text, bind values as
 * named parameters (lists go through IN @Ids) and turn the rows into lists. Most reads skip rows
 * whose deletedAt is set. Report methods either join several tables in one query and split each
 * row into DTOs at SplitN marker columns, or group rows in memory and fill the hour columns
 * H0..H23 by reflection through PerHour. The methods keep no state between calls.
 */
using DataLayer.Repositories;
using System;
using System.Collections.Generic;
using System.Linq;
using time.track.logic;
using time.track.logic.Dtos;
using time.track.utils.ViewModels;
using time.track.utils.ReportViewModel;

namespace DataLayer
{
    public partial class DataLayerDtos
    {
        /// <summary>
        /// Maps a DTO type to its table name through GenericRepository.Table, so a query names the
        /// table of the type it materialises. The name is spliced into the SQL text, while values
        /// always go through parameters. Several queries below still write table names such as
        /// Employees, Department or Moviments literally, so renaming a table means checking both
        /// forms.
        /// </summary>
        private static string Table<T>() => GenericRepository.Table(typeof(T));

        // A left-joined package resume that is missing comes back with an empty id.
        private static HourPackageResumeDto OrNull(HourPackageResumeDto dto) => dto?.IdHoursPackageResume == Guid.Empty ? null : dto;

        #region Cloud account

        /// <summary>
        /// Reads from the cloud store rather than the local database. Only live rows count. When
        /// several live rows share the ClientId, the first one the database returns is used, and
        /// null comes back when none matches.
        /// </summary>
        public AccountDto GetAccountDto(string clientId)
        {
            string query = $@"SELECT * FROM {Table<AccountDto>()} WHERE deletedAt IS NULL AND ClientId = @ClientId";
            // The anonymous object's ClientId property feeds the @ClientId placeholder. Every
            // query in the class binds its values by this name matching, so a renamed property
            // must be renamed in the SQL too.
            return GenericRepositoryCloud.QueryCustom<AccountDto>(query, new { ClientId = clientId }).FirstOrDefault();
        }

        #endregion

        #region Add / Update / Delete

        /// <summary>
        /// Each biometric or card record of an employee is stored with one Insert. The bool is the
        /// repository's own success result, passed through unchanged. These wrappers leave the
        /// dto's IsNew flag as it is.
        /// </summary>
        public bool AddEmployeeFaceDto(EmployeeFaceDto dto) => GenericRepository.Insert(dto);
        public bool AddEmployeeFaceVisibleLightDto(EmployeeFaceVisibleLightDto dto) => GenericRepository.Insert(dto);
        public bool AddEmployeeFingerPrintDto(EmployeeFingerPrintDto dto) => GenericRepository.Insert(dto);
        public bool AddEmployeeBioPhotoDto(EmployeeBioPhotoDto dto) => GenericRepository.Insert(dto);
        public bool AddEmployeeRfidCardDto(EmployeeRfidCardDto dto) => GenericRepository.Insert(dto);
        /// <summary>
        /// Takes only the card's key and removes the RfidCardDto row with it. The
        /// EmployeeRfidCardDto link inserted by AddEmployeeRfidCardDto is a different type and is
        /// not touched by this call.
        /// </summary>
        public bool DeleteRfidCardDto(Guid idRfidCards) => GenericRepository.Delete<RfidCardDto>(idRfidCards);

        /// <summary>
        /// Movements, approvals, tracking requests, month balances and app versions follow one
        /// pairing. Add inserts a new row and Update writes an existing one back by key, each
        /// returning the repository's bool.
        /// </summary>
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
            // The flag changes only after a successful insert. On failure the dto stays marked
            // new, so a later save still inserts it instead of updating a row that was never
            // stored.
            bool added = GenericRepository.Insert(dto);
            if (added)
                dto.IsNew = false;
            return added;
        }

        /// <summary>
        /// Writes back a resume that is already stored, typically one read with
        /// GetVacationResumeDtoByEmployeeAndYear or one whose IsNew was cleared by
        /// AddVacationResumeDto.
        /// </summary>
        public bool UpdateVacationResumeDto(VacationResumeDto dto) => GenericRepository.Update(dto);

        #endregion

        #region Get all

        /// <summary>
        /// Reads one employee by key with the repository's Get. No deletedAt test is added here, so
        /// whether a deleted employee comes back depends on Get itself.
        /// </summary>
        public EmployeeDto GetEmployeeDto(Guid idEmployees) => GenericRepository.Get<EmployeeDto>(idEmployees);

        /// <summary>
        /// Live employees ordered by number, with the table named literally rather than through
        /// Table&lt;T&gt;. An empty table gives an empty list.
        /// </summary>
        public List<EmployeeDto> GetAllEmployeeDto() =>
            GenericRepository.QueryCustom<EmployeeDto>("SELECT * FROM Employees WHERE deletedAt IS NULL ORDER BY number").ToList();

        /// <summary>
        /// Live departments and cost centers come back sorted by name. Departments use the literal
        /// table name; cost centers use the table of CostCenterDto.
        /// </summary>
        public List<DepartmentDto> GetAllDepartmentDto() =>
            GenericRepository.QueryCustom<DepartmentDto>("SELECT * FROM Department WHERE deletedAt IS NULL ORDER BY name").ToList();

        public List<CostCenterDto> GetAllCostCenterDto() =>
            GenericRepository.QueryCustom<CostCenterDto>($"SELECT * FROM {Table<CostCenterDto>()} WHERE deletedAt IS NULL ORDER BY Name").ToList();

        /// <summary>
        /// Unlike the lists above, vacation configurations and enhancement rules come through
        /// GetAll, with no filter or order added here, so their order is whatever GetAll yields.
        /// </summary>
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
            // The user is turned into an employee at call time. An unresolved user binds
            // Guid.Empty, so a non-admin then gets no departments unless some row holds an empty
            // id.
            return GenericRepository.QueryCustom<DepartmentDto>(query, new { IdEmployee = EmployeeOfUser(idUsers) }).ToList();
        }

        /// <summary>
        /// Same shape and visibility rule as GetDepartmentListDtoByUser, but it filters on the
        /// employees' IdCostCenter. Departments and cost centers therefore follow one rule of who
        /// sees what.
        /// </summary>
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

        /// <summary>
        /// An employee's live superior links in ascending Level order. An employee with no superior
        /// gives an empty list.
        /// </summary>
        public List<EmployeeSuperiorDto> GetEmployeeSuperiorListDtoByEmployee(Guid idEmployee) =>
            GenericRepository.QueryCustom<EmployeeSuperiorDto>($"SELECT * FROM {Table<EmployeeSuperiorDto>()} WHERE deletedAt IS NULL AND IdEmployees = @IdEmployee ORDER BY Level",
                new { IdEmployee = idEmployee }).ToList();

        public List<AptitudeExamEmployeeDto> GetAptitudeExamEmployeeListDto(List<Guid> idEmployeesList) =>
            GenericRepository.QueryCustom<AptitudeExamEmployeeDto>($"SELECT * FROM {Table<AptitudeExamEmployeeDto>()} WHERE deletedAt IS NULL AND IdEmployees IN @Ids ORDER BY ExameDate",
                new { Ids = idEmployeesList }).ToList();

        public List<EmployeeCareerFunctionDto> GetEmployeeCareerFunctionListDto(List<Guid> idEmployeesList) =>
            GenericRepository.QueryCustom<EmployeeCareerFunctionDto>($"SELECT * FROM {Table<EmployeeCareerFunctionDto>()} WHERE deletedAt IS NULL AND IdEmployee IN @Ids ORDER BY StartDate",
                new { Ids = idEmployeesList }).ToList();

        /// <summary>
        /// No ORDER BY is given, so the month balances come back in whatever order the database
        /// returns them.
        /// </summary>
        public List<EmployeeMonthBalanceDto> GetEmployeeMonthBalanceListDtoByEmployees(List<Guid> idEmployeesList) =>
            GenericRepository.QueryCustom<EmployeeMonthBalanceDto>($"SELECT * FROM {Table<EmployeeMonthBalanceDto>()} WHERE deletedAt IS NULL AND IdEmployees IN @Ids",
                new { Ids = idEmployeesList }).ToList();

        /// <summary>
        /// Package rows are read from the HoursPackage table named literally, ordered by Day across
        /// all the listed employees.
        /// </summary>
        public List<HourPackageDto> GetHourPackageListDto(List<Guid> idEmployeesList) =>
            GenericRepository.QueryCustom<HourPackageDto>("SELECT * FROM HoursPackage WHERE deletedAt IS NULL AND idEmployee IN @Ids ORDER BY Day",
                new { Ids = idEmployeesList }).ToList();

        /// <summary>
        /// Both range ends are inclusive because of BETWEEN, so a row dated exactly at endDate is
        /// kept. Unlike GetHourPackageResumeListDtoNotApproved, the range is used exactly as given,
        /// with no shift to day windows.
        /// </summary>
        public List<HourPackageResumeDto> GetHourPackageResumeListDto(List<Guid> idEmployees, DateTime startDate, DateTime endDate) =>
            GenericRepository.QueryCustom<HourPackageResumeDto>("SELECT * FROM HoursPackageResume WHERE deletedAt IS NULL AND idEmployee IN @Ids AND Date BETWEEN @Start AND @End ORDER BY Date",
                new { Ids = idEmployees, Start = startDate, End = endDate }).ToList();

        /// <summary>
        /// At most one live resume per employee and year is expected. If several exist, the first
        /// one returned is used, and null means there is none for that year.
        /// </summary>
        public VacationResumeDto GetVacationResumeDtoByEmployeeAndYear(Guid idEmployee, int year) =>
            GenericRepository.QueryCustom<VacationResumeDto>($"SELECT * FROM {Table<VacationResumeDto>()} WHERE deletedAt IS NULL AND IdEmployee = @IdEmployee AND Year = @Year",
                new { IdEmployee = idEmployee, Year = year }).FirstOrDefault();

        /// <summary>
        /// Matches the movement at exactly that date and time, whether or not it is ignored. The
        /// three-argument overload further down also narrows on the ignored flag.
        /// </summary>
        public MovementDto GetMovementDtoByEmployeeAndDate(Guid idEmployees, DateTime date) =>
            GenericRepository.QueryCustom<MovementDto>("SELECT * FROM Moviments WHERE deletedAt IS NULL AND idEmployee = @IdEmployee AND date = @Date",
                new { IdEmployee = idEmployees, Date = date }).FirstOrDefault();

        /// <summary>
        /// Joins the employee's zone links to the zones and keeps a zone only when both the link
        /// and the zone are live. A zone linked twice to the same employee appears twice.
        /// </summary>
        public List<ZoneDto> GetZoneListDtoByEmployee(Guid idEmployees) =>
            GenericRepository.QueryCustom<ZoneDto>($@"
                SELECT z.* FROM Zones z
                INNER JOIN {Table<EmployeeZoneDto>()} ez ON ez.IdZones = z.idZones
                WHERE z.deletedAt IS NULL AND ez.deletedAt IS NULL AND ez.IdEmployees = @IdEmployees",
                new { IdEmployees = idEmployees }).ToList();

        /// <summary>
        /// Every live AI schedule of the listed employees, whatever its date. The overload further
        /// down that takes a range keeps only dates between its two inclusive ends.
        /// </summary>
        public List<AiScheduleDto> GetAiSchedulesByEmployee(List<Guid> idEmployeesList) =>
            GenericRepository.QueryCustom<AiScheduleDto>($"SELECT * FROM {Table<AiScheduleDto>()} WHERE deletedAt IS NULL AND IdEmployee IN @Ids ORDER BY Date",
                new { Ids = idEmployeesList }).ToList();

        #endregion

        #region By key

        /// <summary>
        /// Only rows whose App column is the literal 'Portal' are read, so a hardware id stored for
        /// any other App value returns null here.
        /// </summary>
        public AppVersionDto GetAppVersionDto(string hardwareId) =>
            GenericRepository.QueryCustom<AppVersionDto>($"SELECT * FROM {Table<AppVersionDto>()} WHERE deletedAt IS NULL AND App = 'Portal' AND HardwareID = @HardwareID",
                new { HardwareID = hardwareId }).FirstOrDefault();

        /// <summary>
        /// Single and list lookups by IdGeneral. The list form fetches the approvals of many
        /// IdGeneral values in one query instead of one call each, and returns an empty list when
        /// none match.
        /// </summary>
        public ApprovalDto GetApprovalDto(Guid idGeneral) =>
            GenericRepository.QueryCustom<ApprovalDto>($"SELECT * FROM {Table<ApprovalDto>()} WHERE deletedAt IS NULL AND IdGeneral = @IdGeneral",
                new { IdGeneral = idGeneral }).FirstOrDefault();

        public List<ApprovalDto> GetApprovalDtoByIdGeneralList(List<Guid> idGeneralList) =>
            GenericRepository.QueryCustom<ApprovalDto>($"SELECT * FROM {Table<ApprovalDto>()} WHERE deletedAt IS NULL AND IdGeneral IN @Ids",
                new { Ids = idGeneralList }).ToList();

        /// <summary>
        /// The first live tracking request with that IdGeneral, or null when there is none.
        /// </summary>
        public TrackingRequestDto GetTrackingRequestDtoByIdGeneral(Guid idGeneral) =>
            GenericRepository.QueryCustom<TrackingRequestDto>($"SELECT * FROM {Table<TrackingRequestDto>()} WHERE deletedAt IS NULL AND IdGeneral = @IdGeneral",
                new { IdGeneral = idGeneral }).FirstOrDefault();

        /// <summary>
        /// The code is compared exactly as stored. When several live tasks share a code, the first
        /// one returned wins.
        /// </summary>
        public TaskManagementDto GetTaskManagementDtoByCode(string code) =>
            GenericRepository.QueryCustom<TaskManagementDto>($"SELECT * FROM {Table<TaskManagementDto>()} WHERE deletedAt IS NULL AND Code = @Code",
                new { Code = code }).FirstOrDefault();

        /// <summary>
        /// The live task links of one zone, unordered. An unknown zone id gives an empty list.
        /// </summary>
        public List<ZoneTaskManagementDto> GetZoneTaskManagementListDtoByZone(Guid idZones) =>
            GenericRepository.QueryCustom<ZoneTaskManagementDto>($"SELECT * FROM {Table<ZoneTaskManagementDto>()} WHERE deletedAt IS NULL AND IdZones = @IdZones",
                new { IdZones = idZones }).ToList();

        /// <summary>
        /// Geofences are read from the ZonesGeofences table named literally, with no ordering, so
        /// point order depends on the database.
        /// </summary>
        public List<ZoneGeofenceDto> GetZoneGeofenceListDtoByZone(Guid idZones) =>
            GenericRepository.QueryCustom<ZoneGeofenceDto>("SELECT * FROM ZonesGeofences WHERE deletedAt IS NULL AND idZones = @IdZones",
                new { IdZones = idZones }).ToList();

        /// <summary>
        /// The live justifications attached to one absence. DeleteAbsencesJustificationDto further
        /// down removes them one key at a time.
        /// </summary>
        public List<AbsencesJustificationDto> GetAbsencesJustificationListDtoByAbsence(Guid idAbsences) =>
            GenericRepository.QueryCustom<AbsencesJustificationDto>($"SELECT * FROM {Table<AbsencesJustificationDto>()} WHERE deletedAt IS NULL AND IdAbsences = @IdAbsences",
                new { IdAbsences = idAbsences }).ToList();

        #endregion

        #region Period lists

        /// <summary>
        /// Ranges here compare the row's date to two inclusive ends. To cover whole days, callers
        /// must pass an end at the day's last moment: an end at a bare date stops at that day's
        /// midnight.
        /// </summary>
        public List<ScheduleChangeDto> GetScheduleChangeListDto(List<Guid> idEmployeesList, DateTime startDate, DateTime endDate) =>
            GenericRepository.QueryCustom<ScheduleChangeDto>(@"
                SELECT * FROM SchedulesChanges
                WHERE deletedAt IS NULL AND idEmployee IN @Ids AND date BETWEEN @Start AND @End
                ORDER BY date", new { Ids = idEmployeesList, Start = startDate, End = endDate }).ToList();

        /// <summary>
        /// A schedule change request involves two employees and is returned when either of them is
        /// listed. A request between two listed employees still appears once, since each row is
        /// tested once.
        /// </summary>
        public List<ScheduleChangeRequestDto> GetScheduleChangeRequestListDto(List<Guid> idEmployeesList, DateTime startDate, DateTime endDate) =>
            GenericRepository.QueryCustom<ScheduleChangeRequestDto>($@"
                SELECT * FROM {Table<ScheduleChangeRequestDto>()}
                WHERE deletedAt IS NULL AND (IdEmployees1 IN @Ids OR IdEmployees2 IN @Ids) AND Date BETWEEN @Start AND @End
                ORDER BY Date", new { Ids = idEmployeesList, Start = startDate, End = endDate }).ToList();

        /// <summary>
        /// This is an overlap test rather than containment. A scale from day 1 to day 10 is
        /// returned for a range from day 8 to day 20, because it starts before the range ends and
        /// ends after the range starts.
        /// </summary>
        public List<EmployeeScaleServiceDto> GetScaleListDto(List<Guid> idEmployeesList, DateTime startDate, DateTime endDate) =>
            GenericRepository.QueryCustom<EmployeeScaleServiceDto>($@"
                SELECT * FROM {Table<EmployeeScaleServiceDto>()}
                WHERE deletedAt IS NULL AND IdEmployees IN @Ids AND StartDate <= @End AND EndDate >= @Start
                ORDER BY StartDate", new { Ids = idEmployeesList, Start = startDate, End = endDate }).ToList();

        /// <summary>The employees' work resumes of the days whose window starts in the period (a row is dated at its day's midnight).</summary>
        public List<WorkResumeDto> GetWorkResumeListDto(List<Guid> idEmployeesList, DateTime startDate, DateTime endDate) =>
            GenericRepository.QueryCustom<WorkResumeDto>($@"
                SELECT * FROM {Table<WorkResumeDto>()}
                WHERE deletedAt IS NULL AND IdEmployee IN @Ids AND Date BETWEEN @Start AND @End
                ORDER BY IdEmployee, Date", new { Ids = idEmployeesList, Start = startDate.Date, End = endDate - startDate.TimeOfDay }).ToList();

        /// <summary>
        /// Extra hours are chosen by their start only. One that starts before the range and runs
        /// into it is left out; one that starts at endDate exactly is kept.
        /// </summary>
        public List<ExtraHourDto> GetExtraHoursListDto(List<Guid> idEmployeesList, DateTime startDate, DateTime endDate) =>
            GenericRepository.QueryCustom<ExtraHourDto>($@"
                SELECT * FROM {Table<ExtraHourDto>()}
                WHERE deletedAt IS NULL AND IdEmployee IN @Ids AND StartDate BETWEEN @Start AND @End
                ORDER BY IdEmployee, StartDate", new { Ids = idEmployeesList, Start = startDate, End = endDate }).ToList();

        /// <summary>
        /// Absences joined with their reason; approvedFilter 1 = approved, 2 = not approved, else all. A period given as one
        /// date (start and end the same, as PanelAbsenceList passes the day's date) is that day's window (its work resume's start
        /// and end of day, as 04:00 to 03:59:59 of the next day), else the calendar day.
        /// </summary>
        public List<AbsenceWithReasonDto> GetAbsencesWithReasonListDto(List<Guid> idEmployeesList, DateTime startDate, DateTime endDate,
            Guid? idReasons = null, int onlyFault = 0, int approvedFilter = 1, SchedulePropertiesShowApprovalStateType? onlyApproved = null)
        {
            // A null or empty list returns at once, before any SQL is built. This saves the round
            // trip and keeps an empty IN list out of the statement.
            if (idEmployeesList == null || !idEmployeesList.Any()) {
                return new List<AbsenceWithReasonDto>();
            }

            // When the enum is ApprovedOnly, approvedFilter is forced to 1 whatever the caller
            // passed. Any other value, null included, leaves approvedFilter as given.
            if (onlyApproved == SchedulePropertiesShowApprovalStateType.ApprovedOnly)
                approvedFilter = 1;

            // Filter 1 needs both approvals. Filter 2 keeps rows missing either one, so an absence
            // approved by the company but not by the superior counts as not approved. Any other
            // number adds no condition.
            string approvedQuery = approvedFilter == 1 ? " AND a.approved = 1 AND a.approvedBySuperior = 1"
                : approvedFilter == 2 ? " AND (a.approved = 0 OR a.approvedBySuperior = 0)" : "";

            // The overlap test keeps absences that start in the range, end in it, or cover its
            // start. An absence from day 1 to day 10 therefore appears for a one-day range on day
            // 5 through the third test. The empty Split1 column marks where the reason's columns
            // begin. The inner join drops any absence whose reason row is missing.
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

            // Only a one-date period looks up a work resume. Because start equals end,
            // GetWorkResumeListDto asks for rows dated exactly at that day's midnight. Only the
            // first resume returned is used, so with several employees that resume's window
            // applies to all of them. With no resume, or with a real range, day stays null.
            WorkResumeDto day = endDate == startDate ? GetWorkResumeListDto(idEmployeesList, startDate, endDate).FirstOrDefault() : null;
            // The bound range is the resume's StartOfDay to EndOfDay when one was found. Otherwise
            // a single date runs from that date to endDate.GetEndDay(), and a real range is used
            // as given. Example: for day D with a 04:00 to 03:59:59 window, an absence starting at
            // 02:00 on D+1 still counts for D.
            return GenericRepository.QueryMultipleObjects<AbsenceWithReasonDto>(query, new[] { typeof(AbsenceDto), typeof(ReasonDto) },
                objects => new AbsenceWithReasonDto { Absence = (AbsenceDto)objects[0], Reason = (ReasonDto)objects[1] },
                new { Ids = idEmployeesList, Start = day?.StartOfDay ?? startDate, End = day?.EndOfDay ?? (endDate == startDate ? endDate.GetEndDay() : endDate), IdReasons = idReasons }, "Split1").ToList();
        }

        /// <summary>
        /// Pairs each live work resume with the live package resume of the same employee and
        /// calendar day; CAST to date ignores the time parts. The left join keeps resumes with no
        /// package, and OrNull turns the empty-id object built for them into null. If two live
        /// packages share a day, that work resume appears once per package.
        /// </summary>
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
            // Returns an empty list before querying when no employees are given, which also spares
            // the four detail queries below.
            if (idEmployeesList == null || !idEmployeesList.Any()) {
                return new List<WorkResumeAggregateDto>();
            }

            // One round trip fetches all six parts. Each SplitN alias repeats the next table's key
            // so the row splitter knows where that DTO starts. Department, schedule, work
            // information and package are left joins, so a resume without them still comes back.
            // Rows come ordered by employee number, then date.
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

            // Only the package part goes through OrNull; the other left-joined parts are cast as
            // the splitter builds them. The only* flags filter in memory after the query, and
            // combine with AND. Example: onlyFaults with onlyLateTime keeps just faulty days whose
            // LateTime has a time of day above zero. ExtraHours and LateTime are read through
            // TimeOfDay, so only their clock part counts.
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

            // Detail lists are fetched once for all employees over the whole range and then shared
            // out in memory, rather than queried per row. The number of extra queries is fixed
            // whatever the row count.
            if (loadDetails) {
                // The absences use the default filters: approved by both sides, any reason. When
                // startDate equals endDate they also follow the one-day window lookup.
                List<AbsenceWithReasonDto> absences = GetAbsencesWithReasonListDto(idEmployeesList, startDate, endDate);
                // Movements are requested with an end one day past endDate, so they reach a day
                // further than the other detail lists.
                List<MovementDto> movements = GetMovementListDto(idEmployeesList, startDate, endDate.AddDays(1));
                List<VacationDto> vacations = GetVacationListDto(idEmployeesList, startDate, endDate);
                // Extra-hour detail rows are reached through their work resume, so they follow the
                // same employee and date filter as the main query but not the only* flags.
                List<WorkResumeExtraHoursDto> extraHours = GenericRepository.QueryCustom<WorkResumeExtraHoursDto>($@"
                    SELECT x.* FROM {Table<WorkResumeExtraHoursDto>()} x
                    INNER JOIN {Table<WorkResumeDto>()} w ON w.IdWorkResume = x.IdWorkResume
                    WHERE x.deletedAt IS NULL AND w.deletedAt IS NULL AND w.IdEmployee IN @Ids AND w.Date BETWEEN @Start AND @End",
                    new { Ids = idEmployeesList, Start = startDate, End = endDate }).ToList();
                // Grouping happens after the only* filters, so an employee whose rows were all
                // filtered out gets no details at all, and no detail query result is used for
                // them.
                foreach (IGrouping<Guid, WorkResumeAggregateDto> employeeRows in list.GroupBy(x => x.WorkResume.IdEmployee)) {
                    Guid id = employeeRows.Key;
                    // Extra hours are matched by the employee's kept work-resume ids, not by
                    // employee id. Those belonging to resumes dropped by the only* filters are
                    // therefore left out of every row.
                    HashSet<Guid> resumes = new HashSet<Guid>(employeeRows.Select(x => x.WorkResume.IdWorkResume));
                    List<AbsenceWithReasonDto> employeeAbsences = absences.Where(a => a.Absence.IdEmployees == id).ToList();
                    List<MovementDto> employeeMovements = movements.Where(m => m.IdEmployee == id).ToList();
                    List<VacationDto> employeeVacations = vacations.Where(v => v.IdEmployees == id).ToList();
                    List<WorkResumeExtraHoursDto> employeeExtraHours = extraHours.Where(x => resumes.Contains(x.IdWorkResume)).ToList();
                    // Every row of one employee receives the same list instances. A change made to
                    // one row's Absences or Moviments list shows up in all of that employee's
                    // rows.
                    foreach (WorkResumeAggregateDto item in employeeRows) {
                        item.Absences = employeeAbsences;
                        item.Moviments = employeeMovements;
                        item.Vacations = employeeVacations;
                        item.WorkResumeExtraHours = employeeExtraHours;
                    }
                }
            }

            // Without loadDetails, Absences, Moviments, Vacations and WorkResumeExtraHours keep
            // whatever WorkResumeAggregateDto sets on its own.
            return list;
        }

        /// <summary>
        /// Maps the enum to the number form: ApprovedOnly becomes 1, and anything else becomes 0,
        /// which falls under "else all". Casting startDate to DateTime? steers the call to the
        /// overload taking nullable dates instead of the DateTime, DateTime, int one below.
        /// </summary>
        public List<VacationDto> GetVacationListDto(List<Guid> idEmployeesList, DateTime startDate, DateTime endDate, SchedulePropertiesShowApprovalStateType onlyApproved) =>
            GetVacationListDto(idEmployeesList, (DateTime?)startDate, endDate, onlyApproved == SchedulePropertiesShowApprovalStateType.ApprovedOnly ? 1 : 0);

        /// <summary>
        /// Fetches, for all employees at once, each live profile assignment overlapping the range
        /// together with its month schedules, split into three DTOs at the empty Split1 and Split2
        /// columns. Months are compared as year*100+month: months 11 of year Y through 2 of Y+1
        /// become Y*100+11 through Y*100+102. Month numbers run 1 to 12, so this keeps calendar
        /// order. A profile covering part of the range still brings every month row inside the
        /// range.
        /// </summary>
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

        /// <summary>The news, each with the name of its type (NewTypeName).</summary>
        public List<NewDto> GetAllNewDto() =>
            GenericRepository.QueryCustom<NewDto>(@"
                SELECT n.IdNews, n.Description, n.IdNewsType, n.Name, t.Name AS NewTypeName, n.Start, n.Stop, n.CreatedAt, n.UpdatedAt, n.DeletedAt
                FROM News n
                LEFT JOIN NewsType t ON t.IdNewsType = n.IdNewsType
                WHERE n.deletedAt IS NULL").ToList();
        /// <summary>
        /// Get/Update pairs by key for mailbox messages, employee warnings and document recipients.
        /// Each Update returns the repository's bool for the object given.
        /// </summary>
        public MailBoxDto GetMailBoxDto(Guid id) => GenericRepository.Get<MailBoxDto>(id);
        public bool UpdateMailBoxDto(MailBoxDto dto) => GenericRepository.Update(dto);
        public EmployeeWarningDto GetEmployeeWarningDto(Guid id) => GenericRepository.Get<EmployeeWarningDto>(id);
        public bool UpdateEmployeeWarningDto(EmployeeWarningDto dto) => GenericRepository.Update(dto);
        public WarningDocumentEmployeeDto GetWarningDocumentEmployeeDto(Guid id) => GenericRepository.Get<WarningDocumentEmployeeDto>(id);
        public bool UpdateWarningDocumentEmployeeDto(WarningDocumentEmployeeDto dto) => GenericRepository.Update(dto);

        #endregion

        #region News

        /// <summary>
        /// News rows are read, inserted, updated and deleted by key. The list with type names is
        /// built by GetAllNewDto above.
        /// </summary>
        public NewDto GetNewDto(Guid idNews) => GenericRepository.Get<NewDto>(idNews);
        public bool AddNewDto(NewDto dto) => GenericRepository.Insert(dto);
        public bool UpdateNewDto(NewDto dto) => GenericRepository.Update(dto);
        public bool DeleteNewDto(Guid idNews) => GenericRepository.Delete<NewDto>(idNews);

        #endregion

        #region Employees

        /// <summary>
        /// Employees are updated and deleted by key through the repository. AddEmployeeDto, further
        /// down, is the matching insert.
        /// </summary>
        public bool UpdateEmployeeDto(EmployeeDto dto) => GenericRepository.Update(dto);
        public bool DeleteEmployeeDto(Guid idEmployees) => GenericRepository.Delete<EmployeeDto>(idEmployees);

        // The changes still waiting for approval.
        public List<EmployeeDataChangedDto> GetEmployeeDataChangedListDto() =>
            GenericRepository.QueryCustom<EmployeeDataChangedDto>($"SELECT * FROM {Table<EmployeeDataChangedDto>()} WHERE DeletedAt IS NULL AND Approved = 0").ToList();
        /// <summary>
        /// Setting Approved to a nonzero value and updating removes the record from
        /// GetEmployeeDataChangedListDto, which lists only Approved = 0.
        /// </summary>
        public bool UpdateEmployeeDataChangedDto(EmployeeDataChangedDto dto) => GenericRepository.Update(dto);
        /// <summary>
        /// Deletes one data-change record by key, whether or not it was approved.
        /// </summary>
        public bool DeleteEmployeeDataChangedDto(Guid idEmployeesDataChanged) => GenericRepository.Delete<EmployeeDataChangedDto>(idEmployeesDataChanged);

        #endregion

        #region Material requests

        /// <summary>
        /// Material requests and their files and messages are stored one row per call. Files and
        /// messages point at their request through IdMaterialRequest.
        /// </summary>
        public MaterialRequestDto GetMaterialRequestDto(Guid idMaterialRequest) => GenericRepository.Get<MaterialRequestDto>(idMaterialRequest);
        public bool AddMaterialRequestDto(MaterialRequestDto dto) => GenericRepository.Insert(dto);
        public bool UpdateMaterialRequestDto(MaterialRequestDto dto) => GenericRepository.Update(dto);
        public bool AddMaterialRequestFileDto(MaterialRequestFileDto dto) => GenericRepository.Insert(dto);
        public bool AddMaterialRequestMessageDto(MaterialRequestMessageDto dto) => GenericRepository.Insert(dto);

        /// <summary>The employees' requests created in the range; status -1 is every status.</summary>
        public List<MaterialRequestDto> GetMaterialRequestListDtoByEmployees(List<Guid> idEmployeesList, DateTime startDate, DateTime endDate, int status)
        {
            // A null or empty employee list gives an empty result without querying.
            if (idEmployeesList == null || !idEmployeesList.Any())
                return new List<MaterialRequestDto>();
            // Both CreatedAt ends are inclusive. The status test is done in SQL, so one statement
            // serves both the -1 every-status case and a single status. The newest request comes
            // first.
            string query = $@"SELECT * FROM {Table<MaterialRequestDto>()} WHERE DeletedAt IS NULL AND IdEmployees IN @Ids
                AND CreatedAt >= @StartDate AND CreatedAt <= @EndDate AND (@Status = -1 OR Status = @Status) ORDER BY CreatedAt DESC";
            return GenericRepository.QueryCustom<MaterialRequestDto>(query, new { Ids = idEmployeesList, StartDate = startDate, EndDate = endDate, Status = status }).ToList();
        }

        /// <summary>
        /// The live files of one request, unordered.
        /// </summary>
        public List<MaterialRequestFileDto> GetMaterialRequestFileListDtoByMaterialRequest(Guid idMaterialRequest) =>
            GenericRepository.QueryCustom<MaterialRequestFileDto>($"SELECT * FROM {Table<MaterialRequestFileDto>()} WHERE DeletedAt IS NULL AND IdMaterialRequest = @Id", new { Id = idMaterialRequest }).ToList();

        /// <summary>
        /// The live messages of one request, oldest first by CreatedAt.
        /// </summary>
        public List<MaterialRequestMessageDto> GetMaterialRequestMessageListDtoByMaterialRequest(Guid idMaterialRequest) =>
            GenericRepository.QueryCustom<MaterialRequestMessageDto>($"SELECT * FROM {Table<MaterialRequestMessageDto>()} WHERE DeletedAt IS NULL AND IdMaterialRequest = @Id ORDER BY CreatedAt", new { Id = idMaterialRequest }).ToList();

        #endregion

        #region Warnings

        /// <summary>
        /// Warnings are read, listed, inserted, updated and deleted by key. GetAllWarningDto uses
        /// GetAll with no filter or order added here.
        /// </summary>
        public WarningDto GetWarningDto(Guid idWarnings) => GenericRepository.Get<WarningDto>(idWarnings);
        public List<WarningDto> GetAllWarningDto() => GenericRepository.GetAll<WarningDto>().ToList();
        public bool AddWarningDto(WarningDto dto) => GenericRepository.Insert(dto);
        public bool UpdateWarningDto(WarningDto dto) => GenericRepository.Update(dto);
        public bool DeleteWarningDto(Guid idWarnings) => GenericRepository.Delete<WarningDto>(idWarnings);

        /// <summary>The warnings the employee created or was sent.</summary>
        public List<WarningDto> GetWarningListDtoByEmployee(Guid idEmployees) =>
            GenericRepository.QueryCustom<WarningDto>($@"SELECT * FROM {Table<WarningDto>()} WHERE DeletedAt IS NULL AND (IdEmployees = @Id
                OR IdWarnings IN (SELECT IdWarnings FROM {Table<EmployeeWarningDto>()} WHERE DeletedAt IS NULL AND IdEmployees = @Id))", new { Id = idEmployees }).ToList();

        /// <summary>
        /// The live recipient links of one warning. Adding and deleting links goes through the two
        /// wrappers below.
        /// </summary>
        public List<EmployeeWarningDto> GetEmployeeWarningListDtoByWarning(Guid idWarnings) =>
            GenericRepository.QueryCustom<EmployeeWarningDto>($"SELECT * FROM {Table<EmployeeWarningDto>()} WHERE DeletedAt IS NULL AND IdWarnings = @Id", new { Id = idWarnings }).ToList();
        public bool AddEmployeeWarningDto(EmployeeWarningDto dto) => GenericRepository.Insert(dto);
        public bool DeleteEmployeeWarningDto(Guid idEmployeeWarnings) => GenericRepository.Delete<EmployeeWarningDto>(idEmployeeWarnings);

        /// <summary>
        /// The live documents of one warning, unordered.
        /// </summary>
        public List<WarningDocumentDto> GetWarningDocumentListDtoByWarning(Guid idWarnings) =>
            GenericRepository.QueryCustom<WarningDocumentDto>($"SELECT * FROM {Table<WarningDocumentDto>()} WHERE DeletedAt IS NULL AND IdWarnings = @Id", new { Id = idWarnings }).ToList();
        /// <summary>Inserts the document; IsNew is cleared so the next save updates it.</summary>
        public bool AddWarningDocumentDto(WarningDocumentDto dto)
        {
            bool added = GenericRepository.Insert(dto);
            if (added)
                dto.IsNew = false;
            return added;
        }
        /// <summary>
        /// Writes a document back by key; use it once AddWarningDocumentDto has cleared IsNew.
        /// </summary>
        public bool UpdateWarningDocumentDto(WarningDocumentDto dto) => GenericRepository.Update(dto);
        public bool DeleteWarningDocumentDto(Guid idWarningsDocuments) => GenericRepository.Delete<WarningDocumentDto>(idWarningsDocuments);

        /// <summary>
        /// The live recipient rows of one warning document, unordered.
        /// </summary>
        public List<WarningDocumentEmployeeDto> GetWarningDocumentEmployeeListDtoByWarningDocument(Guid idWarningsDocuments) =>
            GenericRepository.QueryCustom<WarningDocumentEmployeeDto>($"SELECT * FROM {Table<WarningDocumentEmployeeDto>()} WHERE DeletedAt IS NULL AND IdWarningsDocuments = @Id", new { Id = idWarningsDocuments }).ToList();
        public bool AddWarningDocumentEmployeeDto(WarningDocumentEmployeeDto dto) => GenericRepository.Insert(dto);
        public bool DeleteWarningDocumentEmployeeDto(Guid id) => GenericRepository.Delete<WarningDocumentEmployeeDto>(id);

        #endregion

        #region Superiors

        /// <summary>The employees with their superiors (one row per superior); without superior too unless onlyWithSuperior.</summary>
        public List<EmployeesSuperiorReportViewModel> GetEmployeesSuperiorReportViewModelList(List<Guid> idEmployees, bool onlyWithSuperior) =>
            GenericRepository.QueryCustom<EmployeesSuperiorReportViewModel>(@"SELECT e.Number, e.Name, d.Name AS Department, s.Name AS SuperiorName, es.Level
                FROM Employees e LEFT JOIN Department d ON d.IdDepartment = e.IdDepartment
                LEFT JOIN EmployeesSuperiors es ON es.IdEmployees = e.IdEmployees AND es.DeletedAt IS NULL
                LEFT JOIN Employees s ON s.IdEmployees = es.IdEmployeesSuperior
                WHERE e.IdEmployees IN @Ids" + (onlyWithSuperior ? " AND s.IdEmployees IS NOT NULL" : "") + " ORDER BY e.Name, es.Level", new { Ids = idEmployees }).ToList();

        /// <summary>The subordinates of the given employees, by level.</summary>
        public List<EmployeesSubordinateReportViewModel> GetEmployeesSubordinateReportViewModelList(List<Guid> idEmployees) =>
            GenericRepository.QueryCustom<EmployeesSubordinateReportViewModel>(@"SELECT e.Number, e.Name, s.Number AS SubordinateNumber, s.Name AS SubordinateName, es.Level
                FROM EmployeesSuperiors es INNER JOIN Employees e ON e.IdEmployees = es.IdEmployeesSuperior
                INNER JOIN Employees s ON s.IdEmployees = es.IdEmployees
                WHERE es.DeletedAt IS NULL AND es.IdEmployeesSuperior IN @Ids ORDER BY e.Name, es.Level, s.Name", new { Ids = idEmployees }).ToList();

        #endregion

        /// <summary>Who read / downloaded the documents of the warnings published in the range (only the given employees when any).</summary>
        public List<WarningDocumentEmployeeReportViewModel> GetWarningsDocumentsEmployeesByWarnings(List<Guid> idWarnings, List<Guid> idEmployees, DateTime startDate, DateTime endDate) =>
            GenericRepository.QueryCustom<WarningDocumentEmployeeReportViewModel>(@"SELECT w.Title, d.DocumentName, e.Number, e.Name, de.Readed, de.DateReaded, de.Download, de.DateDownload
                FROM WarningsDocumentsEmployees de INNER JOIN WarningsDocuments d ON d.IdWarningsDocuments = de.IdWarningsDocuments
                INNER JOIN Warnings w ON w.IdWarnings = d.IdWarnings INNER JOIN Employees e ON e.IdEmployees = de.IdEmployees
                WHERE de.DeletedAt IS NULL AND d.DeletedAt IS NULL AND w.IdWarnings IN @Warnings AND w.PublishDate BETWEEN @Start AND @End"
                + (idEmployees.Count > 0 ? " AND de.IdEmployees IN @Employees" : "") + " ORDER BY w.Title, d.DocumentName, e.Name",
                new { Warnings = idWarnings, Employees = idEmployees, Start = startDate, End = endDate }).ToList();

        /// <summary>Per employee, the trainings of the year and their hours added up.</summary>
        public List<TrainingReportViewModel> GetTrainingAccumulatedByYear(List<Guid> idEmployees, int year) =>
            GenericRepository.QueryCustom<TrainingReportViewModel>(@"SELECT e.Number, e.Name, d.Name AS DepartmentName, COUNT(*) AS Trainings, SUM(COALESCE(t.NumberOfHours, 0)) AS NumberOfHours
                FROM Training t INNER JOIN Employees e ON e.IdEmployees = t.IdEmployee LEFT JOIN Department d ON d.IdDepartment = e.IdDepartment
                WHERE t.DeletedAt IS NULL AND t.IdEmployee IN @Ids AND t.DateTraining >= @Start AND t.DateTraining < @End
                GROUP BY e.Number, e.Name, d.Name ORDER BY e.Name", new { Ids = idEmployees, Start = new DateTime(year, 1, 1), End = new DateTime(year + 1, 1, 1) }).ToList();

        #region Count people

        /// <summary>
        /// Stores one manual counter reading for a device. The counting reports below read these
        /// rows as running totals per device and day.
        /// </summary>
        public bool AddCountPeopleManualValueDto(CountPeopleManualValueDto dto) => GenericRepository.Insert(dto);

        /// <summary>The counter values of the zones' devices in the range, newest first (optionally of one device).</summary>
        public List<DashboardCountPeopleDto> GetDashboardCountPeopleListDto(DateTime start, DateTime end, Guid? idDevices, List<Guid> idAccessZones) =>
            GenericRepository.QueryCustom<DashboardCountPeopleDto>(@"
                SET DATEFORMAT ymd;
                SELECT c.IdCountPeopleManualValues AS IdCountPeople, c.IdDevices, azd.IdAccessZones, az.Name AS Zone, d.Name AS Device,
                       c.Date AS RegisterDate, c.NumberEntries AS EntryValue, c.NumberExits AS ExitValue
                FROM CountPeopleManualValues c
                INNER JOIN Devices d ON d.IdDevices = c.IdDevices
                INNER JOIN AccessZonesDevices azd ON azd.IdDevices = c.IdDevices AND azd.DeletedAt IS NULL
                INNER JOIN AccessZones az ON az.IdAccessZones = azd.IdAccessZones
                WHERE c.DeletedAt IS NULL AND c.Date BETWEEN @Start AND @End AND azd.IdAccessZones IN @Zones" +
                (idDevices.HasValue ? " AND c.IdDevices = @IdDevices" : "") + @"
                ORDER BY c.Date DESC", new { Start = start, End = end, Zones = idAccessZones, IdDevices = idDevices }).ToList();

        #endregion

        #region Access reports

        /// <summary>Access movements of the employees in the range (optionally only on the given devices), by number and date.</summary>
        public List<ReportAccessEmployeeMovementsDto> GetReportAccessEmployeeMovementsListDto(List<Guid> idEmployees, DateTime start, DateTime end, List<Guid> idDevices = null) =>
            GenericRepository.QueryCustom<ReportAccessEmployeeMovementsDto>(@"
                SET DATEFORMAT ymd;
                SELECT e.IdEmployees, e.Number, e.Name, d.Name AS DepartmentName, m.Date, dv.Name AS DeviceName
                FROM Moviments m
                INNER JOIN Employees e ON e.IdEmployees = m.IdEmployee
                LEFT JOIN Department d ON d.IdDepartment = e.IdDepartment
                LEFT JOIN Devices dv ON dv.IdDevices = m.Device
                WHERE m.DeletedAt IS NULL AND m.IsAccessMoviment = 1 AND m.IdEmployee IN @Ids AND m.Date BETWEEN @Start AND @End" +
                (idDevices != null ? " AND m.Device IN @Devices" : "") + @"
                ORDER BY e.Number, m.Date", new { Ids = idEmployees, Start = start, End = end, Devices = idDevices }).ToList();

        #endregion

        /// <summary>
        /// Single-row writes by key for package resumes, vacations and absences. The deletes that
        /// follow take only the key.
        /// </summary>
        public bool UpdateHourPackageResumeDto(HourPackageResumeDto dto) => GenericRepository.Update(dto);
        public bool UpdateVacationDto(VacationDto dto) => GenericRepository.Update(dto);
        public bool UpdateAbsenceDto(AbsenceDto dto) => GenericRepository.Update(dto);
        public bool DeleteAbsenceDto(Guid idAbsences) => GenericRepository.Delete<AbsenceDto>(idAbsences);

        /// <summary>The employees' absences in the given state, whatever their dates.</summary>
        public List<AbsenceWithReasonDto> GetAbsencesWithReasonListDto(List<Guid> idEmployeesList, AbsenceStatus status) =>
            GetAbsencesWithReasonListDto(idEmployeesList, new DateTime(1900, 1, 1), new DateTime(9999, 12, 31), approvedFilter: 2);
        public bool DeleteVacationDto(Guid idVacations) => GenericRepository.Delete<VacationDto>(idVacations);

        /// <summary>A day is locked once the employee's work resume of that day is closed.</summary>
        public bool CheckIfDayIsLocked(Guid idEmployee, DateTime date) =>
            GetWorkResumeListDto(new List<Guid> { idEmployee }, date.Date, date.Date.AddDays(1).AddSeconds(-1)).Any(x => x.Closed);

        /// <summary>A day is locked to the employee himself once his work resume of that day is closed to employees.</summary>
        public bool CheckIfDayIsLockedToEmployees(Guid idEmployee, DateTime date) =>
            GetWorkResumeListDto(new List<Guid> { idEmployee }, date.Date, date.Date.AddDays(1).AddSeconds(-1)).Any(x => x.ClosedToEmployees);

        /// <summary>
        /// All live vacation resumes of the listed employees for one year, unordered. This is the
        /// batch form of GetVacationResumeDtoByEmployeeAndYear.
        /// </summary>
        public List<VacationResumeDto> GetVacationResumeListDtoByEmployeeAndYear(List<Guid> idEmployees, int year) =>
            GenericRepository.QueryCustom<VacationResumeDto>($"SELECT * FROM {Table<VacationResumeDto>()} WHERE deletedAt IS NULL AND IdEmployee IN @Ids AND Year = @Year",
                new { Ids = idEmployees, Year = year }).ToList();

        /// <summary>The package resumes not approved yet; the deleted ones too when asked.</summary>
        public List<HourPackageResumeDto> GetHourPackageResumeListDtoToApproveByEmployees(List<Guid> idEmployees, bool showDeleted) =>
            GenericRepository.QueryCustom<HourPackageResumeDto>("SELECT * FROM HoursPackageResume WHERE idEmployee IN @Ids AND Approved = 0" +
                (showDeleted ? "" : " AND deletedAt IS NULL") + " ORDER BY Date", new { Ids = idEmployees }).ToList();

        /// <summary>The package resumes the employees have neither justified nor had rejected (locked).</summary>
        public List<HourPackageResumeDto> GetHourPackageResumeListDtoToJustificationByEmployee(List<Guid> idEmployees) =>
            GenericRepository.QueryCustom<HourPackageResumeDto>("SELECT * FROM HoursPackageResume WHERE deletedAt IS NULL AND idEmployee IN @Ids AND JustificationByEmployee = 0 AND Locked = 0 ORDER BY Date",
                new { Ids = idEmployees }).ToList();

        /// <summary>The employee's messages, the read ones too when asked.</summary>
        public List<MailBoxDto> GetMailBoxListDtoByEmployee(Guid idEmployee, bool showReaded) =>
            GenericRepository.QueryCustom<MailBoxDto>("SELECT * FROM MailBox WHERE deletedAt IS NULL AND IdEmployees = @IdEmployee" +
                (showReaded ? "" : " AND (Readed IS NULL OR Readed <> 1)") + " ORDER BY CreatedAt DESC", new { IdEmployee = idEmployee }).ToList();

        /// <summary>
        /// AI schedules are inserted, updated and deleted by key.
        /// </summary>
        public bool AddAiScheduleDto(AiScheduleDto dto) => GenericRepository.Insert(dto);
        public bool UpdateAiScheduleDto(AiScheduleDto dto) => GenericRepository.Update(dto);
        public bool DeleteAiScheduleDto(Guid id) => GenericRepository.Delete<AiScheduleDto>(id);
        /// <summary>
        /// Both range ends are inclusive, ordered by Date across all the listed employees.
        /// </summary>
        public List<AiScheduleDto> GetAiSchedulesByEmployee(List<Guid> idEmployeesList, DateTime startDate, DateTime endDate) =>
            GenericRepository.QueryCustom<AiScheduleDto>($"SELECT * FROM {Table<AiScheduleDto>()} WHERE deletedAt IS NULL AND IdEmployee IN @Ids AND Date BETWEEN @Start AND @End ORDER BY Date",
                new { Ids = idEmployeesList, Start = startDate, End = endDate }).ToList();
        /// <summary>
        /// Alarms and alerts each have the full set of wrappers by key, plus GetAll lists with no
        /// filter added here.
        /// </summary>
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
        /// <summary>
        /// Break types are inserted, updated and deleted by key.
        /// </summary>
        public bool AddBreakTypeDto(BreakTypeDto dto) => GenericRepository.Insert(dto);
        public bool UpdateBreakTypeDto(BreakTypeDto dto) => GenericRepository.Update(dto);
        public bool DeleteBreakTypeDto(Guid id) => GenericRepository.Delete<BreakTypeDto>(id);
        /// <summary>Inserts the break; IsNew is cleared so the next save updates it.</summary>
        public bool AddBreakDto(BreakDto dto)
        {
            bool added = GenericRepository.Insert(dto);
            if (added)
                dto.IsNew = false;
            return added;
        }
        /// <summary>
        /// Breaks are updated and deleted one at a time. DeleteScheduleBreakDtoBySchedule below
        /// marks all of a schedule's breaks at once.
        /// </summary>
        public bool UpdateBreakDto(BreakDto dto) => GenericRepository.Update(dto);
        public bool DeleteBreakDto(Guid id) => GenericRepository.Delete<BreakDto>(id);
        public List<BreakDto> GetAllBreakDto() => GenericRepository.GetAll<BreakDto>().ToList();
        /// <summary>
        /// Cloud services and their employee links are stored one row per call.
        /// GetCloudServiceEmployeeListDtoByCloudService lists the live links.
        /// </summary>
        public bool AddCloudServiceDto(CloudServiceDto dto) => GenericRepository.Insert(dto);
        public bool UpdateCloudServiceDto(CloudServiceDto dto) => GenericRepository.Update(dto);
        public CloudServiceDto GetCloudServiceDto(Guid id) => GenericRepository.Get<CloudServiceDto>(id);
        public bool AddCloudServiceEmployeeDto(CloudServiceEmployeeDto dto) => GenericRepository.Insert(dto);
        public bool DeleteCloudServiceEmployeeDto(Guid id) => GenericRepository.Delete<CloudServiceEmployeeDto>(id);
        /// <summary>
        /// Departments are inserted and updated by key. Their live lists are read by
        /// GetAllDepartmentDto and GetDepartmentListDtoByUser.
        /// </summary>
        public bool AddDepartmentDto(DepartmentDto dto) => GenericRepository.Insert(dto);
        public bool UpdateDepartmentDto(DepartmentDto dto) => GenericRepository.Update(dto);
        public bool AddEmployeeAlertDto(EmployeeAlertDto dto) => GenericRepository.Insert(dto);
        public bool DeleteEmployeeAlertDto(Guid id) => GenericRepository.Delete<EmployeeAlertDto>(id);
        public bool AddFunctionRoleDto(FunctionRoleDto dto) => GenericRepository.Insert(dto);
        public bool DeleteFunctionRoleDto(Guid id) => GenericRepository.Delete<FunctionRoleDto>(id);
        public List<FunctionRoleDto> GetAllFunctionRoleDto() => GenericRepository.GetAll<FunctionRoleDto>().ToList();
        /// <summary>
        /// Month schedules are written and read by key. Their month links are added with
        /// AddProfileMonthScheduleDto and read back through GetProfileMonthScheduleDtoByProfile.
        /// </summary>
        public bool AddMonthScheduleDto(MonthScheduleDto dto) => GenericRepository.Insert(dto);
        public bool UpdateMonthScheduleDto(MonthScheduleDto dto) => GenericRepository.Update(dto);
        public MonthScheduleDto GetMonthScheduleDto(Guid id) => GenericRepository.Get<MonthScheduleDto>(id);
        public bool AddProfileMonthScheduleDto(ProfileMonthScheduleDto dto) => GenericRepository.Insert(dto);
        public bool AddReasonContingentDto(ReasonContingentDto dto) => GenericRepository.Insert(dto);
        public bool DeleteReasonContingentDto(Guid id) => GenericRepository.Delete<ReasonContingentDto>(id);
        /// <summary>
        /// Reasons and their contingent links are stored one row per call.
        /// </summary>
        public bool AddReasonDto(ReasonDto dto) => GenericRepository.Insert(dto);
        public bool UpdateReasonDto(ReasonDto dto) => GenericRepository.Update(dto);
        public bool AddRoleDto(RoleDto dto) => GenericRepository.Insert(dto);
        public bool UpdateRoleDto(RoleDto dto) => GenericRepository.Update(dto);
        public bool DeleteRoleDto(Guid id) => GenericRepository.Delete<RoleDto>(id);
        /// <summary>
        /// Service scales, their rules and their schedules are each written by key. Their live
        /// lists are read through the two ScaleService list methods at the end of the class.
        /// </summary>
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
        /// <summary>
        /// Schedules are written by key. GetAllScheduleDto uses GetAll; GetScheduleListDtos filters
        /// by department.
        /// </summary>
        public bool AddScheduleDto(ScheduleDto dto) => GenericRepository.Insert(dto);
        public bool UpdateScheduleDto(ScheduleDto dto) => GenericRepository.Update(dto);
        public bool DeleteScheduleDto(Guid id) => GenericRepository.Delete<ScheduleDto>(id);
        public List<ScheduleDto> GetAllScheduleDto() => GenericRepository.GetAll<ScheduleDto>().ToList();
        /// <summary>
        /// Schedule sequences and their elements are written by key. Elements are read back in
        /// Number order.
        /// </summary>
        public bool AddScheduleSequenceDto(ScheduleSequenceDto dto) => GenericRepository.Insert(dto);
        public bool UpdateScheduleSequenceDto(ScheduleSequenceDto dto) => GenericRepository.Update(dto);
        public bool DeleteScheduleSequenceDto(Guid id) => GenericRepository.Delete<ScheduleSequenceDto>(id);
        public ScheduleSequenceDto GetScheduleSequenceDto(Guid id) => GenericRepository.Get<ScheduleSequenceDto>(id);
        public List<ScheduleSequenceDto> GetAllScheduleSequenceDto() => GenericRepository.GetAll<ScheduleSequenceDto>().ToList();
        public bool AddSsElementDto(SsElementDto dto) => GenericRepository.Insert(dto);
        public bool UpdateSsElementDto(SsElementDto dto) => GenericRepository.Update(dto);
        public bool DeleteSsElementDto(Guid id) => GenericRepository.Delete<SsElementDto>(id);
        /// <summary>
        /// Extra-hour types and their per-country rows are written by key. The per-country list is
        /// read in Code order.
        /// </summary>
        public bool AddTypeExtraHourByCountryDto(TypeExtraHourByCountryDto dto) => GenericRepository.Insert(dto);
        public bool UpdateTypeExtraHourByCountryDto(TypeExtraHourByCountryDto dto) => GenericRepository.Update(dto);
        public bool DeleteTypeExtraHourByCountryDto(Guid id) => GenericRepository.Delete<TypeExtraHourByCountryDto>(id);
        public bool AddTypeExtraHourDto(TypeExtraHourDto dto) => GenericRepository.Insert(dto);
        public bool UpdateTypeExtraHourDto(TypeExtraHourDto dto) => GenericRepository.Update(dto);
        public bool DeleteTypeExtraHourDto(Guid id) => GenericRepository.Delete<TypeExtraHourDto>(id);
        /// <summary>
        /// Zones are written and read by key; the employee links come through
        /// GetZoneListDtoByEmployee.
        /// </summary>
        public bool AddZoneDto(ZoneDto dto) => GenericRepository.Insert(dto);
        public bool UpdateZoneDto(ZoneDto dto) => GenericRepository.Update(dto);
        public bool DeleteZoneDto(Guid id) => GenericRepository.Delete<ZoneDto>(id);
        public ZoneDto GetZoneDto(Guid id) => GenericRepository.Get<ZoneDto>(id);
        public List<ZoneDto> GetAllZoneDto() => GenericRepository.GetAll<ZoneDto>().ToList();
        public bool UpdateUserDto(UserDto dto) => GenericRepository.Update(dto);

        private List<T> ListBy<T>(string column, Guid id, string orderBy = "CreatedAt") =>
            GenericRepository.QueryCustom<T>($"SELECT * FROM {Table<T>()} WHERE deletedAt IS NULL AND {column} = @Id ORDER BY {orderBy}", new { Id = id }).ToList();

        /// <summary>
        /// Each of these is a thin ListBy call. The column name given must exist on the type's
        /// table, or the query fails when it runs.
        /// </summary>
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

        /// <summary>
        /// Departments linked to a schedule through live ScheduleDepartment rows, by name. A
        /// department linked twice appears twice.
        /// </summary>
        public List<DepartmentDto> GetDepartmentListDtoBySchedule(Guid idSchedules) =>
            GenericRepository.QueryCustom<DepartmentDto>($@"SELECT d.* FROM Department d INNER JOIN {Table<ScheduleDepartmentDto>()} sd ON sd.IdDepartment = d.IdDepartment
                WHERE d.deletedAt IS NULL AND sd.deletedAt IS NULL AND sd.IdSchedules = @IdSchedules ORDER BY d.Name", new { IdSchedules = idSchedules }).ToList();

        /// <summary>Schedules of the departments, and those of no department.</summary>
        public List<ScheduleDto> GetScheduleListDtos(List<Guid> idDepartmentList) =>
            GenericRepository.QueryCustom<ScheduleDto>($@"SELECT * FROM Schedules s WHERE s.deletedAt IS NULL AND (NOT EXISTS (SELECT 1 FROM {Table<ScheduleDepartmentDto>()} sd WHERE sd.deletedAt IS NULL AND sd.IdSchedules = s.IdSchedules)
                OR EXISTS (SELECT 1 FROM {Table<ScheduleDepartmentDto>()} sd WHERE sd.deletedAt IS NULL AND sd.IdSchedules = s.IdSchedules AND sd.IdDepartment IN @Ids)) ORDER BY s.Name", new { Ids = idDepartmentList }).ToList();

        /// <summary>
        /// Marks every live break of the schedule as deleted in one statement by setting DeletedAt
        /// to the local time now, instead of removing rows. Breaks deleted earlier keep their
        /// earlier DeletedAt. It returns true whatever the statement affected, so a schedule with
        /// no breaks still reports success.
        /// </summary>
        public bool DeleteScheduleBreakDtoBySchedule(Guid idSchedules)
        {
            GenericRepository.Execute($"UPDATE {Table<BreakDto>()} SET DeletedAt = @Now WHERE IdSchedules = @Id AND DeletedAt IS NULL", new { Now = DateTime.Now, Id = idSchedules });
            return true;
        }

        /// <summary>
        /// Both public forms go through DeleteScheduleDepartments. A null department marks all the
        /// schedule's department links deleted; a department id marks only that link.
        /// </summary>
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

        // With onlyEnabled the disabled rows are left out.
        private List<T> GetAllByName<T>(bool onlyEnabled) =>
            GenericRepository.QueryCustom<T>($"SELECT * FROM {Table<T>()} WHERE deletedAt IS NULL{(onlyEnabled ? " AND Enable = 1" : "")} ORDER BY Name").ToList();

        #region Groups

        // With onlyLive the deleted groups are left out.
        public List<GroupDto> GetAllGroupDto(bool onlyLive) =>
            GenericRepository.QueryCustom<GroupDto>($"SELECT * FROM {Table<GroupDto>()}{(onlyLive ? " WHERE deletedAt IS NULL" : "")} ORDER BY Name").ToList();
        public List<GroupEmployeeDto> GetGroupEmployeeListDto(List<Guid> idEmployees) =>
            GenericRepository.QueryCustom<GroupEmployeeDto>($"SELECT * FROM {Table<GroupEmployeeDto>()} WHERE deletedAt IS NULL AND IdEmployees IN @idEmployees", new { idEmployees }).ToList();
        /// <summary>
        /// Group memberships of employees and visitors are inserted and updated one row at a time.
        /// </summary>
        public bool AddGroupEmployeeDto(GroupEmployeeDto dto) => GenericRepository.Insert(dto);
        public bool UpdateGroupEmployeeDto(GroupEmployeeDto dto) => GenericRepository.Update(dto);
        public List<GroupVisitorDto> GetGroupVisitorListDto(List<Guid> idVisitors) =>
            GenericRepository.QueryCustom<GroupVisitorDto>($"SELECT * FROM {Table<GroupVisitorDto>()} WHERE deletedAt IS NULL AND IdVisitors IN @idVisitors", new { idVisitors }).ToList();
        public bool AddGroupVisitorDto(GroupVisitorDto dto) => GenericRepository.Insert(dto);
        public bool UpdateGroupVisitorDto(GroupVisitorDto dto) => GenericRepository.Update(dto);

        #endregion

        #region Sport

        /// <summary>
        /// GetAllByName keeps only Enable = 1 rows when onlyEnabled is set and sorts by Name. Sport
        /// classes, team classes, access zones and access schedules all use it.
        /// </summary>
        public List<SportClassDto> GetAllSportClassDto(bool onlyEnabled) => GetAllByName<SportClassDto>(onlyEnabled);
        /// <summary>
        /// Sport classes and team classes each have the full set of wrappers by key.
        /// </summary>
        public SportClassDto GetSportClassDto(Guid idSportClasses) => GenericRepository.Get<SportClassDto>(idSportClasses);
        public bool AddSportClassDto(SportClassDto dto) => GenericRepository.Insert(dto);
        public bool UpdateSportClassDto(SportClassDto dto) => GenericRepository.Update(dto);
        public bool DeleteSportClassDto(Guid idSportClasses) => GenericRepository.Delete<SportClassDto>(idSportClasses);

        public List<SportTeamClassDto> GetAllSportTeamClassDto(bool onlyEnabled) => GetAllByName<SportTeamClassDto>(onlyEnabled);
        public SportTeamClassDto GetSportTeamClassDto(Guid idSportTeamClasses) => GenericRepository.Get<SportTeamClassDto>(idSportTeamClasses);
        public bool AddSportTeamClassDto(SportTeamClassDto dto) => GenericRepository.Insert(dto);
        public bool UpdateSportTeamClassDto(SportTeamClassDto dto) => GenericRepository.Update(dto);
        public bool DeleteSportTeamClassDto(Guid idSportTeamClasses) => GenericRepository.Delete<SportTeamClassDto>(idSportTeamClasses);

        /// <summary>
        /// The live links between one team class and its sport classes, unordered.
        /// </summary>
        public List<SportTeamClassSportClassDto> GetSportTeamClassSportClassListDtoBySportTeamClass(Guid idSportTeamClasses) =>
            GenericRepository.QueryCustom<SportTeamClassSportClassDto>($"SELECT * FROM {Table<SportTeamClassSportClassDto>()} WHERE deletedAt IS NULL AND IdSportTeamClasses = @IdSportTeamClasses", new { IdSportTeamClasses = idSportTeamClasses }).ToList();
        public bool AddSportTeamClassSportClassDto(SportTeamClassSportClassDto dto) => GenericRepository.Insert(dto);
        public bool UpdateSportTeamClassSportClassDto(SportTeamClassSportClassDto dto) => GenericRepository.Update(dto);
        public bool DeleteSportTeamClassSportClassDto(Guid idSportTeamClassesSportClasses) => GenericRepository.Delete<SportTeamClassSportClassDto>(idSportTeamClassesSportClasses);

        /// <summary>
        /// Access zones use the same enabled-and-named filter as the sport lists.
        /// </summary>
        public List<AccessZoneDto> GetAllAccessZoneDto(bool onlyEnabled) => GetAllByName<AccessZoneDto>(onlyEnabled);

        /// <summary>
        /// Access schedules are listed by name and written by key. GetAllTimeZoneDto returns this
        /// same list.
        /// </summary>
        public List<AccessScheduleDto> GetAllAccessScheduleDto(bool onlyEnabled) => GetAllByName<AccessScheduleDto>(onlyEnabled);
        public bool AddAccessScheduleDto(AccessScheduleDto dto) => GenericRepository.Insert(dto);
        public bool UpdateAccessScheduleDto(AccessScheduleDto dto) => GenericRepository.Update(dto);
        public bool DeleteAccessScheduleDto(Guid idAccessSchedules) => GenericRepository.Delete<AccessScheduleDto>(idAccessSchedules);

        // The access schedules are the time zones the zones and groups name (IdTimeZones).
        public List<AccessScheduleDto> GetAllTimeZoneDto(bool onlyEnabled) => GetAllAccessScheduleDto(onlyEnabled);

        /// <summary>
        /// Zones are read and written by key. Deletion goes through DeleteAccessZoneDto, whose
        /// single | operator always runs both deletes.
        /// </summary>
        public AccessZoneDto GetAccessZoneDto(Guid idAccessZones) => GenericRepository.Get<AccessZoneDto>(idAccessZones);
        public bool AddAccessZoneDto(AccessZoneDto dto) => GenericRepository.Insert(dto);
        public bool UpdateAccessZoneDto(AccessZoneDto dto) => GenericRepository.Update(dto);
        // AccessZoneList passes a zone's id, AccessZoneDetails a device link's id (IdAccessZonesDevices): the row with that key goes.
        public bool DeleteAccessZoneDto(Guid id) => GenericRepository.Delete<AccessZoneDto>(id) | GenericRepository.Delete<AccessZoneDeviceDto>(id);

        /// <summary>
        /// The live device links of one zone, unordered.
        /// </summary>
        public List<AccessZoneDeviceDto> GetAccessZoneDeviceListDtoByAccessZone(Guid idAccessZones) =>
            GenericRepository.QueryCustom<AccessZoneDeviceDto>($"SELECT * FROM {Table<AccessZoneDeviceDto>()} WHERE deletedAt IS NULL AND IdAccessZones = @IdAccessZones", new { IdAccessZones = idAccessZones }).ToList();
        public bool AddAccessZoneDeviceDto(AccessZoneDeviceDto dto) => GenericRepository.Insert(dto);

        #endregion

        #region Visitors and device commands

        // With onlyActive the inactive visitors are left out.
        public List<VisitorDto> GetAllVisitorDto(bool onlyActive) =>
            GenericRepository.QueryCustom<VisitorDto>($"SELECT * FROM {Table<VisitorDto>()} WHERE deletedAt IS NULL{(onlyActive ? " AND Active = 1" : "")} ORDER BY Number").ToList();
        /// <summary>
        /// Visitors are read by key and updated. Creation is not among the wrappers shown here.
        /// </summary>
        public VisitorDto GetVisitorDto(Guid idVisitors) => GenericRepository.Get<VisitorDto>(idVisitors);
        public bool UpdateVisitorDto(VisitorDto dto) => GenericRepository.Update(dto);

        /// <summary>
        /// Inserts one device command row and returns the repository's bool.
        /// </summary>
        public bool AddCommandsDeviceDto(CommandsDeviceDto dto) => GenericRepository.Insert(dto);

        // The visitors holding this card whose requisition is not returned yet.
        public List<ReturnCardDto> GetVisitorUnreturnedCard(string cardNumber) =>
            GenericRepository.QueryCustom<ReturnCardDto>($@"SELECT v.IdVisitors AS IdVisitor, r.IdVisitorCardRequisition, v.Number FROM {Table<VisitorDto>()} v
                JOIN {Table<VisitorCardRequisitionDto>()} r ON r.IdVisitorCardRequisition = v.IdVisitorCardRequisition
                WHERE v.DeletedAt IS NULL AND r.DeletedAt IS NULL AND r.ReturnDate IS NULL AND r.CardNumber = @CardNumber", new { CardNumber = cardNumber }).ToList();
        /// <summary>
        /// Card requisitions are read and updated by key, for example after
        /// GetVisitorUnreturnedCard has found the open requisition of a card.
        /// </summary>
        public VisitorCardRequisitionDto GetVisitorCardRequisitionDto(Guid idVisitorCardRequisition) => GenericRepository.Get<VisitorCardRequisitionDto>(idVisitorCardRequisition);
        public bool UpdateVisitorCardRequisitionDto(VisitorCardRequisitionDto dto) => GenericRepository.Update(dto);
        /// <summary>
        /// The live device rows of one visitor, unordered.
        /// </summary>
        public List<VisitorInDeviceDto> GetVisitorInDeviceListDtoByVisitor(Guid idVisitors) =>
            GenericRepository.QueryCustom<VisitorInDeviceDto>($"SELECT * FROM {Table<VisitorInDeviceDto>()} WHERE deletedAt IS NULL AND IdVisitors = @IdVisitors", new { IdVisitors = idVisitors }).ToList();

        #endregion

        #region Auxiliary tables

        /// <summary>
        /// The auxiliary tables all have the same wrappers by key, each returning the repository's
        /// bool.
        /// </summary>
        public bool AddAcademicDegreeDto(AcademicDegreeDto dto) => GenericRepository.Insert(dto);
        public bool UpdateAcademicDegreeDto(AcademicDegreeDto dto) => GenericRepository.Update(dto);
        public bool DeleteAcademicDegreeDto(Guid id) => GenericRepository.Delete<AcademicDegreeDto>(id);
        public bool AddAptitudeExamDto(AptitudeExamDto dto) => GenericRepository.Insert(dto);
        public bool UpdateAptitudeExamDto(AptitudeExamDto dto) => GenericRepository.Update(dto);
        public bool DeleteAptitudeExamDto(Guid id) => GenericRepository.Delete<AptitudeExamDto>(id);
        public bool AddCareerFunctionDto(CareerFunctionDto dto) => GenericRepository.Insert(dto);
        public bool UpdateCareerFunctionDto(CareerFunctionDto dto) => GenericRepository.Update(dto);
        public bool DeleteCareerFunctionDto(Guid id) => GenericRepository.Delete<CareerFunctionDto>(id);
        public bool AddCityDto(CityDto dto) => GenericRepository.Insert(dto);
        public bool UpdateCityDto(CityDto dto) => GenericRepository.Update(dto);
        public bool DeleteCityDto(Guid id) => GenericRepository.Delete<CityDto>(id);
        public bool AddContingentDto(ContingentDto dto) => GenericRepository.Insert(dto);
        public bool UpdateContingentDto(ContingentDto dto) => GenericRepository.Update(dto);
        public bool DeleteContingentDto(Guid id) => GenericRepository.Delete<ContingentDto>(id);
        public bool AddContractDto(ContractDto dto) => GenericRepository.Insert(dto);
        public bool UpdateContractDto(ContractDto dto) => GenericRepository.Update(dto);
        public bool DeleteContractDto(Guid id) => GenericRepository.Delete<ContractDto>(id);
        public bool AddCostCenterDto(CostCenterDto dto) => GenericRepository.Insert(dto);
        public bool UpdateCostCenterDto(CostCenterDto dto) => GenericRepository.Update(dto);
        public bool DeleteCostCenterDto(Guid id) => GenericRepository.Delete<CostCenterDto>(id);
        public bool AddCountryDto(CountryDto dto) => GenericRepository.Insert(dto);
        public bool UpdateCountryDto(CountryDto dto) => GenericRepository.Update(dto);
        public bool DeleteCountryDto(Guid id) => GenericRepository.Delete<CountryDto>(id);
        /// <summary>
        /// Devices, document types, material request options, movement reasons, nationalities,
        /// operational requirements and skills follow the same wrapper pattern.
        /// </summary>
        public bool AddDeviceDto(DeviceDto dto) => GenericRepository.Insert(dto);
        public bool UpdateDeviceDto(DeviceDto dto) => GenericRepository.Update(dto);
        public bool AddDocumentTypeDto(DocumentTypeDto dto) => GenericRepository.Insert(dto);
        public bool UpdateDocumentTypeDto(DocumentTypeDto dto) => GenericRepository.Update(dto);
        public bool DeleteDocumentTypeDto(Guid id) => GenericRepository.Delete<DocumentTypeDto>(id);
        public bool AddMaterialRequestOptionDto(MaterialRequestOptionDto dto) => GenericRepository.Insert(dto);
        public bool UpdateMaterialRequestOptionDto(MaterialRequestOptionDto dto) => GenericRepository.Update(dto);
        public bool DeleteMaterialRequestOptionDto(Guid id) => GenericRepository.Delete<MaterialRequestOptionDto>(id);
        public bool AddMovimentReasonDto(MovimentReasonDto dto) => GenericRepository.Insert(dto);
        public bool UpdateMovimentReasonDto(MovimentReasonDto dto) => GenericRepository.Update(dto);
        public bool DeleteMovimentReasonDto(Guid id) => GenericRepository.Delete<MovimentReasonDto>(id);
        public bool AddNationalityDto(NationalityDto dto) => GenericRepository.Insert(dto);
        public bool UpdateNationalityDto(NationalityDto dto) => GenericRepository.Update(dto);
        public bool DeleteNationalityDto(Guid id) => GenericRepository.Delete<NationalityDto>(id);
        public bool AddOperationalRequirementDto(OperationalRequirementDto dto) => GenericRepository.Insert(dto);
        public bool UpdateOperationalRequirementDto(OperationalRequirementDto dto) => GenericRepository.Update(dto);
        public bool DeleteOperationalRequirementDto(Guid id) => GenericRepository.Delete<OperationalRequirementDto>(id);
        public bool AddSkillDto(SkillDto dto) => GenericRepository.Insert(dto);
        public bool UpdateSkillDto(SkillDto dto) => GenericRepository.Update(dto);
        public bool DeleteSkillDto(Guid id) => GenericRepository.Delete<SkillDto>(id);

        /// <summary>
        /// Authentication paths are listed through GetAll and deleted by key. Their insert, update
        /// and get are further down.
        /// </summary>
        public List<AuthenticationPathDto> GetAllAuthenticationPathDto() => GenericRepository.GetAll<AuthenticationPathDto>().ToList();
        public bool DeleteAuthenticationPathDto(Guid id) => GenericRepository.Delete<AuthenticationPathDto>(id);

        #endregion

        #region Monthly plans (profiles)

        /// <summary>Inserts the plan; IsNew is cleared so the next save updates it.</summary>
        public bool AddProfileDto(ProfileDto dto)
        {
            bool added = GenericRepository.Insert(dto);
            if (added)
                dto.IsNew = false;
            return added;
        }
        /// <summary>
        /// Writes back a plan by key, once AddProfileDto has cleared IsNew.
        /// </summary>
        public bool UpdateProfileDto(ProfileDto dto) => GenericRepository.Update(dto);
        /// <summary>Deletes the plan unless an employee is given it (EmployeeProfile): false then, which the caller reads as "being used".</summary>
        public bool DeleteProfileDto(Guid id) =>
            !GenericRepository.QueryCustom<Guid>($"SELECT IdEmployeeProfile FROM {Table<EmployeeProfileDto>()} WHERE DeletedAt IS NULL AND IdProfile = @IdProfile", new { IdProfile = id }).Any()
            && GenericRepository.Delete<ProfileDto>(id);
        /// <summary>
        /// Department links of a plan are stored one row per call.
        /// </summary>
        public bool AddProfileDepartmentDto(ProfileDepartmentDto dto) => GenericRepository.Insert(dto);
        public bool DeleteProfileDepartmentDto(Guid id) => GenericRepository.Delete<ProfileDepartmentDto>(id);

        /// <summary>
        /// The live department links of one plan, unordered.
        /// </summary>
        public List<ProfileDepartmentDto> GetProfileDepartmentListDtoByProfile(Guid idProfile)
        {
            string query = $@"SELECT * FROM {Table<ProfileDepartmentDto>()} WHERE DeletedAt IS NULL AND IdProfile = @IdProfile";
            return GenericRepository.QueryCustom<ProfileDepartmentDto>(query, new { IdProfile = idProfile }).ToList();
        }

        #endregion

        #region SMS sent

        /// <summary>
        /// Both SMS lists come through GetAll, with no filter or order added here.
        /// </summary>
        public List<AlertsSMSDto> GetAllAlertsSMSDto() => GenericRepository.GetAll<AlertsSMSDto>().ToList();
        public List<ManualSmsDto> GetAllManualSmsDto() => GenericRepository.GetAll<ManualSmsDto>().ToList();

        #endregion

        #region Users' passwords

        /// <summary>
        /// Password change requests are inserted, updated and read by key.
        /// </summary>
        public bool AddUserPasswordRequestChangeDto(UserPasswordRequestChangeDto dto) => GenericRepository.Insert(dto);
        public bool UpdateUserPasswordRequestChangeDto(UserPasswordRequestChangeDto dto) => GenericRepository.Update(dto);
        public UserPasswordRequestChangeDto GetUserPasswordRequestChangeDto(Guid id) => GenericRepository.Get<UserPasswordRequestChangeDto>(id);

        #endregion

        /// <summary>
        /// Every movement through GetAll with no filter added here. The whole result is loaded into
        /// one list.
        /// </summary>
        public List<MovementDto> GetAllMovementDto() => GenericRepository.GetAll<MovementDto>().ToList();
        /// <summary>
        /// Inserts one vacation. UpdateVacationDto and DeleteVacationDto earlier in the class are
        /// its counterparts.
        /// </summary>
        public bool AddVacationDto(VacationDto dto) => GenericRepository.Insert(dto);

        #region Employees data assignment

        /// <summary>
        /// Each assignment of data to an employee is one Insert. A few of them also have an Update.
        /// </summary>
        public bool AddEmployeeSkillDto(EmployeeSkillDto dto) => GenericRepository.Insert(dto);
        public bool AddEmployeeProofOfLifeDto(EmployeeProofOfLifeDto dto) => GenericRepository.Insert(dto);
        public bool UpdateEmployeeProofOfLifeDto(EmployeeProofOfLifeDto dto) => GenericRepository.Update(dto);
        public List<EmployeeProofOfLifeDto> GetAllEmployeeProofOfLifeDto() => GenericRepository.GetAll<EmployeeProofOfLifeDto>().ToList();
        public bool AddEmployeeScaleServiceDto(EmployeeScaleServiceDto dto) => GenericRepository.Insert(dto);
        public bool AddEmployeeProfileDto(EmployeeProfileDto dto) => GenericRepository.Insert(dto);
        public bool AddEmployeeCareerFunctionDto(EmployeeCareerFunctionDto dto) => GenericRepository.Insert(dto);
        public bool AddEmployeeNotAllowVacationDto(EmployeeNotAllowVacationDto dto) => GenericRepository.Insert(dto);
        public bool AddEmployeeSuperiorDto(EmployeeSuperiorDto dto) => GenericRepository.Insert(dto);
        public bool AddEmployeeTaskManagementDto(EmployeeTaskManagementDto dto) => GenericRepository.Insert(dto);
        public bool AddEmployeeZoneDto(EmployeeZoneDto dto) => GenericRepository.Insert(dto);
        public bool AddEmployeeDocumentTypeDto(EmployeeDocumentTypeDto dto) => GenericRepository.Insert(dto);
        public bool AddEmployeeTypeExtraHourDto(EmployeeTypeExtraHourDto dto) => GenericRepository.Insert(dto);
        public bool UpdateEmployeeTypeExtraHourDto(EmployeeTypeExtraHourDto dto) => GenericRepository.Update(dto);
        public bool AddTrainingDto(TrainingDto dto) => GenericRepository.Insert(dto);
        public bool AddAiEmployeeParameterDto(AiEmployeeParameterDto dto) => GenericRepository.Insert(dto);
        public bool AddAiEmployeeAllowedScheduleDto(AiEmployeeAllowedScheduleDto dto) => GenericRepository.Insert(dto);

        /// <summary>
        /// These lists all go through ByEmployees, which filters on a column named IdEmployees. A
        /// type whose table names the column differently cannot use it.
        /// </summary>
        public List<EmployeeSuperiorDto> GetEmployeeSuperiorListDto(List<Guid> idEmployees) => ByEmployees<EmployeeSuperiorDto>(idEmployees);
        public List<EmployeeTaskManagementDto> GetEmployeeTaskManagementListDto(List<Guid> idEmployees) => ByEmployees<EmployeeTaskManagementDto>(idEmployees);
        public List<EmployeeZoneDto> GetEmployeeZoneListDto(List<Guid> idEmployees) => ByEmployees<EmployeeZoneDto>(idEmployees);
        public List<EmployeeDocumentTypeDto> GetEmployeeDocumentTypeListDto(List<Guid> idEmployees) => ByEmployees<EmployeeDocumentTypeDto>(idEmployees);
        public List<EmployeeTypeExtraHourDto> GetEmployeeTypeExtraHourListDto(List<Guid> idEmployees) => ByEmployees<EmployeeTypeExtraHourDto>(idEmployees);

        /// <summary>
        /// Reads the live rows of the type's table for all the listed employees in one query,
        /// unordered.
        /// </summary>
        private List<T> ByEmployees<T>(List<Guid> idEmployees) =>
            GenericRepository.QueryCustom<T>($"SELECT * FROM {Table<T>()} WHERE deletedAt IS NULL AND IdEmployees IN @Ids", new { Ids = idEmployees }).ToList();

        /// <summary>The rule has no key of its own: one row per rule in EmployeesAutomaticInOut.</summary>
        public bool AddEmployeeAutomaticInOutDto(EmployeeAutomaticInOutDto dto) =>
            GenericRepository.Execute(@"INSERT INTO EmployeesAutomaticInOut (IdEmployeesAutomaticInOut, IdEmployee, AccordingToSchedule, MovimentType, Time, BeginDate, EndDate, DaysToRepeat, LastRun, OnlyAddIfHaveMovements, RandomTime, AddBreakMovements, AddEntryExitMovements, CreatedAt)
                VALUES (@Id, @IdEmployee, @AccordingToSchedule, @MovimentType, @Time, @BeginDate, @EndDate, @DaysToRepeat, @LastRun, @OnlyAddIfHaveMovements, @RandomTime, @AddBreakMovements, @AddEntryExitMovements, GETDATE())",
                new { Id = Guid.NewGuid(), dto.IdEmployee, dto.AccordingToSchedule, dto.MovimentType, dto.Time, dto.BeginDate, dto.EndDate, dto.DaysToRepeat, dto.LastRun, dto.OnlyAddIfHaveMovements, dto.RandomTime, dto.AddBreakMovements, dto.AddEntryExitMovements }) > 0;

        #endregion

        /// <summary>
        /// Vacation configurations, package reason configurations and vacation enhancement rules
        /// are each written by key.
        /// </summary>
        public bool AddVacationConfigurationDto(VacationConfigurationDto dto) => GenericRepository.Insert(dto);
        public bool UpdateVacationConfigurationDto(VacationConfigurationDto dto) => GenericRepository.Update(dto);
        public bool DeleteVacationConfigurationDto(Guid id) => GenericRepository.Delete<VacationConfigurationDto>(id);

        /// <summary>
        /// The package reason configurations come through GetAll with no filter added here.
        /// </summary>
        public List<HourPackageReasonConfigurationDto> GetAllHourPackageReasonConfigurationDto() => GenericRepository.GetAll<HourPackageReasonConfigurationDto>().ToList();
        public bool AddHourPackageReasonConfigurationDto(HourPackageReasonConfigurationDto dto) => GenericRepository.Insert(dto);
        public bool UpdateHourPackageReasonConfigurationDto(HourPackageReasonConfigurationDto dto) => GenericRepository.Update(dto);
        public bool DeleteHourPackageReasonConfigurationDto(Guid id) => GenericRepository.Delete<HourPackageReasonConfigurationDto>(id);

        public bool AddVacationEnhancementRuleDto(VacationEnhancementRuleDto dto) => GenericRepository.Insert(dto);
        public bool UpdateVacationEnhancementRuleDto(VacationEnhancementRuleDto dto) => GenericRepository.Update(dto);
        public bool DeleteVacationEnhancementRuleDto(Guid id) => GenericRepository.Delete<VacationEnhancementRuleDto>(id);

        /// <summary>
        /// Employee pictures are inserted and updated by key.
        /// </summary>
        public bool AddEmployeePictureDto(EmployeePictureDto dto) => GenericRepository.Insert(dto);
        public bool UpdateEmployeePictureDto(EmployeePictureDto dto) => GenericRepository.Update(dto);

        /// <summary>
        /// Inserts one statistics row. GetStatisticListDtoByDate reads back the newest one of a day
        /// by createdAt.
        /// </summary>
        public bool AddStatisticDto(StatisticDto dto) => GenericRepository.Insert(dto);

        /// <summary>
        /// Employees and work resumes are inserted and updated by key. Work resume reads use the
        /// range queries above.
        /// </summary>
        public bool AddEmployeeDto(EmployeeDto dto) => GenericRepository.Insert(dto);
        public bool AddWorkResumeDto(WorkResumeDto dto) => GenericRepository.Insert(dto);
        public bool UpdateWorkResumeDto(WorkResumeDto dto) => GenericRepository.Update(dto);

        /// <summary>The employee's movement at that exact time, among the ignored ones or the others.</summary>
        public MovementDto GetMovementDtoByEmployeeAndDate(Guid idEmployees, DateTime date, bool ignored) =>
            GenericRepository.QueryCustom<MovementDto>("SELECT * FROM Moviments WHERE deletedAt IS NULL AND idEmployee = @IdEmployee AND date = @Date AND ignored = @Ignored",
                new { IdEmployee = idEmployees, Date = date, Ignored = ignored }).FirstOrDefault();

        /// <summary>The last statistics computed on the day (by their creation time); null when none.</summary>
        public StatisticDto GetStatisticListDtoByDate(DateTime date) =>
            GenericRepository.QueryCustom<StatisticDto>($@"
                SET DATEFORMAT ymd;
                SELECT TOP 1 * FROM {Table<StatisticDto>()}
                WHERE deletedAt IS NULL AND createdAt >= @Start AND createdAt < @End
                ORDER BY createdAt DESC", new { Start = date.Date, End = date.Date.AddDays(1) }).FirstOrDefault();

        /// <summary>The alert types (table AlertsType): Name, and the id as Value.</summary>
        public List<GenericDto> GetAlertsTypeListDto() =>
            GenericRepository.QueryCustom<GenericDto>(
                "SELECT Name, CAST(IdAlertsType AS nvarchar(max)) AS Value FROM AlertsType WHERE deletedAt IS NULL ORDER BY Name").ToList();

        /// <summary>The alert e-mails of the employees' alerts sent in the range, by date; the employee's display details are left to the caller.</summary>
        public List<AlertEmailViewModel> GetAlertEmailViewModelList(List<Guid> idEmployeesList, DateTime startDate, DateTime endDate) =>
            GenericRepository.QueryCustom<AlertEmailViewModel>(@"
                SET DATEFORMAT ymd;
                SELECT ea.IdEmployees AS IdEmployee, ae.IdAlertsEmail, ae.IdEmployeesAlerts, ae.IdAlerts, ae.DateSend,
                       ae.EmailsToSend, ae.SubjecToSend, ae.BodyToSend, ae.AttachPath
                FROM AlertsEmail ae
                INNER JOIN EmployeesAlerts ea ON ea.IdEmployeesAlerts = ae.IdEmployeesAlerts
                WHERE ae.deletedAt IS NULL AND ea.IdEmployees IN @Ids AND ae.DateSend BETWEEN @Start AND @End
                ORDER BY ae.DateSend", new { Ids = idEmployeesList, Start = startDate, End = endDate }).ToList();

        /// <summary>The vacations of the period with approvedFilter as a number (1 = approved, 2 = not approved, else all) when the dates are given.</summary>
        public List<VacationDto> GetVacationListDto(List<Guid> idEmployeesList, DateTime startDate, DateTime endDate, int approvedFilter) =>
            GetVacationListDto(idEmployeesList, (DateTime?)startDate, (DateTime?)endDate, approvedFilter);

        /// <summary>
        /// The employees' package hours not approved yet of the days whose window starts in the period: a package row is dated
        /// at the midnight of its day, and a day's window (04:00 to 03:59:59 the next day) holds that one day.
        /// </summary>
        public List<HourPackageResumeDto> GetHourPackageResumeListDtoNotApproved(List<Guid> idEmployees, DateTime startDate, DateTime endDate) =>
            GenericRepository.QueryCustom<HourPackageResumeDto>("SELECT * FROM HoursPackageResume WHERE deletedAt IS NULL AND idEmployee IN @Ids AND Approved = 0 AND Date BETWEEN @Start AND @End ORDER BY Date",
                new { Ids = idEmployees, Start = startDate.Date, End = endDate - startDate.TimeOfDay }).ToList();

        /// <summary>
        /// Removes one absence justification by key. GetAbsencesJustificationListDtoByAbsence lists
        /// the live ones of an absence.
        /// </summary>
        public bool DeleteAbsencesJustificationDto(Guid idAbsencesJustification) => GenericRepository.Delete<AbsencesJustificationDto>(idAbsencesJustification);

        /// <summary>The device brands (table DevicesTypeBrand) by name.</summary>
        public List<DeviceTypeModelDto> GetAllDeviceTypeBrandDto() =>
            GenericRepository.QueryCustom<DeviceTypeModelDto>("SELECT IdDevicesTypeBrand, Name FROM DevicesTypeBrand WHERE deletedAt IS NULL ORDER BY Name").ToList();

        /// <summary>The device models (table DevicesTypeModel), each with its brand, by name.</summary>
        public List<DeviceTypeModelDto> GetAllDeviceTypeModelDto() =>
            GenericRepository.QueryCustom<DeviceTypeModelDto>("SELECT IdDevicesTypeModel, IdDevicesTypeBrand, Name, DeviceType FROM DevicesTypeModel WHERE deletedAt IS NULL ORDER BY Name").ToList();

        /// <summary>
        /// Authentication paths are inserted, updated and read by key.
        /// </summary>
        public bool AddAuthenticationPathDto(AuthenticationPathDto dto) => GenericRepository.Insert(dto);
        public bool UpdateAuthenticationPathDto(AuthenticationPathDto dto) => GenericRepository.Update(dto);
        public AuthenticationPathDto GetAuthenticationPathDto(Guid id) => GenericRepository.Get<AuthenticationPathDto>(id);

        /// <summary>The changes of the employees' data made in the range, by employee number and date.</summary>
        public List<EmployeeChangeHistory> GetEmployeeChangeHistoryDto(List<Guid> idEmployees, DateTime startDate, DateTime endDate) =>
            GenericRepository.QueryCustom<EmployeeChangeHistory>(@"SELECT e.Number, e.Name AS EmployeeName, c.Name, c.OldValue, c.Value, c.Approved, c.CreatedAt
                FROM EmployeesDataChanged c INNER JOIN Employees e ON e.IdEmployees = c.IdEmployees
                WHERE c.DeletedAt IS NULL AND c.IdEmployees IN @Ids AND c.CreatedAt BETWEEN @Start AND @End
                ORDER BY e.Number, c.CreatedAt", new { Ids = idEmployees, Start = startDate, End = endDate }).ToList();

        /// <summary>The employees' schedule changes of days in the range, with the schedules before and after.</summary>
        public List<ScheduleChangesReportViewModel> GetScheduleChangesReportViewModelList(List<Guid> idEmployees, DateTime startDate, DateTime endDate) =>
            GenericRepository.QueryCustom<ScheduleChangesReportViewModel>(@"SELECT e.Number, e.Name, c.Date, b.Name AS ScheduleBefore, a.Name AS ScheduleAfter, c.Status
                FROM SchedulesChanges c INNER JOIN Employees e ON e.IdEmployees = c.IdEmployee
                LEFT JOIN Schedules b ON b.IdSchedules = c.idScheduleBefore LEFT JOIN Schedules a ON a.IdSchedules = c.idScheduleAfter
                WHERE c.DeletedAt IS NULL AND c.IdEmployee IN @Ids AND c.Date BETWEEN @Start AND @End
                ORDER BY e.Number, c.Date", new { Ids = idEmployees, Start = startDate, End = endDate }).ToList();

        /// <summary>The listed employees (deleted ones left out) by number, each made into a report row with its department's name.</summary>
        public List<T> GetEmployeesReportRows<T>(List<Guid> idEmployees, Func<EmployeeDto, string, T> row)
        {
            // All departments, deleted ones included, are read once into a map from id to name. An
            // employee whose department row is marked deleted still shows its name, and each
            // employee costs one dictionary lookup instead of a join. ToDictionary throws if two
            // rows share an IdDepartment.
            var departments = GenericRepository.QueryCustom<DepartmentDto>($"SELECT * FROM {Table<DepartmentDto>()}").ToDictionary(d => d.IdDepartment, d => d.Name);
            // Employees come in Number order. One whose department id is not in the map gets an
            // empty string, and the row factory builds each report row from the employee and that
            // name.
            return GenericRepository.QueryCustom<EmployeeDto>($"SELECT * FROM {Table<EmployeeDto>()} WHERE DeletedAt IS NULL AND IdEmployees IN @Ids ORDER BY Number", new { Ids = idEmployees })
                .Select(e => row(e, departments.TryGetValue(e.IdDepartment, out string name) ? name : "")).ToList();
        }

        /// <summary>The register of the listed employees: number, name, department, profession, birth and admission dates, address.</summary>
        public List<RegisterEmployeesReportViewModel> GetRegisterEmployeesReport(List<Guid> idEmployees) =>
            GetEmployeesReportRows(idEmployees, (e, department) => new RegisterEmployeesReportViewModel
            {
                Number = e.Number, Name = e.Name, DepartmentName = department, Profession = e.Profession, DateBirth = e.DateBirth,
                JoinDate = e.JoinDateDecrypt == DateTime.MinValue ? (DateTime?)null : e.JoinDateDecrypt, Address = e.AddressDecrypt
            });

        #region Access, device and zone reports

        /// <summary>All access movements of the employees in the range, on every device, with the access zone of the device, by number and date.</summary>
        public List<ReportAccessMovementsDto> GetReportAccessMovementsListDto(List<Guid> idEmployees, DateTime start, DateTime end) =>
            GenericRepository.QueryCustom<ReportAccessMovementsDto>(@"
                SET DATEFORMAT ymd;
                SELECT e.IdEmployees, e.Number, e.Name, d.Name AS DepartmentName, m.Date, dv.Name AS DeviceName,
                       (SELECT MIN(az.Name) FROM AccessZonesDevices azd INNER JOIN AccessZones az ON az.IdAccessZones = azd.IdAccessZones
                        WHERE azd.IdDevices = m.Device AND azd.DeletedAt IS NULL) AS ZoneName
                FROM Moviments m
                INNER JOIN Employees e ON e.IdEmployees = m.IdEmployee
                LEFT JOIN Department d ON d.IdDepartment = e.IdDepartment
                LEFT JOIN Devices dv ON dv.IdDevices = m.Device
                WHERE m.DeletedAt IS NULL AND m.IsAccessMoviment = 1 AND m.IdEmployee IN @Ids AND m.Date BETWEEN @Start AND @End
                ORDER BY e.Number, m.Date", new { Ids = idEmployees, Start = start, End = end }).ToList();

        /// <summary>
        /// Who is inside: each employee (and, when asked, each visitor) whose last access movement in the range was
        /// on one of the devices, with that movement; a visitor's movements carry his IdVisitors as the employee.
        /// </summary>
        public List<ReportAccessEvacuationDto> GetReportAccessEvacuationListDto(List<Guid> idEmployees, DateTime start, DateTime end, List<Guid> idDevices, bool includeVisitors) =>
            GenericRepository.QueryCustom<ReportAccessEvacuationDto>(@"
                SET DATEFORMAT ymd;
                SELECT m.IdEmployee AS IdEmployees, COALESCE(e.Number, v.Number) AS Number, COALESCE(e.Name, v.Name) AS Name,
                       COALESCE(d.Name, CASE WHEN v.IdVisitors IS NULL THEN NULL ELSE @Visitors END) AS DepartmentName, m.Date, dv.Name AS DeviceName
                FROM Moviments m
                LEFT JOIN Employees e ON e.IdEmployees = m.IdEmployee
                LEFT JOIN Department d ON d.IdDepartment = e.IdDepartment
                LEFT JOIN Visitors v ON v.IdVisitors = m.IdEmployee
                LEFT JOIN Devices dv ON dv.IdDevices = m.Device
                WHERE m.DeletedAt IS NULL AND m.IsAccessMoviment = 1 AND m.Device IN @Devices AND m.Date BETWEEN @Start AND @End
                  AND (m.IdEmployee IN @Ids" + (includeVisitors ? " OR v.IdVisitors IS NOT NULL" : "") + @")
                  AND m.Date = (SELECT MAX(l.Date) FROM Moviments l WHERE l.IdEmployee = m.IdEmployee AND l.DeletedAt IS NULL AND l.IsAccessMoviment = 1 AND l.Date BETWEEN @Start AND @End)
                ORDER BY Name", new { Ids = idEmployees, Start = start, End = end, Devices = idDevices, Visitors = time.track.resources.Resources.Localization.Resx.Visitors }).ToList();

        /// <summary>The access movements made on the devices in the range, of employees and visitors, by device and date.</summary>
        public List<ReportAccessDeviceMovementsDto> GetReportAccessDeviceMovementsListDto(List<Guid> idDevices, DateTime start, DateTime end) =>
            GenericRepository.QueryCustom<ReportAccessDeviceMovementsDto>(@"
                SET DATEFORMAT ymd;
                SELECT dv.IdDevices, dv.Name AS DeviceName, COALESCE(e.Number, v.Number) AS Number, COALESCE(e.Name, v.Name) AS Name, d.Name AS DepartmentName, m.Date
                FROM Moviments m
                INNER JOIN Devices dv ON dv.IdDevices = m.Device
                LEFT JOIN Employees e ON e.IdEmployees = m.IdEmployee
                LEFT JOIN Department d ON d.IdDepartment = e.IdDepartment
                LEFT JOIN Visitors v ON v.IdVisitors = m.IdEmployee
                WHERE m.DeletedAt IS NULL AND m.IsAccessMoviment = 1 AND m.Device IN @Devices AND m.Date BETWEEN @Start AND @End
                ORDER BY dv.Name, m.Date", new { Devices = idDevices, Start = start, End = end }).ToList();

        /// <summary>
        /// The access movements on the devices counted per device, day and hour of the day (H0..H23) and in all;
        /// filter 1 counts only employees' movements, 2 only visitors', any other value all of them.
        /// </summary>
        public List<ReportAccessDeviceHourDto> GetReportAccessDeviceHourListDto(List<Guid> idDevices, DateTime start, DateTime end, int filter)
        {
            // Only the device, its name and the date are selected. Filter 1 keeps movements whose
            // IdEmployee is an employee's id, and filter 2 those whose IdEmployee is a visitor's
            // id, since visitor movements store the visitor id in that column. The subqueries do
            // not test deletedAt, so movements of deleted people count too.
            var rows = GenericRepository.QueryCustom<ReportAccessDeviceMovementsDto>(@"
                SET DATEFORMAT ymd;
                SELECT dv.IdDevices, dv.Name AS DeviceName, m.Date
                FROM Moviments m
                INNER JOIN Devices dv ON dv.IdDevices = m.Device
                WHERE m.DeletedAt IS NULL AND m.IsAccessMoviment = 1 AND m.Device IN @Devices AND m.Date BETWEEN @Start AND @End" +
                (filter == 1 ? " AND m.IdEmployee IN (SELECT IdEmployees FROM Employees)" : filter == 2 ? " AND m.IdEmployee IN (SELECT IdVisitors FROM Visitors)" : ""),
                new { Devices = idDevices, Start = start, End = end });
            // Rows are grouped by device name and calendar day, so two devices sharing a name fall
            // into one row. Groups come sorted by name, then by day.
            return rows.GroupBy(r => new { r.DeviceName, r.Date.Date }).OrderBy(g => g.Key.DeviceName).ThenBy(g => g.Key.Date).Select(g =>
            {
                // Total is the number of movements in that device-day. Each movement then adds 1
                // to the hour it falls in.
                var dto = new ReportAccessDeviceHourDto { DeviceName = g.Key.DeviceName, Date = g.Key.Date, Total = g.Count() };
                // Example: movements at 08:10, 08:50 and 17:05 give Total 3, H8 = 2 and H17 = 1.
                // Hours with no movement keep the dto's default.
                return PerHour(dto, g.Select(r => (r.Date, 1)));
            }).ToList();
        }

        /// <summary>Sets the dto's H0..H23 to the sums of the values at each hour of the day.</summary>
        private static T PerHour<T>(T dto, IEnumerable<(DateTime date, int value)> values)
        {
            // Values are grouped by clock hour 0..23, and each sum is written by reflection to the
            // property named H plus the hour. T must have public settable H0..H23 properties that
            // accept an int: a missing one makes GetProperty return null and SetValue throw.
            foreach (var hour in values.GroupBy(v => v.date.Hour))
                typeof(T).GetProperty("H" + hour.Key).SetValue(dto, hour.Sum(v => v.value));
            // The same instance is returned, so callers can build and fill a row in one
            // expression.
            return dto;
        }

        /// <summary>
        /// The people counted on the devices in the range (filter 0 the entries, 1 the exits): a device's counter values
        /// run up through its day, so each value counts the people since the device's previous value of that day.
        /// </summary>
        private List<(Guid IdDevices, string DeviceName, DateTime Date, int Value)> CountPeopleValues(List<Guid> idDevices, DateTime start, DateTime end, int filter) =>
            GenericRepository.QueryCustom<(Guid, string, DateTime, int)>(@"
                SET DATEFORMAT ymd;
                SELECT c.IdDevices, d.Name, c.Date, " + (filter == 1 ? "c.NumberExits" : "c.NumberEntries") + @"
                FROM CountPeopleManualValues c INNER JOIN Devices d ON d.IdDevices = c.IdDevices
                WHERE c.DeletedAt IS NULL AND c.IdDevices IN @Devices AND c.Date BETWEEN @Start AND @End
                ORDER BY d.Name, c.Date", new { Devices = idDevices, Start = start, End = end })
            .GroupBy(v => new { v.Item1, v.Item3.Date })
            .SelectMany(day => day.Select((v, i) => (v.Item1, v.Item2, v.Item3, v.Item4 - (i == 0 ? 0 : day.ElementAt(i - 1).Item4)))).ToList();

        /// <summary>The people counted per device and hour of the day over the range (filter 0 entries, 1 exits), with their total.</summary>
        public List<ReportCountPeopleDto> GetReportCountPeopleListDto(List<Guid> idDevices, DateTime start, DateTime end, int filter) =>
            CountPeopleValues(idDevices, start, end, filter).GroupBy(v => v.DeviceName)
                .Select(g => PerHour(new ReportCountPeopleDto { DeviceName = g.Key, Total = g.Sum(v => v.Value) }, g.Select(v => (v.Date, v.Value)))).ToList();

        /// <summary>The people counted on all the devices per day and hour of the day (filter 0 entries, 1 exits), a row a day with its total.</summary>
        public List<ReportCountPeopleDto> GetReportCountPeopleByDayListDto(List<Guid> idDevices, DateTime start, DateTime end, int filter) =>
            CountPeopleValues(idDevices, start, end, filter).GroupBy(v => v.Date.Date).OrderBy(g => g.Key)
                .Select(g => PerHour(new ReportCountPeopleDto { DeviceName = g.Key.ToString("yyyy-MM-dd"), Total = g.Sum(v => v.Value) }, g.Select(v => (v.Date, v.Value)))).ToList();

        /// <summary>
        /// The zones' occupation through the range: a row at each counter value of a zone's device, the people inside
        /// (the day's entries less exits of all the zone's devices so far) against the zone's capacity, until the next
        /// value; status 1 (full) once the people inside reach the capacity, else 0 (free).
        /// </summary>
        public List<ReportAccessZonesCapacityDto> GetReportAccessZonesCapacityListDto(List<Guid> idAccessZones, DateTime start, DateTime end)
        {
            // Each row is one counter reading of one device in one zone; a device linked to
            // several selected zones appears once per zone. The range here is half-open, with the
            // start included and the end excluded. Rows are ordered by zone name, then time.
            var values = GenericRepository.QueryCustom<(string, int, Guid, DateTime, int, int)>(@"
                SET DATEFORMAT ymd;
                SELECT az.Name, az.MaxCapacity, c.IdDevices, c.Date, c.NumberEntries, c.NumberExits
                FROM CountPeopleManualValues c
                INNER JOIN AccessZonesDevices azd ON azd.IdDevices = c.IdDevices AND azd.DeletedAt IS NULL
                INNER JOIN AccessZones az ON az.IdAccessZones = azd.IdAccessZones
                WHERE c.DeletedAt IS NULL AND azd.IdAccessZones IN @Zones AND c.Date >= @Start AND c.Date < @End
                ORDER BY az.Name, c.Date", new { Zones = idAccessZones, Start = start, End = end }).ToList();
            // The rows of all zones and days go into one list in reading order, which the
            // look-back on the last row below depends on.
            var rows = new List<ReportAccessZonesCapacityDto>();
            // Grouping by zone name and calendar day restarts the count each day, in line with
            // counters that run up through a day.
            foreach (var day in values.GroupBy(v => new { v.Item1, v.Item4.Date }))
            {
                // inside holds, per device, its latest entries minus exits of the day. A reading
                // replaces the device's previous figure rather than adding to it, because the
                // counters are running totals.
                var inside = new Dictionary<Guid, int>();
                foreach (var v in day)
                {
                    // Example: device A reads 10 in and 4 out, then device B reads 3 in and 0 out.
                    // inside becomes A=6 and B=3, so people is 9.
                    inside[v.Item3] = v.Item5 - v.Item6;
                    int people = inside.Values.Sum();
                    // Before the new row is added, the previous row of the same zone and day gets
                    // UpdatedAt set to this reading's time, so each row spans from its reading to
                    // the next. A day's last row keeps UpdatedAt equal to CreatedAt.
                    if (rows.Count > 0 && rows[rows.Count - 1].Name == v.Item1 && rows[rows.Count - 1].CreatedAt.Date == v.Item4.Date)
                        rows[rows.Count - 1].UpdatedAt = v.Item4;
                    // Status is 1 once people reach MaxCapacity: with capacity 9 and 9 people
                    // inside, the zone reads full. A capacity of zero reads full whenever people
                    // is zero or more.
                    rows.Add(new ReportAccessZonesCapacityDto
                    {
                        Name = v.Item1, ActualMaxCapacity = v.Item2, ActualCapacity = people, CreatedAt = v.Item4, UpdatedAt = v.Item4,
                        Status = people >= v.Item2 ? 1 : 0,
                        StatusText = people >= v.Item2 ? time.track.resources.Resources.Localization.Resx.Full : time.track.resources.Resources.Localization.Resx.Free
                    });
                }
            }
            // Rows of different zones and days follow one another in the grouping order, each day
            // starting from an empty inside map.
            return rows;
        }

        #endregion

        /// <summary>The service scales the employees are on for some of the range (started by its end, not ended before its start), by employee number and start.</summary>
        public List<ScaleReportViewModel> GetScaleReportViewModelList(List<Guid> idEmployees, DateTime startDate, DateTime endDate) =>
            GenericRepository.QueryCustom<ScaleReportViewModel>(@"SELECT e.Number, e.Name, d.Name AS DepartmentName, s.Name AS Scale, es.StartDate, es.EndDate
                FROM EmployeesScaleServices es INNER JOIN Employees e ON e.IdEmployees = es.IdEmployees
                INNER JOIN ScalesServices s ON s.Id_ScalesServices = es.Id_ScalesServices LEFT JOIN Department d ON d.IdDepartment = e.IdDepartment
                WHERE es.DeletedAt IS NULL AND es.IdEmployees IN @Ids AND es.StartDate <= @End AND es.EndDate >= @Start
                ORDER BY e.Number, es.StartDate", new { Ids = idEmployees, Start = startDate, End = endDate }).ToList();

        /// <summary>
        /// The access schedules assigned, by option: 0 the employees' schedules, 1 the enabled employees without one,
        /// 2 the visitors' schedules, 3 the active visitors without one; by name.
        /// </summary>
        public List<AccessScheduleConsultDto> GetAccessScheduleConsultListDto(int option)
        {
            // Options 2 and 3 read visitors, and 0 and 1 read employees. The option's parity then
            // picks the query shape.
            bool visitors = option >= 2;
            // Only active visitors or enabled employees are considered, in both shapes.
            string people = visitors ? "SELECT IdVisitors AS Id, Number, Name FROM Visitors WHERE DeletedAt IS NULL AND Active = 1"
                : "SELECT IdEmployees AS Id, Number, Name FROM Employees WHERE DeletedAt IS NULL AND Enable = 1";
            // Both schedule subqueries call the person column Id, so one outer SQL text fits
            // employees and visitors alike.
            string schedules = visitors ? "SELECT IdVisitors AS Id, IdTimeZones, StartDate, EndDate FROM TimeZonesVisitorsSchedules WHERE DeletedAt IS NULL"
                : "SELECT IdEmployees AS Id, IdTimeZones, StartDate, EndDate FROM TimeZonesEmployeesSchedules WHERE DeletedAt IS NULL";
            // Even options list each person with each live schedule row, so someone with two
            // schedules appears twice and someone with none is absent. The left join keeps rows
            // whose IdTimeZones matches no access schedule, with AccessSchedule null. Odd options
            // keep people with no live schedule row at all. Example: option 3 lists active
            // visitors who have no live row in TimeZonesVisitorsSchedules.
            string query = option % 2 == 0
                ? $@"SELECT p.Id, p.Number, p.Name, a.Name AS AccessSchedule, t.StartDate, t.EndDate FROM ({people}) p
                    INNER JOIN ({schedules}) t ON t.Id = p.Id LEFT JOIN AccessSchedules a ON a.IdAccessSchedules = t.IdTimeZones ORDER BY p.Name, t.StartDate"
                : $"SELECT p.Id, p.Number, p.Name FROM ({people}) p WHERE p.Id NOT IN (SELECT Id FROM ({schedules}) t) ORDER BY p.Name";
            // No parameters are bound: the option only chooses among fixed SQL texts.
            return GenericRepository.QueryCustom<AccessScheduleConsultDto>(query).ToList();
        }

        /// <summary>The service scale's schedules (not deleted).</summary>
        public List<ScaleServiceScheduleDto> GetScaleServiceScheduleListDtoByScaleService(Guid idScalesServices) =>
            GenericRepository.QueryCustom<ScaleServiceScheduleDto>($"SELECT * FROM {Table<ScaleServiceScheduleDto>()} WHERE DeletedAt IS NULL AND Id_ScalesServices = @Id ORDER BY CreatedAt", new { Id = idScalesServices }).ToList();

        /// <summary>The service scale's rules (not deleted).</summary>
        public List<ScaleServiceRuleDto> GetScaleServiceRuleListDtoByScaleService(Guid idScalesServices) =>
            GenericRepository.QueryCustom<ScaleServiceRuleDto>($"SELECT * FROM {Table<ScaleServiceRuleDto>()} WHERE DeletedAt IS NULL AND IdScalesServices = @Id ORDER BY CreatedAt", new { Id = idScalesServices }).ToList();

        /// <summary>
        /// Time-zone schedules of employees, groups and visitors are inserted one row per call.
        /// GetAccessScheduleConsultListDto reads the employee and visitor tables back.
        /// </summary>
        public bool AddTimeZoneEmployeeScheduleDto(TimeZoneEmployeeScheduleDto dto) => GenericRepository.Insert(dto);
        public bool AddTimeZoneGroupScheduleDto(TimeZoneGroupScheduleDto dto) => GenericRepository.Insert(dto);
        public bool AddTimeZoneVisitorScheduleDto(TimeZoneVisitorScheduleDto dto) => GenericRepository.Insert(dto);

        /// <summary>The employees' expenses dated in the range, by date; with a status of 0 to 2 (pending, approved, refused) only those in it.</summary>
        public List<ExpenseWithApprovalsDto> GetExpenseListDto(List<Guid> idEmployees, DateTime startDate, DateTime endDate, int status) =>
            GenericRepository.QueryCustom<ExpenseWithApprovalsDto>(@"SELECT IdExpenses, IdEmployees, Date, Description, Value, ISNULL(Status, 0) AS Status, ApprovalDate FROM Expenses
                WHERE DeletedAt IS NULL AND IdEmployees IN @Ids AND Date BETWEEN @Start AND @End" + (status >= 0 && status <= 2 ? " AND ISNULL(Status, 0) = @Status" : "") + " ORDER BY Date",
                new { Ids = idEmployees, Start = startDate, End = endDate, Status = status }).ToList();

        /// <summary>Inserts the unit; an empty id gets a new one, so the caller's object holds the stored id.</summary>
        public bool AddTaskManagementUnitDto(TaskManagementUnitDto dto) => GenericRepository.Insert(dto);
        /// <summary>
        /// Task units are updated and deleted by key, after AddTaskManagementUnitDto has stored
        /// them.
        /// </summary>
        public bool UpdateTaskManagementUnitDto(TaskManagementUnitDto dto) => GenericRepository.Update(dto);
        public bool DeleteTaskManagementUnitDto(Guid id) => GenericRepository.Delete<TaskManagementUnitDto>(id);

        /// <summary>The listed employees' movements with a work code in the range, with the task of that code, by employee number and date.</summary>
        public List<TaskManagementMovementReportViewModel> GetTaskManagementMovementReportViewModelList(List<Guid> idEmployees, DateTime startDate, DateTime endDate) =>
            GenericRepository.QueryCustom<TaskManagementMovementReportViewModel>(@"SET DATEFORMAT ymd;
                SELECT e.Number, e.Name AS EmployeeName, m.Date, m.WorkCode AS Code, t.Name AS TaskName
                FROM Moviments m INNER JOIN Employees e ON e.IdEmployees = m.IdEmployee
                LEFT JOIN TaskManagement t ON t.Code = m.WorkCode AND t.DeletedAt IS NULL
                WHERE m.DeletedAt IS NULL AND m.Ignored = 0 AND m.IdEmployee IN @Ids AND m.Date BETWEEN @Start AND @End
                  AND m.WorkCode IS NOT NULL AND m.WorkCode <> '' AND m.WorkCode <> '0'
                ORDER BY e.Number, m.Date", new { Ids = idEmployees, Start = startDate, End = endDate }).ToList();

        /// <summary>The employees' contracts that end from today to the end of the end date, soonest first.</summary>
        public List<EmployeesContractsReportViewModel> GetEmployeesContractsReportViewModelList(List<Guid> idEmployees, DateTime endDate) =>
            GenericRepository.QueryCustom<EmployeesContractsReportViewModel>(@"SELECT e.Number, e.Name, d.Name AS DepartmentName, c.Name AS Contract, ec.StartDate, ec.EndDate
                FROM EmployeesContracts ec INNER JOIN Employees e ON e.IdEmployees = ec.IdEmployee
                LEFT JOIN Contract c ON c.IdContract = ec.IdContract LEFT JOIN Department d ON d.IdDepartment = e.IdDepartment
                WHERE ec.DeletedAt IS NULL AND e.DeletedAt IS NULL AND ec.IdEmployee IN @Ids AND ec.EndDate BETWEEN @Start AND @End
                ORDER BY ec.EndDate, e.Name", new { Ids = idEmployees, Start = DateTime.Today, End = endDate.Date.AddDays(1).AddSeconds(-1) }).ToList();

        /// <summary>Per employee and salary type, the salary values dated in the date's month added up.</summary>
        public List<EmployeeSalaryReportViewModel> GetEmployeeSalaryReportViewModelList(List<Guid> idEmployees, DateTime month) =>
            GenericRepository.QueryCustom<EmployeeSalaryReportViewModel>(@"SELECT e.Number, e.Name, d.Name AS DepartmentName, s.SalaryType, SUM(s.Value) AS Value
                FROM EmployeesSalary s INNER JOIN Employees e ON e.IdEmployees = s.IdEmployee LEFT JOIN Department d ON d.IdDepartment = e.IdDepartment
                WHERE s.DeletedAt IS NULL AND e.DeletedAt IS NULL AND s.IdEmployee IN @Ids AND s.Date >= @Start AND s.Date < @End
                GROUP BY e.Number, e.Name, d.Name, s.SalaryType ORDER BY e.Name, s.SalaryType",
                new { Ids = idEmployees, Start = new DateTime(month.Year, month.Month, 1), End = new DateTime(month.Year, month.Month, 1).AddMonths(1) }).ToList();
    }
}
