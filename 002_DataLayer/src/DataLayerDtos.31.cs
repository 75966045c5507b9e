using System;
using System.Collections.Generic;
using System.Linq;
using time.track.utils.ReportViewModel;

namespace DataLayer
{
    public partial class DataLayerDtos
    {
        /// <summary>The employees' contracts that end from today to the end of the end date, soonest first.</summary>
        public List<EmployeesContractsReportViewModel> GetEmployeesContractsReportViewModelList(List<Guid> idEmployees, DateTime endDate) =>
            GenericRepository.QueryCustom<EmployeesContractsReportViewModel>(@"SELECT e.Number, e.Name, d.Name AS DepartmentName, c.Name AS Contract, ec.StartDate, ec.EndDate
                FROM EmployeesContracts ec INNER JOIN Employees e ON e.IdEmployees = ec.IdEmployee
                LEFT JOIN Contract c ON c.IdContract = ec.IdContract LEFT JOIN Department d ON d.IdDepartment = e.IdDepartment
                WHERE ec.DeletedAt IS NULL AND e.DeletedAt IS NULL AND ec.IdEmployee IN @Ids AND ec.EndDate BETWEEN @Start AND @End
                ORDER BY ec.EndDate, e.Name", new { Ids = idEmployees, Start = DateTime.Today, End = endDate.Date.AddDays(1).AddSeconds(-1) }).ToList();

        /// <summary>Per employee and salary type, the salary values dated in the date's month added up.</summary>
        public List<EmployeeSalaryReportViewModel> GetEmployeeSalaryReportViewModelList(List<Guid> idEmployees, DateTime month) =>
            GenericRepository.QueryCustom<EmployeeSalaryReportViewModel>(@"SELECT e.Number, e.Name, d.Name AS DepartmentName, s.SalaryType, SUM(s.Value) AS Value
                FROM EmployeesSalary s INNER JOIN Employees e ON e.IdEmployees = s.IdEmployee LEFT JOIN Department d ON d.IdDepartment = e.IdDepartment
                WHERE s.DeletedAt IS NULL AND e.DeletedAt IS NULL AND s.IdEmployee IN @Ids AND s.Date >= @Start AND s.Date < @End
                GROUP BY e.Number, e.Name, d.Name, s.SalaryType ORDER BY e.Name, s.SalaryType",
                new { Ids = idEmployees, Start = new DateTime(month.Year, month.Month, 1), End = new DateTime(month.Year, month.Month, 1).AddMonths(1) }).ToList();
    }
}
