using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using time.track.logic.Dtos;
using time.track.utils.Enums;
using Localization = time.track.resources.Resources.Localization;

namespace time.track.logic
{
    public partial class Core
    {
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
        /// absences; the files (paths separated by ';') become each absence's justification documents. An absence made by
        /// someone else for the employee is marked new for the employee (IsNew).
        /// </summary>
        public ArrayList ProcessAbsencesToDB(Guid idEmployee, DateTime startDate, DateTime endDate, Guid idReasons, string observations, bool automaticApproval,
            bool insert, Guid idAbsence, bool isCalendarReason, string files, bool approvedBySuperior, bool madeByOther, ref List<Guid> idList, string justify, string source)
        {
            var result = new ArrayList();
            idList = new List<Guid>();
            var reason = _logic.AuxiliarTables.Reasons?.FirstOrDefault(x => x.IdReasons == idReasons) ?? _logic.Database.GenericRepository.Get<ReasonDto>(idReasons) ?? new ReasonDto();
            var days = new List<(DateTime Day, ScheduleDto Schedule)>();
            for (var day = startDate.Date; day <= endDate.Date; day = day.AddDays(1))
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
                var absence = insert ? new AbsenceDto { IdAbsences = Guid.NewGuid(), IdEmployees = idEmployee, IsNew = madeByOther } : _logic.Database.GenericRepository.Get<AbsenceDto>(idAbsence);
                if (absence == null)
                {
                    result.Add(-1);
                    break;
                }
                absence.StartDate = startDate.Date == endDate.Date ? startDate : day + startDate.TimeOfDay;
                absence.EndDate = startDate.Date == endDate.Date ? endDate : day + endDate.TimeOfDay;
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
            for (var day = startDate.Date; day <= endDate.Date; day = day.AddDays(1))
                if (isCalendarReason || GetScheduleFromDate(employee, day).EmployeeHasSchedule) days++;
            double hours = (startDate.Date == endDate.Date ? endDate - startDate : endDate.TimeOfDay - startDate.TimeOfDay).TotalHours * days;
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
    }
}
