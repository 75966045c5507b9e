using System;
using System.Collections.Generic;
using time.track.utils.ReportViewModel;

namespace time.track.logic.Reporting
{
    public partial class EmployeeReport
    {
        /// <summary>The listed employees with their department, profession and company contacts.</summary>
        public List<EmployeeReportViewModel> GetEmployeeReport(List<Guid> idEmployees) =>
            pLogic.Database.GetEmployeesReportRows(idEmployees, (e, department) => new EmployeeReportViewModel
            {
                Number = e.Number, Name = e.Name, DepartmentName = department, Profession = e.Profession,
                CompanyEmail = e.CompanyEmailDecrypt, PersonalMobilePhone = e.PersonalMobilePhone, Enable = e.Enable
            });

        /// <summary>The listed employees' personal and company data.</summary>
        public List<EmployeesDetailReportViewModel> GetEmployeesDetailReport(List<Guid> idEmployees) => GetEmployeesDetail<EmployeesDetailReportViewModel>(idEmployees);

        /// <summary>The listed employees' rows of the custom export grid.</summary>
        public List<EmployeesCustomExportReportViewModel> GetEmployeesCustomExportReport(List<Guid> idEmployees) => GetEmployeesDetail<EmployeesCustomExportReportViewModel>(idEmployees);

        private List<T> GetEmployeesDetail<T>(List<Guid> idEmployees) where T : EmployeesDetailReportViewModel, new() =>
            pLogic.Database.GetEmployeesReportRows(idEmployees, (e, department) => new T
            {
                Number = e.Number, Name = e.Name, DepartmentName = department, Profession = e.Profession,
                DateBirth = e.DateBirth, JoinDate = e.JoinDateDecrypt == DateTime.MinValue ? (DateTime?)null : e.JoinDateDecrypt,
                Address = e.AddressDecrypt, PostalCode = e.PostalCode, CompanyEmail = e.CompanyEmailDecrypt,
                PersonalEmail = e.PersonalEmailDecrypt, PersonalMobilePhone = e.PersonalMobilePhone
            });
    }
}
