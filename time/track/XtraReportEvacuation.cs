using System;
using System.Collections.Generic;
using time.track.logic;
using time.track.logic.Dtos;
using time.track.resources.Resources.Localization;

namespace time.track
{
    /// <summary>Evacuation list: the people inside, each with the last access movement (date, device) that put them there.</summary>
    public class XtraReportEvacuation : XtraReportAccessEmployeeMovements
    {
        public XtraReportEvacuation(Logic logic) : base(logic)
        {
            xrLabelReportTitle.Text = Resx.Evacuation;
        }

        public void addReportData(List<ReportAccessEvacuationDto> data, bool brandConfig)
        {
            addReportData(null, "", brandConfig);
            xrLabelPeriod.Text = Resx.DateHour + ": " + DateTime.Now.ToString("yyyy-MM-dd HH:mm");
            DataSource = data;
        }
    }
}
