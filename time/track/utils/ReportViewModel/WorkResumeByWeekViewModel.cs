/*
 * Pairs one week's header strings with the list of data rows shown under them.
 */
using System.Collections.Generic;

namespace time.track.utils.ReportViewModel
{
    public class WorkResumeByWeekViewModel
    {
        public List<WorkResumeByWeekDataViewModel> WorkResumeByWeekData { get; set; }
        public WorkResumeByWeekHeaderViewModel WorkResumeByWeekHeader { get; set; }
    }
}
