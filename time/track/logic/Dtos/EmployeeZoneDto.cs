/*
 * Grants an employee access to a zone: one row per employee and zone pair, under its own Guid key.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

namespace time.track.logic.Dtos
{
    [TableName("EmployeesZones")]
    public class EmployeeZoneDto
    {
        [Key]
        public Guid IdEmployeesZones { get; set; }
        public Guid IdEmployees { get; set; }
        public Guid IdZones { get; set; }
        public DateTime? CreatedAt { get; set; } = DateTime.Now;
        public DateTime? UpdatedAt { get; set; }
        public DateTime? DeletedAt { get; set; }
    }
}
