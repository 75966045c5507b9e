using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using time.track.logic;
using Dtos = time.track.logic.Dtos;

namespace Reporting
{
    /// <summary>
    /// The package-hours detail of a period: one row a day of each selected employee's work resume, with its clock times,
    /// expected, effective, extra and late hours and the day's package hours (HoursPackageResume: TotalManual when Manual,
    /// else Total, in minutes). The float columns hold minutes, the text columns hours as HH:mm.
    /// </summary>
    public class logicReportPackageHoursDetailsPeriod
    {
        public static void ConsultData(Logic pLogic, ArrayList selectedIdEmployees, DateTime searchStart, DateTime searchStop, ref DataTable result, ref DataTable selectedEmployees)
        {
            result = new DataTable();
            foreach (string column in new[] { "idEmployee", "number", "name", "depName", "date", "weekDayName", "weekCalc" })
                result.Columns.Add(column, column == "number" || column == "weekCalc" ? typeof(int) : typeof(string));
            for (int i = 1; i <= 5; i++)
            {
                result.Columns.Add("movEntry" + i, typeof(string));
                result.Columns.Add("movExit" + i, typeof(string));
            }
            foreach (string column in new[] { "expectedHours", "efectiveHours", "extraHours", "late", "extraInfo", "absenceInfo", "hasErrors", "packageHours" })
                result.Columns.Add(column, typeof(string));
            foreach (string column in new[] { "HoursExpectedWork", "HoursEfectiveWork", "HoursLateTime", "HoursExtra", "HoursPackage" })
                result.Columns.Add(column, typeof(float));

            selectedEmployees = new DataTable();
            foreach (string column in new[] { "idEmployee", "number", "name", "depName" })
                selectedEmployees.Columns.Add(column, typeof(string));

            List<Guid> ids = selectedIdEmployees.Cast<string>().Select(Guid.Parse).ToList();
            List<Dtos.HourPackageResumeDto> packages = pLogic.Database.GetHourPackageResumeListDto(ids, searchStart.Date, searchStop);
            foreach (Guid id in ids)
            {
                DataTable workResume = pLogic.DbMethods.GetWorkResume(searchStart.Date, searchStop, id.ToString());
                if (workResume == null || workResume.Rows.Count == 0)
                    continue;
                DataRow first = workResume.Rows[0];
                selectedEmployees.Rows.Add(id.ToString(), first["number"].ToString(), first["emplName"].ToString(), first["depName"].ToString());
                foreach (DataRow day in workResume.Rows)
                {
                    DateTime date = Convert.ToDateTime(day["date"]);
                    List<string> moves = Enumerable.Range(1, 10).Select(i => day["m" + i]).Where(m => m is DateTime t && t.Year > 2007)
                        .Select(m => Utils.DateTimeToStringOnlyHourAbbreviated((DateTime)m) + ((DateTime)m >= date.Date.AddDays(1) ? "*" : "")).ToList();
                    float expected = Minutes(day["minWorkHours"]);
                    float efective = Minutes(day[day["efectiveWorkHoursManual"] is bool manual && manual ? "efectiveWorkHoursManualValue" : "efectiveWorkHours"]);
                    float extra = Minutes(day["extraHours"]), late = Minutes(day["lateTime"]);
                    float package = packages.Where(p => p.IdEmployee == id && p.Date.Date == date.Date).Sum(p => p.Manual ? p.TotalManual : p.Total);

                    DataRow row = result.NewRow();
                    row["idEmployee"] = id.ToString();
                    row["number"] = Convert.ToInt32(day["number"]);
                    row["name"] = day["emplName"].ToString();
                    row["depName"] = day["depName"].ToString();
                    row["date"] = date.ToString("dd-MM-yyyy");
                    row["weekDayName"] = Utils.GetWeekDayName(date);
                    row["weekCalc"] = CultureInfo.InvariantCulture.Calendar.GetWeekOfYear(date, CalendarWeekRule.FirstFourDayWeek, DayOfWeek.Monday);
                    for (int i = 0; i < 10; i++)
                        row[(i % 2 == 0 ? "movEntry" : "movExit") + (i / 2 + 1)] = i < moves.Count ? moves[i] : "";
                    row["expectedHours"] = SharedUtils.MinutesToHourFormat((int)expected);
                    row["efectiveHours"] = SharedUtils.MinutesToHourFormat((int)efective);
                    row["extraHours"] = SharedUtils.MinutesToHourFormat((int)extra);
                    row["late"] = SharedUtils.MinutesToHourFormat((int)late);
                    row["extraInfo"] = day["extraHoursToDisplay"].ToString();
                    row["absenceInfo"] = day["absenceDescription"].ToString();
                    row["hasErrors"] = day["fault"] is bool fault && fault ? "1" : "";
                    row["packageHours"] = SharedUtils.MinutesToHourFormat((int)package);
                    row["HoursExpectedWork"] = expected;
                    row["HoursEfectiveWork"] = efective;
                    row["HoursLateTime"] = late;
                    row["HoursExtra"] = extra;
                    row["HoursPackage"] = package;
                    result.Rows.Add(row);
                }
            }
        }

        // A duration kept as a time on the minimum date (GetMinimunDate() plus the span), in minutes.
        private static float Minutes(object value) => value is DateTime time ? (float)time.TimeOfDay.TotalMinutes : 0f;
    }
}
