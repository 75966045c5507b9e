/*
 * Builds the vacation and absence reports from the employee lists the callers pass. Each public
 * method returns an empty result when it gets no employees. Otherwise it fetches all vacations or
 * absences of the employees for the period in one database call and filters them per employee in
 * memory. Vacation reports count only vacations approved both plainly and by a superior, except
 * the by-group grid, which marks every vacation and splits its day totals by Approved. Absence day
 * counts are clipped to the requested period by DaysIn.
 */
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
            // First month of the period. For period 0, periodOption is the month itself (1–12).
            // For quarters it is 0–3 (2 gives 2*3+1 = July), for semesters 0–1 (1 gives month 7),
            // and any other period starts in January.
            int first = period == 0 ? periodOption : period == 1 ? periodOption * 3 + 1 : period == 2 ? periodOption * 6 + 1 : 1;
            // Months covered: 1, 3, 6, or 12 for a year or any other period value; with quarter 2
            // the report spans July to September.
            int count = period == 0 ? 1 : period == 1 ? 3 : period == 2 ? 6 : 12;
            var result = new VacationByGroupReportResult { Rows = new List<VacationByGroupReportViewModel>(), SelectedMonths = new List<SelectedMonthViewModel>(), Totals = new List<VacationByGroupTotalsRowViewModel>() };
            // The empty result still carries empty lists, not nulls, so a view can iterate it
            // without checks.
            if (employeeReportList == null || employeeReportList.Count == 0)
                return result;

            var start = new DateTime(year, first, 1);
            // The last second of the final month, so vacations ending on the period's last day are
            // fetched.
            var end = start.AddMonths(count).AddSeconds(-1);
            var vacations = pLogic.Database.GetVacationListDto(employeeReportList.Select(x => x.IdEmployees).ToList(), start, end, SchedulePropertiesShowApprovalStateType.All);
            var settings = pLogic.Parameters.ParametersDto;
            // The cell mark is the first letter of the localized word for vacations.
            var mark = Localization.Resx.Vacations.Substring(0, 1);

            // One pass per month; each adds a month header, a totals row and one row per employee.
            for (var month = start; month < end; month = month.AddMonths(1))
            {
                int days = DateTime.DaysInMonth(month.Year, month.Month);
                // Thirty-one slots, one per possible day. Day d counts in slot d-1, and slots past
                // the month's length stay 0.
                var totals = new VacationByGroupTotalsRowViewModel { Month = month.Month, Year = month.Year, ApprovedByDay = new double[31], NotApprovedByDay = new double[31] };
                result.SelectedMonths.Add(new SelectedMonthViewModel { Month = month.Month, Year = month.Year });
                result.Totals.Add(totals);
                foreach (var employee in employeeReportList)
                {
                    var row = new VacationByGroupReportViewModel { Days = new List<VacationByGroupDayViewModel>(), Department = employee.DepartmentName, Name = employee.Name, Number = employee.Number, RhEmployeeNumber = employee.RhEmployeeNumber, Month = month.Month, Year = month.Year };
                    for (int d = 1; d <= days; d++)
                    {
                        var day = new DateTime(month.Year, month.Month, d);
                        // Only the first vacation covering the day is used, so overlapping
                        // vacations count once per employee and day.
                        var vacation = vacations.FirstOrDefault(x => x.IdEmployees == employee.IdEmployees && x.StartDate.Date <= day && x.EndDate.Date >= day);
                        // Days without vacation keep white and black; vacation days take the
                        // colours from the parameters.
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

        /// <summary>
        /// Each employee's approved vacations of the year as periods of following days; groupConsecutivePeriods also joins
        /// periods that only weekend days part; showPeriodTotal adds each period's days.
        /// </summary>
        public List<VacationReportViewModel> GetVacationReport(List<EmployeeReportDto> employeeReportList, int year, bool showPeriodTotal, bool groupConsecutivePeriods)
        {
            var result = new List<VacationReportViewModel>();
            if (employeeReportList == null || employeeReportList.Count == 0)
                return result;

            var vacations = YearVacations(employeeReportList, year);
            foreach (var employee in employeeReportList)
            {
                // Only vacations approved both plainly and by a superior, in start order, which
                // the merging below needs.
                var days = vacations.Where(x => x.IdEmployees == employee.IdEmployees && x.Approved && x.ApprovedBySuperior).OrderBy(x => x.StartDate).ToList();
                if (days.Count == 0)
                    continue;

                // Each period is start, end, and the sum of the NumberDays of the vacations merged
                // into it.
                var periods = new List<(DateTime Start, DateTime End, float Days)>();
                foreach (var day in days)
                {
                    var last = periods.LastOrDefault();
                    // A vacation joins the last period when Follows accepts it. The end becomes
                    // the later of the two ends and the days are added. A vacation starting on or
                    // before that period's end day starts a new period, since Follows needs day >
                    // end.
                    if (periods.Count > 0 && Follows(last.End.Date, day.StartDate.Date, groupConsecutivePeriods))
                        periods[periods.Count - 1] = (last.Start, day.EndDate > last.End ? day.EndDate : last.End, last.Days + day.NumberDays);
                    else
                        periods.Add((day.StartDate, day.EndDate, day.NumberDays));
                }

                var resume = pLogic.Core.GetVacationResumeDto(employee.IdEmployees, year);
                // Entitlement is the year's total plus older days. Without a resume it is 0, so
                // Remaining becomes minus the used days.
                float total = resume == null ? 0 : resume.Total + resume.Older;
                float used = days.Sum(x => x.NumberDays);
                // Periods read like dd-MM - dd-MM (days), joined by semicolons. The end is left
                // out for one-day periods, and the day count only appears with showPeriodTotal.
                result.Add(new VacationReportViewModel
                {
                    Number = employee.Number, RhEmployeeNumber = employee.RhEmployeeNumber, Name = employee.Name, Department = employee.DepartmentName,
                    Periods = string.Join("; ", periods.Select(p => p.Start.ToString("dd-MM") + (p.End.Date > p.Start.Date ? " - " + p.End.ToString("dd-MM") : "") + (showPeriodTotal ? " (" + p.Days + ")" : ""))),
                    Days = used, Total = total, Remaining = total - used
                });
            }
            return result;
        }

        /// <summary>True when day comes right after end, or (grouping) only Saturdays and Sundays lie between them.</summary>
        private static bool Follows(DateTime end, DateTime day, bool groupConsecutivePeriods)
        {
            // Walks the days strictly between end and day. Without grouping any such day ends the
            // period; with grouping only a weekday does. A vacation ending Friday and the next
            // starting Monday therefore merge only when grouping is on.
            for (var between = end.AddDays(1); between < day; between = between.AddDays(1))
                if (!groupConsecutivePeriods || (between.DayOfWeek != DayOfWeek.Saturday && between.DayOfWeek != DayOfWeek.Sunday))
                    return false;
            // Reached when no day broke the chain; requires day after end, so a next-day start
            // merges and a same-day or earlier start does not.
            return day > end;
        }

        /// <summary>
        /// The year runs from 1 January to 23:59:59 on 31 December. All approval states are
        /// fetched, and callers filter by approval themselves.
        /// </summary>
        private List<VacationDto> YearVacations(List<EmployeeReportDto> employeeReportList, int year) =>
            pLogic.Database.GetVacationListDto(employeeReportList.Select(x => x.IdEmployees).ToList(), new DateTime(year, 1, 1), new DateTime(year, 12, 31, 23, 59, 59), SchedulePropertiesShowApprovalStateType.All);

        /// <summary>Each employee's vacation days of the year: older and total from the year's resume, used (approved), not approved and remaining.</summary>
        public List<VacationResumeReportViewModel> GetVacationResumeReport(List<EmployeeReportDto> employeeReportList, int year)
        {
            var result = new List<VacationResumeReportViewModel>();
            if (employeeReportList == null || employeeReportList.Count == 0)
                return result;

            var vacations = YearVacations(employeeReportList, year);
            foreach (var employee in employeeReportList)
            {
                // A missing resume becomes an empty one, so Older and Total read as their defaults
                // instead of failing.
                var resume = pLogic.Core.GetVacationResumeDto(employee.IdEmployees, year) ?? new VacationResumeDto();
                var days = vacations.Where(x => x.IdEmployees == employee.IdEmployees).ToList();
                // Used counts only vacations approved both plainly and by a superior.
                float used = days.Where(x => x.Approved && x.ApprovedBySuperior).Sum(x => x.NumberDays);
                // NotApproved is every vacation day of the year minus the used days, so it also
                // covers vacations approved only one way.
                result.Add(new VacationResumeReportViewModel
                {
                    Number = employee.Number, RhEmployeeNumber = employee.RhEmployeeNumber, Name = employee.Name, Department = employee.DepartmentName,
                    Older = resume.Older, Total = resume.Total, Used = used,
                    NotApproved = days.Sum(x => x.NumberDays) - used,
                    Remaining = resume.Older + resume.Total - used
                });
            }
            return result;
        }

        /// <summary>
        /// Days of approved absences whose reason counts for absenteeism (CountAbsenteeism = 1), per employee, as justified
        /// or unjustified after the reason; employees without such absences are left out.
        /// </summary>
        public AbsenteeismReportResult GetAbsenteeismReport(List<Guid> idEmployeeList, DateTime startDate, DateTime endDate)
        {
            var result = new AbsenteeismReportResult { Items = new List<AbsenceReportViewModel>() };
            if (idEmployeeList == null || idEmployeeList.Count == 0)
                return result;

            // The period is widened to whole days: the start goes to midnight and the end goes to
            // the end of its day.
            startDate = startDate.Date;
            endDate = endDate.GetEndDay();
            // Only approved absences whose reason has CountAbsenteeism equal to 1 are kept.
            var absences = pLogic.Database.GetAbsencesWithReasonListDto(idEmployeeList, startDate, endDate, onlyApproved: SchedulePropertiesShowApprovalStateType.ApprovedOnly)
                .Where(x => x.Reason.CountAbsenteeism == 1).ToList();
            var departments = pLogic.Database.GetAllDepartmentDto();
            // Employees are loaded one by one by id; ids with no employee are dropped, and the
            // rest are listed by number.
            foreach (var employee in idEmployeeList.Select(pLogic.Database.GetEmployeeDto).Where(x => x != null).OrderBy(x => x.Number))
            {
                var own = absences.Where(x => x.IdEmployee == employee.IdEmployees).ToList();
                if (own.Count == 0)
                    continue;
                // Days stays empty; only the two totals are filled, each summing the absences'
                // days inside the period.
                result.Items.Add(new AbsenceReportViewModel
                {
                    Days = new List<AbsenceReportDaysViewModel>(), Name = employee.Name, Number = employee.Number, RhEmployeeNumber = employee.RhEmployeeNumber,
                    Department = departments.FirstOrDefault(d => d.IdDepartment == employee.IdDepartment)?.Name,
                    TotalJustifiedAbsences = own.Where(x => x.Reason.JustifiedAbsences).Sum(x => DaysIn(x, startDate, endDate)),
                    TotalUnjustifiedAbsences = own.Where(x => !x.Reason.JustifiedAbsences).Sum(x => DaysIn(x, startDate, endDate))
                });
            }
            return result;
        }

        /// <summary>The days of the absence that fall in the period.</summary>
        private static int DaysIn(AbsenceWithReasonDto absence, DateTime startDate, DateTime endDate)
        {
            // The absence is clipped to the period. An absence from 28 January to 3 February,
            // reported for 1–28 February, counts 1 to 3 February, which is 3 days.
            var first = absence.StartDate.Date < startDate ? startDate : absence.StartDate.Date;
            var last = absence.EndDate.Date > endDate.Date ? endDate.Date : absence.EndDate.Date;
            // Inclusive count; Max keeps an absence wholly outside the period at 0 instead of a
            // negative number.
            return Math.Max(0, (last - first).Days + 1);
        }

        /// <summary>
        /// One row per employee and chosen reason with the days and time absent in the period;
        /// approvedFilter 1 = approved only, 2 = not approved only, else all.
        /// </summary>
        public List<AbsenceTypeReportViewModel> GetAbsenceTypeReport(List<EmployeeReportDto> employeeReportList, DateTime startDate, DateTime endDate, List<Guid> idReasonsList, int approvedFilter)
        {
            var result = new List<AbsenceTypeReportViewModel>();
            if (employeeReportList == null || employeeReportList.Count == 0 || idReasonsList == null || idReasonsList.Count == 0)
                return result;

            startDate = startDate.Date;
            endDate = endDate.GetEndDay();
            // Absences are fetched with the caller's approval filter, then kept only for the
            // chosen reasons.
            var absences = pLogic.Database.GetAbsencesWithReasonListDto(employeeReportList.Select(x => x.IdEmployees).ToList(), startDate, endDate, approvedFilter: approvedFilter)
                .Where(x => idReasonsList.Contains(x.IdReasons)).ToList();
            foreach (var employee in employeeReportList)
            {
                // One row per employee and reason that has absences; reasons with none produce no
                // row.
                foreach (var reason in absences.Where(x => x.IdEmployee == employee.IdEmployees).GroupBy(x => x.IdReasons))
                {
                    // Lists each covered day inside the period once, so overlapping absences of
                    // the same reason do not count a day twice.
                    var days = reason.SelectMany(x => Enumerable.Range(0, DaysIn(x, startDate, endDate)).Select(i => (x.StartDate.Date < startDate ? startDate : x.StartDate.Date).AddDays(i)))
                        .Distinct().OrderBy(x => x).ToList();
                    // Each absence's daily time is multiplied by its days in the period. A daily 2
                    // h 30 over 3 days gives 150 × 3 = 450 minutes, shown as 07:30.
                    int minutes = reason.Sum(x => (x.Absence.Hours * 60 + x.Absence.Minutes) * DaysIn(x, startDate, endDate));
                    result.Add(new AbsenceTypeReportViewModel
                    {
                        Number = employee.Number, RhEmployeeNumber = employee.RhEmployeeNumber, Name = employee.Name, Department = employee.DepartmentName,
                        Reason = reason.First().ReasonName, Days = days.Count,
                        Hours = (minutes / 60).ToString("00") + ":" + (minutes % 60).ToString("00"),
                        DaysList = string.Join(", ", days.Select(x => x.ToString("dd-MM-yyyy")))
                    });
                }
            }
            return result;
        }
    }
}
