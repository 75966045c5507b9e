/*
 * Weekly scale of each employee, with a department column and no totals; the week-column layout
 * and its filling come from WeekColumnsXtraReport.
 */
using time.track.logic;
using time.track.resources.Resources.Localization;
using time.track.utils.ReportViewModel;

namespace time.track
{
    /// <summary>Weekly scale: each employee's schedule on each day of the week, with the employee's department.</summary>
    public class EmployeesSchedulesWithDepartmentXtraReport : WeekColumnsXtraReport
    {
        public EmployeesSchedulesWithDepartmentXtraReport(Logic logic) : base(logic, withDepartment: true, withTotals: false)
        {
        }

        public void AddData(ScheduleByWeekViewModel data, string week, int year, bool brandConfig)
        {
            // The seven day captions are passed Monday first and Sunday last, and the title is
            // always the localized weekly scale caption.
            var h = data.ScheduleByWeekHeader;
            Fill(data.ScheduleByWeekData, new[] { h.MondayValue, h.TuesdayValue, h.WednesdayValue, h.ThursdayValue, h.FridayValue, h.SaturdayValue, h.SundayValue }, Resx.ReportWeeklyScale, week, year, brandConfig);
        }
    }
}
