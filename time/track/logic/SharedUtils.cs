using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using time.track.logic.Dtos;
using time.track.utils.Enums;

namespace time.track.logic
{
    /// <summary>
    /// Conversions and checks shared by the logic, the data layer and the pages.
    /// Durations are stored as GetMinimunDate() plus the time span.
    /// </summary>
    public static partial class SharedUtils
    {
        public static DateTime GetMinimunDate() => new DateTime(1900, 1, 1);

        public static DateTime GetEndDay(this DateTime date) => date.Date.AddDays(1).AddSeconds(-1);

        public static string DateTimeToString(DateTime date, string format = "yyyy-MM-dd HH:mm:ss") => date.ToString(format, CultureInfo.InvariantCulture);

        public static string DateTimeNowToString(string format = "yyyy-MM-dd HH:mm:ss") => DateTimeToString(DateTime.Now, format);

        public static string DateTimeToStringOnlyDate(DateTime date) => DateTimeToString(date, "dd-MM-yyyy");

        /// <summary>A duration (GetMinimunDate() plus a time span) as hours and minutes, e.g. "07:30"; a clock time (another year) as HH:mm.</summary>
        public static string DateTimeToStringOnlyHourAbbreviated(DateTime date, bool emptyWhenZero = false) => emptyWhenZero && date == GetMinimunDate() ? string.Empty
            : date.Year == GetMinimunDate().Year ? TimeSpanToHourFormat(date - GetMinimunDate()) : date.ToString("HH:mm");

        public static string TimeSpanToHourFormat(this TimeSpan time)
        {
            string sign = time < TimeSpan.Zero ? "-" : "";
            time = time.Duration();
            return sign + ((int)time.TotalHours).ToString("00") + ":" + time.Minutes.ToString("00");
        }

        public static string MinutesToHourFormat(int minutes) => TimeSpanToHourFormat(TimeSpan.FromMinutes(minutes));

        public static string HoursToHourFormat(double hours) => TimeSpanToHourFormat(TimeSpan.FromMinutes(Math.Round(hours * 60)));

        /// <summary>"HH:mm" or "HH:mm:ss" (hours may pass 24) as a time span; anything else is zero.</summary>
        public static TimeSpan GetTimeSpanFromString(string value)
        {
            var parts = (value ?? "").Trim().Split(':');
            if (parts.Length < 2 || !int.TryParse(parts[0], out int hours) || !int.TryParse(parts[1], out int minutes))
                return TimeSpan.Zero;
            int seconds = parts.Length > 2 && int.TryParse(parts[2], out int s) ? s : 0;
            return new TimeSpan(hours, minutes, seconds);
        }

        public static DateTime GetDateTime(object value) =>
            value == null || value == DBNull.Value || !DateTime.TryParse(value.ToString(), out DateTime date) ? GetMinimunDate() : date;

        public static double GetDouble(object value, double defaultValue) =>
            value != null && double.TryParse(value.ToString().Replace(',', '.'), NumberStyles.Any, CultureInfo.InvariantCulture, out double result) ? result : defaultValue;

        public static decimal GetDecimal(object value, decimal defaultValue) =>
            value != null && decimal.TryParse(value.ToString().Replace(',', '.'), NumberStyles.Any, CultureInfo.InvariantCulture, out decimal result) ? result : defaultValue;

        /// <summary>With ignoreSeconds the seconds of the movement date are dropped.</summary>
        public static DateTime GetCorrectMovementDate(bool ignoreSeconds, MovementDto movement) =>
            ignoreSeconds ? new DateTime(movement.Date.Year, movement.Date.Month, movement.Date.Day, movement.Date.Hour, movement.Date.Minute, 0) : movement.Date;

        public static string ListGuidToStringSql(List<Guid> ids) => string.Join(", ", ids.Select(x => "'" + x + "'"));

        /// <summary>The door numbers (bit values 1, 2, 4, 8...) set in the doors mask, for an IN (...) list.</summary>
        public static string GetDoorsInbioToQuery(int doorsInbio)
        {
            var doors = new List<int>();
            for (int bit = 1; bit > 0 && bit <= doorsInbio; bit <<= 1)
                if ((doorsInbio & bit) != 0) doors.Add(bit);
            return string.Join(",", doors);
        }

        public static string GetMd5Hash(string input)
        {
            using (MD5 md5 = MD5.Create())
                return string.Concat(md5.ComputeHash(Encoding.UTF8.GetBytes(input ?? "")).Select(b => b.ToString("x2")));
        }

        public static bool IsEntryMovement(Guid movimentType, bool consultingTable = true) =>
            movimentType == Oids.idMovimentsTypeEntryWork || movimentType == Oids.idMovimentsTypeEntryAfterBreak
            || movimentType == Oids.idMovimentsTypeEntryExtraHours || movimentType == Oids.idMovimentsTypeTaskStart;

        public static bool IsExitMovement(Guid movimentType, bool consultingTable = true) =>
            movimentType == Oids.idMovimentsTypeExitWork || movimentType == Oids.idMovimentsTypeTaskStop;

        /// <summary>A work code other than empty or "0" marks a task movement.</summary>
        public static bool IsWorkCodeMovement(string workCode) => !string.IsNullOrWhiteSpace(workCode) && workCode.Trim() != "0";

        public static bool IsManualMovement(MovementSource source) =>
            source == MovementSource.Manually || source == MovementSource.Portal || source == MovementSource.PortalRequest;

        public static bool IsMobileMovement(MovementSource source) => source == MovementSource.Mobile;

        /// <summary>Movements kept by a task machine and sent later.</summary>
        public static bool IsOfflineMovement(MovementSource source) => source == MovementSource.ByFingerprintTaskMachine;

        /// <summary>Absences the system itself creates: fault and late.</summary>
        public static bool IsSystemFault(this Guid idReasons, bool consultingTable = true) =>
            idReasons == Oids.idReasonsFault || idReasons == Oids.idReasonsLate;
    }
}
