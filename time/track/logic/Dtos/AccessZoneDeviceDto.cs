/*
 * A link row of AccessZonesDevices tying one device to one access zone, so a zone with several
 * devices needs several rows.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

namespace time.track.logic.Dtos
{
    [TableName("AccessZonesDevices")]
    public class AccessZoneDeviceDto
    {
        [Key]
        public Guid IdAccessZonesDevices { get; set; }
        public Guid IdAccessZones { get; set; }
        public Guid IdDevices { get; set; }
        public DateTime? CreatedAt { get; set; } = DateTime.Now;
        public DateTime? UpdatedAt { get; set; }
        public DateTime? DeletedAt { get; set; }
    }
}
