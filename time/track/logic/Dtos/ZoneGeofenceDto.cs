/*
 * A ZonesGeofences row describing one shape of a zone, linked to a polygon id. It holds
 * coordinates as text, a double radius, a type string and timestamps.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

namespace time.track.logic.Dtos
{
    [TableName("ZonesGeofences")]
    public class ZoneGeofenceDto
    {
        [Key]
        public Guid IdZonesGeofences { get; set; }
        public string Coordinates { get; set; }
        public Guid IdPolygons { get; set; }
        public Guid IdZones { get; set; }
        public double Radius { get; set; }
        public string Type { get; set; }
        public DateTime? CreatedAt { get; set; } = DateTime.Now;
        public DateTime? UpdatedAt { get; set; }
        public DateTime? DeletedAt { get; set; }
    }
}
