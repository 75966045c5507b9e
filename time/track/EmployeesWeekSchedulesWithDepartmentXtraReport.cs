using time.track.logic;
using time.track.utils.ReportViewModel;

namespace time.track
{
    /// <summary>Week report: each employee's effective hours on each day of the week and the week's expected and effective hours and their difference, with the employee's department.</summary>
    public class EmployeesWeekSchedulesWithDepartmentXtraReport : WeekColumnsXtraReport
    {
        public EmployeesWeekSchedulesWithDepartmentXtraReport(Logic logic) : base(logic, withDepartment: true, withTotals: true)
        {
        }

        public void AddData(WorkResumeByWeekViewModel data, string week, int year, string title, bool brandConfig)
        {
            var h = data.WorkResumeByWeekHeader;
            Fill(data.WorkResumeByWeekData, new[] { h.MondayValue, h.TuesdayValue, h.WednesdayValue, h.ThursdayValue, h.FridayValue, h.SaturdayValue, h.SundayValue }, title, week, year, brandConfig);
        }
    }
}
