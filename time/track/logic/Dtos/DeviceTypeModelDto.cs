/*
 * Declares the id pair, image URL and DeviceType flag of a brand or model entry. This partial
 * class gets its Name from its other part.
 */
using System;

namespace time.track.logic.Dtos
{
    public partial class DeviceTypeModelDto
    {
        public bool DeviceType { get; set; }
        public Guid IdDevicesTypeBrand { get; set; }
        public Guid IdDevicesTypeModel { get; set; }
        public string ImageUrl { get; set; }
    }
}
