using DevExpress.XtraReports.UI;
using time.track.logic;
using time.track.resources.Resources.Localization;

namespace time.track
{
    /// <summary>The day resume with package hours and a last column with the justifications of the day's movements.</summary>
    public class EmplDayResumeMovsWithPackageHoursAndMovsDetailsXtraReport : EmplDayResumeMovsWithPackageHoursXtraReport
    {
        protected XRTableCell xrTableCellHead14, xrTableCellValue14;

        public EmplDayResumeMovsWithPackageHoursAndMovsDetailsXtraReport(Logic logic) : base(logic, new[] { "movementsDetails" }, new[] { Resx.Details })
        {
            ReportDesign.Fix(150F, xrTableCellHead14, xrTableCellValue14);
        }
    }
}
