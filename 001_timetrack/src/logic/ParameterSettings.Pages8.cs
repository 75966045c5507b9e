using System;

namespace time.track.logic
{
    public partial class ParameterSettings
    {
        public DateTime ExtraHourNightShift { get; set; }
        public DateTime ExtraHourNightShiftEnd { get; set; }
        public bool RequiredApprovalMovementsOutsideSchedule { get; set; }
        public bool RejectedMovementsOutsideScheduleCreateMovementOnSchedule { get; set; }
        public bool NeedToBeInZoneForMovimentsBeAccepted { get; set; }
        public string VacationsCode { get; set; }
        public bool RequiredObservationOnMobile { get; set; }
    }
}
