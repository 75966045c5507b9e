/*
 * Holds one employee's totals row in the work resume report: the same identity fields as
 * WorkResumeEmployeeViewModel, then Expected, Efective and Extra time and the late, injustified,
 * nocturnal and extra-hour totals, all kept as strings rather than numbers.
 */
using System;

namespace time.track.utils.ReportViewModel
{
    public class WorkResumeTotalViewModel
    {
        public string Department { get; set; }
        public string Efective { get; set; }
        public string Expected { get; set; }
        public string Extra { get; set; }
        public string Function { get; set; }
        public Guid IdEmployee { get; set; }
        public string Name { get; set; }
        public int Number { get; set; }
        public string TotalExtraHours1 { get; set; }
        public string TotalExtraHours2 { get; set; }
        public string TotalExtraHoursHoliday { get; set; }
        public string TotalExtraHoursSunday { get; set; }
        public string TotalInjustified { get; set; }
        public string TotalLate { get; set; }
        public string TotalNocturnal { get; set; }
    }
}
