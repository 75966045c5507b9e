using System;
using System.Collections.Generic;
using System.Linq;
using time.track.utils.ReportViewModel;

namespace DataLayer
{
    public partial class DataLayerDtos
    {
        /// <summary>The service scales the employees are on for some of the range (started by its end, not ended before its start), by employee number and start.</summary>
        public List<ScaleReportViewModel> GetScaleReportViewModelList(List<Guid> idEmployees, DateTime startDate, DateTime endDate) =>
            GenericRepository.QueryCustom<ScaleReportViewModel>(@"SELECT e.Number, e.Name, d.Name AS DepartmentName, s.Name AS Scale, es.StartDate, es.EndDate
                FROM EmployeesScaleServices es INNER JOIN Employees e ON e.IdEmployees = es.IdEmployees
                INNER JOIN ScalesServices s ON s.Id_ScalesServices = es.Id_ScalesServices LEFT JOIN Department d ON d.IdDepartment = e.IdDepartment
                WHERE es.DeletedAt IS NULL AND es.IdEmployees IN @Ids AND es.StartDate <= @End AND es.EndDate >= @Start
                ORDER BY e.Number, es.StartDate", new { Ids = idEmployees, Start = startDate, End = endDate }).ToList();
    }
}
