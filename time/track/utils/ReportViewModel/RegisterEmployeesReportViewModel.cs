/*
 * Holds the register row; its fields match the first seven of EmployeesDetailReportViewModel,
 * leaving out the postal code, emails and phone, and both dates may be null.
 */
using System;

namespace time.track.utils.ReportViewModel
{
    /// <summary>An employee's line in the register of employees.</summary>
    public class RegisterEmployeesReportViewModel
    {
        public int Number { get; set; }
        public string Name { get; set; }
        public string DepartmentName { get; set; }
        public string Profession { get; set; }
        public DateTime? DateBirth { get; set; }
        public DateTime? JoinDate { get; set; }
        public string Address { get; set; }
    }
}
