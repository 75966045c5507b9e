/*
 * An employee's training line: number, name, department, the count of trainings and their hours.
 */
namespace time.track.utils.ReportViewModel
{
    public class TrainingReportViewModel
    {
        public int Number { get; set; }
        public string Name { get; set; }
        public string DepartmentName { get; set; }
        public int Trainings { get; set; }
        public int NumberOfHours { get; set; }
    }
}
