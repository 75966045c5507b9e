using System;

namespace time.track.logic
{
    public partial class Core
    {
        /// <summary>Sends an alert e-mail to an employee's address; the flags are not used by this form.</summary>
        public bool AddAlertEmailToEmployee(Guid idEmployee, string emailTo, string subject, string body, string attachment, bool flag1, bool flag2, bool flag3) =>
            Utils.SendEmail(_logic, subject, body, emailTo, attachment);
    }
}
