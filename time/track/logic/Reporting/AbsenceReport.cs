/*
 * Lays out approved absences and vacations as a per-day grid for each employee, fetching both for
 * all the employees at once and counting justified, unjustified and vacation days per row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using time.track.logic.Dtos;
using time.track.utils.ReportViewModel;
using Localization = time.track.resources.Resources.Localization;

namespace time.track.logic.Reporting
{
    public partial class AbsenceReport : ReportBase
    {
        public AbsenceReport(Logic logic) : base(logic)
        {
        }

        /// <summary>One row per employee, one day cell per date: the approved absence's reason or a vacation.</summary>
        public List<AbsenceReportViewModel> GetAbsenceReport(List<EmployeeReportDto> employeeReportList, DateTime startDate, DateTime endDate)
        {
            var result = new List<AbsenceReportViewModel>();
            if (employeeReportList == null || employeeReportList.Count == 0)
                return result;

            startDate = startDate.Date;
            // The start goes to midnight and the end to the end of its day, so the loop below
            // visits each whole day once.
            endDate = endDate.GetEndDay();
            var ids = employeeReportList.Select(x => x.IdEmployees).ToList();
            var absences = pLogic.Database.GetAbsencesWithReasonListDto(ids, startDate, endDate, onlyApproved: SchedulePropertiesShowApprovalStateType.ApprovedOnly);
            var vacations = pLogic.Database.GetVacationListDto(ids, startDate, endDate, SchedulePropertiesShowApprovalStateType.ApprovedOnly);
            var settings = pLogic.Parameters.ParametersDto;

            foreach (var employee in employeeReportList)
            {
                var row = new AbsenceReportViewModel { Days = new List<AbsenceReportDaysViewModel>(), Department = employee.DepartmentName, Name = employee.Name, Number = employee.Number, RhEmployeeNumber = employee.RhEmployeeNumber };
                for (var day = startDate; day <= endDate; day = day.AddDays(1))
                {
                    var cell = new AbsenceReportDaysViewModel();
                    // Absences win: a day with both an approved absence and a vacation shows and
                    // counts only the absence.
                    var absence = absences.FirstOrDefault(x => x.Absence.IdEmployees == employee.IdEmployees && x.StartDate.Date <= day && x.EndDate.Date >= day);
                    if (absence != null)
                    {
                        // The reason's abbreviation is shown when it has one; otherwise its code
                        // is used.
                        cell.Value = absence.Reason?.Abbreviation ?? absence.Reason?.Code;
                        cell.BackgroundColor = absence.Reason?.BackColor;
                        cell.ForegroundColor = absence.Reason?.TextColor;
                        // An absence without a reason counts as unjustified.
                        if (absence.Reason != null && absence.Reason.JustifiedAbsences) row.TotalJustifiedAbsences++;
                        else row.TotalUnjustifiedAbsences++;
                    }
                    else if (vacations.Any(x => x.IdEmployees == employee.IdEmployees && x.StartDate.Date <= day && x.EndDate.Date >= day))
                    {
                        // Vacation days show the first letter of the localized word and the
                        // colours from the parameters.
                        cell.Value = Localization.Resx.Vacations.Substring(0, 1);
                        cell.BackgroundColor = settings.VacationsBackColor;
                        cell.ForegroundColor = settings.VacationsTextColor;
                        row.TotalVacations++;
                    }
                    row.Days.Add(cell);
                }
                result.Add(row);
            }
            return result;
        }
    }
}
