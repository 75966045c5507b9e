using System.Collections.Generic;
using System.Linq;
using time.track.logic.Dtos;

namespace DataLayer
{
    public partial class DataLayerDtos
    {
        /// <summary>The device brands (table DevicesTypeBrand) by name.</summary>
        public List<DeviceTypeModelDto> GetAllDeviceTypeBrandDto() =>
            GenericRepository.QueryCustom<DeviceTypeModelDto>("SELECT IdDevicesTypeBrand, Name FROM DevicesTypeBrand WHERE deletedAt IS NULL ORDER BY Name").ToList();

        /// <summary>The device models (table DevicesTypeModel), each with its brand, by name.</summary>
        public List<DeviceTypeModelDto> GetAllDeviceTypeModelDto() =>
            GenericRepository.QueryCustom<DeviceTypeModelDto>("SELECT IdDevicesTypeModel, IdDevicesTypeBrand, Name, DeviceType FROM DevicesTypeModel WHERE deletedAt IS NULL ORDER BY Name").ToList();
    }
}
