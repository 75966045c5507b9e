using System;
using System.Globalization;
using System.Reflection;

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
    }
}
