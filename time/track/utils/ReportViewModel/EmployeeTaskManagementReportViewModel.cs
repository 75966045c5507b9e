using System.Collections.Generic;

namespace time.track.utils.ReportViewModel
{
    /// <summary>The hours by employees report: a row an employee and task.</summary>
    public class EmployeeTaskManagementReportViewModel
    {
        public List<TaskHoursViewModel> Rows { get; set; } = new List<TaskHoursViewModel>();
    }
}
