using System;
using System.Net;
using Newtonsoft.Json.Linq;

namespace time.track.logic
{
    public static partial class Utils
    {
        /// <summary>
        /// The street of a point (latitude and longitude with a dot), from OpenStreetMap's reverse geocoding;
        /// empty when the service does not answer or knows no street there.
        /// </summary>
        public static string GetResult(string latitude, string longitude)
        {
            try
            {
                using (var client = new WebClient())
                {
                    client.Headers[HttpRequestHeader.UserAgent] = "time.track.portal";
                    var answer = JObject.Parse(client.DownloadString("https://nominatim.openstreetmap.org/reverse?format=jsonv2&lat=" + Uri.EscapeDataString(latitude) + "&lon=" + Uri.EscapeDataString(longitude)));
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
