using System;

namespace time.track.logic
{
    public partial class Logic
    {
        /// <summary>Whether the day (day, month, year) is a holiday (Holidays).</summary>
        public bool IsHoliday(int day, int month, int year) => Core.VerifyHolidays(new DateTime(year, month, day), Guid.Empty);
    }
}
