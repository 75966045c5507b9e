/*
 * An employee's row in the extra hours report: a cell per day in Days and the period's total extra
 * hours as text; Days starts as null.
 */
using System;
using System.Collections.Generic;

namespace time.track.utils.ReportViewModel
{
    public class ExtraHoursReportViewModel
    {
        public List<ExtraHoursReportViewModelDaysViewModel> Days { get; set; }
        public string Department { get; set; }
        public Guid IdEmployee { get; set; }
        public string Name { get; set; }
        public int Number { get; set; }
        public string RhEmployeeNumber { get; set; }
        public string TotalExtraHours { get; set; }
    }
}
