using time.track.logic;
using time.track.resources.Resources.Localization;

namespace time.track
{
    /// <summary>The day resume with night hours: the day's entries and exits, its effective hours split into daytime and night work.</summary>
    public class XtraReportEmployeesNightWork : EmplDayResumeMovsXtraReport
    {
        public XtraReportEmployeesNightWork(Logic logic) : base(logic, Resx.DayResumeWithNightHours,
            ("date", Resx.Date), ("weekDayName", Resx.Day), ("movEntry1", Resx.Entry), ("movExit1", Resx.Exit), ("movEntry2", Resx.Entry), ("movExit2", Resx.Exit),
            ("movEntry3", Resx.Entry), ("movExit3", Resx.Exit), ("movEntry4", Resx.Entry), ("movExit4", Resx.Exit), ("expectedHours", Resx.ExpectedHours),
            ("efectiveHours", Resx.EffectiveHours), ("diurnalWork", Resx.DayWork), ("nightWork", Resx.NightWork))
        {
        }
    }
}
