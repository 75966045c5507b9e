/*
 * A SsElement row that links a schedule sequence to a schedule, with a Number and the created,
 * updated and deleted times.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;
using System.ComponentModel.DataAnnotations.Schema;

namespace time.track.logic.Dtos
{
    [TableName("SsElement")]
    public class SsElementDto
    {
        [Key]
        public Guid IdSsElement { get; set; }
        public Guid IdScheduleSequence { get; set; }
        public Guid IdSchedule { get; set; }
        /// <summary>
        /// IsNew is not mapped to a column, so it lives only on the object in memory.
        /// </summary>
        [NotMapped]
        public bool IsNew { get; set; }
        public int Number { get; set; }
        public DateTime? CreatedAt { get; set; } = DateTime.Now;
        public DateTime? UpdatedAt { get; set; }
        public DateTime? DeletedAt { get; set; }
    }
}
