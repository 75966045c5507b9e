namespace time.track.logic
{
    public partial class ParameterSettings
    {
        public string PortalPasswordRegex { get; set; } = ".*";
        public bool DiscountAbsencesFromExpectedHours { get; set; }
        public bool IgnoreHolidays { get; set; }
        public bool ShowEmployeesDepartmentInAllReports { get; set; }
    }
}
