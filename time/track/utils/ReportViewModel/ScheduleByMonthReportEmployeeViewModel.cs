/*
 * An employee's row in the month schedule report: the day cells, held both as the Days list and as
 * fixed Day01 to Day31 columns, and the month's counts and hour balances, all kept as text.
 */
using System;
using System.Collections.Generic;

namespace time.track.utils.ReportViewModel
{
    public class ScheduleByMonthReportEmployeeViewModel
    {
        /// <summary>
        /// Balance and BalanceMonthBefore are strings, so comparing or adding them means parsing
        /// them first.
        /// </summary>
        public string Balance { get; set; }
        public string BalanceMonthBefore { get; set; }
        public string DayOff { get; set; }
        /// <summary>
        /// A list of any length, unlike the fixed columns below, which always number 31.
        /// </summary>
        public List<ScheduleByMonthReportDaysViewModel> Days { get; set; }
        /// <summary>
        /// Dep and Department are separate strings; nothing here sets either one from the other.
        /// </summary>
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
        /// <summary>
        /// A fixed column for each day of the month; in a month of 28 to 30 days, the columns past
        /// its last day have no day to hold.
        /// </summary>
        public string Day01 { get; set; }
        public string Day02 { get; set; }
        public string Day03 { get; set; }
        public string Day04 { get; set; }
        public string Day05 { get; set; }
        public string Day06 { get; set; }
        public string Day07 { get; set; }
        public string Day08 { get; set; }
        public string Day09 { get; set; }
        public string Day10 { get; set; }
        public string Day11 { get; set; }
        public string Day12 { get; set; }
        public string Day13 { get; set; }
        public string Day14 { get; set; }
        public string Day15 { get; set; }
        public string Day16 { get; set; }
        public string Day17 { get; set; }
        public string Day18 { get; set; }
        public string Day19 { get; set; }
        public string Day20 { get; set; }
        public string Day21 { get; set; }
        public string Day22 { get; set; }
        public string Day23 { get; set; }
        public string Day24 { get; set; }
        public string Day25 { get; set; }
        public string Day26 { get; set; }
        public string Day27 { get; set; }
        public string Day28 { get; set; }
        public string Day29 { get; set; }
        public string Day30 { get; set; }
        public string Day31 { get; set; }
    }
}
