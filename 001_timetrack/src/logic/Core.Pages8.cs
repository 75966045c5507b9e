using System;
using System.Collections.Generic;
using System.Linq;
using time.track.resources.Resources.Localization;
using time.track.utils.Enums;
using System.ComponentModel;
using time.track.logic.Dtos;

namespace time.track.logic
{
    public partial class Core
    {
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
