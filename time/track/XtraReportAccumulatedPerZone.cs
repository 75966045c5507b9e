using System;
using System.Data;
using time.track.logic;
using time.track.resources.Resources.Localization;

namespace time.track
{
    /// <summary>Accumulated per zone: one row per employee and zone with the time spent there (hours:minutes) over the period.</summary>
    public class XtraReportAccumulatedPerZone : XtraReportAccessEmployeeMovements
    {
        public XtraReportAccumulatedPerZone(Logic logic) : base(logic)
        {
            Columns((Resx.Number, "[number]", null), (Resx.Name, "[name]", null), (Resx.Zone, "[zone]", null), (Resx.Hours, "[hours]", null));
        }

        public void addData(DataTable selectedEmployees, DataTable data, DateTime start, DateTime end, string title, bool brandConfig)
        {
            addRows(data, start, end, brandConfig);
            xrLabelReportTitle.Text = title;
        }
    }
}
