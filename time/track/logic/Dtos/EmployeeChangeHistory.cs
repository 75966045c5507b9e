using System;

namespace time.track.logic.Dtos
{
    /// <summary>A change of an employee's data (EmployeesDataChanged) with the employee's number and name.</summary>
    public class EmployeeChangeHistory
    {
        public int Number { get; set; }
        public string EmployeeName { get; set; }
        public string Name { get; set; }
        public string OldValue { get; set; }
        public string Value { get; set; }
        public bool Approved { get; set; }
        public DateTime? CreatedAt { get; set; }
    }
}
