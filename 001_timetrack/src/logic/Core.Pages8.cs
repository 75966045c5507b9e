using System;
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
    }
}
