using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using time.track.logic;
using time.track.utils.ReportViewModel;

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

        /// <summary>
        /// The work resume of the employees (ids as text) over the period, as WorkResumeReport.GetWorkResumeReport builds it, in
        /// eleven tables: the days, the absence, extra-hour, late and fault days; the employees of all days and of each of those
        /// four kinds; the totals of each employee (filled when getResume). The flags are GetWorkResumeReport's, in its order.
        /// </summary>
        public static void ConsultData(Logic logic, IEnumerable employees, DateTime start, DateTime end, bool showColor, bool showAbsenceDetails,
            bool showAbsenceCode, bool showAbsenceOnlyName, bool showMovementsDetails, bool showMovementsDetailsInObservations,
            ref DataTable days, ref DataTable absenceDays, ref DataTable extraHourDays, ref DataTable lateDays, ref DataTable faultDays,
            ref DataTable selectedEmployees, ref DataTable absenceEmployees, ref DataTable extraHourEmployees, ref DataTable lateEmployees,
            ref DataTable faultEmployees, ref DataTable totals, bool randomId, bool getParamExtraHours, bool showMovementsOrigin, bool showZones,
            bool includeLateOnFault, bool paramExtraHoursFormatHHmm, bool extraHoursSaturdaySundayHolidayHasDayOff, bool getResume)
        {
            List<Guid> ids = employees.Cast<object>().Select(id => Guid.Parse(id.ToString())).ToList();
            WorkResumeReportViewModel resume = logic.ReportsManager.WorkResume.GetWorkResumeReport(ids, start, end, showColor, showAbsenceDetails,
                showAbsenceCode, showAbsenceOnlyName, showMovementsDetails, showMovementsDetailsInObservations, randomId, getParamExtraHours,
                showMovementsOrigin, showZones, includeLateOnFault, paramExtraHoursFormatHHmm, extraHoursSaturdaySundayHolidayHasDayOff, getResume);
            days = ToTable(resume.DayViewModel);
            absenceDays = ToTable(resume.DayAbsencesViewModel);
            extraHourDays = ToTable(resume.DayExtraHoursViewModel);
            lateDays = ToTable(resume.DayDelaysViewModel);
            faultDays = ToTable(resume.DayFaultsViewModel);
            selectedEmployees = ToTable(resume.SelectedEmployees);
            absenceEmployees = ToTable(resume.SelectedEmployeesAbsences);
            extraHourEmployees = ToTable(resume.SelectedEmployeesExtraHours);
            lateEmployees = ToTable(resume.SelectedEmployeesDelays);
            faultEmployees = ToTable(resume.SelectedEmployeesFaults);
            totals = ToTable(resume.Totals);
        }

        /// <summary>
        /// A column for each member of the rows, named as the report pages name them: the member's name with a small first letter,
        /// Department as depName, the day's text date (DateStr) as date and its DateTime as dateTime; ids as text.
        /// </summary>
        private static DataTable ToTable<T>(List<T> rows)
        {
            var table = new DataTable();
            var members = typeof(T).GetProperties().Select(member => (member, name: member.Name == "Department" ? "depName" : member.Name == "DateStr" ? "date"
                : member.Name == "Date" ? "dateTime" : char.ToLowerInvariant(member.Name[0]) + member.Name.Substring(1))).ToList();
            foreach (var (member, name) in members)
                table.Columns.Add(name, member.PropertyType == typeof(Guid) ? typeof(string) : member.PropertyType);
            foreach (T row in rows)
                table.Rows.Add(members.Select(m => m.member.GetValue(row) is Guid id ? id.ToString() : m.member.GetValue(row) ?? DBNull.Value).ToArray());
            return table;
        }
    }
}
