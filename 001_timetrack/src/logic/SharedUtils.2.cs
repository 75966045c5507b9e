using System;
using System.Globalization;
using System.Reflection;
using System.Linq;
using time.track.logic.Dtos;
using Newtonsoft.Json;

namespace time.track.logic
{
    public static partial class SharedUtils
    {
        public static DateTime GetDateTime(object value, DateTime defaultValue) => GetDateTime(value, defaultValue, false);

        /// <summary>Sets the property named (any case) on obj from its text, converted to the property's type.</summary>
        public static void SetPropertyValueIgnoreCase(object obj, string name, string value)
        {
            PropertyInfo property = obj.GetType().GetProperty(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
            if (property == null || !property.CanWrite) return;
            Type type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
            object converted = string.IsNullOrEmpty(value) ? null
                : type == typeof(Guid) ? Guid.Parse(value)
                : Convert.ChangeType(value, type, CultureInfo.CurrentCulture);
            property.SetValue(obj, converted ?? (property.PropertyType.IsValueType && Nullable.GetUnderlyingType(property.PropertyType) == null ? Activator.CreateInstance(type) : null));
        }

        public static double GetDouble(object value) => GetDouble(value, 0);

        public static TimeSpan GetTimeSpan(object value) => GetTimeSpanFromString(value?.ToString());

        public static bool IsSystemFault(string idReasons) => GetGuid(idReasons).IsSystemFault();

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

        public static DateTime GetDateTime(object value, DateTime defaultValue, bool isForDb) =>
            value == null || value == DBNull.Value || !DateTime.TryParse(value.ToString(), out DateTime date) ? defaultValue : date;

        public static Guid GetGuid(this object value, Guid? defaultValue = null) =>
            value != null && Guid.TryParse(value.ToString(), out Guid result) ? result : defaultValue ?? Guid.Empty;

        public static int GetInt(this object value, int defaultValue = 0) =>
            value != null && int.TryParse(value.ToString(), NumberStyles.Any, CultureInfo.InvariantCulture, out int result) ? result : (int)GetDouble(value, defaultValue);

        public static float GetFloat(object value, float defaultValue = 0) => (float)GetDouble(value, defaultValue);

        public static T DeepClone<T>(T value) => JsonConvert.DeserializeObject<T>(JsonConvert.SerializeObject(value));
    }
}
