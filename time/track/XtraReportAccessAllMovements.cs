using System;
using System.Collections.Generic;
using DevExpress.XtraReports.UI;
using time.track.logic;
using time.track.logic.Dtos;
using time.track.resources.Resources.Localization;

namespace time.track
{
    /// <summary>All access movements of the employees: the rows of the employees' hits report with the zone of each device.</summary>
    public class XtraReportAccessAllMovements : XtraReportAccessEmployeeMovements
    {
        public XtraReportAccessAllMovements(Logic logic) : base(logic)
        {
            xrLabelReportTitle.Text = Resx.Movements;
            xrTableRow1.Cells.Add(new XRTableCell { Name = "xrTableCellZone", Text = Resx.Zone });
            xrTableRow2.Cells.Add(new XRTableCell { Name = "xrTableCellZoneValue", Text = "[ZoneName]" });
        }

        public void addData(List<ReportAccessMovementsDto> data, DateTime start, DateTime end, bool brandConfig)
        {
            addRows(data, start, end, brandConfig);
        }
    }
}
