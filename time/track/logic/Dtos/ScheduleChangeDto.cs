/*
 * Maps the SchedulesChanges table: a change for one employee on one date with an int Status whose
 * values are not checked here. The schedules before and after the change are in the other part of
 * this partial class.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

namespace time.track.logic.Dtos
{
    [TableName("SchedulesChanges")]
    public partial class ScheduleChangeDto
    {
        [Key]
        public Guid IdSchedulesChange { get; set; }
        public DateTime Date { get; set; }
        public Guid IdEmployee { get; set; }
        public int Status { get; set; }
        public DateTime? CreatedAt { get; set; } = DateTime.Now;
        public DateTime? UpdatedAt { get; set; }
        public DateTime? DeletedAt { get; set; }
    }
}
