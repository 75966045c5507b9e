/*
 * Assigns a profile to an employee from DataInit to DataEnd. Both dates are non-nullable, so
 * either one left unset holds DateTime.MinValue.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

namespace time.track.logic.Dtos
{
    [TableName("EmployeeProfile")]
    public class EmployeeProfileDto
    {
        [Key]
        public Guid IdEmployeeProfile { get; set; }
        public DateTime DataEnd { get; set; }
        public DateTime DataInit { get; set; }
        public Guid IdEmployee { get; set; }
        public Guid IdProfile { get; set; }
        public DateTime? CreatedAt { get; set; } = DateTime.Now;
        public DateTime? UpdatedAt { get; set; }
        public DateTime? DeletedAt { get; set; }
    }
}
