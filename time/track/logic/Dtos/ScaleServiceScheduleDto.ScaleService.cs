using System;

namespace time.track.logic.Dtos
{
    public partial class ScaleServiceScheduleDto
    {
        /// <summary>The service scale (ScalesServices) the schedule belongs to.</summary>
        public Guid Id_ScalesServices { get; set; }
    }
}
