using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using time.track.logic.Dtos;
using time.track.utils.ReportViewModel;

namespace time.track.logic.Reporting
{
    /// <summary>
    /// The hours employees spent on tasks, from their movements with a work code (stored as task start and task stop): a task's
    /// time runs from a start to the employee's next movement with a work code when that one stops the same task.
    /// </summary>
    public class TaskManagementReport : ReportBase
    {
        public TaskManagementReport(Logic logic) : base(logic)
        {
        }

        /// <summary>
        /// The periods on tasks in the movements (ordered by employee and date, as GetWorkCodeMovementsFromInterval gives them): each
        /// movement that is no exit, paired with the same employee's next movement when that is an exit (task stop) of the same work
        /// code; a start left without its stop is not counted.
        /// </summary>
        public static List<(DataRow start, DateTime end)> TaskPeriods(DataTable movements)
        {
            var periods = new List<(DataRow, DateTime)>();
            for (int i = 0; i + 1 < movements.Rows.Count; i++)
            {
                DataRow start = movements.Rows[i], stop = movements.Rows[i + 1];
                if (!IsExit(start) && IsExit(stop) && start["idEmployee"].Equals(stop["idEmployee"]) && start["workCode"].ToString() == stop["workCode"].ToString())
                    periods.Add((start, Convert.ToDateTime(stop["date"])));
            }
            return periods;
        }

        private static bool IsExit(DataRow movement) =>
            Guid.TryParse(movement["movimentType"].ToString(), out Guid type) && SharedUtils.IsExitMovement(type);

        /// <summary>The minutes on each chosen task (tree nodes whose Number is the task's code) in the range: a row a task, by code, or a row a task and employee when showEmployees.</summary>
        public TaskManagementReportViewModel GetTaskManagementReport(List<TreeDto> tasks, DateTime startDate, DateTime endDate, bool showEmployees)
        {
            var result = new TaskManagementReportViewModel();
            if (tasks.Count == 0)
                return result;
            var periods = TaskPeriods(pLogic.DbMethods.GetWorkCodeMovementsFromInterval("", string.Join(",", tasks.Select(t => "'" + t.Number + "'")), startDate, endDate));
            result.Rows = Rows(periods.GroupBy(p => (p.start["code"].ToString(), showEmployees ? p.start["idEmployee"].ToString() : "")), showEmployees)
                .OrderBy(r => r.Code).ThenBy(r => r.Number).ToList();
            return result;
        }

        /// <summary>The minutes of each chosen employee on each task in the range: a row an employee and task, by employee number and task code.</summary>
        public EmployeeTaskManagementReportViewModel GetEmployeeTaskManagementReport(List<Guid> employees, DateTime startDate, DateTime endDate) =>
            EmployeeRows(employees, startDate, endDate, _ => true);

        /// <summary>As GetEmployeeTaskManagementReport, counting only the periods started on days the employee has no schedule (none planned, or one that gives him none).</summary>
        public EmployeeTaskManagementReportViewModel GetEmployeeTaskManagementWithoutScheduleReport(List<Guid> employees, DateTime startDate, DateTime endDate) =>
            EmployeeRows(employees, startDate, endDate, p => !pLogic.Core.GetScheduleFromDate(p.start["idEmployee"].ToString(), Convert.ToDateTime(p.start["date"])).EmployeeHasSchedule);

        private EmployeeTaskManagementReportViewModel EmployeeRows(List<Guid> employees, DateTime startDate, DateTime endDate, Func<(DataRow start, DateTime end), bool> counts)
        {
            var result = new EmployeeTaskManagementReportViewModel();
            if (employees.Count == 0)
                return result;
            var periods = TaskPeriods(pLogic.DbMethods.GetWorkCodeMovementsFromInterval(string.Join(",", employees.Select(id => "'" + id + "'")), "", startDate, endDate)).Where(counts);
            result.Rows = Rows(periods.GroupBy(p => (p.start["idEmployee"].ToString(), p.start["code"].ToString())), true).OrderBy(r => r.Number).ThenBy(r => r.Code).ToList();
            return result;
        }

        private static IEnumerable<TaskHoursViewModel> Rows<TKey>(IEnumerable<IGrouping<TKey, (DataRow start, DateTime end)>> groups, bool withEmployee) =>
            groups.Select(g =>
            {
                DataRow first = g.First().start;
                int minutes = g.Sum(p => (int)(p.end - Convert.ToDateTime(p.start["date"])).TotalMinutes);
                return new TaskHoursViewModel
                {
                    Number = withEmployee ? Convert.ToInt32(first["number"]) : 0,
                    EmployeeName = withEmployee ? first["name"].ToString() : "",
                    DepartmentName = withEmployee ? first["depName"].ToString() : "",
                    Code = first["code"].ToString(),
                    TaskName = first["taskName"].ToString(),
                    Minutes = minutes,
                    Hours = SharedUtils.MinutesToHourFormat(minutes)
                };
            });
    }
}
