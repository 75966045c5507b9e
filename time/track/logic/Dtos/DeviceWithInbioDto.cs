using System;

namespace time.track.logic.Dtos
{
    public partial class DeviceWithInbioDto
    {
        public string Id { get; set; }
        public Guid IdDevices { get; set; }
        public string Name { get; set; }
        /// <summary>The door's bit (1, 2, 4, 8) of an INBIO panel's entry; 0 for a device that is not a panel.</summary>
        public int DoorsInbio { get; set; }
    }
}
