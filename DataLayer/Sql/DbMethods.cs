using DataLayer.Repositories;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using time.track.logic.Dtos;

namespace DataLayer.Sql
{
    /// <summary>
    /// Queries whose rows the reports and pages read as DataTables by column name.
    /// </summary>
    public partial class DbMethods
    {
        private readonly GenericRepository repository;

        /// <summary>The client's connection string; empty when a cloud account was not found.</summary>
        public string ConnectionString { get; }

        public DbMethods(string connectionString)
        {
            ConnectionString = connectionString;
            repository = new GenericRepository(connectionString);
        }

        private static string Table<T>() => GenericRepository.Table(typeof(T));

        // Adds a column with the minutes of the time of day held in a DateTime column.
        private static void AddMinutesColumn(DataTable table, string column, string source)
        {
            table.Columns.Add(column, typeof(double));
            foreach (DataRow row in table.Rows)
                row[column] = row[source] is DateTime time ? time.TimeOfDay.TotalMinutes : 0;
        }

        /// <summary>
        /// Work resume rows of one employee (idEmployee) or of a list ("'id1','id2'") in the range,
        /// with employee, department, schedule and work information names and the hours in minutes.
        /// </summary>
        public DataTable GetWorkResume(DateTime startDate, DateTime endDate, string idEmployee, string idEmployees = "")
        {
            List<Guid> ids = string.IsNullOrWhiteSpace(idEmployee)
                ? IdList(idEmployees)
                : new List<Guid> { Guid.Parse(idEmployee) };

            string query = $@"
                SET DATEFORMAT ymd;
                SELECT w.*, e.number, e.name AS emplName, e.rhEmployeeNumber, d.name AS depName, s.name AS schedule, wi.Name AS workInformationName,
                       w.IdEmployee AS idEmployees, w.IdSchedules AS idSchedule, s.entryHour, s.exitHour, (SELECT MIN(b.duration) FROM Breaks b WHERE b.idSchedules = w.IdSchedules AND b.deletedAt IS NULL) AS expectedBreakHours
                FROM {Table<WorkResumeDto>()} w
                INNER JOIN Employees e ON e.idEmployees = w.IdEmployee
                LEFT JOIN Department d ON d.idDepartment = e.idDepartment
                LEFT JOIN Schedules s ON s.idSchedules = w.IdSchedules
                LEFT JOIN {Table<WorkInformationDto>()} wi ON wi.IdWorkInformation = w.IdWorkInformation
                WHERE w.deletedAt IS NULL AND w.IdEmployee IN @Ids AND w.Date BETWEEN @Start AND @End
                ORDER BY e.number, w.Date";

            DataTable table = repository.QueryDataTable(query, new { Ids = ids, Start = startDate, End = endDate });
            AddMinutesColumn(table, "HoursExpectedWork", "minWorkHours");
            AddMinutesColumn(table, "HoursEfectiveWorkManualValue", "efectiveWorkHoursManualValue");
            AddMinutesColumn(table, "FullEfectiveWorkHoursValue", "fullEfectiveWorkHours");
            AddMinutesColumn(table, "HoursLateTime", "lateTime");
            AddMinutesColumn(table, "HoursExtra", "extraHours");
            return table;
        }

        /// <summary>Extra hours detail rows (extraHours, extraHoursApproved) of one work resume.</summary>
        public DataTable GetWorkResumeExtraHoursDetails(string idWorkResume)
        {
            return repository.QueryDataTable($"SELECT * FROM {Table<WorkResumeExtraHoursDto>()} WHERE deletedAt IS NULL AND IdWorkResume = @IdWorkResume",
                new { IdWorkResume = Guid.Parse(idWorkResume) });
        }

        /// <summary>The employee's extra hours (quantity ...) in the range with their day (date), the employee's number, rhEmployeeNumber, name (emplName) and notes, the type's code, description, numberHours and factor and the department's code (departmentCode), only of the given type when one is given.</summary>
        public DataTable GetEmployeeDatePeriodExtraHours(string idEmployee, DateTime startDate, DateTime endDate, string idTypeExtraHours)
        {
            string query = $@"
                SET DATEFORMAT ymd;
                SELECT eh.*, eh.StartDate AS date, e.number, e.rhEmployeeNumber, e.name AS emplName, e.notes, t.code, t.description, t.numberHours, t.factor, d.code AS departmentCode
                FROM {Table<ExtraHourDto>()} eh
                LEFT JOIN Employees e ON e.idEmployees = eh.IdEmployee
                LEFT JOIN TypeExtraHours t ON t.IdTypeExtraHours = eh.IdTypeExtraHours
                LEFT JOIN Department d ON d.idDepartment = e.idDepartment
                WHERE eh.deletedAt IS NULL AND eh.IdEmployee = @IdEmployee AND eh.StartDate BETWEEN @Start AND @End
                  {(string.IsNullOrEmpty(idTypeExtraHours) ? "" : "AND eh.IdTypeExtraHours = @IdTypeExtraHours")}
                ORDER BY eh.StartDate";

            return repository.QueryDataTable(query, new {
                IdEmployee = Guid.Parse(idEmployee), Start = startDate, End = endDate,
                IdTypeExtraHours = string.IsNullOrEmpty(idTypeExtraHours) ? Guid.Empty : Guid.Parse(idTypeExtraHours)
            });
        }

        /// <summary>The employee's cost centre (name, code ...).</summary>
        public DataTable GetEmployeesCostCenter(string idEmployee)
        {
            return repository.QueryDataTable($@"
                SELECT c.* FROM {Table<CostCenterDto>()} c
                INNER JOIN Employees e ON e.IdCostCenter = c.IdCostCenter
                WHERE c.deletedAt IS NULL AND e.idEmployees = @IdEmployee", new { IdEmployee = Guid.Parse(idEmployee) });
        }

        /// <summary>
        /// Cost centre of each day the employee clocked in the range (idEmployees, startDate =
        /// day, costCenterCode, costCenter), from the movements' cost centre affectation.
        /// </summary>
        public DataTable GetEmployeesCostCenterAllocation(string idEmployee, DateTime startDate, DateTime endDate)
        {
            return repository.QueryDataTable($@"
                SET DATEFORMAT ymd;
                SELECT DISTINCT m.idEmployee AS idEmployees, CAST(m.date AS date) AS startDate, c.Code AS costCenterCode, c.Name AS costCenter
                FROM Moviments m
                INNER JOIN {Table<CostCenterDto>()} c ON c.IdCostCenter = m.idCostCenterAffectation
                WHERE m.deletedAt IS NULL AND m.ignored = 0 AND m.idEmployee = @IdEmployee AND m.date BETWEEN @Start AND @End",
                new { IdEmployee = Guid.Parse(idEmployee), Start = startDate, End = endDate });
        }

        /// <summary>The employee's movements without a work code in the range, with the device's name and number (code) and the employee's number and rhEmployeeNumber.</summary>
        public DataTable GetLastEmployeeMovimentsWithoutWorkCodeFrominterval(string idEmployee, DateTime startDate, DateTime endDate) =>
            GetLastEmployeeMovimentsWithoutWorkCodeFrominterval(idEmployee, startDate, endDate, false);

        /// <summary>The same, the ignored movements too when includeIgnored; the device's number also comes as deviceNumber.</summary>
        public DataTable GetLastEmployeeMovimentsWithoutWorkCodeFrominterval(string idEmployee, DateTime startDate, DateTime endDate, bool includeIgnored)
        {
            return repository.QueryDataTable(@"
                SET DATEFORMAT ymd;
                SELECT m.*, dv.name AS deviceName, dv.number AS code, dv.number AS deviceNumber, e.number, e.rhEmployeeNumber
                FROM Moviments m
                LEFT JOIN Devices dv ON dv.idDevices = m.device
                LEFT JOIN Employees e ON e.idEmployees = m.idEmployee
                WHERE m.deletedAt IS NULL AND (@IncludeIgnored = 1 OR m.ignored = 0) AND m.idEmployee = @IdEmployee
                  AND m.date BETWEEN @Start AND @End
                  AND (m.workcode IS NULL OR m.workcode = '' OR m.workcode = '0')
                ORDER BY m.date", new { IdEmployee = Guid.Parse(idEmployee), Start = startDate, End = endDate, IncludeIgnored = includeIgnored ? 1 : 0 });
        }

        /// <summary>
        /// The employee's absences on a day, with their reason (reasonName, abbreviation, backColor,
        /// textColor): within startOfDay..endOfDay, or the whole calendar day of date when isento.
        /// </summary>
        public DataTable GetEmployeeAbsencesFromDate(string idEmployee, DateTime startOfDay, DateTime endOfDay, DateTime date, bool isento, bool onlyNotApproved, bool onlyApproved)
        {
            if (isento) {
                startOfDay = date.Date;
                endOfDay = date.Date.AddDays(1).AddSeconds(-1);
            }

            string query = $@"
                SET DATEFORMAT ymd;
                SELECT a.*, r.name AS reasonName, r.abbreviation, r.backColor, r.textColor
                FROM Absences a
                INNER JOIN {Table<ReasonDto>()} r ON r.IdReasons = a.Reason
                WHERE a.deletedAt IS NULL AND a.idEmployees = @IdEmployee
                  AND a.startDate <= @End AND a.endDate >= @Start
                  {(onlyNotApproved ? "AND (a.approved = 0 OR a.approvedBySuperior = 0)" : "")}
                  {(onlyApproved ? "AND a.approved = 1 AND a.approvedBySuperior = 1" : "")}
                ORDER BY a.startDate";

            return repository.QueryDataTable(query, new { IdEmployee = Guid.Parse(idEmployee), Start = startOfDay, End = endOfDay });
        }
    }
}
