using System.Collections.Generic;
using System.Linq;
using time.track.logic;
using time.track.logic.Dtos;
using time.track.resources.Resources.Localization;

namespace time.track
{
    /// <summary>Daily accesses: one row per device and day with the accesses of each hour (0..23) and their total.</summary>
    public class XtraReportAccessDeviceHour : XtraReportAccessEmployeeMovements
    {
        public XtraReportAccessDeviceHour(Logic logic) : base(logic)
        {
            xrLabelReportTitle.Text = Resx.DailyAccesses;
            Columns(new[] { (Resx.Device, "[DeviceName]", (string)null), (Resx.Date, "[Date]", "{0:dd-MM-yyyy}") }.Concat(HourColumns()).ToArray());
        }

        public void addReportData(List<ReportAccessDeviceHourDto> data, string period, bool brandConfig)
        {
            base.addReportData(null, period, brandConfig);
            DataSource = data;
        }
    }
}
