/*
 * Builds anonymous objects for the home widgets of one employee, chosen in the constructor. All
 * data comes through the TimeTrack logic kept in the session, so each data method needs a live
 * session. Durations stored as DateTimes past a minimum date are turned into minutes, and dates
 * are written as yyyy-MM-dd. GetData builds a new source for the selected employee and gathers all
 * four widgets into one object.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Web;
using time.track.logic;
using time.track.logic.Dtos;
using TimeLogic;

namespace time.track_portal.Common
{
    /// <summary>
    /// The data of the home pages' widgets (their page methods), for the logged employee or the one selected:
    /// month resume, vacations of a year, schedules of a week and the year's totals by month. Durations are
    /// minutes.
    /// </summary>
    public class DashboardSource
    {
        /// <summary>
        /// Read on every use from the session's "timeTrackLogic" entry; null when there is no HTTP
        /// context, no session or no TimeTrack there.
        /// </summary>
        private static Logic Logic => (HttpContext.Current?.Session?["timeTrackLogic"] as TimeLogic.TimeTrack)?.Logic;

        private readonly Guid idEmployee;

        public DashboardSource(string selectedEmployeeId = null)
        {
            // A parsable selectedEmployeeId wins. Otherwise the logged employee's id is used, and
            // Guid.Empty when no logic or employee details are available.
            idEmployee = Guid.TryParse(selectedEmployeeId, out Guid id) ? id : Logic?.EmployeeDetails?.IdEmployee ?? Guid.Empty;
        }

        /// <summary>
        /// For example, GetMinimunDate() plus 7h30 gives 450, and a value before that base gives 0.
        /// </summary>
        private static double Minutes(DateTime duration) => Math.Max(0, (duration - SharedUtils.GetMinimunDate()).TotalMinutes);

        /// <summary>
        /// Rows are sorted by date, so each widget receives them in calendar order.
        /// </summary>
        private List<WorkResumeDto> WorkResume(DateTime start, DateTime end) =>
            Logic.Database.GetWorkResumeListDto(new List<Guid> { idEmployee }, start, end).OrderBy(w => w.Date).ToList();

        public object GetMonthlyResumeData(DateTime month)
        {
            // Runs from the 1st to the month's last day: any day of a 30-day month gives the 1st
            // to the 30th.
            var start = new DateTime(month.Year, month.Month, 1);
            return WorkResume(start, start.AddMonths(1).AddDays(-1)).Select(w => new
            {
                date = w.Date.ToString("yyyy-MM-dd"),
                worked = Minutes(w.EfectiveWorkHours),
                expected = Minutes(w.MinWorkHours),
                extra = Minutes(w.ExtraHours),
                late = Minutes(w.LateTime),
                absence = w.AbsenceDescription
            }).ToList();
        }

        public object GetVacationData(int year)
        {
            var resume = Logic.Database.GetVacationResumeDtoByEmployeeAndYear(idEmployee, year);
            // Total and used fall back to 0 when the year has no vacation resume.
            var vacations = Logic.Database.GetVacationListDto(new List<Guid> { idEmployee }, new DateTime(year, 1, 1), new DateTime(year, 12, 31), approvedFilter: 0);
            return new
            {
                total = resume?.Total ?? 0,
                used = resume?.Used ?? 0,
                vacations = vacations.Select(v => new { start = v.StartDate.ToString("yyyy-MM-dd"), end = v.EndDate.ToString("yyyy-MM-dd"), approved = v.Approved }).ToList()
            };
        }

        /// <summary>The schedule of each day of the ISO week (0: the current week).</summary>
        public object GetWeeklyReportData(int week, int year)
        {
            var today = DateTime.Today;
            if (week <= 0)
            {
                // ((int)DayOfWeek + 6) % 7 numbers Monday 0 to Sunday 6, so adding 3 minus it
                // moves today to the Thursday of its Monday-based week. That Thursday's week
                // number and year are the ISO ones; for a Sunday, 3 - 6 = -3 goes back to the
                // previous Thursday. The year passed in is then replaced.
                week = CultureInfo.InvariantCulture.Calendar.GetWeekOfYear(today.AddDays(3 - ((int)today.DayOfWeek + 6) % 7), CalendarWeekRule.FirstFourDayWeek, DayOfWeek.Monday);
                year = today.AddDays(3 - ((int)today.DayOfWeek + 6) % 7).Year;
            }
            var january4 = new DateTime(year, 1, 4);
            // Week 1 starts on the Monday on or before January 4th. If January 4th is a Wednesday,
            // (3 + 6) % 7 = 2 days back reaches Monday the 2nd, and week 3 adds 14 days.
            var monday = january4.AddDays(-(((int)january4.DayOfWeek + 6) % 7)).AddDays(7 * (week - 1));
            return Enumerable.Range(0, 7).Select(i => monday.AddDays(i)).Select(day =>
            {
                // One schedule lookup per day, seven in all. A day without a schedule gives null
                // name, entry and exit.
                var schedule = Logic.Core.GetScheduleFromDate(idEmployee, day);
                return new { date = day.ToString("yyyy-MM-dd"), schedule = schedule?.Name, entry = schedule?.EntryHour.ToString("HH:mm"), exit = schedule?.ExitHour.ToString("HH:mm") };
            }).ToList();
        }

        /// <summary>Totals of each month of the year.</summary>
        public object GetPerformanceIndicatorsData(DateTime date, int year)
        {
            var rows = WorkResume(new DateTime(year, 1, 1), new DateTime(year, 12, 31));
            // Always returns twelve entries; months with no rows give zeros, and faults counts the
            // days flagged Fault.
            return Enumerable.Range(1, 12).Select(m =>
            {
                var month = rows.Where(w => w.Date.Month == m).ToList();
                return new
                {
                    month = m,
                    worked = month.Sum(w => Minutes(w.EfectiveWorkHours)),
                    expected = month.Sum(w => Minutes(w.MinWorkHours)),
                    extra = month.Sum(w => Minutes(w.ExtraHours)),
                    late = month.Sum(w => Minutes(w.LateTime)),
                    faults = month.Count(w => w.Fault)
                };
            }).ToList();
        }

        public object GetData(DateTime month, int vacationYear, int week, int weekYear, DateTime indicatorsDate, int indicatorsYear, string selectedEmployeeId)
        {
            // The widgets use a new source built from selectedEmployeeId, so this instance's own
            // employee plays no part here.
            var source = new DashboardSource(selectedEmployeeId);
            return new
            {
                monthlyResume = source.GetMonthlyResumeData(month),
                vacations = source.GetVacationData(vacationYear),
                weeklyReport = source.GetWeeklyReportData(week, weekYear),
                performanceIndicators = source.GetPerformanceIndicatorsData(indicatorsDate, indicatorsYear)
            };
        }
    }
}
