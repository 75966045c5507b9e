/*
 * Assigns one task management record to one employee through a row with its own Guid key and the
 * usual nullable timestamps.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

namespace time.track.logic.Dtos
{
    [TableName("EmployeesTaskManagements")]
    public class EmployeeTaskManagementDto
    {
        [Key]
        public Guid IdEmployeesTaskManagements { get; set; }
        public Guid IdEmployees { get; set; }
        public Guid IdTaskManagement { get; set; }
        public DateTime? CreatedAt { get; set; } = DateTime.Now;
        public DateTime? UpdatedAt { get; set; }
        public DateTime? DeletedAt { get; set; }
    }
}
