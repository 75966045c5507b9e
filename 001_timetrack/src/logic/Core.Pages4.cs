using System;

namespace time.track.logic
{
    public partial class Core
    {
        /// <summary>NeedToSendAlert with a detail (e.g. the reason's name) added to the description.</summary>
        public void NeedToSendAlert(Guid idEmployee, Guid idAlertType, DateTime date, string value1, string value2, string value3, string value4, string value5,
            Guid idGeneral, string status, string url, string listOfDates, string portalUrl, string module, string detail) =>
            NeedToSendAlert(idEmployee, idAlertType, date, value1, value2, value3, value4, value5, idGeneral, status, url, (listOfDates + " " + detail).Trim(), portalUrl, module);
    }
}
