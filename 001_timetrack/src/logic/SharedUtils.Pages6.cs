using System;

namespace time.track.logic
{
    public static partial class SharedUtils
    {
        public static DateTime GetDateTime(object value, DateTime defaultValue, bool isForDb) =>
            value == null || value == DBNull.Value || !DateTime.TryParse(value.ToString(), out DateTime date) ? defaultValue : date;
    }
}
