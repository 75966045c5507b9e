/*
 * Holds the thirty-one nullable day columns of a month schedule and a lookup that reads one of
 * them by day number. GetDaySchedule builds the property name from the number, so 5 reads Day5. A
 * day outside 1 to 31, such as 0 or 32, finds no property, and the null-conditional call returns
 * null instead of throwing. An empty day column also returns null, so the caller cannot tell a
 * missing day from an unplanned one. The lookup uses reflection on the runtime type, so a renamed
 * DayN property would read as null.
 */
using System;

namespace time.track.logic.Dtos
{
    /// <summary>The schedule planned for each day of the month (columns day1 ... day31), found by name as "Day" + day.</summary>
    public partial class MonthScheduleDto
    {
        /// <summary>
        /// These names must stay exactly "Day" plus the number, because GetDaySchedule finds them
        /// by that string. Nothing here ties the count of used days to Month or Year, so Day31
        /// exists for every month.
        /// </summary>
        public Guid? Day1 { get; set; }
        public Guid? Day2 { get; set; }
        public Guid? Day3 { get; set; }
        public Guid? Day4 { get; set; }
        public Guid? Day5 { get; set; }
        public Guid? Day6 { get; set; }
        public Guid? Day7 { get; set; }
        public Guid? Day8 { get; set; }
        public Guid? Day9 { get; set; }
        public Guid? Day10 { get; set; }
        public Guid? Day11 { get; set; }
        public Guid? Day12 { get; set; }
        public Guid? Day13 { get; set; }
        public Guid? Day14 { get; set; }
        public Guid? Day15 { get; set; }
        public Guid? Day16 { get; set; }
        public Guid? Day17 { get; set; }
        public Guid? Day18 { get; set; }
        public Guid? Day19 { get; set; }
        public Guid? Day20 { get; set; }
        public Guid? Day21 { get; set; }
        public Guid? Day22 { get; set; }
        public Guid? Day23 { get; set; }
        public Guid? Day24 { get; set; }
        public Guid? Day25 { get; set; }
        public Guid? Day26 { get; set; }
        public Guid? Day27 { get; set; }
        public Guid? Day28 { get; set; }
        public Guid? Day29 { get; set; }
        public Guid? Day30 { get; set; }
        public Guid? Day31 { get; set; }

        /// <summary>The schedule planned for the day of the month, if any.</summary>
        public Guid? GetDaySchedule(int day) => (Guid?)GetType().GetProperty("Day" + day)?.GetValue(this);
    }
}
