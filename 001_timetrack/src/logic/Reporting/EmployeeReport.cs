using System;
using System.Collections.Generic;
using System.Linq;
using time.track.utils.ReportViewModel;

namespace time.track.logic.Reporting
{
    /// <summary>Reports on employees' data.</summary>
    public partial class EmployeeReport : ReportBase
    {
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
    }
}
