using System;

namespace time.track.logic
{
    public partial class Core
    {
        /// <summary>
        /// NeedToSendAlert with the approval level the alert is meant for (-1: any level); the queued alert
        /// (AlertsToSend) has no level of its own, so every level reads the same queued row.
        /// </summary>
        public void NeedToSendAlert(Guid idEmployee, Guid idAlertType, DateTime date, string value1, string value2, string value3, string value4, string value5,
            Guid idGeneral, string status, string url, string listOfDates, string portalUrl, string module, string detail, int approvalLevel) =>
            NeedToSendAlert(idEmployee, idAlertType, date, value1, value2, value3, value4, value5, idGeneral, status, url, listOfDates, portalUrl, module, detail);
    }
}
