using System.Collections.Generic;
using time.track.logic;
using time.track.logic.Dtos;
using time.track.resources.Resources.Localization;

namespace time.track
{
    /// <summary>Accesses of the devices: one row per access movement on the chosen devices, in the order of the devices.</summary>
    public class XtraReportAccessDeviceMovements : XtraReportAccessEmployeeMovements
    {
        public XtraReportAccessDeviceMovements(Logic logic) : base(logic)
        {
            xrLabelReportTitle.Text = Resx.DevicesAccesses;
        }

        public void addReportData(List<ReportAccessDeviceMovementsDto> data, string period, bool brandConfig)
        {
            base.addReportData(null, period, brandConfig);
            DataSource = data;
        }
    }
}
