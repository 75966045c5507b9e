/*
 * Reports on employees read from the database: data change history, closed days, movements, career
 * functions and birthdays. Most run parameterised SQL through GenericRepository.QueryCustom; the
 * movements report reads a DataTable from DbMethods. The movement and career function reports take
 * employee DTOs and keep the first DTO for each id. That DTO's number, name and department fill
 * every row of its employee.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using time.track.logic.Dtos;
using time.track.utils.ReportViewModel;

namespace time.track.logic.Reporting
{
    /// <summary>Reports on employees' data.</summary>
    public partial class EmployeeReport : ReportBase
    {
        /// <summary>
        /// The logic is kept by ReportBase as pLogic, which every report here reads from.
        /// </summary>
        public EmployeeReport(Logic logic) : base(logic)
        {
        }

        /// <summary>Every change of employee data asked for (approved or not), newest first.</summary>
        public List<EmployeesDataChangedHistoricReportViewModel> GetEmployeesDataChangedHistoricReport() =>
            pLogic.Database.GenericRepository.QueryCustom<EmployeesDataChangedHistoricReportViewModel>(@"SELECT e.Number, e.Name AS EmployeeName, c.Name, c.OldValue, c.Value, c.Approved, c.CreatedAt
                FROM EmployeesDataChanged c INNER JOIN Employees e ON e.IdEmployees = c.IdEmployees
                WHERE c.DeletedAt IS NULL ORDER BY c.CreatedAt DESC").ToList();

        /// <summary>The employees' days in the range (work resume) and whether each is validated; only validated ones if asked.</summary>
        public List<EmployeesDaysClosedReportViewModel> GetEmployeesDaysClosedReport(List<Guid> idEmployees, DateTime startDate, DateTime endDate, bool onlyDaysClosed) =>
            pLogic.Database.GenericRepository.QueryCustom<EmployeesDaysClosedReportViewModel>(@"SELECT e.Number, e.Name, w.Date, w.Closed
                FROM WorkResume w INNER JOIN Employees e ON e.IdEmployees = w.IdEmployee
                WHERE w.DeletedAt IS NULL AND w.IdEmployee IN @Ids AND w.Date BETWEEN @Start AND @End" + (onlyDaysClosed ? " AND w.Closed = 1" : "") + " ORDER BY e.Name, w.Date",
                new { Ids = idEmployees, Start = startDate.Date, End = endDate.Date.AddDays(1).AddSeconds(-1) }).ToList();

        /// <summary>The employees' movements (not ignored) from the start day to the end of the end day.</summary>
        public List<EmployeeMovimentsReportViewModel> GetEmployeeMovimentsReport(List<EmployeeReportDto> employees, DateTime startDate, DateTime endDate)
        {
            // Repeated ids keep their first DTO. With no employees, no query is made and an empty
            // list is returned.
            var byId = employees.GroupBy(x => x.IdEmployees).ToDictionary(g => g.Key, g => g.First());
            if (byId.Count == 0)
                return new List<EmployeeMovimentsReportViewModel>();
            // The ids go to the query as one comma-joined text. The range runs from the start day
            // to endDate.GetEndDay().
            DataTable table = pLogic.DbMethods.GetEmployeeAllMovimentsByListIdEmployeesAndInterval(string.Join(",", byId.Keys), startDate.Date, endDate.GetEndDay());
            // Each returned row is matched back to its DTO through its idEmployee column.
            return table.Rows.Cast<DataRow>().Select(r => new { e = byId[(Guid)r["idEmployee"]], r }).Select(x => new EmployeeMovimentsReportViewModel
            {
                Number = x.e.Number, Name = x.e.Name, DepartmentName = x.e.DepartmentName, Date = (DateTime)x.r["date"]
            }).ToList();
        }

        /// <summary>The career function each employee holds on the date (started on or before it, not ended before it).</summary>
        public List<CareerFunctionReportViewModel> GetCareerFunctionReport(List<EmployeeReportDto> employees, DateTime date)
        {
            // As in the movements report, repeated ids keep the first DTO and an empty selection
            // skips the query.
            var byId = employees.GroupBy(x => x.IdEmployees).ToDictionary(g => g.Key, g => g.First());
            if (byId.Count == 0)
                return new List<CareerFunctionReportViewModel>();
            // An assignment counts when it has no start or starts on or before date.GetEndDay(),
            // and has no end or ends on or after the date's start. Example: for 10 May, one ending
            // 9 May 23:00 is left out. An employee with several current functions gets several
            // rows.
            var rows = pLogic.Database.GenericRepository.QueryCustom<CareerFunctionRow>(@"SELECT ec.IdEmployee, c.Code, c.Name
                FROM EmployeesCareerFunctions ec INNER JOIN CareerFunction c ON c.IdCareerFunction = ec.IdCareerFunction
                WHERE ec.DeletedAt IS NULL AND ec.IdEmployee IN @Ids AND (ec.StartDate IS NULL OR ec.StartDate <= @Date) AND (ec.EndDate IS NULL OR ec.EndDate >= @Day)
                ORDER BY ec.StartDate", new { Ids = byId.Keys.ToList(), Date = date.GetEndDay(), Day = date.Date });
            // Rows are re-sorted by employee name. OrderBy is stable, so one employee's functions
            // keep the query's order by start date.
            return rows.Select(r => new CareerFunctionReportViewModel
            {
                Number = byId[r.IdEmployee].Number, Name = byId[r.IdEmployee].Name, DepartmentName = byId[r.IdEmployee].DepartmentName,
                Code = r.Code, CareerFunction = r.Name
            }).OrderBy(x => x.Name).ToList();
        }

        /// <summary>
        /// Holds one row of the career function query; its property names match the selected
        /// columns.
        /// </summary>
        private class CareerFunctionRow
        {
            public Guid IdEmployee { get; set; }
            public string Code { get; set; }
            public string Name { get; set; }
        }

        /// <summary>The enabled employees born in the date's month, by day of birth.</summary>
        public List<BirthdaysReportViewModel> GetBirthdaysReport(DateTime date) =>
            pLogic.Database.GenericRepository.QueryCustom<BirthdaysReportViewModel>(@"SELECT e.Number, e.Name, d.Name AS DepartmentName, e.DateBirth
                FROM Employees e LEFT JOIN Department d ON d.IdDepartment = e.IdDepartment
                WHERE e.DeletedAt IS NULL AND e.Enable = 1 AND e.DateBirth IS NOT NULL")
                .Where(x => x.DateBirth.Month == date.Month).OrderBy(x => x.DateBirth.Day).ThenBy(x => x.Name).ToList();
    }
}
