using System;
using System.Data;
using time.track.logic;
using time.track.resources.Resources.Localization;

namespace time.track
{
    /// <summary>Movements of the devices: one row per movement (device, employee's number, name and department, date) of the period.</summary>
    public class XtraReportDeviceMoviments : XtraReportAccessEmployeeMovements
    {
        public XtraReportDeviceMoviments(Logic logic) : base(logic)
        {
            xrLabelReportTitle.Text = Resx.DevicesMovements;
            Columns((Resx.Device, "[deviceName]", null), (Resx.Number, "[number]", null), (Resx.Name, "[name]", null),
                (Resx.Department, "[depName]", null), (Resx.Date, "[date]", "{0:dd-MM-yyyy HH:mm:ss}"));
        }

        public void addData(DataTable data, DateTime start, DateTime end, bool brandConfig)
        {
            addRows(data, start, end, brandConfig);
        }
    }
}
