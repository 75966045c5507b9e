using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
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
            result = logicReportGeneral.DayResumeTable();
            result.Columns.Add("packageHours", typeof(string));
            result.Columns.Add("HoursPackage", typeof(float));
            selectedEmployees = logicReportGeneral.SelectedEmployeesTable();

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
                    List<DateTime> moves = Enumerable.Range(1, 10).Select(i => day["m" + i]).OfType<DateTime>().Where(t => t.Year > 2007).ToList();
                    float package = packages.Where(p => p.IdEmployee == id && p.Date.Date == date.Date).Sum(p => p.Manual ? p.TotalManual : p.Total);
                    DataRow row = logicReportGeneral.AddDayResumeRow(result, id.ToString(), day["number"], day["emplName"].ToString(), day["depName"].ToString(), date, moves,
                        Minutes(day["minWorkHours"]), Minutes(day[day["efectiveWorkHoursManual"] is bool manual && manual ? "efectiveWorkHoursManualValue" : "efectiveWorkHours"]),
                        Minutes(day["extraHours"]), Minutes(day["lateTime"]), day["extraHoursToDisplay"].ToString(), day["absenceDescription"].ToString(), day["fault"] is bool fault && fault);
                    row["packageHours"] = SharedUtils.MinutesToHourFormat((int)package);
                    row["HoursPackage"] = package;
                }
            }
        }

        // A duration kept as a time on the minimum date (GetMinimunDate() plus the span), in minutes.
        private static float Minutes(object value) => value is DateTime time ? (float)time.TimeOfDay.TotalMinutes : 0f;
    }
}
