/*
 * Carries the rows of an absenteeism report as a list of view models.
 */
using System.Collections.Generic;
using time.track.utils.ReportViewModel;

namespace time.track.logic.Dtos
{
    public class AbsenteeismReportResult
    {
        public List<AbsenceReportViewModel> Items { get; set; }
    }
}
