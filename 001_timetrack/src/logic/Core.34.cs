using System;
using System.Collections;
using System.Linq;

namespace time.track.logic
{
    public partial class Core
    {
        /// <summary>Asks for each day of the report's range to be recalculated for the report's employees (ids as text); validated days are left out.</summary>
        public void ReportRecalData(ArrayList employees, DateTime startDate, DateTime endDate) =>
            RecalcData(employees.Cast<object>().Select(id => Guid.Parse(id.ToString())).ToList(), null, startDate, endDate);
    }
}
