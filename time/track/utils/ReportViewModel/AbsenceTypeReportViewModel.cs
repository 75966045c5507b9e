namespace time.track.utils.ReportViewModel
{
    /// <summary>One employee's absences of one reason in the period.</summary>
    public class AbsenceTypeReportViewModel
    {
        public int Number { get; set; }
        public string RhEmployeeNumber { get; set; }
        public string Name { get; set; }
        public string Department { get; set; }
        public string Reason { get; set; }
        public int Days { get; set; }
        /// <summary>The absences' time as hh:mm.</summary>
        public string Hours { get; set; }
        /// <summary>The days absent, as dd-MM-yyyy, one after the other.</summary>
        public string DaysList { get; set; }
    }
}
