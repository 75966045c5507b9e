/*
 * Reports a zone's current occupancy against its maximum, with a numeric status and its display
 * text.
 */
using System;

namespace time.track.logic.Dtos
{
    public class ReportAccessZonesCapacityDto
    {
        public int Status { get; set; }
        /// <summary>
        /// Both timestamps default to local time at construction.
        /// </summary>
        public DateTime CreatedAt { get; set; } = DateTime.Now;
        public DateTime UpdatedAt { get; set; } = DateTime.Now;
        public int ActualCapacity { get; set; }
        public string Name { get; set; } = "";
        public int ActualMaxCapacity { get; set; }
        public string StatusText { get; set; } = "";
    }
}
