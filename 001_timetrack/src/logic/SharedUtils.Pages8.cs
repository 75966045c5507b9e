using System;
using System.Globalization;
using Newtonsoft.Json;

namespace time.track.logic
{
    public static partial class SharedUtils
    {
        public static Guid GetGuid(this object value, Guid? defaultValue = null) =>
            value != null && Guid.TryParse(value.ToString(), out Guid result) ? result : defaultValue ?? Guid.Empty;

        public static int GetInt(this object value, int defaultValue = 0) =>
            value != null && int.TryParse(value.ToString(), NumberStyles.Any, CultureInfo.InvariantCulture, out int result) ? result : (int)GetDouble(value, defaultValue);

        public static float GetFloat(object value, float defaultValue = 0) => (float)GetDouble(value, defaultValue);

        public static T DeepClone<T>(T value) => JsonConvert.DeserializeObject<T>(JsonConvert.SerializeObject(value));
    }
}
