/*
 * Plain employee row whose fields match IHasEmployeeDisplayInfo, so a list of them can be filled
 * by MergeEmployeeDisplayInfo.
 */
using System;

namespace time.track.utils.ViewModels
{
    public class EmployeViewModel : IHasEmployeeDisplayInfo
    {
        public Guid IdEmployee { get; set; }
        public int Number { get; set; }
        public string Name { get; set; }
        public string DepartmentName { get; set; }
        public string PhotoUrl { get; set; }
    }
}
