using System;
using System.Data;

namespace DataLayer.Sql
{
    public partial class DbMethods
    {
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
    }
}
