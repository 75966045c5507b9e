using time.track.logic;
using time.track.resources.Resources.Localization;

namespace time.track
{
    /// <summary>The daily summary of task management: a group an employee, a row a day with task movements (starts and stops, effective hours, tasks).</summary>
    public class XtraReportReportTaskManagementDayResume : XtraReportDayResumePeriod
    {
        public XtraReportReportTaskManagementDayResume(Logic logic) : base(logic)
        {
            LayOutEmployeeDays("date", "movEntry1", "movExit1", "movEntry2", "movExit2", "movEntry3", "movExit3",
                "movEntry4", "movExit4", "movEntry5", "movExit5", "efectiveHours", "extraInfo");
            SetTexts(Resx.ReportDailySummary, Resx.Date, Resx.Entry, Resx.Exit, Resx.Entry, Resx.Exit, Resx.Entry, Resx.Exit,
                Resx.Entry, Resx.Exit, Resx.Entry, Resx.Exit, Resx.EffectiveHours, Resx.Tasks);
        }
    }
}
