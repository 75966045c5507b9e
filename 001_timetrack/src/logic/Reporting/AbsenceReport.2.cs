using System;
using System.Collections.Generic;
using System.Linq;
using time.track.logic.Dtos;
using time.track.utils.ReportViewModel;
using Localization = time.track.resources.Resources.Localization;

namespace time.track.logic.Reporting
{
    public partial class AbsenceReport
    {
        /// <summary>Vacations per employee and day for the months of a period (0 month, 1 quarter, 2 semester, 3 year), with day totals.</summary>
        public VacationByGroupReportResult GetVacationByGroupReport(List<EmployeeReportDto> employeeReportList, int year, int period, int periodOption)
        {
            int first = period == 0 ? periodOption : period == 1 ? periodOption * 3 + 1 : period == 2 ? periodOption * 6 + 1 : 1;
            int count = period == 0 ? 1 : period == 1 ? 3 : period == 2 ? 6 : 12;
            var result = new VacationByGroupReportResult { Rows = new List<VacationByGroupReportViewModel>(), SelectedMonths = new List<SelectedMonthViewModel>(), Totals = new List<VacationByGroupTotalsRowViewModel>() };
            if (employeeReportList == null || employeeReportList.Count == 0)
                return result;

            var start = new DateTime(year, first, 1);
            var end = start.AddMonths(count).AddSeconds(-1);
            var vacations = pLogic.Database.GetVacationListDto(employeeReportList.Select(x => x.IdEmployees).ToList(), start, end, SchedulePropertiesShowApprovalStateType.All);
            var settings = pLogic.Parameters.ParametersDto;
            var mark = Localization.Resx.Vacations.Substring(0, 1);

            for (var month = start; month < end; month = month.AddMonths(1))
            {
                int days = DateTime.DaysInMonth(month.Year, month.Month);
                var totals = new VacationByGroupTotalsRowViewModel { Month = month.Month, Year = month.Year, ApprovedByDay = new double[31], NotApprovedByDay = new double[31] };
                result.SelectedMonths.Add(new SelectedMonthViewModel { Month = month.Month, Year = month.Year });
                result.Totals.Add(totals);
                foreach (var employee in employeeReportList)
                {
                    var row = new VacationByGroupReportViewModel { Days = new List<VacationByGroupDayViewModel>(), Department = employee.DepartmentName, Name = employee.Name, Number = employee.Number, RhEmployeeNumber = employee.RhEmployeeNumber, Month = month.Month, Year = month.Year };
                    for (int d = 1; d <= days; d++)
                    {
                        var day = new DateTime(month.Year, month.Month, d);
                        var vacation = vacations.FirstOrDefault(x => x.IdEmployees == employee.IdEmployees && x.StartDate.Date <= day && x.EndDate.Date >= day);
                        var cell = new VacationByGroupDayViewModel { Day = d, BackColor = "#FFFFFF", TextColor = "#000000" };
                        if (vacation != null)
                        {
                            cell.Value = mark;
                            cell.BackColor = settings.VacationsBackColor;
                            cell.TextColor = settings.VacationsTextColor;
                            if (vacation.Approved) totals.ApprovedByDay[d - 1]++;
                            else totals.NotApprovedByDay[d - 1]++;
                        }
                        row.Days.Add(cell);
                    }
                    result.Rows.Add(row);
                }
            }
            return result;
        }
    }
}
