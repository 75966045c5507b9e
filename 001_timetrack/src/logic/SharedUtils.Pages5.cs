using System;

namespace time.track.logic
{
    public static partial class SharedUtils
    {
        public static T DeepClone<T>(T source) => Newtonsoft.Json.JsonConvert.DeserializeObject<T>(Newtonsoft.Json.JsonConvert.SerializeObject(source));

        public static DateTime GetMinimunDateEndDay() => GetMinimunDate().GetEndDay();

        public static bool GetBool(this object value, bool defaultValue = false) =>
            value == null || value == DBNull.Value ? defaultValue
            : value is bool b ? b
            : bool.TryParse(value.ToString(), out bool parsed) ? parsed
            : int.TryParse(value.ToString(), out int number) ? number != 0 : defaultValue;

        public static int GetInt(this object value, int defaultValue = 0) =>
            value != null && int.TryParse(value.ToString(), out int result) ? result : defaultValue;

        public static Guid GetGuid(this object value, Guid defaultValue = default) =>
            value != null && Guid.TryParse(value.ToString(), out Guid result) ? result : defaultValue;

        /// <summary>With isForDb the time of day is put on GetMinimunDate(), as durations and hours are stored.</summary>
        public static DateTime GetDateTime(object value, bool isForDb, DateTime? defaultValue = null)
        {
            DateTime date = value == null || value == DBNull.Value || !DateTime.TryParse(value.ToString(), out DateTime parsed) ? defaultValue ?? GetMinimunDate() : parsed;
            return isForDb ? GetMinimunDate().Add(date.TimeOfDay) : date;
        }
    }
}
