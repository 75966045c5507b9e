/*
 * Maps ProfileMonthSchedules rows linking a profile to a month schedule for a Month and Year.
 * These carry their own month and year, and nothing here keeps them equal to those on the linked
 * MonthScheduleDto.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

namespace time.track.logic.Dtos
{
    [TableName("ProfileMonthSchedules")]
    public class ProfileMonthScheduleDto
    {
        [Key]
        public Guid IdProfileMonthSchedules { get; set; }
        public Guid IdMonthSchedules { get; set; }
        public Guid IdProfile { get; set; }
        public int Month { get; set; }
        public int Year { get; set; }
        public DateTime? CreatedAt { get; set; } = DateTime.Now;
        public DateTime? UpdatedAt { get; set; }
        public DateTime? DeletedAt { get; set; }
    }
}
