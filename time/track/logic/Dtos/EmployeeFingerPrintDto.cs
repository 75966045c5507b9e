/*
 * Pairs an employee with a FingerPrint record through a link row with its own Guid key; CreatedAt
 * is filled with local time on construction.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

namespace time.track.logic.Dtos
{
    [TableName("EmployeesFingerPrint")]
    public class EmployeeFingerPrintDto
    {
        [Key]
        public Guid IdEmployeesFingerPrint { get; set; }
        public Guid IdEmployees { get; set; }
        public Guid IdFingerPrint { get; set; }
        public DateTime? CreatedAt { get; set; } = DateTime.Now;
        public DateTime? UpdatedAt { get; set; }
        public DateTime? DeletedAt { get; set; }
    }
}
