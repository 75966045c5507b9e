/*
 * Builds the timesheet report tables for a chosen set of employees over a date range. ConsultData
 * parses the employee ids and creates three tables: one row per day, one summary row per employee,
 * and totals per cost-centre code. For each employee it reads schedules, day summaries,
 * cost-centre allocations and raw movements through pLogic, then writes a row for each summary
 * day. It can also pad the report with rows for days that have no summary. GetMovementLocation
 * matches a mark time to its raw movement so each day row can list the devices used. The tables go
 * back through ref parameters, and the per-day table is also the return value; an exception
 * escaping the per-employee work is logged and ends processing, leaving the tables partly filled.
 */
using System;
using System.Collections;
using System.CodeDom;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Xml.Serialization;

using time.track.logic;
using Dtos = time.track.logic.Dtos;

namespace Reporting
{
    /// <summary>
    /// Has only static members and no instance state, so every input comes through parameters and
    /// every output goes into the ref tables.
    /// </summary>
    public class logicReportTimesheet
    {
        /// <summary>
        /// Fills result, selectedEmployees and totalEmployees from scratch and returns the same
        /// instance it assigned to result. The three ref arguments are replaced with new tables, so
        /// whatever the caller passed in is discarded. Days are walked with the single cursor
        /// allDaysdate, shared by the padding loops and the per-row loop within each employee. That
        /// cursor is reset to searchStart for every employee.
        /// </summary>
        public static DataTable ConsultData(Logic pLogic, ArrayList selectedIdEmployees, DateTime searchStart, DateTime searchStop, ref DataTable result, ref DataTable selectedEmployees, ref DataTable totalEmployees)
        {
            // Each ArrayList item is turned into text and parsed as a Guid. An item that is not a
            // Guid throws FormatException here, before the try block, so it reaches the caller and
            // the ref tables are left as they were passed in.
            var ss = selectedIdEmployees.Cast<object>().Select(x => Guid.Parse(x.ToString())).ToList();

            // The per-day table's columns are positional: every Rows.Add call below must supply 33
            // values in exactly this order. The ten mark columns alternate entry and exit, and all
            // columns except date hold preformatted strings.
            result = new DataTable();
            result.Columns.Add("idEmployee", typeof(string));
            result.Columns.Add("rhEmployeeNumber", typeof(string));
            result.Columns.Add("name", typeof(string));
            result.Columns.Add("profession", typeof(string));
            result.Columns.Add("professionDescription", typeof(string));
            result.Columns.Add("costCenter", typeof(string));
            result.Columns.Add("dislocatedText", typeof(string));
            result.Columns.Add("date", typeof(DateTime));
            result.Columns.Add("weekDayName", typeof(string));
            result.Columns.Add("schedule", typeof(string));
            result.Columns.Add("movEntry1", typeof(string));
            result.Columns.Add("movExit1", typeof(string));
            result.Columns.Add("movEntry2", typeof(string));
            result.Columns.Add("movExit2", typeof(string));
            result.Columns.Add("movEntry3", typeof(string));
            result.Columns.Add("movExit3", typeof(string));
            result.Columns.Add("movEntry4", typeof(string));
            result.Columns.Add("movExit4", typeof(string));
            result.Columns.Add("movEntry5", typeof(string));
            result.Columns.Add("movExit5", typeof(string));
            result.Columns.Add("expectedHours", typeof(string));
            result.Columns.Add("efectiveHours", typeof(string));
            result.Columns.Add("lessHours", typeof(string));
            result.Columns.Add("lessHoursMonth", typeof(string));
            result.Columns.Add("plusHours", typeof(string));
            result.Columns.Add("plusHoursMonth", typeof(string));
            result.Columns.Add("extraHours", typeof(string));
            result.Columns.Add("extraHOursMonth", typeof(string));
            result.Columns.Add("absenceInfo", typeof(string));
            result.Columns.Add("devices", typeof(string));
            result.Columns.Add("affectation", typeof(string));
            result.Columns.Add("costCenterCode", typeof(string));
            result.Columns.Add("percentage", typeof(string));

            //tabela com os resumos do array de resultado 
            selectedEmployees = new DataTable();
            // rhEmployeeNumber is typed int in this table and in totalEmployees, while the code
            // adds a string. The DataTable converts the value when the row is added, and a value
            // it cannot convert throws, which the outer catch logs.
            selectedEmployees.Columns.Add("idEmployee", typeof(string));
            selectedEmployees.Columns.Add("rhEmployeeNumber", typeof(int));
            selectedEmployees.Columns.Add("name", typeof(string));
            selectedEmployees.Columns.Add("profession", typeof(string));
            selectedEmployees.Columns.Add("professionDescription", typeof(string));
            selectedEmployees.Columns.Add("costCenter", typeof(string));
            selectedEmployees.Columns.Add("dislocatedText", typeof(string));

            // Rows here are keyed only by cost-centre code, as the lookup further down shows.
            // costCenterCode receives the allocation code and percentage receives the sum of each
            // day's share.
            totalEmployees = new DataTable();
            totalEmployees.Columns.Add("idEmployee", typeof(string));
            totalEmployees.Columns.Add("rhEmployeeNumber", typeof(int));
            totalEmployees.Columns.Add("name", typeof(string));
            totalEmployees.Columns.Add("costCenterCode", typeof(string));
            totalEmployees.Columns.Add("costCenterName", typeof(string));
            totalEmployees.Columns.Add("percentage", typeof(double));

         
            // Any exception thrown inside this block, for any employee, jumps to the single catch
            // at the end. The remaining employees are then not processed, and the rows already
            // added stay in the tables.
            try
            {
                foreach (Guid id in ss)
                {
                    string idEmployee = id.ToString();

                    // Schedules are fetched from the day before searchStart to the end of the day
                    // after searchStop. Both padding loops look them up by calendar date
                    // (allDaysdate.Date).
                    Dictionary<DateTime, Dtos.ScheduleDto> schedules = pLogic.Core.GetSchedulesDictionary(id, searchStart.AddDays(-1), searchStop.AddDays(1).GetEndDay());

                    // Each row of this table summarises one dated day. It carries the date, up to
                    // ten mark times m1–m10, expected and effective hours, extra-hours fields and
                    // colours. These rows drive the main loop below.
                    DataTable dtWorkResume = pLogic.DbMethods.GetWorkResume( searchStart, searchStop, idEmployee, "");

                    DataTable dtEmployeeCostCenterAllocation = pLogic.DbMethods.GetEmployeesCostCenterAllocation(idEmployee, searchStart, searchStop);
                    // Raw movements are read with one extra day on each side, so a mark that falls
                    // after midnight still finds its movement in GetMovementLocation.
                    DataTable dtMovements = pLogic.DbMethods.GetLastEmployeeMovimentsWithoutWorkCodeFrominterval(idEmployee, searchStart.AddDays(-1), searchStop.AddDays(1));



                    // Month-to-date totals need every summary from the first day of searchStart's
                    // month. When searchStart is already the 1st, the range summary covers that
                    // and is reused. Otherwise a second query from the 1st up to searchStop is
                    // made, for example 2024-03-01 to searchStop when searchStart is 2024-03-10.
                    DataTable dtWorkResumeMonth;
                    if (searchStart.Day != 1)
                        dtWorkResumeMonth = pLogic.DbMethods.GetWorkResume(new DateTime(searchStart.Year, searchStart.Month, 1), searchStop, idEmployee, "");
                    else
                        dtWorkResumeMonth = dtWorkResume;

                    // These hold the last summary row's values after the loop. The trailing
                    // padding loop reuses them, and it treats rhEmployeeNumber == 0 as meaning no
                    // summary rows were seen.
                    int rhEmployeeNumber = 0;
                    string emplName = string.Empty;
                    string deptName = string.Empty;
                    string rhEmployeeNumberString = string.Empty;
                    string schedule = string.Empty;

                    DateTime allDaysdate = searchStart;

                    // An employee with no summary rows gets no per-day data rows and no
                    // selectedEmployees row. Only the trailing padding loop can still emit rows
                    // for that employee.
                    if (dtWorkResume != null && dtWorkResume.Rows.Count > 0)
                    {
                        string costCenterString = "";
                        string dislocatedText = "";
                        string profession = "";
                        string professionDescription = "";
                        // The employee's cost centre, dislocated flag and profession come from the
                        // cached auxiliary tables, not from the summary rows. If the employee is
                        // missing from the cache, these stay empty strings.
                        Dtos.EmployeeDto employee = pLogic.AuxiliarTables.Employees.FirstOrDefault(x => x.IdEmployees == Guid.Parse(idEmployee));
                        if (employee != null)
                        {
                           // A null IdCostCenter becomes Oids.idCostCenter. That value makes the
                           // code fall back to a database lookup of the employee's cost centre,
                           // which takes the first row's name.
                           Guid idCostCenter = employee.IdCostCenter ?? Oids.idCostCenter;
                            if (idCostCenter != Oids.idCostCenter)
                            {
                                Dtos.CostCenterDto costCenter = pLogic.AuxiliarTables.CostCenters.FirstOrDefault(c => c.IdCostCenter == idCostCenter);
                                if (costCenter != null)
                                    costCenterString = costCenter.Name;
                            }
                            else
                            {
                                DataTable dtCostCenter = pLogic.DbMethods.GetEmployeesCostCenter(idEmployee);
                                if (dtCostCenter != null && dtCostCenter.Rows.Count > 0)
                                    costCenterString = dtCostCenter.Rows[0]["name"].ToString();
                            }

                            // Stored as the literal text "Sim" or "Não" in the dislocatedText
                            // column.
                            dislocatedText = employee.Dislocated ? "Sim" : "Não";
                            profession = employee.Profession;
                          
                           
                        }

                        // Each summary day's share of the employee's period, as a percentage.
                        // Rows.Count is above zero here, so the division is defined. Example: 3
                        // summary rows give 1/3*100 = 33.33 after rounding to two places; status1
                        // is then 33.3 and formattedStatus1 is "33.3". ToString follows the
                        // current culture, so the separator can be a comma.
                        double status = Math.Round(1d / dtWorkResume.Rows.Count * 100, 2);

                        double status1 = Math.Round(status, 1);
                       
                        string formattedStatus1 = status1.ToString("F1");
                        // Rows are processed in table order. The day cursor assumes they come in
                        // ascending date order, one per day, because it only moves forward.
                        for (int r = 0; r < dtWorkResume.Rows.Count; r++)
                        {
                            string idWorkResume = dtWorkResume.Rows[r]["idWorkResume"].ToString();
                            rhEmployeeNumber = Convert.ToInt32(dtWorkResume.Rows[r]["number"]);
                            emplName = dtWorkResume.Rows[r]["emplName"].ToString();
                            deptName = dtWorkResume.Rows[r]["depName"].ToString();
                            rhEmployeeNumberString = dtWorkResume.Rows[r]["rhEmployeeNumber"].ToString();
                            schedule = dtWorkResume.Rows[r]["schedule"].ToString();
                            DateTime startOfDay = Convert.ToDateTime(dtWorkResume.Rows[r]["startOfDay"]);
                            DateTime endOfDay = Convert.ToDateTime(dtWorkResume.Rows[r]["endOfDay"]);
                            DateTime date = Convert.ToDateTime(dtWorkResume.Rows[r]["date"]);

                            // Padding before a summary day runs when either parameter is on,
                            // whereas the trailing padding after the last row requires both. With
                            // only ShowExpectedHoursInAllReportDays on, a padded day is kept only
                            // if it has expected hours (see the skip below).
                            if (pLogic.Parameters.ParametersDto.AllDaysInReports || pLogic.Parameters.ParametersDto.ShowExpectedHoursInAllReportDays)
                            {
                                // Emits a row for every day between the cursor and this summary's
                                // date. Example: searchStart is the 1st and summaries exist for
                                // the 1st and the 4th. For the 1st nothing is padded and the
                                // cursor moves to the 2nd. For the 4th, the 2nd and 3rd are
                                // padded, then the cursor moves to the 5th.
                                while (allDaysdate < date)
                                {
                                    string allDayExpectedHoursString = "";
                                    string allDayAbsenceInfo = "";
                                    string allDayReaseon = "";
                                    string allDayAbsenceInfoColor = "";
                                    bool hasAllDaysAbsence = false;
                                    bool onHoliday = false;
                                    if (pLogic.Parameters.ParametersDto.ShowExpectedHoursInAllReportDays)
                                    {
                                        // Without a schedule, the absence window defaults to the
                                        // whole calendar day, 00:00:00 to 23:59:59.
                                        DateTime allDaysStartOfDay = allDaysdate.Date;
                                        DateTime allDaysEndOfDay = allDaysdate.Date.AddDays(1).AddSeconds(-1);
                                        bool allDaysIsento = false;
                                        // Expected hours are shown only when a schedule exists for
                                        // that date, it says the employee has a schedule, and the
                                        // day is not a holiday for this employee. On a holiday,
                                        // allDayExpectedHoursString stays empty even when a
                                        // schedule exists.
                                        if (schedules.ContainsKey(allDaysdate.Date) && schedules[allDaysdate.Date].EmployeeHasSchedule && !pLogic.Core.VerifyHolidays(allDaysdate, idEmployee))
                                        {

                                            Dtos.ScheduleDto sched = schedules[allDaysdate.Date];
                                            // MinWorkHours is a DateTime whose time of day is the
                                            // expected duration, so "HH:mm" gives for example
                                            // "08:00" for an eight-hour day.
                                            DateTime allDayExpectedHours = sched.MinWorkHours;
                                            allDayExpectedHoursString = allDayExpectedHours.ToString("HH:mm");

                                            allDaysStartOfDay = sched.StartOfDay;
                                            allDaysEndOfDay = sched.EndOfDay;
                                            allDaysIsento = sched.Isento;
                                        }

                                        // With a schedule, absences are searched within the
                                        // scheduled start and end and with its Isento flag;
                                        // otherwise the calendar-day window is used. The first
                                        // absence row provides the colours, and
                                        // Utils.BuildAbsenceInfo composes the text from all rows.
                                        DataTable dtAbsences = pLogic.DbMethods.GetEmployeeAbsencesFromDate(idEmployee, allDaysStartOfDay, allDaysEndOfDay, allDaysdate, allDaysIsento, false, true);


                                        if (dtAbsences != null && dtAbsences.Rows.Count > 0)
                                        {
                                            hasAllDaysAbsence = true;
                                            allDayAbsenceInfoColor = dtAbsences.Rows[0]["backColor"].ToString();
                                            allDayReaseon = dtAbsences.Rows[0]["textColor"].ToString();
                                            allDayAbsenceInfo = Utils.BuildAbsenceInfo(dtAbsences);
                                        }

                                        int vacationDays;
                                        // Vacation is checked separately from absences. When true,
                                        // the localized Vacations text is appended after " | ", or
                                        // used alone if no absence text exists.
                                        onHoliday = pLogic.Core.IsEmployeeOnVacations(idEmployee, allDaysdate, out vacationDays);
                                        if (onHoliday)
                                        {
                                            allDayAbsenceInfo = allDayAbsenceInfo.Trim() == "" ? time.track.resources.Resources.Localization.Resx.Vacations : allDayAbsenceInfo + " | " + time.track.resources.Resources.Localization.Resx.Vacations;
                                        }

                                    }
                                    // With AllDaysInReports off, a day without expected hours is
                                    // not emitted. The cursor is still advanced before continuing,
                                    // otherwise the while loop would never end.
                                    if (!pLogic.Parameters.ParametersDto.AllDaysInReports && allDayExpectedHoursString == "")
                                    {
                                        allDaysdate = allDaysdate.AddDays(1);
                                        continue;

                                    }
                                    string backColor = string.Empty;
                                    string textColor = string.Empty;
                                    string daysWithoutScheduleInfo = pLogic.Parameters.ParametersDto.DescriptionToAppearInDaysWithoutSchedule;
                                    // Colour precedence when no absence was found: vacations
                                    // first, then holidays, then weekends. An exception from these
                                    // checks is swallowed and the day keeps empty colours.
                                    if (pLogic.Parameters.ParametersDto.ShowAbsencesColor)
                                    {

                                        try
                                        {

                                            if (!hasAllDaysAbsence)
                                            {
                                                if (onHoliday)
                                                {
                                                    backColor = pLogic.Parameters.ParametersDto.VacationsBackColor;
                                                    textColor = pLogic.Parameters.ParametersDto.VacationsTextColor;
                                                }
                                                else if (pLogic.Core.VerifyHolidays(allDaysdate, idEmployee))
                                                {
                                                    backColor = pLogic.Parameters.ParametersDto.HolidaysBackColor;
                                                    textColor = pLogic.Parameters.ParametersDto.HolidaysTextColor;
                                                    daysWithoutScheduleInfo = daysWithoutScheduleInfo + " - " + time.track.resources.Resources.Localization.Resx.Holiday;

                                                }
                                                else if (Utils.IsWeekend(allDaysdate))
                                                {
                                                    backColor = pLogic.Parameters.ParametersDto.WeekendsBackColor;
                                                    textColor = pLogic.Parameters.ParametersDto.WeekendsTextColor;

                                                }
                                            }

                                        }
                                        catch
                                        {
                                        }
                                        

                                    }

                                    // Users whose role has OnlyIsDataBool, with
                                    // OnlyShowToRolesOnlyIsDataDaysWithErrors on, never get padded
                                    // rows. Padded days have no marks and so no exceptions to
                                    // show.
                                    if (!pLogic.EmployeeDetails.Role.OnlyIsDataBool || !pLogic.Parameters.ParametersDto.OnlyShowToRolesOnlyIsDataDaysWithErrors)
                                    {

                                        // Padded row: identity and employee fields, the date, its
                                        // weekday name and the last known schedule text, followed
                                        // by empty strings for all 23 remaining columns.
                                        // Day-specific values computed above are not written into
                                        // it.
                                        result.Rows.Add(
                                            idEmployee.ToString(),
                                            rhEmployeeNumberString,
                                            emplName,
                                            profession,
                                            professionDescription,
                                            costCenterString,
                                            dislocatedText,
                                            allDaysdate,
                                            Utils.GetWeekDayName(allDaysdate),
                                            schedule,
                                            "",
                                            "",
                                            "",
                                            "",
                                            "",
                                            "",
                                            "",
                                            "",
                                            "",
                                            "",
                                            "",
                                            "",
                                            "",
                                            "",
                                            "",
                                            "",
                                            "",
                                            "",
                                            "",
                                            "",
                                            "",
                                            "",
                                            ""
                                            );
                                    }
                                    // Moves to the next day to pad; the loop stops once the cursor
                                    // reaches this summary's date.
                                    allDaysdate = allDaysdate.AddDays(1);
                                }
                            }
                            // Steps the cursor past the current summary day so the next row's
                            // padding starts on the following day. This runs even when the padding
                            // branch is off, which keeps the cursor in step for the trailing loop.
                            allDaysdate = allDaysdate.AddDays(1);
                            string costCenterAffectation = string.Empty;
                            string weekDayName = Utils.GetWeekDayName(date);
                            string weekCalc = Utils.GetWeekCalc(date);
                            // Mark strings stay empty when the column is empty or the time is not
                            // usable, and such marks produce blank cells in the row.
                            string m1 = string.Empty, m2 = string.Empty, m3 = string.Empty, m4 = string.Empty, m5 = string.Empty, m6 = string.Empty, m7 = string.Empty, m8 = string.Empty, m9 = string.Empty, m10 = string.Empty;;


                            // Distinct non-empty device names, kept in the order the marks are
                            // read. They are joined with ", " into the devices column.
                            List<String> deviceMovementsToShow = new List<string>();

                            // Every mark DateTime starts at 2000-01-01. It is replaced only when a
                            // usable mark is read below.
                            DateTime dtM1 = new DateTime(2000, 1, 1);
                            DateTime dtM2 = new DateTime(2000, 1, 1);
                            DateTime dtM3 = new DateTime(2000, 1, 1);
                            DateTime dtM4 = new DateTime(2000, 1, 1);
                            DateTime dtM5 = new DateTime(2000, 1, 1);
                            DateTime dtM6 = new DateTime(2000, 1, 1);
                            DateTime dtM7 = new DateTime(2000, 1, 1);
                            DateTime dtM8 = new DateTime(2000, 1, 1);
                            DateTime dtM9 = new DateTime(2000, 1, 1);
                            DateTime dtM10 = new DateTime(2000, 1, 1);

                          

                            // A null cell turns into an empty string, so a missing mark skips the
                            // whole block.
                            if (dtWorkResume.Rows[r]["m1"].ToString() != "")
                            {
                                DateTime dt1 = Convert.ToDateTime(dtWorkResume.Rows[r]["m1"]);
                                // Mark times with a year of 2007 or earlier are ignored and leave
                                // the cell empty.
                                if (dt1.Year > 2007)
                                {
                                    dtM1 = Convert.ToDateTime(dtWorkResume.Rows[r]["m1"]);
                                    m1 = Utils.DateTimeToStringOnlyHourAbbreviated(dtM1);
                                    // A mark on or after midnight following the summary's date
                                    // gets a trailing "*". Example: for the 3rd, a mark at 01:30
                                    // on the 4th shows as its formatted time plus "*".
                                    if (dtM1 >=date.Date.AddDays(1))
                                    {
                                        m1 = m1 + "*";

                                    }
                                    (string deviceName1, string workCode1, string costCenterName1) = GetMovementLocation(pLogic, dtMovements, dtM1);

                                    // The same device is listed only once per day, however many
                                    // marks it recorded.
                                    if (!deviceMovementsToShow.Contains(deviceName1) && !string.IsNullOrEmpty(deviceName1))
                                    {
                                        deviceMovementsToShow.Add(deviceName1);
                                    }
                                }
                            }
                            // Marks m2 to m10 follow the same steps as m1: skip empty values,
                            // ignore years up to 2007, star next-day times and collect the device.
                            if (dtWorkResume.Rows[r]["m2"].ToString() != "")
                            {
                                DateTime dt2 = Convert.ToDateTime(dtWorkResume.Rows[r]["m2"]);
                                if (dt2.Year > 2007)
                                {
                                    dtM2 = Convert.ToDateTime(dtWorkResume.Rows[r]["m2"]);
                                    m2 = Utils.DateTimeToStringOnlyHourAbbreviated(dtM2);

                                    if (dtM2 >= date.Date.AddDays(1))
                                    {
                                        m2 = m2 + "*";
                                    }
                                    (string deviceName2, string workCode2, string costCenterName2) = GetMovementLocation(pLogic, dtMovements, dtM2);

                                    if (!deviceMovementsToShow.Contains(deviceName2) && !string.IsNullOrEmpty(deviceName2))
                                    {
                                        deviceMovementsToShow.Add(deviceName2);
                                    }

                                }
                            }
                            if (dtWorkResume.Rows[r]["m3"].ToString() != "")
                            {
                                DateTime dt3 = Convert.ToDateTime(dtWorkResume.Rows[r]["m3"]);
                                if (dt3.Year > 2007)
                                {
                                    dtM3 = Convert.ToDateTime(dtWorkResume.Rows[r]["m3"]);
                                    m3 = Utils.DateTimeToStringOnlyHourAbbreviated(dtM3);

                                    if (dtM3 >= date.Date.AddDays(1))
                                    {
                                        m3 = m3 + "*";
                                    }
                                    (string deviceName3, string workCode3, string costCenterName3) = GetMovementLocation(pLogic, dtMovements, dtM3);

                                    if (!deviceMovementsToShow.Contains(deviceName3) && !string.IsNullOrEmpty(deviceName3))
                                    {
                                        deviceMovementsToShow.Add(deviceName3);
                                    }
                                }
                            }
                            if (dtWorkResume.Rows[r]["m4"].ToString() != "")
                            {
                                DateTime dt4 = Convert.ToDateTime(dtWorkResume.Rows[r]["m4"]);
                                if (dt4.Year > 2007)
                                {
                                    dtM4 = Convert.ToDateTime(dtWorkResume.Rows[r]["m4"]);
                                    m4 = Utils.DateTimeToStringOnlyHourAbbreviated(dtM4);
                                    if (dtM4 >= date.Date.AddDays(1))
                                    {
                                        m4 = m4 + "*";
                                    }
                                    (string deviceName4, string workCode4, string costCenterName4) = GetMovementLocation(pLogic, dtMovements, dtM4);

                                    if (!deviceMovementsToShow.Contains(deviceName4) && !string.IsNullOrEmpty(deviceName4))
                                    {
                                        deviceMovementsToShow.Add(deviceName4);
                                    }
                                }
                            }
                            if (dtWorkResume.Rows[r]["m5"].ToString() != "")
                            {
                                DateTime dt5 = Convert.ToDateTime(dtWorkResume.Rows[r]["m5"]);
                                if (dt5.Year > 2007)
                                {
                                    dtM5 = Convert.ToDateTime(dtWorkResume.Rows[r]["m5"]);
                                    m5 = Utils.DateTimeToStringOnlyHourAbbreviated(dtM5);

                                    if (dtM5 >= date.Date.AddDays(1))
                                    {
                                        m5 = m5 + "*";
                                    }
                                    (string deviceName5, string workCode5, string costCenterName5) = GetMovementLocation(pLogic, dtMovements, dtM5);

                                    if (!deviceMovementsToShow.Contains(deviceName5) && !string.IsNullOrEmpty(deviceName5))
                                    {
                                        deviceMovementsToShow.Add(deviceName5);
                                    }
                                }
                            }
                            if (dtWorkResume.Rows[r]["m6"].ToString() != "")
                            {
                                DateTime dt6 = Convert.ToDateTime(dtWorkResume.Rows[r]["m6"]);
                                if (dt6.Year > 2007)
                                {
                                    dtM6 = Convert.ToDateTime(dtWorkResume.Rows[r]["m6"]);
                                    m6 = Utils.DateTimeToStringOnlyHourAbbreviated(dtM6);
                                    if (dtM6 >= date.Date.AddDays(1))
                                    {
                                        m6 = m6 + "*";
                                    }
                                    (string deviceName6, string workCode6, string costCenterName6) = GetMovementLocation(pLogic, dtMovements, dtM6);

                                    if (!deviceMovementsToShow.Contains(deviceName6) && !string.IsNullOrEmpty(deviceName6))
                                    {
                                        deviceMovementsToShow.Add(deviceName6);
                                    }
                                }
                            }
                            if (dtWorkResume.Rows[r]["m7"].ToString() != "")
                            {
                                DateTime dt7 = Convert.ToDateTime(dtWorkResume.Rows[r]["m7"]);
                                if (dt7.Year > 2007)
                                {
                                    dtM7 = Convert.ToDateTime(dtWorkResume.Rows[r]["m7"]);
                                    m7 = Utils.DateTimeToStringOnlyHourAbbreviated(dtM7);
                                    if (dtM7 >= date.Date.AddDays(1))
                                    {
                                        m7 = m7 + "*";
                                    }
                                    (string deviceName7, string workCode7, string costCenterName7) = GetMovementLocation(pLogic, dtMovements, dtM7);

                                    if (!deviceMovementsToShow.Contains(deviceName7) && !string.IsNullOrEmpty(deviceName7))
                                    {
                                        deviceMovementsToShow.Add(deviceName7);
                                    }
                                }
                            }
                            if (dtWorkResume.Rows[r]["m8"].ToString() != "")
                            {
                                DateTime dt8 = Convert.ToDateTime(dtWorkResume.Rows[r]["m8"]);
                                if (dt8.Year > 2007)
                                {
                                    dtM8 = Convert.ToDateTime(dtWorkResume.Rows[r]["m8"]);
                                    m8 = Utils.DateTimeToStringOnlyHourAbbreviated(dtM8);
                                    if (dtM8 >= date.Date.AddDays(1))
                                    {
                                        m8 = m8 + "*";

                                    }
                                    (string deviceName8, string workCode8, string costCenterName8) = GetMovementLocation(pLogic, dtMovements, dtM8);

                                    if (!deviceMovementsToShow.Contains(deviceName8) && !string.IsNullOrEmpty(deviceName8))
                                    {
                                        deviceMovementsToShow.Add(deviceName8);
                                    }
                                }
                            }
                            if (dtWorkResume.Rows[r]["m9"].ToString() != "")
                            {
                                DateTime dt9 = Convert.ToDateTime(dtWorkResume.Rows[r]["m9"]);
                                if (dt9.Year > 2007)
                                {
                                    dtM9 = Convert.ToDateTime(dtWorkResume.Rows[r]["m9"]);
                                    m9 = Utils.DateTimeToStringOnlyHourAbbreviated(dtM9);
                                    if (dtM9 >= date.Date.AddDays(1))
                                    {
                                        m9 = m9 + "*";
                                    }
                                    (string deviceName9, string workCode9, string costCenterName9) = GetMovementLocation(pLogic, dtMovements, dtM9);

                                    if (!deviceMovementsToShow.Contains(deviceName9) && !string.IsNullOrEmpty(deviceName9))
                                    {
                                        deviceMovementsToShow.Add(deviceName9);
                                    }
                                }
                            }
                            if (dtWorkResume.Rows[r]["m10"].ToString() != "")
                            {
                                DateTime dt10 = Convert.ToDateTime(dtWorkResume.Rows[r]["m10"]);
                                if (dt10.Year > 2007)
                                {
                                    dtM10 = Convert.ToDateTime(dtWorkResume.Rows[r]["m10"]);
                                    m10 = Utils.DateTimeToStringOnlyHourAbbreviated(dtM10);

                                    if (dtM10 >= date.Date.AddDays(1))
                                    {
                                        m10 = m10 + "*";
                                    }
                                    (string deviceName10, string workCode10, string costCenterName10) = GetMovementLocation(pLogic, dtMovements, dtM10);

                                    if (!deviceMovementsToShow.Contains(deviceName10) && !string.IsNullOrEmpty(deviceName10))
                                    {
                                        deviceMovementsToShow.Add(deviceName10);
                                    }
                                }
                            }
                            // Expected and effective hours are stored as DateTime values whose
                            // time of day is the duration. Utils formats them for the
                            // expectedHours and efectiveHours columns.
                            DateTime minWorkHours = Convert.ToDateTime(dtWorkResume.Rows[r]["minWorkHours"]);
                            DateTime efectiveWorkHours = Convert.ToDateTime(dtWorkResume.Rows[r]["efectiveWorkHours"]);
                            string sMinWorkHours = Utils.DateTimeToStringOnlyHourAbbreviated(minWorkHours);
                            string sEfectiveWorkHours = Utils.DateTimeToStringOnlyHourAbbreviated(efectiveWorkHours);

                            // When the effective hours were adjusted by hand, the manual minutes
                            // value is used for the balance below instead of
                            // FullEfectiveWorkHoursValue.
                            bool ajust = Convert.ToBoolean(dtWorkResume.Rows[r]["efectiveWorkHoursManual"]);
                            string sEfectiveWorkHoursManualValue = Utils.DateTimeToStringOnlyHourAbbreviated(Convert.ToDateTime(dtWorkResume.Rows[r]["efectiveWorkHoursManualValue"]));

                            // Approved extra hours at summary level are shown exactly as stored in
                            // extraHoursToDisplay.
                            string extraHours4 = dtWorkResume.Rows[r]["extraHoursToDisplay"].ToString() ;

                            // When the day's extra hours are not approved as a whole, the display
                            // starts at "00:00" and is rebuilt from the detail rows, counting only
                            // those approved individually. If no detail rows exist, "00:00" is
                            // shown.
                            if (!Convert.ToBoolean(dtWorkResume.Rows[r]["extraHoursAproved"]))
                            {
                                extraHours4 = "00:00";
                                DataTable dtExDetails = pLogic.DbMethods.GetWorkResumeExtraHoursDetails(idWorkResume);
                                if (dtExDetails != null && dtExDetails.Rows.Count > 0)
                                {
                                    // Sums durations as times of day starting from midnight of the
                                    // current date. Only the resulting time of day matters, so a
                                    // total of 24 hours or more wraps. Example: approved 01:20:30
                                    // and 00:50:00 add up to 02:10:30.
                                    DateTime dtHelper = DateTime.Now;
                                    DateTime horaExtra = dtHelper.Date;

                                    foreach (DataRow dtrow in dtExDetails.Rows)
                                    {
                                        if (Convert.ToBoolean(dtrow["extraHoursApproved"]))
                                        {
                                            DateTime horaExtraInicial1 = Convert.ToDateTime(dtrow["extraHours"]);
                                            dtHelper = horaExtra.AddHours(horaExtraInicial1.Hour);
                                            dtHelper = dtHelper.AddMinutes(horaExtraInicial1.Minute);
                                            horaExtra = dtHelper.AddSeconds(horaExtraInicial1.Second);
                                        }
                                    }
                                    DateTime horaExtraInicial = horaExtra;
                                    if (pLogic.Parameters.ParametersDto.RoundExtraHours)
                                    {
                                        // MinTimeForExtraHours sets the rounding step in minutes,
                                        // and 60 / step is the number of blocks in an hour. A step
                                        // of 0 throws DivideByZeroException, which the outer catch
                                        // logs, ending the report.
                                        int roundHours = Convert.ToInt32(pLogic.Parameters.ParametersDto.MinTimeForExtraHours);
                                        int roundHoursCombinantions = 60 / roundHours;
                                        // Each block i covers the minutes strictly between step*i
                                        // and step*(i+1); block 0 starts at minute 1. A minute
                                        // exactly on a step boundary is left unchanged. If 60 is
                                        // not divisible by the step, for example 25, minutes 50–59
                                        // fall in no block and are left unchanged.
                                        for (int i = 0; i < roundHoursCombinantions; i++)
                                        {
                                            if (i == 0)
                                            {
                                                // Block 0 example with step 10: minute 6 rounds up
                                                // to :10 when rounding up is on, because 6 is at
                                                // least half a step; minute 4 drops to :00. Seconds
                                                // are cleared only when the time is rounded.
                                                if (horaExtraInicial.Minute > 0 && horaExtraInicial.Minute < roundHours)
                                                {
                                                    if (pLogic.Parameters.ParametersDto.RoundExtraHoursUp)
                                                    {
                                                        double metadeTempo = pLogic.Parameters.ParametersDto.MinTimeForExtraHours / 2;
                                                        if (horaExtraInicial.Minute >= (metadeTempo))
                                                        {
                                                            horaExtraInicial = horaExtraInicial.AddMinutes(roundHours - horaExtraInicial.Minute);
                                                            horaExtraInicial = horaExtraInicial.AddSeconds(-horaExtraInicial.Second);
                                                        }
                                                        else
                                                        {
                                                            horaExtraInicial = horaExtraInicial.AddMinutes(-horaExtraInicial.Minute);
                                                            horaExtraInicial = horaExtraInicial.AddSeconds(-horaExtraInicial.Second);
                                                        }

                                                    }
                                                    else
                                                    {
                                                        horaExtraInicial = horaExtraInicial.AddMinutes(-horaExtraInicial.Minute);
                                                        horaExtraInicial = horaExtraInicial.AddSeconds(-horaExtraInicial.Second);
                                                    }

                                                }
                                            }
                                            else if (horaExtraInicial.Minute > roundHours * i && horaExtraInicial.Minute < roundHours * (i + 1))
                                            {
                                                if (pLogic.Parameters.ParametersDto.RoundExtraHoursUp)
                                                {
                                                    double metadeTempo = pLogic.Parameters.ParametersDto.MinTimeForExtraHours / 2;
                                                    int helperExtraMins = horaExtraInicial.Minute - (roundHours * i);
                                                    if (helperExtraMins >= (metadeTempo))
                                                    {
                                                        horaExtraInicial = horaExtraInicial.AddMinutes(roundHours - helperExtraMins);
                                                        horaExtraInicial = horaExtraInicial.AddSeconds(-horaExtraInicial.Second);
                                                    }
                                                    else
                                                    {
                                                        int helperExtraMins2 = horaExtraInicial.Minute;
                                                        horaExtraInicial = horaExtraInicial.AddMinutes(roundHours * i - helperExtraMins2);
                                                        horaExtraInicial = horaExtraInicial.AddSeconds(-horaExtraInicial.Second);
                                                    }

                                                }
                                                else
                                                {
                                                    int helperExtraMins3 = horaExtraInicial.Minute;
                                                    horaExtraInicial = horaExtraInicial.AddMinutes(roundHours * i - helperExtraMins3);
                                                    horaExtraInicial = horaExtraInicial.AddSeconds(-horaExtraInicial.Second);
                                                }
                                            }

                                        }
                                    }
                                    string sHoras4;
                                    string sMinutos4;

                                    // Formats the result as zero-padded "HH:mm". Example: 9 hours
                                    // 5 minutes gives "09:05". The hour comes from the time of
                                    // day, so it is always below 24.
                                    if (horaExtraInicial.Hour >= 10)
                                        sHoras4 = horaExtraInicial.Hour.ToString();
                                    else
                                        sHoras4 = "0" + horaExtraInicial.Hour.ToString();

                                    if (horaExtraInicial.Minute >= 10)
                                        sMinutos4 = horaExtraInicial.Minute.ToString();
                                    else
                                        sMinutos4 = "0" + horaExtraInicial.Minute.ToString();

                                    extraHours4 = sHoras4 + ":" + sMinutos4;
                                }

                            }

                            string hoursOfExtraHours = Utils.DateTimeToStringOnlyHourAbbreviated(Convert.ToDateTime(dtWorkResume.Rows[r]["extraHours"]));
                            string lateTime = Utils.DateTimeToStringOnlyHourAbbreviated(Convert.ToDateTime(dtWorkResume.Rows[r]["lateTime"]));
                            string workInformation = dtWorkResume.Rows[r]["workInformationName"].ToString();
                            string absence = dtWorkResume.Rows[r]["absenceDescription"].ToString();
                            bool fault = false;
                            // The summary's own fault flag is read into fullAbsenceApplied. Only
                            // hasExceptions sets fault, and fault decides the role filter below.
                            bool fullAbsenceApplied = Convert.ToBoolean(dtWorkResume.Rows[r]["fault"]);
                            if (Convert.ToBoolean(dtWorkResume.Rows[r]["hasExceptions"]))
                            {
                                fault = true;
                            }


                            // Despite its name, fHoursEfectiveWork is read from HoursExpectedWork.
                            // These floats are parsed with the current culture, so the stored text
                            // must use that culture's decimal separator.
                            float fHoursEfectiveWork = float.Parse(dtWorkResume.Rows[r]["HoursExpectedWork"].ToString());
                            float fHoursEfectiveWorkManualValue = ajust ? float.Parse(dtWorkResume.Rows[r]["HoursEfectiveWorkManualValue"].ToString()) : float.Parse(dtWorkResume.Rows[r]["FullEfectiveWorkHoursValue"].ToString());
                            float fHoursLateTime = float.Parse(dtWorkResume.Rows[r]["HoursLateTime"].ToString());
                            float fHoursExtraHours = float.Parse(dtWorkResume.Rows[r]["HoursExtra"].ToString());
                            string resumeTextColor = dtWorkResume.Rows[r]["textColor"].ToString();
                            string resumeBackColor = dtWorkResume.Rows[r]["backColor"].ToString();



                            float timeLeft;

                            string timeWorkHoursLeft = "";
                            string timeWorkHoursLeftMonth = "";

                            string timeWorkHoursMore = "";
                            string timeWorkHoursMoreMonth = "";

                            string timeExtraHoursMonth = "";



                            try
                            {
                                Int32 horas;
                                Int32 minutos;
                                string[] help2;

                                help2 = extraHours4.Split(':');
                                horas = Convert.ToInt32(help2[0]);
                                minutos = Convert.ToInt32(help2[1]);
                            }
                            catch
                            {
                            }

                            DateTime helpMonthReport = date.AddMonths(-1);

                            // Users with the OnlyIsData role, when the parameter is on, see only
                            // days with exceptions. The skip happens after the cursor was
                            // advanced, so later padding stays aligned.
                            if (pLogic.EmployeeDetails.Role.OnlyIsDataBool && pLogic.Parameters.ParametersDto.OnlyShowToRolesOnlyIsDataDaysWithErrors && !fault)
                            {
                                continue;
                            }

                            // Balance of expected minus effective, treated as minutes by
                            // TimeSpan.FromMinutes. A negative balance goes to the lessHours
                            // column as its absolute value and plusHours shows "00:00". Example:
                            // expected 480 and effective 500 give -20, so lessHours is "00:20".
                            // The "hh" format shows only the hours component, so 1500 minutes
                            // appear as "01:00".
                            timeLeft = fHoursEfectiveWork - fHoursEfectiveWorkManualValue;

                            if (timeLeft < 0)
                            {
                                timeWorkHoursLeft = TimeSpan.FromMinutes(timeLeft * -1).ToString(@"hh\:mm");
                                timeWorkHoursMore = "00:00";
                            }
                            else
                            {
                                timeWorkHoursMore = TimeSpan.FromMinutes(timeLeft).ToString(@"hh\:mm");
                                timeWorkHoursLeft = "00:00";
                            }

                            float timeMonthTotalMonth = 0;
                            float timeMonthTotalMonthNeg = 0;
                            string[] help1;
                            double timeMonthTotalMonth2 = 0;
                            // Selects month rows from the first of this summary's month up to, but
                            // not including, this date. The dates are compared as yyyy-MM-dd
                            // strings in the filter expression. Positive and negative balances are
                            // kept in two separate totals.
                            foreach (DataRow drow in dtWorkResumeMonth.Select(string.Format("date >= '{0:yyyy-MM-dd}' AND date < '{1:yyyy-MM-dd}'", new DateTime(date.Year, date.Month, 1), date)))
                            {
                                timeLeft = fHoursEfectiveWork - fHoursEfectiveWorkManualValue;

                                if (timeLeft < 0)
                                {
                                    timeMonthTotalMonth += timeLeft;
                                }
                                else
                                {
                                    timeMonthTotalMonthNeg += timeLeft;
                                }

                                // Builds an "HH:mm" extra-hours value for each earlier row, with
                                // the same detail summing and rounding as above, and adds its
                                // hours to the month total. A failure on one row is swallowed and
                                // only that row's extra hours are skipped.
                                try
                                {
                                    string hor4 = "00:00";
                                    if (!Convert.ToBoolean(dtWorkResume.Rows[r]["extraHoursAproved"]))
                                    {
                                        DataTable dtExDetails = pLogic.DbMethods.GetWorkResumeExtraHoursDetails(drow["idWorkResume"].ToString());
                                        if (dtExDetails != null && dtExDetails.Rows.Count > 0)
                                        {
                                            DateTime dtHelper = DateTime.Now;
                                            DateTime horaExtra = dtHelper.Date;
                                            foreach (DataRow dtrow in dtExDetails.Rows)
                                            {
                                                if (Convert.ToBoolean(dtrow["extraHoursApproved"]))
                                                {
                                                    DateTime horaExtraInicial2 = Convert.ToDateTime(dtrow["extraHours"]);
                                                    dtHelper = horaExtra.AddHours(horaExtraInicial2.Hour);
                                                    dtHelper = dtHelper.AddMinutes(horaExtraInicial2.Minute);
                                                    horaExtra = dtHelper.AddSeconds(horaExtraInicial2.Second);
                                                }
                                            }
                                            DateTime horaExtraInicial;
                                           
                                            horaExtraInicial = horaExtra;
                                          
                                            
                                            if (pLogic.Parameters.ParametersDto.RoundExtraHours)
                                            {
                                                int roundHours = Convert.ToInt32(pLogic.Parameters.ParametersDto.MinTimeForExtraHours);
                                                int roundHoursCombinantions = 60 / roundHours;
                                                for (int i = 0; i < roundHoursCombinantions; i++)
                                                {
                                                    if(i == 0)
                                                    {
                                                        if(horaExtraInicial.Minute > 0 && horaExtraInicial.Minute < roundHours)
                                                        {
                                                            if(pLogic.Parameters.ParametersDto.RoundExtraHoursUp)
                                                            {
                                                                double metadeTempo = pLogic.Parameters.ParametersDto.MinTimeForExtraHours /2;
                                                                if (horaExtraInicial.Minute >= (metadeTempo))
                                                                {
                                                                    horaExtraInicial = horaExtraInicial.AddMinutes(roundHours - horaExtraInicial.Minute);
                                                                    horaExtraInicial = horaExtraInicial.AddSeconds(-horaExtraInicial.Second);
                                                                }
                                                                else
                                                                {
                                                                    horaExtraInicial = horaExtraInicial.AddMinutes(-horaExtraInicial.Minute);
                                                                    horaExtraInicial = horaExtraInicial.AddSeconds(-horaExtraInicial.Second);
                                                                }
                                                               
                                                            }
                                                            else
                                                            {
                                                                horaExtraInicial = horaExtraInicial.AddMinutes(-horaExtraInicial.Minute);
                                                                horaExtraInicial = horaExtraInicial.AddSeconds(-horaExtraInicial.Second);
                                                            }
                                                        }
                                                    }
                                                    else if (horaExtraInicial.Minute > roundHours * i && horaExtraInicial.Minute < roundHours * (i + 1))
                                                    {
                                                        if (pLogic.Parameters.ParametersDto.RoundExtraHoursUp)
                                                        {
                                                            double metadeTempo = pLogic.Parameters.ParametersDto.MinTimeForExtraHours / 2;
                                                            int helperExtraMins = horaExtraInicial.Minute - (roundHours * i);
                                                            if (helperExtraMins >= (metadeTempo))
                                                            {
                                                                horaExtraInicial = horaExtraInicial.AddMinutes(roundHours - helperExtraMins);
                                                                horaExtraInicial = horaExtraInicial.AddSeconds(-horaExtraInicial.Second);
                                                            }
                                                            else
                                                            {
                                                                int helperExtraMins2 = horaExtraInicial.Minute;
                                                                horaExtraInicial = horaExtraInicial.AddMinutes(roundHours * i - helperExtraMins2);
                                                                horaExtraInicial = horaExtraInicial.AddSeconds(-horaExtraInicial.Second);
                                                            }
                                                            
                                                        }
                                                        else
                                                        {
                                                            int helperExtraMins3 = horaExtraInicial.Minute;
                                                            horaExtraInicial = horaExtraInicial.AddMinutes(roundHours * i - helperExtraMins3);
                                                            horaExtraInicial = horaExtraInicial.AddSeconds(-horaExtraInicial.Second);
                                                        }
                                                    }
                                                    
                                                }
                                            }
                                            string sHoras3;
                                            string sMinutos3;

                                            if (horaExtraInicial.Hour >= 10)
                                                sHoras3 = horaExtraInicial.Hour.ToString();
                                            else
                                                sHoras3 = "0" + horaExtraInicial.Hour.ToString();

                                            if (horaExtraInicial.Minute >= 10)
                                                sMinutos3 = horaExtraInicial.Minute.ToString();
                                            else
                                                sMinutos3 = "0" + horaExtraInicial.Minute.ToString();

                                            hor4 = sHoras3 + ":" + sMinutos3;
                                        }
                                    }
                                    else
                                    {
                                        hor4 = drow["extraHoursToDisplay"].ToString();
                                    }

                                    // Only a value containing ':' is added. Example: "02:15" adds
                                    // 2.25 to timeMonthTotalMonth2.
                                    help1 = hor4.Split(':');
                                    if (help1.Length > 1)
                                    {
                                        timeMonthTotalMonth2 += new TimeSpan(Convert.ToInt32(help1[0]), Convert.ToInt32(help1[1]), 0).TotalHours;
                                    }
                                }
                                catch
                                {
                                }
                            }

                            // The month totals are formatted with the same "hh\:mm" pattern as the
                            // daily balance; the lessHours total is negated first because its sum
                            // is negative.
                            timeWorkHoursLeftMonth = TimeSpan.FromMinutes(timeMonthTotalMonth * -1).ToString(@"hh\:mm");
                            timeWorkHoursMoreMonth = TimeSpan.FromMinutes(timeMonthTotalMonthNeg).ToString(@"hh\:mm");
                            timeExtraHoursMonth = TimeSpan.FromMinutes(timeMonthTotalMonth2).ToString(@"hh\:mm");

                            string percentage = "";
                            string costCenter = "";

                            // The allocation is found only when its startDate equals this day, as
                            // formatted by SharedUtils.GetDateTime. Without a match, costCenter
                            // and percentage stay empty and the day adds nothing to
                            // totalEmployees.
                            DataRow[] result2 = dtEmployeeCostCenterAllocation.Select("idEmployees = '" + idEmployee + "'" + " AND startDate = '" + SharedUtils.GetDateTime(date.Date) + "'");
                            if (result2.Length > 0)
                            {
                                // The allocation's costCenterCode is what the percentage variable
                                // holds. That code goes to the costCenterCode column and becomes
                                // the key in totalEmployees, while costCenter goes to affectation.
                                percentage = result2[0]["costCenterCode"].ToString();
                                costCenter = result2[0]["costCenter"].ToString();
                            }

                            // Values follow the column order: the ten marks fill
                            // movEntry1…movExit5 in turn, and the last three values land in
                            // affectation, costCenterCode and percentage. The last column gets the
                            // day's share text, for example "33.3".
                            result.Rows.Add(
                                idEmployee,
                                rhEmployeeNumberString,
                                emplName,
                                profession,
                                professionDescription,
                                costCenterString,
                                dislocatedText,
                                date,
                                Utils.GetWeekDayName(date),
                                schedule,
                                m1,
                                m2,
                                m3,
                                m4,
                                m5,
                                m6,
                                m7,
                                m8,
                                m9,
                                m10,
                                sMinWorkHours,
                                sEfectiveWorkHours,
                                timeWorkHoursLeft,
                                timeWorkHoursLeftMonth,
                                timeWorkHoursMore,
                                timeWorkHoursMoreMonth,
                                extraHours4,
                                timeExtraHoursMonth,
                                absence,
                                string.Join(", ", deviceMovementsToShow),
                                costCenter,
                                percentage,
                                formattedStatus1
                                );
                            // Adds this day's share to the total for its cost-centre code. The
                            // first day with a code creates the row, and later days add status to
                            // it. Example: three days on one code give 33.33 * 3 = 99.99. The
                            // lookup ignores the employee, so another employee with the same code
                            // adds to the same row.
                            if (!string.IsNullOrEmpty(percentage))
                            {
                                DataRow[] existingRows = totalEmployees.Select("costCenterCode = '" + percentage + "'");

                                if (existingRows.Length == 0)
                                {

                                    totalEmployees.Rows.Add(idEmployee, rhEmployeeNumberString, emplName, percentage, costCenter, status);
                                }
                                else
                                {

                                    existingRows[0]["percentage"] = Convert.ToDouble(existingRows[0]["percentage"]) + status;
                                }

                            }


                        }
                        // One summary row per employee that had summary rows, added after all that
                        // employee's days.
                        selectedEmployees.Rows.Add(idEmployee, rhEmployeeNumberString, emplName, profession, professionDescription, costCenterString, dislocatedText);
                    }
                    // Trailing padding from the day after the last summary up to searchStop. A day
                    // whose date equals searchStop, compared with its time of day, is not emitted.
                    if (pLogic.Parameters.ParametersDto.AllDaysInReports && pLogic.Parameters.ParametersDto.ShowExpectedHoursInAllReportDays)
                    {
                        while (allDaysdate < searchStop)
                        {
                            // With no summary rows, the employee number and name come from the
                            // cached employee list. If the employee is not found, or its Number is
                            // 0, no trailing rows are written. The cursor still advances, so the
                            // loop ends.
                            if (rhEmployeeNumber == 0)
                            {
                                Dtos.EmployeeDto employee = pLogic.AuxiliarTables.Employees.FirstOrDefault(x => x.IdEmployees == Guid.Parse(idEmployee));
                                if (employee != null)
                                {
                                    rhEmployeeNumber = employee.Number;
                                    emplName = employee.Name;

                                    Dtos.DepartmentDto department = pLogic.AuxiliarTables.Departments.FirstOrDefault(x => x.IdDepartment == employee.IdDepartment);
                                    if (department != null)
                                        deptName = department.Name;
                                    else
                                        deptName = string.Empty;
                                }
                            }
                            // rhEmployeeNumberString keeps its previous value here; for an
                            // employee without summary rows it is empty, so padded rows carry an
                            // empty number text.
                            if (rhEmployeeNumber != 0)
                            {
                                string allDayExpectedHoursString = "";
                                string allDayAbsenceInfo = "";
                                string allDayReaseon = "";
                                string allDayAbsenceInfoColor = "";
                                bool hasAllDaysAbsence = false;
                                bool onHoliday = false;
                                if (pLogic.Parameters.ParametersDto.ShowExpectedHoursInAllReportDays)
                                {
                                    DateTime allDaysStartOfDay = allDaysdate.Date;
                                    DateTime allDaysEndOfDay = allDaysdate.Date.AddDays(1).AddSeconds(-1);
                                    bool allDaysIsento = false;
                                    // Same expected-hours rule as the earlier padding: a schedule
                                    // must exist, must say the employee has one, and the day must
                                    // not be a holiday.
                                    if (schedules.ContainsKey(allDaysdate.Date) && schedules[allDaysdate.Date].EmployeeHasSchedule && !pLogic.Core.VerifyHolidays(allDaysdate, idEmployee))
                                    {

                                        Dtos.ScheduleDto sched = schedules[allDaysdate.Date];
                                        DateTime allDayExpectedHours = sched.MinWorkHours;
                                        allDayExpectedHoursString = allDayExpectedHours.ToString("HH:mm");

                                        allDaysStartOfDay = sched.StartOfDay;
                                        allDaysEndOfDay = sched.EndOfDay;
                                        allDaysIsento = sched.Isento;
                                    }

                                    DataTable dtAbsences = pLogic.DbMethods.GetEmployeeAbsencesFromDate(idEmployee, allDaysStartOfDay, allDaysEndOfDay, allDaysdate, allDaysIsento, false, true);


                                    if (dtAbsences != null && dtAbsences.Rows.Count > 0)
                                    {
                                        hasAllDaysAbsence = true;
                                        allDayAbsenceInfoColor = dtAbsences.Rows[0]["backColor"].ToString();
                                        allDayReaseon = dtAbsences.Rows[0]["textColor"].ToString();
                                        allDayAbsenceInfo = Utils.BuildAbsenceInfo(dtAbsences);
                                    }

                                    int vacationDays;
                                    onHoliday = pLogic.Core.IsEmployeeOnVacations(idEmployee, allDaysdate, out vacationDays);
                                    if (onHoliday)
                                    {
                                        allDayAbsenceInfo = allDayAbsenceInfo.Trim() == "" ? time.track.resources.Resources.Localization.Resx.Vacations : allDayAbsenceInfo + " | " + time.track.resources.Resources.Localization.Resx.Vacations;
                                    }
                                }

                                // As in the earlier padding, a day without expected hours is
                                // skipped when AllDaysInReports is off. Here that cannot happen,
                                // because this loop runs only when AllDaysInReports is on.
                                if (!pLogic.Parameters.ParametersDto.AllDaysInReports && allDayExpectedHoursString == "")
                                {

                                    allDaysdate = allDaysdate.AddDays(1);
                                    continue;
                                }
                                string backColor = string.Empty;
                                string textColor = string.Empty;
                                string daysWithoutScheduleInfo = pLogic.Parameters.ParametersDto.DescriptionToAppearInDaysWithoutSchedule;
                                if (pLogic.Parameters.ParametersDto.ShowAbsencesColor)
                                {

                                    try
                                    {

                                        if (!hasAllDaysAbsence)
                                        {
                                            if (onHoliday)
                                            {
                                                backColor = pLogic.Parameters.ParametersDto.VacationsBackColor;
                                                textColor = pLogic.Parameters.ParametersDto.VacationsTextColor;
                                            }
                                            else if (pLogic.Core.VerifyHolidays(allDaysdate, idEmployee))
                                            {
                                                backColor = pLogic.Parameters.ParametersDto.HolidaysBackColor;
                                                textColor = pLogic.Parameters.ParametersDto.HolidaysTextColor;
                                                daysWithoutScheduleInfo = daysWithoutScheduleInfo + " - " + time.track.resources.Resources.Localization.Resx.Holiday;

                                            }
                                            else if (Utils.IsWeekend(allDaysdate))
                                            {
                                                backColor = pLogic.Parameters.ParametersDto.WeekendsBackColor;
                                                textColor = pLogic.Parameters.ParametersDto.WeekendsTextColor;

                                            }
                                        }

                                    }
                                    catch
                                    {
                                    }
                                    
                                }
                                // Same role filter as the earlier padding. Trailing rows leave
                                // profession, description, cost centre and dislocated text empty.
                                if (!pLogic.EmployeeDetails.Role.OnlyIsDataBool || !pLogic.Parameters.ParametersDto.OnlyShowToRolesOnlyIsDataDaysWithErrors)
                                {
                                    result.Rows.Add(
                                          idEmployee.ToString(),
                                          rhEmployeeNumberString,
                                          emplName,
                                          "",
                                          "",
                                          "",
                                          "",
                                          allDaysdate,
                                          Utils.GetWeekDayName(allDaysdate),
                                          schedule,
                                          "",
                                          "",
                                          "",
                                          "",
                                          "",
                                          "",
                                          "",
                                          "",
                                          "",
                                          "",
                                          "",
                                          "",
                                          "",
                                          "",
                                          "",
                                          "",
                                          "",
                                          "",
                                          "",
                                          "",
                                          "",
                                          "",
                                          ""
                                          );
                                }

                                
                            }

                            // Advances to the next day; days the role filter hides are skipped in
                            // the same way.
                            allDaysdate = allDaysdate.AddDays(1);
                        }
                    }

                }
            }
            catch (Exception e)
            {
                // Logs with an empty message. Processing of the remaining employees stops, and the
                // tables keep the rows added so far.
                time.track.utils.Shared.Log.Error("", e);
            }


            return result;
            
        }

        /// <summary>
        /// Finds the raw movement whose timestamp equals the mark and reports its device name and
        /// cost-centre data. Empty strings come back when the table is null or no movement matches.
        /// ConsultData uses only the first tuple element.
        /// </summary>
        public static (string deviceName, string workCode, string costCenterName) GetMovementLocation(Logic pLogic, DataTable dtMovements, DateTime movement)
        {
            string deviceName="";
            string  workCode="";
            string costCenterName ="";
            if (dtMovements != null)
            {
                // Matching requires equality down to milliseconds, using the yyyy-MM-dd
                // HH:mm:ss.fff text in the filter. A mark that differs from the movement time by
                // any fraction finds nothing, and its device is not listed. When several movements
                // share the timestamp, the first is used.
                DataRow[] rowMov = dtMovements.Select(string.Format("date = '{0:yyyy-MM-dd HH:mm:ss.fff}'", movement));
                if(rowMov!= null && rowMov.Length > 0)
                {
                    deviceName = rowMov[0]["deviceName"].ToString();
                    // A movement with no affectation id (null or empty) finds no cost centre.
                    Guid.TryParse(rowMov[0]["idCostCenterAffectation"].ToString(), out Guid idCostCenterAffectation);


                    // The cost centre is looked up in the cached auxiliary table. If none matches,
                    // costCenterName and workCode stay empty while deviceName is still returned.
                    Dtos.CostCenterDto costCenter = pLogic.AuxiliarTables.CostCenters.FirstOrDefault(c => c.IdCostCenter == idCostCenterAffectation);

                    if (costCenter != null)
                    {
                        costCenterName = costCenter.Name;
                        workCode = costCenter.Code;
                    }
                    string dt6 = rowMov[0]["justification"].ToString();
                    
                }
            }

            return (deviceName, costCenterName, workCode);
        }

           
    }
}
