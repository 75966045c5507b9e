using System;
using System.Data;
using System.Linq;
using time.track.logic;
using time.track.logic.Reporting;

namespace Reporting
{
    /// <summary>
    /// The daily summary of task management: a row an employee's day with movements on tasks. The day's task movements (starts and
    /// stops) fill the entries and exits in order, the effective hours are the time of the day's task periods (a start and the stop
    /// of the same task, as in the hours per task), the extra info names the day's tasks (code - name), and a day with a start or
    /// stop left unpaired has errors. No schedule is read: no expected, extra or late hours.
    /// </summary>
    public class logicReportTaskManagementDayResume
    {
        /// <summary>The days from start to the end of stop of the employees listed ("'id1', 'id2'"; the logged employee when none), by employee number and day; idEmployees names each row's employee too.</summary>
        public static void ConsultData(Logic pLogic, string employeesSelected, DateTime start, DateTime stop, ref DataTable result)
        {
            if (string.IsNullOrEmpty(employeesSelected))
                employeesSelected = "'" + pLogic.EmployeeDetails.Employee.IdEmployees + "'";
            DataTable movements = pLogic.DbMethods.GetWorkCodeMovementsFromInterval(employeesSelected, "", start.Date, stop.GetEndDay());
            var periods = TaskManagementReport.TaskPeriods(movements);
            result = logicReportGeneral.DayResumeTable();
            result.Columns.Add("idEmployees", typeof(string));
            foreach (var day in movements.Rows.Cast<DataRow>().GroupBy(r => (r["idEmployee"].ToString(), Convert.ToDateTime(r["date"]).Date)))
            {
                DataRow first = day.First();
                var dayPeriods = periods.Where(p => day.Contains(p.start)).ToList();
                float efective = dayPeriods.Sum(p => (int)(p.end - Convert.ToDateTime(p.start["date"])).TotalMinutes);
                string tasks = string.Join(", ", day.Select(r => r["code"] + " - " + r["taskName"]).Distinct());
                DataRow row = logicReportGeneral.AddDayResumeRow(result, day.Key.Item1, first["number"] == DBNull.Value ? 0 : first["number"], first["name"].ToString(), first["depName"].ToString(),
                    day.Key.Item2, day.Select(r => Convert.ToDateTime(r["date"])).ToList(), 0f, efective, 0f, 0f, tasks, "", day.Count() != 2 * dayPeriods.Count);
                row["idEmployees"] = day.Key.Item1;
            }
        }
    }
}
