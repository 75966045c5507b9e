using DevExpress.XtraReports.UI;
using time.track.logic;
using time.track.resources.Resources.Localization;

namespace time.track
{
    /// <summary>Package-hour totals of a period: a row an employee (days, expected, effective, extra, late and package hours).</summary>
    public partial class XtraReportPackageHoursTotalsPeriod : XtraReportDayResumePeriod
    {
        private PageHeaderBand PageHeader;

        public XtraReportPackageHoursTotalsPeriod(Logic logic) : base(logic)
        {
            InitializeComponent();
            SetTexts(Resx.PackageHours, Resx.Number, Resx.Name, Resx.Department, Resx.Days, Resx.ExpectedHours, Resx.EffectiveHours, Resx.ExtraHours, Resx.Delay, Resx.PackageHours);
        }
    }
}
