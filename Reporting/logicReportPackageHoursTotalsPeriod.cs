/*
 * Runs the detail query for the same employees and period and hands back the selected-employees
 * table it fills unchanged. It then folds the per-day rows into one total row per employee, giving
 * each total twice: once as whole-minute text from SharedUtils.MinutesToHourFormat and once as the
 * raw float sum.
 */
using System;
using System.Collections;
using System.Data;
using System.Linq;
using time.track.logic;

namespace Reporting
{
    /// <summary>
    /// The package-hours totals of a period: one row an employee, the sums of the days that
    /// logicReportPackageHoursDetailsPeriod gives (days worked, expected, effective, extra, late and package hours).
    /// </summary>
    public class logicReportPackageHoursTotalsPeriod
    {
        public static void ConsultData(Logic pLogic, ArrayList selectedIdEmployees, DateTime searchStart, DateTime searchStop, ref DataTable result, ref DataTable selectedEmployees)
        {
            DataTable days = null;
            logicReportPackageHoursDetailsPeriod.ConsultData(pLogic, selectedIdEmployees, searchStart, searchStop, ref days, ref selectedEmployees);

            result = new DataTable();
            foreach (string column in new[] { "idEmployee", "number", "name", "depName", "days", "expectedHours", "efectiveHours", "extraHours", "late", "packageHours" })
                result.Columns.Add(column, column == "number" || column == "days" ? typeof(int) : typeof(string));
            foreach (string column in new[] { "HoursExpectedWork", "HoursEfectiveWork", "HoursLateTime", "HoursExtra", "HoursPackage" })
                result.Columns.Add(column, typeof(float));

            // Groups by the idEmployee text. An employee skipped by the detail query for an empty
            // work resume gets no total row, and number, name and department are read from the
            // employee's first day.
            foreach (var employee in days.Rows.Cast<DataRow>().GroupBy(r => r["idEmployee"].ToString()))
            {
                DataRow first = employee.First();
                float sum(string column) => employee.Sum(r => (float)r[column]);
                // Truncates the float sum toward zero before formatting, so 125.9 minutes is
                // formatted as 125.
                string hours(string column) => SharedUtils.MinutesToHourFormat((int)sum(column));
                // Values go in by position, so they must follow the column order built above. That
                // means the ten typed columns first, then the five floats, where late comes before
                // extra, unlike the text columns.
                result.Rows.Add(employee.Key, first["number"], first["name"], first["depName"], employee.Count(),
                    hours("HoursExpectedWork"), hours("HoursEfectiveWork"), hours("HoursExtra"), hours("HoursLateTime"), hours("HoursPackage"),
                    sum("HoursExpectedWork"), sum("HoursEfectiveWork"), sum("HoursLateTime"), sum("HoursExtra"), sum("HoursPackage"));
            }
        }
    }
}
