/*
 * Presents one employee for approval by wrapping an EmployeeDto, which starts as a new instance.
 * ActiveDirName, TypeOfApproval, IdEmployee, Number and Name read and write that DTO, so assigning
 * Employee replaces them all. Only PhotoUrl and DepartmentName live on this object.
 */
using time.track.logic.Dtos;
using System;

namespace time.track.utils.ViewModels
{
    public class ApproveEmployeesViewModel : IHasEmployeeDisplayInfo
    {
        public EmployeeDto Employee { get; set; } = new EmployeeDto();

        public string ActiveDirName
        {
            get { return Employee.ActiveDirName; }
            set { Employee.ActiveDirName = value; }
        }

        public int TypeOfApproval
        {
            get { return Employee.TypeOfApproval; }
            set { Employee.TypeOfApproval = value; }
        }
        
        public Guid IdEmployee
        {
            get { return Employee.IdEmployees; }
            set { Employee.IdEmployees = value; }
        }

        /// <summary>
        /// Number and Name are delegated to the DTO here instead of being separate fields.
        /// </summary>
        public int Number
        {
            get { return Employee.Number; }
            set { Employee.Number = value; }
        }

        public string Name
        {
            get { return Employee.Name; }
            set { Employee.Name = value; }
        }

        public string PhotoUrl { get; set; } = string.Empty;

        public string DepartmentName { get; set; } = string.Empty;
    }
}
