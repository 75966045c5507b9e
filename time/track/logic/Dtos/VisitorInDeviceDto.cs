/*
 * A VisitorsInDevice row that pairs one visitor with one device, keyed by its own Guid, with the
 * created, updated and deleted times.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

namespace time.track.logic.Dtos
{
    [TableName("VisitorsInDevice")]
    public class VisitorInDeviceDto
    {
        [Key]
        public Guid IdVisitorsInDevice { get; set; }
        public DateTime? CreatedAt { get; set; } = DateTime.Now;
        public DateTime? UpdatedAt { get; set; }
        public DateTime? DeletedAt { get; set; }
        public Guid IdVisitors { get; set; }
        public Guid IdDevices { get; set; }
    }
}
