using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Globalization;
using Dapper;

namespace DataLayer.Sql
{
    public partial class DbMethods
    {
        /// <summary>GetWorkResume with every filter but the absences one.</summary>
        public DataTable GetWorkResume(DateTime startDate, DateTime endDate, string idEmployee, string idEmployees, bool onlyFaults, bool onlyExceptions,
            bool onlyExtraHours, bool onlyExtraHoursApproved, bool onlyLateTime) =>
            GetWorkResume(startDate, endDate, idEmployee, idEmployees, onlyFaults, onlyExceptions, onlyExtraHours, onlyExtraHoursApproved, onlyLateTime, false);

        /// <summary>Drive movements (idEmployees, date) of the listed employees ("'id1','id2'") in the range.</summary>
        public DataTable GetDriveMovements(string idEmployees, DateTime startDate, DateTime endDate)
        {
            return repository.QueryDataTable(@"
                SET DATEFORMAT ymd;
                SELECT m.idMoviments, m.idEmployee AS idEmployees, m.date
                FROM Moviments m
                WHERE m.deletedAt IS NULL AND m.ignored = 0 AND m.driveMovement = 1 AND m.idEmployee IN @Ids
                  AND m.date BETWEEN @Start AND @End
                ORDER BY m.date", new { Ids = IdList(idEmployees), Start = startDate, End = endDate });
        }

        /// <summary>Approves (true) or refuses (false) the drive hours of a work resume day.</summary>
        public int ChangeWorkResumeDriveHour(string idWorkResume, bool driveHour) =>
            repository.Execute("UPDATE WorkResume SET driveHour = @DriveHour, updatedAt = GETDATE() WHERE idWorkResume = @Id",
                new { DriveHour = driveHour, Id = Guid.Parse(idWorkResume) });

        /// <summary>
        /// The employee's access movements in the range (number, emplName, depName, date, deviceName), in the
        /// order the devices read them.
        /// </summary>
        public DataTable GetAccessMovimentsFrominterval(string idEmployee, DateTime startDate, DateTime endDate)
        {
            return repository.QueryDataTable(@"
                SET DATEFORMAT ymd;
                SELECT e.number, e.name AS emplName, d.name AS depName, m.date, dv.name AS deviceName
                FROM Moviments m
                INNER JOIN Employees e ON e.idEmployees = m.idEmployee
                LEFT JOIN Department d ON d.idDepartment = e.idDepartment
                LEFT JOIN Devices dv ON dv.idDevices = m.device
                WHERE m.deletedAt IS NULL AND m.isAccessMoviment = 1 AND m.idEmployee = @IdEmployee
                  AND m.date BETWEEN @Start AND @End
                ORDER BY m.date", new { IdEmployee = Guid.Parse(idEmployee), Start = startDate, End = endDate });
        }

        // The movement columns the movement pages read: the employee (name, number, idEmployees), the device name,
        // the "latitude, longitude" text (coordinates) and mtName for the page to fill.
        private const string MovementColumns = @"m.*, e.name, e.number, e.idEmployees, dv.name AS deviceName, '' AS mtName,
                       CASE WHEN m.latitude IS NULL OR m.longitude IS NULL THEN '' ELSE CONCAT(m.latitude, ', ', m.longitude) END AS coordinates";

        private const string MovementsWithEmployee = @"
                SET DATEFORMAT ymd;
                SELECT " + MovementColumns + @"
                FROM Moviments m
                INNER JOIN Employees e ON e.idEmployees = m.idEmployee
                LEFT JOIN Devices dv ON dv.idDevices = m.device
                WHERE m.deletedAt IS NULL AND m.ignored = 0 AND m.idEmployee = @IdEmployee AND m.date BETWEEN @Start AND @End";

        private DataTable EmployeeMovements(string idEmployee, DateTime startDate, DateTime endDate, string condition, object values = null)
        {
            var param = new DynamicParameters(values);
            param.AddDynamicParams(new { IdEmployee = Guid.Parse(idEmployee), Start = startDate, End = endDate });
            return repository.QueryDataTable(MovementsWithEmployee + condition + " ORDER BY m.date", param);
        }

        /// <summary>
        /// The employee's time movements without a work code in the range (and the access movements too when
        /// accessMovements), with name, idEmployees and deviceName.
        /// </summary>
        public DataTable GetAllEmployeeMovimentsWithoutWorkCodeFrominterval(string idEmployee, DateTime startDate, DateTime endDate, bool accessMovements = false) =>
            EmployeeMovements(idEmployee, startDate, endDate, " AND (m.workcode IS NULL OR m.workcode = '' OR m.workcode = '0') AND (m.isTimeMoviment = 1 OR m.isTimeMoviment IS NULL OR @Access = 1)",
                new { Access = accessMovements });

        /// <summary>The employee's task movements (with a work code) in the range, with name, idEmployees and deviceName.</summary>
        public DataTable GetAllEmployeeMovimentsWorkCodeFrominterval(string idEmployee, DateTime startDate, DateTime endDate) =>
            EmployeeMovements(idEmployee, startDate, endDate, " AND m.workcode IS NOT NULL AND m.workcode <> '' AND m.workcode <> '0'");

        /// <summary>The employee's movements in the range (the ignored ones too unless onlyNotIgnored), newest first.</summary>
        public DataTable GetLastEmployeeMovimentsFrominterval(string idEmployee, DateTime startDate, DateTime endDate, bool onlyNotIgnored) =>
            repository.QueryDataTable(@"
                SET DATEFORMAT ymd;
                SELECT " + MovementColumns + @"
                FROM Moviments m
                INNER JOIN Employees e ON e.idEmployees = m.idEmployee
                LEFT JOIN Devices dv ON dv.idDevices = m.device
                WHERE m.deletedAt IS NULL AND m.idEmployee = @IdEmployee AND m.date BETWEEN @Start AND @End" + (onlyNotIgnored ? " AND m.ignored = 0" : "") + @"
                ORDER BY m.date DESC", new { IdEmployee = Guid.Parse(idEmployee), Start = startDate, End = endDate });

        /// <summary>One movement by its id.</summary>
        public DataTable GetMovimentByID(string idMoviments) =>
            repository.QueryDataTable("SELECT * FROM Moviments WHERE idMoviments = @Id", new { Id = Guid.Parse(idMoviments) });

        /// <summary>Marks the movement ignored (or active again); the number of rows changed.</summary>
        public int setMovimentIgnored(string idMoviments, bool ignored) =>
            repository.Execute("UPDATE Moviments SET ignored = @Ignored, updatedAt = GETDATE() WHERE idMoviments = @Id", new { Ignored = ignored, Id = Guid.Parse(idMoviments) });

        /// <summary>
        /// Inserts a movement (dateInsert empty: now) and returns its id, or "-1" when it was not written.
        /// </summary>
        public string addMoviment(DateTime date, string idEmployee, string idMovimentType, string idDevice, string dateInsert, string idUser, string justification, string workCode,
            string latitude, string longitude, bool approved, bool isTimeMoviment, bool isAccessMoviment, bool approvedBySuperior, int insertType, bool manualyClassified, string idZones)
        {
            var id = Guid.NewGuid();
            int rows = repository.Execute(@"
                INSERT INTO Moviments (idMoviments, idEmployee, date, day, month, year, movimentType, device, idUser, justification, workCode, latitude, longitude,
                    approved, isTimeMoviment, isAccessMoviment, approvedBySuperior, insertType, manualyClassified, idZones, ignored, createdAt)
                VALUES (@Id, @IdEmployee, @Date, @Day, @Month, @Year, @MovimentType, @Device, @IdUser, @Justification, @WorkCode, @Latitude, @Longitude,
                    @Approved, @IsTimeMoviment, @IsAccessMoviment, @ApprovedBySuperior, @InsertType, @ManualyClassified, @IdZones, 0, @CreatedAt)",
                new {
                    Id = id, IdEmployee = Guid.Parse(idEmployee), Date = date, date.Day, date.Month, date.Year, MovimentType = Guid.Parse(idMovimentType), Device = Guid.Parse(idDevice),
                    IdUser = Guid.Parse(idUser), Justification = justification, WorkCode = workCode, Latitude = Coordinate(latitude), Longitude = Coordinate(longitude),
                    Approved = approved, IsTimeMoviment = isTimeMoviment, IsAccessMoviment = isAccessMoviment, ApprovedBySuperior = approvedBySuperior, InsertType = insertType,
                    ManualyClassified = manualyClassified, IdZones = Guid.TryParse(idZones, out Guid zone) ? zone : (Guid?)null,
                    CreatedAt = string.IsNullOrEmpty(dateInsert) ? DateTime.Now : DateTime.Parse(dateInsert, CultureInfo.InvariantCulture)
                });
            return rows == 1 ? id.ToString() : "-1";
        }

        private static double? Coordinate(string value) =>
            double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out double result) ? result : (double?)null;

        /// <summary>Changes the movement's type, its time/access/break flags and zone.</summary>
        public int updateMovimentType(string idMoviments, string idMovimentType, bool isTimeMoviment, bool isAccessMoviment, bool ignoreToBreakTime, string idZones) =>
            repository.Execute("UPDATE Moviments SET movimentType = @MovimentType, updatedAt = GETDATE() WHERE idMoviments = @Id",
                new { MovimentType = Guid.Parse(idMovimentType), Id = Guid.Parse(idMoviments) }) + updateTimeAccessMoviment(idMoviments, isTimeMoviment, isAccessMoviment, ignoreToBreakTime, idZones);

        /// <summary>Changes the movement's time/access/break flags and zone (empty: none).</summary>
        public int updateTimeAccessMoviment(string idMoviments, bool isTimeMoviment, bool isAccessMoviment, bool ignoreToBreakTime, string idZones) =>
            repository.Execute(@"UPDATE Moviments SET isTimeMoviment = @IsTimeMoviment, isAccessMoviment = @IsAccessMoviment, ignoreToBreakTime = @IgnoreToBreakTime,
                idZones = @IdZones, updatedAt = GETDATE() WHERE idMoviments = @Id",
                new { IsTimeMoviment = isTimeMoviment, IsAccessMoviment = isAccessMoviment, IgnoreToBreakTime = ignoreToBreakTime,
                    IdZones = Guid.TryParse(idZones, out Guid zone) ? zone : (Guid?)null, Id = Guid.Parse(idMoviments) });

        /// <summary>Marks an exception treated (or not).</summary>
        public int setExceptionTrated(string idException, bool trated) =>
            repository.Execute("UPDATE Exceptions SET trated = @Trated, updatedAt = GETDATE() WHERE idException = @Id", new { Trated = trated, Id = Guid.Parse(idException) });

        /// <summary>Zones (idZones, name ...) by name, one zone when idZones is given, only the active ones when onlyActive.</summary>
        public DataTable GetZones(string idZones = "", bool onlyActive = false) =>
            repository.QueryDataTable("SELECT * FROM Zones WHERE deletedAt IS NULL" + (string.IsNullOrEmpty(idZones) ? "" : " AND idZones = @Id") + (onlyActive ? " AND active = 1" : "") + " ORDER BY name",
                new { Id = Guid.TryParse(idZones, out Guid id) ? id : Guid.Empty });

        /// <summary>The user (username, email, idEmployees ...); no row when the movement names no user.</summary>
        public DataTable GetUserData(string idUsers) =>
            repository.QueryDataTable("SELECT * FROM Users WHERE idUsers = @Id", new { Id = Guid.TryParse(idUsers, out Guid id) ? id : Guid.Empty });

        /// <summary>Validates (closed) or invalidates the employee's work resume days in the range.</summary>
        public int UpdateWorkResumeClosedStateByDate(string idEmployee, bool closed, DateTime startDate, DateTime endDate) =>
            repository.Execute("SET DATEFORMAT ymd; UPDATE WorkResume SET closed = @State, updatedAt = GETDATE() WHERE deletedAt IS NULL AND idEmployee = @IdEmployee AND date BETWEEN @Start AND @End",
                new { State = closed, IdEmployee = Guid.Parse(idEmployee), Start = startDate, End = endDate });

        /// <summary>Closes (or opens) the employee's work resume days in the range to the employee's own changes.</summary>
        public int UpdateWorkResumeClosedToEmployeesStateByDate(string idEmployee, bool closed, DateTime startDate, DateTime endDate) =>
            repository.Execute("SET DATEFORMAT ymd; UPDATE WorkResume SET closedToEmployees = @State, updatedAt = GETDATE() WHERE deletedAt IS NULL AND idEmployee = @IdEmployee AND date BETWEEN @Start AND @End",
                new { State = closed, IdEmployee = Guid.Parse(idEmployee), Start = startDate, End = endDate });

        /// <summary>Marks the employee's movements in the range as classified by hand (or not).</summary>
        public int UpdateMovimentsManualyClassifiedByEmployeeAndDate(string idEmployee, bool manualyClassified, DateTime startDate, DateTime endDate) =>
            repository.Execute("SET DATEFORMAT ymd; UPDATE Moviments SET manualyClassified = @State, updatedAt = GETDATE() WHERE deletedAt IS NULL AND idEmployee = @IdEmployee AND date BETWEEN @Start AND @End",
                new { State = manualyClassified, IdEmployee = Guid.Parse(idEmployee), Start = startDate, End = endDate });

        /// <summary>The users other than the one given, with the name of their employee (name).</summary>
        public DataTable getAllUsers(string idUsersExcluded) =>
            repository.QueryDataTable(@"
                SELECT u.*, e.name FROM Users u LEFT JOIN Employees e ON e.idEmployees = u.idEmployees
                WHERE u.deletedAt IS NULL AND u.idUsers <> @Id ORDER BY u.username", new { Id = Guid.Parse(idUsersExcluded) });

        /// <summary>Runs a batch of statements the page built, in one transaction unless told otherwise; the rows changed.</summary>
        public int ExecuteQueries(string queries, bool inTransaction = true) =>
            repository.Execute(inTransaction ? "BEGIN TRANSACTION; " + queries + " COMMIT;" : queries);

        /// <summary>The employee's movements in the range still waiting for approval (by the employee's superior or the administrator).</summary>
        public DataTable GetLastEmployeeMovimentsFromintervalToApproveAdmin(string idEmployee, DateTime startDate, DateTime endDate) =>
            EmployeeMovements(idEmployee, startDate, endDate, " AND (m.approved = 0 OR m.approvedBySuperior = 0)");

        /// <summary>Approves (or not) the movement as the administrator: approved and approved by the superior.</summary>
        public int updateMovimentApprovedAdmin(string idMoviments, bool approved) =>
            repository.Execute("UPDATE Moviments SET approved = @Approved, approvedBySuperior = @Approved, updatedAt = GETDATE() WHERE idMoviments = @Id",
                new { Approved = approved, Id = Guid.Parse(idMoviments) });

        /// <summary>The approvals (levelOfApproval, idEmployeesWhoApproved "id1;id2", createdAt ...) of a request, oldest first.</summary>
        public DataTable GetApprovalsById(string idGeneral) =>
            repository.QueryDataTable("SELECT * FROM Approvals WHERE deletedAt IS NULL AND idGeneral = @Id ORDER BY createdAt", new { Id = Guid.Parse(idGeneral) });

        /// <summary>
        /// The employees below the employee in the superiors' hierarchy (idEmployees, level): level 1 for those whose
        /// superior he is, 2 for theirs, and so on; each employee once, at his nearest level.
        /// </summary>
        public DataTable GetEmployeeDescendants(string idEmployee)
        {
            var table = new DataTable();
            table.Columns.Add("idEmployees", typeof(Guid));
            table.Columns.Add("level", typeof(int));
            var seen = new HashSet<Guid> { Guid.Parse(idEmployee) };
            var superiors = seen.ToList();
            for (int level = 1; superiors.Count > 0; level++)
            {
                superiors = repository.QueryCustom<Guid>("SELECT DISTINCT idEmployees FROM EmployeesSuperiors WHERE deletedAt IS NULL AND idEmployeesSuperior IN @Ids",
                    new { Ids = superiors }).Where(seen.Add).ToList();
                foreach (Guid id in superiors)
                    table.Rows.Add(id, level);
            }
            return table;
        }
    }
}
