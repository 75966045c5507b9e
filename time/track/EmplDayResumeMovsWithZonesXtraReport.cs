using time.track.logic;
using time.track.resources.Resources.Localization;

namespace time.track
{
    /// <summary>The day resume with zones: the day's entries and exits, its effective hours and the zones of its movements.</summary>
    public class EmplDayResumeMovsWithZonesXtraReport : EmplDayResumeMovsXtraReport
    {
        public EmplDayResumeMovsWithZonesXtraReport(Logic logic) : base(logic, Resx.DailySummaryWithZones,
            ("date", Resx.Date), ("weekDayName", Resx.Day), ("movEntry1", Resx.Entry), ("movExit1", Resx.Exit), ("movEntry2", Resx.Entry), ("movExit2", Resx.Exit),
            ("movEntry3", Resx.Entry), ("movExit3", Resx.Exit), ("movEntry4", Resx.Entry), ("movExit4", Resx.Exit), ("expectedHours", Resx.ExpectedHours),
            ("efectiveHours", Resx.EffectiveHours), ("zones", Resx.Zones))
        {
        }
    }
}
