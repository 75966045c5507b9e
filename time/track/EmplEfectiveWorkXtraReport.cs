using time.track.logic;
using time.track.resources.Resources.Localization;

namespace time.track
{
    /// <summary>Effective work: a group an employee, a row a day (entries, exits, expected, effective, extra and late hours, absences).</summary>
    public class EmplEfectiveWorkXtraReport : XtraReportDayResumePeriod
    {
        public EmplEfectiveWorkXtraReport(Logic logic) : base(logic)
        {
            LayOutEmployeeDays("date", "weekDayName", "movEntry1", "movExit1", "movEntry2", "movExit2", "movEntry3", "movExit3",
                "expectedHours", "efectiveHours", "extraHours", "late", "absenceInfo");
            SetTexts(Resx.ActualWork, Resx.Date, Resx.Day, Resx.Entry, Resx.Exit, Resx.Entry, Resx.Exit, Resx.Entry, Resx.Exit,
                Resx.ExpectedHours, Resx.EffectiveHours, Resx.ExtraHours, Resx.Delay, Resx.AbsenceInfo);
        }
    }
}
