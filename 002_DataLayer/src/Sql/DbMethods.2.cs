using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using time.track.logic.Dtos;
using System.Globalization;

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
            List<Guid> deps = (departmentIds ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(x => Guid.Parse(x.Trim().Trim('\''))).ToList();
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
        private static List<Guid> IdList(string idEmployees) =>
            (idEmployees ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(x => Guid.Parse(x.Trim().Trim('\''))).ToList();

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
        /// employee number, rhEmployeeNumber, emplName, the reason's code (codeReason), name and abbreviation,
        /// and numberDays (calendar days from start to end).
        /// </summary>
        public DataTable GetEmployeeDatePeriodAbsencesAll(string idEmployee, DateTime startDate, DateTime endDate, bool approved)
        {
            DataTable table = repository.QueryDataTable(@"
                SET DATEFORMAT ymd;
                SELECT a.*, e.number, e.rhEmployeeNumber, e.name AS emplName, r.code AS codeReason, r.name AS reasonName, r.abbreviation
                FROM Absences a
                INNER JOIN Employees e ON e.idEmployees = a.idEmployees
                LEFT JOIN Reasons r ON r.idReasons = a.reason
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

        /// <summary>Movements (not ignored) of the listed employees in the range, with the MovementColumns.</summary>
        public DataTable GetMovimentsFromIntervalByEmp(List<string> idEmployees, DateTime startDate, DateTime endDate)
        {
            return repository.QueryDataTable(@"
                SET DATEFORMAT ymd;
                SELECT " + MovementColumns + @"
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

        /// <summary>The tasks whose code or name holds filter, the disabled ones too when showDisabled, by code.</summary>
        public DataTable getAllTaskManagement(string filter, bool showDisabled, string idUsers, bool isPortal, bool bGetAllTaskManagementByCostCenter = false, bool bGetAllTaskManagementFavourites = false) =>
            repository.QueryDataTable("SELECT * FROM TaskManagement WHERE deletedAt IS NULL AND (@showDisabled = 1 OR active = 1) AND (code LIKE @filter OR name LIKE @filter) ORDER BY code",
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

        /// <summary>The employee's vacation resume of the year: idVacationsResume, total, used, older, code, notes.</summary>
        public DataTable GetEmployeeYearVacationsResume(string idEmployee, int year) =>
            repository.QueryDataTable($@"SELECT IdVacationsResume AS idVacationsResume, Total AS total, Used AS used, Older AS older, Code AS code, Notes AS notes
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
            var list = ids.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(x => Guid.Parse(x.Trim().Trim('\''))).ToList();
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
    }
}
