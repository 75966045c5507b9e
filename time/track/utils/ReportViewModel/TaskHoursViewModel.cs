namespace time.track.utils.ReportViewModel
{
    /// <summary>The time on a task (code and name) of an employee (number, name, department), in minutes and as hours (HH:mm); the employee left empty in a task's total.</summary>
    public class TaskHoursViewModel
    {
        public int Number { get; set; }
        public string EmployeeName { get; set; }
        public string DepartmentName { get; set; }
        public string Code { get; set; }
        public string TaskName { get; set; }
        public int Minutes { get; set; }
        public string Hours { get; set; }
    }
}
