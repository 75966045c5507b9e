using System;
using time.track.logic.Dtos;
using System.Collections.Generic;
using System.Linq;
using time.track.resources.Resources.Localization;
using time.track.utils.Enums;
using System.ComponentModel;
using System.Data;
using System.Collections;
using System.IO;
using Localization = time.track.resources.Resources.Localization;

namespace time.track.logic
{
    public partial class Core
    {
        /// <summary>Sends an alert e-mail to an employee's address; the flags are not used by this form.</summary>
        public bool AddAlertEmailToEmployee(Guid idEmployee, string emailTo, string subject, string body, string attachment, bool flag1, bool flag2, bool flag3) =>
            Utils.SendEmail(_logic, subject, body, emailTo, attachment);

        /// <summary>NeedToSendAlert with a detail (e.g. the reason's name) added to the description.</summary>
        public void NeedToSendAlert(Guid idEmployee, Guid idAlertType, DateTime date, string value1, string value2, string value3, string value4, string value5,
            Guid idGeneral, string status, string url, string listOfDates, string portalUrl, string module, string detail) =>
            NeedToSendAlert(idEmployee, idAlertType, date, value1, value2, value3, value4, value5, idGeneral, status, url, (listOfDates + " " + detail).Trim(), portalUrl, module);

        /// <summary>Queues a command (Oids.idCommands...) with its parameters for the device to fetch.</summary>
        public bool AddCommandsDeviceDto(Guid idDevices, Guid idCommands, string description, string parameters) =>
            _logic.Database.AddCommandsDeviceDto(new CommandsDeviceDto { IdDevices = idDevices, IdCommands = idCommands, Description = description, Parameters = parameters });

        /// <summary>CheckTrackingRequests with ids as text (empty: no approver).</summary>
        public void CheckTrackingRequests(string idGeneral, string type, string idEmployee, bool approved, bool delete, string idEmployeeApproveReject) =>
            CheckTrackingRequests(SharedUtils.GetGuid(idGeneral), type, SharedUtils.GetGuid(idEmployee), approved, delete, SharedUtils.GetGuid(idEmployeeApproveReject));

        /// <summary>Asks for the day of each employee to be recalculated.</summary>
        public void RecalcData(List<Guid> idEmployees, DateTime date, bool fromMovement = false)
        {
            foreach (Guid idEmployee in idEmployees)
                RecalcData(idEmployee, date, fromMovement);
        }

        /// <summary>Writes each of the employee's parameters as a row (name, value) of EmployeesParameters.</summary>
        public void SaveEmployeeParametersDto(EmployeeParameterSettings settings, EmployeeDto employee)
        {
            foreach (var property in typeof(EmployeeParameterSettings).GetProperties())
            {
                var row = new { Id = Guid.NewGuid(), IdEmployee = employee.IdEmployees, Name = property.Name,
                    Value = TypeDescriptor.GetConverter(property.PropertyType).ConvertToInvariantString(property.GetValue(settings)) };
                if (_logic.Database.GenericRepository.Execute("UPDATE EmployeesParameters SET value = @Value WHERE idEmployee = @IdEmployee AND name = @Name", row) == 0)
                    _logic.Database.GenericRepository.Execute("INSERT INTO EmployeesParameters (idEmployeesParameters, idEmployee, name, value) VALUES (@Id, @IdEmployee, @Name, @Value)", row);
            }
        }

        /// <summary>Saves a new (vacation null or IsNew) or edited vacation of the employee for [start, end] unless it overlaps another one.</summary>
        public ResultDto<VacationDto> CheckVacationsToAddOrEdit(VacationDto vacation, Guid idEmployee, DateTime start, DateTime end, Guid idType, string observations, string portalUrl)
        {
            if (start > end)
                return new ResultDto<VacationDto> { ErrorType = ErrorType.Generic, ErrorMessage = Resx.StartingDateMustBePriorToEndDate };
            vacation ??= new VacationDto { IsNew = true };
            var others = _logic.Database.GetVacationListDto(new List<Guid> { idEmployee }, null, null, 0);
            if (others.Any(v => v.IdVacations != vacation.IdVacations && v.StartDate <= end && v.EndDate >= start))
                return new ResultDto<VacationDto> { ErrorType = ErrorType.CustomPanel, ErrorMessage = Resx.VacationsMarked };
            vacation.IdEmployees = idEmployee;
            vacation.StartDate = start;
            vacation.EndDate = end;
            vacation.TypeVacation = idType;
            vacation.Observations = observations;
            vacation.DateOfProccess = DateTime.Now;
            vacation.NumberDays = (end.Date - start.Date).Days + 1;
            bool saved = vacation.IsNew ? _logic.Database.AddVacationDto(vacation) : _logic.Database.UpdateVacationDto(vacation);
            if (!saved)
                return new ResultDto<VacationDto> { ErrorType = ErrorType.Generic, ErrorMessage = Resx.Error };
            vacation.IsNew = false;
            return new ResultDto<VacationDto> { Success = true, Data = vacation };
        }

        /// <summary>
        /// Today's statistics of the enabled employees, stored as a new Statistics row with each list as ';'-joined ids:
        /// on approved vacation or absence today; with today's work resume showing a fault, a late arrival or extra hours;
        /// in (an odd number of today's approved movements) or on a break (an even number); late while in (EmployeesLate)
        /// or late and out now (EmployeesLateOut); the others are in none of these lists.
        /// </summary>
        public void calcStatistics()
        {
            DateTime start = DateTime.Today, end = start.GetEndDay(), none = SharedUtils.GetMinimunDate();
            var ids = _logic.Database.GetAllEmployeeDto().Where(e => e.Enable && e.DeletedAt == null).Select(e => e.IdEmployees).ToList();
            var movements = _logic.Database.GetMovementListDto(ids, start, end).GroupBy(m => m.IdEmployee).ToDictionary(g => g.Key, g => g.Count());
            var resumes = _logic.Database.GetWorkResumeListDto(ids, start, end);
            var isIn = new HashSet<Guid>(movements.Where(m => m.Value % 2 == 1).Select(m => m.Key));
            var late = resumes.Where(r => r.LateTime > none).Select(r => r.IdEmployee).ToList();

            var statistic = new StatisticDto
            {
                IdStatistics = Guid.NewGuid(),
                EmployeesIn = Join(isIn),
                EmployeesOnBreak = Join(movements.Keys.Where(id => !isIn.Contains(id))),
                EmployeesLate = Join(late.Where(isIn.Contains)),
                EmployeesLateOut = Join(late.Where(id => !isIn.Contains(id))),
                EmployeesFault = Join(resumes.Where(r => r.Fault).Select(r => r.IdEmployee)),
                EmployeesExtraHours = Join(resumes.Where(r => r.ExtraHours > none).Select(r => r.IdEmployee)),
                EmployeesVacation = Join(_logic.Database.GetVacationListDto(ids, start, end).Select(v => v.IdEmployees)),
                EmployeesAbsences = Join(_logic.Database.GetAbsencesWithReasonListDto(ids, start, end).Select(a => a.Absence.IdEmployees)),
            };
            var listed = new HashSet<string>(new[] { statistic.EmployeesIn, statistic.EmployeesOnBreak, statistic.EmployeesLateOut, statistic.EmployeesFault,
                statistic.EmployeesExtraHours, statistic.EmployeesVacation, statistic.EmployeesAbsences }.SelectMany(l => l.Split(';')));
            statistic.EmployeesOthers = Join(ids.Where(id => !listed.Contains(id.ToString())));
            _logic.Database.AddStatisticDto(statistic);
        }

        /// <summary>Asks for each day of the range of each employee to be recalculated.</summary>
        public void RecalcData(List<Guid> idEmployees, DateTime startDate, DateTime endDate, bool fromMovement)
        {
            for (DateTime day = startDate.Date; day <= endDate.Date; day = day.AddDays(1))
                RecalcData(idEmployees, day, fromMovement);
        }

        private static string Join(IEnumerable<Guid> ids) => string.Join(";", ids.Distinct());

        /// <summary>Set by RecalcData when it left out days that are validated (closed); the page shows it and clears it.</summary>
        public bool IgnoredRecalc { get; set; }

        /// <summary>
        /// Asks for each day of the range to be recalculated for the listed employees or, when no list is
        /// given, for the employee(s) given as text (one id, or "'id1','id2'"). Validated days are left out. The user
        /// and source a caller may name are not kept: the request row has no place for them.
        /// </summary>
        public void RecalcData(List<Guid> idEmployees, string idEmployee, DateTime startDate, DateTime endDate, bool fromMovement = false, string idUser = null, string source = null)
        {
            var ids = idEmployees ?? idEmployee.Split(',').Select(x => SharedUtils.GetGuid(x.Trim().Trim('\''))).ToList();
            for (DateTime day = startDate.Date; day <= endDate.Date; day = day.AddDays(1))
                foreach (Guid id in ids)
                {
                    if (_logic.Database.CheckIfDayIsLocked(id, day))
                        IgnoredRecalc = true;
                    else
                        RecalcData(id, day, fromMovement);
                }
        }

        /// <summary>Whether the work resume row's day is a holiday: as the row says, or from the holidays when it does not say.</summary>
        public bool GetHolidayFromWorkResume(DataRow workResume, DateTime date, string idEmployee) =>
            workResume["isHoliday"] is bool isHoliday ? isHoliday : VerifyHolidays(date, idEmployee);

        /// <summary>CheckApprovedOrNot with ids as text (not an id: none).</summary>
        public bool CheckApprovedOrNot(string type, string idGeneral, string idEmployeeMakesRequest, string idEmployeeForWichIsRequest, bool automaticApproval, bool insert, bool isToApprove) =>
            CheckApprovedOrNot(type, SharedUtils.GetGuid(idGeneral), SharedUtils.GetGuid(idEmployeeMakesRequest), SharedUtils.GetGuid(idEmployeeForWichIsRequest), automaticApproval, insert, isToApprove);

        /// <summary>AddOrUpdateApprovals with ids as text.</summary>
        public int AddOrUpdateApprovals(string type, string idGeneral, string idEmployeeMakesRequest, string idEmployeeForWichIsRequest, bool approved, bool isToApprove = true) =>
            AddOrUpdateApprovals(type, SharedUtils.GetGuid(idGeneral), SharedUtils.GetGuid(idEmployeeMakesRequest), SharedUtils.GetGuid(idEmployeeForWichIsRequest), approved, isToApprove);

        /// <summary>
        /// NeedToSendAlert with ids as text; the reason (an absence's reason name ...) goes into the alert's
        /// description after the dates.
        /// </summary>
        public void needToSendAlert(string idEmployee, string idAlertType, DateTime date, string value1, string value2, string value3, string value4, string value5,
            string idGeneral, string status, string url, string listOfDates, string portalUrl, string module, string reason = "", int approvalLevel = -1) =>
            NeedToSendAlert(SharedUtils.GetGuid(idEmployee), SharedUtils.GetGuid(idAlertType), date, value1, value2, value3, value4, value5, SharedUtils.GetGuid(idGeneral),
                status, url, string.Join(" ", new[] { listOfDates, reason }.Where(x => !string.IsNullOrEmpty(x))), portalUrl, module);

        /// <summary>
        /// CheckMovementsParametersDto for a movement just written from the portal (employee, date and device
        /// as text): an approved movement is left unapproved when its day has more movements than the employee may make.
        /// </summary>
        public void CheckMovementsParameters(string idEmployee, string workCode, DateTime date, string idDevice, string latitude, string longitude, ScheduleDto schedule, bool approved)
        {
            Guid id = SharedUtils.GetGuid(idEmployee);
            var movement = approved ? _logic.Database.GetMovementDtoByEmployeeAndDate(id, date) : null;
            if (movement == null || movement.Device != SharedUtils.GetGuid(idDevice))
                return;
            schedule = schedule ?? GetScheduleFromDate(idEmployee, date);
            DateTime start = schedule?.StartOfDay ?? date.Date, end = schedule?.EndOfDay ?? SharedUtils.GetEndDay(date);
            CheckMovementsParametersDto(_logic.Database.GetMovementListDto(new List<Guid> { id }, start, end, approvedFilter: 0), movement, schedule);
        }

        /// <summary>CheckApprovedOrNot for a request that already exists (not an insert) and is being approved.</summary>
        public bool CheckApprovedOrNot(string type, Guid idGeneral, Guid idEmployeeMakesRequest, Guid idEmployeeForWichIsRequest, bool automaticApproval) =>
            CheckApprovedOrNot(type, idGeneral, idEmployeeMakesRequest, idEmployeeForWichIsRequest, automaticApproval, false, true);

        /// <summary>
        /// When the employee's parameters ask for it, a rejected movement made before the schedule's entry window
        /// (or after its exit window) is replaced by an approved movement at the schedule's entry (or exit) hour,
        /// so the day keeps its time.
        /// </summary>
        public void CheckRejectedMovementsOutsideScheduleCreateMovementOnSchedule(Guid idEmployee, Guid idMoviments, List<MovementDto> movements)
        {
            var movement = movements?.FirstOrDefault(m => m.IdMoviments == idMoviments);
            var employee = _logic.Database.GetEmployeeDto(idEmployee);
            if (movement == null || employee == null || !GetEmployeeParametersDto(employee).RejectedMovementsOutsideScheduleCreateMovementOnSchedule)
                return;
            var schedule = GetScheduleFromMovementDate(idEmployee, movement.Date);
            if (schedule == null || !schedule.EmployeeHasSchedule || (movement.Date >= schedule.StartEntryHourDate && movement.Date <= schedule.StopExitHourDate))
                return;
            _logic.Database.AddMovementDto(new MovementDto {
                IdMoviments = Guid.NewGuid(), IdEmployee = idEmployee, MovimentType = movement.MovimentType, Device = movement.Device, IdUser = movement.IdUser,
                Justification = movement.Justification, WorkCode = movement.WorkCode, IsTimeMoviment = movement.IsTimeMoviment, IsAccessMoviment = movement.IsAccessMoviment,
                Date = movement.Date < schedule.StartEntryHourDate ? schedule.EntryHourDate : schedule.ExitHourDate, Approved = true, ApprovedBySuperior = true
            });
        }

        /// <summary>The id of the employee's zone that holds the point, or why there is none (GetZoneDtoByCoordinates).</summary>
        public string CheckActualEmployeeZone(string idEmployee, string latitude, string longitude, bool checkHour)
        {
            var zone = GetZoneDtoByCoordinates(_logic.Database.GetEmployeeDto(SharedUtils.GetGuid(idEmployee)), latitude, longitude, checkHour);
            return zone.Success && zone.Data != null ? zone.Data.IdZones.ToString() : zone.ErrorMessage;
        }

        /// <summary>CheckRejectedMovementsOutsideScheduleCreateMovementOnSchedule for a movement given by its ids as text (its row is read again).</summary>
        public void CheckRejectedMovementsOutsideScheduleCreateMovementOnSchedule(string idEmployee, string idMoviments, DataTable movements) =>
            CheckRejectedMovementsOutsideScheduleCreateMovementOnSchedule(SharedUtils.GetGuid(idEmployee), SharedUtils.GetGuid(idMoviments),
                new List<MovementDto> { _logic.Database.GenericRepository.Get<MovementDto>(SharedUtils.GetGuid(idMoviments)) });

        /// <summary>
        /// NeedToSendAlert with the approval level the alert is meant for (-1: any level); the queued alert
        /// (AlertsToSend) has no level of its own, so every level reads the same queued row.
        /// </summary>
        public void NeedToSendAlert(Guid idEmployee, Guid idAlertType, DateTime date, string value1, string value2, string value3, string value4, string value5,
            Guid idGeneral, string status, string url, string listOfDates, string portalUrl, string module, string detail, int approvalLevel) =>
            NeedToSendAlert(idEmployee, idAlertType, date, value1, value2, value3, value4, value5, idGeneral, status, url, listOfDates, portalUrl, module, detail);

        /// <summary>CheckApprovedOrNot for a request being made (not an approval of it), ids as text.</summary>
        public bool CheckApprovedOrNot(string type, string idGeneral, string idEmployeeMakesRequest, string idEmployeeForWichIsRequest, bool automaticApproval, bool insert) =>
            CheckApprovedOrNot(type, idGeneral, idEmployeeMakesRequest, idEmployeeForWichIsRequest, automaticApproval, insert, false);

        /// <summary>
        /// Writes an absence of the reason for each day of the period (every day for a calendar reason, else the days the
        /// employee has a schedule), or, when editing, the absence idAbsence. The reason's limits come first: fewer days
        /// than its minimum gives -2, more than its maximum -3, less time a day than its minimum -4, more than its maximum -5,
        /// and nothing is written. A validated day gives -6, a day written 1, a failed write -1. idList gets the new
        /// absences; the files (paths separated by ';') become each absence's justification documents. Each day's absence
        /// runs from the start time to the end time, the next day's when it is not after the start time (a day's window
        /// from its change of day, 04:00 to 03:59:59 the next day, is one day).
        /// </summary>
        public ArrayList ProcessAbsencesToDB(Guid idEmployee, DateTime startDate, DateTime endDate, Guid idReasons, string observations, bool automaticApproval,
            bool insert, Guid idAbsence, bool isCalendarReason, string files, bool approvedBySuperior, bool madeByOther, ref List<Guid> idList, string justify, string source)
        {
            var result = new ArrayList();
            idList = new List<Guid>();
            var reason = _logic.AuxiliarTables.Reasons?.FirstOrDefault(x => x.IdReasons == idReasons) ?? _logic.Database.GenericRepository.Get<ReasonDto>(idReasons) ?? new ReasonDto();
            var days = new List<(DateTime Day, ScheduleDto Schedule)>();
            for (var day = startDate.Date; day + startDate.TimeOfDay <= endDate; day = day.AddDays(1))
            {
                var schedule = GetScheduleFromDate(idEmployee, day);
                if (isCalendarReason || schedule.EmployeeHasSchedule)
                    days.Add((day, schedule));
            }
            if (days.Count == 0)
                return result;

            int minutes = (int)Math.Round((startDate.Date == endDate.Date ? endDate - startDate : endDate.TimeOfDay - startDate.TimeOfDay).TotalMinutes);
            if (minutes <= 0) minutes += 24 * 60;
            int code = reason.MinDuration > 0 && days.Count < reason.MinDuration ? -2
                : reason.MaxDuration > 0 && days.Count > reason.MaxDuration ? -3
                : reason.MinDurationMinutes > 0 && minutes < reason.MinDurationMinutes ? -4
                : reason.MaxDurationMinutes > 0 && minutes > reason.MaxDurationMinutes ? -5 : 0;
            if (code != 0)
            {
                result.Add(code);
                return result;
            }

            foreach (var (day, schedule) in days)
            {
                if (_logic.Database.CheckIfDayIsLocked(idEmployee, day))
                {
                    result.Add(-6);
                    continue;
                }
                var absence = insert ? new AbsenceDto { IdAbsences = Guid.NewGuid(), IdEmployees = idEmployee } : _logic.Database.GenericRepository.Get<AbsenceDto>(idAbsence);
                if (absence == null)
                {
                    result.Add(-1);
                    break;
                }
                absence.StartDate = startDate.Date == endDate.Date ? startDate : day + startDate.TimeOfDay;
                absence.EndDate = startDate.Date == endDate.Date ? endDate : (day + endDate.TimeOfDay).AddDays(endDate.TimeOfDay > startDate.TimeOfDay ? 0 : 1);
                // A whole day counts the day's work hours when the employee has a schedule.
                int dayMinutes = minutes >= 24 * 60 - 1 && schedule.EmployeeHasSchedule ? (int)schedule.MinWorkHours.TimeOfDay.TotalMinutes : minutes;
                absence.Hours = dayMinutes / 60;
                absence.Minutes = dayMinutes % 60;
                absence.Reason = idReasons;
                absence.Comments = observations;
                absence.Justify = justify;
                absence.DateOfProccess = day;
                absence.Approved = automaticApproval;
                absence.ApprovedBySuperior = approvedBySuperior;
                if (insert ? _logic.Database.GenericRepository.Insert(absence) : _logic.Database.UpdateAbsenceDto(absence))
                {
                    idList.Add(absence.IdAbsences);
                    foreach (var file in (files ?? "").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries).Where(File.Exists))
                        _logic.Database.GenericRepository.Insert(new AbsencesJustificationDto { IdAbsences = absence.IdAbsences, IdEmployees = idEmployee, IsNew = true, JustificationName = Path.GetFileName(file), JustificationBytes = File.ReadAllBytes(file) });
                    result.Add(1);
                }
                else
                    result.Add(-1);
                if (!insert)
                    break;
            }
            if (!insert)
                idList.Clear();
            Shared.Log.Info($"{source}: absences of {idEmployee} from {startDate:yyyy-MM-dd HH:mm} to {endDate:yyyy-MM-dd HH:mm} ({reason.Name}): {string.Join(",", result.ToArray())}");
            RecalcEmployeeContingentValues(idEmployee, startDate, idReasons);
            return result;
        }

        /// <summary>The contingents the reason draws on, each with its period (Period 0: the month, 1: the year) around the date.</summary>
        private List<(ContingentDto Contingent, DateTime Start, DateTime End)> ReasonContingentPeriods(Guid idReasons, DateTime date) =>
            _logic.Database.GenericRepository.QueryCustom<ContingentDto>(@"SELECT c.* FROM Contingent c INNER JOIN ReasonsContingent rc ON rc.IdContingent = c.IdContingent
                WHERE c.DeletedAt IS NULL AND rc.DeletedAt IS NULL AND rc.IdReasons = @Id", new { Id = idReasons })
            .Select(c =>
            {
                var start = c.Period == 1 ? new DateTime(date.Year, 1, 1) : new DateTime(date.Year, date.Month, 1);
                return (c, start, (c.Period == 1 ? start.AddYears(1) : start.AddMonths(1)).AddSeconds(-1));
            }).ToList();

        /// <summary>Days (DaysOrHours 0) or hours (1) of the employee's absences, on any reason of the contingent, in the period, the given absence left out.</summary>
        private double ContingentUsed(Guid idEmployee, ContingentDto contingent, DateTime start, DateTime end, Guid leftOut)
        {
            var reasons = _logic.Database.GenericRepository.QueryCustom<Guid>("SELECT IdReasons FROM ReasonsContingent WHERE DeletedAt IS NULL AND IdContingent = @Id", new { Id = contingent.IdContingent }).ToList();
            return _logic.Database.GetAbsencesWithReasonListDto(new List<Guid> { idEmployee }, start, end, approvedFilter: 0)
                .Where(x => reasons.Contains(x.IdReasons) && x.IdAbsences != leftOut)
                .Sum(x => contingent.DaysOrHours == 1 ? (x.Absence.Hours * 60 + x.Absence.Minutes) / 60.0 : 1);
        }

        /// <summary>
        /// For a reason that needs a contingent, whether the period's absence still fits each contingent of the reason
        /// (the days, or hours, already used in the contingent's period plus those asked for, against its value). When
        /// editing, the absence being edited (idAbsence) is not counted as used, else the request idRequest (if any); after a
        /// change of reason the edited absence is on the old reason and counts for none. Empty when it fits, else the
        /// message naming the contingent.
        /// </summary>
        public string CheckReasonsContingent(string idEmployee, string idRequest, string idReasons, DateTime startDate, DateTime endDate, bool isCalendarReason, bool insert,
            bool reasonChanged, string idAbsence)
        {
            Guid employee = SharedUtils.GetGuid(idEmployee), reasonId = SharedUtils.GetGuid(idReasons);
            var reason = _logic.AuxiliarTables.Reasons?.FirstOrDefault(x => x.IdReasons == reasonId);
            if (reason == null || reason.NeedContingent != 1)
                return "";

            int days = 0;
            for (var day = startDate.Date; day + startDate.TimeOfDay <= endDate; day = day.AddDays(1))
                if (isCalendarReason || GetScheduleFromDate(employee, day).EmployeeHasSchedule) days++;
            double hours = (startDate.Date == endDate.Date ? endDate - startDate : endDate.TimeOfDay - startDate.TimeOfDay + TimeSpan.FromDays(endDate.TimeOfDay > startDate.TimeOfDay ? 0 : 1)).TotalHours * days;
            Guid leftOut = SharedUtils.GetGuid(insert ? idRequest : idAbsence);
            foreach (var (contingent, start, end) in ReasonContingentPeriods(reasonId, startDate))
                if (ContingentUsed(employee, contingent, start, end, leftOut) + (contingent.DaysOrHours == 1 ? hours : days) > contingent.FixedValue)
                    return Localization.Resx.TheAbsenceExceedsTheContingent + ": " + contingent.Name;
            return "";
        }

        /// <summary>Stores what the employee has used of each contingent of the reason in the contingent's period around the date.</summary>
        public void RecalcEmployeeContingentValues(Guid idEmployee, DateTime date, Guid idReasons)
        {
            var repository = _logic.Database.GenericRepository;
            foreach (var (contingent, start, end) in ReasonContingentPeriods(idReasons, date))
            {
                var row = repository.QueryCustom<EmployeeContingentDto>("SELECT * FROM EmployeesContingent WHERE DeletedAt IS NULL AND IdEmployee = @IdEmployee AND IdContingent = @IdContingent AND StartDate = @Start",
                    new { IdEmployee = idEmployee, IdContingent = contingent.IdContingent, Start = start }).FirstOrDefault();
                bool isNew = row == null;
                row = row ?? new EmployeeContingentDto { IdEmployee = idEmployee, IdContingent = contingent.IdContingent, StartDate = start, EndDate = end };
                row.Value = contingent.FixedValue;
                row.Used = ContingentUsed(idEmployee, contingent, start, end, Guid.Empty);
                if (isNew) repository.Insert(row); else repository.Update(row);
            }
        }

        /// <summary>Drops the employee's stored use of the reason's contingents in the periods the absence spans (the reason is no longer the absence's).</summary>
        public void DeleteEmployeeContingent(string idReasons, string idEmployee, DateTime startDate, DateTime endDate, bool isCalendarReason)
        {
            Guid reasonId = SharedUtils.GetGuid(idReasons);
            foreach (var (contingent, start, end) in ReasonContingentPeriods(reasonId, startDate).Concat(ReasonContingentPeriods(reasonId, endDate)))
                _logic.Database.GenericRepository.Execute("UPDATE EmployeesContingent SET DeletedAt = GETDATE() WHERE DeletedAt IS NULL AND IdEmployee = @IdEmployee AND IdContingent = @IdContingent AND StartDate = @Start",
                    new { IdEmployee = SharedUtils.GetGuid(idEmployee), IdContingent = contingent.IdContingent, Start = start });
        }

        /// <summary>
        /// Adds (a new or missing absence) or edits the employee's absence of the reason over the period, as the absence
        /// form does: the start after the end, a day already absent (when adding) or the reason's contingent refuse it;
        /// the reason's limits, a validated day or a failed write come back as the error. areAllDays counts every day of the
        /// period, not only the days with a schedule; fileName (the justification document's name) is kept as the
        /// absence's justification. Approvers are alerted when the absence is not approved at once.
        /// </summary>
        public ResultDto<AbsenceDto> CheckAbsencesToAddOrEdit(AbsenceDto absence, Guid idEmployee, DateTime start, DateTime end, Guid idReason, string observations, bool areAllDays, string fileName, string portalUrl)
        {
            if (start > end)
                return Refuse(ErrorType.Generic, Localization.Resx.TheStartDateIsGreaterThanTheEndDate);
            bool insert = absence == null || absence.IsNew;
            var reason = _logic.AuxiliarTables.Reasons?.FirstOrDefault(x => x.IdReasons == idReason);
            bool allDays = areAllDays || reason?.CalendarDays == 1;
            if (insert && _logic.DbMethods.GetEmployeeDatePeriodAbsences(idEmployee.ToString(), start, end).Rows.Count > 0)
                return Refuse(ErrorType.CustomPanel, Localization.Resx.AlreadyScheduledAbsencesForThisDate);
            string idAbsence = insert ? "" : absence.IdAbsences.ToString();
            string contingent = CheckReasonsContingent(idEmployee.ToString(), "", idReason.ToString(), start, end, allDays, insert, !insert && absence.Reason != idReason, idAbsence);
            if (contingent != "")
                return Refuse(ErrorType.MaxAbsencesDaysPerMonthExceeded, contingent);

            Guid me = _logic.EmployeeDetails.Employee.IdEmployees;
            bool approved = CheckApprovedOrNot("absences", insert ? Guid.Empty : absence.IdAbsences, me, idEmployee, _logic.EmployeeDetails.User.AutomaticApproval, insert, false, idReason);
            bool approvedBySuperior = !_logic.Parameters.ParametersDto.NeedApprovedBySuperior || _logic.EmployeeDetails.User.AdminApprovalBool;
            List<Guid> ids = null;
            var result = ProcessAbsencesToDB(idEmployee, start, end, idReason, observations, approved, insert, insert ? Guid.Empty : absence.IdAbsences, allDays, "", approvedBySuperior, idEmployee != me, ref ids, fileName, "Portal");
            if (result.Count == 0)
                return Refuse(ErrorType.Generic, Localization.Resx.AbsencesNotBeenAddedToTheEmployee + " " + Localization.Resx.ThisMayNotHaveSetSchedulesForDaySInQuestion);
            foreach (var (code, type, message) in new[] {
                (-2, ErrorType.OutOfBounds, Localization.Resx.NotHaveTheMinimumNumberOfDaysSelectedToUseThisAbsence),
                (-3, ErrorType.OutOfBounds, Localization.Resx.HaveSelectedMoreDaysThanAllowedToBeAbleToUseThisAbsenceReason),
                (-4, ErrorType.OutOfBounds, Localization.Resx.DoNotHaveTheMinimumTimeSelectedSoYouCanUseThisAbsenceRatio),
                (-5, ErrorType.OutOfBounds, Localization.Resx.SelectedLongerThanAllowedToBeAbleToUseThisAbsenceRatio),
                (-6, ErrorType.DayIsValidated, Localization.Resx.ValidatedDayItIsNotPossibleToMakeChanges),
                (-1, ErrorType.ErrorSavingToDataBase, insert ? Localization.Resx.ErrorInsertingTheEmployeesAbsence : Localization.Resx.ErrorUpdatingTheAbsenceOfTheEmployee) })
                if (result.Contains(code))
                    return Refuse(type, message);

            if (!approved)
                foreach (var alert in new[] { "a09ef9a1-0b2a-45eb-a11d-9d55572efee1", "c843159b-7162-46b3-93fa-6620b5e95190" })
                    needToSendAlert(idEmployee.ToString(), alert, start, "", "", "", "", "", (ids.Count > 0 ? ids[0] : absence.IdAbsences).ToString(), "",
                        "AbsencesVacations/FormConsultAbsences.aspx?idEmployee=" + idEmployee + "&date=" + start.ToString("yyyy-MM-dd"), "", portalUrl, Localization.Resx.Absence, reason?.Name ?? "");
            if (_logic.Parameters.ParametersDto.AutomaticRecalcData)
                RecalcData(null, idEmployee.ToString(), start, end);
            return new ResultDto<AbsenceDto> { Success = true, Data = insert ? _logic.Database.GenericRepository.Get<AbsenceDto>(ids.FirstOrDefault()) : absence };
        }

        private static ResultDto<AbsenceDto> Refuse(ErrorType type, string message) => new ResultDto<AbsenceDto> { ErrorType = type, ErrorMessage = message };

        /// <summary>
        /// Queues the command that sends a user (number, what he has, privilege and doors) to the device, with what of it is
        /// to be sent, in the order the device sync pages queue it.
        /// </summary>
        public bool SendUsersCommand(Guid idDevices, int number, bool password, bool card, bool fingerprint, bool face, bool group, int privilege, int doors,
            bool visibleLightFace, bool sendPassword, bool sendCard, bool sendFingerPrint, bool sendFace, bool sendPalm, bool sendVisibleLight, bool sendBioPhoto) =>
            AddCommandsDeviceDto(idDevices, Oids.idCommandsSendUser, string.Format("Enviar utilizador número {0} para o terminal", number),
                string.Join("|", number, password, card, fingerprint, face, group, privilege, doors, visibleLightFace, sendPassword, sendCard, sendFingerPrint, sendFace, sendPalm, sendVisibleLight, sendBioPhoto));

        /// <summary>The employee's vacation resume of the year calculated again, the employee given by its id's text (as the imports hold it).</summary>
        public VacationResumeDto CalcVacationsResume(string idEmployee, int year) => CalcVacationsResume(Guid.Parse(idEmployee), year);

        /// <summary>
        /// A new monthly plan (profile) with that code, name and description, and the department it is available to (none when
        /// idDepartment is empty); the plan added.
        /// </summary>
        public ProfileDto AddProfileDto(string code, string name, string description, string idDepartment, bool enabled, bool availableToAllDepartments)
        {
            var profile = new ProfileDto { IdProfile = Guid.NewGuid(), Code = code, Name = name, Description = description, Enabled = enabled, AvailableToAllDepartments = availableToAllDepartments, IsNew = true };
            _logic.Database.AddProfileDto(profile);
            if (Guid.TryParse(idDepartment, out Guid department))
                _logic.Database.AddProfileDepartmentDto(new ProfileDepartmentDto { IdProfileDepartments = Guid.NewGuid(), IdDepartment = department, IdProfile = profile.IdProfile });
            return profile;
        }

        /// <summary>RefreshVacationsResume for the employee given by its id's text (as the vacation map holds it).</summary>
        public void RefreshVacationsResume(string idEmployee, int year, string notes) => RefreshVacationsResume(Guid.Parse(idEmployee), year, notes);

        /// <summary>Asks for each day of the report's range to be recalculated for the report's employees (ids as text); validated days are left out.</summary>
        public void ReportRecalData(ArrayList employees, DateTime startDate, DateTime endDate) =>
            RecalcData(employees.Cast<object>().Select(id => Guid.Parse(id.ToString())).ToList(), null, startDate, endDate);
    }
}
