using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using time.track.logic.Dtos;

namespace time.track.logic
{
    public partial class Core
    {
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
    }
}
