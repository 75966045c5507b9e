using DevExpress.XtraReports.UI;
using time.track.logic;
using time.track.resources.Resources.Localization;

namespace time.track
{
    /// <summary>Package hours in detail for a period: a group an employee, a row a day (clock times, expected, effective, extra, late and package hours).</summary>
    public partial class XtraReportPackageHoursDetailsPeriod : XtraReportPackageHoursPeriod
    {
        private GroupHeaderBand GroupHeader1;
        private XRLabel xrLabelEmployee;
        private XRTableCell xrTableCellHead1, xrTableCellHead2, xrTableCellHead3, xrTableCellHead4, xrTableCellHead5, xrTableCellHead6, xrTableCellHead7,
            xrTableCellHead8, xrTableCellHead9, xrTableCellHead10, xrTableCellHead11, xrTableCellHead12, xrTableCellHead13;
        private XRTableCell xrTableCellValue1, xrTableCellValue2, xrTableCellValue3, xrTableCellValue4, xrTableCellValue5, xrTableCellValue6, xrTableCellValue7,
            xrTableCellValue8, xrTableCellValue9, xrTableCellValue10, xrTableCellValue11, xrTableCellValue12, xrTableCellValue13;

        public XtraReportPackageHoursDetailsPeriod(Logic logic) : base(logic)
        {
            InitializeComponent();
            SetTexts(Resx.Date, Resx.Day, Resx.Entry, Resx.Exit, Resx.Entry, Resx.Exit, Resx.Entry, Resx.Exit,
                Resx.ExpectedHours, Resx.EffectiveHours, Resx.ExtraHours, Resx.Delay, Resx.PackageHours);
        }
    }
}
