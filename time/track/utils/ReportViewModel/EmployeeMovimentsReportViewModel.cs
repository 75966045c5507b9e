/*
 * One movement in the employee movements report: who made it (number, name and department) and
 * when.
 */
using System;

namespace time.track.utils.ReportViewModel
{
    public class EmployeeMovimentsReportViewModel
    {
        public int Number { get; set; }
        public string Name { get; set; }
        public string DepartmentName { get; set; }
        public DateTime Date { get; set; }
    }
}
