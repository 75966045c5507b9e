/*
 * A Zones row with a name, an active flag, a StartHour to EndHour window held as DateTime values
 * and the usual timestamps.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

namespace time.track.logic.Dtos
{
    [TableName("Zones")]
    public class ZoneDto
    {
        [Key]
        public Guid IdZones { get; set; }
        public bool Active { get; set; }
        public DateTime EndHour { get; set; }
        public string Name { get; set; }
        public DateTime StartHour { get; set; }
        public DateTime? CreatedAt { get; set; } = DateTime.Now;
        public DateTime? UpdatedAt { get; set; }
        public DateTime? DeletedAt { get; set; }
    }
}
