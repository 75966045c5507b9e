/*
 * Stores one integer Balance for an employee in a given Month and Year. Nothing here checks the
 * month range or stops two rows for the same employee and period.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

namespace time.track.logic.Dtos
{
    [TableName("EmployeesMonthBalances")]
    public class EmployeeMonthBalanceDto
    {
        [Key]
        public Guid IdEmployeesMonthBalances { get; set; }
        public int Balance { get; set; }
        public Guid IdEmployees { get; set; }
        public int Month { get; set; }
        public int Year { get; set; }
        public DateTime? CreatedAt { get; set; } = DateTime.Now;
        public DateTime? UpdatedAt { get; set; }
        public DateTime? DeletedAt { get; set; }
    }
}
