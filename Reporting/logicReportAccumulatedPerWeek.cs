using System;
using System.Collections;
using System.Data;
using System.Linq;
using time.track.logic;

namespace Reporting
{
    /// <summary>Builds the rows of the accumulated-per-week report: the employees' days of the range with their week of the year, as the balance report has them.</summary>
    public class logicReportAccumulatedPerWeek
    {
        /// <summary>Fills result with the days of the selected employees in the range and selectedEmployees with those that have days and their totals.</summary>
        public static DataTable ConsultData(Logic pLogic, ArrayList selectedIdEmployees, DateTime searchStart, DateTime searchStop, bool showMovements,
            ref DataTable result, ref DataTable selectedEmployees)
        {
            string ids = string.Join(", ", selectedIdEmployees.Cast<object>().Select(x => "'" + x + "'"));
            return logicReportBalance.ConsultData(pLogic, ids, searchStart, searchStop, showMovements, true, ref result, ref selectedEmployees, true);
        }
    }
}
