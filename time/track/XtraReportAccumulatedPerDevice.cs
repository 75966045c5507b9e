/*
 * Keeps the movements report's header and footer but replaces its table with fifteen columns.
 * These are device, number, name and date, then five entry/exit pairs, then the effective hours.
 */
using System;
using System.Data;
using System.Linq;
using time.track.logic;
using time.track.resources.Resources.Localization;

namespace time.track
{
    /// <summary>Accumulated per device: one row per employee, device and day with its entries and exits and the time between them.</summary>
    public class XtraReportAccumulatedPerDevice : XtraReportAccessEmployeeMovements
    {
        public XtraReportAccumulatedPerDevice(Logic logic) : base(logic)
        {
            // For i = 1 the pair is bound to [movEntry1] and [movExit1] and captioned with the
            // entry and exit words followed by 1.
            Columns(new[] { (Resx.Device, "[deviceName]", (string)null), (Resx.Number, "[number]", null), (Resx.Name, "[name]", null), (Resx.Date, "[date]", null) }
                .Concat(Enumerable.Range(1, 5).SelectMany(i => new[] { (Resx.EntryHour + " " + i, "[movEntry" + i + "]", (string)null), (Resx.ExitHour + " " + i, "[movExit" + i + "]", null) }))
                .Concat(new[] { (Resx.Hours, "[efectiveHours]", (string)null) }).ToArray());
        }

        public void addData(DataTable selectedDevices, DataTable data, DateTime start, DateTime end, string title, bool brandConfig)
        {
            addRows(data, start, end, brandConfig);
            // The caller's title replaces the one the base constructor set.
            xrLabelReportTitle.Text = title;
        }
    }
}
