/*
 * An employee's contract line: number, name, department and contract, with a start date that may
 * be null and an end date that always holds a value.
 */
using System;

namespace time.track.utils.ReportViewModel
{
    public class EmployeesContractsReportViewModel
    {
        public int Number { get; set; }
        public string Name { get; set; }
        public string DepartmentName { get; set; }
        public string Contract { get; set; }
        public DateTime? StartDate { get; set; }
        public DateTime EndDate { get; set; }
    }
}
