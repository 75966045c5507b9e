using System;
using System.Data;

namespace DataLayer.Sql
{
    public partial class DbMethods
    {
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
    }
}
