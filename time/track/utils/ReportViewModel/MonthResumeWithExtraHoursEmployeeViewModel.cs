/*
 * An employee's row in the month summary report: identity, days worked, absences, holidays,
 * lateness, minimum, worked and extra hours, and observations.
 */
using System;

namespace time.track.utils.ReportViewModel
{
    public class MonthResumeWithExtraHoursEmployeeViewModel
    {
        /// <summary>
        /// Count, like every figure here except Number and IdEmployee, is a string, so any sum over
        /// these values has to parse them first.
        /// </summary>
        public string Count { get; set; }
        public string DaysWork { get; set; }
        public string Department { get; set; }
        public string Holidays { get; set; }
        public Guid IdEmployee { get; set; }
        public string InjustifiedAbsences { get; set; }
        public string JustifiedAbsences { get; set; }
        public string JustifyString { get; set; }
        public string MinWorkHours { get; set; }
        public string Name { get; set; }
        public int Number { get; set; }
        public string Observations { get; set; }
        public string RhEmployeeNumber { get; set; }
        public string TotalExtraHours { get; set; }
        public string TotalLate { get; set; }
        public string TotalWorkHours { get; set; }
    }
}
