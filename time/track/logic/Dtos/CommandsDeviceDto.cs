/*
 * Pairs a device (IdDevices) with a command (IdCommands), its Parameters string and a Description,
 * under TableName("CommandsDevices").
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

namespace time.track.logic.Dtos
{
    [TableName("CommandsDevices")]
    public class CommandsDeviceDto
    {
        [Key]
        public Guid IdCommandsDevices { get; set; }
        public Guid IdDevices { get; set; }
        /// <summary>
        /// Defaults to false, so a new row reads as not done until something sets it.
        /// </summary>
        public bool Done { get; set; }
        public DateTime? CreatedAt { get; set; } = DateTime.Now;
        public DateTime? UpdatedAt { get; set; }
        public DateTime? DeletedAt { get; set; }
        public Guid IdCommands { get; set; }
        public string Description { get; set; }
        public string Parameters { get; set; }
    }
}
