using System;
using System.Collections.Generic;
using System.Linq;
using time.track.logic.Dtos;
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

        /// <summary>
        /// The access schedules assigned, by option: 0 the employees' schedules, 1 the enabled employees without one,
        /// 2 the visitors' schedules, 3 the active visitors without one; by name.
        /// </summary>
        public List<AccessScheduleConsultDto> GetAccessScheduleConsultListDto(int option)
        {
            bool visitors = option >= 2;
            string people = visitors ? "SELECT IdVisitors AS Id, Number, Name FROM Visitors WHERE DeletedAt IS NULL AND Active = 1"
                : "SELECT IdEmployees AS Id, Number, Name FROM Employees WHERE DeletedAt IS NULL AND Enable = 1";
            string schedules = visitors ? "SELECT IdVisitors AS Id, IdTimeZones, StartDate, EndDate FROM TimeZonesVisitorsSchedules WHERE DeletedAt IS NULL"
                : "SELECT IdEmployees AS Id, IdTimeZones, StartDate, EndDate FROM TimeZonesEmployeesSchedules WHERE DeletedAt IS NULL";
            string query = option % 2 == 0
                ? $@"SELECT p.Id, p.Number, p.Name, a.Name AS AccessSchedule, t.StartDate, t.EndDate FROM ({people}) p
                    INNER JOIN ({schedules}) t ON t.Id = p.Id LEFT JOIN AccessSchedules a ON a.IdAccessSchedules = t.IdTimeZones ORDER BY p.Name, t.StartDate"
                : $"SELECT p.Id, p.Number, p.Name FROM ({people}) p WHERE p.Id NOT IN (SELECT Id FROM ({schedules}) t) ORDER BY p.Name";
            return GenericRepository.QueryCustom<AccessScheduleConsultDto>(query).ToList();
        }

        /// <summary>The service scale's schedules (not deleted).</summary>
        public List<ScaleServiceScheduleDto> GetScaleServiceScheduleListDtoByScaleService(Guid idScalesServices) =>
            GenericRepository.QueryCustom<ScaleServiceScheduleDto>($"SELECT * FROM {Table<ScaleServiceScheduleDto>()} WHERE DeletedAt IS NULL AND Id_ScalesServices = @Id ORDER BY CreatedAt", new { Id = idScalesServices }).ToList();

        /// <summary>The service scale's rules (not deleted).</summary>
        public List<ScaleServiceRuleDto> GetScaleServiceRuleListDtoByScaleService(Guid idScalesServices) =>
            GenericRepository.QueryCustom<ScaleServiceRuleDto>($"SELECT * FROM {Table<ScaleServiceRuleDto>()} WHERE DeletedAt IS NULL AND IdScalesServices = @Id ORDER BY CreatedAt", new { Id = idScalesServices }).ToList();

        public bool AddTimeZoneEmployeeScheduleDto(TimeZoneEmployeeScheduleDto dto) => GenericRepository.Insert(dto);
        public bool AddTimeZoneGroupScheduleDto(TimeZoneGroupScheduleDto dto) => GenericRepository.Insert(dto);
        public bool AddTimeZoneVisitorScheduleDto(TimeZoneVisitorScheduleDto dto) => GenericRepository.Insert(dto);

        /// <summary>The employees' expenses dated in the range, by date; with a status of 0 to 2 (pending, approved, refused) only those in it.</summary>
        public List<ExpenseWithApprovalsDto> GetExpenseListDto(List<Guid> idEmployees, DateTime startDate, DateTime endDate, int status) =>
            GenericRepository.QueryCustom<ExpenseWithApprovalsDto>(@"SELECT IdExpenses, IdEmployees, Date, Description, Value, ISNULL(Status, 0) AS Status, ApprovalDate FROM Expenses
                WHERE DeletedAt IS NULL AND IdEmployees IN @Ids AND Date BETWEEN @Start AND @End" + (status >= 0 && status <= 2 ? " AND ISNULL(Status, 0) = @Status" : "") + " ORDER BY Date",
                new { Ids = idEmployees, Start = startDate, End = endDate, Status = status }).ToList();
    }
}
