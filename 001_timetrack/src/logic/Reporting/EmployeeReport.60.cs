using System;
using System.Collections.Generic;
using System.Linq;
using time.track.logic.Dtos;
using time.track.utils.ReportViewModel;

namespace time.track.logic.Reporting
{
    public partial class EmployeeReport
    {
        /// <summary>Each employee's days from the start to the end date with the schedule the employee has on each (days without one are left out).</summary>
        public List<EmployeesSchedulesReportViewModel> GetEmployeesSchedulesReport(List<EmployeeReportDto> employees, DateTime startDate, DateTime endDate)
        {
            var result = new List<EmployeesSchedulesReportViewModel>();
            foreach (var employee in employees.GroupBy(x => x.IdEmployees).Select(g => g.First()).OrderBy(x => x.Name))
                foreach (var day in pLogic.Core.GetSchedulesDictionary(employee.IdEmployees, startDate.Date, endDate).Values.Where(d => d.EmployeeHasSchedule).OrderBy(d => d.Date))
                    result.Add(new EmployeesSchedulesReportViewModel
                    {
                        Number = employee.Number, Name = employee.Name, DepartmentName = employee.DepartmentName, Date = day.Date,
                        Abbreviation = day.Abbreviation, Schedule = day.Name, EntryHour = day.EntryHourDate.ToString("HH:mm"), ExitHour = day.ExitHourDate.ToString("HH:mm")
                    });
            return result;
        }
    }
}
