/*
 * Stores manually entered entry and exit counts for one device on one date. Both counts are plain
 * ints, so nothing here keeps them non-negative or relates one to the other.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

namespace time.track.logic.Dtos
{
    [TableName("CountPeopleManualValues")]
    public class CountPeopleManualValueDto
    {
        [Key]
        public Guid IdCountPeopleManualValues { get; set; }
        public DateTime Date { get; set; }
        public Guid IdDevices { get; set; }
        public int NumberEntries { get; set; }
        public int NumberExits { get; set; }
        public DateTime? CreatedAt { get; set; } = DateTime.Now;
        public DateTime? UpdatedAt { get; set; }
        public DateTime? DeletedAt { get; set; }
    }
}
