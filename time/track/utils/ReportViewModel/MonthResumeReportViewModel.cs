/*
 * The month summary report for StartDate to EndDate: an employee's row each in Employees, plus
 * totals for the period, most of them text, Absenteeism an int and TotalVacations a double.
 */
using System;
using System.Collections.Generic;

namespace time.track.utils.ReportViewModel
{
    public class MonthResumeReportViewModel
    {
        public int Absenteeism { get; set; }
        public List<MonthResumeWithExtraHoursEmployeeViewModel> Employees { get; set; }
        public DateTime EndDate { get; set; }
        public DateTime StartDate { get; set; }
        public string TotalExtraHours { get; set; }
        public string TotalJustifiedAbsences { get; set; }
        public string TotalLate { get; set; }
        public string TotalMinWorkHours { get; set; }
        public string TotalUnjustifiedAbsences { get; set; }
        public double TotalVacations { get; set; }
        public string TotalWorkHours { get; set; }
    }
}
