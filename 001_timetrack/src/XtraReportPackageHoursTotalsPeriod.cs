using DevExpress.XtraReports.UI;
using time.track.logic;
using time.track.resources.Resources.Localization;

namespace time.track
{
    /// <summary>Package-hour totals of a period: a row an employee (days, expected, effective, extra, late and package hours).</summary>
    public partial class XtraReportPackageHoursTotalsPeriod : XtraReportPackageHoursPeriod
    {
        private PageHeaderBand PageHeader;
        private XRTableCell xrTableCellHead1, xrTableCellHead2, xrTableCellHead3, xrTableCellHead4, xrTableCellHead5, xrTableCellHead6, xrTableCellHead7,
            xrTableCellHead8, xrTableCellHead9;
        private XRTableCell xrTableCellValue1, xrTableCellValue2, xrTableCellValue3, xrTableCellValue4, xrTableCellValue5, xrTableCellValue6, xrTableCellValue7,
            xrTableCellValue8, xrTableCellValue9;

        public XtraReportPackageHoursTotalsPeriod(Logic logic) : base(logic)
        {
            InitializeComponent();
            SetTexts(Resx.Number, Resx.Name, Resx.Department, Resx.Days, Resx.ExpectedHours, Resx.EffectiveHours, Resx.ExtraHours, Resx.Delay, Resx.PackageHours);
        }
    }
}
