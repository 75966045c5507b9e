using System;
using System.Data;
using time.track.logic;
using time.track.resources.Resources.Localization;

namespace time.track
{
    /// <summary>Temperature totals: one row per employee with the readings the devices recorded and the highest of them.</summary>
    public class XtraReportTotalsTemperature : XtraReportAccessEmployeeMovements
    {
        public XtraReportTotalsTemperature(Logic logic) : base(logic)
        {
            xrLabelReportTitle.Text = Resx.TemperatureReport;
            Columns((Resx.Number, "[number]", null), (Resx.Name, "[name]", null), (Resx.Department, "[depName]", null),
                (Resx.Quantity, "[readings]", null), (Resx.Temperature, "[maxTemperature]", "{0:0.0}"));
        }

        public void addData(DataTable data, bool brandConfig)
        {
            addReportData(null, "", brandConfig);
            DataSource = data;
        }
    }
}
