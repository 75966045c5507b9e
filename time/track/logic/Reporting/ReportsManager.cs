/*
 * Creates one builder for each report area over the same logic instance and exposes each as a
 * read-only property, so callers reach every report through one manager.
 */
namespace time.track.logic.Reporting
{
    /// <summary>The report builders of one logic instance.</summary>
    public partial class ReportsManager
    {
        public ReportsManager(Logic logic)
        {
            Schedule = new ScheduleReport(logic);
            WorkResume = new WorkResumeReport(logic);
            Absence = new AbsenceReport(logic);
            Employee = new EmployeeReport(logic);
            TaskManagement = new TaskManagementReport(logic);
        }

        public ScheduleReport Schedule { get; }
        public WorkResumeReport WorkResume { get; }
        public AbsenceReport Absence { get; }
        public EmployeeReport Employee { get; }
        public TaskManagementReport TaskManagement { get; }
    }
}
