using System.Collections.Generic;
using System.Linq;
using time.track.logic.Dtos;

namespace time.track.logic
{
    public static partial class SharedUtils
    {
        /// <summary>One selection per device, its chosen INBIO doors' bits joined (0 when a whole device was chosen).</summary>
        public static List<DeviceDoorsSelectionDto> BuildDoorsInbioList(List<DeviceWithInbioDto> devices) =>
            devices.GroupBy(d => d.IdDevices).Select(g => new DeviceDoorsSelectionDto { IdDevices = g.Key, DoorsInbio = g.Aggregate(0, (doors, d) => doors | d.DoorsInbio) }).ToList();
    }
}
