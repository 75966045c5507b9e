using System;
using System.Collections.Generic;
using System.Linq;
using time.track.utils.ReportViewModel;
using time.track.logic.Dtos;

namespace DataLayer
{
    public partial class DataLayerDtos
    {
        /// <summary>Inserts the unit; an empty id gets a new one, so the caller's object holds the stored id.</summary>
        public bool AddTaskManagementUnitDto(TaskManagementUnitDto dto) => GenericRepository.Insert(dto);
        public bool UpdateTaskManagementUnitDto(TaskManagementUnitDto dto) => GenericRepository.Update(dto);
        public bool DeleteTaskManagementUnitDto(Guid id) => GenericRepository.Delete<TaskManagementUnitDto>(id);

        /// <summary>The listed employees' movements with a work code in the range, with the task of that code, by employee number and date.</summary>
        public List<TaskManagementMovementReportViewModel> GetTaskManagementMovementReportViewModelList(List<Guid> idEmployees, DateTime startDate, DateTime endDate) =>
            GenericRepository.QueryCustom<TaskManagementMovementReportViewModel>(@"SET DATEFORMAT ymd;
                SELECT e.Number, e.Name AS EmployeeName, m.Date, m.WorkCode AS Code, t.Name AS TaskName
                FROM Moviments m INNER JOIN Employees e ON e.IdEmployees = m.IdEmployee
                LEFT JOIN TaskManagement t ON t.Code = m.WorkCode AND t.DeletedAt IS NULL
                WHERE m.DeletedAt IS NULL AND m.Ignored = 0 AND m.IdEmployee IN @Ids AND m.Date BETWEEN @Start AND @End
                  AND m.WorkCode IS NOT NULL AND m.WorkCode <> '' AND m.WorkCode <> '0'
                ORDER BY e.Number, m.Date", new { Ids = idEmployees, Start = startDate, End = endDate }).ToList();
    }
}
