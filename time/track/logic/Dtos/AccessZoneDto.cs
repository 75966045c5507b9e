/*
 * One row of AccessZones: a zone that can be enabled and has a capacity, an optional time zone and
 * up to two relay outputs. The relay outputs drive the zone's control devices.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

namespace time.track.logic.Dtos
{
    [TableName("AccessZones")]
    public class AccessZoneDto
    {
        [Key]
        public Guid IdAccessZones { get; set; }
        public string Code { get; set; }
        public string Description { get; set; }
        public bool Enable { get; set; }
        /// <summary>
        /// The two relay outputs are set the same way, each with a device id, a relay number and an
        /// inverse flag, the second set marked by the suffix 2.
        /// </summary>
        public Guid? IdDevicesRelayControl { get; set; }
        public Guid? IdDevicesRelayControl2 { get; set; }
        /// <summary>
        /// Null leaves the zone without a time zone.
        /// </summary>
        public Guid? IdTimeZones { get; set; }
        public bool IgnoreAutomaticClose { get; set; }
        public bool Inverse { get; set; }
        public bool Inverse2 { get; set; }
        public int MaxCapacity { get; set; }
        public string Name { get; set; }
        public int RelayNumber { get; set; }
        public int RelayNumber2 { get; set; }
        public DateTime? CreatedAt { get; set; } = DateTime.Now;
        public DateTime? UpdatedAt { get; set; }
        public DateTime? DeletedAt { get; set; }
    }
}
