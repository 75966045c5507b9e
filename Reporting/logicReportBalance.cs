using System;
using System.Data;
using System.Globalization;
using System.Linq;
using time.track.logic;

namespace Reporting
{
    /// <summary>
    /// Builds the rows of the balance report: each selected employee's work-resume days (movements, expected,
    /// effective, extra and late hours, absence) and, per employee, the totals and the balance (effective minus expected).
    /// </summary>
    public class logicReportBalance
    {
        /// <summary>
        /// Fills result with the days of the employees in ids ("'id1', 'id2'") and selectedEmployees with those that have
        /// days, with their expected and effective minutes and balance. With useFilterDate the days are those of the range;
        /// without it, every day up to the range's end (the balance accumulated so far).
        /// </summary>
        public static DataTable ConsultData(Logic pLogic, string ids, DateTime searchStart, DateTime searchStop, bool showMovements, bool showAbsences,
            ref DataTable result, ref DataTable selectedEmployees, bool useFilterDate)
        {
            result = DayRows(pLogic, ids, useFilterDate ? searchStart : SharedUtils.GetMinimunDate(), searchStop, showMovements, showAbsences);
            selectedEmployees = new DataTable();
            foreach (var column in new[] { "idEmployee", "number", "name", "depName" })
                selectedEmployees.Columns.Add(column, typeof(string));
            foreach (var column in new[] { "expectedTotal", "efectiveTotal", "balance" })
                selectedEmployees.Columns.Add(column, typeof(string));
            foreach (var days in result.Rows.Cast<DataRow>().GroupBy(r => (string)r["idEmployee"]))
            {
                var first = days.First();
                double expected = days.Sum(r => (float)r["HoursExpectedWork"]), efective = days.Sum(r => (float)r["HoursEfectiveWork"]);
                selectedEmployees.Rows.Add(first["idEmployee"], first["number"], first["name"], first["depName"],
                    Hours(expected), Hours(efective), Hours(efective - expected));
            }
            return result;
        }

        /// <summary>Minutes as [-]HH:mm.</summary>
        public static string Hours(double minutes) => TimeSpan.FromMinutes(Math.Round(minutes)).TimeSpanToHourFormat();

        /// <summary>
        /// The work-resume days of the employees in ids ("'id1', 'id2'") from start to stop, by employee number and date:
        /// the day's week of the year (weeks from Monday), its first five entries and exits, its hours as HH:mm and in minutes.
        /// </summary>
        public static DataTable DayRows(Logic pLogic, string ids, DateTime start, DateTime stop, bool showMovements, bool showAbsences)
        {
            var result = new DataTable();
            result.Columns.Add("idEmployee", typeof(string));
            result.Columns.Add("number", typeof(int));
            foreach (var column in new[] { "name", "depName", "date", "weekDayName" })
                result.Columns.Add(column, typeof(string));
            result.Columns.Add("weekCalc", typeof(int));
            for (int i = 1; i <= 5; i++)
            {
                result.Columns.Add("movEntry" + i, typeof(string));
                result.Columns.Add("movExit" + i, typeof(string));
            }
            foreach (var column in new[] { "expectedHours", "efectiveHours", "extraHours", "late", "extraInfo", "absenceInfo", "hasErrors" })
                result.Columns.Add(column, typeof(string));
            foreach (var column in new[] { "HoursExpectedWork", "HoursEfectiveWork", "HoursLateTime", "HoursExtra" })
                result.Columns.Add(column, typeof(float));
            var calendar = CultureInfo.InvariantCulture.Calendar;
            foreach (DataRow day in pLogic.DbMethods.GetWorkResume(start, stop, "", ids).Rows)
            {
                var date = Convert.ToDateTime(day["date"]);
                var row = result.NewRow();
                row["idEmployee"] = day["idEmployee"].ToString();
                row["number"] = day["number"] is DBNull ? 0 : Convert.ToInt32(day["number"]);
                row["name"] = day["emplName"].ToString();
                row["depName"] = day["depName"].ToString();
                row["date"] = date.ToString("dd-MM-yyyy");
                row["weekDayName"] = Utils.GetWeekDayName(date);
                row["weekCalc"] = calendar.GetWeekOfYear(date, CalendarWeekRule.FirstFourDayWeek, DayOfWeek.Monday);
                for (int i = 1; showMovements && i <= 10; i++)
                    row[(i % 2 == 1 ? "movEntry" : "movExit") + ((i + 1) / 2)] = day["m" + i] is DateTime m && m.Year > 1900 ? m.ToString("HH:mm") : "";
                row["expectedHours"] = Time(day["minWorkHours"]);
                row["efectiveHours"] = Time(day["efectiveWorkHours"]);
                row["extraHours"] = Time(day["extraHours"]);
                row["late"] = Time(day["lateTime"]);
                row["extraInfo"] = day["extraHoursToDisplay"].ToString();
                row["absenceInfo"] = showAbsences ? day["absenceDescription"].ToString() : "";
                row["hasErrors"] = day["hasExceptions"] is int e && e == 1 ? "1" : "0";
                row["HoursExpectedWork"] = Minutes(day["minWorkHours"]);
                row["HoursEfectiveWork"] = Minutes(day["efectiveWorkHours"]);
                row["HoursLateTime"] = Minutes(day["lateTime"]);
                row["HoursExtra"] = Minutes(day["extraHours"]);
                result.Rows.Add(row);
            }
            return result;
        }

        static string Time(object value) => value is DateTime time ? time.ToString("HH:mm") : "";

        static float Minutes(object value) => value is DateTime time ? (float)time.TimeOfDay.TotalMinutes : 0F;
    }
}
