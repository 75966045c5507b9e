using System;
using System.Data;
using System.Linq;

namespace DataLayer.Sql
{
    public partial class DbMethods
    {
        /// <summary>
        /// The schedule swaps asked between employees (SchedulesChangesRequests) on days of the range in which a listed employee
        /// ("'id1','id2'") takes part (side 0), asked (side 1) or was asked (side 2): id, date, both employees, status (the
        /// other employee's answer) and statusSuperior (the superior's), each 0 pending, 1 approved, 2 refused; with a
        /// status filter of 0 to 2 only those whose status is that one, by date.
        /// </summary>
        public DataTable GetSchedulesChangesRequests(string idEmployees, DateTime startDate, DateTime endDate, int status, int side)
        {
            var ids = idEmployees.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(x => Guid.Parse(x.Trim().Trim('\''))).ToList();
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
    }
}
