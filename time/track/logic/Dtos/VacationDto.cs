/*
 * A Vacations row for one employee. It holds a StartDate to EndDate span, a NumberDays total, two
 * approval flags, observations, an interval type, a vacation type id and timestamps.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;
using System.ComponentModel.DataAnnotations.Schema;

namespace time.track.logic.Dtos
{
    [TableName("Vacations")]
    public class VacationDto
    {
        [Key]
        public Guid IdVacations { get; set; }
        public bool Approved { get; set; }
        public bool ApprovedBySuperior { get; set; }
        public DateTime DateOfProccess { get; set; }
        public DateTime EndDate { get; set; }
        public Guid IdEmployees { get; set; }
        /// <summary>
        /// IsNew is not mapped, so it never reaches the table and only marks the object in memory.
        /// </summary>
        [NotMapped]
        public bool IsNew { get; set; }
        /// <summary>
        /// NumberDays is a float, so half days such as 0.5 fit.
        /// </summary>
        public float NumberDays { get; set; }
        public string Observations { get; set; }
        public DateTime StartDate { get; set; }
        public int IntervalType { get; set; }
        public Guid TypeVacation { get; set; }
        public DateTime? CreatedAt { get; set; } = DateTime.Now;
        public DateTime? UpdatedAt { get; set; }
        public DateTime? DeletedAt { get; set; }
    }
}
