using System;
using System.Collections;
using System.Data;
using System.Linq;
using time.track.logic;

namespace Reporting
{
    /// <summary>The time each employee spent between the movements on the chosen devices, day by day, for the accumulated-per-device report.</summary>
    public class logicReportAccumulatedPerDevice
    {
        /// <summary>
        /// An employee's movements on a device pair up within each day (first with second ...), the first of a pair an
        /// entry and the second an exit; an unpaired last movement is an entry without exit. resultTable: one row per
        /// employee, device and day (idEmployee, number, name, depName, deviceName, date as yyyy-MM-dd, movEntry1..5 and
        /// movExit1..5 as HH:mm, efectiveHours as H:mm); selectedDevices: the chosen devices (idDevices).
        /// </summary>
        public static void ConsultData(Logic logic, ArrayList devices, DateTime start, DateTime end, ref DataTable resultTable, ref DataTable selectedDevices)
        {
            var movements = logic.DbMethods.GetMovimentsFromDeviceReport(string.Join(",", devices.Cast<string>().Select(d => "'" + d + "'")), true, start, end);
            resultTable = new DataTable();
            foreach (var column in new[] { "idEmployee", "number", "name", "depName", "deviceName", "date" }
                .Concat(Enumerable.Range(1, 5).SelectMany(i => new[] { "movEntry" + i, "movExit" + i })).Concat(new[] { "efectiveHours" }))
                resultTable.Columns.Add(column, column == "number" ? typeof(int) : typeof(string));
            foreach (var day in movements.Rows.Cast<DataRow>().GroupBy(r => new { e = r["idEmployees"].ToString(), d = r["deviceName"].ToString(), day = ((DateTime)r["date"]).Date }))
            {
                var times = day.Select(r => (DateTime)r["date"]).OrderBy(t => t).ToList();
                var row = resultTable.NewRow();
                var first = day.First();
                row["idEmployee"] = day.Key.e; row["number"] = first["number"]; row["name"] = first["name"]; row["depName"] = first["depName"];
                row["deviceName"] = day.Key.d; row["date"] = day.Key.day.ToString("yyyy-MM-dd");
                int minutes = 0;
                for (int i = 0; i < times.Count && i < 10; i++)
                    row[(i % 2 == 0 ? "movEntry" : "movExit") + (i / 2 + 1)] = times[i].ToString("HH:mm");
                for (int i = 0; i + 1 < times.Count; i += 2)
                    minutes += (int)(times[i + 1] - times[i]).TotalMinutes;
                row["efectiveHours"] = minutes / 60 + ":" + (minutes % 60).ToString("00");
                resultTable.Rows.Add(row);
            }
            selectedDevices = new DataTable();
            selectedDevices.Columns.Add("idDevices", typeof(string));
            foreach (string device in devices) selectedDevices.Rows.Add(device);
        }
    }
}
