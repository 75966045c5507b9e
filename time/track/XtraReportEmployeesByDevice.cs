using System;
using System.Data;
using System.Linq;
using time.track.logic;
using time.track.resources.Resources.Localization;

namespace time.track
{
    /// <summary>Movements per device weekly: the accumulated-per-device rows with their week and weekday, and the movements counted in all.</summary>
    public class XtraReportEmployeesByDevice : XtraReportAccumulatedPerDevice
    {
        public XtraReportEmployeesByDevice(Logic logic) : base(logic)
        {
            xrTableRow1.Cells.Insert(3, new DevExpress.XtraReports.UI.XRTableCell { Text = Resx.Week });
            xrTableRow2.Cells.Insert(3, new DevExpress.XtraReports.UI.XRTableCell { Text = "[weekCalc] [weekDayName]" });
        }

        public void addData(DataTable selectedDevices, DataTable data, int total, DateTime start, DateTime end, string title, bool brandConfig)
        {
            addData(selectedDevices, data, start, end, title + " (" + Resx.Movements + ": " + total + ")", brandConfig);
        }
    }
}
