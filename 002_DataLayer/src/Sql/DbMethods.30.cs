using System;
using System.Data;
using System.Linq;

namespace DataLayer.Sql
{
    public partial class DbMethods
    {
        /// <summary>
        /// The movements with a work code (not ignored) in the range, of the employees listed ("'id1', 'id2'") and on the tasks whose
        /// codes are listed ("'A1', 'B2'"), a list left empty taking them all; by employee and date. Each with its employee (idEmployee,
        /// number, name, idDepartment, depName), movimentType, workCode and the task of that code (idTaskManagement, code, taskName,
        /// idTaskManagementUnits, taskManagementIndexType, taskManagementIndexValue, idCostCenter and its name costCenter).
        /// </summary>
        public DataTable GetWorkCodeMovementsFromInterval(string idEmployees, string codes, DateTime startDate, DateTime endDate)
        {
            var employees = IdList(idEmployees);
            var taskCodes = (codes ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(c => c.Trim().Trim('\'')).ToList();
            return repository.QueryDataTable(@"
                SET DATEFORMAT ymd;
                SELECT m.idEmployee, e.number, e.name, e.idDepartment, d.name AS depName, m.date, m.movimentType, m.workCode,
                       t.idTaskManagement, t.code, t.name AS taskName, t.idTaskManagementUnits, t.taskManagementIndexType, t.taskManagementIndexValue,
                       t.idCostCenter, c.name AS costCenter
                FROM Moviments m
                INNER JOIN Employees e ON e.idEmployees = m.idEmployee
                INNER JOIN TaskManagement t ON t.code = m.workCode AND t.deletedAt IS NULL
                LEFT JOIN Department d ON d.idDepartment = e.idDepartment
                LEFT JOIN CostCenter c ON c.idCostCenter = t.idCostCenter
                WHERE m.deletedAt IS NULL AND m.ignored = 0 AND m.date BETWEEN @start AND @end"
                + (employees.Count > 0 ? " AND m.idEmployee IN @employees" : "")
                + (taskCodes.Count > 0 ? " AND m.workCode IN @taskCodes" : "") + @"
                ORDER BY e.number, m.idEmployee, m.date",
                new { start = startDate, end = endDate, employees, taskCodes });
        }
    }
}
