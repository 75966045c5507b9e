/*
 * Provides lazily created log4net loggers and a localized resource lookup. On its first read, each
 * logger property runs log4net's XmlConfigurator and caches its logger in a static field, so later
 * reads reuse it. The two loggers are set up independently of each other.
 */
using System.Globalization;
using log4net;
using time.track.resources.Resources.Localization;

namespace time.track.utils
{
    public class Shared
    {
        private static ILog log;
        private static ILog serviceLog;

        public static ILog Log
        {
            get
            {
                if (log == null)
                {
                    // Configuration runs once per logger, so the first read of Log and the first
                    // read of ServiceLog each configure log4net.
                    log4net.Config.XmlConfigurator.Configure();
                    log = LogManager.GetLogger(typeof(Shared));
                }
                return log;
            }
        }

        public static ILog ServiceLog
        {
            get
            {
                if (serviceLog == null)
                {
                    log4net.Config.XmlConfigurator.Configure();
                    serviceLog = LogManager.GetLogger("ServiceLog");
                }
                return serviceLog;
            }
        }

        // Reads a resource in the language "PT", "EN", "FR" or "ES"; a missing culture falls back to the neutral one.
        public static string Rm_GetString(string key, string language)
        {
            // PT maps to pt-PT and any other code is lowercased, so EN becomes en; a name that is
            // no known culture makes GetCultureInfo throw CultureNotFoundException.
            var culture = language == "PT" ? "pt-PT" : language.ToLowerInvariant();
            return Resx.ResourceManager.GetString(key, CultureInfo.GetCultureInfo(culture));
        }
    }
}
