/*
 * Dates an employee's time in a career function between StartDate and EndDate. Both dates are
 * non-nullable and read DateTime.MinValue until set.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

namespace time.track.logic.Dtos
{
    [TableName("EmployeesCareerFunctions")]
    public class EmployeeCareerFunctionDto
    {
        [Key]
        public Guid IdEmployeesCareerFunctions { get; set; }
        public DateTime EndDate { get; set; }
        public Guid IdCareerFunction { get; set; }
        public Guid IdEmployee { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime? CreatedAt { get; set; } = DateTime.Now;
        public DateTime? UpdatedAt { get; set; }
        public DateTime? DeletedAt { get; set; }
    }
}
