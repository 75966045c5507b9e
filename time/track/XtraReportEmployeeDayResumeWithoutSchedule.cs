using time.track.logic;
using time.track.resources.Resources.Localization;

namespace time.track
{
    /// <summary>The day resume without schedule: a group an employee, a row a day he clocked (entries, exits, effective hours, errors).</summary>
    public class XtraReportEmployeeDayResumeWithoutSchedule : XtraReportDayResumePeriod
    {
        public XtraReportEmployeeDayResumeWithoutSchedule(Logic logic) : base(logic)
        {
            LayOutEmployeeDays("date", "weekDayName", "movEntry1", "movExit1", "movEntry2", "movExit2", "movEntry3", "movExit3",
                "movEntry4", "movExit4", "movEntry5", "movExit5", "efectiveHours");
            SetTexts(Resx.DayResumeWithoutSchedule, Resx.Date, Resx.Day, Resx.Entry, Resx.Exit, Resx.Entry, Resx.Exit, Resx.Entry, Resx.Exit,
                Resx.Entry, Resx.Exit, Resx.Entry, Resx.Exit, Resx.EffectiveHours);
        }
    }
}
