/*
 * Records the Version string an app reported, together with the HardwareID, Ip and Port it came
 * from, as a row under TableName("AppVersions").
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

namespace time.track.logic.Dtos
{
    [TableName("AppVersions")]
    public class AppVersionDto
    {
        [Key]
        public Guid IdAppVersions { get; set; }
        public string App { get; set; }
        public string HardwareID { get; set; }
        public string Ip { get; set; }
        public int Port { get; set; }
        /// <summary>
        /// Version is a free string, so this class defines no ordering between versions.
        /// </summary>
        public string Version { get; set; }
        public DateTime? CreatedAt { get; set; } = DateTime.Now;
        public DateTime? UpdatedAt { get; set; }
        public DateTime? DeletedAt { get; set; }
    }
}
