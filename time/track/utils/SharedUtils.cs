/*
 * Each static method is a one-line pass-through that hands its argument unchanged to the
 * same-named method in time.track.logic.SharedUtils and returns that result. No check or
 * conversion is added here, so null, malformed or out-of-range input behaves exactly as that class
 * handles it.
 */
using System;

namespace time.track.utils
{
    /// <summary>The shared conversions for code under time.track.utils; the implementation is time.track.logic.SharedUtils.</summary>
    public class SharedUtils
    {
        public static DateTime GetMinimunDate() => time.track.logic.SharedUtils.GetMinimunDate();

        public static TimeSpan GetTimeSpanFromString(string value) => time.track.logic.SharedUtils.GetTimeSpanFromString(value);

        public static string MinutesToHourFormat(int minutes) => time.track.logic.SharedUtils.MinutesToHourFormat(minutes);

        public static string DateTimeToStringOnlyHourAbbreviated(DateTime date) => time.track.logic.SharedUtils.DateTimeToStringOnlyHourAbbreviated(date);

        public static Guid GetGuid(object value) => time.track.logic.SharedUtils.GetGuid(value);

        public static DateTime GetEndDay(DateTime date) => time.track.logic.SharedUtils.GetEndDay(date);
    }
}
