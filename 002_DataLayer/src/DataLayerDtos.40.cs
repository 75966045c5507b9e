using System;
using System.Collections.Generic;
using System.Linq;
using time.track.logic.Dtos;
using time.track.utils.ReportViewModel;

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

        /// <summary>The employees' schedule changes of days in the range, with the schedules before and after.</summary>
        public List<ScheduleChangesReportViewModel> GetScheduleChangesReportViewModelList(List<Guid> idEmployees, DateTime startDate, DateTime endDate) =>
            GenericRepository.QueryCustom<ScheduleChangesReportViewModel>(@"SELECT e.Number, e.Name, c.Date, b.Name AS ScheduleBefore, a.Name AS ScheduleAfter, c.Status
                FROM SchedulesChanges c INNER JOIN Employees e ON e.IdEmployees = c.IdEmployee
                LEFT JOIN Schedules b ON b.IdSchedules = c.idScheduleBefore LEFT JOIN Schedules a ON a.IdSchedules = c.idScheduleAfter
                WHERE c.DeletedAt IS NULL AND c.IdEmployee IN @Ids AND c.Date BETWEEN @Start AND @End
                ORDER BY e.Number, c.Date", new { Ids = idEmployees, Start = startDate, End = endDate }).ToList();

        /// <summary>The listed employees (deleted ones left out) by number, each made into a report row with its department's name.</summary>
        public List<T> GetEmployeesReportRows<T>(List<Guid> idEmployees, Func<EmployeeDto, string, T> row)
        {
            var departments = GenericRepository.QueryCustom<DepartmentDto>($"SELECT * FROM {Table<DepartmentDto>()}").ToDictionary(d => d.IdDepartment, d => d.Name);
            return GenericRepository.QueryCustom<EmployeeDto>($"SELECT * FROM {Table<EmployeeDto>()} WHERE DeletedAt IS NULL AND IdEmployees IN @Ids ORDER BY Number", new { Ids = idEmployees })
                .Select(e => row(e, departments.TryGetValue(e.IdDepartment, out string name) ? name : "")).ToList();
        }

        /// <summary>The register of the listed employees: number, name, department, profession, birth and admission dates, address.</summary>
        public List<RegisterEmployeesReportViewModel> GetRegisterEmployeesReport(List<Guid> idEmployees) =>
            GetEmployeesReportRows(idEmployees, (e, department) => new RegisterEmployeesReportViewModel
            {
                Number = e.Number, Name = e.Name, DepartmentName = department, Profession = e.Profession, DateBirth = e.DateBirth,
                JoinDate = e.JoinDateDecrypt == DateTime.MinValue ? (DateTime?)null : e.JoinDateDecrypt, Address = e.AddressDecrypt
            });
    }
}
