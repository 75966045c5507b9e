using System;

namespace time.track.logic.Dtos
{
    /// <summary>A person (employee or visitor) with the access schedule (time zone) assigned to him and its period; without one, the schedule and dates are empty.</summary>
    public class AccessScheduleConsultDto
    {
        public Guid Id { get; set; }
        public int Number { get; set; }
        public string Name { get; set; }
        public string AccessSchedule { get; set; }
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
    }
}
