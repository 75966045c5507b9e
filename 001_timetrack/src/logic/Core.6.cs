using System;
using time.track.logic.Dtos;
using System.Collections.Generic;
using System.Linq;
using time.track.resources.Resources.Localization;
using time.track.utils.Enums;
using System.ComponentModel;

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
    }
}
