using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace DataLayer.Sql
{
    public partial class DbMethods
    {
        // Ids given as "'id1','id2'" (as SelectionTree.GetSelectedIdEmployeesList makes them).
        private static List<Guid> IdList(string idEmployees) =>
            (idEmployees ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(x => Guid.Parse(x.Trim().Trim('\''))).ToList();

        /// <summary>Movements of the listed employees in the range, with number, rhEmployeeNumber, name and the device code.</summary>
        public DataTable GetEmployeesMovimentsFromInterval(string idEmployees, DateTime startDate, DateTime endDate)
        {
            return repository.QueryDataTable(@"
                SET DATEFORMAT ymd;
                SELECT m.*, e.number, e.rhEmployeeNumber, e.name AS emplName, dv.code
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

        /// <summary>The employee's movements with a work code in the range, with rhEmployeeNumber.</summary>
        public DataTable GetLastEmployeeMovimentsWorkCodeFrominterval(string idEmployee, DateTime startDate, DateTime endDate)
        {
            return repository.QueryDataTable(@"
                SET DATEFORMAT ymd;
                SELECT m.*, e.rhEmployeeNumber
                FROM Moviments m
                INNER JOIN Employees e ON e.idEmployees = m.idEmployee
                WHERE m.deletedAt IS NULL AND m.ignored = 0 AND m.idEmployee = @IdEmployee
                  AND m.date BETWEEN @Start AND @End
                  AND m.workcode IS NOT NULL AND m.workcode <> '' AND m.workcode <> '0'
                ORDER BY m.date", new { IdEmployee = Guid.Parse(idEmployee), Start = startDate, End = endDate });
        }

        /// <summary>
        /// The employee's vacation days in the range, in the column order Meta4 joins them by:
        /// idEmployees, idVacations, startDate, endDate, observations, number, rhEmployeeNumber, emplName, depName, count, old.
        /// </summary>
        public DataTable GetEmployeeDatePeriodVacations(string idEmployee, DateTime startDate, DateTime endDate)
        {
            return repository.QueryDataTable(@"
                SET DATEFORMAT ymd;
                SELECT v.idEmployees, v.idVacations, v.startDate, v.endDate, v.observations, e.number, e.rhEmployeeNumber, e.name AS emplName, d.name AS depName, 0 AS count, CASE WHEN v.old = 1 THEN 1 ELSE 0 END AS old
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
            int minNumberEmployees, int maxNumberEmployees, int taskManagementIndexType, int taskManagementIndexValue, string idCostCenter, string nameDevice, string observations, DateTime expectedHours,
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
    }
}
