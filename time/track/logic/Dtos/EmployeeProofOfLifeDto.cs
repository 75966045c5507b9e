/*
 * Keeps three required dates for an employee's proof of life: when it took place, when it really
 * took place, and the next one. This class does not derive any of them from the others, so each
 * must be set.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

namespace time.track.logic.Dtos
{
    [TableName("EmployeesProofOfLifes")]
    public class EmployeeProofOfLifeDto
    {
        [Key]
        public Guid IdEmployeesProofOfLifes { get; set; }
        public DateTime DateNextProofOfLife { get; set; }
        public DateTime DateProofOfLife { get; set; }
        public DateTime DateRealProofOfLife { get; set; }
        public Guid IdEmployees { get; set; }
        public DateTime? CreatedAt { get; set; } = DateTime.Now;
        public DateTime? UpdatedAt { get; set; }
        public DateTime? DeletedAt { get; set; }
    }
}
