using System;

namespace time.track.logic
{
    public static partial class SharedUtils
    {
        /// <summary>
        /// Whether extra hours of the type count as approved without a day's work resume: the "until limit" and
        /// "after limit" types, whose hours are split by the type's number of hours rather than found in a worked day.
        /// </summary>
        public static bool IsTypeExtraHoursToIgnoreApproved(string idTypeExtraHours) =>
            Guid.TryParse(idTypeExtraHours, out Guid id) && (id == Oids.idTypeExtraHoursUntilLimit || id == Oids.idTypeExtraHoursAfterLimit);
    }
}
