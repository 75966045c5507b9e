using time.track.logic;
using time.track.resources.Resources.Localization;

namespace time.track
{
    /// <summary>The day resume of entries and exits: the day's five entry/exit pairs with its expected and effective hours.</summary>
    public class EmplDayResumeMovsES_XtraReport : EmplDayResumeMovsXtraReport
    {
        public EmplDayResumeMovsES_XtraReport(Logic logic) : base(logic, Resx.DailySummaryByEmployee,
            ("date", Resx.Date), ("weekDayName", Resx.Day), ("movEntry1", Resx.Entry), ("movExit1", Resx.Exit), ("movEntry2", Resx.Entry), ("movExit2", Resx.Exit),
            ("movEntry3", Resx.Entry), ("movExit3", Resx.Exit), ("movEntry4", Resx.Entry), ("movExit4", Resx.Exit), ("movEntry5", Resx.Entry), ("movExit5", Resx.Exit),
            ("expectedHours", Resx.ExpectedHours), ("efectiveHours", Resx.EffectiveHours))
        {
        }
    }
}
