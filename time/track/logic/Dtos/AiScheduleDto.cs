/*
 * Records one dated schedule assignment for an employee under TableName("AiSchedules"), with a
 * Guid Id as its [Key] and IsManual as a plain flag.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

namespace time.track.logic.Dtos
{
    [TableName("AiSchedules")]
    public class AiScheduleDto
    {
        [Key]
        public Guid Id { get; set; }
        public DateTime Date { get; set; }
        public Guid IdEmployee { get; set; }
        public Guid IdSchedule { get; set; }
        public bool IsManual { get; set; }
        /// <summary>
        /// Set to DateTime.Now (local time, not UTC) at construction.
        /// </summary>
        public DateTime? CreatedAt { get; set; } = DateTime.Now;
        public DateTime? UpdatedAt { get; set; }
        public DateTime? DeletedAt { get; set; }
    }
}
