using System;
using System.Linq;
using time.track.logic.Dtos;

namespace time.track.logic
{
    public static partial class SharedUtils
    {
        /// <summary>The service's first run from now: its date and time, moved to the next repeat weekday (1 = Sunday) when it repeats.</summary>
        public static DateTime GetNextRunDate(CloudServiceDto service)
        {
            DateTime run = (service.Date.Date > DateTime.Today ? service.Date.Date : DateTime.Today).Add(service.TimeDateTime.TimeOfDay);
            if (service.Repeat == 0)
                return service.Date.Date.Add(service.TimeDateTime.TimeOfDay);
            var days = (service.DaysToRepeat ?? "").Split(';').Where(d => int.TryParse(d, out _)).Select(int.Parse).ToList();
            for (int i = 0; i < 8; i++, run = run.AddDays(1))
                if (run >= DateTime.Now && (days.Count == 0 || days.Contains((int)run.DayOfWeek + 1)))
                    return run;
            return run;
        }

        public static DateTime GetMinimunDateEndDay() => GetMinimunDate().GetEndDay();

        public static bool GetBool(this object value, bool defaultValue = false) =>
            value == null || value == DBNull.Value ? defaultValue
            : value is bool b ? b
            : bool.TryParse(value.ToString(), out bool parsed) ? parsed
            : int.TryParse(value.ToString(), out int number) ? number != 0 : defaultValue;

        /// <summary>With isForDb the time of day is put on GetMinimunDate(), as durations and hours are stored.</summary>
        public static DateTime GetDateTime(object value, bool isForDb, DateTime? defaultValue = null)
        {
            DateTime date = value == null || value == DBNull.Value || !DateTime.TryParse(value.ToString(), out DateTime parsed) ? defaultValue ?? GetMinimunDate() : parsed;
            return isForDb ? GetMinimunDate().Add(date.TimeOfDay) : date;
        }
    }
}
