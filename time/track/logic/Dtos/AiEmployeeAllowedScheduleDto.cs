/*
 * One row of AiEmployeeAllowedSchedules: a schedule an employee may be given between a start and
 * an end date.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

namespace time.track.logic.Dtos
{
    [TableName("AiEmployeeAllowedSchedules")]
    public class AiEmployeeAllowedScheduleDto
    {
        [Key]
        public Guid IdAiEmployeeAllowedSchedules { get; set; }
        public DateTime EndDate { get; set; }
        public Guid IdEmployee { get; set; }
        public Guid IdSchedule { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime? CreatedAt { get; set; } = DateTime.Now;
        public DateTime? UpdatedAt { get; set; }
        public DateTime? DeletedAt { get; set; }
    }
}
