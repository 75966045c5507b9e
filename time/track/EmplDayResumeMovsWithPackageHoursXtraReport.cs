using System.Linq;
using time.track.logic;
using time.track.resources.Resources.Localization;

namespace time.track
{
    /// <summary>
    /// The day resume with package hours: a group an employee, a row a day (entries, exits, expected, effective and extra hours; the package
    /// balance carried from the month before, the day's approved balance, the month's and the month's with the carried balance).
    /// </summary>
    public class EmplDayResumeMovsWithPackageHoursXtraReport : XtraReportDayResumePeriod
    {
        public EmplDayResumeMovsWithPackageHoursXtraReport(Logic logic) : this(logic, new string[0], new string[0]) { }

        /// <summary>The package-hour columns and then the extra columns given.</summary>
        protected EmplDayResumeMovsWithPackageHoursXtraReport(Logic logic, string[] moreFields, string[] moreHeads) : base(logic)
        {
            LayOutEmployeeDays(new[] { "date", "weekDayName", "movEntry1", "movExit1", "movEntry2", "movExit2", "expectedHours", "efectiveHours", "extraHours",
                "packageHoursMonthBefore", "packageHoursBalanceDay", "packageHoursBalanceMonth", "packageHoursBalanceMonthAccumulated" }.Concat(moreFields).ToArray());
            SetTexts(Resx.DailySummaryOfPackageHours, new[] { Resx.Date, Resx.Day, Resx.Entry, Resx.Exit, Resx.Entry, Resx.Exit, Resx.ExpectedHours,
                Resx.EffectiveHours, Resx.ExtraHours, Resx.Balance, Resx.PackageHours, Resx.Month, Resx.TotalBalance }.Concat(moreHeads).ToArray());
        }
    }
}
