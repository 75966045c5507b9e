/*
 * Reuses the movements report's bands and replaces its table with six zone columns. addReportData
 * fills the header and footer through the base method and then binds the zone readings.
 */
using System.Collections.Generic;
using time.track.logic;
using time.track.logic.Dtos;
using time.track.resources.Resources.Localization;

namespace time.track
{
    /// <summary>Zone occupation: one row per reading of the zone's counters (zone, from, until, people inside, capacity, status).</summary>
    public class XtraReportAccessZonesCapacity : XtraReportAccessEmployeeMovements
    {
        public XtraReportAccessZonesCapacity(Logic logic) : base(logic)
        {
            xrLabelReportTitle.Text = Resx.LotationControl;
            // CreatedAt and UpdatedAt show both date and time, and the other four fields show as
            // they come.
            Columns((Resx.Zone, "[Name]", null), (Resx.StartDate, "[CreatedAt]", "{0:dd-MM-yyyy HH:mm:ss}"), (Resx.EndDate, "[UpdatedAt]", "{0:dd-MM-yyyy HH:mm:ss}"),
                (Resx.Occupation, "[ActualCapacity]", null), (Resx.Capacity, "[ActualMaxCapacity]", null), (Resx.Status, "[StatusText]", null));
        }

        public void addReportData(List<ReportAccessZonesCapacityDto> data, string period, bool brandConfig)
        {
            // Passing null sets only the logo, period and user. The rows are bound on the next
            // line.
            base.addReportData(null, period, brandConfig);
            DataSource = data;
        }
    }
}
