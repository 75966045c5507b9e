/*
 * An employee's row in the week schedule grid: seven day columns, each a value with a back colour
 * and a text colour, plus the employee's identity and observations.
 */
using System;

namespace time.track.utils.ReportViewModel
{
    public class ScheduleByWeekDataViewModel
    {
        public string Department { get; set; }
        /// <summary>
        /// Each day is a triple of properties, the value plus its BackColor and TextColor, so
        /// renaming a day means renaming all three together.
        /// </summary>
        public string GridColumnEmployeeWeekDom { get; set; }
        public string GridColumnEmployeeWeekDomBackColor { get; set; }
        public string GridColumnEmployeeWeekDomTextColor { get; set; }
        /// <summary>
        /// The day triples are declared in alphabetical order of their suffixes, so their order
        /// here says nothing about which day comes first.
        /// </summary>
        public string GridColumnEmployeeWeekQua { get; set; }
        public string GridColumnEmployeeWeekQuaBackColor { get; set; }
        public string GridColumnEmployeeWeekQuaTextColor { get; set; }
        public string GridColumnEmployeeWeekQui { get; set; }
        public string GridColumnEmployeeWeekQuiBackColor { get; set; }
        public string GridColumnEmployeeWeekQuiTextColor { get; set; }
        public string GridColumnEmployeeWeekSab { get; set; }
        public string GridColumnEmployeeWeekSabBackColor { get; set; }
        public string GridColumnEmployeeWeekSabTextColor { get; set; }
        public string GridColumnEmployeeWeekSeg { get; set; }
        public string GridColumnEmployeeWeekSegBackColor { get; set; }
        public string GridColumnEmployeeWeekSegTextColor { get; set; }
        public string GridColumnEmployeeWeekSex { get; set; }
        public string GridColumnEmployeeWeekSexBackColor { get; set; }
        public string GridColumnEmployeeWeekSexTextColor { get; set; }
        public string GridColumnEmployeeWeekTer { get; set; }
        public string GridColumnEmployeeWeekTerBackColor { get; set; }
        public string GridColumnEmployeeWeekTerTextColor { get; set; }
        /// <summary>
        /// IdEmployee identifies the employee as a Guid, apart from the int Number.
        /// </summary>
        public Guid IdEmployee { get; set; }
        public string Name { get; set; }
        public int Number { get; set; }
        public string Observations { get; set; }
        public string RhEmployeeNumber { get; set; }
    }
}
