using System;
using System.Collections.Generic;

namespace time.track.utils.ReportViewModel
{
    public class ScheduleByMonthReportEmployeeViewModel
    {
        public string Balance { get; set; }
        public string BalanceMonthBefore { get; set; }
        public string DayOff { get; set; }
        public List<ScheduleByMonthReportDaysViewModel> Days { get; set; }
        public string Dep { get; set; }
        public string Department { get; set; }
        public Guid IdEmployee { get; set; }
        public string Name { get; set; }
        public int Number { get; set; }
        public string NumberHoursExpected { get; set; }
        public string NumberHoursSchedule { get; set; }
        public string NumberHoursVacations { get; set; }
        public string NumberSchedules { get; set; }
        public string RhEmployeeNumber { get; set; }
        public string Vacations { get; set; }
    }
}
