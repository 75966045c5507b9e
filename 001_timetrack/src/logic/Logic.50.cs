using System.Collections.Generic;
using System.Linq;
using time.track.logic.Dtos;

namespace time.track.logic
{
    public partial class Logic
    {
        /// <summary>The texts of the resources in a language, as the pages read them through the logic (logic.Shared.Rm_GetString).</summary>
        public Texts Shared { get; } = new Texts();

        public class Texts
        {
            public string Rm_GetString(string key, string language) => time.track.logic.Shared.Rm_GetString(key, language);
        }

        /// <summary>
        /// The enabled devices to choose from: one entry per device, and for a ZK INBIO panel one entry per door
        /// (its four doors, each its bit of DoorsInbio, id "device|bit").
        /// </summary>
        public List<DeviceWithInbioDto> GetDeviceWithInbioDtos() =>
            EmployeeDetails.DeviceEnabledWithoutSystemList.SelectMany(d => d.Type == Oids.idDevicesTypeZKInbio
                ? Enumerable.Range(0, 4).Select(door => new DeviceWithInbioDto { Id = d.IdDevices + "|" + (1 << door), IdDevices = d.IdDevices, Name = d.Name + " - " + (door + 1), DoorsInbio = 1 << door })
                : new[] { new DeviceWithInbioDto { Id = d.IdDevices.ToString(), IdDevices = d.IdDevices, Name = d.Name } }).ToList();
    }
}
