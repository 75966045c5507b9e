namespace time.track.utils.ReportViewModel
{
    public class VacationReportViewModel
    {
        public int Number { get; set; }
        public string RhEmployeeNumber { get; set; }
        public string Name { get; set; }
        public string Department { get; set; }
        /// <summary>The year's approved vacation periods, one after the other.</summary>
        public string Periods { get; set; }
        public float Days { get; set; }
        /// <summary>Days the employee may take in the year: the year's total and the older days.</summary>
        public float Total { get; set; }
        public float Remaining { get; set; }
    }
}
