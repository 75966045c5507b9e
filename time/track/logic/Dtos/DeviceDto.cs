/*
 * Describes a time or access terminal with its network address and port, credentials, brand and
 * model ids, vendor mode codes, time-zone settings and fleet fields. Flags mark it as a time
 * device, an access device or both. UpdateFrom copies another instance into this one by
 * reflection, so it picks up any property added later.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;
using System.Linq;
using System.Reflection;

namespace time.track.logic.Dtos
{
    [TableName("Devices")]
    public class DeviceDto
    {
        [Key]
        public Guid IdDevices { get; set; }
        public int AnvizMode { get; set; }
        public string CommunicationLogin { get; set; }
        public string CommunicationPassword { get; set; }
        public bool DeleteMovimentsAfterImport { get; set; }
        public int DeviceTimeZone { get; set; }
        public bool Enable { get; set; }
        public bool ExclusiveTaskDevice { get; set; }
        public bool FleetActive { get; set; }
        public string FleetImei { get; set; }
        public string FleetPassword { get; set; }
        public string FleetURL { get; set; }
        public string FleetUsername { get; set; }
        public Guid? IdDevicesTypeBrand { get; set; }
        public Guid IdDevicesTypeModel { get; set; }
        public bool ImportFaces { get; set; }
        public bool ImportFingerPrints { get; set; }
        public string IpAddress { get; set; }
        public bool IsAccessDevice { get; set; }
        public bool IsAdms { get; set; }
        public bool IsTimeDevice { get; set; }
        public string Location { get; set; }
        public string Name { get; set; }
        public int Number { get; set; }
        public int Port { get; set; }
        public string SerialNumber { get; set; }
        public int SupremaMode { get; set; }
        public bool TimeAndAccessMovementDefinedInDevice { get; set; }
        public int TimezonePushDevices { get; set; }
        public Guid Type { get; set; }
        public int ValueAddInSummerTime { get; set; }
        /// <summary>
        /// Copies every public property that has both a getter and a setter from device onto this
        /// instance, including IdDevices and the three timestamps. After the call this object
        /// therefore carries the other's key. Properties are found by reflection, so the timestamps
        /// declared below the method are copied too. Passing a null device makes GetValue throw.
        /// </summary>
        public void UpdateFrom(DeviceDto device)
        {
            // The CanRead and CanWrite filter keeps out getter-only properties, which SetValue
            // would reject.
            foreach (PropertyInfo property in typeof(DeviceDto).GetProperties().Where(p => p.CanRead && p.CanWrite))
                property.SetValue(this, property.GetValue(device));
        }
        public DateTime? CreatedAt { get; set; } = DateTime.Now;
        public DateTime? UpdatedAt { get; set; }
        public DateTime? DeletedAt { get; set; }
    }
}
