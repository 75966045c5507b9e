using System;
using System.Collections.Generic;
using System.Linq;

namespace time.track.logic
{
    public partial class Core
    {
        /// <summary>
        /// Asks for each day of the range to be recalculated for the listed employees or, when no list is
        /// given, for the employee(s) given as text (one id, or "'id1','id2'").
        /// </summary>
        public void RecalcData(List<Guid> idEmployees, string idEmployee, DateTime startDate, DateTime endDate, bool fromMovement = false)
        {
            var ids = idEmployees ?? idEmployee.Split(',').Select(x => SharedUtils.GetGuid(x.Trim().Trim('\''))).ToList();
            for (DateTime day = startDate.Date; day <= endDate.Date; day = day.AddDays(1))
                RecalcData(ids, day, fromMovement);
        }
    }
}
