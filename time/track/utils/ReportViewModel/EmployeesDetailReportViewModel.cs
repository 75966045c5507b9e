/*
 * Holds the employee detail row; EmployeesCustomExportReportViewModel derives from it without
 * adding members, so adding or renaming a property here changes the custom export rows too.
 */
using System;

namespace time.track.utils.ReportViewModel
{
    /// <summary>An employee's personal and company data, as the employees detail report shows them.</summary>
    public class EmployeesDetailReportViewModel
    {
        public int Number { get; set; }
        public string Name { get; set; }
        public string DepartmentName { get; set; }
        public string Profession { get; set; }
        /// <summary>
        /// Birth and join dates are nullable and stay null when no date is set.
        /// </summary>
        public DateTime? DateBirth { get; set; }
        public DateTime? JoinDate { get; set; }
        public string Address { get; set; }
        public string PostalCode { get; set; }
        public string CompanyEmail { get; set; }
        public string PersonalEmail { get; set; }
        public string PersonalMobilePhone { get; set; }
    }
}
