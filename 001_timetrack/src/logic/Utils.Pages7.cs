using System;
using System.Net;
using System.Net.Mail;

namespace time.track.logic
{
    public static partial class Utils
    {
        /// <summary>Sends one e-mail through the SMTP server of the parameters (timeout in seconds); false when it fails.</summary>
        public static bool SendEmail(Logic logic, string subject, string body, string to, string attachment)
        {
            var settings = logic.Parameters.ParametersDto;
            try
            {
                using (var message = new MailMessage(new MailAddress(settings.SmtpEmail, settings.SmtpName), new MailAddress(to)) { Subject = subject, Body = body, IsBodyHtml = settings.SendEmailsInHtml })
                using (var client = new SmtpClient(settings.SmtpServer, settings.SmtpPort) { EnableSsl = settings.SmtpSsl, Timeout = settings.SmtpTimeout * 1000 })
                {
                    if (!string.IsNullOrEmpty(attachment))
                        message.Attachments.Add(new Attachment(attachment));
                    if (settings.SmtpUseCredentials)
                        client.Credentials = new NetworkCredential(settings.SmtpLogin, settings.SmtpPassword);
                    client.Send(message);
                }
                return true;
            }
            catch (Exception ex)
            {
                Shared.Log.Error("SendEmail: " + ex.Message, ex);
                return false;
            }
        }
    }
}
