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
    }
}
