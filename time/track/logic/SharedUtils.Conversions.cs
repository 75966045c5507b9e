using System;
using System.Globalization;
using System.Reflection;
using System.Linq;
using time.track.logic.Dtos;
using Newtonsoft.Json;
using System.Drawing;
using System.Collections.Generic;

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

        private static readonly JsonSerializerSettings ImagesAsPng = new JsonSerializerSettings { Converters = { new ImagePngConverter() } };

        /// <summary>A copy that shares nothing with the value, pictures (such as the company logo) included.</summary>
        public static T DeepCopy<T>(T value) => JsonConvert.DeserializeObject<T>(JsonConvert.SerializeObject(value, ImagesAsPng), ImagesAsPng);

        public static T DeepClone<T>(T value) => DeepCopy(value);

        /// <summary>Writes a picture as its PNG bytes and reads it back as a bitmap.</summary>
        private class ImagePngConverter : JsonConverter
        {
            public override bool CanConvert(Type objectType) => typeof(Image).IsAssignableFrom(objectType);

            public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) =>
                writer.WriteValue(Utils.Bitmap2Bytes(new Bitmap((Image)value)));

            public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer) =>
                reader.TokenType == JsonToken.Null ? null : Utils.Bytes2Bitmap(Convert.FromBase64String((string)reader.Value));
        }

        /// <summary>
        /// A time put on a day's date, moved to the next day when it falls before the day's start (a shift crossing
        /// midnight, e.g. 02:00 of a day starting at 20:00) or to the day before when after its end; else kept.
        /// </summary>
        public static DateTime CorrectDate(DateTime date, DateTime startOfDay, DateTime endOfDay)
        {
            if (date < startOfDay && date.AddDays(1) <= endOfDay)
                return date.AddDays(1);
            if (date > endOfDay && date.AddDays(-1) >= startOfDay)
                return date.AddDays(-1);
            return date;
        }

        /// <summary>One selection per device, its chosen INBIO doors' bits joined (0 when a whole device was chosen).</summary>
        public static List<DeviceDoorsSelectionDto> BuildDoorsInbioList(List<DeviceWithInbioDto> devices) =>
            devices.GroupBy(d => d.IdDevices).Select(g => new DeviceDoorsSelectionDto { IdDevices = g.Key, DoorsInbio = g.Aggregate(0, (doors, d) => doors | d.DoorsInbio) }).ToList();

        /// <summary>
        /// Whether extra hours of the type count as approved without a day's work resume: the "until limit" and
        /// "after limit" types, whose hours are split by the type's number of hours rather than found in a worked day.
        /// </summary>
        public static bool IsTypeExtraHoursToIgnoreApproved(string idTypeExtraHours) =>
            Guid.TryParse(idTypeExtraHours, out Guid id) && (id == Oids.idTypeExtraHoursUntilLimit || id == Oids.idTypeExtraHoursAfterLimit);
    }
}
