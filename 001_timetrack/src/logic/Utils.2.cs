using System;
using System.Drawing;
using System.Net;
using System.Net.Mail;
using System.Globalization;

namespace time.track.logic
{
    public static partial class Utils
    {
        public static string DateTimeToStringToShowToUser(DateTime date) => SharedUtils.DateTimeToStringOnlyDate(date);

        /// <summary>An image larger than 256 px on a side is scaled down to fit, keeping its proportions; scaled tells whether it was.</summary>
        public static Bitmap ScaleImage(Bitmap image, out bool scaled)
        {
            const int max = 256;
            double factor = Math.Min(1.0, Math.Min((double)max / image.Width, (double)max / image.Height));
            scaled = factor < 1.0;
            return scaled ? new Bitmap(image, Math.Max(1, (int)(image.Width * factor)), Math.Max(1, (int)(image.Height * factor))) : image;
        }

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

        /// <summary>A quantity ("7,5" or "7.5") written with four decimals and a comma ("7,5000"); text that is no number is kept.</summary>
        public static string FormatQuantity(string quantity) =>
            double.TryParse(quantity.Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out double value)
                ? value.ToString("F4", CultureInfo.InvariantCulture).Replace('.', ',') : quantity;
    }
}
