/*
 * Builds employee reports from database rows and the schedule logic. The contact, detail and
 * custom export lists all go through GetEmployeesReportRows, which passes each employee and its
 * department name to a mapping. The schedules report turns each distinct employee into their
 * scheduled days. The meal allowance report counts each employee's distinct days with effective
 * work and subtracts those covered by an absence whose reason discounts the allowance.
 */
using System;
using System.Collections.Generic;
using time.track.utils.ReportViewModel;
using System.Linq;
using time.track.logic.Dtos;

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

        /// <summary>
        /// Shared by the detail and custom export reports. T must derive from
        /// EmployeesDetailReportViewModel, so both get the same fields set here; any other field of
        /// T keeps what T's constructor gives it.
        /// </summary>
        private List<T> GetEmployeesDetail<T>(List<Guid> idEmployees) where T : EmployeesDetailReportViewModel, new() =>
            pLogic.Database.GetEmployeesReportRows(idEmployees, (e, department) => new T
            {
                // A join date stored as DateTime.MinValue means no join date and becomes null.
                Number = e.Number, Name = e.Name, DepartmentName = department, Profession = e.Profession,
                DateBirth = e.DateBirth, JoinDate = e.JoinDateDecrypt == DateTime.MinValue ? (DateTime?)null : e.JoinDateDecrypt,
                Address = e.AddressDecrypt, PostalCode = e.PostalCode, CompanyEmail = e.CompanyEmailDecrypt,
                PersonalEmail = e.PersonalEmailDecrypt, PersonalMobilePhone = e.PersonalMobilePhone
            });

        /// <summary>Each employee's days from the start to the end date with the schedule the employee has on each (days without one are left out).</summary>
        public List<EmployeesSchedulesReportViewModel> GetEmployeesSchedulesReport(List<EmployeeReportDto> employees, DateTime startDate, DateTime endDate)
        {
            var result = new List<EmployeesSchedulesReportViewModel>();
            // Repeated entries for one employee collapse to the first. Employees are sorted by
            // name and each one's days by date, so the rows come out grouped by employee. The
            // start loses its time of day; the end date is passed as given.
            foreach (var employee in employees.GroupBy(x => x.IdEmployees).Select(g => g.First()).OrderBy(x => x.Name))
                foreach (var day in pLogic.Core.GetSchedulesDictionary(employee.IdEmployees, startDate.Date, endDate).Values.Where(d => d.EmployeeHasSchedule).OrderBy(d => d.Date))
                    result.Add(new EmployeesSchedulesReportViewModel
                    {
                        Number = employee.Number, Name = employee.Name, DepartmentName = employee.DepartmentName, Date = day.Date,
                        Abbreviation = day.Abbreviation, Schedule = day.Name, EntryHour = day.EntryHourDate.ToString("HH:mm"), ExitHour = day.ExitHourDate.ToString("HH:mm")
                    });
            return result;
        }

        /// <summary>
        /// Each employee's meal allowance in the range: the days with effective work, less those with an approved absence
        /// whose reason discounts the meal allowance; employees without worked days are left out.
        /// </summary>
        public MealAllowanceReportViewModel GetMealAllowanceReport(List<Guid> idEmployees, DateTime startDate, DateTime endDate)
        {
            // Rows is created up front, so the caller gets an empty list rather than null when no
            // employees are passed or none of them worked.
            var result = new MealAllowanceReportViewModel { Rows = new List<MealAllowanceRowViewModel>() };
            if (idEmployees == null || idEmployees.Count == 0)
                return result;
            // Only days with effective work hours above zero count. The range runs from the start
            // of the start day to endDate.GetEndDay().
            var days = pLogic.Database.GetWorkResumeListDto(idEmployees, startDate.Date, endDate.GetEndDay()).Where(x => x.EfectiveWorkHoursTimeSpan > TimeSpan.Zero).ToList();
            // Absences are fetched once for all employees and split per employee in the loop. Only
            // those whose reason discounts the meal allowance are kept.
            var discounting = pLogic.Database.GetAbsencesWithReasonListDto(idEmployees, startDate.Date, endDate.GetEndDay()).Where(x => x.Reason.DiscountMealAllowance).ToList();
            foreach (var row in pLogic.Database.GetEmployeesReportRows(idEmployees, (e, department) => new { e.IdEmployees, Row = new MealAllowanceRowViewModel { Number = e.Number, Name = e.Name, DepartmentName = department } }))
            {
                // Days are compared by date only and made distinct, so several work resume entries
                // on one day count as one worked day.
                var worked = days.Where(x => x.IdEmployee == row.IdEmployees).Select(x => x.Date.Date).Distinct().ToList();
                // An employee with no worked day gets no row at all.
                if (worked.Count == 0)
                    continue;
                var absences = discounting.Where(x => x.Absence.IdEmployees == row.IdEmployees).ToList();
                row.Row.WorkedDays = worked.Count;
                // A worked day is discounted when any kept absence spans it, and overlapping
                // absences count the day once. Example: worked on the 3rd, 4th and 5th with an
                // absence from the 4th 10:00 to the 5th 00:00. The 4th and 5th are both
                // discounted, giving WorkedDays 3, DiscountedDays 2, MealAllowanceDays 1.
                row.Row.DiscountedDays = worked.Count(d => absences.Any(a => a.StartDate.Date <= d && a.EndDate >= d));
                row.Row.MealAllowanceDays = row.Row.WorkedDays - row.Row.DiscountedDays;
                result.Rows.Add(row.Row);
            }
            return result;
        }
    }
}
