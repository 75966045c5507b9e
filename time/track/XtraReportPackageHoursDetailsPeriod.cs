using time.track.logic;
using time.track.resources.Resources.Localization;

namespace time.track
{
    /// <summary>Package hours in detail for a period: a group an employee, a row a day (clock times, expected, effective, extra, late and package hours).</summary>
    public class XtraReportPackageHoursDetailsPeriod : XtraReportDayResumePeriod
    {
        public XtraReportPackageHoursDetailsPeriod(Logic logic) : base(logic)
        {
            LayOutEmployeeDays("date", "weekDayName", "movEntry1", "movExit1", "movEntry2", "movExit2", "movEntry3", "movExit3",
                "expectedHours", "efectiveHours", "extraHours", "late", "packageHours");
            SetTexts(Resx.PackageHours, Resx.Date, Resx.Day, Resx.Entry, Resx.Exit, Resx.Entry, Resx.Exit, Resx.Entry, Resx.Exit,
                Resx.ExpectedHours, Resx.EffectiveHours, Resx.ExtraHours, Resx.Delay, Resx.PackageHours);
        }
    }
}
