using System;
using System.Collections;
using System.Data;
using System.Linq;
using time.track.logic;

namespace Reporting
{
    /// <summary>The movements made in the chosen zones over a range, for the movements-by-zone report.</summary>
    public class logicReportMovementsByZone
    {
        /// <summary>
        /// resultData: the movements of the zones (ids, as text) in the range (idZones, zone, idEmployees, number, name,
        /// date, deviceName); selectedZone: the rows of zones that were chosen.
        /// </summary>
        public static void ConsultData(Logic logic, ArrayList ids, DataTable zones, DateTime start, DateTime end, ref DataTable resultData, ref DataTable selectedZone)
        {
            var idZones = ids.Cast<string>().Select(Guid.Parse).ToList();
            resultData = logic.DbMethods.GetMovimentsFromZones(idZones, start, end);
            selectedZone = zones.Clone();
            foreach (DataRow zone in zones.Rows)
                if (ids.Contains(zone["idZones"].ToString()))
                    selectedZone.ImportRow(zone);
        }
    }
}
