using System;
using time.track.logic.Dtos;

namespace time.track.logic
{
    public partial class Core
    {
        /// <summary>Queues a command (Oids.idCommands...) with its parameters for the device to fetch.</summary>
        public bool AddCommandsDeviceDto(Guid idDevices, Guid idCommands, string description, string parameters) =>
            _logic.Database.AddCommandsDeviceDto(new CommandsDeviceDto { IdDevices = idDevices, IdCommands = idCommands, Description = description, Parameters = parameters });
    }
}
