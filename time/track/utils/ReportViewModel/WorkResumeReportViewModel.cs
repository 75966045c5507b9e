/*
 * Gathers one work resume report: day rows in DayViewModel and employees in SelectedEmployees,
 * plus a day list and an employee list each for absences, delays, extra hours and faults, and the
 * per-employee Totals. The class keeps no link between a category's two lists; keeping them
 * consistent is up to whoever fills them.
 */
using System.Collections.Generic;

namespace time.track.utils.ReportViewModel
{
    public class WorkResumeReportViewModel
    {
        public List<WorkResumeDayViewModel> DayAbsencesViewModel { get; set; }
        public List<WorkResumeDayViewModel> DayDelaysViewModel { get; set; }
        public List<WorkResumeDayViewModel> DayExtraHoursViewModel { get; set; }
        public List<WorkResumeDayViewModel> DayFaultsViewModel { get; set; }
        public List<WorkResumeDayViewModel> DayViewModel { get; set; }
        public List<WorkResumeEmployeeViewModel> SelectedEmployees { get; set; }
        public List<WorkResumeEmployeeViewModel> SelectedEmployeesAbsences { get; set; }
        public List<WorkResumeEmployeeViewModel> SelectedEmployeesDelays { get; set; }
        public List<WorkResumeEmployeeViewModel> SelectedEmployeesExtraHours { get; set; }
        public List<WorkResumeEmployeeViewModel> SelectedEmployeesFaults { get; set; }
        public List<WorkResumeTotalViewModel> Totals { get; set; }
    }
}
