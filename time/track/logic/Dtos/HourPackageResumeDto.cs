/*
 * Summarizes an employee's hours package for one day. It stores the day, month and year as
 * separate integers alongside a full Date, with approval, lock and manual flags and notes written
 * by the employee. Nothing here keeps Day, Month and Year in step with Date.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;
using System.ComponentModel.DataAnnotations.Schema;

namespace time.track.logic.Dtos
{
    [TableName("HoursPackageResume")]
    public class HourPackageResumeDto
    {
        [Key]
        public Guid IdHoursPackageResume { get; set; }
        public bool Approved { get; set; }
        public DateTime Date { get; set; }
        public int Day { get; set; }
        public Guid IdEmployee { get; set; }
        public Guid IdTypeHourPackageReal { get; set; }
        /// <summary>
        /// Kept only in memory and not mapped; it starts false for every new object.
        /// </summary>
        [NotMapped]
        public bool IsNew { get; set; }
        public bool JustificationByEmployee { get; set; }
        public bool Locked { get; set; }
        public bool Manual { get; set; }
        public int Month { get; set; }
        /// <summary>
        /// Total is a float while TotalManual below is an int, so a manual total holds whole units
        /// only.
        /// </summary>
        public float Total { get; set; }
        public int TotalManual { get; set; }
        public int Year { get; set; }
        public string NotesByEmployee { get; set; }
        public DateTime? CreatedAt { get; set; } = DateTime.Now;
        public DateTime? UpdatedAt { get; set; }
        public DateTime? DeletedAt { get; set; }
    }
}
