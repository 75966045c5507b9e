/*
 * Links an employee to an alert through IdAlerts and IdEmployees, and keeps LastProcess, a
 * non-nullable DateTime that reads DateTime.MinValue until set.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

namespace time.track.logic.Dtos
{
    [TableName("EmployeesAlerts")]
    public class EmployeeAlertDto
    {
        [Key]
        public Guid IdEmployeesAlerts { get; set; }
        public Guid IdAlerts { get; set; }
        public Guid IdEmployees { get; set; }
        public DateTime LastProcess { get; set; }
        public DateTime? CreatedAt { get; set; } = DateTime.Now;
        public DateTime? UpdatedAt { get; set; }
        public DateTime? DeletedAt { get; set; }
    }
}
