namespace time.track.logic
{
    public partial class ParameterSettings
    {
        public bool DiscountAbsencesFromExpectedHours { get; set; }
        public bool IgnoreHolidays { get; set; }
    }
}
