namespace time.track.utils.ReportViewModel
{
    public class TaskManagementReportViewModel
    {
        public int Rows { get; set; }
    }
}
