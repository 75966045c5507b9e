using System;
using System.Collections;
using System.Data;
using System.Linq;
using time.track.logic;

namespace Reporting
{
    /// <summary>The time each employee spent in the chosen zones over a range, for the accumulated-per-zone report.</summary>
    public class logicReportAccumulatedPerZone
    {
        /// <summary>
        /// An employee's movements in the zones pair up within each day (first with second, third with fourth ...), each
        /// pair being time spent in the zone of its first movement; an unpaired last movement counts nothing.
        /// resultTable: one row per employee and zone (idEmployees, number, name, zone, minutes, hours as "H:mm");
        /// selectedZones: the chosen zones' rows; selectedEmployees: the employees found (idEmployees, number, name).
        /// </summary>
        public static void ConsultData(Logic logic, ArrayList ids, DataTable zones, DateTime start, DateTime end, ref DataTable resultTable, ref DataTable selectedZones, ref DataTable selectedEmployees)
        {
            DataTable movements = null;
            logicReportMovementsByZone.ConsultData(logic, ids, zones, start, end, ref movements, ref selectedZones);
            resultTable = new DataTable();
            foreach (var column in new[] { "idEmployees", "number", "name", "zone", "minutes", "hours" })
                resultTable.Columns.Add(column, column == "minutes" ? typeof(int) : typeof(string));
            selectedEmployees = new DataView(movements).ToTable(true, "idEmployees", "number", "name");
            var rows = movements.Rows.Cast<DataRow>();
            var spells = rows.GroupBy(r => new { e = r["idEmployees"].ToString(), d = ((DateTime)r["date"]).Date })
                .SelectMany(day => day.Select((r, i) => new { r, i, day = day.ToList() }).Where(x => x.i % 2 == 0 && x.i + 1 < x.day.Count)
                    .Select(x => new { x.r, minutes = (int)((DateTime)x.day[x.i + 1]["date"] - (DateTime)x.r["date"]).TotalMinutes }));
            foreach (var zone in spells.GroupBy(s => new { e = s.r["idEmployees"].ToString(), z = s.r["zone"].ToString() }))
            {
                var first = zone.First().r;
                int minutes = zone.Sum(s => s.minutes);
                resultTable.Rows.Add(first["idEmployees"].ToString(), first["number"].ToString(), first["name"], zone.Key.z, minutes, minutes / 60 + ":" + (minutes % 60).ToString("00"));
            }
        }
    }
}
