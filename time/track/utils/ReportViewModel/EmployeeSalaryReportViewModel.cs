/*
 * An employee's salary line: number, name, department, the salary type and its amount as a double.
 */
namespace time.track.utils.ReportViewModel
{
    public class EmployeeSalaryReportViewModel
    {
        public int Number { get; set; }
        public string Name { get; set; }
        public string DepartmentName { get; set; }
        public string SalaryType { get; set; }
        public double Value { get; set; }
    }
}
