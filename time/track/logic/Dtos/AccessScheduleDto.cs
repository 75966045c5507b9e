/*
 * One row of AccessSchedules: a coded, named schedule that can be switched on or off, with start
 * and stop times.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

namespace time.track.logic.Dtos
{
    [TableName("AccessSchedules")]
    public class AccessScheduleDto
    {
        [Key]
        public Guid IdAccessSchedules { get; set; }
        public string Code { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// When false, the schedule stays stored but is marked as not enabled.
        /// </summary>
        public bool Enable { get; set; }
        public string Name { get; set; }
        public DateTime Start { get; set; }
        public DateTime Stop { get; set; }
        public DateTime? CreatedAt { get; set; } = DateTime.Now;
        public DateTime? UpdatedAt { get; set; }
        public DateTime? DeletedAt { get; set; }
    }
}
