using System;

namespace time.track.logic.Dtos
{
    /// <summary>The schedule the change replaces and the one it puts on the day.</summary>
    public partial class ScheduleChangeDto
    {
        public Guid? IdScheduleBefore { get; set; }
        public Guid? IdScheduleAfter { get; set; }
    }
}
