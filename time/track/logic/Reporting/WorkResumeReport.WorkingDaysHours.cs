/*
 * Builds the day-by-day data behind the work resume reports. GetWorkingDaysReport and
 * GetWorkingHoursReport each fetch the work resume records of every requested employee in one
 * database call, then walk each calendar day of the range per employee, producing one cell per day
 * plus three totals: days counted in the first, hours summed in the second. When the portal demo
 * parameter is set, both return fixed sample rows and ignore their inputs. AddDay turns a day's
 * values into a view model, files it into the general list and the lists chosen by its flags, and
 * registers the employee in the matching employee lists through AddEmployee. GetFunction and
 * GetMovementLocation give the employee's current function name and a short tag for a movement,
 * all reading shared data through pLogic.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using time.track.logic.Dtos;
using time.track.utils;
using time.track.utils.ReportViewModel;
using static time.track.resources.Resources.Localization.Resx;

namespace time.track.logic.Reporting
{
    /// <summary>
    /// Lógica dos relatórios
    /// </summary>
    public partial class WorkResumeReport : ReportBase
    {
        #region Static Methods

        /// <summary>
        /// Returns a short tag for the movement whose Date exactly equals movementDate, or an empty
        /// string when the list is null or no movement matches; only the first match is used.
        /// </summary>
        public static string GetMovementLocation(List<MovementDto> listMovements, DateTime movementDate)
        {
            string result = "";

            if (listMovements != null)
            {
                MovementDto movement = listMovements.FirstOrDefault(x => x.Date == movementDate);
                if (movement != null)
                {
                    // Any movement type other than Oids.idDevices gives "(T)"; among the rest, the
                    // automatic-marking justification text gives "(A)" and everything else "(M)".
                    if (movement.MovimentType != Oids.idDevices)
                        result = "(T)";
                    else if (movement.Justification == "Marcação Automática")
                        result = "(A)";
                    else
                        result = "(M)";
                }
            }

            return result;
        }


        #endregion

        #region Private Methods

        /// <summary>
        /// Returns the name of the career function the employee holds right now, or an empty string
        /// when getResume is false, when no function period contains the current moment, or when
        /// the name cannot be found.
        /// </summary>
        private String GetFunction(Guid idEmployees, bool getResume)
        {
            String result = String.Empty;
            if (getResume)
            {
                // Skipped entirely when getResume is false, so callers that do not need the
                // function avoid this database call.
                List<EmployeeCareerFunctionDto> list = pLogic.Database.GetEmployeeCareerFunctionListDto(new List<Guid>() { idEmployees });
                if (list != null && list.Count > 0)
                {
                    foreach (EmployeeCareerFunctionDto careerFunction in list)
                    {
                        // Both bounds are strict and compared with the current local time, so a
                        // period starting or ending exactly now does not count; the first matching
                        // period in list order wins.
                        if (DateTime.Now > careerFunction.StartDate && DateTime.Now < careerFunction.EndDate)
                        {
                            // Every null-conditional step, missing tables or no matching id, falls
                            // back to an empty string rather than throwing.
                            result = pLogic.AuxiliarTables?.CareerFunctions?.FirstOrDefault(x => x.IdCareerFunction == careerFunction.IdCareerFunction)?.Name ?? String.Empty;
                            break;
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Every parameter after idWorkResume is optional, so callers pass only the values they
        /// have, usually by name; the four leading flags decide which extra lists the day also goes
        /// into.
        /// </summary>
        private void AddDay(
              WorkResumeReportViewModel workResumeReportView
            , EmployeeDto employee
            , string departmentName
            , string function
            , DateTime date
            , Guid idWorkResume
            , bool addToAbsence = false
            , bool AddToExtraHours = false
            , bool AddToDelay = false
            , bool AddToFault = false
            , string movEntry1 = ""
            , string movExit1 = ""
            , string movEntry2 = ""
            , string movExit2 = ""
            , string movEntry3 = ""
            , string movExit3 = ""
            , string movEntry4 = ""
            , string movExit4 = ""
            , string movEntry5 = ""
            , string movExit5 = ""
            , string expectedHours = ""
            , string efectiveHoursOriginal = ""
            , string extraHours = ""
            , string late = ""
            , string extraInfo = ""
            , string absenceInfo = ""
            , bool hasErrors = false
            , float hoursExpectedWork = 0
            , float hoursEfectiveWork = 0
            , float hoursLateTime = 0
            , float hoursExtra = 0
            , string textColor = "",
            string backColor = ""
            , string scheduleInfo = ""
            , string packageHoursMonthBefore = ""
            , string packageHoursBalanceDay = ""
            , string packageHoursBalanceMonth = ""
            , string packageHoursBalanceMonthAccumulated = ""
            , DateTime? m1 = null
            , DateTime? m2 = null
            , DateTime? m3 = null
            , DateTime? m4 = null
            , DateTime? m5 = null
            , DateTime? m6 = null
            , DateTime? m7 = null
            , DateTime? m8 = null
            , DateTime? m9 = null
            , DateTime? m10 = null
            , DateTime? startOfDay = null
            , DateTime? endOfDay = null
            , string nightWork = ""
            , string extraHoursOriginalValue = ""
            , string extraHoursManualValue = ""
            , string packageHoursBalanceDayManual = ""
            , Guid? idHoursPackageResume = null
            , string packageHoursBalanceDayOriginal = ""
            , bool closed = false
            , string movementsDetails = ""
            , bool exists = false
            , bool faults = false
            , string extraHoursDefault = ""
            , string extraHoursFirstExtraHour = ""
            , string extraHoursSecondExtraHour = ""
            , string extraHoursThirdExtraHour = ""
            , string extraHoursSaturdays = ""
            , string extraHoursSundays = ""
            , string extraHoursHolidays = ""
            , string extraHoursDay = ""
            , string extraHoursNight = ""
            , string extraHoursNocturnal = ""
            , string extraHoursUntilLimit = ""
            , string extraHoursAfterLimit = ""
            , string extraHoursOnDayOff = ""
            , string extraHoursWorkOnHolidays = ""
            , string extraHoursWorkOnSundays = ""
            , string extraHoursWorkOnSaturdays = ""
            , string extraHoursFirstExtraHourNight = ""
            , string extraHoursSecondExtraHourNight = ""
            , string extraHoursOnDayOffNight = ""
            , string zones = ""
            , bool efectiveWorkHoursManual = false
            , string efectiveWorkHoursManualValue = ""
            , string efectiveHours = ""
            , string fullEfectiveWorkHours = ""
            , bool closedToEmployees = false
            , string observations = ""
            , string diurnalWork = ""
            , string hasVacations = ""
            , string hasAbsences = ""
            , string isDayOff = ""
        )
        {
            // Null DateTime arguments are replaced here: M1 to M10 get
            // SharedUtils.GetMinimunDate(), StartOfDay gets midnight of date, EndOfDay gets
            // SharedUtils.GetEndDay(date), and a null idHoursPackageResume becomes Guid.Empty, so
            // the view model never holds nulls for these.
            WorkResumeDayViewModel dayView = new WorkResumeDayViewModel()
            {
                IdWorkResume = idWorkResume,
                IdEmployee = employee.IdEmployees,
                Number = employee.Number,
                Name = employee.Name,
                RhEmployeeNumber = employee.RhEmployeeNumber,
                Department = departmentName,
                Date = date,
                DateStr = SharedUtils.DateTimeToStringOnlyDate(date),
                WeekDayName = Utils.GetWeekDayName(date),
                WeekCalc = Utils.GetWeekCalc(date),
                MovEntry1 = movEntry1,
                MovExit1 = movExit1,
                MovEntry2 = movEntry2,
                MovExit2 = movExit2,
                MovEntry3 = movEntry3,
                MovExit3 = movExit3,
                MovEntry4 = movEntry4,
                MovExit4 = movExit4,
                MovEntry5 = movEntry5,
                MovExit5 = movExit5,
                ExpectedHours = expectedHours,
                EfectiveHoursOriginal = efectiveHoursOriginal,
                ExtraHours = extraHours,
                Late = late,
                ExtraInfo = extraInfo,
                AbsenceInfo = absenceInfo,
                HasErrors = hasErrors,
                HoursExpectedWork = hoursExpectedWork,
                HoursEfectiveWork = hoursEfectiveWork,
                HoursLateTime = hoursLateTime,
                HoursExtra = hoursExtra,
                TextColor = textColor,
                BackColor = backColor,
                ScheduleInfo = scheduleInfo,
                PackageHoursMonthBefore = packageHoursMonthBefore,
                PackageHoursBalanceDay = packageHoursBalanceDay,
                PackageHoursBalanceMonth = packageHoursBalanceMonth,
                PackageHoursBalanceMonthAccumulated = packageHoursBalanceMonthAccumulated,
                M1 = m1 == null ? SharedUtils.GetMinimunDate() : m1.Value,
                M2 = m2 == null ? SharedUtils.GetMinimunDate() : m2.Value,
                M3 = m3 == null ? SharedUtils.GetMinimunDate() : m3.Value,
                M4 = m4 == null ? SharedUtils.GetMinimunDate() : m4.Value,
                M5 = m5 == null ? SharedUtils.GetMinimunDate() : m5.Value,
                M6 = m6 == null ? SharedUtils.GetMinimunDate() : m6.Value,
                M7 = m7 == null ? SharedUtils.GetMinimunDate() : m7.Value,
                M8 = m8 == null ? SharedUtils.GetMinimunDate() : m8.Value,
                M9 = m9 == null ? SharedUtils.GetMinimunDate() : m9.Value,
                M10 = m10 == null ? SharedUtils.GetMinimunDate() : m10.Value,
                StartOfDay = startOfDay == null ? date.Date : startOfDay.Value,
                EndOfDay = endOfDay == null ? SharedUtils.GetEndDay(date) : endOfDay.Value,
                NightWork = nightWork,
                ExtraHoursOriginalValue = extraHoursOriginalValue,
                ExtraHoursManualValue = extraHoursManualValue,
                PackageHoursBalanceDayManual = packageHoursBalanceDayManual,
                IdHoursPackageResume = idHoursPackageResume == null ? Guid.Empty : idHoursPackageResume.Value,
                PackageHoursBalanceDayOriginal = packageHoursBalanceDayOriginal,
                Closed = closed,
                MovementsDetails = movementsDetails,
                Exists = exists,
                Faults = faults,
                ExtraHoursDefault = extraHoursDefault,
                ExtraHoursFirstExtraHour = extraHoursFirstExtraHour,
                ExtraHoursSecondExtraHour = extraHoursSecondExtraHour,
                ExtraHoursThirdExtraHour = extraHoursThirdExtraHour,
                ExtraHoursSaturdays = extraHoursSaturdays,
                ExtraHoursSundays = extraHoursSundays,
                ExtraHoursHolidays = extraHoursHolidays,
                ExtraHoursDay = extraHoursDay,
                ExtraHoursNight = extraHoursNight,
                ExtraHoursNocturnal = extraHoursNocturnal,
                ExtraHoursUntilLimit = extraHoursUntilLimit,
                ExtraHoursAfterLimit = extraHoursAfterLimit,
                ExtraHoursOnDayOff = extraHoursOnDayOff,
                ExtraHoursWorkOnHolidays = extraHoursWorkOnHolidays,
                ExtraHoursWorkOnSundays = extraHoursWorkOnSundays,
                ExtraHoursWorkOnSaturdays = extraHoursWorkOnSaturdays,
                ExtraHoursFirstExtraHourNight = extraHoursFirstExtraHourNight,
                ExtraHoursSecondExtraHourNight = extraHoursSecondExtraHourNight,
                ExtraHoursOnDayOffNight = extraHoursOnDayOffNight,
                Zones = zones,
                EfectiveWorkHoursManual = efectiveWorkHoursManual,
                EfectiveWorkHoursManualValue = efectiveWorkHoursManualValue,
                EfectiveHours = efectiveHours,
                FullEfectiveWorkHours = fullEfectiveWorkHours,
                ClosedToEmployees = closedToEmployees,
                Observations = observations,
                DiurnalWork = diurnalWork,
                HasVacations = hasVacations,
                HasAbsences = hasAbsences,
                IsDayOff = isDayOff,
            };

            // Every day goes into the general list and registers its employee in
            // SelectedEmployees, whatever the flags say.
            workResumeReportView.DayViewModel.Add(dayView);

            AddEmployee(workResumeReportView.SelectedEmployees, employee, departmentName, function);

            // Each flag is checked on its own, so one day can appear in several of the absence,
            // extra-hours, delay and fault lists at once, each with its own employee list kept in
            // step.
            if (addToAbsence)
            {
                workResumeReportView.DayAbsencesViewModel.Add(dayView);
                AddEmployee(workResumeReportView.SelectedEmployeesAbsences, employee, departmentName, function);
            }

            if (AddToExtraHours)
            {
                workResumeReportView.DayExtraHoursViewModel.Add(dayView);
                AddEmployee(workResumeReportView.SelectedEmployeesExtraHours, employee, departmentName, function);
            }

            if (AddToDelay)
            {
                workResumeReportView.DayDelaysViewModel.Add(dayView);
                AddEmployee(workResumeReportView.SelectedEmployeesDelays, employee, departmentName, function);
            }

            if (AddToFault)
            {
                workResumeReportView.DayFaultsViewModel.Add(dayView);
                AddEmployee(workResumeReportView.SelectedEmployeesFaults, employee, departmentName, function);
            }
        }

        /// <summary>
        /// Adds the employee only if no entry with the same IdEmployee exists yet, so calling it
        /// once per day still yields one entry per employee; the department and function from the
        /// first call are kept and later values are ignored.
        /// </summary>
        private void AddEmployee(List<WorkResumeEmployeeViewModel> selectedEmployees, EmployeeDto employee, string departmentName, string function)
        {
            if (!selectedEmployees.Any(x => x.IdEmployee == employee.IdEmployees))
            {
                selectedEmployees.Add(new WorkResumeEmployeeViewModel()
                {
                    IdEmployee = employee.IdEmployees,
                    Number = employee.Number,
                    Name = employee.Name,
                    Department = departmentName,
                    RhEmployeeNumber = employee.RhEmployeeNumber,
                    Function = function
                });
            }
        }

        #endregion

        #region public methods

        /// <summary>
        /// Returns one row per employee with one cell per calendar day: "W" for a day with
        /// effective work, "E" appended for approved extra hours, so a cell reads "", "W", "E" or
        /// "WE"; totals count days, not hours.
        /// </summary>
        public List<DaysHoursReportViewModel> GetWorkingDaysReport(List<EmployeeReportDto> employeeReportList, DateTime startDate, DateTime endDate)
        {

            // In demo mode the requested employees and range are ignored and two fixed sample rows
            // over a fixed 31-day month are returned, with preset totals and preset letters by day
            // of month.
            if (pLogic.Parameters.ParametersDto.PortalUseDemo)
            {
                List<DaysHoursReportViewModel> result = new List<DaysHoursReportViewModel>();
                startDate = new DateTime(2025, 1, 1);
                endDate = new DateTime(2025, 1, 31);
                DaysHoursReportViewModel dayHoursRow = new DaysHoursReportViewModel()
                {
                    IdEmployee = Guid.Parse("83af10a4-e22f-4436-bd5a-aa1357952787"),
                    Number = 1000,
                    Name = "João Antunes",
                    Department = "Departamento Desenvolvimento Software",
                    RhEmployeeNumber = "1000",
                    MinWorkHours = "22 dias",
                    TotalWorkHours = "15 dias",
                    TotalExtraHours = "3 dias",
                };
                for (DateTime currentDate = startDate; currentDate <= endDate; currentDate = currentDate.AddDays(1))
                {
                    DaysHoursReportViewModelDaysViewModel dayRow = new DaysHoursReportViewModelDaysViewModel() { Day = currentDate.Day, DayOfWeek = currentDate.DayOfWeek, Value = String.Empty, BackgroundColor = "#FFFFFF", ForegroundColor = "#000000" };
                    // The switch keys on the day of month only; days not listed keep the empty
                    // value.
                    switch (currentDate.Day)
                    {
                        case 2:
                        case 3:
                        case 6:
                        case 7:
                        case 8:
                        case 9:
                        case 13:
                        case 14:
                        case 15:
                        case 17:
                        case 21:
                        case 23:
                        case 27:
                        case 28:
                            dayRow.Value = "W";
                            break;
                        case 4:
                        case 19:
                            dayRow.Value = "E";
                            break;
                        case 31:
                            dayRow.Value = "WE";
                            break;
                    }
                    // Each row receives exactly one cell per day of the fixed month, in date
                    // order, matching the shape of the real branch.
                    dayHoursRow.Days.Add(dayRow);
                }
                DaysHoursReportViewModel dayHoursRow2 = new DaysHoursReportViewModel()
                {
                    IdEmployee = Guid.Parse("4df8fc8c-585c-44bd-a972-e556c728e050"),
                    Number = 1001,
                    Name = "Mário Ferreira",
                    Department = "Departamento Desenvolvimento Software",
                    RhEmployeeNumber = "1001",
                    MinWorkHours = "22 dias",
                    TotalWorkHours = "10 dias",
                    TotalExtraHours = "0 dias",
                };
                for (DateTime currentDate = startDate; currentDate <= endDate; currentDate = currentDate.AddDays(1))
                {
                    DaysHoursReportViewModelDaysViewModel dayRow = new DaysHoursReportViewModelDaysViewModel() { Day = currentDate.Day, DayOfWeek = currentDate.DayOfWeek, Value = String.Empty, BackgroundColor = "#FFFFFF", ForegroundColor = "#000000" };
                    switch (currentDate.Day)
                    {
                        case 8:
                        case 9:
                        case 10:
                        case 16:
                        case 17:
                        case 22:
                        case 23:
                        case 27:
                        case 28:
                        case 30:
                            dayRow.Value = "W";
                            break;
                    }
                    dayHoursRow2.Days.Add(dayRow);
                }
                // The demo branch returns here, so none of the database work below runs.
                result.Add(dayHoursRow);
                result.Add(dayHoursRow2);
                return result;
            }

            // Moving the start to midnight and the end to SharedUtils.GetEndDay lets the database
            // query and the day loop cover the end date itself; for a start of the 3rd at 14:30
            // the loop still begins at the 3rd 00:00.
            startDate = startDate.Date;
            endDate = SharedUtils.GetEndDay(endDate);

            List<DaysHoursReportViewModel> lstResult = new List<DaysHoursReportViewModel>();
            // An empty or null employee list returns an empty result before any database call.
            if (employeeReportList == null || employeeReportList.Count == 0) return lstResult;
            List<Guid> employeesIds = employeeReportList.Select(x => x.IdEmployees).ToList();
            // One query for all employees over the whole range; each employee's records are
            // filtered from it in memory below.
            List<WorkResumeDto> lstWorkResume = pLogic.Database.GetWorkResumeListDto(employeesIds, startDate, endDate);
            foreach (EmployeeReportDto employee in employeeReportList)
            {
                // Each counter starts at zero for every employee and counts days, one per matching
                // record at most.
                int diasMinimos = 0, diasTrabalhados = 0, horasExtra = 0;

                List<WorkResumeDto> lstWorkResummeEmployee = lstWorkResume.Where(x => x.IdEmployee == employee.IdEmployees).ToList();
                DaysHoursReportViewModel dayHoursRow = new DaysHoursReportViewModel()
                {
                    IdEmployee = employee.IdEmployees,
                    Number = employee.Number,
                    Name = employee.Name,
                    Department = employee.DepartmentName,
                    RhEmployeeNumber = employee.RhEmployeeNumber,
                };

                // Starting from midnight and stepping whole days, the loop visits each calendar
                // day up to the end date, giving one cell per day even where no record exists.
                for (DateTime currentDate = startDate; currentDate <= endDate; currentDate = currentDate.AddDays(1))
                {
                    // A day with no record keeps this empty cell with white background and black
                    // text in hex form.
                    DaysHoursReportViewModelDaysViewModel dayCell = new DaysHoursReportViewModelDaysViewModel() { Day = currentDate.Day, DayOfWeek = currentDate.DayOfWeek, Value = String.Empty, BackgroundColor = "#FFFFFF", ForegroundColor = "#000000" };
                    // Only the first record dated on this day is used if several share the same
                    // date.
                    var day = lstWorkResummeEmployee.FirstOrDefault(x => x.Date.Date == currentDate.Date);
                    if (day != null)
                    {
                        // A day counts towards the minimum total whenever its minimum hours are
                        // positive, whether or not any work happened that day.
                        if (day.MinWorkHoursTimeSpan.TotalMinutes > 0)
                        {
                            diasMinimos++;
                        }
                        if (day.EfectiveWorkHoursTimeSpan.TotalMinutes > 0)
                        {
                            dayCell.Value = "W";
                            diasTrabalhados++;
                        }
                        // Extra hours count only when approved and positive; approved zero extra
                        // hours add neither the count nor the letter.
                        if (day.ExtraHoursAproved)
                        {
                            if (day.ExtraHoursToDisplayTimeSpan.TotalMinutes > 0)
                            {
                                horasExtra++;
                                // Appended rather than assigned, so a worked day with approved
                                // extra hours shows "WE" and a day with only approved extra hours
                                // shows "E".
                                dayCell.Value += "E";
                            }
                        }
                        // When the record carries no colours the named colours "White" and "Black"
                        // are used, unlike the hex defaults of days without a record.
                        dayCell.BackgroundColor = String.IsNullOrEmpty(day.BackColor) ? "White" : day.BackColor;
                        dayCell.ForegroundColor = String.IsNullOrEmpty(day.TextColor) ? "Black" : day.TextColor;
                    }
                    dayHoursRow.Days.Add(dayCell);
                }
                // Totals read as the number followed by the lowercased localized Days resource, so
                // 15 worked days gives "15" plus that word.
                dayHoursRow.MinWorkHours = String.Format("{0} {1}", diasMinimos, Days.ToLower());
                dayHoursRow.TotalWorkHours = String.Format("{0} {1}", diasTrabalhados, Days.ToLower());
                dayHoursRow.TotalExtraHours = String.Format("{0} {1}", horasExtra, Days.ToLower());
                lstResult.Add(dayHoursRow);
            }
            return lstResult;
        }
        /// <summary>
        /// Same row and cell shape as GetWorkingDaysReport, but each cell shows the day's effective
        /// hours as text and the three totals are sums of durations formatted by
        /// SharedUtils.TimeSpanToHourFormat.
        /// </summary>
        public List<DaysHoursReportViewModel> GetWorkingHoursReport(List<EmployeeReportDto> employeeReportList, DateTime startDate, DateTime endDate)
        {
            // In demo mode the inputs are ignored and two fixed sample rows over a fixed 31-day
            // month are returned, with hour strings instead of letters.
            if (pLogic.Parameters.ParametersDto.PortalUseDemo)
            {
                List<DaysHoursReportViewModel> result = new List<DaysHoursReportViewModel>();
                startDate = new DateTime(2025, 1, 1);
                endDate = new DateTime(2025, 1, 31);
                DaysHoursReportViewModel dayHoursRow = new DaysHoursReportViewModel()
                {
                    IdEmployee = Guid.Parse("83af10a4-e22f-4436-bd5a-aa1357952787"),
                    Number = 1000,
                    Name = "João Antunes",
                    Department = "Departamento Desenvolvimento Software",
                    RhEmployeeNumber = "1000",
                    MinWorkHours = "176:00",
                    TotalWorkHours = "120:00",
                    TotalExtraHours = "18:00",
                };
                for (DateTime currentDate = startDate; currentDate <= endDate; currentDate = currentDate.AddDays(1))
                {
                    DaysHoursReportViewModelDaysViewModel dayRow = new DaysHoursReportViewModelDaysViewModel() { Day = currentDate.Day, DayOfWeek = currentDate.DayOfWeek, Value = String.Empty, BackgroundColor = "#FFFFFF", ForegroundColor = "#000000" };
                    switch (currentDate.Day)
                    {
                        case 2:
                        case 3:
                        case 6:
                        case 7:
                        case 8:
                        case 9:
                        case 13:
                        case 14:
                        case 15:
                        case 17:
                        case 21:
                        case 23:
                        case 27:
                        case 28:
                            dayRow.Value = "08:00";
                            break;
                        case 4:
                        case 19:
                            dayRow.Value = "08:00";
                            break;
                        case 31:
                            dayRow.Value = "02:00";
                            break;
                    }
                    dayHoursRow.Days.Add(dayRow);
                }
                DaysHoursReportViewModel dayHoursRow2 = new DaysHoursReportViewModel()
                {
                    IdEmployee = Guid.Parse("4df8fc8c-585c-44bd-a972-e556c728e050"),
                    Number = 1001,
                    Name = "Mário Ferreira",
                    Department = "Departamento Desenvolvimento Software",
                    RhEmployeeNumber = "1001",
                    MinWorkHours = "176:00",
                    TotalWorkHours = "80:00",
                    TotalExtraHours = "00:00",
                };
                for (DateTime currentDate = startDate; currentDate <= endDate; currentDate = currentDate.AddDays(1))
                {
                    DaysHoursReportViewModelDaysViewModel dayRow = new DaysHoursReportViewModelDaysViewModel() { Day = currentDate.Day, DayOfWeek = currentDate.DayOfWeek, Value = String.Empty, BackgroundColor = "#FFFFFF", ForegroundColor = "#000000" };
                    switch (currentDate.Day)
                    {
                        case 8:
                        case 9:
                        case 10:
                        case 16:
                        case 17:
                        case 22:
                        case 23:
                        case 27:
                        case 28:
                        case 30:
                            dayRow.Value = "08:00";
                            break;
                    }
                    dayHoursRow2.Days.Add(dayRow);
                }
                result.Add(dayHoursRow);
                result.Add(dayHoursRow2);
                return result;
            }

            // Same normalisation as in GetWorkingDaysReport, so the query and the loop include the
            // whole end date.
            startDate = startDate.Date;
            endDate = SharedUtils.GetEndDay(endDate);

            List<DaysHoursReportViewModel> lstResult = new List<DaysHoursReportViewModel>();
            // An empty or null employee list returns an empty result before any database call.
            if (employeeReportList == null || employeeReportList.Count == 0) return lstResult;
            List<Guid> employeesIds = employeeReportList.Select(x => x.IdEmployees).ToList();
            List<WorkResumeDto> lstWorkResume = pLogic.Database.GetWorkResumeListDto(employeesIds, startDate, endDate);

            foreach (EmployeeReportDto employee in employeeReportList)
            {
                // Declared inside the employee loop, so each employee starts without schedules and
                // loads them at most once, only if a day needs them.
                Dictionary<DateTime, ScheduleDto> lstSchedules = null;

                // The three sums start at zero for each employee and accumulate durations across
                // the days of the range.
                TimeSpan diasMinimos = new TimeSpan(), diasTrabalhados = new TimeSpan(), horasExtra = new TimeSpan();
                List<WorkResumeDto> lstWorkResummeEmployee = lstWorkResume.Where(x => x.IdEmployee == employee.IdEmployees).ToList();
                DaysHoursReportViewModel dayHoursRow = new DaysHoursReportViewModel()
                {
                    IdEmployee = employee.IdEmployees,
                    Number = employee.Number,
                    Name = employee.Name,
                    Department = employee.DepartmentName,
                    RhEmployeeNumber = employee.RhEmployeeNumber,
                };

                for (DateTime currentDate = startDate; currentDate <= endDate; currentDate = currentDate.AddDays(1))
                {
                    DaysHoursReportViewModelDaysViewModel dayCell = new DaysHoursReportViewModelDaysViewModel() { Day = currentDate.Day, DayOfWeek = currentDate.DayOfWeek, Value = String.Empty, BackgroundColor = "#FFFFFF", ForegroundColor = "#000000" };
                    var day = lstWorkResummeEmployee.FirstOrDefault(x => x.Date.Date == currentDate.Date);
                    if (day != null)
                    {
                        //Se é isento, tem horas mínimas, não é feriado nem férias e é de segunda a sexta, usar as horas mínimas do horário
                        if (day.Isento && day.MinWorkHoursTimeSpan.TotalMinutes > 0 && !day.IsHoliday && currentDate.DayOfWeek != DayOfWeek.Saturday && currentDate.DayOfWeek != DayOfWeek.Sunday && !day.IsOnVacancies)
                        {
                            // The schedules are loaded lazily, on the first exempt weekday with
                            // positive minimum hours that is neither holiday nor vacation;
                            // employees with no such day never trigger this call.
                            if (lstSchedules == null)
                            {
                                // The range is widened by one day on each side, so lookups for the
                                // first and last days find their entries.
                                lstSchedules = pLogic.Core.GetSchedulesDictionary(employee.IdEmployees, startDate.AddDays(-1), SharedUtils.GetEndDay(endDate.AddDays(1)));
                            }
                            // If the date has no schedule entry, the employee has no schedule, or
                            // it is not a week schedule, this exempt day adds nothing to the
                            // minimum total.
                            if (lstSchedules.ContainsKey(currentDate.Date) && lstSchedules[currentDate.Date].EmployeeHasSchedule)
                            {
                                ScheduleDto schedule = lstSchedules[currentDate.Date];
                                // For such a day the schedule's weekly minimum is added instead of
                                // the day's own minimum.
                                if (schedule.WeekSchedule)
                                {
                                    //Se tem horário definido, usar o horário da semana para calcular as horas mínimas
                                    diasMinimos = diasMinimos.Add(schedule.MinWeekWorkHoursTimeSpan);
                                }
                            }
                        }
                        else
                        {
                            // Every other day with a record, including holidays, weekends and
                            // vacations, adds its own minimum, which may be zero.
                            diasMinimos = diasMinimos.Add(day.MinWorkHoursTimeSpan);
                        }

                        // A global parameter chooses which effective-hours value feeds both the
                        // running total and the cell, so the cell and the total always use the
                        // same source.
                        if (pLogic.Parameters.ParametersDto.FullEffectiveHours)
                        {
                            diasTrabalhados = diasTrabalhados.Add(day.FullEfectiveWorkHoursTimeSpan);
                            dayCell.Value = SharedUtils.TimeSpanToHourFormat(day.FullEfectiveWorkHoursTimeSpan);
                        }
                        else
                        {
                            // Unlike the days report, the cell is filled even when this duration
                            // is zero, so a day with a record always shows a formatted value.
                            TimeSpan diaTrabalhadoCorreto = day.EfectiveWorkHoursTimeSpan;
                            diasTrabalhados = diasTrabalhados.Add(diaTrabalhadoCorreto);
                            dayCell.Value = SharedUtils.TimeSpanToHourFormat(diaTrabalhadoCorreto);
                        }
                        
                        // Only approved extra hours that are positive add to the extra-hours
                        // total; nothing about them is written into the cell.
                        if (day.ExtraHoursAproved)
                        {
                            if (day.ExtraHoursToDisplayTimeSpan.TotalMinutes > 0)
                            {
                                horasExtra = horasExtra.Add(day.ExtraHoursToDisplayTimeSpan);
                            }
                        }
                        // Record colours default to the named colours "White" and "Black", while
                        // days without a record keep the hex defaults set on the new cell.
                        dayCell.BackgroundColor = String.IsNullOrEmpty(day.BackColor) ? "White" : day.BackColor;
                        dayCell.ForegroundColor = String.IsNullOrEmpty(day.TextColor) ? "Black" : day.TextColor;
                    }
                    dayHoursRow.Days.Add(dayCell);
                }
                // Each total is formatted once after all days are summed, so the per-day cells and
                // the totals use the same formatter.
                dayHoursRow.MinWorkHours = SharedUtils.TimeSpanToHourFormat(diasMinimos);
                dayHoursRow.TotalWorkHours = SharedUtils.TimeSpanToHourFormat(diasTrabalhados);
                dayHoursRow.TotalExtraHours = SharedUtils.TimeSpanToHourFormat(horasExtra);
                lstResult.Add(dayHoursRow);
            }
            // One row per employee, in the order of employeeReportList.
            return lstResult;
        }

        #endregion

    }
}
