namespace time.track.logic
{
    public partial class ParameterSettings
    {
        public bool ShowEmployeesDepartmentInAllReports { get; set; }
        public string CompanyName { get; set; } = "";
        public int NumberOfDaysToCalcCapacity { get; set; }
    }
}
