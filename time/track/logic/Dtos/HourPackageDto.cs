/*
 * Holds an employee's hours-package balance for a Month and Year, with both a Date and a Day
 * timestamp.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

namespace time.track.logic.Dtos
{
    [TableName("HoursPackage")]
    public class HourPackageDto
    {
        [Key]
        public Guid IdHoursPackage { get; set; }
        /// <summary>
        /// Balance is a float, so values such as 0.1 are stored inexactly; compare them with a
        /// tolerance.
        /// </summary>
        public float Balance { get; set; }
        public DateTime Date { get; set; }
        public Guid IdEmployee { get; set; }
        public int Month { get; set; }
        public int Year { get; set; }
        public DateTime Day { get; set; }
        public DateTime? CreatedAt { get; set; } = DateTime.Now;
        public DateTime? UpdatedAt { get; set; }
        public DateTime? DeletedAt { get; set; }
    }
}
