using log4net;

namespace time.track.logic
{
    /// <summary>The logic's entry to the shared log and resources of time.track.utils.Shared.</summary>
    public static class Shared
    {
        public static ILog Log => time.track.utils.Shared.Log;

        public static string Rm_GetString(string key, string language) => time.track.utils.Shared.Rm_GetString(key, language);
    }
}
