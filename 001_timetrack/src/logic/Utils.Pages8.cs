using System.Globalization;

namespace time.track.logic
{
    public static partial class Utils
    {
        /// <summary>A quantity ("7,5" or "7.5") written with four decimals and a comma ("7,5000"); text that is no number is kept.</summary>
        public static string FormatQuantity(string quantity) =>
            double.TryParse(quantity.Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out double value)
                ? value.ToString("F4", CultureInfo.InvariantCulture).Replace('.', ',') : quantity;
    }
}
