using System;

namespace time.track.utils.ViewModels
{
    /// <summary>
    /// The employee display fields shared by the approval view models, filled in from the employee list.
    /// </summary>
    public interface IHasEmployeeDisplayInfo
    {
        Guid IdEmployee { get; set; }
        string Name { get; set; }
        string PhotoUrl { get; set; }
        int Number { get; set; }
        string DepartmentName { get; set; }
    }
}
