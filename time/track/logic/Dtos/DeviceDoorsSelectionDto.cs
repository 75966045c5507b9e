using System;

namespace time.track.logic.Dtos
{
    /// <summary>
    /// DTO for flagging a device as a door and associating it to an INBIO unit.
    /// </summary>
    public sealed class DeviceDoorsSelectionDto
    {
        /// <summary>
        /// Identifier of the device.
        /// </summary>
        public Guid IdDevices { get; set; } = Guid.Empty;

        /// <summary>
        /// INBIO unit identifier.
        /// </summary>
        public int DoorsInbio { get; set; }
    }
}
