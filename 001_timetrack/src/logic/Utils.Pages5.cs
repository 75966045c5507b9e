using System;

namespace time.track.logic
{
    public static partial class Utils
    {
        public static string DateTimeToStringToShowToUser(DateTime date) => SharedUtils.DateTimeToStringOnlyDate(date);
    }
}
