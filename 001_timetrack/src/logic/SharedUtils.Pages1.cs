using System;

namespace time.track.logic
{
    public static partial class SharedUtils
    {
        /// <summary>The value as a Guid; Guid.Empty when it is none.</summary>
        public static Guid GetGuid(object value) => value is Guid guid ? guid : Guid.TryParse(value?.ToString(), out guid) ? guid : Guid.Empty;

        /// <summary>The value as an int; defaultValue when it is none.</summary>
        public static int GetInt(object value, int defaultValue = 0) => int.TryParse(value?.ToString(), out int result) ? result : defaultValue;
    }
}
