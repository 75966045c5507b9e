using System;
using System.Text;

namespace time.track.logic
{
    /// <summary>
    /// Format of AppDatabase.txt: the text as Base64 over its UTF-8 bytes (the path argument is not part of the format).
    /// </summary>
    public static class Globals
    {
        public static string Encode(string text, string path) => Convert.ToBase64String(Encoding.UTF8.GetBytes(text));

        public static string Decode(string text, string path) => Encoding.UTF8.GetString(Convert.FromBase64String(text.Trim()));
    }
}
