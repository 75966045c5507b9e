using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using time.track.logic.Dtos;

namespace DataLayer.Sql
{
    public partial class DbMethods
    {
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
    }
}
