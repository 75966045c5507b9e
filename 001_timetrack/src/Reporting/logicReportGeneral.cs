using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using time.track.logic;

namespace Reporting
{
    /// <summary>
    /// The day-resume rows the day-resume reports share: a row an employee's day with up to five entry/exit pairs, the expected,
    /// effective, extra and late hours (float columns in minutes, text columns as HH:mm) and the day's notes.
    /// </summary>
    public partial class logicReportGeneral
    {
        /// <summary>The columns of the day rows (as the report pages lay them out).</summary>
        public static DataTable DayResumeTable()
        {
            var table = new DataTable();
            foreach (string column in new[] { "idEmployee", "number", "name", "depName", "date", "weekDayName", "weekCalc" })
                table.Columns.Add(column, column == "number" || column == "weekCalc" ? typeof(int) : typeof(string));
            for (int i = 1; i <= 5; i++)
            {
                table.Columns.Add("movEntry" + i, typeof(string));
                table.Columns.Add("movExit" + i, typeof(string));
            }
            foreach (string column in new[] { "expectedHours", "efectiveHours", "extraHours", "late", "extraInfo", "absenceInfo", "hasErrors" })
                table.Columns.Add(column, typeof(string));
            foreach (string column in new[] { "HoursExpectedWork", "HoursEfectiveWork", "HoursLateTime", "HoursExtra" })
                table.Columns.Add(column, typeof(float));
            return table;
        }

        /// <summary>The employees that have rows: idEmployee, number, name, depName.</summary>
        public static DataTable SelectedEmployeesTable()
        {
            var table = new DataTable();
            foreach (string column in new[] { "idEmployee", "number", "name", "depName" })
                table.Columns.Add(column, typeof(string));
            return table;
        }

        /// <summary>
        /// Adds the row of one day: the clock times in order fill entry 1, exit 1, entry 2 ... (a time on a later day gets "*"),
        /// the hours are given in minutes.
        /// </summary>
        public static DataRow AddDayResumeRow(DataTable result, string idEmployee, object number, string name, string depName, DateTime date, List<DateTime> moves,
            float expected, float efective, float extra, float late, string extraInfo, string absenceInfo, bool hasErrors)
        {
            DataRow row = result.NewRow();
            row["idEmployee"] = idEmployee;
            row["number"] = Convert.ToInt32(number);
            row["name"] = name;
            row["depName"] = depName;
            row["date"] = date.ToString("dd-MM-yyyy");
            row["weekDayName"] = Utils.GetWeekDayName(date);
            row["weekCalc"] = CultureInfo.InvariantCulture.Calendar.GetWeekOfYear(date, CalendarWeekRule.FirstFourDayWeek, DayOfWeek.Monday);
            for (int i = 0; i < 10; i++)
                row[(i % 2 == 0 ? "movEntry" : "movExit") + (i / 2 + 1)] = i < moves.Count ? Utils.DateTimeToStringOnlyHourAbbreviated(moves[i]) + (moves[i] >= date.Date.AddDays(1) ? "*" : "") : "";
            row["expectedHours"] = SharedUtils.MinutesToHourFormat((int)expected);
            row["efectiveHours"] = SharedUtils.MinutesToHourFormat((int)efective);
            row["extraHours"] = SharedUtils.MinutesToHourFormat((int)extra);
            row["late"] = SharedUtils.MinutesToHourFormat((int)late);
            row["extraInfo"] = extraInfo;
            row["absenceInfo"] = absenceInfo;
            row["hasErrors"] = hasErrors ? "1" : "";
            row["HoursExpectedWork"] = expected;
            row["HoursEfectiveWork"] = efective;
            row["HoursLateTime"] = late;
            row["HoursExtra"] = extra;
            result.Rows.Add(row);
            return row;
        }
    }
}
