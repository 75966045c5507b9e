/*
 * Identifies one employee in the work resume report by Guid, number and a separate
 * RhEmployeeNumber string, with department and function.
 */
using System;

namespace time.track.utils.ReportViewModel
{
    public class WorkResumeEmployeeViewModel
    {
        public string Department { get; set; }
        public string Function { get; set; }
        public Guid IdEmployee { get; set; }
        public string Name { get; set; }
        public int Number { get; set; }
        public string RhEmployeeNumber { get; set; }
    }
}
