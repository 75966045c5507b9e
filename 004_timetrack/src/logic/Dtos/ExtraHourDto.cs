using System;

namespace time.track.logic.Dtos
{
    public class ExtraHourDto
    {
        public Guid IdTypeExtraHours { get; set; }
        public Guid IdWorkResume { get; set; }
        public decimal Quantity { get; set; }
    }
}
