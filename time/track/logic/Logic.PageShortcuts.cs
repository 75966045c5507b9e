using System.Collections.Generic;
using System.Linq;
using time.track.logic.Dtos;
using time.track.resources.Resources.Localization;
using System;

namespace time.track.logic
{
    public partial class Logic
    {
        /// <summary>The alert types for a combo box, by name: a name that is a resource is shown in the user's language.</summary>
        public List<GenericDto> GetTranslatedAlertsTypeComboSource(List<GenericDto> alertsTypes) =>
            (alertsTypes ?? new List<GenericDto>())
                .Select(t => new GenericDto { Name = Resx.ResourceManager.GetString(t.Name) ?? t.Name, Number = t.Number, Value = t.Value })
                .OrderBy(t => t.Name).ToList();

        /// <summary>The texts of the resources in a language, as the pages read them through the logic (logic.Shared.Rm_GetString).</summary>
        public Texts Shared { get; } = new Texts();

        public class Texts
        {
            public string Rm_GetString(string key, string language) => time.track.logic.Shared.Rm_GetString(key, language);
        }

        /// <summary>Whether the day (day, month, year) is a holiday (Holidays).</summary>
        public bool IsHoliday(int day, int month, int year) => Core.VerifyHolidays(new DateTime(year, month, day), Guid.Empty);

        /// <summary>
        /// The enabled devices by name, an InBio controller once per door (AS-460 four doors, AS-260 two, the others one),
        /// each door with its bit (1, 2, 4, 8) in DoorsInbio.
        /// </summary>
        public List<DeviceWithInbioDto> GetDeviceWithInbioDtos()
        {
            var result = new List<DeviceWithInbioDto>();
            foreach (var device in Database.GenericRepository.GetAll<DeviceDto>().Where(d => d.Enable && d.DeletedAt == null).OrderBy(d => d.Name))
            {
                if (device.Type != Oids.idDevicesTypeZKInbio)
                {
                    result.Add(new DeviceWithInbioDto { Id = device.IdDevices.ToString(), IdDevices = device.IdDevices, Name = device.Name });
                    continue;
                }
                int doors = device.IdDevicesTypeModel == Oids.idDevicesTypeModelAS460 ? 4 : device.IdDevicesTypeModel == Oids.idDevicesTypeModelAS260 ? 2 : 1;
                for (int door = 1; door <= doors; door++)
                    result.Add(new DeviceWithInbioDto { Id = device.IdDevices + "|" + (1 << (door - 1)), IdDevices = device.IdDevices, Name = device.Name + " - " + door, DoorsInbio = 1 << (door - 1) });
            }
            return result;
        }

        /// <summary>The shared utilities as the pages reach them through the logic (logic.Utils.RandomString).</summary>
        public Utilities Utils { get; } = new Utilities();

        public class Utilities
        {
            public string RandomString(int length) => time.track.logic.Utils.RandomString(length);
        }
    }
}
