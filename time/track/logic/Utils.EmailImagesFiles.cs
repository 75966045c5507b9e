using System;
using System.Drawing;
using System.Net;
using System.Net.Mail;
using System.Globalization;
using System.Drawing.Imaging;
using System.IO;
using System.Configuration;
using Newtonsoft.Json.Linq;
using System.Collections;
using System.Data;
using System.Linq;
using System.Text;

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

        /// <summary>The bitmap as PNG bytes, as Bytes2Bitmap reads them back.</summary>
        public static byte[] Bitmap2Bytes(Bitmap bitmap)
        {
            using (var stream = new MemoryStream())
            {
                bitmap.Save(stream, ImageFormat.Png);
                return stream.ToArray();
            }
        }

        /// <summary>
        /// The street of a point (latitude and longitude with a dot), from the reverse geocoding service at the setting
        /// ReverseGeocodingUrl (answering JSON with address.road or display_name); empty when no service is set, it does
        /// not answer or it knows no street there.
        /// </summary>
        public static string GetResult(string latitude, string longitude)
        {
            string url = ConfigurationManager.AppSettings["ReverseGeocodingUrl"];
            if (string.IsNullOrEmpty(url))
                return "";
            try
            {
                using (var client = new WebClient())
                {
                    client.Headers[HttpRequestHeader.UserAgent] = "time.track.portal";
                    var answer = JObject.Parse(client.DownloadString(url + "?format=jsonv2&lat=" + Uri.EscapeDataString(latitude) + "&lon=" + Uri.EscapeDataString(longitude)));
                    return (string)answer["address"]?["road"] ?? (string)answer["display_name"] ?? "";
                }
            }
            catch (Exception ex)
            {
                Shared.Log.Error("Street of " + latitude + ", " + longitude, ex);
                return "";
            }
        }

        /// <summary>The 12 digits given followed by their EAN-13 check digit: digits in odd places count once, in even places three times; the check digit brings the sum to a multiple of 10.</summary>
        public static string calculateBarcodeCheckDigit(string digits)
        {
            int sum = 0;
            for (int i = 0; i < digits.Length; i++)
                sum += (digits[i] - '0') * (i % 2 == 0 ? 1 : 3);
            return digits + ((10 - sum % 10) % 10);
        }

        /// <summary>Writes the table as text: a line of the column names, then one line per row, the fields in column order between separators.</summary>
        public static void GenerateTextFile(string fileName, DataTable table, string separator)
        {
            EnsureDirectoryExists(fileName);
            var text = new StringBuilder();
            text.AppendLine(string.Join(separator, table.Columns.Cast<DataColumn>().Select(c => c.ColumnName)));
            foreach (DataRow row in table.Rows)
                text.AppendLine(string.Join(separator, row.ItemArray));
            File.WriteAllText(fileName, text.ToString(), Encoding.UTF8);
        }

        /// <summary>The lines of an import's text file, the empty ones left out.</summary>
        public static ArrayList readCSVText(string fileName) =>
            new ArrayList(File.ReadAllLines(fileName, Encoding.UTF8).Where(line => line.Trim() != string.Empty).ToArray());

        /// <summary>The colour as HTML's "#RRGGBB" (the vacation map's colour fields).</summary>
        public static string HexConverter(Color color) => "#" + color.R.ToString("X2") + color.G.ToString("X2") + color.B.ToString("X2");
    }
}
