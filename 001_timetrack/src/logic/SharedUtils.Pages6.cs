using System;

namespace time.track.logic
{
    public static partial class SharedUtils
    {
        // An empty value gives defaultValue; isForDb makes the empty default the database's minimum date.
        public static DateTime GetDateTime(object value, bool isForDb) => GetDateTime(value, isForDb ? GetMinimunDate() : DateTime.MinValue, isForDb);

        public static DateTime GetDateTime(object value, DateTime defaultValue, bool isForDb) =>
            value == null || value == DBNull.Value || !DateTime.TryParse(value.ToString(), out DateTime date) ? defaultValue : date;
    }
}
