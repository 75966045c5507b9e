using System;
using System.Data;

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
    }
}
