using System;
using System.Data;
using time.track.logic;
using time.track.resources.Resources.Localization;

namespace time.track
{
    /// <summary>Movements by zone: one row per movement made in the chosen zones (zone, number, name, date, device) over the period.</summary>
    public class XtraReportMovementsByZone : XtraReportAccessEmployeeMovements
    {
        public XtraReportMovementsByZone(Logic logic) : base(logic)
        {
            xrLabelReportTitle.Text = Resx.ReportMovementsByZone;
            Columns((Resx.Zone, "[zone]", null), (Resx.Number, "[number]", null), (Resx.Name, "[name]", null),
                (Resx.Date, "[date]", "{0:dd-MM-yyyy HH:mm:ss}"), (Resx.Device, "[deviceName]", null));
        }

        public void addData(DataTable selectedZones, DataTable data, DateTime start, DateTime end, bool brandConfig)
        {
            addRows(data, start, end, brandConfig);
        }
    }
}
