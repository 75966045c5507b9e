using System;

namespace time.track.utils.ReportViewModel
{
    /// <summary>A movement an employee made on a task (its work code): employee number and name, date, task code and name.</summary>
    public class TaskManagementMovementReportViewModel
    {
        public int Number { get; set; }
        public string EmployeeName { get; set; }
        public DateTime Date { get; set; }
        public string Code { get; set; }
        public string TaskName { get; set; }
    }
}
