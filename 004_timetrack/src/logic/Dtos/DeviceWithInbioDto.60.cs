using System;

namespace time.track.logic.Dtos
{
    /// <summary>
    /// A device offered for choice; an InBio controller is offered once per door (Id "device|door bit"), any other device
    /// once (Id the device's id, DoorsInbio 0).
    /// </summary>
    public partial class DeviceWithInbioDto
    {
        public Guid IdDevices { get; set; }
        public string Name { get; set; }
        public int DoorsInbio { get; set; }
    }
}
