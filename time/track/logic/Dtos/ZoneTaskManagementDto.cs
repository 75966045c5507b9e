/*
 * A ZonesTaskManagement row linking one zone to one task management entry, keyed by its own Guid,
 * with created, updated and deleted times.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

namespace time.track.logic.Dtos
{
    [TableName("ZonesTaskManagement")]
    public class ZoneTaskManagementDto
    {
        [Key]
        public Guid IdZonesTaskManagement { get; set; }
        public Guid IdZones { get; set; }
        public Guid IdTaskManagement { get; set; }
        public DateTime? CreatedAt { get; set; } = DateTime.Now;
        public DateTime? UpdatedAt { get; set; }
        public DateTime? DeletedAt { get; set; }
    }
}
