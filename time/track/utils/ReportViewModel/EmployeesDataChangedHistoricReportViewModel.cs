/*
 * One change in an employee's data history: the changed item's name, its old and new values,
 * whether it was approved, and a creation time that may be null.
 */
using System;

namespace time.track.utils.ReportViewModel
{
    public class EmployeesDataChangedHistoricReportViewModel
    {
        public int Number { get; set; }
        public string EmployeeName { get; set; }
        public string Name { get; set; }
        public string OldValue { get; set; }
        public string Value { get; set; }
        public bool Approved { get; set; }
        public DateTime? CreatedAt { get; set; }
    }
}
