using System;
using System.Collections.Generic;
using System.Linq;
using time.track.logic.Dtos;

namespace DataLayer
{
    public partial class DataLayerDtos
    {
        /// <summary>The changes of the employees' data made in the range, by employee number and date.</summary>
        public List<EmployeeChangeHistory> GetEmployeeChangeHistoryDto(List<Guid> idEmployees, DateTime startDate, DateTime endDate) =>
            GenericRepository.QueryCustom<EmployeeChangeHistory>(@"SELECT e.Number, e.Name AS EmployeeName, c.Name, c.OldValue, c.Value, c.Approved, c.CreatedAt
                FROM EmployeesDataChanged c INNER JOIN Employees e ON e.IdEmployees = c.IdEmployees
                WHERE c.DeletedAt IS NULL AND c.IdEmployees IN @Ids AND c.CreatedAt BETWEEN @Start AND @End
                ORDER BY e.Number, c.CreatedAt", new { Ids = idEmployees, Start = startDate, End = endDate }).ToList();
    }
}
