using System;

namespace time.track.logic
{
    public static partial class SharedUtils
    {
        public static TimeSpan GetTimeSpan(object value) => GetTimeSpanFromString(value?.ToString());

        public static bool IsSystemFault(string idReasons) => GetGuid(idReasons).IsSystemFault();
    }
}
