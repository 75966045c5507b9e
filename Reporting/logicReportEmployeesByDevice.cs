using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using time.track.logic;

namespace Reporting
{
    /// <summary>The movements of the chosen employees on the chosen devices, week by week, for the movements-per-device weekly report.</summary>
    public class logicReportEmployeesByDevice
    {
        /// <summary>
        /// dataResult: the rows of the accumulated-per-device report (employee, device, day, entries and exits, time between
        /// them) of the listed employees ("'id1','id2'"), with the day's weekDayName and its week of the year (weekCalc);
        /// logDevices: the chosen devices (idDevices, name); total: the movements counted.
        /// </summary>
        public static void ConsultData(Logic logic, Dictionary<string, string> devices, ArrayList departments, string employees, string listDevices, DateTime start, DateTime end,
            ref DataTable dataResult, ref DataTable logDevices, ref int total)
        {
            DataTable selected = null;
            logicReportAccumulatedPerDevice.ConsultData(logic, new ArrayList(devices.Keys.ToList()), start, end, ref dataResult, ref selected);
            var ids = new HashSet<string>((employees ?? "").Split(',').Select(x => x.Trim().Trim('\'')));
            foreach (var row in dataResult.Rows.Cast<DataRow>().Where(r => !ids.Contains(r["idEmployee"].ToString())).ToList())
                dataResult.Rows.Remove(row);
            dataResult.Columns.Add("weekDayName", typeof(string));
            dataResult.Columns.Add("weekCalc", typeof(int));
            total = 0;
            foreach (DataRow row in dataResult.Rows)
            {
                var day = DateTime.ParseExact(row["date"].ToString(), "yyyy-MM-dd", CultureInfo.InvariantCulture);
                row["weekDayName"] = CultureInfo.CurrentCulture.DateTimeFormat.GetDayName(day.DayOfWeek);
                row["weekCalc"] = CultureInfo.InvariantCulture.Calendar.GetWeekOfYear(day, CalendarWeekRule.FirstFourDayWeek, DayOfWeek.Monday);
                total += Enumerable.Range(1, 5).Sum(i => (row["movEntry" + i] is string ? 1 : 0) + (row["movExit" + i] is string ? 1 : 0));
            }
            logDevices = new DataTable();
            logDevices.Columns.Add("idDevices", typeof(string));
            logDevices.Columns.Add("name", typeof(string));
            foreach (var device in devices) logDevices.Rows.Add(device.Key, device.Value);
        }
    }
}
