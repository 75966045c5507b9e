namespace time.track.utils.ReportViewModel
{
    public class VacationResumeReportViewModel
    {
        public int Number { get; set; }
        public string RhEmployeeNumber { get; set; }
        public string Name { get; set; }
        public string Department { get; set; }
        public float Older { get; set; }
        public float Total { get; set; }
        /// <summary>Approved vacation days of the year.</summary>
        public float Used { get; set; }
        /// <summary>Vacation days of the year still waiting for approval.</summary>
        public float NotApproved { get; set; }
        public float Remaining { get; set; }
    }
}
