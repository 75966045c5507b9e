/*
 * Constructor part of WorkResumeReport, handing the logic to ReportBase.
 */
namespace time.track.logic.Reporting
{
    public partial class WorkResumeReport
    {
        public WorkResumeReport(Logic logic) : base(logic)
        {
        }
    }
}
