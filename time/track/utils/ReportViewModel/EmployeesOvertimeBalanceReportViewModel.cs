/*
 * Declares no members, so an instance carries no overtime balance data.
 */
namespace time.track.utils.ReportViewModel
{
    public class EmployeesOvertimeBalanceReportViewModel
    {
    }
}
