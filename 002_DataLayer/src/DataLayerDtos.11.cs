using System;
using System.Linq;
using System.Collections.Generic;
using time.track.logic.Dtos;
using time.track.utils.ViewModels;

namespace DataLayer
{
    public partial class DataLayerDtos
    {
        public bool AddStatisticDto(StatisticDto dto) => GenericRepository.Insert(dto);

        public bool AddEmployeeDto(EmployeeDto dto) => GenericRepository.Insert(dto);
        public bool AddWorkResumeDto(WorkResumeDto dto) => GenericRepository.Insert(dto);
        public bool UpdateWorkResumeDto(WorkResumeDto dto) => GenericRepository.Update(dto);

        /// <summary>The employee's movement at that exact time, among the ignored ones or the others.</summary>
        public MovementDto GetMovementDtoByEmployeeAndDate(Guid idEmployees, DateTime date, bool ignored) =>
            GenericRepository.QueryCustom<MovementDto>("SELECT * FROM Moviments WHERE deletedAt IS NULL AND idEmployee = @IdEmployee AND date = @Date AND ignored = @Ignored",
                new { IdEmployee = idEmployees, Date = date, Ignored = ignored }).FirstOrDefault();

        /// <summary>The last statistics computed on the day (by their creation time); null when none.</summary>
        public StatisticDto GetStatisticListDtoByDate(DateTime date) =>
            GenericRepository.QueryCustom<StatisticDto>($@"
                SET DATEFORMAT ymd;
                SELECT TOP 1 * FROM {Table<StatisticDto>()}
                WHERE deletedAt IS NULL AND createdAt >= @Start AND createdAt < @End
                ORDER BY createdAt DESC", new { Start = date.Date, End = date.Date.AddDays(1) }).FirstOrDefault();

        /// <summary>The alert types (table AlertsType): Name, and the id as Value.</summary>
        public List<GenericDto> GetAlertsTypeListDto() =>
            GenericRepository.QueryCustom<GenericDto>(
                "SELECT Name, CAST(IdAlertsType AS nvarchar(max)) AS Value FROM AlertsType WHERE deletedAt IS NULL ORDER BY Name").ToList();

        /// <summary>The alert e-mails of the employees' alerts sent in the range, by date; the employee's display details are left to the caller.</summary>
        public List<AlertEmailViewModel> GetAlertEmailViewModelList(List<Guid> idEmployeesList, DateTime startDate, DateTime endDate) =>
            GenericRepository.QueryCustom<AlertEmailViewModel>(@"
                SET DATEFORMAT ymd;
                SELECT ea.IdEmployees AS IdEmployee, ae.IdAlertsEmail, ae.IdEmployeesAlerts, ae.IdAlerts, ae.DateSend,
                       ae.EmailsToSend, ae.SubjecToSend, ae.BodyToSend, ae.AttachPath
                FROM AlertsEmail ae
                INNER JOIN EmployeesAlerts ea ON ea.IdEmployeesAlerts = ae.IdEmployeesAlerts
                WHERE ae.deletedAt IS NULL AND ea.IdEmployees IN @Ids AND ae.DateSend BETWEEN @Start AND @End
                ORDER BY ae.DateSend", new { Ids = idEmployeesList, Start = startDate, End = endDate }).ToList();
    }
}
