using System.Collections.Generic;
using System.Linq;
using time.track.logic;
using time.track.logic.Dtos;
using time.track.resources.Resources.Localization;

namespace time.track
{
    /// <summary>People counted: one row per device (or zone's day) with the people of each hour (0..23) and their total, the totals row last.</summary>
    public class XtraReportCountPeople : XtraReportAccessEmployeeMovements
    {
        public XtraReportCountPeople(Logic logic, string caption) : base(logic)
        {
            xrLabelReportTitle.Text = Resx.CountEntriesExits;
            Columns(new[] { (caption, "[DeviceName]", (string)null) }.Concat(HourColumns()).ToArray());
        }

        public void addReportData(List<ReportCountPeopleDto> data, string period, string caption, bool brandConfig)
        {
            base.addReportData(null, period, brandConfig);
            DataSource = data;
        }
    }
}
