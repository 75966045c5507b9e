using System;

namespace time.track.logic
{
    public static partial class SharedUtils
    {
        public static Guid GetGuid(object value) =>
            value != null && Guid.TryParse(value.ToString(), out Guid result) ? result : Guid.Empty;

        public static int GetInt(object value, int defaultValue = 0) =>
            value != null && int.TryParse(value.ToString(), out int result) ? result : defaultValue;

        /// <summary>Reads true/false and 1/0.</summary>
        public static bool GetBool(object value, bool defaultValue = false)
        {
            if (value == null || value == DBNull.Value) return defaultValue;
            if (bool.TryParse(value.ToString(), out bool result)) return result;
            return int.TryParse(value.ToString(), out int number) ? number != 0 : defaultValue;
        }
    }
}
