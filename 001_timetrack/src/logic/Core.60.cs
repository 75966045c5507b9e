using System;

namespace time.track.logic
{
    public partial class Core
    {
        /// <summary>
        /// Queues the command that sends a user (number, what he has, privilege and doors) to the device, with what of it is
        /// to be sent, in the order the device sync pages queue it.
        /// </summary>
        public bool SendUsersCommand(Guid idDevices, int number, bool password, bool card, bool fingerprint, bool face, bool group, int privilege, int doors,
            bool visibleLightFace, bool sendPassword, bool sendCard, bool sendFingerPrint, bool sendFace, bool sendPalm, bool sendVisibleLight, bool sendBioPhoto) =>
            AddCommandsDeviceDto(idDevices, Oids.idCommandsSendUser, string.Format("Enviar utilizador número {0} para o terminal", number),
                string.Join("|", number, password, card, fingerprint, face, group, privilege, doors, visibleLightFace, sendPassword, sendCard, sendFingerPrint, sendFace, sendPalm, sendVisibleLight, sendBioPhoto));
    }
}
