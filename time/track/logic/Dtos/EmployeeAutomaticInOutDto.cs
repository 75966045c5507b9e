/*
 * Holds an employee's settings for adding movements automatically between BeginDate and EndDate:
 * which movements, on which days and at what time. RandomTime and LastRun sit beside them, and the
 * class has no key or table attribute.
 */
using System;

namespace time.track.logic.Dtos
{
    public class EmployeeAutomaticInOutDto
    {
        public int AccordingToSchedule { get; set; }
        public bool AddBreakMovements { get; set; }
        public bool AddEntryExitMovements { get; set; }
        public DateTime BeginDate { get; set; }
        public string DaysToRepeat { get; set; }
        public DateTime EndDate { get; set; }
        public Guid IdEmployee { get; set; }
        public DateTime LastRun { get; set; }
        public Guid MovimentType { get; set; }
        public bool OnlyAddIfHaveMovements { get; set; }
        public DateTime RandomTime { get; set; }
        public string Time { get; set; }
    }
}
