/*
 * A Statistics row with a Guid key, nine employee fields and the created, updated and deleted
 * times.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

namespace time.track.logic.Dtos
{
    [TableName("Statistics")]
    public class StatisticDto
    {
        [Key]
        public Guid IdStatistics { get; set; }
        /// <summary>
        /// These employee fields hold text, not numbers, so a reader must parse them before any sum
        /// or comparison.
        /// </summary>
        public string EmployeesAbsences { get; set; }
        public string EmployeesExtraHours { get; set; }
        public string EmployeesFault { get; set; }
        public string EmployeesIn { get; set; }
        public string EmployeesLate { get; set; }
        public string EmployeesLateOut { get; set; }
        public string EmployeesOnBreak { get; set; }
        public string EmployeesOthers { get; set; }
        public string EmployeesVacation { get; set; }
        public DateTime? CreatedAt { get; set; } = DateTime.Now;
        public DateTime? UpdatedAt { get; set; }
        public DateTime? DeletedAt { get; set; }
    }
}
