using System;

namespace time.track.utils.ReportViewModel
{
    /// <summary>An employee's day in the period with the schedule planned for it (abbreviation, name and hours).</summary>
    public class EmployeesSchedulesReportViewModel
    {
        public int Number { get; set; }
        public string Name { get; set; }
        public string DepartmentName { get; set; }
        public DateTime Date { get; set; }
        public string Abbreviation { get; set; }
        public string Schedule { get; set; }
        public string EntryHour { get; set; }
        public string ExitHour { get; set; }
    }
}
