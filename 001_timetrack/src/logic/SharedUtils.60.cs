using System.Collections.Generic;
using System.Linq;
using time.track.logic.Dtos;

namespace time.track.logic
{
    public static partial class SharedUtils
    {
        /// <summary>The chosen devices once each, with the bits of their chosen InBio doors joined (0 for a device without doors).</summary>
        public static List<DeviceDoorsSelectionDto> BuildDoorsInbioList(List<DeviceWithInbioDto> devices) =>
            devices.GroupBy(d => d.IdDevices).Select(g => new DeviceDoorsSelectionDto { IdDevices = g.Key, DoorsInbio = g.Aggregate(0, (doors, d) => doors | d.DoorsInbio) }).ToList();
    }
}
