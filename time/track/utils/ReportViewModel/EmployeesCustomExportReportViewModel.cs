namespace time.track.utils.ReportViewModel
{
    /// <summary>An employee's row in the custom export grid: the same data as the employees detail report.</summary>
    public class EmployeesCustomExportReportViewModel : EmployeesDetailReportViewModel
    {
    }
}
