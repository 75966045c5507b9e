using System;
using System.Data;

namespace DataLayer.Sql
{
    public partial class DbMethods
    {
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
    }
}
