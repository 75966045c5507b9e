/*
 * Reads employee, user, movement, absence, vacation, role and picture records from a SQL Server
 * database and maps them into DTOs and view models. The constructor chooses that database once: in
 * cloud mode the given connection string goes to a cloud repository, and the client's own
 * connection string is looked up by clientId from the account record. GenericRepository is then
 * built on the chosen string, and every query method here runs through it. Most list methods
 * return an empty list without querying when the id list is null or empty. Each query starts with
 * SET DATEFORMAT ymd so the yyyy-MM-dd date literals built into the SQL are read as
 * year-month-day.
 */
using DataLayer.Repositories;
using log4net;
using System;
using System.Collections.Generic;
using System.Linq;
using time.track.logic;
using time.track.logic.Dtos;
using time.track.utils.ViewModels;

namespace DataLayer {
    public partial class DataLayerDtos {

        #region Properties

        /// <summary>
        /// Repository behind every query method in this class. It is built at the end of the
        /// constructor on ConnectionString, which in cloud mode may be an empty string.
        /// </summary>
        public GenericRepository GenericRepository { get; set; }
        /// <summary>
        /// Set only when the constructor runs with useCloud true, so it stays null otherwise.
        /// </summary>
        public GenericRepository GenericRepositoryCloud { get; set; }
        public string ClientId { get; }
        /// <summary>
        /// In non-cloud mode this is the connection string passed in. In cloud mode it becomes the
        /// account's connection string, or an empty string when clientId is blank or no account is
        /// found.
        /// </summary>
        public string ConnectionString { get; }
        /// <summary>
        /// Holds the passed connection string in cloud mode and an empty string otherwise.
        /// </summary>
        public string CloudConnectionString { get; set; }
        public bool UseCloud { get; set; }

        #endregion

        #region Constructor

        /// <summary>
        /// DataClass Contructor. Responsible for initalyzing generic repositories and other Dtos requests
        /// </summary>
        /// <param name="useCloud">true if a cloud database was provided, false otherwise</param>
        /// <param name="clientId">id of client, or empty string if database is not cloud or clientid is unknown</param>
        /// <param name="sqlConnectionString">if a cloud database was provided contains the cloud database connection string </param>
        public DataLayerDtos(bool useCloud, string clientId, string sqlConnectionString) {
            UseCloud = useCloud;
            ClientId = clientId;
            ConnectionString = sqlConnectionString;

            // Starts empty so non-cloud instances never keep a stale or null value here.
            CloudConnectionString = string.Empty;

            // In cloud mode the passed string names the cloud database, not the client's own, so
            // it is moved to CloudConnectionString and the client's string is resolved below.
            if (useCloud) {
                CloudConnectionString = sqlConnectionString;
                GenericRepositoryCloud = new GenericRepository(CloudConnectionString);

                // Cleared before the account lookup so that a blank clientId or a missing account
                // leaves GenericRepository on an empty string rather than pointing it at the cloud
                // database.
                ConnectionString = string.Empty;

                if (!string.IsNullOrWhiteSpace(clientId)) {
                    // GenericRepository is not assigned yet at this point, so the account lookup
                    // happens before the client repository exists.
                    AccountDto accountDto = GetAccountDto(clientId);

                    // if account exists on Park DB
                    if (accountDto != null) {
                        // get the Account client connectionString
                        ConnectionString = accountDto.ConnectionString;
                    }
                }
            }

            // Built in both modes, and only after ConnectionString is final, so all later queries
            // go to the client database.
            GenericRepository = new GenericRepository(ConnectionString);
        }

        #endregion

        #region Employee


        /// <summary>
        /// Returns the employee together with their department, or null when the id is missing, the
        /// employee is soft-deleted, or no matching department row exists, because of the inner
        /// join.
        /// </summary>
        public EmployeeDetailsDto GetEmployeeDetailsDto(Guid idEmployees) {
            // The empty Split1 column sits between the Employees and Department columns. The query
            // passes "Split1" as the split marker, so each row is cut there into the two types
            // listed in the Type array.
            string query = $@"
                SET DATEFORMAT ymd;
                SELECT e.*, '' AS Split1, d.*
                FROM Employees e
                INNER JOIN Department d ON e.idDepartment = d.idDepartment
                WHERE e.deletedAt IS NULL AND e.idEmployees = '{idEmployees}' ";
            // The Type array order decides the lambda's input: objects[0] is the EmployeeDto and
            // objects[1] is the DepartmentDto. FirstOrDefault keeps only the first row.
            EmployeeDetailsDto employeeDetailsDto = GenericRepository.QueryMultipleObjects<EmployeeDetailsDto>(query, new Type[] { typeof(EmployeeDto), typeof(DepartmentDto) },
                objects => {
                    EmployeeDto employee = (EmployeeDto)objects[0];
                    DepartmentDto department = (DepartmentDto)objects[1];

                    return new EmployeeDetailsDto {
                        Employee = employee,
                        Department = department
                    };
                }, null, "Split1").FirstOrDefault();

            return employeeDetailsDto;
        }

        /// <summary>
        /// Returns employee/department pairs for the given ids. It keeps only employees whose
        /// typeOfApproval is 0, 3 or 4 and leaves out Oids.idEmployee. A null or empty list returns
        /// an empty list without touching the database.
        /// </summary>
        public List<EmployeeAggregateDto> GetEmployeeAggregateDto(List<Guid> idEmployeesList) {
            if (idEmployeesList == null || !idEmployeesList.Any()) {
                return new List<EmployeeAggregateDto>();
            }

            // SharedUtils.ListGuidToStringSql turns the id list into the text placed inside IN (
            // ).
            string query = $@"
                SET DATEFORMAT ymd;
                SELECT e.*, '' AS Split1, d.*
                FROM Employees e
                INNER JOIN Department d ON e.idDepartment = d.idDepartment
                WHERE e.deletedAt IS NULL AND e.idEmployees in ({SharedUtils.ListGuidToStringSql(idEmployeesList)}) AND e.typeOfApproval IN (0, 3, 4) AND e.idEmployees <> '{Oids.idEmployee}' ";
            // This uses the same Split1 split and the same objects[0]/objects[1] order as
            // GetEmployeeDetailsDto, but returns every row rather than the first.
            List<EmployeeAggregateDto> employeeDetailsDtoList = GenericRepository.QueryMultipleObjects<EmployeeAggregateDto>(query, new Type[] { typeof(EmployeeDto), typeof(DepartmentDto) },
                objects => {
                    EmployeeDto employee = (EmployeeDto)objects[0];
                    DepartmentDto department = (DepartmentDto)objects[1];

                    return new EmployeeAggregateDto {
                        Employee = employee,
                        Department = department
                    };
                }, null, "Split1").ToList();

            return employeeDetailsDtoList;
        }

        /// <summary>
        /// This applies the same filters as GetEmployeeAggregateDto, but selects by department
        /// instead of employee id. It also requires enable = 1, so disabled employees in those
        /// departments are left out.
        /// </summary>
        public List<EmployeeAggregateDto> GetEmployeeAggregateDtoByDepartments(List<Guid> idDepartmentList) {
            if (idDepartmentList == null || !idDepartmentList.Any()) {
                return new List<EmployeeAggregateDto>();
            }

            string query = $@"
                SET DATEFORMAT ymd;
                SELECT e.*, '' AS Split1, d.*
                FROM Employees e
                INNER JOIN Department d ON e.idDepartment = d.idDepartment
                WHERE e.deletedAt IS NULL AND e.idDepartment in ({SharedUtils.ListGuidToStringSql(idDepartmentList)}) 
                    AND e.typeOfApproval IN (0, 3, 4) AND e.idEmployees <> '{Oids.idEmployee}' AND e.enable = 1 ";
            List<EmployeeAggregateDto> employeeDetailsDtoList = GenericRepository.QueryMultipleObjects<EmployeeAggregateDto>(query, new Type[] { typeof(EmployeeDto), typeof(DepartmentDto) },
                objects => {
                    EmployeeDto employee = (EmployeeDto)objects[0];
                    DepartmentDto department = (DepartmentDto)objects[1];

                    return new EmployeeAggregateDto {
                        Employee = employee,
                        Department = department
                    };
                }, null, "Split1").ToList();

            return employeeDetailsDtoList;
        }




        /// <summary>
        /// Only one lookup runs. The first branch whose inputs are present wins, in this order:
        /// idUsers, login with password, login alone, idEmployee, then idVisitor. It returns null
        /// when none apply or no live user matches.
        /// </summary>
        public UserDto GetUserDto(Guid? idUsers = null, string login = "", string password = "", Guid? idEmployee = null, Guid? idVisitor = null) {
            if (idUsers != null && idUsers.HasValue) {
                return GenericRepository.Get<UserDto>(idUsers.Value);
            } else if (login != null && password != null && !string.IsNullOrEmpty(login) && !string.IsNullOrEmpty(password)) {
                string queryUser = $@"SELECT * FROM Users WHERE deletedAt IS NULL AND password = @Password AND username = @Login";
                return GenericRepository.QueryCustom<UserDto>(queryUser, new {
                    Password = SharedUtils.GetMd5Hash(password),
                    Login = login
                }).FirstOrDefault();
            } else if (login != null && !string.IsNullOrEmpty(login)) {
                string queryUser = $@"SELECT * FROM Users WHERE deletedAt IS NULL AND (username = @Login OR usernameAD = @Login)";
                return GenericRepository.QueryCustom<UserDto>(queryUser, new {
                    Login = login
                }).FirstOrDefault();
            } else if (idEmployee != null && idEmployee.HasValue) {
                string queryUser = $@"SELECT * FROM Users WHERE deletedAt IS NULL AND (idEmployees = @IdEmployee)";
                return GenericRepository.QueryCustom<UserDto>(queryUser, new {
                    IdEmployee = idEmployee
                }).FirstOrDefault();
            } else if (idVisitor != null && idVisitor.HasValue) {
                string queryUser = $@"SELECT * FROM Users WHERE deletedAt IS NULL AND (idVisitors = @IdVisitors)";
                return GenericRepository.QueryCustom<UserDto>(queryUser, new {
                    IdVisitors = idVisitor
                }).FirstOrDefault();
            }

            return null;
        }

        /// <summary>
        /// Returns live, non-ignored movements of the given employees, oldest first. The filters
        /// are built as optional SQL fragments and placed into one WHERE clause.
        /// </summary>
        public List<MovementDto> GetMovementListDto(List<Guid> idEmployeesList, DateTime? startDate = null, DateTime? endDate = null, bool onlyTimeMovements = true, bool onlyAccessMovements = false, int approvedFilter = 1) {
            if (idEmployeesList == null || !idEmployeesList.Any()) {
                return new List<MovementDto>();
            }

            string onlyTimeQuery = onlyTimeMovements
                ? "AND (m.isTimeMoviment = 'True' OR m.isTimeMoviment IS NULL) "
                : string.Empty;

            // The access filter replaces the time filter rather than adding to it. With both flags
            // true, only the access condition applies.
            if (onlyAccessMovements) {
                onlyTimeQuery = "AND (m.isAccessMoviment = 'True' OR m.isAccessMoviment IS NULL) ";
            }

            string approvedQuery = "";

            // approvedFilter 1 keeps movements that are approved or unset and also approved by the
            // superior. A value of 2 keeps those rejected at either level. Any other value, such
            // as 0, adds no approval condition.
            switch (approvedFilter) {
                case 1:
                    approvedQuery = " AND (m.approved IS NULL OR m.approved = 'True') AND m.approvedBySuperior = 1";
                    break;
                case 2:
                    approvedQuery = "  AND (m.approved = 0 OR m.approvedBySuperior = 0)";
                    break;
            }

            string dateQuery = "";

            // The date range applies only when both bounds are given. If either is null, movements
            // from all dates are returned. BETWEEN includes both ends.
            if (startDate != null && endDate != null && startDate.HasValue && endDate.HasValue) {
                dateQuery = "AND m.date BETWEEN '" + SharedUtils.DateTimeToString(startDate.Value, "yyyy-MM-dd HH:mm:ss") + "' AND '" + SharedUtils.DateTimeToString(endDate.Value, "yyyy-MM-dd HH:mm:ss") + "' ";
            }

            string query = $@"
                SET DATEFORMAT ymd;
                SELECT m.*
                FROM Moviments AS m
                WHERE m.deletedAt IS NULL
                    {onlyTimeQuery}
                    AND m.idEmployee IN ({SharedUtils.ListGuidToStringSql(idEmployeesList)})
                    AND m.ignored = 0
                    {dateQuery}
                    {approvedQuery}
                ORDER BY m.date ASC";

            return GenericRepository.QueryCustom<MovementDto>(query).ToList();
        }

        /// <summary>
        /// Returns approved movements of any employee whose workcode is in workCodes, within the
        /// inclusive date range, ordered by employee and then by date.
        /// </summary>
        public List<MovementDto> GetMovementListByWorkCodes(List<string> workCodes, DateTime startDate, DateTime endDate) {
            if (workCodes == null || !workCodes.Any()) {
                return new List<MovementDto>();
            }

            string query = $@"
                SET DATEFORMAT ymd;
                SELECT m.*
                FROM Moviments AS m
                WHERE m.deletedAt IS NULL
                    AND m.ignored = 0
                    AND m.date BETWEEN '{SharedUtils.DateTimeToString(startDate, "yyyy-MM-dd HH:mm:ss")}' AND '{SharedUtils.DateTimeToString(endDate, "yyyy-MM-dd HH:mm:ss")}'
                    AND (m.approved IS NULL OR m.approved = 'True')
                    AND m.approvedBySuperior = 1
                    AND m.workcode IN @WorkCodes
                ORDER BY m.idEmployee, m.date ASC;";

            // The list is passed as the @WorkCodes parameter used in IN @WorkCodes, instead of
            // being inlined like the GUID lists elsewhere.
            return GenericRepository.QueryCustom<MovementDto>(query, new { WorkCodes = workCodes }).ToList();
        }

        /// <summary>
        /// This matches GetMovementListDto with onlyTimeMovements true and approvedFilter 2, except
        /// that both dates are required here.
        /// </summary>
        public List<MovementDto> GetMovementListDtoNotApproved(List<Guid> idEmployeesList, DateTime startDate, DateTime endDate) {
            if (idEmployeesList == null || !idEmployeesList.Any()) {
                return new List<MovementDto>();
            }

            string query = $@"
                SET DATEFORMAT ymd;
                SELECT m.*
                FROM Moviments AS m
                WHERE m.deletedAt IS NULL
                    AND (m.isTimeMoviment = 'True' OR m.isTimeMoviment IS NULL) 
                    AND m.idEmployee IN ({SharedUtils.ListGuidToStringSql(idEmployeesList)})
                    AND m.ignored = 0
                    AND m.date BETWEEN '{SharedUtils.DateTimeToString(startDate, "yyyy-MM-dd HH:mm:ss")}' AND '{SharedUtils.DateTimeToString(endDate, "yyyy-MM-dd HH:mm:ss")}'
                    AND (m.approved = 0 OR m.approvedBySuperior = 0)
                ORDER BY m.date ASC";

            return GenericRepository.QueryCustom<MovementDto>(query).ToList();
        }


        /// <summary>
        /// Returns a live role linked to the user through a live UsersRoles row. If the user has
        /// several, the first row comes back, and with no ORDER BY which one that is is not fixed.
        /// </summary>
        public RoleDto GetRoleByUserDto(Guid idUsers) {
            string query = $@"
                SET DATEFORMAT ymd;
                SELECT r.*
                FROM Roles AS r
                INNER JOIN UsersRoles AS ur ON ur.idRoles = r.idRoles
                WHERE r.deletedAt IS NULL
                  AND ur.deletedAt IS NULL
                  AND ur.idUsers = @IdUsers";

            return GenericRepository.QueryCustom<RoleDto>(query, new { IdUsers = idUsers }).FirstOrDefault();
        }

        /// <summary>
        /// Returns the user's first live UsersRoles row, or null if there is none.
        /// </summary>
        public UserRoleDto GetUserRoleByUserDto(Guid idUsers) {
            string query = $@"
                SET DATEFORMAT ymd;
                SELECT ur.*
                FROM UsersRoles ur
                WHERE ur.deletedAt IS NULL
                  AND ur.idUsers = @IdUsers";

            UserRoleDto userRoleDto = GenericRepository.QueryCustom<UserRoleDto>(query, new { IdUsers = idUsers }).FirstOrDefault();

            return userRoleDto;
        }

        /// <summary>
        /// Returns the employee's first live picture row, or null when none exists.
        /// </summary>
        public EmployeePictureDto GetEmployeePictureDtoByEmployee(Guid idEmployees) {

            string query = $@"
                SET DATEFORMAT ymd;
                SELECT ep.*
                FROM EmployeesPicture AS ep
                WHERE ep.deletedAt IS NULL
                  AND ep.idEmployee = '{idEmployees}'";

            EmployeePictureDto employeePicture = GenericRepository.QueryCustom<EmployeePictureDto>(query).FirstOrDefault();

            return employeePicture;
        }

        /// <summary>
        /// This is the visitor counterpart of GetEmployeePictureDtoByEmployee. It reads
        /// VisitorsPicture by idVisitors.
        /// </summary>
        public VisitorPictureDto GetVisitorPictureDtoByVisitor(Guid idVisitors) {

            string query = $@"
                SET DATEFORMAT ymd;
                SELECT ep.*
                FROM VisitorsPicture AS ep
                WHERE ep.deletedAt IS NULL
                  AND ep.idVisitors = '{idVisitors}'";

            VisitorPictureDto visitorPicture = GenericRepository.QueryCustom<VisitorPictureDto>(query).FirstOrDefault();

            return visitorPicture;
        }

        /// <summary>
        /// When the role id equals Oids.idRolesAdmin, the result is every live function except the
        /// names excluded below. Any other role gets only the functions linked to it through live
        /// FunctionsRoles rows.
        /// </summary>
        public List<FunctionDto> GetFunctionListDto(Guid idRoles) {
            string query;
            object parameterObject = null;

            // The admin query has no parameters, so parameterObject stays null for that branch.
            if (idRoles == Oids.idRolesAdmin) {
                query = $@"
                    SET DATEFORMAT ymd;
                    SELECT *
                    FROM Functions
                    WHERE deletedAt IS NULL
                      AND name NOT LIKE 'APP access%'
                      AND name NOT LIKE 'Funcionário'
                      AND name NOT LIKE 'Gestor'
                      AND name NOT LIKE 'Total'
                    ORDER BY Name";
            } else {
                query = $@"
                    SET DATEFORMAT ymd;
                    SELECT f.*
                    FROM FunctionsRoles AS fr
                    INNER JOIN Functions AS f ON fr.idFunctions = f.idFunctions
                    WHERE fr.deletedAt IS NULL
                      AND f.deletedAt IS NULL
                      AND fr.idRoles = @IdRoles";

                parameterObject = new { IdRoles = idRoles };
            }

            return GenericRepository.QueryCustom<FunctionDto>(query, parameterObject).ToList();
        }


        /// <summary>
        /// Returns live employees for the given ids, ordered by number. A null or empty list
        /// returns an empty list without a query.
        /// </summary>
        public List<EmployeeDto> GetEmployeeListDto(List<Guid> idEmployeesList) {
            if (idEmployeesList == null || !idEmployeesList.Any()) {
                return new List<EmployeeDto>();
            }

            string query = $@"
                SET DATEFORMAT ymd;
                SELECT e.*
                FROM Employees e
                WHERE e.deletedAt IS NULL
                  AND e.idEmployees IN ({SharedUtils.ListGuidToStringSql(idEmployeesList)})
                ORDER BY e.number";

            return GenericRepository.QueryCustom<EmployeeDto>(query).ToList();
        }

        /// <summary>
        /// Finds one employee by a number that may be either a deviceNumber or an employee number,
        /// and a deviceNumber match takes priority. For example, with number 15, an employee whose
        /// deviceNumber is 15 is returned even if a different employee has number 15.
        /// </summary>
        public EmployeeDto GetEmployeeByAnyNumber(int number, bool onlyEnable) {
            // The same enable condition goes into all three SELECTs so the fallback check agrees
            // with the first branch.
            string onlyEnableQuery = onlyEnable ? "AND e.enable = 1": string.Empty;

            // The first SELECT yields at most one deviceNumber match. The second yields a number
            // match only when NOT EXISTS finds no deviceNumber match, so the UNION holds at most
            // one row.
            string query = $@"
                SET DATEFORMAT ymd;

                SELECT TOP 1 e.*
                FROM Employees e
                WHERE e.deletedAt IS NULL
                  AND e.deviceNumber = '{number}'
                  AND e.typeOfApproval IN (0, 3, 4)
                  {onlyEnableQuery}

                UNION 

                SELECT TOP 1 e.*
                FROM Employees e
                WHERE e.deletedAt IS NULL
                  AND e.number = '{number}'
                  AND e.typeOfApproval IN (0, 3, 4)
                  {onlyEnableQuery}
                  AND NOT EXISTS (
                        SELECT 1
                        FROM Employees ex
                        WHERE ex.deletedAt IS NULL
                          AND ex.deviceNumber = '{number}'
                          AND ex.typeOfApproval IN (0, 3, 4)
                          {onlyEnableQuery}
                  );
            ";

            return GenericRepository.QueryCustom<EmployeeDto>(query).FirstOrDefault();
        }


        /// <summary>
        /// Returns live employees that have a live membership row in the given group, ordered by
        /// number.
        /// </summary>
        public List<EmployeeDto> GetEmployeeDtoByGroup(Guid idGroup) {
            string query = $@"
                SET DATEFORMAT ymd;
                SELECT e.*
                FROM Employees e
                JOIN GroupsEmployees ge ON ge.idEmployees = e.idEmployees
                WHERE e.deletedAt IS NULL AND ge.deletedAt IS NULL
                  AND ge.idGroups = '{idGroup}'
                ORDER BY e.number ";

            return GenericRepository.QueryCustom<EmployeeDto>(query).ToList();
        }

        /// <summary>
        /// Returns live employees with typeOfApproval other than 0. Unlike the other list methods,
        /// a null or empty id list does not return an empty result; it drops the id filter and
        /// covers all employees.
        /// </summary>
        public List<EmployeeDto> GetEmployeeToApproveListDto(List<Guid> idEmployeesList = null) {
            string employeesQuery = idEmployeesList != null && idEmployeesList.Any()
                ? "AND e.idEmployees IN (" + SharedUtils.ListGuidToStringSql(idEmployeesList) + ")"
                : string.Empty;

            string query = $@"
                SET DATEFORMAT ymd;
                SELECT e.*
                FROM Employees e
                WHERE e.deletedAt IS NULL AND typeOfApproval <> 0 
                  {employeesQuery}
                ORDER BY e.number";

            return GenericRepository.QueryCustom<EmployeeDto>(query).ToList();
        }

        /// <summary>
        /// Lists enabled employees whose month schedule assigns idSchedule to the given day. The
        /// profile link must be active on that date, and the ProfileMonthSchedules row must match
        /// the date's year and month.
        /// </summary>
        public List<EmployeViewModel> GetEmployeesOnScheduleOnDate(DateTime date, Guid idSchedule) {
            // The aliases match the EmployeViewModel property names. PhotoUrl is always returned
            // as an empty string.
            string query = $@"
                SET DATEFORMAT ymd;
                SELECT e.idEmployees AS idEmployee, e.number AS Number, e.name AS Name, d.name AS DepartmentName, '' AS PhotoUrl
                FROM Employees e
                INNER JOIN Department d ON e.idDepartment = d.idDepartment
                INNER JOIN EmployeeProfile ep ON e.idEmployees = ep.idEmployee
                INNER JOIN ProfileMonthSchedules pms ON ep.idProfile = pms.idProfile
                INNER JOIN MonthSchedules ms ON pms.idMonthSchedules = ms.idMonthSchedules
                WHERE e.deletedAt IS NULL AND d.deletedAt IS NULL AND ep.deletedAt IS NULL AND pms.deletedAt IS NULL AND ms.deletedAt IS NULL
                  AND e.enable = 'True'
                  AND e.typeOfApproval IN (0, 3, 4)
                  AND pms.year = {date.Year}
                  AND pms.month = {date.Month}
                  AND ms.day{date.Day} = '{idSchedule}'
                  AND '{SharedUtils.DateTimeToString(date, "yyyy-MM-dd HH:mm:ss")}' BETWEEN ep.dataInit AND ep.dataEnd
                ORDER BY e.number";

            return GenericRepository.QueryCustom<EmployeViewModel>(query).ToList();
        }

        /// <summary>
        /// Returns absences that overlap the inclusive range: the start lies inside it, the end
        /// lies inside it, or the absence covers the whole range. For a range from day 1 to day 10,
        /// an absence from day 5 to day 20 matches on its start.
        /// </summary>
        public List<AbsenceDto> GetAbsenceListDto(List<Guid> idEmployeesList, DateTime startDate, DateTime endDate) {
            if (idEmployeesList == null || !idEmployeesList.Any()) {
                return new List<AbsenceDto>();
            }

            string query = $@"
                SET DATEFORMAT ymd;
                SELECT a.*
                FROM Absences a
                WHERE a.deletedAt IS NULL
                  AND a.idEmployees IN ({SharedUtils.ListGuidToStringSql(idEmployeesList)})
                  AND (
                      a.startDate BETWEEN '{SharedUtils.DateTimeToString(startDate, "yyyy-MM-dd HH:mm:ss")}' AND '{SharedUtils.DateTimeToString(endDate, "yyyy-MM-dd HH:mm:ss")}'
                      OR a.endDate BETWEEN '{SharedUtils.DateTimeToString(startDate, "yyyy-MM-dd HH:mm:ss")}' AND '{SharedUtils.DateTimeToString(endDate, "yyyy-MM-dd HH:mm:ss")}'
                      OR (a.startDate <= @StartDate AND a.endDate >= @EndDate)
                  )
                ORDER BY a.idEmployees, a.startDate";

            // Only the third overlap test uses the @StartDate and @EndDate parameters. The first
            // two compare against the inlined date text.
            return GenericRepository.QueryCustom<AbsenceDto>(query, new { StartDate = startDate, EndDate = endDate }).ToList();
        }

        /// <summary>
        /// Returns vacations of the given employees, ordered by employee and start date. A null or
        /// empty list returns an empty list without a query.
        /// </summary>
        public List<VacationDto> GetVacationListDto(List<Guid> idEmployeesList, DateTime? startDate = null, DateTime? endDate = null, int approvedFilter = 1) {
            if (idEmployeesList == null || !idEmployeesList.Any()) {
                return new List<VacationDto>();
            }
            string approvedQuery = "";

            // Filter 1 requires approved = 1 and approvedBySuperior = 1, so unlike
            // GetMovementListDto an unset approved value does not pass. A value of 2 keeps
            // vacations rejected at either level, and any other value adds no approval condition.
            switch (approvedFilter) {
                case 1:
                    approvedQuery = " AND v.approved = 1 AND v.approvedBySuperior = 1";
                    break;
                case 2:
                    approvedQuery = "  AND (v.approved = 0 OR v.approvedBySuperior = 0)";
                    break;
            }
            string filterQuery = "";

            // With both dates given, a vacation matches when its start, end or process date falls
            // in the range, or when it covers the range. With either date missing, no date filter
            // is added and the parameters below go unused.
            if (startDate != null && endDate != null) {
                filterQuery = $@"
                AND (
                      v.startDate BETWEEN '{SharedUtils.DateTimeToString(startDate.Value, "yyyy-MM-dd HH:mm:ss")}' AND '{SharedUtils.DateTimeToString(endDate.Value, "yyyy-MM-dd HH:mm:ss")}'
                      OR v.endDate BETWEEN '{SharedUtils.DateTimeToString(startDate.Value, "yyyy-MM-dd HH:mm:ss")}' AND '{SharedUtils.DateTimeToString(endDate.Value, "yyyy-MM-dd HH:mm:ss")}'
                      OR v.dateOfProccess BETWEEN '{SharedUtils.DateTimeToString(startDate.Value, "yyyy-MM-dd HH:mm:ss")}' AND '{SharedUtils.DateTimeToString(endDate.Value, "yyyy-MM-dd HH:mm:ss")}'
                      OR (v.startDate <= @StartDate AND v.endDate >= @EndDate)
                  )";
            }

            string query = $@"
                SET DATEFORMAT ymd;
                SELECT v.*
                FROM Vacations v
                WHERE v.deletedAt IS NULL
                  AND v.idEmployees IN ({SharedUtils.ListGuidToStringSql(idEmployeesList)})
                  {filterQuery}
                  {approvedQuery}
                ORDER BY v.idEmployees, v.startDate";

            return GenericRepository.QueryCustom<VacationDto>(query, new { StartDate = startDate, EndDate = endDate }).ToList();
        }

        /// <summary>
        /// Splits the ids into batches of 100 and concatenates the results of
        /// GetEmployeeProfileSchedulesListDtoBatch in batch order. For example, 250 ids produce
        /// three calls, covering positions 0-99, 100-199 and 200-249.
        /// </summary>
        public List<EmployeeProfileSchedulesDto> GetEmployeeProfileSchedulesListDto(List<Guid> idEmployeesList, DateTime startDate, DateTime endDate) {
            if (idEmployeesList == null || !idEmployeesList.Any()) {
                return new List<EmployeeProfileSchedulesDto>();
            }

            List<EmployeeProfileSchedulesDto> allResults = new List<EmployeeProfileSchedulesDto>();

            // Processa em lotes de 100 para evitar alto consumo de memória
            for (int i = 0; i < idEmployeesList.Count; i += 100) {
                // Take(100) on the last batch returns only the remaining ids, so a count that is
                // not a multiple of 100 needs no special case.
                List<Guid> batch = idEmployeesList.Skip(i).Take(100).ToList();
                List<EmployeeProfileSchedulesDto> batchResults = GetEmployeeProfileSchedulesListDtoBatch(batch, startDate, endDate);
                allResults.AddRange(batchResults);
            }

            return allResults;
        }

        #endregion
    }
}
