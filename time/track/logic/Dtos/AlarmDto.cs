/*
 * Describes a named alarm on a relay: when it plays, for how many seconds, which days it repeats,
 * and whether it targets all devices or those listed in the DevicesIds string. It is keyed by
 * IdAlarms.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

namespace time.track.logic.Dtos
{
    [TableName("Alarms")]
    public class AlarmDto
    {
        [Key]
        public Guid IdAlarms { get; set; }
        public int Active { get; set; }
        public bool AllDevices { get; set; }
        public DateTime Date { get; set; }
        public string DaysToRepeat { get; set; }
        public string DevicesIds { get; set; }
        public string Name { get; set; }
        public int Relay { get; set; }
        public int Repeat { get; set; }
        public int SecondsToPlay { get; set; }
        public DateTime TimeDateTime { get; set; }
        public DateTime? CreatedAt { get; set; } = DateTime.Now;
        public DateTime? UpdatedAt { get; set; }
        public DateTime? DeletedAt { get; set; }
        /// <summary>
        /// This is a getter-only alias of IdAlarms that always returns the current key. Code that
        /// copies only writable properties passes it by.
        /// </summary>
        public Guid IdAlarm => IdAlarms;
    }
}
