using System;
using System.Collections.Generic;
using System.Linq;
using time.track.logic.Dtos;
using time.track.utils;

namespace time.track.logic
{
    /// <summary>Core members the other Core parts call that none of them defines.</summary>
    public partial class Core
    {
        public Core(Logic logic)
        {
            _logic = logic;
        }

        /// <summary>
        /// The day's schedule, keyed by day: the approved schedule change (a swap between employees included) of that day,
        /// else the employee's AI (or manually planned) schedule, else his month plan's, else the no-schedule day.
        /// </summary>
        public Dictionary<DateTime, ScheduleDto> GetSchedulesDictionary(Guid idEmployees, DateTime startDate, DateTime endDate,
            List<EmployeeProfileSchedulesDto> scheduleProfile = null, List<ScheduleChangeDto> schedulesChanged = null, List<EmployeeScaleServiceDto> scales = null,
            List<AbsenceWithReasonDto> absences = null, List<VacationDto> vacations = null, List<ScheduleChangeRequestDto> scheduleStatus = null, List<AiScheduleDto> aiSchedules = null)
        {
            var schedules = _logic.AuxiliarTables.Schedules ?? _logic.Database.GenericRepository.GetAll<ScheduleDto>().ToList();
            var employeeIds = new List<Guid> { idEmployees };
            aiSchedules = (aiSchedules ?? _logic.Database.GetAiSchedulesByEmployee(employeeIds)).Where(x => x.IdEmployee == idEmployees).ToList();
            scheduleProfile = (scheduleProfile ?? _logic.Database.GetEmployeeProfileSchedulesListDto(employeeIds, startDate.Date, endDate)).Where(x => x.EmployeeProfile.IdEmployee == idEmployees).ToList();
            schedulesChanged = (schedulesChanged ?? _logic.Database.GetScheduleChangeListDto(employeeIds, startDate.Date, endDate))
                .Where(x => x.IdEmployee == idEmployees && x.Status == 1 && x.IdScheduleAfter.HasValue).OrderBy(x => x.CreatedAt).ToList();
            var result = new Dictionary<DateTime, ScheduleDto>();
            for (var day = startDate.Date; day <= endDate; day = day.AddDays(1))
            {
                Guid idSchedule = schedulesChanged.LastOrDefault(x => x.Date.Date == day)?.IdScheduleAfter
                    ?? aiSchedules.FirstOrDefault(x => x.Date.Date == day)?.IdSchedule
                    ?? scheduleProfile.FirstOrDefault(x => x.EmployeeProfile.DataInit.Date <= day && x.EmployeeProfile.DataEnd.Date >= day
                        && x.ProfileMonthSchedule.Year == day.Year && x.ProfileMonthSchedule.Month == day.Month)?.MonthSchedule.GetDaySchedule(day.Day)
                    ?? Oids.idSchedules;
                var schedule = schedules.FirstOrDefault(x => x.IdSchedules == idSchedule);
                if (schedule != null)
                    result[day] = ScheduleOfDay(schedule, day);
            }
            return result;
        }

        /// <summary>A copy of the schedule placed on a day: its hours as dates of that day (exit on the next day when it is before the entry).</summary>
        private static ScheduleDto ScheduleOfDay(ScheduleDto schedule, DateTime day)
        {
            var copy = new ScheduleDto();
            foreach (var property in typeof(ScheduleDto).GetProperties().Where(p => p.CanRead && p.CanWrite))
                property.SetValue(copy, property.GetValue(schedule));
            copy.Date = day;
            copy.EmployeeHasSchedule = schedule.IdSchedules != Oids.idSchedules;
            copy.EntryHourDate = day + schedule.EntryHour.TimeOfDay;
            copy.StartEntryHourDate = day + schedule.StartEntryHour.TimeOfDay;
            copy.ExitHourDate = day + schedule.ExitHour.TimeOfDay;
            if (copy.ExitHourDate < copy.EntryHourDate)
                copy.ExitHourDate = copy.ExitHourDate.AddDays(1);
            copy.StopExitHourDate = copy.ExitHourDate.Date + schedule.StopExitHour.TimeOfDay;
            if (copy.StopExitHourDate < copy.ExitHourDate)
                copy.StopExitHourDate = copy.StopExitHourDate.AddDays(1);
            copy.StartOfDay = schedule.StartPreviousDay ? day.AddDays(-1) + schedule.HourToChangeDay.TimeOfDay : day + schedule.HourToChangeDay.TimeOfDay;
            copy.EndOfDay = copy.StartOfDay.AddDays(1).AddSeconds(-1);
            return copy;
        }

        /// <summary>A day is locked once its work resume is closed.</summary>
        public bool CheckIfDayIsLocked(WorkResumeDto workResume, Guid idEmployee, DateTime date)
        {
            workResume ??= _logic.Database.GetWorkResumeListDto(new List<Guid> { idEmployee }, date.Date, date.GetEndDay()).FirstOrDefault();
            return workResume?.Closed == true;
        }

        /// <summary>The employee's own parameters (rows of EmployeesParameters), the defaults where he has none.</summary>
        public EmployeeParameterSettings GetEmployeeParametersDto(EmployeeDto employee)
        {
            var settings = new EmployeeParameterSettings();
            if (employee != null)
                Parameters.Apply(settings, _logic.Database.GenericRepository.QueryCustom<Parameters.ParameterRow>(
                    "SELECT name AS Name, value AS Value FROM EmployeesParameters WHERE idEmployee = @IdEmployee", new { IdEmployee = employee.IdEmployees }));
            return settings;
        }

        /// <summary>Extra time as hours with two decimals; none when not positive.</summary>
        public decimal GetExtraHours(TimeSpan extraHours) => extraHours > TimeSpan.Zero ? Math.Round((decimal)extraHours.TotalHours, 2) : 0;

        /// <summary>Splits the extra hours, taken as the time before the day's last movement, into day and night hours (night from ExtraHourNightShift to ExtraHourNightShiftEnd).</summary>
        public (decimal, decimal) GetExtraHoursDayAndNight(decimal extraHours, List<MovementDto> todayTimeMovementsList, ScheduleDto schedule, EmployeeParameterSettings employeeParameters)
        {
            if (extraHours <= 0 || todayTimeMovementsList == null || todayTimeMovementsList.Count == 0 || employeeParameters == null)
                return (extraHours, 0);
            DateTime end = todayTimeMovementsList.Max(x => x.Date);
            DateTime start = end.AddHours((double)-extraHours);
            decimal night = 0;
            for (var day = start.Date.AddDays(-1); day <= end.Date; day = day.AddDays(1))
            {
                DateTime nightStart = day + employeeParameters.ExtraHourNightShift.TimeOfDay;
                DateTime nightEnd = day + employeeParameters.ExtraHourNightShiftEnd.TimeOfDay;
                if (nightEnd <= nightStart) nightEnd = nightEnd.AddDays(1);
                var overlap = (end < nightEnd ? end : nightEnd) - (start > nightStart ? start : nightStart);
                if (overlap > TimeSpan.Zero) night += (decimal)overlap.TotalHours;
            }
            night = Math.Min(Math.Round(night, 2), extraHours);
            return (extraHours - night, night);
        }

        /// <summary>Minutes of hour package of the month: the approved (manual or computed) totals, capped by the month maximum (and the negative maximum).</summary>
        public int GetTotalHourPackage(EmployeeDto employeeDto, DateTime date, List<HourPackageResumeDto> hourPackageResumeList, int maxMonthMinutes, int maxMonthPass, int maxQuarterPass, int maxMonthMinutesNegative)
        {
            int total = (int)(hourPackageResumeList ?? new List<HourPackageResumeDto>())
                .Where(x => x.IdEmployee == employeeDto.IdEmployees && x.Year == date.Year && x.Month == date.Month && x.Approved)
                .Sum(x => x.Manual ? x.TotalManual : x.Total);
            if (maxMonthMinutes > 0 && total > maxMonthMinutes) total = maxMonthMinutes;
            if (maxMonthMinutesNegative > 0 && total < -maxMonthMinutesNegative) total = -maxMonthMinutesNegative;
            return total;
        }

        /// <summary>
        /// Writes the day's hour package (HourPackageResume, in minutes): worked time beyond the expected time, less the
        /// absences the package covers; a manual or locked day is kept as it is.
        /// </summary>
        public bool ResumePackageHours(DateTime date, EmployeeDto employeeDto, ScheduleDto scheduleDto, WorkResumeDto workResume, EmployeeParameterSettings employeeParameterSettings, List<AbsenceWithReasonDto> absencesWithReason)
        {
            if (employeeDto == null || workResume == null || employeeParameterSettings == null || !employeeParameterSettings.HoursPackage)
                return false;
            var existing = _logic.Database.GetHourPackageResumeListDto(new List<Guid> { employeeDto.IdEmployees }, date.Date, date.GetEndDay()).FirstOrDefault();
            if (existing != null && (existing.Manual || existing.Locked))
                return false;
            double minutes = (workResume.EfectiveWorkHours - SharedUtils.GetMinimunDate()).TotalMinutes - (workResume.MinWorkHours - SharedUtils.GetMinimunDate()).TotalMinutes;
            minutes -= (absencesWithReason ?? new List<AbsenceWithReasonDto>()).Where(a => a.Reason != null && a.Reason.DiscountFromPackageHours != 0)
                .Sum(a => a.Absence.Hours * 60 + a.Absence.Minutes);
            if (minutes < 0 && !employeeParameterSettings.HoursPackageNegativeValues)
                minutes = 0;
            if (employeeParameterSettings.HourPackageMaxDayMinutes > 0)
                minutes = Math.Min(minutes, employeeParameterSettings.HourPackageMaxDayMinutes);
            var resume = existing ?? new HourPackageResumeDto { IdEmployee = employeeDto.IdEmployees, Date = date.Date, Month = date.Month, Year = date.Year, IdTypeHourPackageReal = Oids.idTypeHoursPackageRealPackageHours };
            resume.Total = (float)minutes;
            resume.Approved = employeeParameterSettings.HoursPackageAutomaticallyApproved;
            return existing == null ? _logic.Database.GenericRepository.Insert(resume) : _logic.Database.GenericRepository.Update(resume);
        }

        /// <summary>Whether approvals of this type go by levels; for tracking requests the employee requests go by levels too.</summary>
        public bool IsApprovalByLevelsRequired(string type, bool trackingRequest)
        {
            var parameters = _logic.Parameters.ParametersDto;
            if (!parameters.ApprovalByLevels)
                return false;
            switch (type)
            {
                case "vacations": return parameters.ApprovalByLevelsVacations;
                case "absences": return parameters.ApprovalByLevelsAbsences;
                case "moviments": return parameters.ApprovalByLevelsMoviments;
                case "extraHours": return parameters.ApprovalByLevelsExtraHours;
                default: return trackingRequest;
            }
        }

        /// <summary>Queues the alert of this type for the employee (table AlertsToSend) when an active alert of the type exists.</summary>
        public void NeedToSendAlert(Guid idEmployee, Guid idAlertType, DateTime date, string value1, string value2, string value3, string value4, string value5,
            Guid idGeneral, string status, string url, string listOfDates, string portalUrl, string module)
        {
            var repository = _logic.Database.GenericRepository;
            if (!repository.QueryCustom<AlertDto>("SELECT * FROM Alerts WHERE deletedAt IS NULL AND active = 1 AND idAlertType = @IdAlertType", new { IdAlertType = idAlertType }).Any())
                return;
            repository.Execute(@"INSERT INTO AlertsToSend (idAlertsToSend, idAlertType, idEmployee, date, idGeneral, status, url, description, module, createdAt)
                VALUES (@Id, @IdAlertType, @IdEmployee, @Date, @IdGeneral, @Status, @Url, @Description, @Module, GETDATE())",
                new { Id = Guid.NewGuid(), IdAlertType = idAlertType, IdEmployee = idEmployee, Date = date, IdGeneral = idGeneral, Status = status,
                    Url = portalUrl + url, Description = string.Join(" ", new[] { value1, value2, value3, value4, value5, listOfDates }.Where(x => !string.IsNullOrEmpty(x))), Module = module });
        }

        /// <summary>Asks for the employee's day to be recalculated (a row of RecalcRequests for the calculation service).</summary>
        public void RecalcData(Guid idEmployee, DateTime date, bool fromMovement = false)
        {
            _logic.Database.GenericRepository.Execute("INSERT INTO RecalcRequests (idRecalcRequests, idEmployee, date, fromMovement, createdAt) VALUES (@Id, @IdEmployee, @Date, @FromMovement, GETDATE())",
                new { Id = Guid.NewGuid(), IdEmployee = idEmployee, Date = date.Date, FromMovement = fromMovement });
        }

        /// <summary>Whether the day is a holiday (table Holidays).</summary>
        public bool VerifyHolidays(DateTime date, Guid idEmployee)
        {
            return _logic.Database.GenericRepository.QueryCustom<int>("SELECT COUNT(*) FROM Holidays WHERE deletedAt IS NULL AND date = @Date", new { Date = date.Date }).First() > 0;
        }

        public bool VerifyHolidays(DateTime date, string idEmployee) => VerifyHolidays(date, Guid.TryParse(idEmployee, out Guid id) ? id : Guid.Empty);

        /// <summary>Whether the employee has approved vacations on the day, and the days of that vacation.</summary>
        public bool IsEmployeeOnVacations(string idEmployee, DateTime date, out int vacationDays)
        {
            var vacation = _logic.Database.GetVacationListDto(new List<Guid> { Guid.Parse(idEmployee) }, date.Date, date.GetEndDay(), 1)
                .FirstOrDefault(x => x.StartDate.Date <= date.Date && x.EndDate.Date >= date.Date);
            vacationDays = vacation == null ? 0 : (int)Math.Ceiling(vacation.NumberDays);
            return vacation != null;
        }

        /// <summary>Records extra hours of a type for the employee's period (table ExtraHours).</summary>
        public void AddExtraHoursDto(Guid idEmployee, DateTime startDate, DateTime endDate, decimal quantity, Guid idTypeExtraHours, Guid? idTypeExtraHoursByCountry)
        {
            _logic.Database.GenericRepository.Execute(@"INSERT INTO ExtraHours (idExtraHours, idEmployee, startDate, endDate, quantity, idTypeExtraHours, idTypeExtraHoursByCountry, createdAt)
                VALUES (@Id, @IdEmployee, @StartDate, @EndDate, @Quantity, @IdTypeExtraHours, @IdTypeExtraHoursByCountry, GETDATE())",
                new { Id = Guid.NewGuid(), IdEmployee = idEmployee, StartDate = startDate, EndDate = endDate, Quantity = quantity, IdTypeExtraHours = idTypeExtraHours, IdTypeExtraHoursByCountry = idTypeExtraHoursByCountry });
        }

        /// <summary>Leaves a new movement unapproved when it passes the number of movements a day the employee's parameters allow.</summary>
        public void CheckMovementsParametersDto(List<MovementDto> dayMovements, MovementDto movement, ScheduleDto schedule)
        {
            if (movement == null || dayMovements == null)
                return;
            var parameters = GetEmployeeParametersDto(_logic.Database.GetEmployeeDto(movement.IdEmployee));
            int allowed = parameters.OneMoveADay ? 1 : parameters.TwoMovesADay ? 2 : parameters.FourMovesADay ? 4 : int.MaxValue;
            if (dayMovements.Count > allowed && movement.Approved)
            {
                movement.Approved = false;
                _logic.Database.UpdateMovementDto(movement);
            }
        }

        /// <summary>Writes a system audit row in the four languages.</summary>
        public void addSystemAudit(string idType, string descriptionPT, string descriptionEN, string descriptionFR, string descriptionES, string idUser, string source)
        {
            _logic.Database.GenericRepository.Execute(@"INSERT INTO SystemAudit (idSystemAudit, idType, descriptionPT, descriptionEN, descriptionFR, descriptionES, idUser, source, date)
                VALUES (@Id, @IdType, @PT, @EN, @FR, @ES, @IdUser, @Source, GETDATE())",
                new { Id = Guid.NewGuid(), IdType = idType, PT = descriptionPT, EN = descriptionEN, FR = descriptionFR, ES = descriptionES, IdUser = idUser, Source = source });
        }

        /// <summary>Colour of a scale cell marked "H- " (holiday) or "F- " (vacation): back colour when background, else text colour; black otherwise.</summary>
        public System.Drawing.Color GetColorForCell(string cellText, bool background)
        {
            var p = _logic.Parameters.ParametersDto;
            string html = cellText.StartsWith("H- ") ? (background ? p.HolidaysBackColor : p.HolidaysTextColor)
                : cellText.StartsWith("F- ") ? (background ? p.VacationsBackColor : p.VacationsTextColor) : null;
            return html == null ? System.Drawing.Color.Black : System.Drawing.ColorTranslator.FromHtml(html);
        }
    }
}
