using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using time.track.logic.Dtos;
using System.Globalization;
using Dapper;
using time.track.logic;

namespace DataLayer.Sql
{
    public partial class DbMethods
    {
        /// <summary>Marks the employee's copy of a warning document (its id) as downloaded now.</summary>
        public int UpdateWarningsDocumentsEmployeesDownload(string id) =>
            repository.Execute($"UPDATE {Table<WarningDocumentEmployeeDto>()} SET Download = 1, DateDownload = @Now, UpdatedAt = @Now WHERE Id = @Id", new { Now = DateTime.Now, Id = Guid.Parse(id) });

        /// <summary>Marks the employee's copy of a warning document (its id) as read now.</summary>
        public int UpdateWarningsDocumentsEmployeesReaded(string id) =>
            repository.Execute($"UPDATE {Table<WarningDocumentEmployeeDto>()} SET Readed = 1, DateReaded = @Now, UpdatedAt = @Now WHERE Id = @Id", new { Now = DateTime.Now, Id = Guid.Parse(id) });

        /// <summary>Proof-of-life rows dated in the range, with employee number, name and department; departmentIds ("'id1','id2'") limits them when given.</summary>
        public DataTable GetProofOfLifeReport(DateTime startDate, DateTime endDate, string departmentIds)
        {
            List<Guid> deps = IdList(departmentIds);
            return repository.QueryDataTable($@"
                SELECT e.number, e.name, d.name AS depName, p.DateProofOfLife, p.DateNextProofOfLife
                FROM {Table<EmployeeProofOfLifeDto>()} p
                INNER JOIN Employees e ON e.idEmployees = p.IdEmployees
                LEFT JOIN Department d ON d.idDepartment = e.idDepartment
                WHERE p.DeletedAt IS NULL AND e.deletedAt IS NULL AND p.DateProofOfLife BETWEEN @Start AND @End"
                + (deps.Count > 0 ? " AND e.idDepartment IN @Deps" : "") + " ORDER BY e.number, p.DateProofOfLife",
                new { Start = startDate, End = endDate, Deps = deps });
        }

        // Ids given as "'id1','id2'" (as SelectionTree.GetSelectedIdEmployeesList makes them).
        private static List<Guid> IdList(string ids) =>
            (ids ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(x => Guid.Parse(x.Trim().Trim('\''))).ToList();

        /// <summary>Movements of the listed employees in the range, with number, rhEmployeeNumber, name and the device's number (code).</summary>
        public DataTable GetEmployeesMovimentsFromInterval(string idEmployees, DateTime startDate, DateTime endDate)
        {
            return repository.QueryDataTable(@"
                SET DATEFORMAT ymd;
                SELECT m.*, e.number, e.rhEmployeeNumber, e.name AS emplName, dv.number AS code
                FROM Moviments m
                INNER JOIN Employees e ON e.idEmployees = m.idEmployee
                LEFT JOIN Devices dv ON dv.idDevices = m.device
                WHERE m.deletedAt IS NULL AND m.ignored = 0 AND m.idEmployee IN @Ids
                  AND m.date BETWEEN @Start AND @End
                ORDER BY e.number, m.date", new { Ids = IdList(idEmployees), Start = startDate, End = endDate });
        }

        /// <summary>The employee's own parameters (name, value).</summary>
        public DataTable GetEmployeesParameters(string idEmployee)
        {
            return repository.QueryDataTable(@"
                SELECT * FROM EmployeesParameters WHERE deletedAt IS NULL AND idEmployee = @IdEmployee",
                new { IdEmployee = Guid.Parse(idEmployee) });
        }

        /// <summary>
        /// The employee's absences that overlap the range (only approved ones when approved), with
        /// employee number, rhEmployeeNumber, emplName and notes, the reason's code (codeReason), name and abbreviation,
        /// the department's code (departmentCode) and description (depDescription), and numberDays (calendar days from start to end).
        /// </summary>
        public DataTable GetEmployeeDatePeriodAbsencesAll(string idEmployee, DateTime startDate, DateTime endDate, bool approved)
        {
            DataTable table = repository.QueryDataTable(@"
                SET DATEFORMAT ymd;
                SELECT a.*, e.number, e.rhEmployeeNumber, e.name AS emplName, e.notes, r.code AS codeReason, r.name AS reasonName, r.abbreviation,
                    d.code AS departmentCode, d.description AS depDescription
                FROM Absences a
                INNER JOIN Employees e ON e.idEmployees = a.idEmployees
                LEFT JOIN Reasons r ON r.idReasons = a.reason
                LEFT JOIN Department d ON d.idDepartment = e.idDepartment
                WHERE a.deletedAt IS NULL AND a.idEmployees = @IdEmployee
                  AND a.startDate <= @End AND a.endDate >= @Start" + (approved ? " AND a.approved = 1" : "") + @"
                ORDER BY a.startDate", new { IdEmployee = Guid.Parse(idEmployee), Start = startDate, End = endDate });
            table.Columns.Add("numberDays", typeof(int));
            foreach (DataRow row in table.Rows)
                row["numberDays"] = row["startDate"] is DateTime start && row["endDate"] is DateTime end ? (end.Date - start.Date).Days + 1 : 0;
            return table;
        }

        /// <summary>Movements of the listed employees ("'id1','id2'") in the range, with the employee number and name.</summary>
        public DataTable GetEmployeeAllMovimentsByListIdEmployeesAndInterval(string idEmployees, DateTime startDate, DateTime endDate)
        {
            return repository.QueryDataTable(@"
                SET DATEFORMAT ymd;
                SELECT m.*, e.number, e.name
                FROM Moviments m
                INNER JOIN Employees e ON e.idEmployees = m.idEmployee
                WHERE m.deletedAt IS NULL AND m.ignored = 0 AND m.idEmployee IN @Ids
                  AND m.date BETWEEN @Start AND @End
                ORDER BY e.number, m.date", new { Ids = IdList(idEmployees), Start = startDate, End = endDate });
        }

        /// <summary>The employee's vacations that overlap the range, with numberDays.</summary>
        public DataTable getEmployeeVacationsByPeriod(string idEmployee, DateTime startDate, DateTime endDate)
        {
            return repository.QueryDataTable(@"
                SET DATEFORMAT ymd;
                SELECT v.* FROM Vacations v
                WHERE v.deletedAt IS NULL AND v.idEmployees = @IdEmployee AND v.startDate <= @End AND v.endDate >= @Start
                ORDER BY v.startDate", new { IdEmployee = Guid.Parse(idEmployee), Start = startDate, End = endDate });
        }

        /// <summary>Vacations of the listed employees ("'id1','id2'") that overlap the range, with name and numberProfessionalSituation.</summary>
        public DataTable getEmployeeVacationsByPeriodAndListEmployees(string idEmployees, DateTime startDate, DateTime endDate)
        {
            return repository.QueryDataTable(@"
                SET DATEFORMAT ymd;
                SELECT v.*, e.number, e.name, e.numberProfessionalSituation
                FROM Vacations v
                INNER JOIN Employees e ON e.idEmployees = v.idEmployees
                WHERE v.deletedAt IS NULL AND v.idEmployees IN @Ids AND v.startDate <= @End AND v.endDate >= @Start
                ORDER BY e.number, v.startDate", new { Ids = IdList(idEmployees), Start = startDate, End = endDate });
        }

        /// <summary>
        /// Absences of the listed employees ("'id1','id2'") that overlap the range (only approved ones when approved),
        /// with emplName, numberProfessionalSituation, the reason's code (codeReason) and countAsPresence.
        /// </summary>
        public DataTable GetEmployeesAbsencesByList(string idEmployees, DateTime startDate, DateTime endDate, bool approved)
        {
            return repository.QueryDataTable(@"
                SET DATEFORMAT ymd;
                SELECT a.*, e.number, e.name AS emplName, e.numberProfessionalSituation, r.code AS codeReason, ISNULL(r.countAsPresence, 0) AS countAsPresence
                FROM Absences a
                INNER JOIN Employees e ON e.idEmployees = a.idEmployees
                LEFT JOIN Reasons r ON r.idReasons = a.reason
                WHERE a.deletedAt IS NULL AND a.idEmployees IN @Ids
                  AND a.startDate <= @End AND a.endDate >= @Start" + (approved ? " AND a.approved = 1" : "") + @"
                ORDER BY e.number, a.startDate", new { Ids = IdList(idEmployees), Start = startDate, End = endDate });
        }

        /// <summary>The employee's movements with a work code in the range, with rhEmployeeNumber and the name of the task of that code (taskName).</summary>
        public DataTable GetLastEmployeeMovimentsWorkCodeFrominterval(string idEmployee, DateTime startDate, DateTime endDate)
        {
            return repository.QueryDataTable(@"
                SET DATEFORMAT ymd;
                SELECT m.*, e.rhEmployeeNumber, (SELECT MAX(t.name) FROM TaskManagement t WHERE t.code = m.workcode AND t.deletedAt IS NULL) AS taskName
                FROM Moviments m
                INNER JOIN Employees e ON e.idEmployees = m.idEmployee
                WHERE m.deletedAt IS NULL AND m.ignored = 0 AND m.idEmployee = @IdEmployee
                  AND m.date BETWEEN @Start AND @End
                  AND m.workcode IS NOT NULL AND m.workcode <> '' AND m.workcode <> '0'
                ORDER BY m.date", new { IdEmployee = Guid.Parse(idEmployee), Start = startDate, End = endDate });
        }

        /// <summary>
        /// The employee's vacation days in the range, in the column order Meta4 joins them by:
        /// idEmployees, idVacations, startDate, endDate, observations, number, emplName, depName, count, old;
        /// then rhEmployeeNumber and numberDays (read by the Sage and SiRHus exports).
        /// </summary>
        public DataTable GetEmployeeDatePeriodVacations(string idEmployee, DateTime startDate, DateTime endDate)
        {
            return repository.QueryDataTable(@"
                SET DATEFORMAT ymd;
                SELECT v.idEmployees, v.idVacations, v.startDate, v.endDate, v.observations, e.number, e.name AS emplName, d.name AS depName, 0 AS count, CASE WHEN v.old = 1 THEN 1 ELSE 0 END AS old, e.rhEmployeeNumber, v.numberDays
                FROM Vacations v
                INNER JOIN Employees e ON e.idEmployees = v.idEmployees
                LEFT JOIN Department d ON d.idDepartment = e.idDepartment
                WHERE v.deletedAt IS NULL AND v.idEmployees = @IdEmployee AND v.startDate <= @End AND v.endDate >= @Start
                ORDER BY v.startDate", new { IdEmployee = Guid.Parse(idEmployee), Start = startDate, End = endDate });
        }

        /// <summary>Movements (not ignored) of the listed employees in the range, with the MovementColumns and the device's number as deviceNumber.</summary>
        public DataTable GetMovimentsFromIntervalByEmp(List<string> idEmployees, DateTime startDate, DateTime endDate)
        {
            return repository.QueryDataTable(@"
                SET DATEFORMAT ymd;
                SELECT " + MovementColumns + @", dv.number AS deviceNumber
                FROM Moviments m
                INNER JOIN Employees e ON e.idEmployees = m.idEmployee
                LEFT JOIN Devices dv ON dv.idDevices = m.device
                WHERE m.deletedAt IS NULL AND m.ignored = 0 AND m.idEmployee IN @Ids
                  AND m.date BETWEEN @Start AND @End
                ORDER BY e.number, m.date", new { Ids = idEmployees.Select(Guid.Parse).ToList(), Start = startDate, End = endDate });
        }

        /// <summary>The employee with that number.</summary>
        public DataTable GetEmployeeFromNumber(int number) =>
            repository.QueryDataTable("SELECT * FROM Employees WHERE deletedAt IS NULL AND number = @Number", new { Number = number });

        /// <summary>The task with that code.</summary>
        public DataTable getTaskManagementByCode(string code) =>
            repository.QueryDataTable("SELECT * FROM TaskManagement WHERE deletedAt IS NULL AND code = @Code", new { Code = code });

        private static Guid? OptId(string id) => Guid.TryParse(id, out Guid g) ? g : (Guid?)null;

        /// <summary>Inserts the task when idTaskManagement is "-1" (or not an id), else updates it; its id, or "-1" when not saved. Further values callers pass after idEmployees are not stored.</summary>
        public string AddOrUpdateTaskManagement(string idTaskManagement, string code, string name, string idTaskManagementProfile, int active, string barcodeNumber, string idParent, string idMachines, string idTaskManagementUnits,
            int minNumberEmployees, int maxNumberEmployees, int taskManagementIndexType, double taskManagementIndexValue, string idCostCenter, string nameDevice, string observations, DateTime expectedHours,
            string card, string iconName, byte[] iconBytes, string codeAuxiliar, string idEmployees = "", params object[] unused)
        {
            bool isNew = !Guid.TryParse(idTaskManagement, out Guid id);
            if (isNew) id = Guid.NewGuid();
            var p = new { id, code, name, profile = OptId(idTaskManagementProfile), active, barcodeNumber, parent = OptId(idParent), machines = OptId(idMachines), units = OptId(idTaskManagementUnits),
                minNumberEmployees, maxNumberEmployees, taskManagementIndexType, taskManagementIndexValue, costCenter = OptId(idCostCenter), nameDevice, observations, expectedHours,
                card, iconName, iconBytes, codeAuxiliar, idEmployees, now = DateTime.Now };
            string sql = isNew
                ? @"INSERT INTO TaskManagement (idTaskManagement, code, name, idTaskManagementProfile, active, barcodeNumber, idParent, idMachines, idTaskManagementUnits, minNumberEmployees, maxNumberEmployees, taskManagementIndexType, taskManagementIndexValue, idCostCenter, nameDevice, observations, expectedHours, card, iconName, iconBytes, codeAuxiliar, idEmployees, createdAt)
                    VALUES (@id, @code, @name, @profile, @active, @barcodeNumber, @parent, @machines, @units, @minNumberEmployees, @maxNumberEmployees, @taskManagementIndexType, @taskManagementIndexValue, @costCenter, @nameDevice, @observations, @expectedHours, @card, @iconName, @iconBytes, @codeAuxiliar, @idEmployees, @now)"
                : @"UPDATE TaskManagement SET code = @code, name = @name, idTaskManagementProfile = @profile, active = @active, barcodeNumber = @barcodeNumber, idParent = @parent, idMachines = @machines, idTaskManagementUnits = @units,
                    minNumberEmployees = @minNumberEmployees, maxNumberEmployees = @maxNumberEmployees, taskManagementIndexType = @taskManagementIndexType, taskManagementIndexValue = @taskManagementIndexValue, idCostCenter = @costCenter,
                    nameDevice = @nameDevice, observations = @observations, expectedHours = @expectedHours, card = @card, iconName = @iconName, iconBytes = @iconBytes, codeAuxiliar = @codeAuxiliar, idEmployees = @idEmployees, updatedAt = @now WHERE idTaskManagement = @id";
            return repository.Execute(sql, p) > 0 ? id.ToString() : "-1";
        }

        /// <summary>
        /// Audit rows in the range with the user's employee name, usernameAD (nameUser), username and source (app);
        /// only those of the listed employees' users unless idEmployees ("'id1','id2'") is empty.
        /// </summary>
        public DataTable GetSystemAuditByDate(DateTime startDate, DateTime endDate, string idEmployees)
        {
            return repository.QueryDataTable(@"
                SET DATEFORMAT ymd;
                SELECT s.date, s.descriptionPT, s.descriptionEN, s.descriptionFR, s.descriptionES, s.source AS app,
                       e.name, u.usernameAD AS nameUser, u.username
                FROM SystemAudit s
                LEFT JOIN Users u ON u.idUsers = s.idUser
                LEFT JOIN Employees e ON e.idEmployees = u.idEmployees
                WHERE s.deletedAt IS NULL AND s.date BETWEEN @Start AND @End" +
                (string.IsNullOrEmpty(idEmployees) ? "" : " AND u.idEmployees IN @Ids") + @"
                ORDER BY s.date", new { Start = startDate, End = endDate, Ids = IdList(idEmployees) });
        }

        /// <summary>Absences of the listed employees ("'id1','id2'") overlapping the range (only approved ones when approved), with idEmployee, reasonName and idReason.</summary>
        public DataTable GetAllEmployeesAbsences(string idEmployees, DateTime startDate, DateTime endDate, bool approved)
        {
            return repository.QueryDataTable(@"
                SET DATEFORMAT ymd;
                SELECT a.idEmployees AS idEmployee, a.startDate, a.endDate, a.reason AS idReason, r.name AS reasonName
                FROM Absences a
                LEFT JOIN Reasons r ON r.idReasons = a.reason
                WHERE a.deletedAt IS NULL AND a.idEmployees IN @Ids
                  AND a.startDate <= @End AND a.endDate >= @Start" + (approved ? " AND a.approved = 1" : "") + @"
                ORDER BY a.startDate", new { Ids = IdList(idEmployees), Start = startDate, End = endDate });
        }

        /// <summary>Vacations of the listed employees overlapping the range.</summary>
        public DataTable GetAllEmployeesVacations(string idEmployees, DateTime startDate, DateTime endDate)
        {
            return repository.QueryDataTable(@"
                SET DATEFORMAT ymd;
                SELECT v.idEmployees, v.startDate, v.endDate
                FROM Vacations v
                WHERE v.deletedAt IS NULL AND v.idEmployees IN @Ids AND v.startDate <= @End AND v.endDate >= @Start
                ORDER BY v.startDate", new { Ids = IdList(idEmployees), Start = startDate, End = endDate });
        }

        /// <summary>Movements (idEmployee, date) of the listed employees in the range, by date.</summary>
        public DataTable GetAllEmployeesMovements(string idEmployees, DateTime startDate, DateTime endDate)
        {
            return repository.QueryDataTable(@"
                SET DATEFORMAT ymd;
                SELECT m.idEmployee, m.date
                FROM Moviments m
                WHERE m.deletedAt IS NULL AND m.ignored = 0 AND m.idEmployee IN @Ids AND m.date BETWEEN @Start AND @End
                ORDER BY m.date", new { Ids = IdList(idEmployees), Start = startDate, End = endDate });
        }

        /// <summary>Number of the employee's first active RFID card; "0" when none.</summary>
        public string getEmployeeCardNumber(string idEmployee)
        {
            var dt = repository.QueryDataTable(@"
                SELECT TOP 1 c.cardNumber
                FROM RfidCards c
                INNER JOIN EmployeesRfidCards ec ON ec.idRfidCards = c.idRfidCards
                WHERE c.deletedAt IS NULL AND ec.deletedAt IS NULL AND ec.idEmployees = @IdEmployee AND c.cardNumber IS NOT NULL
                ORDER BY c.createdAt", new { IdEmployee = Guid.Parse(idEmployee) });
            return dt.Rows.Count > 0 ? dt.Rows[0][0].ToString() : "0";
        }

        /// <summary>Every exception type: idExceptionType, name.</summary>
        public DataTable GetAllExceptionType() =>
            repository.QueryDataTable("SELECT IdExceptionType AS idExceptionType, Name AS name FROM ExceptionType WHERE DeletedAt IS NULL ORDER BY Name");

        /// <summary>The employee's exceptions dated within the range (whole days), oldest first.</summary>
        public DataTable GetEmployeeExceptionFromDateInterval(string idEmployee, DateTime startDate, DateTime endDate) =>
            repository.QueryDataTable("SELECT IdException AS idException, Day AS day, Month AS month, Year AS year, Date AS date, IdEmployee AS idEmployee, IdMoviment AS idMoviment, ExceptionType AS exceptionType, Priority AS priority, Comments AS comments, Trated AS trated, Ignored AS ignored FROM Exceptions WHERE IdEmployee = @IdEmployee AND Date >= @StartDate AND Date < @EndDate AND DeletedAt IS NULL ORDER BY Date",
                new { IdEmployee = Guid.Parse(idEmployee), StartDate = startDate.Date, EndDate = endDate.Date.AddDays(1) });

        /// <summary>Sets a schedule change's status (0 pending, 1 approved, 2 refused); 0 when done, -1 when not.</summary>
        public int UpdateSchedulesChangesStatus(string idSchedulesChange, int status) =>
            Guid.TryParse(idSchedulesChange, out Guid id) && repository.Execute("UPDATE SchedulesChanges SET Status = @status, UpdatedAt = @now WHERE IdSchedulesChange = @id", new { status, now = DateTime.Now, id }) > 0 ? 0 : -1;

        /// <summary>The employee's planned schedule of the day (the no-schedule day when none): one row with idSchedules.</summary>
        public DataTable GetEmployeeScheduleFromDate(string idEmployee, DateTime date) =>
            repository.QueryDataTable("SELECT s.IdSchedules AS idSchedules, s.Name AS name FROM Schedules s WHERE s.IdSchedules = COALESCE((SELECT TOP 1 IdSchedule FROM AiSchedules WHERE DeletedAt IS NULL AND IdEmployee = @id AND Date >= @day AND Date < @next ORDER BY Date), @none)",
                new { id = new Guid(idEmployee), day = date.Date, next = date.Date.AddDays(1), none = new Guid("0c4ee874-5dfc-4f9d-8b8f-be71e65fb8af") });

        /// <summary>The employee's schedule change of the day, if any (idSchedulesChange, idScheduleAfter ...).</summary>
        public DataTable GetEmployeeScheduleChangeFromDate(string idEmployee, DateTime date) =>
            repository.QueryDataTable("SELECT * FROM SchedulesChanges WHERE DeletedAt IS NULL AND IdEmployee = @id AND Date >= @day AND Date < @next ORDER BY CreatedAt DESC",
                new { id = new Guid(idEmployee), day = date.Date, next = date.Date.AddDays(1) });

        public DataTable GetSchedule(string idSchedules) =>
            repository.QueryDataTable("SELECT * FROM Schedules WHERE IdSchedules = @id", new { id = new Guid(idSchedules) });

        public int DelSchedulesChanges(string idSchedulesChange) =>
            repository.Execute("UPDATE SchedulesChanges SET DeletedAt = @now WHERE IdSchedulesChange = @id", new { now = DateTime.Now, id = new Guid(idSchedulesChange) }) > 0 ? 0 : -1;

        /// <summary>Rewrites a schedule change as pending; 0 when done, -1 when not.</summary>
        public int UpdateSchedulesChanges(string idSchedulesChange, DateTime date, string idEmployee, string idScheduleAfter, string idScheduleBefore, string notes, int origin) =>
            repository.Execute("UPDATE SchedulesChanges SET Date = @date, IdEmployee = @emp, idScheduleAfter = @after, idScheduleBefore = @before, Origin = @origin, Status = 0, UpdatedAt = @now WHERE IdSchedulesChange = @id",
                new { date, emp = new Guid(idEmployee), after = new Guid(idScheduleAfter), before = new Guid(idScheduleBefore), origin, now = DateTime.Now, id = new Guid(idSchedulesChange) }) > 0 ? 0 : -1;

        /// <summary>Adds a pending schedule change; its id, or "-1" when not added.</summary>
        public string addSchedulesChanges(DateTime date, string idEmployee, string idScheduleAfter, string idScheduleBefore, string notes, int origin)
        {
            var id = Guid.NewGuid();
            return repository.Execute("INSERT INTO SchedulesChanges (IdSchedulesChange, Date, IdEmployee, Status, idScheduleBefore, idScheduleAfter, Origin, CreatedAt) VALUES (@id, @date, @emp, 0, @before, @after, @origin, @now)",
                new { id, date, emp = new Guid(idEmployee), before = new Guid(idScheduleBefore), after = new Guid(idScheduleAfter), origin, now = DateTime.Now }) > 0 ? id.ToString() : "-1";
        }

        #region Machines

        public DataTable getAllMachines() =>
            repository.QueryDataTable("SELECT * FROM Machines WHERE deletedAt IS NULL ORDER BY code");

        public DataTable getMachineById(string idMachines) =>
            Guid.TryParse(idMachines, out Guid id) ? repository.QueryDataTable("SELECT * FROM Machines WHERE idMachines = @id AND deletedAt IS NULL", new { id }) : null;

        /// <summary>Sets the machine's active flag (1 enabled, 0 disabled); 0 when done, -1 when not.</summary>
        public int deleteMachine(string idMachines, int active) =>
            Guid.TryParse(idMachines, out Guid id) && repository.Execute("UPDATE Machines SET active = @active, updatedAt = @now WHERE idMachines = @id", new { active, now = DateTime.Now, id }) > 0 ? 0 : -1;

        /// <summary>Inserts the machine when idMachines is "-1" (or not an id), else updates it; its id, or "-1" when not saved.</summary>
        public string AddOrUpdateMachines(string idMachines, string code, string name, string price, int active, string nameDevice, string card, string serialNumber, string iconName, byte[] iconBytes, bool canWorkWithoutEmployee)
        {
            bool isNew = !Guid.TryParse(idMachines, out Guid id);
            if (isNew) id = Guid.NewGuid();
            decimal.TryParse((price ?? "").Replace(',', '.'), NumberStyles.Any, CultureInfo.InvariantCulture, out decimal value);
            var p = new { id, code, name, price = value, active, nameDevice, card, serialNumber, iconName, iconBytes, canWorkWithoutEmployee, now = DateTime.Now };
            string sql = isNew
                ? "INSERT INTO Machines (idMachines, code, name, price, active, nameDevice, card, serialNumber, iconName, iconBytes, canWorkWithoutEmployee, createdAt) VALUES (@id, @code, @name, @price, @active, @nameDevice, @card, @serialNumber, @iconName, @iconBytes, @canWorkWithoutEmployee, @now)"
                : "UPDATE Machines SET code = @code, name = @name, price = @price, active = @active, nameDevice = @nameDevice, card = @card, serialNumber = @serialNumber, iconName = @iconName, iconBytes = @iconBytes, canWorkWithoutEmployee = @canWorkWithoutEmployee, updatedAt = @now WHERE idMachines = @id";
            return repository.Execute(sql, p) > 0 ? id.ToString() : "-1";
        }

        #endregion

        #region Sectors

        /// <summary>The sectors by number; only the one with idSectors when it is an id, only those with this number when it is not -1.</summary>
        public DataTable GetSectors(string idSectors, int number)
        {
            Guid.TryParse(idSectors, out Guid id);
            return repository.QueryDataTable("SELECT * FROM Sectors WHERE deletedAt IS NULL AND (@id = @empty OR idSectors = @id) AND (@number = -1 OR number = @number) ORDER BY number",
                new { id, empty = Guid.Empty, number });
        }

        /// <summary>Sets the sector's active flag; the rows changed, or -1 for an id that is not one.</summary>
        public int UpdateSectorsActiveState(string idSectors, bool active) =>
            Guid.TryParse(idSectors, out Guid id) ? repository.Execute("UPDATE Sectors SET active = @active, updatedAt = @now WHERE idSectors = @id", new { active, now = DateTime.Now, id }) : -1;

        /// <summary>Inserts the sector when idSectors is "-1" (or not an id), else updates it; its id, or "-1" when not saved.</summary>
        public string AddOrUpdateSectors(string idSectors, int number, string name, bool active, bool lastSector, string code)
        {
            bool isNew = !Guid.TryParse(idSectors, out Guid id);
            if (isNew) id = Guid.NewGuid();
            var p = new { id, number, name, active, lastSector, code, now = DateTime.Now };
            string sql = isNew
                ? "INSERT INTO Sectors (idSectors, number, name, active, lastSector, code, codeEticadata, createdAt) VALUES (@id, @number, @name, @active, @lastSector, @code, @code, @now)"
                : "UPDATE Sectors SET number = @number, name = @name, active = @active, lastSector = @lastSector, code = @code, codeEticadata = @code, updatedAt = @now WHERE idSectors = @id";
            return repository.Execute(sql, p) > 0 ? id.ToString() : "-1";
        }

        /// <summary>The machines (idMachines, name) in no sector other than idSectors.</summary>
        public DataTable GetMachinesNotInSectors(string idSectors)
        {
            Guid.TryParse(idSectors, out Guid id);
            return repository.QueryDataTable("SELECT idMachines, name FROM Machines m WHERE deletedAt IS NULL AND NOT EXISTS (SELECT 1 FROM SectorsMachines s WHERE s.idMachines = m.idMachines AND s.idSectors <> @id) ORDER BY name", new { id });
        }

        /// <summary>The sectors (idSectors, number, name) no sector other than idSectors depends on.</summary>
        public DataTable GetSectorsNotDependent(string idSectors)
        {
            Guid.TryParse(idSectors, out Guid id);
            return repository.QueryDataTable("SELECT idSectors, number, name FROM Sectors s WHERE deletedAt IS NULL AND NOT EXISTS (SELECT 1 FROM SectorsDependent d WHERE d.idSectorsMain = s.idSectors AND d.idSectors <> @id) ORDER BY number", new { id });
        }

        public DataTable GetSectorsMachines(string idSectors) =>
            repository.QueryDataTable("SELECT * FROM SectorsMachines WHERE idSectors = @id", new { id = Guid.Parse(idSectors) });

        /// <summary>The sectors idSectors depends on (idSectorsMain).</summary>
        public DataTable GetSectorsDependent(string idSectors) =>
            repository.QueryDataTable("SELECT * FROM SectorsDependent WHERE idSectors = @id", new { id = Guid.Parse(idSectors) });

        public int DeleteSectorsMachines(string idSectors) =>
            repository.Execute("DELETE FROM SectorsMachines WHERE idSectors = @id", new { id = Guid.Parse(idSectors) });

        public int DeleteSectorsDependent(string idSectors) =>
            repository.Execute("DELETE FROM SectorsDependent WHERE idSectors = @id", new { id = Guid.Parse(idSectors) });

        public int AddSectorsMachines(string idSectors, string idMachines) =>
            repository.Execute("INSERT INTO SectorsMachines (idSectorsMachines, idSectors, idMachines, createdAt) VALUES (@key, @id, @idMachines, @now)",
                new { key = Guid.NewGuid(), id = Guid.Parse(idSectors), idMachines = Guid.Parse(idMachines), now = DateTime.Now });

        /// <summary>Records that idSectors depends on idSectorsMain.</summary>
        public int AddSectorsDependent(string idSectorsMain, string idSectors) =>
            repository.Execute("INSERT INTO SectorsDependent (idSectorsDependent, idSectorsMain, idSectors, createdAt) VALUES (@key, @main, @id, @now)",
                new { key = Guid.NewGuid(), main = Guid.Parse(idSectorsMain), id = Guid.Parse(idSectors), now = DateTime.Now });

        #endregion

        #region TaskManagement

        /// <summary>The tasks whose code or name holds filter, the disabled ones too when showDisabled, by code, with the name of their cost centre (costCenter).</summary>
        public DataTable getAllTaskManagement(string filter, bool showDisabled, string idUsers, bool isPortal, bool bGetAllTaskManagementByCostCenter = false, bool bGetAllTaskManagementFavourites = false) =>
            repository.QueryDataTable(@"SELECT t.*, c.name AS costCenter FROM TaskManagement t LEFT JOIN CostCenter c ON c.idCostCenter = t.idCostCenter
                WHERE t.deletedAt IS NULL AND (@showDisabled = 1 OR t.active = 1) AND (t.code LIKE @filter OR t.name LIKE @filter) ORDER BY t.code",
                new { showDisabled = showDisabled ? 1 : 0, filter = "%" + filter + "%" });

        /// <summary>Sets the task's active flag (1 enabled, 0 disabled); 0 when done, -1 when not.</summary>
        public int deleteTaskManagement(string idTaskManagement, int active) =>
            Guid.TryParse(idTaskManagement, out Guid id) && repository.Execute("UPDATE TaskManagement SET active = @active, updatedAt = @now WHERE idTaskManagement = @id", new { active, now = DateTime.Now, id }) > 0 ? 0 : -1;

        #endregion

        /// <summary>
        /// Employees with what they hold for the devices: idEmployees, idDepartment, number, name,
        /// privilege, and 1/0 for password, card, fingerPrint and face (no device password is stored).
        /// </summary>
        public DataTable GetEmployeesDetailAccess()
        {
            return repository.QueryDataTable(@"
                SELECT e.IdEmployees AS idEmployees, e.IdDepartment AS idDepartment, e.Number AS number, e.Name AS name,
                  ISNULL(e.DevicePrivilege, 0) AS privilege, 0 AS password,
                  CASE WHEN EXISTS (SELECT 1 FROM EmployeesRfidCards c WHERE c.IdEmployees = e.IdEmployees AND c.DeletedAt IS NULL) THEN 1 ELSE 0 END AS card,
                  CASE WHEN EXISTS (SELECT 1 FROM EmployeesFingerPrint f WHERE f.IdEmployees = e.IdEmployees AND f.DeletedAt IS NULL) THEN 1 ELSE 0 END AS fingerPrint,
                  CASE WHEN EXISTS (SELECT 1 FROM EmployeesFace f WHERE f.IdEmployees = e.IdEmployees AND f.DeletedAt IS NULL) THEN 1 ELSE 0 END AS face
                FROM Employees e
                WHERE e.DeletedAt IS NULL
                ORDER BY e.Number");
        }

        /// <summary>
        /// Device commands created in the range; status 4 only done, 7 only not done, other all.
        /// Filters apply when given: idDevice, idCommands, devices (quoted list "'id1', 'id2'"), description.
        /// </summary>
        public DataTable GetCommands(int status, DateTime startDate, DateTime endDate, string idDevice, string idCommands, bool deleted, string devices, string description)
        {
            return repository.QueryDataTable($@"
                SET DATEFORMAT ymd;
                SELECT c.IdCommandsDevices AS idCommandsDevices, c.IdDevices AS idDevices, d.Name AS deviceName, c.IdCommands AS idCommands,
                  c.Description AS description, c.Parameters AS parameters, c.Done AS done, c.CreatedAt AS createdAt, c.UpdatedAt AS updatedAt
                FROM {Table<CommandsDeviceDto>()} c
                LEFT JOIN Devices d ON d.IdDevices = c.IdDevices
                WHERE c.DeletedAt IS {(deleted ? "NOT " : "")}NULL AND c.CreatedAt BETWEEN @Start AND @End"
                + (status == 4 ? " AND c.Done = 1" : status == 7 ? " AND (c.Done = 0 OR c.Done IS NULL)" : "")
                + (idDevice != "" ? " AND c.IdDevices = @IdDevice" : "")
                + (idCommands != "" ? " AND c.IdCommands = @IdCommands" : "")
                + (devices != "" ? " AND c.IdDevices IN @Devices" : "")
                + (description != "" ? " AND c.Description LIKE @Description" : "") + @"
                ORDER BY c.CreatedAt DESC",
                new
                {
                    Start = startDate, End = endDate, Devices = IdList(devices), Description = "%" + description + "%",
                    IdDevice = idDevice == "" ? Guid.Empty : Guid.Parse(idDevice), IdCommands = idCommands == "" ? Guid.Empty : Guid.Parse(idCommands)
                });
        }

        /// <summary>Marks the device command deleted (CommandsDevices keeps no reason or user).</summary>
        public bool DeleteCommand(string idCommandsDevices, int origin, string reason, string idUser) =>
            repository.Delete<CommandsDeviceDto>(Guid.Parse(idCommandsDevices));
    

        /// <summary>Marks the employee's vacation deleted; the rows changed.</summary>
        public int delEmployeeVacations(string idEmployee, string idVacation) =>
            repository.Execute($"UPDATE {Table<VacationDto>()} SET DeletedAt = @Now WHERE IdVacations = @Id AND IdEmployees = @IdEmployee",
                new { Now = DateTime.Now, Id = Guid.Parse(idVacation), IdEmployee = Guid.Parse(idEmployee) });

        /// <summary>The employee's vacation resume of the year: idVacationsResume, year, total, used, older, olderApproved, code, notes.</summary>
        public DataTable GetEmployeeYearVacationsResume(string idEmployee, int year) =>
            repository.QueryDataTable($@"SELECT IdVacationsResume AS idVacationsResume, Year AS year, Total AS total, Used AS used, Older AS older, OlderApproved AS olderApproved, Code AS code, Notes AS notes
                FROM {Table<VacationResumeDto>()} WHERE DeletedAt IS NULL AND IdEmployee = @IdEmployee AND Year = @Year", new { IdEmployee = Guid.Parse(idEmployee), Year = year });

        /// <summary>Writes the vacation resume's figures; the rows changed.</summary>
        public int UpdateVacationsResume(string idVacationsResume, string idEmployee, int year, double total, double used, double older, string code, string notes) =>
            repository.Execute($@"UPDATE {Table<VacationResumeDto>()} SET IdEmployee = @IdEmployee, Year = @Year, Total = @Total, Used = @Used, Older = @Older, Code = @Code, Notes = @Notes, UpdatedAt = @Now
                WHERE IdVacationsResume = @Id", new { Id = Guid.Parse(idVacationsResume), IdEmployee = Guid.Parse(idEmployee), Year = year, Total = total, Used = used, Older = older, Code = code, Notes = notes, Now = DateTime.Now });

        /// <summary>The ids of the document types the employee may see, as "'id1','id2'".</summary>
        public string GetListOfIdsEmployeesDocumentsType(string idEmployee) =>
            string.Join(",", repository.QueryCustom<Guid>($"SELECT IdDocumentsType FROM {Table<EmployeeDocumentTypeDto>()} WHERE deletedAt IS NULL AND IdEmployees = @IdEmployee",
                new { IdEmployee = Guid.Parse(idEmployee) }).Select(x => $"'{x}'"));

        /// <summary>Document types (id, name): all when ids is empty, else those of the list "'id1','id2'".</summary>
        public DataTable GetAllDocumentsType(string ids)
        {
            var list = IdList(ids);
            return repository.QueryDataTable($"SELECT Id, Name FROM DocumentsType WHERE deletedAt IS NULL{(ids == "" ? "" : " AND Id IN @Ids")} ORDER BY Name", new { Ids = list });
        }
    
        /// <summary>
        /// GetWorkResume keeping only the rows that match each set filter: faults, exceptions, extra hours,
        /// approved extra hours, late time, absences.
        /// </summary>
        public DataTable GetWorkResume(DateTime startDate, DateTime endDate, string idEmployee, string idEmployees, bool onlyFaults, bool onlyExceptions,
            bool onlyExtraHours, bool onlyExtraHoursApproved, bool onlyLateTime, bool onlyAbsences)
        {
            DataTable table = GetWorkResume(startDate, endDate, idEmployee, idEmployees);
            foreach (DataRow row in table.Select().Where(r => (onlyFaults && !(r["Fault"] is true)) || (onlyExceptions && !(r["HasExceptions"] is int e && e == 1))
                || (onlyExtraHours && !(r["extraHours"] is DateTime x && x.TimeOfDay.Ticks > 0)) || (onlyExtraHoursApproved && !(r["ExtraHoursAproved"] is true))
                || (onlyLateTime && !(r["lateTime"] is DateTime l && l.TimeOfDay.Ticks > 0)) || (onlyAbsences && string.IsNullOrEmpty(r["AbsenceDescription"] as string))))
                table.Rows.Remove(row);
            return table;
        }

        /// <summary>The employee's movements (not ignored) in the range, with the employee number and name.</summary>
        public DataTable GetEmployeeAllMovimentsFrominterval(string idEmployee, DateTime startDate, DateTime endDate) =>
            GetEmployeeAllMovimentsByListIdEmployeesAndInterval(idEmployee, startDate, endDate);

        /// <summary>The vacations exported to Primavera/Sage: the employee's approved vacations in the range.</summary>
        public DataTable getEmployeeVacationsByPeriodToPrimavera(string idEmployee, DateTime startDate, DateTime endDate) =>
            GetEmployeeDatePeriodVacations(idEmployee, startDate, endDate);

        /// <summary>
        /// Records a swap of schedules between two employees on a day; with flag 1 the swap is applied at once
        /// (a schedule change per employee). Returns the rows written.
        /// </summary>
        public int AddSchedulesChangesRequest(string idEmployeeRequester, string idEmployees1, string idEmployees2, string idSchedules1, string idSchedules2,
            DateTime date, int allowSaveAndSendPersonnelCard, int flag)
        {
            var now = DateTime.Now;
            int rows = repository.Execute("INSERT INTO SchedulesChangesRequests (IdSchedulesChangesRequests, IdEmployees1, IdEmployees2, Date, CreatedAt) VALUES (@Id, @E1, @E2, @Date, @Now)",
                new { Id = Guid.NewGuid(), E1 = Guid.Parse(idEmployees1), E2 = Guid.Parse(idEmployees2), Date = date.Date, Now = now });
            if (flag == 1)
                foreach (var (employee, before, after) in new[] { (idEmployees1, idSchedules1, idSchedules2), (idEmployees2, idSchedules2, idSchedules1) })
                    rows += repository.Execute("INSERT INTO SchedulesChanges (IdSchedulesChange, Date, IdEmployee, Status, CreatedAt, idScheduleBefore, idScheduleAfter) VALUES (@Id, @Date, @E, 1, @Now, @Before, @After)",
                        new { Id = Guid.NewGuid(), Date = date.Date, E = Guid.Parse(employee), Now = now, Before = Guid.Parse(before), After = Guid.Parse(after) });
            return rows;
        }

        /// <summary>The parameter SendToCloud as the settings last saved it.</summary>
        public bool SendToCloud { get; private set; }

        public void SetSendToCloud(bool sendToCloud) => SendToCloud = sendToCloud;

        /// <summary>
        /// Tracking requests of the listed employees ("'id1','id2'") made in the range, or whose vacation, absence or
        /// movement falls in it (byOccurrenceDate), with the names of the employee, of who made, approved and deleted
        /// the request and the occurrence date; a missing approval or deletion date comes as 1900-01-01.
        /// </summary>
        public DataTable getTrackingRequestsCompleteByEmployeeAndDate(string idEmployees, DateTime startDate, DateTime endDate, bool byOccurrenceDate)
        {
            return repository.QueryDataTable(@"
                SET DATEFORMAT ymd;
                SELECT * FROM (
                    SELECT t.idTrackingRequests, t.dateRequest, t.typeOfTracking, e.number, e.name, w.name AS nameEmployeesWhoMadeTheRequest,
                           CASE t.typeOfTracking WHEN 'moviments' THEN m.date WHEN 'absences' THEN a.startDate ELSE v.startDate END AS occurrenceDate,
                           t.approvedRejected, ap.name AS nameEmployeeApprove, ISNULL(t.dateApprovedRejected, '1900-01-01') AS dateApprovedRejected,
                           t.deleted, de.name AS nameEmployeeDeleted, ISNULL(t.dateDeleted, '1900-01-01') AS dateDeleted
                    FROM TrackingRequests t
                    INNER JOIN Employees e ON e.idEmployees = t.idEmployeesRequest
                    LEFT JOIN Employees w ON w.idEmployees = t.idEmployeesWhoMadeTheRequest
                    LEFT JOIN Employees ap ON CAST(ap.idEmployees AS nvarchar(max)) = t.idEmployeesApprovedRejected
                    LEFT JOIN Employees de ON CAST(de.idEmployees AS nvarchar(max)) = t.idEmployeesDeleted
                    LEFT JOIN Moviments m ON m.idMoviments = t.idGeneral
                    LEFT JOIN Absences a ON a.idAbsences = t.idGeneral
                    LEFT JOIN Vacations v ON v.idVacations = t.idGeneral
                    WHERE t.deletedAt IS NULL AND t.idEmployeesRequest IN @Ids) r
                WHERE r." + (byOccurrenceDate ? "occurrenceDate" : "dateRequest") + @" BETWEEN @Start AND @End
                ORDER BY r.dateRequest", new { Ids = IdList(idEmployees), Start = startDate, End = endDate });
        }

        /// <summary>Number of employees (enabled, not deleted) that count against the licence's users limit.</summary>
        public int getEmployeesCount() =>
            Convert.ToInt32(repository.QueryDataTable("SELECT COUNT(*) FROM Employees WHERE deletedAt IS NULL AND enable = 1", new { }).Rows[0][0]);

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
                    approved, isTimeMoviment, isAccessMoviment, approvedBySuperior, insertType, manualyClassified, idZones, ignored, ignoreToBreakTime, driveMovement, createdAt)
                VALUES (@Id, @IdEmployee, @Date, @Day, @Month, @Year, @MovimentType, @Device, @IdUser, @Justification, @WorkCode, @Latitude, @Longitude,
                    @Approved, @IsTimeMoviment, @IsAccessMoviment, @ApprovedBySuperior, @InsertType, @ManualyClassified, @IdZones, 0, 0, 0, @CreatedAt)",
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

        private static Guid IdOf(string id) => Guid.TryParse(id, out Guid guid) ? guid : Guid.Empty;

        /// <summary>The absence (its id) with its employee (idEmployee), period, reason, justification and comments.</summary>
        public DataTable GetAbsence(string idAbsence) =>
            repository.QueryDataTable(@"SELECT idAbsences, idEmployees AS idEmployee, startDate, endDate, reason, justify, comments, approved, approvedBySuperior
                FROM Absences WHERE deletedAt IS NULL AND idAbsences = @Id", new { Id = IdOf(idAbsence) });

        /// <summary>The employee's absences that overlap the period.</summary>
        public DataTable GetEmployeeDatePeriodAbsences(string idEmployee, DateTime startDate, DateTime endDate) =>
            repository.QueryDataTable(@"SELECT idAbsences, startDate, endDate, reason FROM Absences
                WHERE deletedAt IS NULL AND idEmployees = @Id AND startDate < @End AND endDate > @Start ORDER BY startDate",
                new { Id = IdOf(idEmployee), Start = startDate, End = endDate });

        /// <summary>The justification documents of the absence, in the columns idAbsencesJustification, idAbsences, idEmployees, justificationName, justificationBytes.</summary>
        public DataTable getJustificationNameFromDatabase(string idAbsence) =>
            repository.QueryDataTable(@"SELECT idAbsencesJustification, idAbsences, idEmployees, justificationName, justificationBytes
                FROM AbsencesJustification WHERE deletedAt IS NULL AND idAbsences = @Id", new { Id = IdOf(idAbsence) });

        public int deleteJustificationFromDatabase(string idAbsencesJustification) =>
            repository.Execute("UPDATE AbsencesJustification SET deletedAt = GETDATE() WHERE idAbsencesJustification = @Id", new { Id = IdOf(idAbsencesJustification) });

        public int DeleteApprovals(string idApprovals) =>
            repository.Execute("UPDATE Approvals SET deletedAt = GETDATE() WHERE idApprovals = @Id", new { Id = IdOf(idApprovals) });

        /// <summary>What hangs on an employee's deleted absence: its justification documents and its approval record.</summary>
        public int delEmployeeAbsences(string idEmployee, string idAbsence) =>
            repository.Execute(@"UPDATE AbsencesJustification SET deletedAt = GETDATE() WHERE deletedAt IS NULL AND idAbsences = @Id AND idEmployees = @IdEmployee;
                UPDATE Approvals SET deletedAt = GETDATE() WHERE deletedAt IS NULL AND idGeneral = @Id",
                new { Id = IdOf(idAbsence), IdEmployee = IdOf(idEmployee) });

        /// <summary>
        /// Proofs of life made in the range (an employee's row holds the proof's date and the next one due), with the employee's
        /// number, name and department. filter: 0 all, 1 suspended (disabled) employees, 2 regular (enabled) ones; showNotDone
        /// adds the employees whose next proof fell due in the range and is past without a new one.
        /// </summary>
        public DataTable GetProofOfLifeReportEmployees(DateTime startDate, DateTime endDate, int filter, string departmentIds, bool showNotDone)
        {
            List<Guid> deps = IdList(departmentIds);
            return repository.QueryDataTable($@"
                SELECT e.number, e.name, d.name AS depName, p.DateProofOfLife, p.DateRealProofOfLife, p.DateNextProofOfLife
                FROM {Table<EmployeeProofOfLifeDto>()} p
                INNER JOIN Employees e ON e.idEmployees = p.IdEmployees
                LEFT JOIN Department d ON d.idDepartment = e.idDepartment
                WHERE p.DeletedAt IS NULL AND e.deletedAt IS NULL AND (p.DateProofOfLife BETWEEN @Start AND @End"
                + (showNotDone ? " OR p.DateNextProofOfLife BETWEEN @Start AND @End AND p.DateNextProofOfLife < @Now)" : ")")
                + (filter == 1 ? " AND e.enable = 0" : filter == 2 ? " AND e.enable = 1" : "")
                + (deps.Count > 0 ? " AND e.idDepartment IN @Deps" : "") + " ORDER BY e.number, p.DateProofOfLife",
                new { Start = startDate, End = endDate, Now = DateTime.Now, Deps = deps });
        }

        /// <summary>How many proofs of life were made in the range (by their real date): one row a department, or one a day when groupByDay.</summary>
        public DataTable GetProofOfLifeReportStatistics(DateTime startDate, DateTime endDate, string departmentIds, bool groupByDay)
        {
            List<Guid> deps = IdList(departmentIds);
            string group = groupByDay ? "CAST(p.DateRealProofOfLife AS date)" : "d.name";
            return repository.QueryDataTable($@"
                SELECT {group} AS description, COUNT(*) AS total
                FROM {Table<EmployeeProofOfLifeDto>()} p
                INNER JOIN Employees e ON e.idEmployees = p.IdEmployees
                LEFT JOIN Department d ON d.idDepartment = e.idDepartment
                WHERE p.DeletedAt IS NULL AND e.deletedAt IS NULL AND p.DateRealProofOfLife BETWEEN @Start AND @End"
                + (deps.Count > 0 ? " AND e.idDepartment IN @Deps" : "") + $" GROUP BY {group} ORDER BY {group}",
                new { Start = startDate, End = endDate, Deps = deps });
        }

        /// <summary>
        /// Movements made on the listed devices ("'id1','id2'") in the range, with the device's name and the
        /// employee's number, name and department; by device and date when orderByDevice, else by date.
        /// </summary>
        public DataTable GetMovimentsFromDeviceReport(string idDevices, bool orderByDevice, DateTime startDate, DateTime endDate) =>
            repository.QueryDataTable(@"
                SET DATEFORMAT ymd;
                SELECT dv.name AS deviceName, e.idEmployees, e.number, e.name, d.name AS depName, m.date
                FROM Moviments m
                INNER JOIN Devices dv ON dv.idDevices = m.device
                INNER JOIN Employees e ON e.idEmployees = m.idEmployee
                LEFT JOIN Department d ON d.idDepartment = e.idDepartment
                WHERE m.deletedAt IS NULL AND m.device IN @Devices AND m.date BETWEEN @Start AND @End
                ORDER BY " + (orderByDevice ? "dv.name, m.date" : "m.date"), new { Devices = IdList(idDevices), Start = startDate, End = endDate });

        /// <summary>The movements made in the zones in the range, with the zone's and device's names and the employee's number and name, by employee and date.</summary>
        public DataTable GetMovimentsFromZones(List<Guid> idZones, DateTime startDate, DateTime endDate) =>
            repository.QueryDataTable(@"
                SET DATEFORMAT ymd;
                SELECT m.idZones, z.name AS zone, e.idEmployees, e.number, e.name, m.date, dv.name AS deviceName
                FROM Moviments m
                INNER JOIN Zones z ON z.idZones = m.idZones
                INNER JOIN Employees e ON e.idEmployees = m.idEmployee
                LEFT JOIN Devices dv ON dv.idDevices = m.device
                WHERE m.deletedAt IS NULL AND m.idZones IN @Zones AND m.date BETWEEN @Start AND @End
                ORDER BY e.number, m.date", new { Zones = idZones, Start = startDate, End = endDate });

        /// <summary>A reading from this temperature up (in °C) is elevated.</summary>
        public const double ElevatedTemperature = 37.5;

        /// <summary>
        /// The temperatures the devices recorded with the employees' movements in the range: filter 0 and 3 all of them,
        /// 1 and 4 the elevated ones, 2 and 5 the normal ones. Filters 0-2 give each reading (number, name, depName,
        /// date, deviceName, temperature); 3-5 the totals of each employee (number, name, depName, readings, maxTemperature).
        /// </summary>
        public DataTable GetTemperatureRecord(int filter, DateTime startDate, DateTime endDate)
        {
            string readings = @"
                FROM Moviments m
                INNER JOIN Employees e ON e.idEmployees = m.idEmployee
                LEFT JOIN Department d ON d.idDepartment = e.idDepartment
                LEFT JOIN Devices dv ON dv.idDevices = m.device
                WHERE m.deletedAt IS NULL AND m.temperature IS NOT NULL AND m.date BETWEEN @Start AND @End" +
                (filter % 3 == 1 ? " AND m.temperature >= @Elevated" : filter % 3 == 2 ? " AND m.temperature < @Elevated" : "");
            return repository.QueryDataTable("SET DATEFORMAT ymd; " + (filter < 3
                ? "SELECT e.number, e.name, d.name AS depName, m.date, dv.name AS deviceName, m.temperature" + readings + " ORDER BY m.date, e.number"
                : "SELECT e.number, e.name, d.name AS depName, COUNT(*) AS readings, MAX(m.temperature) AS maxTemperature" + readings + " GROUP BY e.number, e.name, d.name ORDER BY e.number"),
                new { Start = startDate, End = endDate, Elevated = ElevatedTemperature });
        }

        /// <summary>The movement types of an entry (work, break, extra hours): a teleworker whose last movement is one of them is working.</summary>
        private static readonly Guid[] TeleworkEntries = { new Guid("47dbbf47-5a16-4c7b-85eb-f85f88e83cce"), new Guid("e1129b5a-e175-4e50-8a4c-01a4f89d5a53"), new Guid("efbee471-0088-4938-b963-2d3ef7b63a55") };

        /// <summary>Telework movements are those sent with pictures (TeleworkPictures); the columns the telework pages read.</summary>
        private const string TeleworkMovements = @"
                SELECT m.idMoviments, e.idEmployees, e.number, e.name, m.date, m.movimentType, '' AS mtName, m.latitude, m.longitude, d.name AS profile,
                       (SELECT COUNT(*) FROM TeleworkPictures p WHERE p.idMoviments = m.idMoviments AND p.deletedAt IS NULL) AS totalImages
                FROM Moviments m
                INNER JOIN Employees e ON e.idEmployees = m.idEmployee
                LEFT JOIN Department d ON d.idDepartment = e.idDepartment
                WHERE m.deletedAt IS NULL AND EXISTS (SELECT 1 FROM TeleworkPictures p WHERE p.idMoviments = m.idMoviments AND p.deletedAt IS NULL)";

        /// <summary>The telework movements of the listed employees ("'id1','id2'") in the range, by date.</summary>
        public DataTable GetMovimentsTeleworkIdEmployees(string idEmployees, DateTime startDate, DateTime endDate) =>
            repository.QueryDataTable("SET DATEFORMAT ymd; " + TeleworkMovements + " AND m.idEmployee IN @Ids AND m.date BETWEEN @Start AND @End ORDER BY m.date",
                new { Ids = IdList(idEmployees), Start = startDate, End = endDate });

        /// <summary>The movements of the listed employees in the range that carry telework pictures.</summary>
        public DataTable GetTeleworkPictures(string idEmployees, DateTime startDate, DateTime endDate) => GetMovimentsTeleworkIdEmployees(idEmployees, startDate, endDate);

        /// <summary>The last telework movements (at most count), newest first: of one employee, or of every employee in the range.</summary>
        public DataTable GetLastEmployeeMovimentsTelework(string idEmployee, int count) =>
            repository.QueryDataTable("SET DATEFORMAT ymd; SELECT TOP " + count + " * FROM (" + TeleworkMovements + " AND m.idEmployee = @Id) t ORDER BY date DESC", new { Id = Guid.Parse(idEmployee) });

        public DataTable GetLastMovimentsTelework(int count, string idUser, DateTime startDate, DateTime endDate) =>
            repository.QueryDataTable("SET DATEFORMAT ymd; SELECT TOP " + count + " * FROM (" + TeleworkMovements + " AND m.date BETWEEN @Start AND @End) t ORDER BY date DESC", new { Start = startDate, End = endDate });

        /// <summary>The teleworkers working now: those whose last telework movement of today is an entry.</summary>
        public int GetTelewrokUsersOnline() =>
            GetLastMovimentsTelework(int.MaxValue, null, DateTime.Today, DateTime.Today.AddDays(1).AddSeconds(-1)).Rows.Cast<DataRow>()
                .GroupBy(r => r["idEmployees"].ToString()).Count(g => g.First()["movimentType"] is Guid type && TeleworkEntries.Contains(type));

        /// <summary>
        /// The pictures sent with a telework movement (date, the employee's number, imageName, imageBytes, and the url and
        /// portalURL the page fills), oldest first: filter 1 only the last one, else all of them.
        /// </summary>
        public DataTable GetTeleworkPicturesByMovement(string idMoviments, int filter)
        {
            var pictures = repository.QueryDataTable(@"
                SELECT p.idTeleworkPictures, p.date, e.number, e.name, p.imageName, p.imageBytes, '' AS url, '' AS portalURL
                FROM TeleworkPictures p
                INNER JOIN Moviments m ON m.idMoviments = p.idMoviments
                INNER JOIN Employees e ON e.idEmployees = m.idEmployee
                WHERE p.deletedAt IS NULL AND p.idMoviments = @Id ORDER BY p.date", new { Id = Guid.Parse(idMoviments) });
            while (filter == 1 && pictures.Rows.Count > 1) pictures.Rows.RemoveAt(0);
            return pictures;
        }

        /// <summary>
        /// The schedule swaps asked between employees (SchedulesChangesRequests) on days of the range in which a listed employee
        /// ("'id1','id2'") takes part (side 0), asked (side 1) or was asked (side 2): id, date, both employees, status (the
        /// other employee's answer) and statusSuperior (the superior's), each 0 pending, 1 approved, 2 refused; with a
        /// status filter of 0 to 2 only those whose status is that one, by date.
        /// </summary>
        public DataTable GetSchedulesChangesRequests(string idEmployees, DateTime startDate, DateTime endDate, int status, int side)
        {
            var ids = IdList(idEmployees);
            string who = side == 1 ? "r.IdEmployees1 IN @Ids" : side == 2 ? "r.IdEmployees2 IN @Ids" : "(r.IdEmployees1 IN @Ids OR r.IdEmployees2 IN @Ids)";
            return repository.QueryDataTable($@"SELECT r.IdSchedulesChangesRequests AS id, r.Date AS date, e1.Number AS number1, e1.Name AS name1, e2.Number AS number2, e2.Name AS name2,
                    ISNULL(r.Status, 0) AS status, ISNULL(r.StatusSuperior, 0) AS statusSuperior
                FROM SchedulesChangesRequests r INNER JOIN Employees e1 ON e1.IdEmployees = r.IdEmployees1 INNER JOIN Employees e2 ON e2.IdEmployees = r.IdEmployees2
                WHERE r.DeletedAt IS NULL AND {who} AND r.Date BETWEEN @Start AND @End{(status >= 0 && status <= 2 ? " AND ISNULL(r.Status, 0) = @Status" : "")}
                ORDER BY r.Date", new { Ids = ids, Start = startDate, End = endDate, Status = status });
        }

        /// <summary>Sets the answer of the employee asked for a schedule swap (0 pending, 1 approved, 2 refused); 0 when done, -1 when not.</summary>
        public int UpdateSchedulesChangesRequestStatus(string idSchedulesChangesRequests, int status) =>
            Guid.TryParse(idSchedulesChangesRequests, out Guid id) && repository.Execute("UPDATE SchedulesChangesRequests SET Status = @status, UpdatedAt = @now WHERE IdSchedulesChangesRequests = @id", new { status, now = DateTime.Now, id }) > 0 ? 0 : -1;

        /// <summary>Sets the superior's approval of a schedule swap (0 pending, 1 approved, 2 refused); 0 when done, -1 when not.</summary>
        public int UpdateSchedulesChangesRequestStatusSuperior(string idSchedulesChangesRequests, int status) =>
            Guid.TryParse(idSchedulesChangesRequests, out Guid id) && repository.Execute("UPDATE SchedulesChangesRequests SET StatusSuperior = @status, UpdatedAt = @now WHERE IdSchedulesChangesRequests = @id", new { status, now = DateTime.Now, id }) > 0 ? 0 : -1;

        /// <summary>
        /// Every plan (profile) the employee was given, for SAP's change of scale: rhEmployeeNumber, emplName, dataInit, dataEnd,
        /// profileCode, profileName, by start.
        /// </summary>
        public DataTable GetEmployeeAllProfilesSAP(string idEmployee)
        {
            return repository.QueryDataTable(@"
                SELECT e.rhEmployeeNumber, e.name AS emplName, ep.dataInit, ep.dataEnd, p.code AS profileCode, p.name AS profileName
                FROM EmployeeProfile ep
                INNER JOIN Employees e ON e.idEmployees = ep.idEmployee
                INNER JOIN Profile p ON p.idProfile = ep.idProfile
                WHERE ep.deletedAt IS NULL AND ep.idEmployee = @IdEmployee
                ORDER BY ep.dataInit", new { IdEmployee = Guid.Parse(idEmployee) });
        }

        #region TaskManagement

        /// <summary>The active machines, by code.</summary>
        public DataTable getAllMachinesEnabled() =>
            repository.QueryDataTable("SELECT * FROM Machines WHERE deletedAt IS NULL AND active = 1 ORDER BY code");

        /// <summary>The cost centres (idCostCenter, code, name), by name, for the tasks the user edits.</summary>
        public DataTable GetAllCentrosCusto(string idUsers) =>
            repository.QueryDataTable("SELECT IdCostCenter AS idCostCenter, Code AS code, Name AS name FROM CostCenter WHERE DeletedAt IS NULL ORDER BY Name");

        public DataTable getTaskManagementById(string idTaskManagement) =>
            repository.QueryDataTable("SELECT * FROM TaskManagement WHERE idTaskManagement = @id", new { id = Guid.Parse(idTaskManagement) });

        /// <summary>The task's machine copies (its sub-tasks), by code, with their machine as idMachine.</summary>
        public DataTable getTaskManagementChildrens(string idTaskManagement) =>
            repository.QueryDataTable("SELECT t.*, t.idMachines AS idMachine FROM TaskManagement t WHERE t.deletedAt IS NULL AND t.idParent = @id ORDER BY t.code", new { id = Guid.Parse(idTaskManagement) });

        /// <summary>Deletes the task's machine copies.</summary>
        public int deleteTaskManagementChildrens(string idTaskManagement) =>
            repository.Execute("UPDATE TaskManagement SET deletedAt = @now WHERE idParent = @id AND deletedAt IS NULL", new { now = DateTime.Now, id = Guid.Parse(idTaskManagement) });

        /// <summary>The sectors the task goes through (idSectors, sector name and number, position, done), by position and number.</summary>
        public DataTable GetTaskManagementSectors(string idTaskManagement) =>
            repository.QueryDataTable(@"SELECT ts.idTaskManagementSectors, ts.idTaskManagement, ts.idSectors, ts.position, ts.done, ts.dateDone, ts.active, s.name, s.number
                FROM TaskManagementSectors ts INNER JOIN Sectors s ON s.idSectors = ts.idSectors
                WHERE ts.deletedAt IS NULL AND ts.idTaskManagement = @id ORDER BY ts.position, s.number", new { id = Guid.Parse(idTaskManagement) });

        /// <summary>Links the task to the sector at the given position, done or not, active or not.</summary>
        public int AddTaskManagementSectors(string idTaskManagement, string idSectors, int position, bool done, bool active) =>
            repository.Execute("INSERT INTO TaskManagementSectors (idTaskManagementSectors, idTaskManagement, idSectors, position, done, active, createdAt) VALUES (@key, @task, @sector, @position, @done, @active, @now)",
                new { key = Guid.NewGuid(), task = Guid.Parse(idTaskManagement), sector = Guid.Parse(idSectors), position, done, active, now = DateTime.Now });

        public int DeleteTaskManagementSectors(string idTaskManagement, string idSectors) =>
            repository.Execute("UPDATE TaskManagementSectors SET deletedAt = @now WHERE idTaskManagement = @task AND idSectors = @sector AND deletedAt IS NULL",
                new { now = DateTime.Now, task = Guid.Parse(idTaskManagement), sector = Guid.Parse(idSectors) });

        #endregion

        #region Sectors movements

        /// <summary>The sectors linked to the user (UsersSectors), by number.</summary>
        public DataTable GetUsersSectors(string idUsers) =>
            repository.QueryDataTable(@"SELECT s.* FROM Sectors s INNER JOIN UsersSectors us ON us.idSectors = s.idSectors
                WHERE s.deletedAt IS NULL AND us.deletedAt IS NULL AND us.idUsers = @id ORDER BY s.number", new { id = Guid.Parse(idUsers) });

        /// <summary>The active tasks (idTaskManagement, code, name) that go through the sector and are not finished there, by code.</summary>
        public DataTable GetTasksInSector(string idSectors) =>
            repository.QueryDataTable(@"SELECT t.idTaskManagement, t.code, t.name FROM TaskManagement t INNER JOIN TaskManagementSectors ts ON ts.idTaskManagement = t.idTaskManagement
                WHERE t.deletedAt IS NULL AND ts.deletedAt IS NULL AND t.active = 1 AND ts.done = 0 AND ts.idSectors = @id ORDER BY t.code", new { id = Guid.Parse(idSectors) });

        /// <summary>The sector's active machines (idMachines, code, name) with no open movement, by name.</summary>
        public DataTable GetMachinesBySectorAvailable(string idSectors) =>
            repository.QueryDataTable(@"SELECT m.idMachines, m.code, m.name FROM Machines m INNER JOIN SectorsMachines sm ON sm.idMachines = m.idMachines
                WHERE m.deletedAt IS NULL AND sm.deletedAt IS NULL AND m.active = 1 AND sm.idSectors = @id
                  AND NOT EXISTS (SELECT 1 FROM TaskManagementEmployeesOrMachinesMovements v WHERE v.idMachines = m.idMachines AND v.deletedAt IS NULL AND v.done = 0)
                ORDER BY m.name", new { id = Guid.Parse(idSectors) });

        /// <summary>
        /// The enabled employees (idEmployees, number, name) whose user works in the sector (linked in UsersSectors, or with
        /// AllSectorsAvailable), by number; when hideNotAppearing, not those whose user is marked NotAppearOnSectorsAddMovements.
        /// idUsers is the user asking, who sees every such employee.
        /// </summary>
        public DataTable GetAllEmployeesByUserAndSector(string idUsers, string idSectors, bool hideNotAppearing) =>
            repository.QueryDataTable(@"SELECT e.idEmployees, e.number, e.name FROM Employees e INNER JOIN Users u ON u.idEmployees = e.idEmployees
                WHERE e.deletedAt IS NULL AND u.deletedAt IS NULL AND e.enable = 1
                  AND (u.allSectorsAvailable = 1 OR EXISTS (SELECT 1 FROM UsersSectors us WHERE us.idUsers = u.idUsers AND us.idSectors = @sector AND us.deletedAt IS NULL))
                  AND (@hide = 0 OR u.notAppearOnSectorsAddMovements IS NULL OR u.notAppearOnSectorsAddMovements = 0)
                ORDER BY e.number", new { sector = Guid.Parse(idSectors), hide = hideNotAppearing ? 1 : 0 });

        /// <summary>
        /// Adds an employee's (idEmployees) or a machine's (idMachines) movement on the task in the sector, started and ended by the
        /// employees given; its normal hours are the time from start to end less the extra and break hours (none when negative),
        /// kept as a time of day on 2000-01-01 as the validation page keeps them. An open movement (done false) has neither end nor
        /// normal hours until it is closed. Its id.
        /// </summary>
        public string InsertTaskManagementEmployeesOrMachinesMovements(string idTaskManagement, string idEmployees, string idMachines, string idSectors, string idEmployeesStart, string idEmployeesEnd,
            DateTime startDate, DateTime endDate, string done, bool approved, bool fromDevice, DateTime extraHours, DateTime breakHours, DateTime driveHours, string observations)
        {
            var id = Guid.NewGuid();
            bool closed = Convert.ToBoolean(done);
            TimeSpan normal = endDate - startDate - extraHours.TimeOfDay - breakHours.TimeOfDay;
            if (normal.TotalHours < 0) normal = TimeSpan.Zero;
            repository.Execute(@"INSERT INTO TaskManagementEmployeesOrMachinesMovements (idTaskManagementEmployeesOrMachinesMovements, idTaskManagement, idEmployees, idMachines, idSectors, idEmployeesStart, idEmployeesEnd,
                    startDate, endDate, done, approved, fromDevice, normalHours, extraHours, breakHours, driveHours, observations, createdAt)
                VALUES (@id, @task, @employee, @machine, @sector, @start, @end, @startDate, @endDate, @done, @approved, @fromDevice, @normal, @extraHours, @breakHours, @driveHours, @observations, @now)",
                new { id, task = Guid.Parse(idTaskManagement), employee = OptId(idEmployees), machine = OptId(idMachines), sector = Guid.Parse(idSectors), start = OptId(idEmployeesStart), end = OptId(idEmployeesEnd),
                    startDate, endDate = closed ? endDate : (DateTime?)null, done = closed, approved, fromDevice,
                    normal = closed ? new DateTime(2000, 1, 1).Add(new TimeSpan(normal.Hours, normal.Minutes, normal.Seconds)) : (DateTime?)null,
                    extraHours, breakHours, driveHours, observations, now = DateTime.Now });
            return id.ToString();
        }

        /// <summary>
        /// The sector's grid: its tasks (type 0; id of the task in the sector, done when finished there) and the movements on them
        /// (type 1; employee or machine name as employee, done when closed), the finished ones only when asked; movements only of
        /// the employee idEmployee, or of the departments idDepartments ("'id1','id2'"), when given. By task code, type and start.
        /// </summary>
        public DataTable GetTaskManagementSectorsGridInformation(string idSectors, string idDepartments, string idEmployee, bool showMovementsDone, bool showTasksDone) =>
            repository.QueryDataTable(@"
                SELECT ts.idTaskManagementSectors AS id, t.idTaskManagement, t.code, t.name, '' AS employee, ts.createdAt AS startDate, ts.dateDone AS endDate, 0 AS type, ts.done
                FROM TaskManagementSectors ts INNER JOIN TaskManagement t ON t.idTaskManagement = ts.idTaskManagement
                WHERE ts.deletedAt IS NULL AND ts.idSectors = @sector AND (@tasksDone = 1 OR ts.done = 0)
                UNION ALL
                SELECT v.idTaskManagementEmployeesOrMachinesMovements AS id, t.idTaskManagement, t.code, t.name, COALESCE(e.name, m.name) AS employee, v.startDate, v.endDate, 1 AS type, v.done
                FROM TaskManagementEmployeesOrMachinesMovements v INNER JOIN TaskManagement t ON t.idTaskManagement = v.idTaskManagement
                INNER JOIN TaskManagementSectors ts ON ts.idTaskManagement = v.idTaskManagement AND ts.idSectors = v.idSectors AND ts.deletedAt IS NULL
                LEFT JOIN Employees e ON e.idEmployees = v.idEmployees LEFT JOIN Machines m ON m.idMachines = v.idMachines
                WHERE v.deletedAt IS NULL AND v.idSectors = @sector AND (@tasksDone = 1 OR ts.done = 0) AND (@movementsDone = 1 OR v.done = 0)"
                + (OptId(idEmployee) != null ? " AND v.idEmployees = @employee" : "")
                + (IdList(idDepartments).Count > 0 ? " AND e.idDepartment IN @deps" : "") + @"
                ORDER BY code, type, startDate",
                new { sector = Guid.Parse(idSectors), tasksDone = showTasksDone ? 1 : 0, movementsDone = showMovementsDone ? 1 : 0, employee = OptId(idEmployee), deps = IdList(idDepartments) });

        /// <summary>Whether a movement on the task in the sector is still open.</summary>
        public bool CheckIfTaskHasOpenMovements(string idSectors, string idTaskManagement) =>
            repository.QueryDataTable("SELECT 1 FROM TaskManagementEmployeesOrMachinesMovements WHERE deletedAt IS NULL AND done = 0 AND idSectors = @sector AND idTaskManagement = @task",
                new { sector = Guid.Parse(idSectors), task = Guid.Parse(idTaskManagement) }).Rows.Count > 0;

        /// <summary>Marks the task finished in the sector, now.</summary>
        public int FinishTaskManagementSectors(string idTaskManagement, string idSectors) =>
            repository.Execute("UPDATE TaskManagementSectors SET done = 1, dateDone = @now, updatedAt = @now WHERE idTaskManagement = @task AND idSectors = @sector AND deletedAt IS NULL",
                new { now = DateTime.Now, task = Guid.Parse(idTaskManagement), sector = Guid.Parse(idSectors) });

        /// <summary>Closes the movement at endDate, ended by idEmployeesEnd, approved or not.</summary>
        public int UpdateTaskManagementEmployeesOrMachinesMovementsDone(string id, string idEmployeesEnd, DateTime endDate, bool approved) =>
            repository.Execute("UPDATE TaskManagementEmployeesOrMachinesMovements SET done = 1, endDate = @endDate, idEmployeesEnd = @end, approved = @approved, updatedAt = @now WHERE idTaskManagementEmployeesOrMachinesMovements = @id",
                new { endDate, end = OptId(idEmployeesEnd), approved, now = DateTime.Now, id = Guid.Parse(id) });

        /// <summary>The enabled employees (idEmployees, number, name) with no open movement, only those whose user works in the sector when idSectors is one, only idEmployee when given.</summary>
        public DataTable GetEmployeesBySectorAvailable(string idSectors, string idEmployee) =>
            repository.QueryDataTable(@"SELECT e.idEmployees, e.number, e.name FROM Employees e
                WHERE e.deletedAt IS NULL AND e.enable = 1 AND (@employee IS NULL OR e.idEmployees = @employee)
                  AND (@sector IS NULL OR EXISTS (SELECT 1 FROM Users u WHERE u.idEmployees = e.idEmployees AND u.deletedAt IS NULL AND (u.allSectorsAvailable = 1
                       OR EXISTS (SELECT 1 FROM UsersSectors us WHERE us.idUsers = u.idUsers AND us.idSectors = @sector AND us.deletedAt IS NULL))))
                  AND NOT EXISTS (SELECT 1 FROM TaskManagementEmployeesOrMachinesMovements v WHERE v.idEmployees = e.idEmployees AND v.deletedAt IS NULL AND v.done = 0)
                ORDER BY e.number", new { sector = OptId(idSectors), employee = OptId(idEmployee) });

        #endregion

        #region Devices

        public DataTable getDevicesById(string idDevices) =>
            repository.QueryDataTable("SELECT * FROM Devices WHERE idDevices = @id", new { id = Guid.Parse(idDevices) });

        /// <summary>Queues for the device (idDevices; serialNumber names it to the user asking, idUsers) the command storing the work code with its description ("code|description").</summary>
        public bool AddWorkCodeToDevice(string code, string description, string serialNumber, string idDevices, string idUsers) =>
            repository.Insert(new CommandsDeviceDto { IdCommandsDevices = Guid.NewGuid(), IdDevices = Guid.Parse(idDevices), IdCommands = Oids.idCommandsSendWorkCode,
                Description = string.Format("Enviar código de trabalho {0} para o terminal {1}", code, serialNumber), Parameters = code + "|" + description });

        /// <summary>Queues for the device the command removing the work code (parameters: the code).</summary>
        public bool DeleteWorkCodeFromDevice(string code, string serialNumber, string idDevices, string idUsers) =>
            repository.Insert(new CommandsDeviceDto { IdCommandsDevices = Guid.NewGuid(), IdDevices = Guid.Parse(idDevices), IdCommands = Oids.idCommandsDeleteWorkCode,
                Description = string.Format("Eliminar código de trabalho {0} do terminal {1}", code, serialNumber), Parameters = code });

        #endregion

        #region Sectors validation

        /// <summary>
        /// The sector's finished movements started in the range (whole days), the open ones too when showAll, the approved ones
        /// too when showApproved: with task code and name, employee (or machine) name, and their times as text (startTime, endTime,
        /// extraHoursTime, breakHoursTime, driveHoursTime, "HH:mm"), by start.
        /// </summary>
        public DataTable GetTaskManagementEmployeesOrMachinesMovements(string idSectors, bool showApproved, bool showAll, DateTime startDate, DateTime endDate)
        {
            var dt = repository.QueryDataTable(@"SET DATEFORMAT ymd;
                SELECT v.idTaskManagementEmployeesOrMachinesMovements, v.idTaskManagement, t.code, t.name, COALESCE(e.name, m.name) AS employee, v.startDate, v.endDate,
                       v.normalHours, v.extraHours, v.breakHours, v.driveHours, v.observations, v.approved, v.done
                FROM TaskManagementEmployeesOrMachinesMovements v INNER JOIN TaskManagement t ON t.idTaskManagement = v.idTaskManagement
                LEFT JOIN Employees e ON e.idEmployees = v.idEmployees LEFT JOIN Machines m ON m.idMachines = v.idMachines
                WHERE v.deletedAt IS NULL AND v.idSectors = @sector AND v.startDate >= @start AND v.startDate < @end
                  AND (@showAll = 1 OR v.done = 1) AND (@showApproved = 1 OR v.approved = 0)
                ORDER BY v.startDate",
                new { sector = Guid.Parse(idSectors), start = startDate.Date, end = endDate.Date.AddDays(1), showAll = showAll ? 1 : 0, showApproved = showApproved ? 1 : 0 });
            foreach (var (name, from) in new[] { ("startTime", "startDate"), ("endTime", "endDate"), ("extraHoursTime", "extraHours"), ("breakHoursTime", "breakHours"), ("driveHoursTime", "driveHours") })
            {
                dt.Columns.Add(name, typeof(string));
                foreach (DataRow row in dt.Rows)
                    row[name] = row[from] == DBNull.Value ? "" : Convert.ToDateTime(row[from]).ToString("HH:mm");
            }
            return dt;
        }

        /// <summary>
        /// The movements started in the range on the tasks listed ("'id1', 'id2'"), by day, task code and start: their id, day
        /// ("dd-MM-yyyy"), task code, codeAuxiliar, name and observations (taskObservations), sector, employee (or machine) name,
        /// start and end, normal, extra, break and drive hours and observations.
        /// </summary>
        public DataTable GetTaskManagementEmployeesOrMachinesMovements(string idTasks, DateTime startDate, DateTime endDate)
        {
            var dt = repository.QueryDataTable(@"SET DATEFORMAT ymd;
                SELECT v.idTaskManagementEmployeesOrMachinesMovements, t.code, t.codeAuxiliar, t.name, t.observations AS taskObservations, s.name AS sector,
                       COALESCE(e.name, m.name) AS employee, v.startDate, v.endDate, v.normalHours, v.extraHours, v.breakHours, v.driveHours, v.observations
                FROM TaskManagementEmployeesOrMachinesMovements v INNER JOIN TaskManagement t ON t.idTaskManagement = v.idTaskManagement
                INNER JOIN Sectors s ON s.idSectors = v.idSectors
                LEFT JOIN Employees e ON e.idEmployees = v.idEmployees LEFT JOIN Machines m ON m.idMachines = v.idMachines
                WHERE v.deletedAt IS NULL AND v.idTaskManagement IN @tasks AND v.startDate BETWEEN @start AND @end
                ORDER BY v.startDate, t.code", new { tasks = IdList(idTasks), start = startDate, end = endDate });
            dt.Columns.Add("day", typeof(string)).SetOrdinal(1);
            foreach (DataRow row in dt.Rows)
                row["day"] = Convert.ToDateTime(row["startDate"]).ToString("dd-MM-yyyy");
            return dt;
        }

        /// <summary>Stores the movement's normal hours (a time of day on 2000-01-01).</summary>
        public int UpdateTaskManagementEmployeesOrMachinesMovementsNormalHours(string id, DateTime normalHours) =>
            repository.Execute("UPDATE TaskManagementEmployeesOrMachinesMovements SET normalHours = @normalHours, updatedAt = @now WHERE idTaskManagementEmployeesOrMachinesMovements = @id",
                new { normalHours, now = DateTime.Now, id = Guid.Parse(id) });

        /// <summary>Rewrites the movement's times, observations and approval as validated.</summary>
        public int UpdateTaskManagementEmployeesOrMachinesMovementsValidation(string id, DateTime startDate, DateTime endDate, DateTime normalHours, DateTime extraHours, DateTime breakHours, DateTime driveHours, string observations, bool approved) =>
            repository.Execute(@"UPDATE TaskManagementEmployeesOrMachinesMovements SET startDate = @startDate, endDate = @endDate, normalHours = @normalHours, extraHours = @extraHours, breakHours = @breakHours,
                driveHours = @driveHours, observations = @observations, approved = @approved, updatedAt = @now WHERE idTaskManagementEmployeesOrMachinesMovements = @id",
                new { startDate, endDate, normalHours, extraHours, breakHours, driveHours, observations, approved, now = DateTime.Now, id = Guid.Parse(id) });

        public int UpdateTaskManagementEmployeesOrMachinesMovementsApproved(string id, bool approved) =>
            repository.Execute("UPDATE TaskManagementEmployeesOrMachinesMovements SET approved = @approved, updatedAt = @now WHERE idTaskManagementEmployeesOrMachinesMovements = @id",
                new { approved, now = DateTime.Now, id = Guid.Parse(id) });

        public int DeleteTaskManagementEmployeesOrMachinesMovementsById(string id) =>
            repository.Execute("UPDATE TaskManagementEmployeesOrMachinesMovements SET deletedAt = @now WHERE idTaskManagementEmployeesOrMachinesMovements = @id", new { now = DateTime.Now, id = Guid.Parse(id) });

        #endregion

        #region Task-management hours reports

        // The finished movements started in the range with task, sector (and whether the task is finished there), machine and its
        // price, employee (number and name), the employees who started and ended them, and their length in whole minutes; only those of the sectors
        // (or machines, or tasks) listed ("'id1', 'id2'") unless the list is empty or holds the empty id ("All").
        private DataTable FinishedMovementsMinutes(string column, string ids, DateTime startDate, DateTime endDate)
        {
            var list = IdList(ids);
            var dt = repository.QueryDataTable(@"SELECT t.name AS task, s.name AS sector, ts.done, m.name AS machine, m.price, e.number AS employeeNumber, e.name AS employee,
                       es.name AS employeestarted, ee.name AS employeeFinished, v.startDate, v.endDate
                FROM TaskManagementEmployeesOrMachinesMovements v INNER JOIN TaskManagement t ON t.idTaskManagement = v.idTaskManagement
                INNER JOIN Sectors s ON s.idSectors = v.idSectors
                LEFT JOIN TaskManagementSectors ts ON ts.idTaskManagement = v.idTaskManagement AND ts.idSectors = v.idSectors AND ts.deletedAt IS NULL
                LEFT JOIN Machines m ON m.idMachines = v.idMachines LEFT JOIN Employees e ON e.idEmployees = v.idEmployees
                LEFT JOIN Employees es ON es.idEmployees = v.idEmployeesStart LEFT JOIN Employees ee ON ee.idEmployees = v.idEmployeesEnd
                WHERE v.deletedAt IS NULL AND v.done = 1 AND v.startDate BETWEEN @start AND @end"
                + (list.Count == 0 || list.Contains(Guid.Empty) ? "" : " AND v." + column + " IN @list") + " ORDER BY s.name, t.name, v.startDate",
                new { start = startDate, end = endDate, list });
            dt.Columns.Add("totalMinutes", typeof(int));
            foreach (DataRow row in dt.Rows)
                row["totalMinutes"] = row["endDate"] == DBNull.Value ? 0 : (int)(Convert.ToDateTime(row["endDate"]) - Convert.ToDateTime(row["startDate"])).TotalMinutes;
            return dt;
        }

        /// <summary>
        /// Minutes worked per task in each sector listed ("'id1', 'id2'"; all for the empty id) by the finished movements started in
        /// the range: sector, task, done (finished in the sector), totalMinutes, cost (the machines' minutes at their hourly price),
        /// numberOfTasks (1 a row); only tasks finished in the sector when onlyDone.
        /// </summary>
        public DataTable GetSectorTime(string idSectors, DateTime startDate, DateTime endDate, bool onlyDone)
        {
            var result = new DataTable();
            foreach (var (name, type) in new[] { ("sector", typeof(string)), ("task", typeof(string)), ("done", typeof(bool)), ("totalMinutes", typeof(int)), ("cost", typeof(double)), ("numberOfTasks", typeof(int)) })
                result.Columns.Add(name, type);
            foreach (var g in FinishedMovementsMinutes("idSectors", idSectors, startDate, endDate).Rows.Cast<DataRow>().GroupBy(r => (r["sector"].ToString(), r["task"].ToString())))
            {
                bool done = g.First()["done"] != DBNull.Value && Convert.ToBoolean(g.First()["done"]);
                if (!onlyDone || done)
                    result.Rows.Add(g.Key.Item1, g.Key.Item2, done, g.Sum(r => (int)r["totalMinutes"]), g.Sum(r => MachineCost(r)), 1);
            }
            return result;
        }

        /// <summary>The finished movements of the machines listed (all for the empty id) started in the range: task, sector, machine, employeestarted, employeeFinished, totalMinutes and cost (minutes at the machine's hourly price).</summary>
        public DataTable GetMachinesSector(string idMachines, DateTime startDate, DateTime endDate)
        {
            var dt = FinishedMovementsMinutes("idMachines", idMachines, startDate, endDate);
            dt.Columns.Add("cost", typeof(double));
            foreach (DataRow row in dt.Rows.Cast<DataRow>().Where(r => r["machine"] == DBNull.Value).ToList())
                dt.Rows.Remove(row);
            foreach (DataRow row in dt.Rows)
                row["cost"] = MachineCost(row);
            return dt;
        }

        /// <summary>Minutes (and machine cost) of the finished movements started in the range on the tasks listed ("'id1', 'id2'"), per task, sector and employee or machine: task, sector, employeeNumber, employee, machine, totalMinutes, cost.</summary>
        public DataTable GetTaskDetailsWithSectors(string idTasks, DateTime startDate, DateTime endDate) =>
            MinutesPerTaskSectorAndWorker(FinishedMovementsMinutes("idTaskManagement", idTasks, startDate, endDate));

        /// <summary>Minutes of the finished movements started in the range of the employees listed ("'id1', 'id2'"), per task, sector and employee, as GetTaskDetailsWithSectors gives them.</summary>
        public DataTable GetEmployeeSector(string idEmployees, DateTime startDate, DateTime endDate) =>
            MinutesPerTaskSectorAndWorker(FinishedMovementsMinutes("idEmployees", idEmployees, startDate, endDate));

        private static DataTable MinutesPerTaskSectorAndWorker(DataTable movements)
        {
            var result = new DataTable();
            foreach (var (name, type) in new[] { ("task", typeof(string)), ("sector", typeof(string)), ("employeeNumber", typeof(string)), ("employee", typeof(string)), ("machine", typeof(string)), ("totalMinutes", typeof(int)), ("cost", typeof(double)) })
                result.Columns.Add(name, type);
            foreach (var g in movements.Rows.Cast<DataRow>().GroupBy(r => (r["task"].ToString(), r["sector"].ToString(), r["employeeNumber"].ToString(), r["employee"].ToString(), r["machine"].ToString())))
                result.Rows.Add(g.Key.Item1, g.Key.Item2, g.Key.Item3, g.Key.Item4, g.Key.Item5, g.Sum(r => (int)r["totalMinutes"]), g.Sum(r => MachineCost(r)));
            return result;
        }

        private static double MachineCost(DataRow row) =>
            row["price"] == DBNull.Value ? 0 : Math.Round((int)row["totalMinutes"] * Convert.ToDouble(row["price"]) / 60, 2);

        #endregion

        /// <summary>The departments of the name (idDepartment, code, idFather ...), the imports' way to find a department a file names.</summary>
        public DataTable GetDepartmentDataTableByName(string name) =>
            repository.QueryDataTable("SELECT * FROM Department WHERE deletedAt IS NULL AND name = @Name", new { Name = name });

        /// <summary>
        /// The employees of the number, enabled or not: each import handles a disabled one itself, whatever flag it passes (enabled). An HR number
        /// (isRhEmployeeNumber: Eticadata's, which it keeps as the number too) is looked for as the number. The ciphered columns read in clear (Decrypted)
        /// and the city also as idCity, as the imports' update paths read them.
        /// </summary>
        public DataTable GetEmployeeFromNumber(int number, bool enabled, bool isRhEmployeeNumber) =>
            Decrypted(repository.QueryDataTable("SELECT *, City AS idCity FROM Employees WHERE deletedAt IS NULL AND number = @Number", new { Number = number }));

        /// <summary>The cities of the name (idCity, name), an import's way to find the city a file or an API names.</summary>
        public DataTable getCitiesByName(string name) =>
            repository.QueryDataTable("SELECT * FROM City WHERE deletedAt IS NULL AND name = @Name", new { Name = name });

        /// <summary>The employee's cards (idRfidCards, number), the latest given first when lastFirst, else the first given first.</summary>
        public DataTable GetEmployeeRfidCards(string idEmployee, bool lastFirst) =>
            repository.QueryDataTable(@"SELECT c.idRfidCards, c.cardNumber AS number, ec.createdAt FROM EmployeesRfidCards ec
                INNER JOIN RfidCards c ON c.idRfidCards = ec.idRfidCards
                WHERE ec.deletedAt IS NULL AND c.deletedAt IS NULL AND ec.idEmployees = @IdEmployee
                ORDER BY ec.createdAt " + (lastFirst ? "DESC" : "ASC"), new { IdEmployee = Guid.Parse(idEmployee) });

        /// <summary>
        /// The employees with their details (idEmployees, number, rhEmployeeNumber, name ...) by number: the enabled ones,
        /// the disabled too when showDisabled, only the disabled when onlyDisabled. The imports count the file's new
        /// numbers against them.
        /// </summary>
        public DataTable getAllEmployeesDetails(string idUsers, bool showDisabled, bool onlyDisabled = false) =>
            repository.QueryDataTable(@"SELECT * FROM Employees WHERE deletedAt IS NULL
                AND (@OnlyDisabled = 1 AND enable = 0 OR @OnlyDisabled = 0 AND (@ShowDisabled = 1 OR enable = 1)) ORDER BY number",
                new { ShowDisabled = showDisabled ? 1 : 0, OnlyDisabled = onlyDisabled ? 1 : 0 });

        /// <summary>The enabled employees of the cloud's database, which holds all of its clients, counted against the cloud's users limit.</summary>
        public int GetNumberOfUsersCloud() => getEmployeesCount();

        /// <summary>
        /// Adds (isNew) or updates the employee idEmployees with what an import read, and returns its id ("-1" when the
        /// write failed). The values the Employees table keeps are written (number, name, gender, birth, department, the
        /// identity ticket's date, admission, address, post code, city, phones, e-mails, photo, enable, device name and
        /// privilege, rhEmployeeNumber, active directory name, hours package, marital status, lunch-hour rules, city of
        /// work, holidays and extra hours flags, public service entry, professional situation number, cost centre, a1,
        /// different extra hours types, dislocated, profession) with the identity, fiscal, bank, contact, emergency,
        /// insurance, exit and HR (SAP) values; the option* flags have no column and are not kept.
        /// </summary>
        public string AddOrUpdateEmployee(int number, string name, int gender, int deficiency, DateTime dateBirth, string idDepartment,
            string fiscalNumber, string identityTicket, DateTime identityTicketDate, string identityTicketCity, string passportNumber,
            string passportCountry, DateTime joinDate, string nationality, string address, string postalCode, string companyMobilePhone,
            string idCity, string country, string personalHousePhone, string personalMobilePhone, string personalEmail, string companyPhone,
            string companyEmail, string password, string photo, string emergencyName1, string emergencyPhone1, string emergencyName2,
            string emergencyPhone2, string bloodType, bool enable, string notes, string idEmployees, bool isNew, string idProfile,
            string socialSecurity, string idAcademicDegree, string workType, string deviceName, int devicePrivilege, string minWeekHours,
            string rhEmployeeNumber, string activeDirName, int hoursPackage, int maritalStatus, string vigilantNumber, string nib,
            int typeID1, int typeID2, int dependenceNumber, string initials, int removeLunchHour, string price,
            int removeLunchHourWithoutMoviments, string nib2, string nib3, string nib4, string workCity, bool ignoreHolidays,
            DateTime datePublicServiceEntry, string professionalSituation, string numberProfessionalSituation, bool ignoreExtraHours,
            bool option64, int option65, int option66, int option67, bool option68, bool option69, string option70, bool option71,
            bool option72, string companyNumber, string idCostCenter, string pharmaceuticalAssociationRegistrationNumber,
            string pharmaceuticalAssociationProfessionalCard, string typeInsurance, string insuranceCompany, string insurancePolicy,
            DateTime insuranceStartDate, DateTime insuranceEndDate, DateTime exitDate, DateTime a1, bool differentTypeExtraHours,
            bool dislocated, string measure, string measureDescription, string humanResourcesArea, string humanResourcesAreaDescription,
            string humanResourcesSubarea, string humanResourcesSubareaDescription, string employeeGroup, string employeeGroupDescription,
            string employeeSubgroup, string employeeSubgroupDescription, string processingArea, string processingAreaDescription,
            string position, string positionDescription, string profession, string professionDescription, bool isPensioner,
            bool isDeceased, bool option104, string option105, bool option106, bool option107, string option108)
        {
            EmployeeDto employee = isNew ? new EmployeeDto { IdEmployees = Guid.NewGuid() } : repository.Get<EmployeeDto>(Guid.Parse(idEmployees));
            if (employee == null)
                return "-1";
            employee.Number = number;
            employee.Name = name;
            employee.Gender = gender;
            employee.DateBirth = dateBirth;
            employee.IdDepartment = Guid.Parse(idDepartment);
            employee.IdentityTicketDateDecrypt = identityTicketDate;
            employee.JoinDateDecrypt = joinDate;
            employee.AddressDecrypt = address;
            employee.PostalCodeDecrypt = postalCode;
            employee.City = Guid.TryParse(idCity, out Guid city) ? city : employee.City;
            employee.PersonalHousePhoneDecrypt = personalHousePhone;
            employee.PersonalMobilePhoneDecrypt = personalMobilePhone;
            employee.PersonalEmailDecrypt = personalEmail;
            employee.CompanyEmailDecrypt = companyEmail;
            employee.Photo = photo;
            employee.Enable = enable;
            employee.DeviceName = deviceName;
            employee.DevicePrivilege = devicePrivilege;
            employee.RhEmployeeNumber = rhEmployeeNumber;
            employee.ActiveDirName = activeDirName;
            employee.HoursPackage = hoursPackage;
            employee.MaritalStatus = maritalStatus;
            employee.RemoveLunchHour = removeLunchHour;
            employee.RemoveLunchHourWithoutMoviments = removeLunchHourWithoutMoviments;
            employee.WorkCity = Guid.TryParse(workCity, out Guid cityOfWork) ? cityOfWork : (Guid?)null;
            employee.IgnoreHolidays = ignoreHolidays;
            employee.PublicFunctionJoinDateDecrypt = datePublicServiceEntry;
            employee.IgnoreExtraHours = ignoreExtraHours;
            employee.IdCostCenter = Guid.TryParse(idCostCenter, out Guid costCenter) ? costCenter : (Guid?)null;
            employee.A1 = a1;
            employee.DifferentTypeExtraHours = differentTypeExtraHours;
            employee.Dislocated = dislocated;
            employee.Profession = profession;
            employee.Deficiency = deficiency;
            employee.FiscalNumber = fiscalNumber;
            employee.IdentityTicket = identityTicket;
            employee.IdentityTicketCity = Guid.TryParse(identityTicketCity, out Guid ticketCity) ? ticketCity : (Guid?)null;
            employee.PassportNumber = passportNumber;
            employee.PassportCountry = Guid.TryParse(passportCountry, out Guid passport) ? passport : (Guid?)null;
            employee.Nationality = Guid.TryParse(nationality, out Guid nation) ? nation : (Guid?)null;
            employee.CompanyMobilePhone = companyMobilePhone;
            employee.Country = Guid.TryParse(country, out Guid land) ? land : (Guid?)null;
            employee.CompanyPhone = companyPhone;
            employee.Password = password;
            (employee.EmergencyName1, employee.EmergencyPhone1, employee.EmergencyName2, employee.EmergencyPhone2) = (emergencyName1, emergencyPhone1, emergencyName2, emergencyPhone2);
            employee.BloodType = bloodType;
            employee.Notes = notes;
            employee.IdProfile = Guid.TryParse(idProfile, out Guid profile) ? profile : (Guid?)null;
            employee.SocialSecurity = socialSecurity;
            employee.IdAcademicDegree = Guid.TryParse(idAcademicDegree, out Guid degree) ? degree : (Guid?)null;
            employee.WorkType = workType;
            employee.MinWeekHours = minWeekHours;
            employee.VigilantNumber = vigilantNumber;
            (employee.Nib, employee.Nib2, employee.Nib3, employee.Nib4) = (nib, nib2, nib3, nib4);
            (employee.TypeID1, employee.TypeID2, employee.DependenceNumber) = (typeID1, typeID2, dependenceNumber);
            employee.Initials = initials;
            employee.Price = price;
            employee.ProfessionalSituation = professionalSituation;
            employee.CompanyNumber = companyNumber;
            employee.PharmaceuticalAssociationRegistrationNumber = pharmaceuticalAssociationRegistrationNumber;
            employee.PharmaceuticalAssociationProfessionalCard = pharmaceuticalAssociationProfessionalCard;
            (employee.InsuranceType, employee.InsuranceCompany, employee.InsurancePolicy) = (typeInsurance, insuranceCompany, insurancePolicy);
            (employee.InsuranceStartDate, employee.InsuranceEndDate, employee.ExitDate) = (insuranceStartDate, insuranceEndDate, exitDate);
            (employee.Measure, employee.MeasureDescription) = (measure, measureDescription);
            (employee.HumanResourcesArea, employee.HumanResourcesAreaDescription) = (humanResourcesArea, humanResourcesAreaDescription);
            (employee.HumanResourcesSubarea, employee.HumanResourcesSubareaDescription) = (humanResourcesSubarea, humanResourcesSubareaDescription);
            (employee.EmployeeGroup, employee.EmployeeGroupDescription) = (employeeGroup, employeeGroupDescription);
            (employee.EmployeeSubgroup, employee.EmployeeSubgroupDescription) = (employeeSubgroup, employeeSubgroupDescription);
            (employee.ProcessingArea, employee.ProcessingAreaDescription) = (processingArea, processingAreaDescription);
            (employee.Position, employee.PositionDescription, employee.ProfessionDescription) = (position, positionDescription, professionDescription);
            (employee.IsPensioner, employee.IsDeceased) = (isPensioner, isDeceased);
            bool written = isNew ? repository.Insert(employee) : repository.Update(employee);
            if (written)
                repository.Execute("UPDATE Employees SET NumberProfessionalSituation = @Value WHERE idEmployees = @Id",
                    new { Value = numberProfessionalSituation, Id = employee.IdEmployees });
            return written ? employee.IdEmployees.ToString() : "-1";
        }

        /// <summary>
        /// The monthly hour packages (Balance in minutes, Year, Month) of the listed employees ("'id1','id2'") whose month
        /// falls between the months of startDate and endDate, with the employee's number, name and department; by number, then month.
        /// </summary>
        public DataTable GetAllHoursPackageFiltrerByAllEmployeesMonth(string idEmployees, DateTime startDate, DateTime endDate)
        {
            return repository.QueryDataTable(@"
                SELECT e.number, e.name, d.name AS depName, h.Year, h.Month, h.Balance
                FROM HoursPackage h
                INNER JOIN Employees e ON e.idEmployees = h.IdEmployee
                LEFT JOIN Department d ON d.idDepartment = e.idDepartment
                WHERE h.DeletedAt IS NULL AND h.IdEmployee IN @Ids
                  AND h.Year * 100 + h.Month BETWEEN @From AND @To
                ORDER BY e.number, h.Year, h.Month",
                new { Ids = IdList(idEmployees), From = startDate.Year * 100 + startDate.Month, To = endDate.Year * 100 + endDate.Month });
        }

        /// <summary>The employee's movements in the range (date), by date, with the employee's number, name (emplName) and department (depName).</summary>
        public DataTable GetEmployeeMovimentsWithDepartmentFromInterval(string idEmployee, DateTime startDate, DateTime endDate)
        {
            return repository.QueryDataTable(@"
                SET DATEFORMAT ymd;
                SELECT m.date, e.number, e.name AS emplName, d.name AS depName
                FROM Moviments m
                INNER JOIN Employees e ON e.idEmployees = m.idEmployee
                LEFT JOIN Department d ON d.idDepartment = e.idDepartment
                WHERE m.deletedAt IS NULL AND m.ignored = 0 AND m.idEmployee = @IdEmployee AND m.date BETWEEN @Start AND @End
                ORDER BY m.date", new { IdEmployee = Guid.Parse(idEmployee), Start = startDate, End = endDate });
        }

        /// <summary>Closes (closed true) or reopens the work resume of the given id (the day's analysis).</summary>
        public int changeWorkResumeClosedState(string idWorkResume, bool closed) =>
            repository.Execute("UPDATE WorkResume SET closed = @Closed, updatedAt = GETDATE() WHERE idWorkResume = @Id", new { Closed = closed, Id = Guid.Parse(idWorkResume) });

        /// <summary>Closes (closedToEmployees true) or reopens the work resume of the given id to the employees.</summary>
        public int ChangeWorkResumeClosedToEmployeesState(string idWorkResume, bool closedToEmployees) =>
            repository.Execute("UPDATE WorkResume SET closedToEmployees = @Closed, updatedAt = GETDATE() WHERE idWorkResume = @Id", new { Closed = closedToEmployees, Id = Guid.Parse(idWorkResume) });

        /// <summary>The schedules (daily plans) of that name: idSchedules and the rest of the row.</summary>
        public DataTable GetScheduleByName(string name) =>
            repository.QueryDataTable("SELECT * FROM Schedules WHERE DeletedAt IS NULL AND Name = @Name ORDER BY CreatedAt", new { Name = name });

        /// <summary>A new schedule with the values of UpdateSchedules; its id.</summary>
        public string addSchedules(string name, DateTime workHours, DateTime entryHour, DateTime exitHour, DateTime startEntryHour, DateTime stopEntryHour, DateTime startExitHour, DateTime stopExitHour, bool isento,
            string backColor, int enabled, int availableToAllDepartments, string code, string textColor, bool fixed1, bool fixed2, DateTime isentoBreakTime, DateTime hourToChangeDay, bool startPreviousDay, string abbreviation,
            DateTime notDiscountBreakIfWorkLessThan, bool countAsNightHours, DateTime fixedStart1, DateTime fixedStop1, bool ignoreBreakHours, DateTime fixedStart2,
            DateTime fixedStop2, DateTime minWeekWorkHours, bool employeeHasSchedule, bool weekSchedule, bool weeklyRequiredBreak, bool weeklyComplementaryBreak, DateTime minMonthWorkHours, bool monthIsento, DateTime toleranceWeekIsento, DateTime toleranceMonthIsento, bool deleted)
        {
            Guid id = Guid.NewGuid();
            repository.Execute("INSERT INTO Schedules (IdSchedules, CreatedAt) VALUES (@Id, @Now)", new { Id = id, Now = DateTime.Now });
            UpdateSchedules(id.ToString(), name, workHours, entryHour, exitHour, startEntryHour, stopEntryHour, startExitHour, stopExitHour, isento,
                backColor, enabled, availableToAllDepartments, code, textColor, fixed1, fixed2, isentoBreakTime, hourToChangeDay, startPreviousDay, abbreviation,
                notDiscountBreakIfWorkLessThan, countAsNightHours, fixedStart1, fixedStop1, ignoreBreakHours, fixedStart2,
                fixedStop2, minWeekWorkHours, employeeHasSchedule, weekSchedule, weeklyRequiredBreak, weeklyComplementaryBreak, minMonthWorkHours, monthIsento, toleranceWeekIsento, toleranceMonthIsento, deleted);
            return id.ToString();
        }

        /// <summary>
        /// Writes every value of the schedule (workHours is its minimum work time, enabled and availableToAllDepartments 1 for yes,
        /// deleted marks it deleted); 0 when done, -1 when no schedule has that id.
        /// </summary>
        public int UpdateSchedules(string idSchedules, string name, DateTime workHours, DateTime entryHour, DateTime exitHour, DateTime startEntryHour, DateTime stopEntryHour, DateTime startExitHour, DateTime stopExitHour, bool isento,
            string backColor, int enabled, int availableToAllDepartments, string code, string textColor, bool fixed1, bool fixed2, DateTime isentoBreakTime, DateTime hourToChangeDay, bool startPreviousDay, string abbreviation,
            DateTime notDiscountBreakIfWorkLessThan, bool countAsNightHours, DateTime fixedStart1, DateTime fixedStop1, bool ignoreBreakHours, DateTime fixedStart2,
            DateTime fixedStop2, DateTime minWeekWorkHours, bool employeeHasSchedule, bool weekSchedule, bool weeklyRequiredBreak, bool weeklyComplementaryBreak, DateTime minMonthWorkHours, bool monthIsento, DateTime toleranceWeekIsento, DateTime toleranceMonthIsento, bool deleted)
        {
            DateTime now = DateTime.Now;
            return repository.Execute(@"UPDATE Schedules SET Name = @name, MinWorkHours = @workHours, EntryHour = @entryHour, ExitHour = @exitHour, StartEntryHour = @startEntryHour,
                StopEntryHour = @stopEntryHour, StartExitHour = @startExitHour, StopExitHour = @stopExitHour, Isento = @isento, BackColor = @backColor, Enabled = @Enabled,
                AvailableToAllDepartments = @AvailableToAll, Code = @code, TextColor = @textColor, Fixed1 = @fixed1, Fixed2 = @fixed2, IsentoBreakTime = @isentoBreakTime,
                HourToChangeDay = @hourToChangeDay, StartPreviousDay = @startPreviousDay, Abbreviation = @abbreviation, NotDiscountBreakIfWorkLessThan = @notDiscountBreakIfWorkLessThan,
                CountAsNightHours = @countAsNightHours, FixedStart1 = @fixedStart1, FixedStop1 = @fixedStop1, IgnoreBreakHours = @ignoreBreakHours, FixedStart2 = @fixedStart2,
                FixedStop2 = @fixedStop2, MinWeekWorkHours = @minWeekWorkHours, EmployeeHasSchedule = @employeeHasSchedule, WeekSchedule = @weekSchedule,
                WeeklyRequiredBreak = @weeklyRequiredBreak, WeeklyComplementaryBreak = @weeklyComplementaryBreak, MinMonthWorkHours = @minMonthWorkHours, MonthIsento = @monthIsento,
                ToleranceWeekIsento = @toleranceWeekIsento, ToleranceMonthIsento = @toleranceMonthIsento, DeletedAt = @DeletedAt, UpdatedAt = @now
                WHERE IdSchedules = @Id",
                new { Id = Guid.Parse(idSchedules), name, workHours, entryHour, exitHour, startEntryHour, stopEntryHour, startExitHour, stopExitHour, isento,
                    backColor, Enabled = enabled == 1, AvailableToAll = availableToAllDepartments == 1, code, textColor, fixed1, fixed2, isentoBreakTime, hourToChangeDay, startPreviousDay, abbreviation,
                    notDiscountBreakIfWorkLessThan, countAsNightHours, fixedStart1, fixedStop1, ignoreBreakHours, fixedStart2,
                    fixedStop2, minWeekWorkHours, employeeHasSchedule, weekSchedule, weeklyRequiredBreak, weeklyComplementaryBreak, minMonthWorkHours, monthIsento, toleranceWeekIsento, toleranceMonthIsento,
                    DeletedAt = deleted ? now : (DateTime?)null, now }) > 0 ? 0 : -1;
        }

        /// <summary>The breaks of the schedule: idBreaks and the rest of each row, by entry hour.</summary>
        public DataTable getSchedulesBreaks(string idSchedules) =>
            repository.QueryDataTable("SELECT * FROM Breaks WHERE DeletedAt IS NULL AND IdSchedules = @Id ORDER BY EntryHour", new { Id = Guid.Parse(idSchedules) });

        /// <summary>Adds a break of that type to the schedule; 0 when done, -1 when not.</summary>
        public int addSchedulesBreaks(string idSchedules, string breakType, DateTime duration, DateTime entryHour, DateTime exitHour, DateTime startEntryHour, DateTime stopEntryHour,
            DateTime startExitHour, DateTime stopExitHour, bool countToRemoveLunchHour, bool proccessTimeAndMovs) =>
            repository.Execute(@"INSERT INTO Breaks (IdBreaks, IdSchedules, BreakType, Duration, EntryHour, ExitHour, StartEntryHour, StopEntryHour, StartExitHour, StopExitHour,
                CountToRemoveLunchHour, ProccessTimeAndMovs, CreatedAt) VALUES (@Id, @IdSchedules, @BreakType, @duration, @entryHour, @exitHour, @startEntryHour, @stopEntryHour,
                @startExitHour, @stopExitHour, @countToRemoveLunchHour, @proccessTimeAndMovs, @Now)",
                new { Id = Guid.NewGuid(), IdSchedules = Guid.Parse(idSchedules), BreakType = Guid.Parse(breakType), duration, entryHour, exitHour, startEntryHour, stopEntryHour,
                    startExitHour, stopExitHour, countToRemoveLunchHour, proccessTimeAndMovs, Now = DateTime.Now }) > 0 ? 0 : -1;

        /// <summary>Takes every break off the schedule (the break rows stay, DelBreak deletes them); the number taken off.</summary>
        public int DelSchedulesBreaks(string idSchedules) =>
            repository.Execute("UPDATE Breaks SET IdSchedules = NULL, UpdatedAt = @Now WHERE DeletedAt IS NULL AND IdSchedules = @Id", new { Now = DateTime.Now, Id = Guid.Parse(idSchedules) });

        /// <summary>Deletes the break; 0 when done, -1 when not.</summary>
        public int DelBreak(string idBreaks) =>
            repository.Execute("UPDATE Breaks SET DeletedAt = @Now WHERE IdBreaks = @Id", new { Now = DateTime.Now, Id = Guid.Parse(idBreaks) }) > 0 ? 0 : -1;

        /// <summary>The monthly plan (profile) the employee is given on that day; the default plan (Oids.idProfile) when none.</summary>
        public string GetEmployeeProfile(string idEmployee, DateTime date) =>
            repository.QueryDataTable("SELECT TOP 1 IdProfile FROM EmployeeProfile WHERE DeletedAt IS NULL AND IdEmployee = @Id AND DataInit <= @Day AND DataEnd >= @Day ORDER BY DataInit DESC",
                new { Id = Guid.Parse(idEmployee), Day = date }).Rows is var rows && rows.Count > 0 ? rows[0][0].ToString() : Oids.idProfile.ToString();

        /// <summary>Ends the employee's giving of any other plan, before the plan is given to them (addEmployeeProfile); 0 when done, -1 on a wrong id.</summary>
        public int ChangeEmployeeProfile(string idEmployee, string idProfile)
        {
            if (!Guid.TryParse(idEmployee, out Guid employee) || !Guid.TryParse(idProfile, out Guid profile))
                return -1;
            repository.Execute("UPDATE EmployeeProfile SET DeletedAt = @Now WHERE DeletedAt IS NULL AND IdEmployee = @Employee AND IdProfile <> @Profile",
                new { Now = DateTime.Now, Employee = employee, Profile = profile });
            return 0;
        }

        /// <summary>Gives the plan to the employee from dataInit to dataEnd; 0 when done, -1 when not.</summary>
        public int addEmployeeProfile(string idEmployee, string idProfile, DateTime dataInit, DateTime dataEnd) =>
            repository.Execute("INSERT INTO EmployeeProfile (IdEmployeeProfile, IdEmployee, IdProfile, DataInit, DataEnd, CreatedAt) VALUES (@Id, @Employee, @Profile, @DataInit, @DataEnd, @Now)",
                new { Id = Guid.NewGuid(), Employee = Guid.Parse(idEmployee), Profile = Guid.Parse(idProfile), DataInit = dataInit, DataEnd = dataEnd, Now = DateTime.Now }) > 0 ? 0 : -1;

        /// <summary>The plan's month schedules of that month: idMonthSchedules and the rest of the link.</summary>
        public DataTable getProfileMonthSchedules(string idProfile, int month, int year) =>
            repository.QueryDataTable("SELECT * FROM ProfileMonthSchedules WHERE DeletedAt IS NULL AND IdProfile = @Id AND Month = @Month AND Year = @Year ORDER BY CreatedAt",
                new { Id = Guid.Parse(idProfile), Month = month, Year = year });

        /// <summary>A new month schedule with the schedule id of each day (a day whose text is no id has none); its id.</summary>
        public string addMonthSchedules(params string[] days)
        {
            Guid id = Guid.NewGuid();
            repository.Execute("INSERT INTO MonthSchedules (IdMonthSchedules, CreatedAt) VALUES (@Id, @Now)", new { Id = id, Now = DateTime.Now });
            return updateMonthSchedules(id.ToString(), days) == 0 ? id.ToString() : "-1";
        }

        /// <summary>Sets the schedule id of each day 1 ... 31 of the month schedule (a day whose text is no id has none); 0 when done, -1 when not.</summary>
        public int updateMonthSchedules(string idMonthSchedules, params string[] days)
        {
            var parameters = new DynamicParameters(new { Id = Guid.Parse(idMonthSchedules), Now = DateTime.Now });
            string set = "";
            for (int day = 1; day <= days.Length; day++)
            {
                parameters.Add("day" + day, Guid.TryParse(days[day - 1], out Guid idSchedule) ? idSchedule : (Guid?)null, DbType.Guid);
                set += "day" + day + " = @day" + day + ", ";
            }
            return repository.Execute("UPDATE MonthSchedules SET " + set + "UpdatedAt = @Now WHERE IdMonthSchedules = @Id", parameters) > 0 ? 0 : -1;
        }

        /// <summary>Links the month schedule to the plan for that year and month; 0 when done, -1 when not.</summary>
        public int addProfileMonthSchedule(int year, int month, string idProfile, string idMonthSchedules) =>
            repository.Execute("INSERT INTO ProfileMonthSchedules (IdProfileMonthSchedules, IdMonthSchedules, IdProfile, Month, Year, CreatedAt) VALUES (@Id, @IdMonth, @IdProfile, @Month, @Year, @Now)",
                new { Id = Guid.NewGuid(), IdMonth = Guid.Parse(idMonthSchedules), IdProfile = Guid.Parse(idProfile), Month = month, Year = year, Now = DateTime.Now }) > 0 ? 0 : -1;

        /// <summary>
        /// The movements with a work code (not ignored) in the range, of the employees listed ("'id1', 'id2'") and on the tasks whose
        /// codes are listed ("'A1', 'B2'"), a list left empty taking them all; by employee and date. Each with its employee (idEmployee,
        /// number, name, idDepartment, depName), movimentType, workCode and the task of that code (idTaskManagement, code, taskName,
        /// idTaskManagementUnits, taskManagementIndexType, taskManagementIndexValue, idCostCenter and its name costCenter).
        /// </summary>
        public DataTable GetWorkCodeMovementsFromInterval(string idEmployees, string codes, DateTime startDate, DateTime endDate)
        {
            var employees = IdList(idEmployees);
            var taskCodes = (codes ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(c => c.Trim().Trim('\'')).ToList();
            return repository.QueryDataTable(@"
                SET DATEFORMAT ymd;
                SELECT m.idEmployee, e.number, e.name, e.idDepartment, d.name AS depName, m.date, m.movimentType, m.workCode,
                       t.idTaskManagement, t.code, t.name AS taskName, t.idTaskManagementUnits, t.taskManagementIndexType, t.taskManagementIndexValue,
                       t.idCostCenter, c.name AS costCenter
                FROM Moviments m
                INNER JOIN Employees e ON e.idEmployees = m.idEmployee
                INNER JOIN TaskManagement t ON t.code = m.workCode AND t.deletedAt IS NULL
                LEFT JOIN Department d ON d.idDepartment = e.idDepartment
                LEFT JOIN CostCenter c ON c.idCostCenter = t.idCostCenter
                WHERE m.deletedAt IS NULL AND m.ignored = 0 AND m.date BETWEEN @start AND @end"
                + (employees.Count > 0 ? " AND m.idEmployee IN @employees" : "")
                + (taskCodes.Count > 0 ? " AND m.workCode IN @taskCodes" : "") + @"
                ORDER BY e.number, m.idEmployee, m.date",
                new { start = startDate, end = endDate, employees, taskCodes });
        }

        /// <summary>The employee's vacation resume of the year (GetEmployeeYearVacationsResume's columns).</summary>
        public DataTable GetEmployeeVacationsResumeYear(string idEmployee, int year) => GetEmployeeYearVacationsResume(idEmployee, year);

        /// <summary>The employee's vacation days that start in the year (approved or not), with the employee's idDepartment and name, by day.</summary>
        public DataTable GetEmployeeAllVacationsYear(string idEmployee, int year) =>
            EmployeeVacationsYear(idEmployee, year, "", DateTime.MinValue);

        /// <summary>The employee's vacation days of the year not written since updatedAt: the days a save of the vacation map did not keep.</summary>
        public DataTable GetEmployeeAllVacationsYearByUpdatedAt(string idEmployee, int year, DateTime updatedAt) =>
            EmployeeVacationsYear(idEmployee, year, " AND (v.UpdatedAt IS NULL OR v.UpdatedAt < @UpdatedAt)", updatedAt);

        private DataTable EmployeeVacationsYear(string idEmployee, int year, string filter, DateTime updatedAt) =>
            repository.QueryDataTable(@"
                SET DATEFORMAT ymd;
                SELECT v.*, e.idDepartment, e.name
                FROM Vacations v
                INNER JOIN Employees e ON e.idEmployees = v.idEmployees
                WHERE v.deletedAt IS NULL AND v.idEmployees = @IdEmployee AND v.startDate >= @Start AND v.startDate < @End" + filter + @"
                ORDER BY v.startDate", new { IdEmployee = Guid.Parse(idEmployee), Start = new DateTime(year, 1, 1), End = new DateTime(year + 1, 1, 1), UpdatedAt = updatedAt });

        /// <summary>The vacation days (approved or not) of the department's employees that start in the year, with idEmployees and name: the department's limit and conflicts.</summary>
        public DataTable GetAllVacationsYearByDepartment(int year, string idDepartment) =>
            repository.QueryDataTable(@"
                SET DATEFORMAT ymd;
                SELECT v.idVacations, v.idEmployees, v.startDate, v.endDate, v.approved, e.name
                FROM Vacations v
                INNER JOIN Employees e ON e.idEmployees = v.idEmployees
                WHERE v.deletedAt IS NULL AND e.deletedAt IS NULL AND e.idDepartment = @IdDepartment AND v.startDate >= @Start AND v.startDate < @End
                ORDER BY v.startDate", new { IdDepartment = Guid.Parse(idDepartment), Start = new DateTime(year, 1, 1), End = new DateTime(year + 1, 1, 1) });

        /// <summary>The periods (startDate, endDate) in which the employee may not book vacations.</summary>
        public DataTable GetEmployeesNotAllowVacations(string idEmployee) =>
            repository.QueryDataTable($@"SELECT IdEmployeesNotAllowVacations AS idEmployeesNotAllowVacations, StartDate AS startDate, EndDate AS endDate
                FROM {Table<EmployeeNotAllowVacationDto>()} WHERE DeletedAt IS NULL AND IdEmployees = @IdEmployee ORDER BY StartDate", new { IdEmployee = Guid.Parse(idEmployee) });

        /// <summary>The employee's vacation of that day, approved or not.</summary>
        public DataTable GetEmployeeVacationFromDateWithNotApproved(string idEmployee, DateTime day) =>
            repository.QueryDataTable(@"
                SET DATEFORMAT ymd;
                SELECT v.* FROM Vacations v
                WHERE v.deletedAt IS NULL AND v.idEmployees = @IdEmployee AND v.startDate >= @Start AND v.startDate < @End
                ORDER BY v.createdAt", new { IdEmployee = Guid.Parse(idEmployee), Start = day.Date, End = day.Date.AddDays(1) });

        /// <summary>Marks the vacation as written now (kept by the save of the vacation map).</summary>
        public int updateVacationsUpdatedAt(string idVacations) =>
            repository.Execute("UPDATE Vacations SET updatedAt = @Now WHERE idVacations = @Id", new { Now = DateTime.Now, Id = Guid.Parse(idVacations) });

        /// <summary>Rewrites the vacation's day, number of days, observations, approval and type.</summary>
        public int updateVacations(string idVacations, DateTime startDate, DateTime endDate, double numberDays, string observations, bool approved, string typeVacation) =>
            repository.Execute(@"UPDATE Vacations SET startDate = @Start, endDate = @End, dateOfProccess = @Start, numberDays = @Days, observations = @Observations, approved = @Approved,
                typeVacation = @Type, updatedAt = @Now WHERE idVacations = @Id",
                new { Start = startDate, End = endDate, Days = (float)numberDays, Observations = observations, Approved = approved, Type = Guid.Parse(typeVacation), Now = DateTime.Now, Id = Guid.Parse(idVacations) });

        /// <summary>Sets the administrator's (superior's) approval of the vacation; observations, when given, replace its own.</summary>
        public int updateVacationsApprovedAdmin(string idVacations, string observations, bool approved) =>
            repository.Execute("UPDATE Vacations SET approvedBySuperior = @Approved, observations = CASE WHEN @Observations = '' THEN observations ELSE @Observations END, updatedAt = @Now WHERE idVacations = @Id",
                new { Approved = approved, Observations = observations ?? "", Now = DateTime.Now, Id = Guid.Parse(idVacations) });

        /// <summary>Adds the employee's vacation (one day or half a day); idVacations comes back with the new row's id.</summary>
        public bool addEmployeeVacations(string idEmployee, DateTime startDate, DateTime endDate, double numberDays, string observations, bool approved, string typeVacation,
            ref string idVacations, bool approvedBySuperior)
        {
            var vacation = new VacationDto { IdVacations = Guid.NewGuid(), IdEmployees = Guid.Parse(idEmployee), StartDate = startDate, EndDate = endDate, DateOfProccess = startDate,
                NumberDays = (float)numberDays, Observations = observations, Approved = approved, ApprovedBySuperior = approvedBySuperior, TypeVacation = Guid.Parse(typeVacation), UpdatedAt = DateTime.Now };
            idVacations = vacation.IdVacations.ToString();
            return repository.Insert(vacation);
        }

        /// <summary>The employee's absences of the year whose reason is shown on the vacation map, with the reason's code, abbreviation and colours.</summary>
        public DataTable GetEmployeeAbsencesShowInVacations(string idEmployee, int year) =>
            EmployeeAbsences(idEmployee, new DateTime(year, 1, 1), new DateTime(year + 1, 1, 1), "r.showInVacations = 1", "");

        /// <summary>The employee's approved absences of the month whose reason is discounted from the year's vacations (hours, minutes).</summary>
        public DataTable GetEmployeeAbsencesDiscountVacations(string idEmployee, int year, int month) =>
            EmployeeAbsences(idEmployee, new DateTime(year, month, 1), new DateTime(year, month, 1).AddMonths(1), "r.discountFromVacations = 1", " AND a.approved = 1 AND a.approvedBySuperior = 1");

        /// <summary>The employee's approved absences of the month whose reason is discounted from the next year's vacations (hours, minutes).</summary>
        public DataTable GetEmployeeAbsencesDiscountVacationsNextYear(string idEmployee, int year, int month) =>
            EmployeeAbsences(idEmployee, new DateTime(year, month, 1), new DateTime(year, month, 1).AddMonths(1), "r.discountFromVacationsNextYear = 1", " AND a.approved = 1 AND a.approvedBySuperior = 1");

        // The employee's absences starting in [start, end) whose reason matches, with its code, abbreviation, backColor and textColor.
        private DataTable EmployeeAbsences(string idEmployee, DateTime start, DateTime end, string reason, string approved) =>
            repository.QueryDataTable(@"
                SET DATEFORMAT ymd;
                SELECT a.*, r.code, r.abbreviation, r.backColor, r.textColor
                FROM Absences a
                INNER JOIN Reasons r ON r.idReasons = a.reason
                WHERE a.deletedAt IS NULL AND a.idEmployees = @IdEmployee AND a.startDate >= @Start AND a.startDate < @End AND " + reason + approved + @"
                ORDER BY a.startDate", new { IdEmployee = Guid.Parse(idEmployee), Start = start, End = end });

        private static readonly string[] CipheredTexts = { "address", "postalCode", "personalEmail", "personalHousePhone", "personalMobilePhone", "companyEmail" };
        private static readonly string[] CipheredDates = { "identityTicketDate", "joinDate", "publicFunctionJoinDate" };

        /// <summary>
        /// The employees' ciphered columns (CryptorEngine, as EmployeeDto keeps them) read in clear (Clear); their dates as
        /// "yyyy-MM-dd HH:mm:ss", a date not kept read as the least date, as EmployeeDto's *Decrypt members read it.
        /// </summary>
        private static DataTable Decrypted(DataTable employees)
        {
            foreach (DataRow row in employees.Rows)
            {
                foreach (string column in CipheredTexts)
                    if (employees.Columns.Contains(column))
                        row[column] = Clear(row[column] as string);
                foreach (string column in CipheredDates)
                    if (employees.Columns.Contains(column))
                    {
                        DateTime.TryParse(Clear(row[column] as string), CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime date);
                        row[column] = date.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
                    }
            }
            return employees;
        }

        /// <summary>The value in clear; one that CryptorEngine did not write (kept in clear by an older write) as it is.</summary>
        private static string Clear(string value)
        {
            try { return CryptorEngine.Decrypt(value); }
            catch (Exception) { return value; }
        }

        /// <summary>
        /// The employees as the Excel export writes them, by number (the disabled too when showDisabled): their columns in
        /// clear, the names of their department, city, city of work and nationality, their latest card and QR code, their
        /// login (username, password, usernameAD), their latest aptitude exam and this year's vacation days (vacationsTotal,
        /// vacationsOlder). A birth date not kept is read as the least date, gender, marital status and enable not kept as 0.
        /// </summary>
        public DataTable GetAllEmployeesToExport(string idUsers, bool showDisabled)
        {
            DataTable employees = repository.QueryDataTable(@"
                SELECT e.idEmployees, e.number, e.name, e.dateBirth, e.joinDate, e.gender, e.maritalStatus, d.name AS department, e.identityTicket,
                    e.identityTicketDate, e.fiscalNumber, e.socialSecurity, e.passportNumber, e.rhEmployeeNumber, e.nib, e.address, e.postalCode,
                    c.name AS city, n.name AS nationality, e.personalHousePhone, e.personalMobilePhone, e.personalEmail, e.companyPhone,
                    e.companyMobilePhone, e.companyEmail, e.enable, e.deviceName, e.publicFunctionJoinDate, e.professionalSituation,
                    e.numberProfessionalSituation, w.name AS workCity, e.companyName, e.insuranceType, e.insuranceCompany, e.insurancePolicy,
                    e.insuranceStartDate, e.insuranceEndDate, e.exitDate, u.username, u.password, u.usernameAD, v.total AS vacationsTotal, v.older AS vacationsOlder,
                    (SELECT TOP 1 r.cardNumber FROM EmployeesRfidCards er INNER JOIN RfidCards r ON r.idRfidCards = er.idRfidCards
                        WHERE er.deletedAt IS NULL AND r.deletedAt IS NULL AND er.idEmployees = e.idEmployees ORDER BY er.createdAt DESC) AS card,
                    (SELECT TOP 1 q.QRCode FROM EmployeesQRCode q WHERE q.deletedAt IS NULL AND q.idEmployees = e.idEmployees ORDER BY q.createdAt DESC) AS qrcode,
                    (SELECT TOP 1 x.name FROM AptitudeExamsEmployees a INNER JOIN AptitudeExams x ON x.idAptitudeExams = a.idAptitudeExams
                        WHERE a.deletedAt IS NULL AND a.idEmployees = e.idEmployees ORDER BY a.exameDate DESC) AS aptitudeExam,
                    (SELECT TOP 1 a.exameDate FROM AptitudeExamsEmployees a WHERE a.deletedAt IS NULL AND a.idEmployees = e.idEmployees ORDER BY a.exameDate DESC) AS exameDate,
                    (SELECT TOP 1 a.expirationDate FROM AptitudeExamsEmployees a WHERE a.deletedAt IS NULL AND a.idEmployees = e.idEmployees ORDER BY a.exameDate DESC) AS expirationDate
                FROM Employees e
                LEFT JOIN Department d ON d.idDepartment = e.idDepartment
                LEFT JOIN City c ON c.idCity = e.city
                LEFT JOIN City w ON w.idCity = e.workCity
                LEFT JOIN Nationalities n ON n.idNationality = e.nationality
                LEFT JOIN Users u ON u.idEmployees = e.idEmployees AND u.deletedAt IS NULL
                LEFT JOIN VacationsResume v ON v.idEmployee = e.idEmployees AND v.deletedAt IS NULL AND v.year = @Year
                WHERE e.deletedAt IS NULL AND (@ShowDisabled = 1 OR e.enable = 1)
                ORDER BY e.number", new { ShowDisabled = showDisabled ? 1 : 0, Year = DateTime.Now.Year });
            foreach (DataRow row in employees.Rows)
            {
                if (row["dateBirth"] == DBNull.Value)
                    row["dateBirth"] = DateTime.MinValue;
                foreach (string column in new[] { "gender", "maritalStatus" })
                    if (row[column] == DBNull.Value)
                        row[column] = 0;
                if (row["enable"] == DBNull.Value)
                    row["enable"] = false;
            }
            return Decrypted(employees);
        }

        /// <summary>The nationalities of the name (idNationality, name), an import's way to find the nationality a file names.</summary>
        public DataTable getNationalitiesByName(string name) =>
            repository.QueryDataTable("SELECT * FROM Nationalities WHERE deletedAt IS NULL AND name = @Name", new { Name = name });

        /// <summary>The logins in use: the users not deleted, but those of a disabled employee; counted against the cloud's logins limit.</summary>
        public DataTable GetAllUsersEnable() =>
            repository.QueryDataTable(@"SELECT u.* FROM Users u LEFT JOIN Employees e ON e.idEmployees = u.idEmployees
                WHERE u.deletedAt IS NULL AND (e.idEmployees IS NULL OR e.enable = 1)");

        /// <summary>The employee's login (idUsers, username, usernameAD ...); no row when the employee has none.</summary>
        public DataTable GetUserDataByIdEmployee(string idEmployee) =>
            repository.QueryDataTable("SELECT * FROM Users WHERE deletedAt IS NULL AND idEmployees = @Id", new { Id = Guid.Parse(idEmployee) });

        /// <summary>
        /// A login for the employee: username, the password kept as its MD5 hash (as the login checks it), e-mail and active
        /// directory name; its id. The name, phone and enable have no column in Users; of the flags, those Users has a column
        /// for are kept (their order is a guess: change password, automatic approval, admin approval, sectors).
        /// </summary>
        public string addUsers(string name, string email, string username, string password, bool enable, string phone, string idEmployees,
            string usernameAD, bool changePasswordNextLogin, bool automaticApproval, bool adminApproval, bool allSectorsAvailable,
            bool option13, bool option14, bool option15, bool option16, bool showAllSectorOnSectorsAddMovements, bool notAppearOnSectorsAddMovements, bool option19)
        {
            Guid id = Guid.NewGuid();
            repository.Execute(@"INSERT INTO Users (IdUsers, Username, Password, Email, IdEmployees, usernameAD, ChangePasswordNextLogin, AutomaticApproval,
                AdminApprovalBool, AllSectorsAvailable, ShowAllSectorOnSectorsAddMovements, NotAppearOnSectorsAddMovements, CreatedAt)
                VALUES (@Id, @Username, @Password, @Email, @IdEmployees, @UsernameAD, @ChangePassword, @AutomaticApproval, @AdminApproval, @AllSectors,
                @ShowAllSectors, @NotAppear, @Now)",
                new { Id = id, Username = username, Password = SharedUtils.GetMd5Hash(password), Email = email, IdEmployees = Guid.Parse(idEmployees),
                      UsernameAD = usernameAD, ChangePassword = changePasswordNextLogin, AutomaticApproval = automaticApproval, AdminApproval = adminApproval,
                      AllSectors = allSectorsAvailable, ShowAllSectors = showAllSectorOnSectorsAddMovements, NotAppear = notAppearOnSectorsAddMovements,
                      Now = DateTime.Now });
            return id.ToString();
        }

        /// <summary>Gives the user the role; the rows written.</summary>
        public int addUserRoles(string idUsers, string idRoles) =>
            repository.Execute("INSERT INTO UsersRoles (IdUsersRoles, idUsers, idRoles, CreatedAt) VALUES (@Id, @IdUsers, @IdRoles, @Now)",
                new { Id = Guid.NewGuid(), IdUsers = Guid.Parse(idUsers), IdRoles = Guid.Parse(idRoles), Now = DateTime.Now });

        /// <summary>Gives the user the function; the rows written.</summary>
        public int AddUserFunctions(string idUsers, string idFunctions) =>
            repository.Execute("INSERT INTO UsersFunctions (IdUsersFunctions, IdUsers, IdFunctions, CreatedAt) VALUES (@Id, @IdUsers, @IdFunctions, @Now)",
                new { Id = Guid.NewGuid(), IdUsers = Guid.Parse(idUsers), IdFunctions = Guid.Parse(idFunctions), Now = DateTime.Now });

        /// <summary>Renames the user's login and active directory name; the rows changed.</summary>
        public int UpdateUserLogin(string idUsers, string username, string usernameAD) =>
            repository.Execute("UPDATE Users SET username = @Username, usernameAD = @UsernameAD, updatedAt = GETDATE() WHERE idUsers = @Id",
                new { Username = username, UsernameAD = usernameAD, Id = Guid.Parse(idUsers) });

        /// <summary>Gives the employee a new card of that number; 0 when done, -1 when not. The flag and text that follow have no column.</summary>
        public int addRfidCards(string idEmployees, string cardNumber, bool enable, string option4)
        {
            Guid card = Guid.NewGuid();
            DateTime now = DateTime.Now;
            int written = repository.Execute(@"INSERT INTO RfidCards (IdRfidCards, CardNumber, CreatedAt) VALUES (@Card, @Number, @Now);
                INSERT INTO EmployeesRfidCards (IdEmployeesRfidCards, IdEmployees, IdRfidCards, CreatedAt) VALUES (@Id, @Employee, @Card, @Now)",
                new { Card = card, Number = cardNumber, Now = now, Id = Guid.NewGuid(), Employee = Guid.Parse(idEmployees) });
            return written > 0 ? 0 : -1;
        }

        /// <summary>Gives the card its new number; 0 when done, -1 when no card has that id. The flag and text that follow have no column.</summary>
        public int UpdateRfidCard(string idRfidCards, string cardNumber, bool enable, string option4) =>
            repository.Execute("UPDATE RfidCards SET CardNumber = @Number, UpdatedAt = GETDATE() WHERE idRfidCards = @Id",
                new { Number = cardNumber, Id = Guid.Parse(idRfidCards) }) > 0 ? 0 : -1;

        /// <summary>The employee's QR code, its text and its image (PNG), in place of the one the employee had; 0 when done, -1 when not.</summary>
        public int AddEmployeesQRCode(string qrCode, byte[] image, string idEmployees)
        {
            Guid employee = Guid.Parse(idEmployees);
            repository.Execute("UPDATE EmployeesQRCode SET DeletedAt = GETDATE() WHERE DeletedAt IS NULL AND IdEmployees = @Employee", new { Employee = employee });
            return repository.Execute("INSERT INTO EmployeesQRCode (IdEmployeesQRCode, IdEmployees, QRCode, Image, CreatedAt) VALUES (@Id, @Employee, @QRCode, @Image, @Now)",
                new { Id = Guid.NewGuid(), Employee = employee, QRCode = qrCode, Image = image, Now = DateTime.Now }) > 0 ? 0 : -1;
        }
    }
}
