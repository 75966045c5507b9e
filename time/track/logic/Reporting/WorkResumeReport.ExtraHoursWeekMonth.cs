/*
 * Builds the view models for three employee reports over a date range: a per-day extra-hours grid,
 * a per-weekday summary, and a period summary with absences and vacations. Each public method
 * first truncates startDate to its date and passes endDate through GetEndDay. With no employees it
 * returns an empty model before any query. Otherwise it loads the records for all listed employees
 * from pLogic.Database in bulk, then filters that list in memory for each employee while walking
 * the range day by day or record by record. Durations are accumulated as TimeSpan or minute
 * counters and turned into hour-and-minute strings, with whole days folded into the hour count.
 * GetStringDay and BuildTotalAbsenceTime are formatting helpers used by the period summary.
 */
using DevExpress.Utils;
using DevExpress.XtraReports.UI;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using time.track.logic.Dtos;
using time.track.resources.Resources.Localization;
using time.track.utils;
using time.track.utils.ReportViewModel;

namespace time.track.logic.Reporting {
    public partial class WorkResumeReport : ReportBase {

        /// <summary>
        /// Busca os dados necessários para montar o relatório horas extras
        /// </summary>
        public List<ExtraHoursReportViewModel> GetExtraHoursReport(
            List<EmployeeReportDto> employeeReportList,
            DateTime startDate,
            DateTime endDate) {

            // Truncating startDate puts every step of the day loops on a midnight. Record lookups
            // compare those steps by Date, so times of day never cause a miss.
            startDate = startDate.Date;
            endDate = endDate.GetEndDay();
            var extraHoursReportViewModelList = new List<ExtraHoursReportViewModel>();

            // A null list and an empty list both yield an empty result without touching the
            // database.
            if (employeeReportList == null || employeeReportList.Count == 0) {
                return extraHoursReportViewModelList;
            }

            // All employee ids go into one aggregate query. The result is then filtered per
            // employee in memory, so the query count does not grow with the number of employees.
            var employees = employeeReportList.Select(x => x.IdEmployees).ToList();
            var workResumeList = pLogic.Database
                .GetWorkResumeAggregate(employees, startDate, endDate, false, false, false, false, false, false, true);
            

            // One view model is produced per employee, in the order of employeeReportList. Each
            // gets one day entry per calendar day of the range, even when the employee has no
            // records at all.
            foreach (var employee in employeeReportList) {
                // Only days whose extra hours are actually displayed add to this total, so the
                // total always matches the sum of the shown cells.
                TimeSpan totalExtraHours = new TimeSpan();
                var filteredList = workResumeList.Where(x => x.Employee.IdEmployees == employee.IdEmployees).ToList();
                var extraHoursReportViewModel = new ExtraHoursReportViewModel {
                    IdEmployee = employee.IdEmployees,
                    Number = employee.Number,
                    Name = employee.Name,
                    Department = employee.DepartmentName,
                    RhEmployeeNumber = employee.RhEmployeeNumber
                };
                // Walks every calendar day from startDate up to endDate, one day at a time.
                for (DateTime currentDate = startDate; currentDate <= endDate; currentDate = currentDate.AddDays(1)) {
                    // Days without a matching record keep an empty Value and the hex white and
                    // black defaults. Days with a record switch below to the record's colors, or
                    // to the names White and Black.
                    var extraHoursReportViewModelDay = new ExtraHoursReportViewModelDaysViewModel {
                        Day = currentDate.Day,
                        DayOfWeek = currentDate.DayOfWeek,
                        Value = string.Empty,
                        BackgroundColor = "#FFFFFF",
                        ForegroundColor = "#000000"
                    };
                    // The first record on this date wins, and any further records for the same
                    // employee and date are neither shown nor counted. Entries without a
                    // WorkResume are skipped.
                    var filteredItem = filteredList.FirstOrDefault(x => x.WorkResume != null && x.WorkResume.Date.Date == currentDate.Date);
                    if (filteredItem != null && filteredItem.WorkResume != null) {
                        var resultItem = filteredItem.WorkResume;
                        var extraHoursSpan = TimeSpan.Zero;
                        // When the day is flagged as approved, the stored ExtraHoursToDisplay text
                        // is used as is. Otherwise the text is rebuilt from the individual
                        // extra-hour entries, counting only approved ones, and becomes 00:00 when
                        // there are none.
                        var extraHoursToDisplay = resultItem.ExtraHoursToDisplay;
                        if(!resultItem.ExtraHoursAproved) {
                            extraHoursToDisplay = "00:00";
                            // Only entries belonging to this WorkResume, matched by IdWorkResume,
                            // take part in the rebuild.
                            var resultItemExtraHours = filteredItem.WorkResumeExtraHours.Where(x => x.IdWorkResume == resultItem.IdWorkResume).ToList();
                            if (resultItemExtraHours != null && resultItemExtraHours.Count > 0) {
                                // Summing starts at today's midnight so that the Hour and Minute
                                // of the result give the accumulated duration; the date part is
                                // never read. Example: approved entries 01:30:00 and 00:45:30 give
                                // 02:15:30, shown as 02:15 because seconds are not displayed.
                                DateTime extraHoursToSum = DateTime.Now.Date;
                                var approvedExtraHours = resultItemExtraHours.Where(x => x.ExtraHoursApproved);
                                foreach (var extraHour in approvedExtraHours) {

                                    extraHoursToSum = extraHoursToSum.AddHours(extraHour.ExtraHours.Hour)
                                                                    .AddMinutes(extraHour.ExtraHours.Minute)
                                                                    .AddSeconds(extraHour.ExtraHours.Second);
                                }
                                // Both parts are padded to two digits to form an HH:mm string that
                                // TimeSpan.TryParse below accepts. For example, hour 7 and minute
                                // 5 become 07:05.
                                var extraHoursToDisplayHour = extraHoursToSum.Hour >= 10 ? extraHoursToSum.Hour.ToString() : "0" + extraHoursToSum.Hour.ToString();
                                var extraHoursToDisplayMinute = extraHoursToSum.Minute < 10 ? "0" + extraHoursToSum.Minute.ToString() : extraHoursToSum.Minute.ToString();
                                
                                extraHoursToDisplay = extraHoursToDisplayHour + ":" + extraHoursToDisplayMinute;

                            }

                        }
                       

                        // Empty or unparsable text leaves extraHoursSpan at zero. That hides the
                        // cell and adds nothing to the total.
                        if ((!string.IsNullOrEmpty(extraHoursToDisplay)) && TimeSpan.TryParse(extraHoursToDisplay, out TimeSpan result)) {
                            extraHoursSpan = result;
                        }
                        // A record with Fault set never shows extra hours and adds nothing to the
                        // total, whatever was parsed. Zero or negative spans are also left out.
                        var aproved = resultItem.Fault;
                        if (extraHoursSpan > TimeSpan.Zero && !aproved) {
                            // Whole days are folded into the hours so long spans are not cut to
                            // the Hours component. For example, 1 day 2 hours 5 minutes becomes
                            // 26h05min. Minutes are padded to two digits; hours are not.
                            var extraHoursHours = extraHoursSpan.Hours;
                            extraHoursHours += extraHoursSpan.Days * 24;
                            var extraHoursMinutes = extraHoursSpan.Minutes.ToString();
                            if (extraHoursMinutes.Length < 2) {
                                extraHoursMinutes = "0" + extraHoursMinutes;
                            }
                            extraHoursReportViewModelDay.Value = extraHoursHours.ToString() + "h" + extraHoursMinutes + "min";
                            totalExtraHours += extraHoursSpan;
                        }
                        // The record's colors are used verbatim. Null or empty values fall back to
                        // the named colors rather than the hex defaults set above.
                        extraHoursReportViewModelDay.BackgroundColor = string.IsNullOrEmpty(resultItem.BackColor) ? "White" : resultItem.BackColor;
                        extraHoursReportViewModelDay.ForegroundColor = string.IsNullOrEmpty(resultItem.TextColor) ? "Black" : resultItem.TextColor;
                        
                    }
                    // The day entry is added whether or not a record matched, which keeps Days
                    // aligned one-to-one with the dates of the range.
                    extraHoursReportViewModel.Days.Add(extraHoursReportViewModelDay);
                }
                // Uses the same hour folding and minute padding as the daily cells. An employee
                // with nothing displayed gets 0h00min.
                var totalHours = totalExtraHours.Hours;
                totalHours += totalExtraHours.Days * 24;
                var totalMinutes = totalExtraHours.Minutes.ToString();
                if (totalMinutes.Length < 2) {
                    totalMinutes = "0" + totalMinutes;
                }
                extraHoursReportViewModel.TotalExtraHours = totalHours + "h" + totalMinutes + "min";
                extraHoursReportViewModelList.Add(extraHoursReportViewModel);
            }

            return extraHoursReportViewModelList;
        }

        /// <summary>
        /// Busca os dados necessários para montar o relatório Resumo Semanal
        /// </summary>
        public WorkResumeByWeekViewModel GetWorkResumeWeekReport(List<EmployeeReportDto> employeeReportList, DateTime startDate, DateTime endDate) {

            startDate = startDate.Date;
            endDate = endDate.GetEndDay();
            // Header and data list are created before the early return, so callers always receive
            // non-null members even when no employees are given.
            var workResumeByWeekViewModel = new WorkResumeByWeekViewModel {
                WorkResumeByWeekHeader = new WorkResumeByWeekHeaderViewModel(),
                WorkResumeByWeekData = new List<WorkResumeByWeekDataViewModel>()
            };

            if (employeeReportList == null || employeeReportList.Count == 0) {
                return workResumeByWeekViewModel;
            }

            var employees = employeeReportList.Select(x => x.IdEmployees).ToList();
            // Records are matched to employees by IdEmployee and to days by Date.
            var workResumeList = pLogic.Database
                .GetWorkResumeListDto(employees, startDate, endDate);

            // Each date in the range writes its weekday's header as the abbreviation, day number
            // and month text. With a range longer than seven days, a later date replaces the
            // earlier one for the same weekday. Weekdays not reached by a shorter range keep
            // whatever the header model holds by default.
            for (DateTime currentDate = startDate; currentDate <= endDate; currentDate = currentDate.AddDays(1)) {
                switch (currentDate.DayOfWeek) {
                    case DayOfWeek.Monday:
                        workResumeByWeekViewModel.WorkResumeByWeekHeader.MondayValue = string.Format("{0} {1} {2}", Resx.Monday3, currentDate.Day, Utils.GetMonthText(currentDate.Month));
                        break;
                    case DayOfWeek.Tuesday:
                        workResumeByWeekViewModel.WorkResumeByWeekHeader.TuesdayValue = string.Format("{0} {1} {2}", Resx.Tuesday3, currentDate.Day, Utils.GetMonthText(currentDate.Month));
                        break;
                    case DayOfWeek.Wednesday:
                        workResumeByWeekViewModel.WorkResumeByWeekHeader.WednesdayValue = string.Format("{0} {1} {2}", Resx.Wednesday3, currentDate.Day, Utils.GetMonthText(currentDate.Month));
                        break;
                    case DayOfWeek.Thursday:
                        workResumeByWeekViewModel.WorkResumeByWeekHeader.ThursdayValue = string.Format("{0} {1} {2}", Resx.Thursday3, currentDate.Day, Utils.GetMonthText(currentDate.Month));
                        break;
                    case DayOfWeek.Friday:
                        workResumeByWeekViewModel.WorkResumeByWeekHeader.FridayValue = string.Format("{0} {1} {2}", Resx.Friday3, currentDate.Day, Utils.GetMonthText(currentDate.Month));
                        break;
                    case DayOfWeek.Saturday:
                        workResumeByWeekViewModel.WorkResumeByWeekHeader.SaturdayValue = string.Format("{0} {1} {2}", Resx.Saturday3, currentDate.Day, Utils.GetMonthText(currentDate.Month));
                        break;
                    case DayOfWeek.Sunday:
                        workResumeByWeekViewModel.WorkResumeByWeekHeader.SundayValue = string.Format("{0} {1} {2}", Resx.Sunday3, currentDate.Day, Utils.GetMonthText(currentDate.Month));
                        break;
                }
            }
            foreach (var employee in employeeReportList) {
                // Both totals sum every record matched across the whole range, not only the one
                // left visible in each weekday column.
                TimeSpan totalMin = new TimeSpan();
                TimeSpan totalEfective = new TimeSpan();
                var filteredList = workResumeList.Where(x => x.IdEmployee == employee.IdEmployees).ToList();
                var workResumeByWeekDataViewModel = new WorkResumeByWeekDataViewModel {
                    IdEmployee = employee.IdEmployees,
                    Number = employee.Number,
                    Name = employee.Name,
                    Department = employee.DepartmentName,
                    RhEmployeeNumber = employee.RhEmployeeNumber
                };

                for (DateTime currentDate = startDate; currentDate <= endDate; currentDate = currentDate.AddDays(1)) {
                    // Every cell in this report gets Black text on White, since nothing in the
                    // loop changes these values.
                    string textColor = "Black";
                    string backColor = "White";
                    // dayWork stays zero on days without a record, so the cell shows the formatted
                    // zero span, and the totals are left untouched.
                    TimeSpan dayWork = new TimeSpan();

                    // Takes the first record on this date; further records for the same date are
                    // ignored for both the cell and the totals.
                    var filteredItem = filteredList.FirstOrDefault(x => x.Date.Date == currentDate.Date);
                    if (filteredItem != null) {
                        dayWork = filteredItem.EfectiveWorkHoursTimeSpan;
                        totalMin = totalMin.Add(filteredItem.MinWorkHoursTimeSpan);
                        totalEfective = totalEfective.Add(filteredItem.EfectiveWorkHoursTimeSpan);
                    }

                    // The weekday picks which trio of value, text-color and back-color properties
                    // is written. The cases map the suffixes Seg through Dom to Monday through
                    // Sunday.
                    switch (currentDate.DayOfWeek) {
                        case DayOfWeek.Monday:
                            workResumeByWeekDataViewModel.GridColumnEmployeeWeekSeg = $"{dayWork.TimeSpanToHourFormat()}";
                            workResumeByWeekDataViewModel.GridColumnEmployeeWeekSegTextColor = textColor;
                            workResumeByWeekDataViewModel.GridColumnEmployeeWeekSegBackColor = backColor;
                            break;
                        case DayOfWeek.Tuesday:
                            workResumeByWeekDataViewModel.GridColumnEmployeeWeekTer = $"{dayWork.TimeSpanToHourFormat()}";
                            workResumeByWeekDataViewModel.GridColumnEmployeeWeekTerTextColor = textColor;
                            workResumeByWeekDataViewModel.GridColumnEmployeeWeekTerBackColor = backColor;
                            break;
                        case DayOfWeek.Wednesday:
                            workResumeByWeekDataViewModel.GridColumnEmployeeWeekQua = $"{dayWork.TimeSpanToHourFormat()}";
                            workResumeByWeekDataViewModel.GridColumnEmployeeWeekQuaTextColor = textColor;
                            workResumeByWeekDataViewModel.GridColumnEmployeeWeekQuaBackColor = backColor;
                            break;
                        case DayOfWeek.Thursday:
                            workResumeByWeekDataViewModel.GridColumnEmployeeWeekQui = $"{dayWork.TimeSpanToHourFormat()}";
                            workResumeByWeekDataViewModel.GridColumnEmployeeWeekQuiTextColor = textColor;
                            workResumeByWeekDataViewModel.GridColumnEmployeeWeekQuiBackColor = backColor;
                            break;
                        case DayOfWeek.Friday:
                            workResumeByWeekDataViewModel.GridColumnEmployeeWeekSex = $"{dayWork.TimeSpanToHourFormat()}";
                            workResumeByWeekDataViewModel.GridColumnEmployeeWeekSexTextColor = textColor;
                            workResumeByWeekDataViewModel.GridColumnEmployeeWeekSexBackColor = backColor;
                            break;
                        case DayOfWeek.Saturday:
                            workResumeByWeekDataViewModel.GridColumnEmployeeWeekSab = $"{dayWork.TimeSpanToHourFormat()}";
                            workResumeByWeekDataViewModel.GridColumnEmployeeWeekSabTextColor = textColor;
                            workResumeByWeekDataViewModel.GridColumnEmployeeWeekSabBackColor = backColor;
                            break;
                        case DayOfWeek.Sunday:
                            workResumeByWeekDataViewModel.GridColumnEmployeeWeekDom = $"{dayWork.TimeSpanToHourFormat()}";
                            workResumeByWeekDataViewModel.GridColumnEmployeeWeekDomTextColor = textColor;
                            workResumeByWeekDataViewModel.GridColumnEmployeeWeekDomBackColor = backColor;
                            break;
                    }
                }
                // Difference is effective minus minimum and goes negative when less was worked
                // than required. For example, 38h effective against a 40h minimum gives a span of
                // minus two hours. Observations receives the effective total and WeekWork the
                // minimum total.
                var totalDiff = totalEfective.Subtract(totalMin);
                workResumeByWeekDataViewModel.Difference = totalDiff.TimeSpanToHourFormat();
                workResumeByWeekDataViewModel.Observations = totalEfective.TimeSpanToHourFormat();
                workResumeByWeekDataViewModel.WeekWork = totalMin.TimeSpanToHourFormat();
                workResumeByWeekViewModel.WorkResumeByWeekData.Add(workResumeByWeekDataViewModel);
            }

            return workResumeByWeekViewModel;
        }

        /// <summary>
        /// Busca os dados necessários para montar o relatório Resumo Mensal
        /// </summary>
        public MonthResumeReportViewModel GetMonthResumeWithExtraHoursReport(List<EmployeeReportDto> employeeReportList, DateTime startDate, DateTime endDate) {
            startDate = startDate.Date;
            endDate = endDate.GetEndDay();
            // The normalized range is copied into the model before any early return, so even an
            // empty report carries its dates.
            var monthResumeReportViewModel = new MonthResumeReportViewModel {
                StartDate = startDate,
                EndDate = endDate,
                Employees = new List<MonthResumeWithExtraHoursEmployeeViewModel>()
            };
            if (employeeReportList == null || employeeReportList.Count == 0) {
                return monthResumeReportViewModel;
            }
            var employees = employeeReportList.Select(x => x.IdEmployees).ToList();
            // Grand totals across all employees are kept as separate whole-hour and minute
            // counters. Per-employee minutes are added raw, and any 60-minute overflow is carried
            // into hours only after the employee loop.
            double totalVacations = 0;
            var totalMin = 0;
            var totalMinMin = 0;
            var totalState = 0;
            var totalMinState = 0;
            var totalExtra = 0;
            var totalMinExtra = 0;
            var totalDayUnjustifiedAbsences = 0;
            var totalUnjustifiedMin = 0;
            var totalDayJustifiedAbsences = 0;
            var totalJustifiedAbsencesMin = 0;
            var totalLate = 0;
            var totalLateMin = 0;
            var aggregatedList = pLogic.Database.GetWorkResumeAggregate(employees, startDate, endDate, false, false, false, false, false, false, true);

            // Load vacations once for all employees
            var vacationsList = pLogic.Database.GetVacationListDto(employees, startDate, endDate, 1);

            // Load absences once for all employees
            var absencesList = pLogic.Database.GetAbsencesWithReasonListDto(employees, startDate, endDate, null, 0, 1);

            // Without any work records, no employee rows are built even when vacations or absences
            // exist. The grand totals and Absenteeism are then left unset.
            if (aggregatedList == null || aggregatedList.Count == 0) {
                return monthResumeReportViewModel;
            }

            foreach (var employee in employeeReportList) {
                // Department and RhEmployeeNumber are defaulted to empty strings, so the row never
                // carries null for them.
                var monthResumeWithExtraHoursEmployeeViewModel = new MonthResumeWithExtraHoursEmployeeViewModel {
                    IdEmployee = employee.IdEmployees,
                    Number = employee.Number,
                    Name = employee.Name,
                    Department = employee.DepartmentName ?? string.Empty,
                    RhEmployeeNumber = employee.RhEmployeeNumber ?? string.Empty
                };
                // totalWorkHours accumulates minimum hours, totalExtraHours effective hours,
                // totalWorkHourss the parsed extra hours, and totalLateTime lateness. The
                // assignments after the record loop show which output field each one fills.
                TimeSpan totalWorkHours = new TimeSpan();
                TimeSpan totalWorkHourss = new TimeSpan();
                TimeSpan totalExtraHours = new TimeSpan();
                TimeSpan totalLateTime = new TimeSpan();
                int daysWorked = 0;
                string reasonDescription = "";
                int inconsistencies = 0;
                List<string> reasonCounterDescriptionReason = new List<string>();
                List<int> reasonCounterDescriptionReasonCounter = new List<int>();
                // These defaults are all overwritten further down for every employee that reaches
                // this point.
                monthResumeWithExtraHoursEmployeeViewModel.InjustifiedAbsences = "0h 0min";
                monthResumeWithExtraHoursEmployeeViewModel.JustifiedAbsences = "0h 0min";
                monthResumeWithExtraHoursEmployeeViewModel.Holidays = "0 dias";
                monthResumeWithExtraHoursEmployeeViewModel.DaysWork = "0 dia(s)";
                var vacationList = vacationsList.Where(x => x.IdEmployees == employee.IdEmployees).ToList();
                double numberOfHolidays = 0;
                // A vacation counts only if its StartDate lies inside the range, and then it
                // counts with its full NumberDays even if it runs past endDate. A vacation that
                // starts before startDate is left out entirely.
                foreach (var vacation in vacationList) {
                    if (vacation.StartDate >= startDate && vacation.StartDate <= endDate) {
                        numberOfHolidays += vacation.NumberDays;
                    }
                }
                // A total of exactly 1 gets the singular day word; any other amount, including 0
                // and fractions, gets the plural.
                monthResumeWithExtraHoursEmployeeViewModel.Holidays = $"{numberOfHolidays}{GetStringDay(numberOfHolidays)}";
                totalVacations += numberOfHolidays;
                var filteredList = aggregatedList.Where(x => x.Employee.IdEmployees == employee.IdEmployees).ToList();

                //Calcular total de horas de extra, total de horas a trabalhar e total de horas trabalhadas
                if (filteredList != null && filteredList.Count > 0) {
                    daysWorked = 0;
                    foreach (var item in filteredList) {
                        var workResumeItem = item.WorkResume;
                        if (workResumeItem != null) {
                            // Each record that has NotTratedExceptions set counts once toward the
                            // inconsistencies noted in Observations.
                            if (workResumeItem.NotTratedExceptions) {
                                inconsistencies++;
                            }
                            var date = workResumeItem.Date.Date;
                            // Only the Hour and Minute of these DateTime values are used, so
                            // seconds and the date part are ignored. For example, a MinWorkHours
                            // of 08:30:45 counts as 8h30min.
                            var minWorkHours = TimeSpan.FromHours(workResumeItem.MinWorkHours.Hour)
                                .Add(TimeSpan.FromMinutes(workResumeItem.MinWorkHours.Minute));
                            var efectiveHours = TimeSpan.FromHours(workResumeItem.EfectiveWorkHours.Hour)
                                .Add(TimeSpan.FromMinutes(workResumeItem.EfectiveWorkHours.Minute));
                            var lateHours = TimeSpan.FromHours(workResumeItem.LateTime.Hour)
                                .Add(TimeSpan.FromMinutes(workResumeItem.LateTime.Minute));
                            var extraHoursSpan = TimeSpan.Zero;
                            // Extra hours come from the display text. Empty or unparsable text
                            // counts as zero.
                            if ((!string.IsNullOrEmpty(workResumeItem.ExtraHoursToDisplay)) && TimeSpan.TryParse(workResumeItem.ExtraHoursToDisplay, out TimeSpan result)) {
                                extraHoursSpan = result;
                            }
                            var schedule = item.Schedule;
                            // For week-based schedules, the daily minimum is replaced by an even
                            // share of the weekly minimum.
                            if (schedule != null && (schedule.WeekSchedule)) {
                                DateTime filterStartDate = date;
                                DateTime filterEndDate = date;
                                // Finds the Monday-to-Sunday week of the record: filterStartDate
                                // is that Monday at midnight, and filterEndDate is the following
                                // Sunday at 23:59:59. Example: a Wednesday goes back two days to
                                // Monday and forward five days, less one second.
                                switch (date.DayOfWeek) {
                                    case DayOfWeek.Monday:
                                        filterStartDate = date;
                                        filterEndDate = date.AddDays(7).AddSeconds(-1);
                                        break;
                                    case DayOfWeek.Tuesday:
                                        filterStartDate = date.AddDays(-1);
                                        filterEndDate = date.AddDays(6).AddSeconds(-1);
                                        break;
                                    case DayOfWeek.Wednesday:
                                        filterStartDate = date.AddDays(-2);
                                        filterEndDate = date.AddDays(5).AddSeconds(-1);
                                        break;
                                    case DayOfWeek.Thursday:
                                        filterStartDate = date.AddDays(-3);
                                        filterEndDate = date.AddDays(4).AddSeconds(-1);
                                        break;
                                    case DayOfWeek.Friday:
                                        filterStartDate = date.AddDays(-4);
                                        filterEndDate = date.AddDays(3).AddSeconds(-1);
                                        break;
                                    case DayOfWeek.Saturday:
                                        filterStartDate = date.AddDays(-5);
                                        filterEndDate = date.AddDays(2).AddSeconds(-1);
                                        break;
                                    case DayOfWeek.Sunday:
                                        filterStartDate = date.AddDays(-6);
                                        filterEndDate = date.AddDays(1).AddSeconds(-1);
                                        break;
                                }

                                // Counts this employee's records in that week. Because
                                // filteredList covers only the report range, a week cut off by
                                // startDate or endDate counts fewer records, which enlarges each
                                // record's share.
                                var countWorkResumeInWeek = filteredList.Where(x => (x.WorkResume != null && x.WorkResume.Date >= filterStartDate && x.WorkResume.Date <= filterEndDate)).Count();
                                int weekMinutes = 0;
                                var minWeekWorkHours = schedule.MinWeekWorkHours;
                                // MinWeekWorkHours is a DateTime whose day number above 1 stands
                                // for whole days: each step adds 1440 minutes and moves back one
                                // day until Day is 1, then hours and minutes are added. Example:
                                // day 2 at 16:00 gives 1440 + 960 = 2400 minutes.
                                while (minWeekWorkHours.Day > 1) {
                                    weekMinutes += 1440;
                                    minWeekWorkHours = minWeekWorkHours.AddDays(-1);
                                }
                                weekMinutes += minWeekWorkHours.Hour * 60;
                                weekMinutes += minWeekWorkHours.Minute;
                                // Integer division splits the weekly minutes evenly, so any
                                // remainder is dropped. Example: 2400 minutes over 5 records gives
                                // 480 minutes, or 8h per day. A count of zero gives zero.
                                minWorkHours = TimeSpan.FromMinutes(countWorkResumeInWeek > 0 ? weekMinutes / countWorkResumeInWeek : 0);
                            }
                            totalWorkHours += minWorkHours;
                            totalExtraHours += efectiveHours;
                            totalWorkHourss += extraHoursSpan;
                            totalLateTime += lateHours;
                            // Counts records with a positive minimum after any weekly
                            // redistribution, so days with no required time are not counted as
                            // worked.
                            if (minWorkHours.TotalMinutes > 0) {
                                daysWorked++;
                            }
                        }
                    }
                }
                // Total de horas a trabalhar, Total de horas trabalhadas, Total de horas de extra e total de atrasos
                var totalMinWorkHours = totalWorkHours.Hours + (totalWorkHours.Days * 24);
                // Each total becomes whole hours, including Days times 24, followed by its Minutes
                // part. Minutes are not zero-padded; for example, 1 day 3h 5min reads 27h 5min.
                var totalWorkHourss1 = totalExtraHours.Hours + (totalExtraHours.Days * 24);
                var totalExtraHours1 = totalWorkHourss.Hours + (totalWorkHourss.Days * 24);
                var totalLateTime1 = totalLateTime.Hours + (totalLateTime.Days * 24);
                monthResumeWithExtraHoursEmployeeViewModel.DaysWork = $"{daysWorked} dia(s)";
                monthResumeWithExtraHoursEmployeeViewModel.MinWorkHours = $"{totalMinWorkHours}h {totalWorkHours.Minutes}min";
                monthResumeWithExtraHoursEmployeeViewModel.TotalWorkHours = $"{totalWorkHourss1}h {totalExtraHours.Minutes}min";
                monthResumeWithExtraHoursEmployeeViewModel.TotalExtraHours = $"{totalExtraHours1}h {totalWorkHourss.Minutes}min";
                monthResumeWithExtraHoursEmployeeViewModel.TotalLate = $"{totalLateTime1}h {totalLateTime.Minutes}min";

                var unjustifiedAbsenceTime = new TimeSpan();
                var justifiedAbsenceTime = new TimeSpan();
                // Absences are matched by employee and by a StartDate inside the range; an absence
                // that starts before startDate is not counted.
                var employeeAbsences = absencesList.Where(x => x.Absence.IdEmployees == employee.IdEmployees && x.Absence.StartDate >= startDate && x.Absence.StartDate <= endDate).ToList();
                if (employeeAbsences != null && employeeAbsences.Count > 0) {
                    foreach (var absence in employeeAbsences) {
                        var hours = absence.Absence.Hours;
                        var minutes = absence.Absence.Minutes;
                        // Reasons that SharedUtils.IsSystemFault reports as true count as
                        // unjustified. All others count as justified.
                        if (SharedUtils.IsSystemFault(absence.Reason.IdReasons, false)) {
                            unjustifiedAbsenceTime = unjustifiedAbsenceTime.Add(new TimeSpan(hours, minutes, 0));
                        }
                        else {
                            justifiedAbsenceTime = justifiedAbsenceTime.Add(new TimeSpan(hours, minutes, 0));
                        }
                        // The two parallel lists count absences per reason name in first-seen
                        // order. A null name is counted under the empty string.
                        var reason = absence.Reason.Name ?? string.Empty;

                        if (reasonCounterDescriptionReason.Contains(reason)) {
                            var reasonPos = reasonCounterDescriptionReason.IndexOf(reason);
                            reasonCounterDescriptionReasonCounter[reasonPos]++;
                        }
                        else {
                            reasonCounterDescriptionReason.Add(reason);
                            reasonCounterDescriptionReasonCounter.Add(1);
                        }
                    }
                }

                // Whole days of absence are folded into hours by BuildTotalAbsenceTime.
                monthResumeWithExtraHoursEmployeeViewModel.JustifiedAbsences = BuildTotalAbsenceTime(justifiedAbsenceTime.Days, justifiedAbsenceTime.Hours, justifiedAbsenceTime.Minutes);
                monthResumeWithExtraHoursEmployeeViewModel.InjustifiedAbsences = BuildTotalAbsenceTime(unjustifiedAbsenceTime.Days, unjustifiedAbsenceTime.Hours, unjustifiedAbsenceTime.Minutes);
                // Produces text such as " A (2); B (1);", with a leading space before each entry.
                // It stays empty when the employee has no absences.
                for (int i = 0; i < reasonCounterDescriptionReason.Count; i++) {
                    reasonDescription += " " + reasonCounterDescriptionReason[i] + " (" + reasonCounterDescriptionReasonCounter[i] + ");";
                }

                // The per-employee hour and minute parts are added to separate grand-total
                // counters.
                totalMin += totalMinWorkHours;
                totalMinMin += totalWorkHours.Minutes;
                totalState += totalWorkHourss1;
                totalMinState += totalExtraHours.Minutes;
                totalExtra += totalExtraHours1;
                totalMinExtra += totalWorkHourss.Minutes;
                totalDayJustifiedAbsences += justifiedAbsenceTime.Days * 24 + justifiedAbsenceTime.Hours;
                totalJustifiedAbsencesMin += justifiedAbsenceTime.Minutes;
                totalDayUnjustifiedAbsences += unjustifiedAbsenceTime.Days * 24 + unjustifiedAbsenceTime.Hours;
                totalUnjustifiedMin += unjustifiedAbsenceTime.Minutes;
                totalLate += totalLateTime1;
                totalLateMin += totalLateTime.Minutes;
                monthResumeWithExtraHoursEmployeeViewModel.JustifyString = reasonDescription;

                monthResumeWithExtraHoursEmployeeViewModel.Observations = "";
                // Observations stays empty unless at least one record has untreated exceptions.
                if (inconsistencies > 0) {
                    monthResumeWithExtraHoursEmployeeViewModel.Observations = $"{inconsistencies} {Resx.Inconsistencies}";
                }
                monthResumeReportViewModel.Employees.Add(monthResumeWithExtraHoursEmployeeViewModel);

                // Count is read after the Add, so it holds the row's 1-based position in the
                // report.
                monthResumeWithExtraHoursEmployeeViewModel.Count = monthResumeReportViewModel.Employees.Count.ToString();

            }


            // Carries overflowing minutes into hours. For example, 130 minutes becomes 2 extra
            // hours with 10 minutes left. The same carry is repeated below for each of the other
            // totals.
            while (totalMinMin >= 60) {
                totalMinMin = totalMinMin - 60;
                totalMin++;
            }

            monthResumeReportViewModel.TotalMinWorkHours = $"{totalMin}h {totalMinMin}min";

            while (totalMinState >= 60) {
                totalMinState = totalMinState - 60;
                totalState++;
            }

            monthResumeReportViewModel.TotalWorkHours = $"{totalState}h {totalMinState}min";

            while (totalUnjustifiedMin >= 60) {
                totalUnjustifiedMin = totalUnjustifiedMin - 60;
                totalDayUnjustifiedAbsences++;
            }

            monthResumeReportViewModel.TotalUnjustifiedAbsences = $"{totalDayUnjustifiedAbsences}h {totalUnjustifiedMin}min";


            while (totalJustifiedAbsencesMin >= 60) {
                totalJustifiedAbsencesMin -= 60;
                totalDayJustifiedAbsences++;
            }

            monthResumeReportViewModel.TotalJustifiedAbsences = $"{totalDayJustifiedAbsences}h {totalJustifiedAbsencesMin}min";

            while (totalMinExtra >= 60) {
                totalMinExtra = totalMinExtra - 60;
                totalExtra++;
            }

            monthResumeReportViewModel.TotalExtraHours = $"{totalExtra}h {totalMinExtra}min";

            while (totalLateMin >= 60) {
                totalLateMin = totalLateMin - 60;
                totalLate++;
            }

            monthResumeReportViewModel.TotalLate = $"{totalLate}h {totalLateMin}min";

            monthResumeReportViewModel.TotalVacations = totalVacations;

            // totalWork is built from the minimum-hours totals and totalAbsences from the
            // effective-hours totals, both after the minute carry.
            var totalWork = new TimeSpan(totalMin, totalMinMin, 0);
            var totalAbsences = new TimeSpan(totalState, totalMinState, 0);
            if (totalWork.TotalMinutes > 0) {
                // The ratio times 100 is truncated toward zero before the subtraction. Example: a
                // 160h minimum and 150h 30min effective give 94.06, then 94, so Absenteeism is 6.
                // When effective time exceeds the minimum, the result is negative.
                monthResumeReportViewModel.Absenteeism = 100 - (int)((totalAbsences.TotalMinutes / totalWork.TotalMinutes) * 100);
            }
            else {
                monthResumeReportViewModel.Absenteeism = 0;
            }


            return monthResumeReportViewModel;
        }

        /// <summary>
        /// Returns the lowercased day word with a leading space, so it can follow a number
        /// directly. Only a value of exactly 1 takes the singular form.
        /// </summary>
        private string GetStringDay(double nrDays) {
            if (nrDays == 1) {
                return $" {Resx.Day.ToLower()}";
            }
            else {
                return $" {Resx.Days.ToLower()}";
            }
        }

        /// <summary>
        /// Folds days into hours and writes them without padding. For example, 1 day, 3 hours and
        /// 20 minutes gives 27h 20min, and zero days leaves the hours unchanged.
        /// </summary>
        private string BuildTotalAbsenceTime(int days, int hours, int minutes) {
            StringBuilder stringValue = new StringBuilder();
            if (days > 0) {
                hours = hours + (days * 24);
            }
            stringValue.Append(hours);
            stringValue.Append("h ");
            stringValue.Append(minutes);
            stringValue.Append("min");
            return stringValue.ToString();
        }

    }
}
