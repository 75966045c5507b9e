using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using time.track.logic.Dtos;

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
    }
}
