/*
 * An employee's row in the absence report: number, names and department, a cell per day in Days,
 * and the period's counts of justified and unjustified absences and vacations.
 */
using System.Collections.Generic;

namespace time.track.utils.ReportViewModel
{
    public class AbsenceReportViewModel
    {
        public List<AbsenceReportDaysViewModel> Days { get; set; }
        public string Department { get; set; }
        public string Name { get; set; }
        public int Number { get; set; }
        public string RhEmployeeNumber { get; set; }
        public int TotalJustifiedAbsences { get; set; }
        public int TotalUnjustifiedAbsences { get; set; }
        public int TotalVacations { get; set; }
    }
}
