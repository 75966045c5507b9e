/*
 * Maps the ScheduleSequence table: a coded, named sequence with an enable flag and a NumberDays
 * count that is not range-checked here.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

namespace time.track.logic.Dtos
{
    [TableName("ScheduleSequence")]
    public class ScheduleSequenceDto
    {
        [Key]
        public Guid IdScheduleSequence { get; set; }
        public string Code { get; set; }
        public bool Enable { get; set; }
        public string Name { get; set; }
        public int NumberDays { get; set; }
        public DateTime? CreatedAt { get; set; } = DateTime.Now;
        public DateTime? UpdatedAt { get; set; }
        public DateTime? DeletedAt { get; set; }
    }
}
