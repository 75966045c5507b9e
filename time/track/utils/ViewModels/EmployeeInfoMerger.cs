/*
 * Extension method that copies name, number, photo URL and department from matching employee
 * records onto each row in place, matching the row's IdEmployee against the employee's
 * IdEmployees.
 */
using System.Collections.Generic;
using System.Linq;
using time.track.logic.Dtos;

namespace time.track.utils.ViewModels
{
    /// <summary>Fills the employee display fields of view model rows from the logged user's employee list.</summary>
    public static class EmployeeInfoMerger
    {
        public static void MergeEmployeeDisplayInfo<T>(this List<T> rows, List<EmployeeAggregateDto> employees) where T : IHasEmployeeDisplayInfo
        {
            if (rows == null || employees == null)
                return;
            // Grouping first keeps the first record for a repeated id, where ToDictionary alone
            // would throw on the duplicate key.
            var byId = employees.GroupBy(e => e.IdEmployees).ToDictionary(g => g.Key, g => g.First());
            foreach (var row in rows)
            {
                // A row with no matching employee keeps its current display values.
                if (!byId.TryGetValue(row.IdEmployee, out var employee))
                    continue;
                row.Name = employee.Name;
                row.Number = employee.Number;
                row.PhotoUrl = employee.PhotoUrl;
                row.DepartmentName = employee.DepartmentName;
            }
        }
    }
}
