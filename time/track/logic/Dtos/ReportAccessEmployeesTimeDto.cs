/*
 * Holds one report row pairing an entry and exit for an employee at a device. ExitMovement is
 * nullable, so a row can have an entry with no exit; TotalTime is kept as a string rather than a
 * TimeSpan.
 */
using System;

namespace time.track.logic.Dtos
{
    public class ReportAccessEmployeesTimeDto
    {
        public string DepartmentName { get; set; }
        public string DeviceName { get; set; }
        public DateTime EntryMovement { get; set; }
        public DateTime? ExitMovement { get; set; }
        public Guid IdEmployees { get; set; }
        public string Name { get; set; }
        public int Number { get; set; }
        public string TotalTime { get; set; }
    }
}
