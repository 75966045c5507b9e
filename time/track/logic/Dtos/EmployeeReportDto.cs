/*
 * Flat report row joining a department name to the employee's id, number and RhEmployeeNumber; has
 * no TableName or key.
 */
using System;

namespace time.track.logic.Dtos
{
    public class EmployeeReportDto
    {
        public string DepartmentName { get; set; }
        public Guid IdDepartment { get; set; }
        public Guid IdEmployees { get; set; }
        public string Name { get; set; }
        public int Number { get; set; }
        public string RhEmployeeNumber { get; set; }
    }
}
