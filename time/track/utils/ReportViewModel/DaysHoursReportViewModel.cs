/*
 * An employee's row in the days and hours report: a cell per day in Days, and the period's
 * minimum, worked and extra hours kept as text.
 */
using System;
using System.Collections.Generic;

namespace time.track.utils.ReportViewModel
{
    public class DaysHoursReportViewModel
    {
        /// <summary>
        /// Starts as an empty list, so cells can be added without creating it first.
        /// </summary>
        public List<DaysHoursReportViewModelDaysViewModel> Days { get; set; } = new List<DaysHoursReportViewModelDaysViewModel>();
        public string Department { get; set; }
        public Guid IdEmployee { get; set; }
        public string MinWorkHours { get; set; }
        public string Name { get; set; }
        public int Number { get; set; }
        public string RhEmployeeNumber { get; set; }
        public string TotalExtraHours { get; set; }
        public string TotalWorkHours { get; set; }
    }
}
