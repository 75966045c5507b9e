/*
 * Splits one day's extra hours for an employee into typed records. Rules run in a fixed order, and
 * each one books its share through AddExtraHoursDto and lowers the running total extraHoursToAdd.
 * Most rules return once nothing is left. The order is: hours outside the schedule that cross
 * midnight (day off or a neighbouring holiday), a whole-day class (holiday, Sunday, Saturday),
 * clock periods, monthly limits, night tiers, hourly tiers with a daytime cut-off, and finally the
 * first or default type. A rule whose type is missing from typeExtraHoursList is skipped, so the
 * outcome depends on which types are configured.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using DataLayer;
using time.track.logic.Dtos;
using static time.track.utils.Shared;

namespace time.track.logic
{
    public partial class Core
    {
        /// <summary>
        /// Produces no return value: results exist only as AddExtraHoursDto calls, or as a debug
        /// log when no type can take the hours. todayTimeMovementsList is read by position, with
        /// index 0 taken as the first movement and the last index as the end of the day. Callers
        /// must pass schedule and typeExtraHoursList, since both are dereferenced before any null
        /// check.
        /// </summary>
        public void AddExtraHours(Guid idEmployees, DateTime date, TimeSpan extraHours, List<MovementDto> todayTimeMovementsList, EmployeeParameterSettings employeeParameters, ScheduleDto schedule, List<TypeExtraHourDto> typeExtraHoursList, bool isHoliday)
        {
            // GetExtraHours turns the span into decimal hours; a zero or negative result means
            // there is nothing to book.
            decimal extraHoursToAdd = GetExtraHours(extraHours);
            if (extraHoursToAdd <= 0)
            {
                // Extra hours doesnt exist
                return;
            }
            // Only the no-schedule day-off path and the night tiers use this split; every other
            // stage works on the single running total.
            var (dayExtraHours, nightExtraHours) = GetExtraHoursDayAndNight(extraHoursToAdd, todayTimeMovementsList, schedule, employeeParameters);

            // Extra hours
            TypeExtraHourDto normal = typeExtraHoursList.FirstOrDefault(x => x.IdTypeExtraHours == Oids.idTypeExtraHoursDefault);
            // Each lookup yields null when that type is not in the list, and a null type switches
            // off its rule further down.
            TypeExtraHourDto first = typeExtraHoursList.FirstOrDefault(x => x.IdTypeExtraHours == Oids.idTypeExtraHoursFirstExtraHour);
            TypeExtraHourDto second = typeExtraHoursList.FirstOrDefault(x => x.IdTypeExtraHours == Oids.idTypeExtraHoursSecondExtraHour);
            TypeExtraHourDto third = typeExtraHoursList.FirstOrDefault(x => x.IdTypeExtraHours == Oids.idTypeExtraHoursThirdExtraHour);
            TypeExtraHourDto saturday = typeExtraHoursList.FirstOrDefault(x => x.IdTypeExtraHours == Oids.idTypeExtraHoursSaturdays);
            TypeExtraHourDto sunday = typeExtraHoursList.FirstOrDefault(x => x.IdTypeExtraHours == Oids.idTypeExtraHoursSundays);
            TypeExtraHourDto festive = typeExtraHoursList.FirstOrDefault(x => x.IdTypeExtraHours == Oids.idTypeExtraHoursHolidays);
            TypeExtraHourDto day = typeExtraHoursList.FirstOrDefault(x => x.IdTypeExtraHours == Oids.idTypeExtraHoursDay);
            TypeExtraHourDto night = typeExtraHoursList.FirstOrDefault(x => x.IdTypeExtraHours == Oids.idTypeExtraHoursNight);
            TypeExtraHourDto untilLimit = typeExtraHoursList.FirstOrDefault(x => x.IdTypeExtraHours == Oids.idTypeExtraHoursUntilLimit);
            TypeExtraHourDto afterLimit = typeExtraHoursList.FirstOrDefault(x => x.IdTypeExtraHours == Oids.idTypeExtraHoursAfterLimit);
            TypeExtraHourDto dayOff = typeExtraHoursList.FirstOrDefault(x => x.IdTypeExtraHours == Oids.idTypeExtraHoursOnDayOff);
            TypeExtraHourDto firstNight = typeExtraHoursList.FirstOrDefault(x => x.IdTypeExtraHours == Oids.idTypeExtraHoursFirstExtraHourNight);
            TypeExtraHourDto secondNight = typeExtraHoursList.FirstOrDefault(x => x.IdTypeExtraHours == Oids.idTypeExtraHoursSecondExtraHourNight);
            TypeExtraHourDto dayNight = typeExtraHoursList.FirstOrDefault(x => x.IdTypeExtraHours == Oids.idTypeExtraHoursOnDayOffNight);
            // Period-based types keep list order here and are sorted by start time before they are
            // used.
            List<TypeExtraHourDto> listTypeExtraHoursByPeriod = typeExtraHoursList.Where(x => x.IsByPeriod).ToList();

            //Verificar se deixou de vir a trabalhar
            if (dayOff != null && schedule.EmployeeHasSchedule && _logic.Parameters.ParametersDto.TimeBeforeOrAfterScheduleAsDayOff && todayTimeMovementsList.Count > 0)
            {
                // The first and last movements mark how far the working day reaches before its own
                // midnight and after the next one.
                DateTime startDate = todayTimeMovementsList[0].Date;
                DateTime endDate = todayTimeMovementsList[todayTimeMovementsList.Count - 1].Date;
                // Only a day whose first movement falls before the day's midnight and before the
                // scheduled entry window has a stretch worked on the previous calendar day.
                if (startDate < date.Date && startDate < schedule.StartEntryHourDate)
                {
                    for (int i = 0; i < todayTimeMovementsList.Count; i++)
                    {
                        MovementDto mov = todayTimeMovementsList[i];
                        DateTime movDate = mov.Date;
                        // Each entry before the scheduled entry is paired with the following
                        // movement; the i + 1 check stops a final unpaired entry from reading past
                        // the list.
                        if (movDate < schedule.StartEntryHourDate && SharedUtils.IsEntryMovement(mov.MovimentType, consultingTable: false) && i + 1 < todayTimeMovementsList.Count)
                        {
                            DateTime nextMoveDate = Convert.ToDateTime(todayTimeMovementsList[i + 1].Date);
                            // The paired movement is clipped to date, so only the part before the
                            // processed day counts here.
                            if (nextMoveDate > date)
                            {
                                nextMoveDate = date;
                            }
                            // Example: entry at 22:00 the evening before and next movement at
                            // 02:00, with date at midnight, is clipped to 00:00 and gives 2.00
                            // hours.
                            decimal time = Math.Round((decimal)(nextMoveDate - movDate).TotalHours, 2);
                            if (time > 0)
                            {
                                // Never books more than is still left, so the running total cannot
                                // go below zero in this loop.
                                if (time > extraHoursToAdd)
                                {
                                    time = extraHoursToAdd;
                                }
                                // These records carry schedule.Date as their first date, whereas
                                // most later bookings pass date twice.
                                AddExtraHoursDto(idEmployees, schedule.Date, date, time, dayOff.IdTypeExtraHours, dayOff.IdTypeExtraHoursByCountry);
                                extraHoursToAdd -= time;
                                if (extraHoursToAdd <= 0)
                                {
                                    return; // Todas as extra hours foram registadas
                                }
                            }
                        }
                    }
                }
                // Mirrors the check above for a day that ends after 23:59:59 of date and after the
                // scheduled exit window.
                if (endDate > date.Date.AddDays(1).AddSeconds(-1) && endDate > schedule.StopExitHourDate)
                {
                    // Midnight after date is the point from which work counts as the following
                    // day.
                    DateTime limitForDayToGoHome = date.AddDays(1);
                    if (schedule.EmployeeHasSchedule)
                    {
                        // Walks backward so the latest exits are handled first; the i - 1 check
                        // guarantees a preceding movement to pair with.
                        for (int i = todayTimeMovementsList.Count - 1; i >= 0; i--)
                        {
                            MovementDto mov = todayTimeMovementsList[i];
                            DateTime movDate = mov.Date;
                            if (movDate > schedule.StopExitHourDate && SharedUtils.IsExitMovement(mov.MovimentType, consultingTable: false) && i - 1 >= 0)
                            {
                                DateTime previousMoveDate = todayTimeMovementsList[i - 1].Date;
                                // A preceding movement earlier than midnight is raised to
                                // midnight, so only the part in the next day counts.
                                if (previousMoveDate < limitForDayToGoHome)
                                {
                                    previousMoveDate = limitForDayToGoHome;
                                }
                                // Example: preceding movement at 23:00 and exit at 01:30, with
                                // date at midnight, raises the start to 00:00 and gives 1.50
                                // hours.
                                decimal time = Math.Round((decimal)(movDate - previousMoveDate).TotalHours, 2);
                                if (time > 0)
                                {
                                    if (time > extraHoursToAdd)
                                    {
                                        time = extraHoursToAdd;
                                    }
                                    // Booked with the following day's midnight as the first date,
                                    // tying these hours to the day they were worked.
                                    AddExtraHoursDto(idEmployees, limitForDayToGoHome, date, time, dayOff.IdTypeExtraHours, dayOff.IdTypeExtraHoursByCountry);
                                    extraHoursToAdd -= time;
                                    if (extraHoursToAdd <= 0)
                                    {
                                        return; // Todas as extra hours foram registadas
                                    }
                                }
                            }
                        }
                    }
                }
            }
            else if (dayOff != null || dayNight != null)
            {
                // Reached only when the block above did not run. With a schedule the method falls
                // through to later rules; without one, the whole day is treated as a day off.
                if (!schedule.EmployeeHasSchedule)
                {
                    // When the day-off night type exists, night hours go to it first and are
                    // zeroed so they are not booked twice.
                    if (dayNight != null && nightExtraHours > 0)
                    {
                        AddExtraHoursDto(idEmployees, date, date, nightExtraHours, dayNight.IdTypeExtraHours, dayNight.IdTypeExtraHoursByCountry);
                        nightExtraHours = 0;
                    }
                    // The total is rebuilt from the split. Night hours stay in it when no night
                    // day-off type was configured, so they go to the day-off type together with
                    // day hours.
                    extraHoursToAdd = dayExtraHours + nightExtraHours;
                    if (dayOff != null && extraHoursToAdd > 0)
                    {
                        AddExtraHoursDto(idEmployees, date, date, extraHoursToAdd, dayOff.IdTypeExtraHours, dayOff.IdTypeExtraHoursByCountry);
                    }
                    return; // Todas as extra hours foram registadas
                }
            }
            // Verificar se vem trabalhar no feriado já o dia anterior e/ou saiu mais tarde já no dia a seguir
            if (festive != null && schedule.EmployeeHasSchedule && _logic.Parameters.ParametersDto.TimeBeforeOrAfterScheduleAsDayOff && todayTimeMovementsList.Count > 0)
            {
                // Looks up whether the calendar days either side of the processed day are holidays
                // for this employee.
                bool dayBeforeIsHoliday = VerifyHolidays(date.AddDays(-1), idEmployees.ToString());
                bool dayAfterIsHoliday = VerifyHolidays(date.AddDays(1), idEmployees.ToString());
                MovementDto firstMovement = todayTimeMovementsList[0];
                MovementDto lastMovement = todayTimeMovementsList[todayTimeMovementsList.Count - 1];
                DateTime startDate = firstMovement.Date;
                DateTime endDate = lastMovement.Date;
                // Hours before midnight count as holiday work only when the previous day is a
                // holiday; otherwise this part is skipped.
                if (dayBeforeIsHoliday && startDate < date.Date && startDate < schedule.StartEntryHourDate)
                {
                    // The outer condition already requires a schedule, so this test always passes
                    // here.
                    if (schedule.EmployeeHasSchedule)
                    {
                        for (int i = 0; i < todayTimeMovementsList.Count; i++)
                        {
                            MovementDto mov = todayTimeMovementsList[i];
                            DateTime movDate = mov.Date;
                            if (movDate < schedule.StartEntryHourDate && SharedUtils.IsEntryMovement(mov.MovimentType, consultingTable: false) && i + 1 < todayTimeMovementsList.Count)
                            {
                                DateTime nextMoveDate = todayTimeMovementsList[i + 1].Date;
                                // Clips at date as in the day-off block, so only the previous
                                // day's portion is measured.
                                if (nextMoveDate > date)
                                {
                                    nextMoveDate = date;
                                }
                                decimal time = Math.Round((decimal)(nextMoveDate - movDate).TotalHours, 2);
                                if (time > 0)
                                {
                                    if (time > extraHoursToAdd)
                                    {
                                        time = extraHoursToAdd;
                                    }
                                    // Unlike the day-off path, holiday hours are booked against
                                    // date, not against the schedule's date.
                                    AddExtraHoursDto(idEmployees, date, date, time, festive.IdTypeExtraHours, festive.IdTypeExtraHoursByCountry);
                                    extraHoursToAdd -= time;
                                    if (extraHoursToAdd <= 0)
                                    {
                                        return; // Todas as extra hours foram registadas
                                    }
                                }
                            }
                        }
                    }
                }
                // The after-midnight part counts as holiday work only when the following day is a
                // holiday.
                if (dayAfterIsHoliday && endDate > date.Date.AddDays(1).AddSeconds(-1) && endDate > schedule.StopExitHourDate)
                {
                    DateTime limitForDayToGoHome = date.AddDays(1);
                    ScheduleDto schedulePart2 = GetScheduleFromDate(idEmployees, limitForDayToGoHome);
                    // Reads the following day's schedule; the hours are booked as holiday only
                    // when no schedule exists for that day.
                    if (!schedulePart2.EmployeeHasSchedule)
                    {
                        for (int i = todayTimeMovementsList.Count - 1; i >= 0; i--)
                        {
                            MovementDto mov = todayTimeMovementsList[i];
                            DateTime movDate = mov.Date;
                            if (movDate > schedule.StopExitHourDate && SharedUtils.IsExitMovement(mov.MovimentType, consultingTable: false) && i - 1 >= 0)
                            {
                                // Same pairing and midnight clipping as the day-off loop; example:
                                // 23:30 to 02:00 gives 2.00 hours from midnight.
                                DateTime previousMoveDate = todayTimeMovementsList[i - 1].Date;
                                if (previousMoveDate < limitForDayToGoHome)
                                {
                                    previousMoveDate = limitForDayToGoHome;
                                }
                                decimal time = Math.Round((decimal)(movDate - previousMoveDate).TotalHours, 2);
                                if (time > 0)
                                {
                                    if (time > extraHoursToAdd)
                                    {
                                        time = extraHoursToAdd;
                                    }
                                    AddExtraHoursDto(idEmployees, date, date, time, festive.IdTypeExtraHours, festive.IdTypeExtraHoursByCountry);
                                    extraHoursToAdd -= time;
                                    if (extraHoursToAdd <= 0)
                                    {
                                        return; // Todas as extra hours foram registadas
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // A holiday can send all remaining hours to one type; Sunday and Saturday are checked
            // only on days that are not holidays.
            if (isHoliday)
            {
                // Equivalent to: the holiday type exists and either the "goes normal" setting is
                // off or the employee has no schedule. With the setting on and a schedule present,
                // hours fall through to the normal rules.
                if (festive != null && (_logic.Parameters.ParametersDto.ExtraHoursOnHolidaysGoesNormal == false ||
                    (_logic.Parameters.ParametersDto.ExtraHoursOnHolidaysGoesNormal == true &&
                     !schedule.EmployeeHasSchedule)))
                {
                    if (extraHoursToAdd > 0)
                    {
                        AddExtraHoursDto(idEmployees, date, date, extraHoursToAdd, festive.IdTypeExtraHours, festive.IdTypeExtraHoursByCountry);
                    }
                    return; // Todas as extra hours foram registadas
                }
            }
            else
            {
                // Only Sunday and Saturday have a whole-day type; other weekdays go straight to
                // the period rules.
                DayOfWeek dayOfWeek = date.DayOfWeek;
                if (dayOfWeek == DayOfWeek.Sunday)
                {
                    // Same pattern as holidays: the day type takes everything unless the "goes
                    // normal" setting is on and a schedule exists.
                    if (sunday != null && (!_logic.Parameters.ParametersDto.ExtraHoursOnSundayGoesNormal ||
                        !schedule.EmployeeHasSchedule))
                    {
                        if (extraHoursToAdd > 0)
                        {
                            AddExtraHoursDto(idEmployees, date, date, extraHoursToAdd, sunday.IdTypeExtraHours, sunday.IdTypeExtraHoursByCountry);
                        }
                        return; // Todas as extra hours foram registadas
                    }
                }
                else if (dayOfWeek == DayOfWeek.Saturday)
                {
                    // Saturday mirrors the Sunday rule with its own setting and type.
                    if (saturday != null && (!_logic.Parameters.ParametersDto.ExtraHoursOnSaturdayGoesNormal ||
                        !schedule.EmployeeHasSchedule))
                    {
                        if (extraHoursToAdd > 0)
                        {
                            AddExtraHoursDto(idEmployees, date, date, extraHoursToAdd, saturday.IdTypeExtraHours, saturday.IdTypeExtraHoursByCountry);
                        }
                        return; // Todas as extra hours foram registadas
                    }
                }
            }
            // Verificar se fez extra hours deitando depois do horario no inicio ou a sair mais tarde e cruza com periodos com extra hours diferentes
            if (listTypeExtraHoursByPeriod != null && listTypeExtraHoursByPeriod.Count > 0 && extraHoursToAdd > 0 && todayTimeMovementsList != null && todayTimeMovementsList.Count > 0 && schedule.EmployeeHasSchedule)
            {
                // Sorting by start time makes the earliest period of the clock receive hours first
                // when several overlap a stretch.
                List<TypeExtraHourDto> listByPeriodSorted = listTypeExtraHoursByPeriod.OrderBy(x => x.StartTime).ToList();
                // These use the entry and exit hour dates, not the start and stop windows used by
                // the day-off and holiday blocks.
                DateTime scheduleStart = schedule.EntryHourDate;
                DateTime scheduleEnd = schedule.ExitHourDate;
                if (scheduleEnd == DateTime.MinValue || scheduleEnd < date.Date)
                {
                    scheduleEnd = schedule.ExitHourDate;
                }
                //Preechimento do antes da entrada
                for (int i = 0; i < todayTimeMovementsList.Count - 1; i++)
                {
                    // The loop bound of Count - 1 already keeps i + 1 in range; it stops early
                    // once nothing is left.
                    if (extraHoursToAdd <= 0)
                    {
                        break;
                    }
                    MovementDto mov1 = todayTimeMovementsList[i];
                    DateTime dateMov1 = mov1.Date;
                    // Looks for an entry before the scheduled start; only a directly following
                    // exit closes the stretch, so entry followed by entry is ignored.
                    if (dateMov1 < scheduleStart && SharedUtils.IsEntryMovement(mov1.MovimentType, false) && i + 1 < todayTimeMovementsList.Count)
                    {
                        MovementDto mov2 = todayTimeMovementsList[i + 1];
                        DateTime dateMov2 = mov2.Date;
                        if (SharedUtils.IsExitMovement(mov2.MovimentType, false))
                        {
                            // The exit is clipped to the scheduled start so that work inside the
                            // schedule is not counted.
                            if (dateMov2 > scheduleStart)
                            {
                                dateMov2 = scheduleStart;
                            }
                            decimal totalHours = Math.Round((decimal)(dateMov2 - dateMov1).TotalHours, 2);
                            if (totalHours > 0)
                            {
                                // remainingAdd caps this stretch at the smaller of its length and
                                // what is still left overall.
                                decimal remainingAdd = totalHours < extraHoursToAdd ? totalHours : extraHoursToAdd;
                                foreach (TypeExtraHourDto item in listByPeriodSorted)
                                {
                                    if (remainingAdd <= 0)
                                    {
                                        break;
                                    }
                                    // Each period is anchored on the processed calendar day using
                                    // only the time of day of its start and end.
                                    DateTime startPeriod = date.Date.Add(item.StartTime.TimeOfDay);
                                    DateTime endPeriod = date.Date.Add(item.EndTime.TimeOfDay);
                                    // A period whose end is not after its start is read as
                                    // crossing midnight; example: 22:00 to 06:00 becomes 22:00 on
                                    // date to 06:00 the next day.
                                    if (endPeriod <= startPeriod)
                                    {
                                        endPeriod = endPeriod.AddDays(1);
                                    }
                                    // Overlap of the stretch and the period. Example: stretch
                                    // 05:00 to 08:00 and period 00:00 to 06:00 overlap 05:00 to
                                    // 06:00, which gives 1.00 hour.
                                    DateTime intervalStart = dateMov1 > startPeriod ? dateMov1 : startPeriod;
                                    DateTime intervalEnd = dateMov2 < endPeriod ? dateMov2 : endPeriod;
                                    if (intervalStart < intervalEnd)
                                    {
                                        decimal hourTotalInterval = Math.Round((decimal)(intervalEnd - intervalStart).TotalHours, 2);
                                        if (hourTotalInterval > 0)
                                        {
                                            decimal add = hourTotalInterval < remainingAdd ? hourTotalInterval : remainingAdd;
                                            if (add > 0)
                                            {
                                                AddExtraHoursDto(idEmployees, date, date, add, item.IdTypeExtraHours, item.IdTypeExtraHoursByCountry);
                                                remainingAdd -= add;
                                                // Both the stretch budget and the overall total go
                                                // down. Parts of a stretch not covered by any period
                                                // stay in the total for later rules.
                                                extraHoursToAdd -= add;
                                                if (extraHoursToAdd <= 0)
                                                {
                                                    extraHoursToAdd = 0;
                                                    return;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                //Preechimento do depois da saida
                for (int i = todayTimeMovementsList.Count - 1; i >= 0; i--)
                {
                    // Mirror pass for work after the scheduled end, walking from the last movement
                    // backward.
                    if (extraHoursToAdd <= 0)
                    {
                        break;
                    }
                    MovementDto mov1 = todayTimeMovementsList[i];
                    DateTime dateMov1 = mov1.Date;
                    // An exit after the scheduled end is paired with the movement before it, which
                    // must be an entry.
                    if (dateMov1 > scheduleEnd && SharedUtils.IsExitMovement(mov1.MovimentType, false) && i - 1 >= 0)
                    {
                        MovementDto mov2 = todayTimeMovementsList[i - 1];
                        DateTime dateMov2 = mov2.Date;
                        if (SharedUtils.IsEntryMovement(mov2.MovimentType, false))
                        {
                            // The entry is raised to the scheduled end so that only time past the
                            // schedule counts.
                            if (dateMov2 < scheduleEnd)
                            {
                                dateMov2 = scheduleEnd;
                            }
                            decimal totalHours = Math.Round((decimal)(dateMov1 - dateMov2).TotalHours, 2);
                            if (totalHours > 0)
                            {
                                // Same budget and period overlap as the earlier pass, with the
                                // entry as the stretch start and the exit as its end.
                                decimal remainingAdd = totalHours < extraHoursToAdd ? totalHours : extraHoursToAdd;
                                foreach (TypeExtraHourDto item in listByPeriodSorted)
                                {
                                    if (remainingAdd <= 0)
                                    {
                                        break;
                                    }
                                    DateTime startPeriod = date.Date.Add(item.StartTime.TimeOfDay);
                                    DateTime endPeriod = date.Date.Add(item.EndTime.TimeOfDay);
                                    if (endPeriod <= startPeriod)
                                    {
                                        endPeriod = endPeriod.AddDays(1);
                                    }
                                    DateTime intervalStart = dateMov2 > startPeriod ? dateMov2 : startPeriod;
                                    DateTime intervalEnd = dateMov1 < endPeriod ? dateMov1 : endPeriod;
                                    if (intervalStart < intervalEnd)
                                    {
                                        decimal hourTotalInterval = Math.Round((decimal)(intervalEnd - intervalStart).TotalHours, 2);
                                        if (hourTotalInterval > 0)
                                        {
                                            decimal add = hourTotalInterval < remainingAdd ? hourTotalInterval : remainingAdd;
                                            if (add > 0)
                                            {
                                                AddExtraHoursDto(idEmployees, date, date, add, item.IdTypeExtraHours, item.IdTypeExtraHoursByCountry);
                                                remainingAdd -= add;
                                                extraHoursToAdd -= add;
                                                if (extraHoursToAdd <= 0)
                                                {
                                                    extraHoursToAdd = 0;
                                                    return;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // If the periods used up everything, nothing reaches the limit or tier rules.
                if (extraHoursToAdd <= 0)
                {
                    return;
                }
            }

            if (untilLimit != null)
            {
                // NumberHours is the monthly cap for this type; zero or less disables the rule.
                int numberHours = untilLimit.NumberHours;
                if (numberHours > 0)
                {
                    decimal sumExtraHoursUntil = 0;
                    // The counting month starts on the configured day. Example: first day 21 and
                    // date of 10 March gives 21 March, which is after date, so the start moves
                    // back to 21 February.
                    DateTime startCountExtraHours = new DateTime(date.Year, date.Month, _logic.Parameters.ParametersDto.FirstDayOfProcessingExtraHoursUntilAndAfterLimit);
                    if (startCountExtraHours > date)
                    {
                        startCountExtraHours = startCountExtraHours.AddMonths(-1);
                    }
                    // Reads stored extra hours from the period start up to one second before the
                    // processed day; the fixed id string is passed through as shown.
                    DataTable dtExtraHours = _logic.DbMethods.GetEmployeeDatePeriodExtraHours(idEmployees.ToString(), startCountExtraHours, date.Date.AddSeconds(-1), "20bc091b-dfce-43d9-b09d-d45a989ff211");
                    for (int i = 0; i < dtExtraHours.Rows.Count; i++)
                    {
                        sumExtraHoursUntil += SharedUtils.GetDecimal(dtExtraHours.Rows[i]["quantity"], 0);
                        // The sum is rounded after each row, so it stays at two decimals
                        // throughout.
                        sumExtraHoursUntil = Math.Round(sumExtraHoursUntil, 2);
                    }
                    if (sumExtraHoursUntil < numberHours)
                    {
                        // Example: cap 10, already 8.5, and 3 left to book gives 1.5 at the capped
                        // type. The other 1.5 continues to the next rules.
                        if (sumExtraHoursUntil + extraHoursToAdd > numberHours)
                        {
                            decimal hourstToAdd = numberHours - sumExtraHoursUntil;
                            if (hourstToAdd > 0)
                            {
                                AddExtraHoursDto(idEmployees, date, date, hourstToAdd, untilLimit.IdTypeExtraHours, untilLimit.IdTypeExtraHoursByCountry);
                            }
                            extraHoursToAdd = extraHoursToAdd - hourstToAdd;
                        }
                        else
                        {
                            // When everything fits under the cap, the whole remainder goes to the
                            // capped type.
                            if (extraHoursToAdd > 0)
                            {
                                AddExtraHoursDto(idEmployees, date, date, extraHoursToAdd, untilLimit.IdTypeExtraHours, untilLimit.IdTypeExtraHoursByCountry);
                            }
                            return; // Todas as extra hours foram registadas
                        }
                    }
                }
            }

            if (afterLimit != null)
            {
                // Uses the same counting month as above, but the rule fires only once the stored
                // total has reached the cap.
                int numberHours = afterLimit.NumberHours;
                if (numberHours > 0)
                {
                    double sumExtraHoursLimite = 0.0;
                    DateTime startCountExtraHours = new DateTime(date.Year, date.Month, _logic.Parameters.ParametersDto.FirstDayOfProcessingExtraHoursUntilAndAfterLimit);
                    if (startCountExtraHours > date)
                    {
                        startCountExtraHours = startCountExtraHours.AddMonths(-1);
                    }
                    // This query ends at date itself rather than one second before the day, and
                    // sums as double instead of decimal.
                    DataTable dtExtraHours = _logic.DbMethods.GetEmployeeDatePeriodExtraHours(idEmployees.ToString(), startCountExtraHours, date, "20bc091b-dfce-43d9-b09d-d45a989ff211");
                    for (int i = 0; i < dtExtraHours.Rows.Count; i++)
                    {
                        sumExtraHoursLimite += SharedUtils.GetDouble(dtExtraHours.Rows[i]["quantity"], 0);
                        sumExtraHoursLimite = Math.Round(sumExtraHoursLimite, 2);
                    }
                    // Example: cap 10 with 10.25 already stored sends every remaining hour to the
                    // after-limit type.
                    if (sumExtraHoursLimite >= numberHours)
                    {
                        if (extraHoursToAdd > 0)
                        {
                            AddExtraHoursDto(idEmployees, date, date, extraHoursToAdd, afterLimit.IdTypeExtraHours, afterLimit.IdTypeExtraHoursByCountry);
                        }
                        return; // Todas as extra hours foram registadas
                    }
                }
            }

            // Night types are checked before the day tiers, so night hours never feed second or
            // third while a night type takes them. Night hours beyond those still left were placed
            // above and are not booked again.
            nightExtraHours = Math.Min(nightExtraHours, extraHoursToAdd);
            // Remembers the night amount before the tiers so the hours taken by night types can be
            // subtracted from the total afterwards.
            decimal nightBeforeRules = nightExtraHours;
            if (nightExtraHours > 0)
            {
                if (night != null || firstNight != null || secondNight != null)
                {
                    // With no day hours, the first night hour goes to the first-night type and
                    // anything past one hour to the second-night type. Example: 2.5 night hours
                    // gives 1.5 second-night and 1 first-night.
                    if (dayExtraHours == 0)
                    {
                        // If the second-night type is missing, all night hours reach the
                        // first-night check below.
                        if (nightExtraHours > 1 && secondNight != null)
                        {
                            decimal toAdd = nightExtraHours - 1;
                            if (toAdd > 0)
                            {
                                AddExtraHoursDto(idEmployees, date, date, toAdd, secondNight.IdTypeExtraHours, secondNight.IdTypeExtraHoursByCountry);
                            }
                            nightExtraHours -= toAdd;
                        }
                        if (nightExtraHours > 0)
                        {
                            if (firstNight != null)
                            {
                                AddExtraHoursDto(idEmployees, date, date, nightExtraHours, firstNight.IdTypeExtraHours, firstNight.IdTypeExtraHoursByCountry);
                                nightExtraHours = 0;
                            }
                        }
                    }
                    else
                    {
                        // With day hours present, the one-hour threshold is measured on day and
                        // night combined, so day hours use up part of the first hour.
                        if (nightExtraHours + dayExtraHours > 1)
                        {
                            if (secondNight != null)
                            {
                                // Example: day 0.5 and night 2 gives 1.5 to second-night, leaving
                                // 0.5 night.
                                decimal toAdd = nightExtraHours + dayExtraHours - 1;
                                if (toAdd > 0)
                                {
                                    AddExtraHoursDto(idEmployees, date, date, toAdd, secondNight.IdTypeExtraHours, secondNight.IdTypeExtraHoursByCountry);
                                }
                                nightExtraHours -= toAdd;
                            }
                        }
                        if (nightExtraHours > 0 && firstNight != null && dayExtraHours < 1)
                        {
                            // The first-night share fills only what day hours left of the first
                            // hour; in the example, min(1 - 0.5, 0.5) books 0.5.
                            decimal toAdd = Math.Min(1 - dayExtraHours, nightExtraHours);
                            AddExtraHoursDto(idEmployees, date, date, toAdd, firstNight.IdTypeExtraHours, firstNight.IdTypeExtraHoursByCountry);
                            nightExtraHours -= toAdd;
                        }
                    }
                    // Night hours that no tier took go to the plain night type when it exists;
                    // otherwise they stay unbooked and stay in the running total.
                    if (nightExtraHours > 0)
                    {
                        if (night != null)
                        {
                            AddExtraHoursDto(idEmployees, date, date, nightExtraHours, night.IdTypeExtraHours, night.IdTypeExtraHoursByCountry);
                            nightExtraHours = 0;
                        }
                    }
                }
                
            }

            // The hours still left are reduced by the night hours that a night type took, so only
            // unplaced hours reach the tiers below. For example, day
            // 1.5 with all night hours placed gives 1.5.
            extraHoursToAdd -= nightBeforeRules - nightExtraHours;

            // Hourly tiers apply from the top down. Example: 3.25 left gives 1.25 to third, then 1
            // to second, and leaves 1.
            if (extraHoursToAdd > 2 && third != null)
            {
                decimal toAdd = extraHoursToAdd - 2;
                if (toAdd > 0)
                {
                    AddExtraHoursDto(idEmployees, date, date, toAdd, third.IdTypeExtraHours, third.IdTypeExtraHoursByCountry);
                }
                extraHoursToAdd -= toAdd; 
            }
            // Anything above one hour goes to the second tier, leaving at most one hour for the
            // day, first or default types.
            if (extraHoursToAdd > 1 && second != null)
            {
                decimal toAdd = extraHoursToAdd - 1;
                if (toAdd > 0)
                {
                    AddExtraHoursDto(idEmployees, date, date, toAdd, second.IdTypeExtraHours, second.IdTypeExtraHoursByCountry);
                }
                extraHoursToAdd -= toAdd;
            }
            if (day != null)
            {
                try
                {
                    // With the day type configured and no movements, the method ends here, so the
                    // first and default types are not reached.
                    if (todayTimeMovementsList == null || todayTimeMovementsList.Count == 0)
                    {
                        return;
                    }
                    MovementDto lastMoveOfDay = todayTimeMovementsList[todayTimeMovementsList.Count - 1];
                    // The last movement time is taken with seconds handled according to the
                    // IgnoreSecondsOfMovements setting.
                    DateTime lastMove = SharedUtils.GetCorrectMovementDate(_logic.Parameters.ParametersDto.IgnoreSecondsOfMovements, lastMoveOfDay);
                    DateTime end_day = new DateTime(date.Year, date.Month, date.Day);
                    // The day/night cut-off is the processed day at the employee's
                    // ExtraHourNightShift time of day.
                    end_day = end_day.Add(employeeParameters.ExtraHourNightShift.TimeOfDay);
                    // If work ended by the cut-off, all remaining hours count as day hours.
                    if (lastMove <= end_day)
                    {
                        if (extraHoursToAdd > 0)
                        {
                            AddExtraHoursDto(idEmployees, date, date, extraHoursToAdd, day.IdTypeExtraHours, day.IdTypeExtraHoursByCountry);
                        }
                        return; // Todas as extra hours foram registadas
                    }
                    TimeSpan difference_ticks = lastMove - end_day;
                    // The time past the cut-off is kept out of the day type. Example: 1 hour left,
                    // cut-off 22:00 and last movement 22:30 gives 0.5 day. The other 0.5 goes on
                    // to the first or default type.
                    decimal diff = extraHoursToAdd - Math.Round((decimal)difference_ticks.TotalHours, 2);
                    if (diff > 0)
                    {
                        AddExtraHoursDto(idEmployees, date, date, diff, day.IdTypeExtraHours, day.IdTypeExtraHoursByCountry);
                        extraHoursToAdd -= diff;
                    }
                }
                catch (Exception ex)
                {
                    // Any error here is only logged at debug level; the method then continues with
                    // whatever was left.
                    Log.Debug((_logic.UseCloud ? _logic.ClientId + " " : "") + "Error process daily extra hours: " + ex.Message, ex);
                }
            }

            // When the first-tier type exists, it takes the remainder and the default type is
            // never used.
            if (first != null)
            {
                if (extraHoursToAdd > 0)
                {
                    AddExtraHoursDto(idEmployees, date, date, extraHoursToAdd, first.IdTypeExtraHours, first.IdTypeExtraHoursByCountry);
                }
                return; // Todas as extra hours foram registadas
            }
            // The default type is the last destination for the remainder.
            if (normal != null)
            {
                if (extraHoursToAdd > 0)
                {
                    AddExtraHoursDto(idEmployees, date, date, extraHoursToAdd, normal.IdTypeExtraHours, normal.IdTypeExtraHoursByCountry);
                }
                return; // Todas as extra hours foram registadas
            }
            // Reached only when neither the first nor the default type exists; the hours still
            // left are logged and not booked.
            Log.Debug((_logic.UseCloud ? _logic.ClientId + " " : "") + "There are " + extraHoursToAdd + " extraHours that not be contabelized for employee " + idEmployees + " on day " + Utils.DateTimeToString(date) + "!");
        }
    }
}
