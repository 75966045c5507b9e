using System;
using System.Configuration;
using System.Net;
using Newtonsoft.Json.Linq;

namespace time.track.logic
{
    public static partial class Utils
    {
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
    }
}
