using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using time.track.logic;

namespace Reporting
{
    /// <summary>
    /// The day resume without schedule: a row a day on which the employee clocked, from the movements alone. The times pair up
    /// in order as entry and exit; the effective hours are the sum of the complete pairs, and a day with an unpaired time has
    /// errors. With no schedule there are no expected, extra or late hours.
    /// </summary>
    public class logicReportEmployeeDayResumeWithoutSchedule
    {
        public static void ConsultData(Logic pLogic, ArrayList selectedIdEmployees, DateTime searchStart, DateTime searchStop, ref DataTable result, ref DataTable selectedEmployees)
        {
            result = logicReportGeneral.DayResumeTable();
            selectedEmployees = logicReportGeneral.SelectedEmployeesTable();
            foreach (string idEmployee in selectedIdEmployees)
            {
                DataTable movements = pLogic.DbMethods.GetEmployeeMovimentsWithDepartmentFromInterval(idEmployee, searchStart, searchStop);
                if (movements.Rows.Count == 0)
                    continue;
                DataRow first = movements.Rows[0];
                selectedEmployees.Rows.Add(idEmployee, first["number"].ToString(), first["emplName"].ToString(), first["depName"].ToString());
                foreach (var day in movements.Rows.Cast<DataRow>().Select(r => Convert.ToDateTime(r["date"])).GroupBy(d => d.Date))
                {
                    List<DateTime> moves = day.ToList();
                    float efective = (float)Enumerable.Range(0, moves.Count / 2).Sum(i => (moves[2 * i + 1] - moves[2 * i]).TotalMinutes);
                    logicReportGeneral.AddDayResumeRow(result, idEmployee, first["number"], first["emplName"].ToString(), first["depName"].ToString(), day.Key, moves,
                        0f, efective, 0f, 0f, "", "", moves.Count % 2 != 0);
                }
            }
        }
    }
}
