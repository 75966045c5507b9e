/*
 * A TimeZonesVisitorsSchedules row that ties a visitor, a device and a time zone over a StartDate
 * to EndDate span. It also holds an integer DoorsInBio and the usual timestamps.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

namespace time.track.logic.Dtos
{
    [TableName("TimeZonesVisitorsSchedules")]
    public class TimeZoneVisitorScheduleDto
    {
        [Key]
        public Guid IdTimeZonesVisitorsSchedules { get; set; }
        public int DoorsInBio { get; set; }
        /// <summary>
        /// EndDate and StartDate are not nullable, so when unset they hold DateTime.MinValue.
        /// </summary>
        public DateTime EndDate { get; set; }
        public Guid IdDevices { get; set; }
        public Guid IdTimeZones { get; set; }
        public Guid IdVisitors { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime? CreatedAt { get; set; } = DateTime.Now;
        public DateTime? UpdatedAt { get; set; }
        public DateTime? DeletedAt { get; set; }
    }
}
