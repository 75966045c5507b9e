using System.Collections.Generic;

namespace time.track.utils.ReportViewModel
{
    /// <summary>The hours per task report: a row a task, or a task and employee.</summary>
    public class TaskManagementReportViewModel
    {
        public List<TaskHoursViewModel> Rows { get; set; } = new List<TaskHoursViewModel>();
    }
}
