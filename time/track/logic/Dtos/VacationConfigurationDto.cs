/*
 * A VacationsConfiguration row with a FirstYear to LastYear span, a NumberDaysToAdd, two
 * per-month-of-work flags and the usual timestamps.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

namespace time.track.logic.Dtos
{
    [TableName("VacationsConfiguration")]
    public class VacationConfigurationDto
    {
        [Key]
        public Guid IdVacationsConfiguration { get; set; }
        public int FirstYear { get; set; }
        public int LastYear { get; set; }
        public int NumberDaysToAdd { get; set; }
        /// <summary>
        /// The two flags are separate booleans, so nothing in this class stops both being true at
        /// once.
        /// </summary>
        public bool OneDayForEachMonthOfWork { get; set; }
        public bool TwoDayForEachMonthOfWork { get; set; }
        public DateTime? CreatedAt { get; set; } = DateTime.Now;
        public DateTime? UpdatedAt { get; set; }
        public DateTime? DeletedAt { get; set; }
    }
}
