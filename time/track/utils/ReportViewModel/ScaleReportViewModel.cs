using System;

namespace time.track.utils.ReportViewModel
{
    /// <summary>A service scale an employee is on (EmployeesScaleServices) for part of the period: the scale and its start and end dates.</summary>
    public class ScaleReportViewModel
    {
        public int Number { get; set; }
        public string Name { get; set; }
        public string DepartmentName { get; set; }
        public string Scale { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
    }
}
