/*
 * Describes one break within the schedule given by IdSchedules. It holds the break's type, its
 * duration, its entry and exit hours, and start and stop bounds for entry and exit. All times are
 * stored as DateTime values.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;
using System.ComponentModel.DataAnnotations.Schema;

namespace time.track.logic.Dtos
{
    [TableName("Breaks")]
    public class BreakDto
    {
        [Key]
        public Guid IdBreaks { get; set; } = Guid.NewGuid();
        public Guid BreakType { get; set; }
        public bool CountToRemoveLunchHour { get; set; }
        public DateTime Duration { get; set; }
        public DateTime EntryHour { get; set; }
        public DateTime ExitHour { get; set; }
        public Guid IdSchedules { get; set; }
        /// <summary>
        /// IsDeleted and IsNew carry [NotMapped], so mappers that honour that attribute leave them
        /// out of the table. They only flag state in memory.
        /// </summary>
        [NotMapped]
        public bool IsDeleted { get; set; }
        [NotMapped]
        public bool IsNew { get; set; }
        public bool ProccessTimeAndMovs { get; set; }
        public DateTime StartEntryHour { get; set; }
        public DateTime StartEntryHourDate { get; set; }
        public DateTime StartExitHour { get; set; }
        public DateTime StopEntryHour { get; set; }
        public DateTime StopExitHour { get; set; }
        public DateTime StopExitHourDate { get; set; }
        public DateTime? CreatedAt { get; set; } = DateTime.Now;
        public DateTime? UpdatedAt { get; set; }
        public DateTime? DeletedAt { get; set; }
    }
}
