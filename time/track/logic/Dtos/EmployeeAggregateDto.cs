/*
 * Pairs an employee with its department and exposes read-through shortcuts. Every shortcut except
 * DepartmentName dereferences Employee, so reading one throws when Employee is null, while a null
 * Department just yields a null DepartmentName.
 */
using System;

namespace time.track.logic.Dtos
{
    public class EmployeeAggregateDto
    {
        public EmployeeDto Employee { get; set; }
        public DepartmentDto Department { get; set; }
        public Guid IdEmployees => Employee.IdEmployees;
        public int Number => Employee.Number;
        public string Name => Employee.Name;
        public string DepartmentName => Department?.Name;
        public string PhotoUrl => Employee.PhotoUrl;
    }
}
