using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using time.track.logic;
using time.track.logic.Reporting;

namespace Reporting
{
    /// <summary>
    /// Hours per employee, department and cost centre: the time of the chosen employees on the chosen tasks (task periods as in the
    /// hours per task), a row an employee, day and task with the task's cost centre. The time is converted by the task's index type:
    /// 0 (Manual) multiplies it by the index value typed on the task, 1 (Days) counts each day on the task as index value hours;
    /// 2 (Previous months) and an index value of 0 leave it as clocked (converted false), no earlier index being kept.
    /// </summary>
    public class logicReportTaskManagementByDepartment
    {
        /// <summary>
        /// selectedCostCenter: per cost centre id its name and the codes of its chosen tasks ("'A1', 'B2'"); depList the departments
        /// whose employees count (all when empty); idEmployee the employees ("'id1', 'id2'"); idTasks the task codes. Gives the rows
        /// (by employee number, day and code), the employees with rows (idEmployee, number, name, depName) and the total in minutes.
        /// </summary>
        public static void ConsultData(Logic pLogic, Dictionary<string, Tuple<string, string>> selectedCostCenter, ArrayList depList, string idEmployee, string idTasks,
            DateTime start, DateTime end, out DataTable result, out DataTable selectCostCenter, out int totalFinal)
        {
            result = new DataTable();
            foreach (string column in new[] { "idEmployee", "employeeNumber", "employee", "depName", "costCenter", "idTaskManagement", "idTaskManagementUnits", "code", "name", "date",
                "efectiveHours", "efectiveMinutes", "extraInfo", "taskManagementIndexType", "taskManagementIndexValue" })
                result.Columns.Add(column, typeof(string));
            result.Columns.Add("converted", typeof(bool));
            selectCostCenter = new DataTable();
            foreach (string column in new[] { "idEmployee", "number", "name", "depName" })
                selectCostCenter.Columns.Add(column, typeof(string));
            totalFinal = 0;
            if (string.IsNullOrEmpty(idEmployee))
                return;

            var departments = depList.Cast<object>().Select(d => d.ToString()).ToList();
            var periods = TaskManagementReport.TaskPeriods(pLogic.DbMethods.GetWorkCodeMovementsFromInterval(idEmployee, idTasks, start.Date, end.GetEndDay()))
                .Where(p => departments.Count == 0 || departments.Contains(p.start["idDepartment"].ToString()));
            foreach (var g in periods.GroupBy(p => (p.start["idEmployee"].ToString(), Convert.ToDateTime(p.start["date"]).Date, p.start["code"].ToString())))
            {
                DataRow first = g.First().start;
                int minutes = g.Sum(p => (int)(p.end - Convert.ToDateTime(p.start["date"])).TotalMinutes);
                int type = first["taskManagementIndexType"] == DBNull.Value ? 0 : Convert.ToInt32(first["taskManagementIndexType"]);
                double value = first["taskManagementIndexValue"] == DBNull.Value ? 0 : Convert.ToDouble(first["taskManagementIndexValue"]);
                bool converted = value > 0 && type < 2;
                if (converted)
                    minutes = type == 0 ? (int)Math.Round(minutes * value) : (int)Math.Round(value * 60);
                selectedCostCenter.TryGetValue(first["idCostCenter"].ToString(), out Tuple<string, string> costCenter);
                result.Rows.Add(g.Key.Item1, first["number"].ToString(), first["name"].ToString(), first["depName"].ToString(), costCenter?.Item1 ?? first["costCenter"].ToString(),
                    first["idTaskManagement"].ToString(), first["idTaskManagementUnits"].ToString(), g.Key.Item3, first["taskName"].ToString(), g.Key.Item2.ToString("dd-MM-yyyy"),
                    SharedUtils.MinutesToHourFormat(minutes), minutes.ToString(), converted ? (type == 0 ? "x " + value : value + " h / dia") : "", type.ToString(), value.ToString(), converted);
                totalFinal += minutes;
                if (selectCostCenter.Select("idEmployee = '" + g.Key.Item1 + "'").Length == 0)
                    selectCostCenter.Rows.Add(g.Key.Item1, first["number"].ToString(), first["name"].ToString(), first["depName"].ToString());
            }
        }
    }
}
