/*
 * Presents one employee data-change record for approval by wrapping an EmployeeDataChangedDto.
 * IdEmployeesDataChanged, NameType, OldValue and Value are get-only views of the DTO, while
 * IdEmployee reads and writes its IdEmployees field. The display fields are stored separately on
 * this object.
 */
using System;
using time.track.logic.Dtos;

namespace time.track.utils.ViewModels
{
    public class ApproveEmployeesDataChangedViewModel : IHasEmployeeDisplayInfo
    {
        public EmployeeDataChangedDto EmployeeDataChanged { get; set; } = new EmployeeDataChangedDto();

        public Guid IdEmployeesDataChanged
        {
            get { return EmployeeDataChanged.IdEmployeesDataChanged; }
        }
        public Guid IdEmployee
        {
            get { return EmployeeDataChanged.IdEmployees; }
            set { EmployeeDataChanged.IdEmployees = value; }
        }

        /// <summary>
        /// NameType returns the DTO's Name, not the employee display Name declared below.
        /// </summary>
        public string NameType
        {
            get { return EmployeeDataChanged.Name; }
        }

        public string OldValue
        {
            get { return EmployeeDataChanged.OldValue; }
        }

        public string Value
        {
            get { return EmployeeDataChanged.Value; }
        }

        public string Name { get; set; } = string.Empty;

        public string PhotoUrl { get; set; } = string.Empty;

        public int Number { get; set; }

        public string DepartmentName { get; set; } = string.Empty;
    }
}
