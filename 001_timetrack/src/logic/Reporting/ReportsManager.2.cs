
namespace time.track.logic.Reporting
{
    public partial class ReportsManager
    {
        public TaskManagementReport TaskManagement { get; }
    }
}
