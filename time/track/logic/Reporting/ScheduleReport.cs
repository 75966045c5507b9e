/*
 * Builds schedule report view models for a group of employees over a date range, a calendar month
 * or a calendar year. Each method fetches schedules, schedule changes and change requests, scales,
 * approved absences, approved vacations and AI schedules for all employees at once. It then
 * filters those lists per employee and asks pLogic.Core.GetSchedulesDictionary for a date-keyed
 * map of each day's schedule. Each day cell starts from the scheduled abbreviation and colours,
 * and is then overridden by vacation first, otherwise absence, otherwise holiday, and in the month
 * and year reports otherwise weekend styling. The month report also totals hours and day counts,
 * and when asked it reads the previous month's stored balance and saves the current one, so it
 * writes to the database as well as reading.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using time.track.logic.Dtos;
using Localization = time.track.resources.Resources.Localization;

namespace time.track.logic.Reporting
{
    /// <summary>
    /// Report builder whose three public methods share one pattern: bulk data load, then
    /// per-employee and per-day classification. Only the month report adds counters and persistence
    /// on top of that pattern.
    /// </summary>
    public class ScheduleReport : ReportBase
    {
        /// <summary>
        /// Hands the logic object to ReportBase; the inherited pLogic member is what every method
        /// here uses for Database, Core and Parameters access.
        /// </summary>
        public ScheduleReport(Logic logic) : base(logic)
        {
        }

        #region GetScheduleByWeekReport

        /// <summary>
        /// Produces one header row of weekday labels and one data row per employee, with each
        /// weekday column holding a text, a text colour and a background colour. The range is meant
        /// to fit one weekly grid, because cells are addressed by DayOfWeek rather than by date.
        /// </summary>
        public time.track.utils.ReportViewModel.ScheduleByWeekViewModel GetScheduleByWeekReport(List<EmployeeReportDto> employeeReportList, DateTime startDate, DateTime endDate)
        {
            // startDate is cut to midnight so the day loops below land on whole days, and so
            // comparisons against DateOfProccess.Date and StartDate.Date match. endDate goes
            // through GetEndDay before it is used both as the loop bound and in every database
            // query.
            startDate = startDate.Date;
            endDate = endDate.GetEndDay();
            var scheduleByWeekViewModel = new time.track.utils.ReportViewModel.ScheduleByWeekViewModel
            {
                ScheduleByWeekHeader = new time.track.utils.ReportViewModel.ScheduleByWeekHeaderViewModel(),
                ScheduleByWeekData = new List<time.track.utils.ReportViewModel.ScheduleByWeekDataViewModel>()
            };
            // A null or empty employee list returns the empty header and empty data list without
            // touching the database.
            if (employeeReportList == null || employeeReportList.Count == 0)
            {
                return scheduleByWeekViewModel;
            }
            // Fills one header slot per weekday. If the range is longer than seven days, a later
            // date overwrites the same weekday slot: a range from Monday the 1st to Monday the 8th
            // leaves the Monday header showing the 8th. Weekdays outside the range leave their
            // slot unset.
            for (var date = startDate; date <= endDate; date = date.AddDays(1))
            {
                switch (date.DayOfWeek)
                {
                    case DayOfWeek.Monday:
                        // The label is the localized short day name, the day number and the month
                        // text from Utils.GetMonthText, separated by spaces.
                        scheduleByWeekViewModel.ScheduleByWeekHeader.MondayValue = $"{Localization.Resx.Monday3} {date.Day} {Utils.GetMonthText(date.Month)}";
                        break;
                    case DayOfWeek.Tuesday:
                        scheduleByWeekViewModel.ScheduleByWeekHeader.TuesdayValue = $"{Localization.Resx.Tuesday3} {date.Day} {Utils.GetMonthText(date.Month)}";
                        break;
                    case DayOfWeek.Wednesday:
                        scheduleByWeekViewModel.ScheduleByWeekHeader.WednesdayValue = $"{Localization.Resx.Wednesday3} {date.Day} {Utils.GetMonthText(date.Month)}";
                        break;
                    case DayOfWeek.Thursday:
                        scheduleByWeekViewModel.ScheduleByWeekHeader.ThursdayValue = $"{Localization.Resx.Thursday3} {date.Day} {Utils.GetMonthText(date.Month)}";
                        break;
                    case DayOfWeek.Friday:
                        scheduleByWeekViewModel.ScheduleByWeekHeader.FridayValue = $"{Localization.Resx.Friday3} {date.Day} {Utils.GetMonthText(date.Month)}";
                        break;
                    case DayOfWeek.Saturday:
                        scheduleByWeekViewModel.ScheduleByWeekHeader.SaturdayValue = $"{Localization.Resx.Saturday3} {date.Day} {Utils.GetMonthText(date.Month)}";
                        break;
                    case DayOfWeek.Sunday:
                        scheduleByWeekViewModel.ScheduleByWeekHeader.SundayValue = $"{Localization.Resx.Sunday3} {date.Day} {Utils.GetMonthText(date.Month)}";
                        break;
                }
            }

            // The ids are collected once so that each query below runs a single time for the whole
            // group instead of once per employee.
            var getLstEmployeesIds = employeeReportList.Select(x => x.IdEmployees).ToList();
            var schedules = pLogic.Database.GetEmployeeProfileSchedulesListDto(getLstEmployeesIds, startDate, endDate);
            var scheduleChangeList = pLogic.Database.GetScheduleChangeListDto(getLstEmployeesIds, startDate, endDate);
            var scheduleChangeRequestList = pLogic.Database.GetScheduleChangeRequestListDto(getLstEmployeesIds, startDate, endDate);
            var scales = pLogic.Database.GetScaleListDto(getLstEmployeesIds, startDate, endDate);
            // Only approved absences and approved vacations are loaded, so pending or rejected
            // ones never reach the cells.
            var absences = pLogic.Database.GetAbsencesWithReasonListDto(getLstEmployeesIds, startDate, endDate, onlyApproved: SchedulePropertiesShowApprovalStateType.ApprovedOnly);
            var vacations = pLogic.Database.GetVacationListDto(getLstEmployeesIds, startDate, endDate, onlyApproved: SchedulePropertiesShowApprovalStateType.ApprovedOnly);
            // AI schedules are fetched by employee only, with no date bounds, and are passed whole
            // to the schedule dictionary builder.
            var aiSchedules = pLogic.Database.GetAiSchedulesByEmployee(getLstEmployeesIds);
            // Iterates over a copy of the list made by ToList, so the loop does not enumerate the
            // caller's list directly.
            foreach (var employee in employeeReportList.ToList())
            {
                // Drops absences whose reason id satisfies IsSystemFault. The same filtered list
                // feeds both the schedule dictionary and the cell prefixes, so those reasons are
                // invisible to this report.
                var employeeAbsencesNoneSystemFault = absences.Where(x => x.Absence.IdEmployees == employee.IdEmployees && !x.Reason.IdReasons.IsSystemFault()).ToList();
                var employeeVacations = vacations.Where(x => x.IdEmployees == employee.IdEmployees).ToList();
                // Schedules, changes, scales, requests and AI schedules are shared lists passed
                // with the employee id, while absences and vacations are already narrowed to this
                // employee. The result is looked up by date below, and a missing key means no
                // schedule.
                var schedulesDictionary = pLogic.Core.GetSchedulesDictionary(employee.IdEmployees, startDate, endDate, scheduleProfile: schedules, schedulesChanged: scheduleChangeList, scales: scales, absences: employeeAbsencesNoneSystemFault, vacations: employeeVacations, scheduleStatus: scheduleChangeRequestList, aiSchedules: aiSchedules);

                var employeeData = new time.track.utils.ReportViewModel.ScheduleByWeekDataViewModel
                {
                    IdEmployee = employee.IdEmployees,
                    Number = employee.Number,
                    Name = employee.Name,
                    Department = employee.DepartmentName,
                    Observations = employee.DepartmentName,
                    RhEmployeeNumber = employee.RhEmployeeNumber
                };

                for (var currentDate = startDate; currentDate <= endDate; currentDate = currentDate.AddDays(1))
                {
                    // Default cell is black on white with the localized WithoutSchedule text,
                    // which stays when the day has no dictionary entry or EmployeeHasSchedule is
                    // false.
                    var textColor = "Black";
                    var backColor = "White";
                    var dia = Localization.Resx.WithoutSchedule;
                    var day = schedulesDictionary.ContainsKey(currentDate.Date) ? schedulesDictionary[currentDate.Date] : null;

                    if (day != null && day.EmployeeHasSchedule)
                    {
                        // A shift with abbreviation M from 08:00 to 17:00 gives "M - 08:00 -
                        // 17:00", and the shift's own colours replace the defaults.
                        dia = $"{day.Abbreviation} - {day.EntryHourDate:HH:mm} - {day.ExitHourDate:HH:mm}";
                        textColor = day.TextColor;
                        backColor = day.Color;
                    }

                    // A vacation record matches this day when either its processing date or its
                    // start date falls on it.
                    var employeeVacationDay = employeeVacations.Where(x =>
                    x.DateOfProccess.Date == currentDate.Date ||
                    (x.StartDate.Date == currentDate.Date)).ToList();

                    var employeeAbsenceDay = employeeAbsencesNoneSystemFault.Where(x =>
                    x.Absence.DateOfProccess.Date == currentDate.Date).ToList();

                    // Only one marker is applied, in the order vacation, absence, holiday. The
                    // marker is prefixed to the text already built, so a scheduled vacation day
                    // reads "F - M - 08:00 - 17:00". It takes the vacation or holiday colours from
                    // parameters, or the reason colours for an absence.
                    if (employeeVacationDay.Count > 0)
                    {
                        dia = ("F - " + dia);
                        textColor = pLogic.Parameters.ParametersDto.VacationsTextColor;
                        backColor = pLogic.Parameters.ParametersDto.VacationsBackColor;
                    }
                    else if (employeeAbsenceDay.Count > 0)
                    {
                        // When several absences fall on the same day, only the first one's reason
                        // supplies the prefix and colours.
                        var abs = employeeAbsenceDay[0];
                        dia = abs.Reason.Abbreviation + " - " + dia;
                        textColor = abs.Reason.TextColor;
                        backColor = abs.Reason.BackColor;
                    }
                    else if (pLogic.Core.VerifyHolidays(currentDate, employee.IdEmployees))
                    {
                        dia = ("H - " + dia);
                        textColor = pLogic.Parameters.ParametersDto.HolidaysTextColor;
                        backColor = pLogic.Parameters.ParametersDto.HolidaysBackColor;
                    }

                    // Writes the cell into the column for its weekday. As with the header, a range
                    // longer than a week overwrites earlier dates with later ones of the same
                    // weekday.
                    switch (currentDate.DayOfWeek)
                    {
                        case DayOfWeek.Monday:
                            employeeData.GridColumnEmployeeWeekSeg = dia;
                            employeeData.GridColumnEmployeeWeekSegTextColor = textColor;
                            employeeData.GridColumnEmployeeWeekSegBackColor = backColor;
                            break;
                        case DayOfWeek.Tuesday:
                            employeeData.GridColumnEmployeeWeekTer = dia;
                            employeeData.GridColumnEmployeeWeekTerTextColor = textColor;
                            employeeData.GridColumnEmployeeWeekTerBackColor = backColor;
                            break;
                        case DayOfWeek.Wednesday:
                            employeeData.GridColumnEmployeeWeekQua = dia;
                            employeeData.GridColumnEmployeeWeekQuaTextColor = textColor;
                            employeeData.GridColumnEmployeeWeekQuaBackColor = backColor;
                            break;
                        case DayOfWeek.Thursday:
                            employeeData.GridColumnEmployeeWeekQui = dia;
                            employeeData.GridColumnEmployeeWeekQuiTextColor = textColor;
                            employeeData.GridColumnEmployeeWeekQuiBackColor = backColor;
                            break;
                        case DayOfWeek.Friday:
                            employeeData.GridColumnEmployeeWeekSex = dia;
                            employeeData.GridColumnEmployeeWeekSexTextColor = textColor;
                            employeeData.GridColumnEmployeeWeekSexBackColor = backColor;
                            break;
                        case DayOfWeek.Saturday:
                            employeeData.GridColumnEmployeeWeekSab = dia;
                            employeeData.GridColumnEmployeeWeekSabTextColor = textColor;
                            employeeData.GridColumnEmployeeWeekSabBackColor = backColor;
                            break;
                        case DayOfWeek.Sunday:
                            employeeData.GridColumnEmployeeWeekDom = dia;
                            employeeData.GridColumnEmployeeWeekDomTextColor = textColor;
                            employeeData.GridColumnEmployeeWeekDomBackColor = backColor;
                            break;
                    }
                }

                // Each employee yields exactly one row, regardless of how many days the range
                // covers.
                scheduleByWeekViewModel.ScheduleByWeekData.Add(employeeData);
            }
            return scheduleByWeekViewModel;
        }

        #endregion GetScheduleByWeekReport

        #region GetScheduleByMonthReport

        /// <summary>
        /// Builds one row per employee with a cell for every day of the month, plus day-off,
        /// vacation and hour totals. It also builds legends of the schedules and absence reasons
        /// that appear. With checkMonthBalance it chains balances month to month through stored
        /// EmployeeMonthBalance records.
        /// </summary>
        public time.track.utils.ReportViewModel.ScheduleByMonthReportViewModel GetScheduleByMonthReport(List<EmployeeReportDto> employeeReportList,
            int year, int month, Boolean showScheduleOnVacationsDays, Boolean checkMonthBalance=false)
        {
            // The range is the first of the month at midnight to the last second of the month. For
            // year 2024 and month 2 that is 2024-02-01 to 2024-02-29 23:59:59, so the day loop
            // runs 29 times. A month outside 1 to 12 makes the DateTime constructor throw.
            var startDate = new DateTime(year, month, 1);
            var endDate = startDate.AddMonths(1).AddSeconds(-1);
            var result = new time.track.utils.ReportViewModel.ScheduleByMonthReportViewModel
            {
                Month = startDate.Month,
                Year = startDate.Year,
                Employees = new List<time.track.utils.ReportViewModel.ScheduleByMonthReportEmployeeViewModel>(),
                Reasons = new List<time.track.utils.ReportViewModel.SchedulesReportReasonViewModel>(),
                Schedules = new List<time.track.utils.ReportViewModel.SchedulesReportScheduleViewModel>()
            };
            // A null or empty employee list returns the month and year with empty employee and
            // legend lists, and no database call is made.
            if (employeeReportList == null || employeeReportList.Count == 0)
            {
                return result;
            }
            var getLstEmployeesIds = employeeReportList.Select(x => x.IdEmployees).ToList();
            var schedules = pLogic.Database.GetEmployeeProfileSchedulesListDto(getLstEmployeesIds, startDate, endDate);
            var scheduleChangeList = pLogic.Database.GetScheduleChangeListDto(getLstEmployeesIds, startDate, endDate);
            var scheduleChangeRequestList = pLogic.Database.GetScheduleChangeRequestListDto(getLstEmployeesIds, startDate, endDate);
            var scales = pLogic.Database.GetScaleListDto(getLstEmployeesIds, startDate, endDate);
            var absences = pLogic.Database.GetAbsencesWithReasonListDto(getLstEmployeesIds, startDate, endDate, onlyApproved: SchedulePropertiesShowApprovalStateType.ApprovedOnly);
            var vacations = pLogic.Database.GetVacationListDto(getLstEmployeesIds, startDate, endDate, onlyApproved: SchedulePropertiesShowApprovalStateType.ApprovedOnly);
            var aiSchedules = pLogic.Database.GetAiSchedulesByEmployee(getLstEmployeesIds);
            // Balances are loaded only when checkMonthBalance is set; otherwise the empty list is
            // never searched, because both balance lookups below are guarded by the same flag.
            var employeeMonthBalanceList = checkMonthBalance? pLogic.Database.GetEmployeeMonthBalanceListDtoByEmployees(getLstEmployeesIds) : new List<EmployeeMonthBalanceDto>();
            foreach (var employee in employeeReportList.ToList())
            {
                var employeeAbsencesNoneSystemFault = absences.Where(x => x.Absence.IdEmployees == employee.IdEmployees && !x.Reason.IdReasons.IsSystemFault()).ToList();
                var employeeVacations = vacations.Where(x => x.IdEmployees == employee.IdEmployees).ToList();
                var schedulesDictionary = pLogic.Core.GetSchedulesDictionary(employee.IdEmployees, startDate, endDate, scheduleProfile: schedules, schedulesChanged: scheduleChangeList, scales: scales, absences: employeeAbsencesNoneSystemFault, vacations: employeeVacations, scheduleStatus: scheduleChangeRequestList, aiSchedules: aiSchedules);

                var employeeData = new time.track.utils.ReportViewModel.ScheduleByMonthReportEmployeeViewModel
                {
                    IdEmployee = employee.IdEmployees,
                    Number = employee.Number,
                    Name = employee.Name,
                    Department = employee.DepartmentName,
                    Dep = String.IsNullOrWhiteSpace(employee.DepartmentName) ? String.Empty : employee.DepartmentName.Substring(0,1),
                    RhEmployeeNumber = employee.RhEmployeeNumber,
                    Days = new List<time.track.utils.ReportViewModel.ScheduleByMonthReportDaysViewModel>(),
                    DayOff = "0",
                    Vacations = "0",
                    Balance = "0",
                    NumberHoursVacations = "0",
                    BalanceMonthBefore = "0",
                    NumberHoursExpected = "0",
                    NumberHoursSchedule = "0",
                    NumberSchedules = "0",
                };
                int numberDayOff = 0;
                float vacationDays = 0;
                int countScheduleIsExpected = 0;
                int countSchedules = 0;
                int totalMinutesExpected = 0;
                // hoursWeekMin is the fixed hour count per expected working day. It is used both
                // for expected hours and as the hours credited per vacation day.
                int hoursWeekMin = 8;
                // Despite its name, totalMinutesVacations adds hoursWeekMin per vacation day, so
                // it is in hours. That makes it match numberHoursExpected when it is subtracted
                // below.
                int totalMinutesVacations = 0;
                int monthBefore = 0;
                int ballance;
                if (checkMonthBalance)
                {
                    // AddMonths(-1) handles the year boundary, so for January it looks up December
                    // of the previous year. Without a stored record, monthBefore stays 0.
                    var dateMonthBefore = startDate.AddMonths(-1);
                    var monthBalance = employeeMonthBalanceList.FirstOrDefault(x => x.IdEmployees == employee.IdEmployees && x.Month == dateMonthBefore.Month && x.Year == dateMonthBefore.Year);
                    if (monthBalance != null)
                    {
                        monthBefore = monthBalance.Balance;
                    }
                }
                for (DateTime currentDate = startDate; currentDate <= endDate; currentDate = currentDate.AddDays(1))
                {
                    var dayModel = new time.track.utils.ReportViewModel.ScheduleByMonthReportDaysViewModel
                    {
                        Day = currentDate.Day,
                        DayOfWeek = currentDate.DayOfWeek,
                        Value = String.Empty,
                        BackgroundColor = "#FFFFFF",
                        ForegroundColor = "#000000"
                    };

                    // Holiday, vacation and absence are resolved before the schedule because they
                    // feed both the counters and the cell styling further down.
                    var holiday = pLogic.Core.VerifyHolidays(currentDate, employee.IdEmployees);
                    var employeeVacationDay = employeeVacations.FirstOrDefault(x => (x.DateOfProccess.Date == currentDate.Date || (x.StartDate.Date == currentDate.Date)));
                    var dayAbsences = employeeAbsencesNoneSystemFault.FirstOrDefault(x => x.Absence.DateOfProccess.Date == currentDate.Date);

                    // Expected working days are Monday to Friday that are not holidays. This count
                    // ignores whether the employee is scheduled or on vacation.
                    if(currentDate.DayOfWeek != DayOfWeek.Saturday && currentDate.DayOfWeek != DayOfWeek.Sunday && !holiday)
                    {
                        countScheduleIsExpected += 1;
                    }

                    var scheduleForDay = schedulesDictionary.ContainsKey(currentDate.Date) ? schedulesDictionary[currentDate.Date] : null;
                    if (scheduleForDay != null && scheduleForDay.EmployeeHasSchedule)
                    {
                        dayModel.Value = scheduleForDay.Abbreviation ?? "";
                        dayModel.ForegroundColor = scheduleForDay.TextColor;
                        dayModel.BackgroundColor = scheduleForDay.Color;
                        // The schedule legend is shared by all employees and deduplicated by
                        // IdSchedules, so the first day that uses a schedule fixes its legend
                        // name, colours and hours.
                        var tmpScheduleHeader = result.Schedules.FirstOrDefault(x => x.IdSchedule == scheduleForDay.IdSchedules);
                        if (tmpScheduleHeader == null)
                        {
                            result.Schedules.Add(new time.track.utils.ReportViewModel.SchedulesReportScheduleViewModel
                            {
                                IdSchedule = scheduleForDay.IdSchedules,
                                Name = scheduleForDay.Name,
                                Abbreviation = scheduleForDay.Abbreviation,
                                ForegroundColor = scheduleForDay.TextColor,
                                BackgroundColor = scheduleForDay.Color,
                                EntryExitDescription = $"{scheduleForDay.EntryHourDate:HH:mm} - {scheduleForDay.ExitHourDate:HH:mm}"
                            });
                        }
                        // Scheduled minutes and countSchedules count only scheduled days that are
                        // neither holidays nor vacation days, while absence days still count.
                        // MinWorkHours is read as a time of day, so 07:30 contributes 7*60+30 =
                        // 450 minutes.
                        if(!holiday && employeeVacationDay == null)
                        {
                            countSchedules++;
                            var minutes = scheduleForDay.MinWorkHours.Hour * 60 + scheduleForDay.MinWorkHours.Minute;
                            totalMinutesExpected += minutes;
                        }
                    }
                    else
                    {
                        // Any day without a schedule counts as a day off, weekends included.
                        numberDayOff += 1;
                    }

                    if (employeeVacationDay != null)
                    {
                        // NumberDays of exactly 1 shows "F" and any other value shows "F1/2".
                        // vacationDays adds NumberDays itself, so a half day adds 0.5 when
                        // NumberDays is 0.5.
                        var z = employeeVacationDay.NumberDays == 1 ? "F" : "F1/2";
                        if (showScheduleOnVacationsDays)
                        {
                            dayModel.Value = z + "-" + dayModel.Value;
                        }
                        else
                        {
                            dayModel.Value = z;
                        }
                        dayModel.ForegroundColor = pLogic.Parameters.ParametersDto.VacationsTextColor;
                        dayModel.BackgroundColor = pLogic.Parameters.ParametersDto.VacationsBackColor;
                        vacationDays += employeeVacationDay.NumberDays;
                        // A full hoursWeekMin is credited per matched vacation record, whether it
                        // covers a whole or a half day.
                        totalMinutesVacations += hoursWeekMin;
                    }
                    else if (dayAbsences != null)
                    {
                        // The reason abbreviation followed by "-" is prefixed, or "A-" when the
                        // abbreviation is blank. On a day with no schedule the value is just "A-".
                        dayModel.Value = (String.IsNullOrWhiteSpace(dayAbsences.Reason.Abbreviation) ? "A-" : dayAbsences.Reason.Abbreviation + "-") + dayModel.Value;
                        dayModel.ForegroundColor = dayAbsences.Reason.TextColor;
                        dayModel.BackgroundColor = dayAbsences.Reason.BackColor;
                        // A day-off reason adds to numberDayOff only on a scheduled day, because
                        // an unscheduled day was already counted in the else branch above.
                        if (dayAbsences.Reason.CountAsDayOff)
                        {
                            if (scheduleForDay != null && scheduleForDay.EmployeeHasSchedule)
                            {
                                numberDayOff += 1;
                            }
                        }
                        // The reason legend is deduplicated by IdReasons across all employees, so
                        // the first absence seen for a reason fixes its legend entry.
                        if (result.Reasons.FirstOrDefault(x => x.IdReason == dayAbsences.IdReasons) == null)
                        {
                            result.Reasons.Add(new time.track.utils.ReportViewModel.SchedulesReportReasonViewModel
                            {
                                IdReason = dayAbsences.IdReasons,
                                Name = dayAbsences.ReasonName,
                                Abbreviation = dayAbsences.Reason.Abbreviation,
                                ForegroundColor = dayAbsences.Reason.TextColor,
                                BackgroundColor = dayAbsences.Reason.BackColor
                            });
                        }
                    }
                    else if (holiday)
                    {
                        dayModel.Value = "H-" + dayModel.Value;
                        dayModel.ForegroundColor = pLogic.Parameters.ParametersDto.HolidaysTextColor;
                        dayModel.BackgroundColor = pLogic.Parameters.ParametersDto.HolidaysBackColor;
                    }
                    else if (currentDate.Date.DayOfWeek == DayOfWeek.Sunday || currentDate.Date.DayOfWeek == DayOfWeek.Saturday)
                    {
                        dayModel.ForegroundColor = pLogic.Parameters.ParametersDto.WeekendsTextColor;
                        dayModel.BackgroundColor = pLogic.Parameters.ParametersDto.WeekendsBackColor;
                    }

                    employeeData.Days.Add(dayModel);
                }

                // Expected hours equal expected days times hoursWeekMin, minus the previous
                // balance, minus vacation hours. With 22 expected days, a previous balance of 5
                // and 2 vacation days, that is 176 - 5 - 16 = 155.
                var numberHoursExpected = ((countScheduleIsExpected * hoursWeekMin) - monthBefore) - totalMinutesVacations;
                // Integer division truncates to whole hours, so 9630 minutes becomes 160. The
                // variable then holds hours and is reported as NumberHoursSchedule. With 160
                // scheduled hours and 155 expected, the balance is 5.
                totalMinutesExpected = totalMinutesExpected / 60;
                ballance = totalMinutesExpected - numberHoursExpected;
                employeeData.Vacations = vacationDays.ToString();
                employeeData.DayOff = numberDayOff.ToString();
                employeeData.Balance = ballance.ToString();
                employeeData.NumberHoursVacations = totalMinutesVacations.ToString();
                employeeData.BalanceMonthBefore = monthBefore.ToString();
                employeeData.NumberHoursExpected = numberHoursExpected.ToString();
                employeeData.NumberHoursSchedule = totalMinutesExpected.ToString();
                employeeData.NumberSchedules = countSchedules.ToString();

                // Writes this month's balance: the existing record is updated, or a new one is
                // added. A later run for the next month with checkMonthBalance reads it back as
                // monthBefore, so balances are only chained if months are reported in sequence.
                if (checkMonthBalance)
                {
                    var monthBalance = employeeMonthBalanceList.FirstOrDefault(x => x.IdEmployees == employee.IdEmployees && x.Month == startDate.Month && x.Year == startDate.Year);
                    if (monthBalance != null)
                    {
                        monthBalance.Balance = ballance;
                        pLogic.Database.UpdateEmployeeMonthBalanceDto(monthBalance);
                    }
                    else
                    {
                        pLogic.Database.AddEmployeeMonthBalanceDto(new EmployeeMonthBalanceDto
                        {
                            IdEmployees = employee.IdEmployees,
                            Month = startDate.Month,
                            Year = startDate.Year,
                            Balance = ballance
                        });
                    }
                }

                // Copies each day's text into the properties Day01, Day02 and onward by
                // reflection. The view model needs a property for every day up to 31; a missing
                // one makes GetProperty return null and SetValue throw.
                for (int i = 0; i < employeeData.Days.Count; i++)
                {
                    string propertyName = $"Day{i + 1:00}";
                    typeof(time.track.utils.ReportViewModel.ScheduleByMonthReportEmployeeViewModel).GetProperty(propertyName).SetValue(employeeData, employeeData.Days[i].Value);
                }
                result.Employees.Add(employeeData);
            }
            return result;
        }

        #endregion GetScheduleByMonthReport

        #region GetScheduleByYearReport

        /// <summary>
        /// Builds twelve rows per employee, one per month, each with a cell for every day of that
        /// month, along with the shared schedule and reason legends. Unlike the month report, it
        /// computes no totals and writes nothing back.
        /// </summary>
        public time.track.utils.ReportViewModel.ScheduleByYearReportViewModel GetScheduleByYearReport(List<EmployeeReportDto> employeeReportList,
            int year, Boolean showScheduleOnVacationsDays)
        {
            // The range runs from 1 January at midnight to the last second of 31 December, and all
            // bulk queries use this whole-year range.
            var startDate = new DateTime(year, 1, 1);
            var endDate = startDate.AddYears(1).AddSeconds(-1);
            var result = new time.track.utils.ReportViewModel.ScheduleByYearReportViewModel
            {
                Year = startDate.Year,
                Employees = new List<time.track.utils.ReportViewModel.ScheduleByYearReportEmployeeViewModel>(),
                Reasons = new List<time.track.utils.ReportViewModel.SchedulesReportReasonViewModel>(),
                Schedules = new List<time.track.utils.ReportViewModel.SchedulesReportScheduleViewModel>()
            };
            // A null or empty employee list returns only the year and empty lists.
            if (employeeReportList == null || employeeReportList.Count == 0)
            {
                return result;
            }
            var getLstEmployeesIds = employeeReportList.Select(x => x.IdEmployees).ToList();
            var schedules = pLogic.Database.GetEmployeeProfileSchedulesListDto(getLstEmployeesIds, startDate, endDate);
            var scheduleChangeList = pLogic.Database.GetScheduleChangeListDto(getLstEmployeesIds, startDate, endDate);
            var scheduleChangeRequestList = pLogic.Database.GetScheduleChangeRequestListDto(getLstEmployeesIds, startDate, endDate);
            var scales = pLogic.Database.GetScaleListDto(getLstEmployeesIds, startDate, endDate);
            var absences = pLogic.Database.GetAbsencesWithReasonListDto(getLstEmployeesIds, startDate, endDate, onlyApproved: SchedulePropertiesShowApprovalStateType.ApprovedOnly);
            var vacations = pLogic.Database.GetVacationListDto(getLstEmployeesIds, startDate, endDate, onlyApproved: SchedulePropertiesShowApprovalStateType.ApprovedOnly);
            var aiSchedules = pLogic.Database.GetAiSchedulesByEmployee(getLstEmployeesIds);
            foreach (var employee in employeeReportList.ToList())
            {
                var employeeAbsencesNoneSystemFault = absences.Where(x => x.Absence.IdEmployees == employee.IdEmployees && !x.Reason.IdReasons.IsSystemFault()).ToList();
                var employeeVacations = vacations.Where(x => x.IdEmployees == employee.IdEmployees).ToList();
                var schedulesDictionary = pLogic.Core.GetSchedulesDictionary(employee.IdEmployees, startDate, endDate, scheduleProfile: schedules, schedulesChanged: scheduleChangeList, scales: scales, absences: employeeAbsencesNoneSystemFault, vacations: employeeVacations, scheduleStatus: scheduleChangeRequestList, aiSchedules: aiSchedules);

                #region Percorre os meses
                // Each employee contributes twelve entries to result.Employees, told apart by
                // Month, and all twelve use the one whole-year schedule dictionary built above.
                for (Int32 months = 1; months <= 12; months++)
                {
                    var employeeData = new time.track.utils.ReportViewModel.ScheduleByYearReportEmployeeViewModel
                    {
                        IdEmployee = employee.IdEmployees,
                        Number = employee.Number,
                        Name = employee.Name,
                        Department = employee.DepartmentName,
                        RhEmployeeNumber = employee.RhEmployeeNumber,
                        Days = new List<time.track.utils.ReportViewModel.ScheduleByYearReportDaysViewModel>(),
                        Month = months
                    };

                    // Month bounds use the same last-second end as the month report, so the inner
                    // loop yields 28 to 31 days.
                    var startMonth = new DateTime(startDate.Year, months, 1);
                    var stopMonth = startMonth.AddMonths(1).AddSeconds(-1);

                    #region Percorre os dias do mês
                    for (DateTime currentDate = startMonth; currentDate <= stopMonth; currentDate = currentDate.AddDays(1))
                    {
                        var dayModel = new time.track.utils.ReportViewModel.ScheduleByYearReportDaysViewModel
                        {
                            Day = currentDate.Day,
                            DayOfWeek = currentDate.DayOfWeek,
                            Value = String.Empty,
                            BackgroundColor = "#FFFFFF",
                            ForegroundColor = "#000000"
                        };

                        // Holiday, vacation, absence and schedule are resolved per day exactly as
                        // in the month report.
                        var holiday = pLogic.Core.VerifyHolidays(currentDate, employee.IdEmployees);
                        var employeeVacationDay = employeeVacations.FirstOrDefault(x => (x.DateOfProccess.Date == currentDate.Date || (x.StartDate.Date == currentDate.Date)));
                        var dayAbsences = employeeAbsencesNoneSystemFault.FirstOrDefault(x => x.Absence.DateOfProccess.Date == currentDate.Date);
                        var scheduleForDay = schedulesDictionary.ContainsKey(currentDate.Date) ? schedulesDictionary[currentDate.Date] : null;
                        if (scheduleForDay != null && scheduleForDay.EmployeeHasSchedule)
                        {
                            dayModel.Value = scheduleForDay.Abbreviation ?? "";
                            dayModel.ForegroundColor = scheduleForDay.TextColor;
                            dayModel.BackgroundColor = scheduleForDay.Color;
                            var tmpScheduleHeader = result.Schedules.FirstOrDefault(x => x.IdSchedule == scheduleForDay.IdSchedules);
                            if (tmpScheduleHeader == null)
                            {
                                result.Schedules.Add(new time.track.utils.ReportViewModel.SchedulesReportScheduleViewModel
                                {
                                    IdSchedule = scheduleForDay.IdSchedules,
                                    Name = scheduleForDay.Name,
                                    Abbreviation = scheduleForDay.Abbreviation,
                                    ForegroundColor = scheduleForDay.TextColor,
                                    BackgroundColor = scheduleForDay.Color,
                                    EntryExitDescription = $"{scheduleForDay.EntryHourDate:HH:mm} - {scheduleForDay.ExitHourDate:HH:mm}"
                                });
                            }
                        }

                        // Cells use the same precedence and prefixes as the month report:
                        // vacation, then absence, then holiday, then weekend colours. Only the
                        // text and colours change, with no counters.
                        if (employeeVacationDay != null)
                        {
                            var z = employeeVacationDay.NumberDays == 1 ? "F" : "F1/2";
                            if (showScheduleOnVacationsDays)
                            {
                                dayModel.Value = z + "-" + dayModel.Value;
                            }
                            else
                            {
                                dayModel.Value = z;
                            }
                            dayModel.ForegroundColor = pLogic.Parameters.ParametersDto.VacationsTextColor;
                            dayModel.BackgroundColor = pLogic.Parameters.ParametersDto.VacationsBackColor;
                        }
                        else if (dayAbsences != null)
                        {
                            dayModel.Value = (String.IsNullOrWhiteSpace(dayAbsences.Reason.Abbreviation) ? "A-" : dayAbsences.Reason.Abbreviation + "-") + dayModel.Value;
                            dayModel.ForegroundColor = dayAbsences.Reason.TextColor;
                            dayModel.BackgroundColor = dayAbsences.Reason.BackColor;
                            // The reason legend is shared across all employees and months and is
                            // deduplicated by IdReasons.
                            if (result.Reasons.FirstOrDefault(x => x.IdReason == dayAbsences.IdReasons) == null)
                            {
                                result.Reasons.Add(new time.track.utils.ReportViewModel.SchedulesReportReasonViewModel
                                {
                                    IdReason = dayAbsences.IdReasons,
                                    Name = dayAbsences.ReasonName,
                                    Abbreviation = dayAbsences.Reason.Abbreviation,
                                    ForegroundColor = dayAbsences.Reason.TextColor,
                                    BackgroundColor = dayAbsences.Reason.BackColor
                                });
                            }
                        }
                        else if (holiday)
                        {
                            dayModel.Value = "H-" + dayModel.Value;
                            dayModel.ForegroundColor = pLogic.Parameters.ParametersDto.HolidaysTextColor;
                            dayModel.BackgroundColor = pLogic.Parameters.ParametersDto.HolidaysBackColor;
                        }
                        else if (currentDate.Date.DayOfWeek == DayOfWeek.Sunday || currentDate.Date.DayOfWeek == DayOfWeek.Saturday)
                        {
                            dayModel.ForegroundColor = pLogic.Parameters.ParametersDto.WeekendsTextColor;
                            dayModel.BackgroundColor = pLogic.Parameters.ParametersDto.WeekendsBackColor;
                        }

                        employeeData.Days.Add(dayModel);
                    }
                    #endregion
                    // Each month row is added as soon as its days are filled, so rows are ordered
                    // by employee and then by month, from 1 to 12.
                    result.Employees.Add(employeeData);
                }
                #endregion
            }
            return result;
        }

        #endregion GetScheduleByYearReport
    }
}
