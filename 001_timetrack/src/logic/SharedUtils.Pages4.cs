using System;

namespace time.track.logic
{
    public static partial class SharedUtils
    {
        /// <summary>Reads true/false and 1/0.</summary>
        public static bool GetBool(object value, bool defaultValue = false)
        {
            if (value == null || value == DBNull.Value) return defaultValue;
            if (bool.TryParse(value.ToString(), out bool result)) return result;
            return int.TryParse(value.ToString(), out int number) ? number != 0 : defaultValue;
        }
    }
}
