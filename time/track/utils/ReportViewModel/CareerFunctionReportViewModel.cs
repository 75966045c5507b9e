/*
 * An employee's line in the career function report: number, name, department, and the function's
 * code and name.
 */
namespace time.track.utils.ReportViewModel
{
    public class CareerFunctionReportViewModel
    {
        public int Number { get; set; }
        public string Name { get; set; }
        public string DepartmentName { get; set; }
        public string Code { get; set; }
        public string CareerFunction { get; set; }
    }
}
