/*
 * Reuses the base day resume with a shorter column list: four entry/exit pairs, expected and
 * effective hours, delay, absences and notes, and no extra-hours column.
 */
using time.track.logic;
using time.track.resources.Resources.Localization;

namespace time.track
{
    /// <summary>The simple day resume: the day resume's columns without the extra hours.</summary>
    public class EmplDayResumeMovsWithoutExtraHoursXtraReport : EmplDayResumeMovsXtraReport
    {
        /// <summary>
        /// Of these fields, only expectedHours, efectiveHours and late are among the base's summed
        /// hour columns. The group footer totals just those three and leaves the other cells blank.
        /// </summary>
        public EmplDayResumeMovsWithoutExtraHoursXtraReport(Logic logic) : base(logic, Resx.ReportSimpleDayResume,
            ("date", Resx.Date), ("weekDayName", Resx.Day), ("movEntry1", Resx.Entry), ("movExit1", Resx.Exit), ("movEntry2", Resx.Entry), ("movExit2", Resx.Exit),
            ("movEntry3", Resx.Entry), ("movExit3", Resx.Exit), ("movEntry4", Resx.Entry), ("movExit4", Resx.Exit), ("expectedHours", Resx.ExpectedHours),
            ("efectiveHours", Resx.EffectiveHours), ("late", Resx.Delay), ("absenceInfo", Resx.Absences), ("extraInfo", Resx.Observations))
        {
        }
    }
}
