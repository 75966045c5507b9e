/*
 * Holds one report row of a device movement: the device, the employee's number, name and
 * department, and the date.
 */
using System;

namespace time.track.logic.Dtos
{
    public class ReportAccessDeviceMovementsDto
    {
        public Guid IdDevices { get; set; }
        public string DeviceName { get; set; }
        public int Number { get; set; }
        public string Name { get; set; }
        public string DepartmentName { get; set; }
        public DateTime Date { get; set; }
    }
}
