/*
 * An employee's line in the birthdays report: number, name, department and birth date.
 */
using System;

namespace time.track.utils.ReportViewModel
{
    public class BirthdaysReportViewModel
    {
        public int Number { get; set; }
        public string Name { get; set; }
        public string DepartmentName { get; set; }
        public DateTime DateBirth { get; set; }
    }
}
