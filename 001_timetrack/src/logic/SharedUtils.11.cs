using System;

namespace time.track.logic
{
    public static partial class SharedUtils
    {
        /// <summary>
        /// A time put on a day's date, moved to the next day when it falls before the day's start (a shift crossing
        /// midnight, e.g. 02:00 of a day starting at 20:00) or to the day before when after its end; else kept.
        /// </summary>
        public static DateTime CorrectDate(DateTime date, DateTime startOfDay, DateTime endOfDay)
        {
            if (date < startOfDay && date.AddDays(1) <= endOfDay)
                return date.AddDays(1);
            if (date > endOfDay && date.AddDays(-1) >= startOfDay)
                return date.AddDays(-1);
            return date;
        }
    }
}
