/*
 * Reads a Name=Value licence file from a bin folder and keeps its values only when its HardwareID
 * equals a hash of this machine and its Expires date is today or later. The kept values become
 * module switches, numeric limits, a version and an expiry date. UpdateLicence posts the hardware
 * hash to the configured server, saves the answer as the file and rereads it through the same
 * check. GetLicenceInfo and GetLicenceInfoCloud turn that state into a version name and a Normal
 * or Blocked type for one application.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using System.Text;
using time.track.utils;

namespace time.track.framework
{
    /// <summary>
    /// The installation's licence: the file bin/timetrack.license that UpdateLicence asks the licence server
    /// (appSettings LicenceServerUrl) for, as "Name=Value" lines. Without a file for this hardware that has not
    /// expired, every module is off, every limit is 0 and the permissions say Blocked.
    /// </summary>
    public class Licence
    {
        public const string FileName = "timetrack.license";

        /// <summary>
        /// Keys are case-insensitive. This is empty when the file is missing, for other hardware or
        /// expired. Every getter reads only this field, and UpdateLicence replaces it.
        /// </summary>
        private Dictionary<string, string> values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Defaults to the bin subfolder of the application's base directory, the same folder
        /// NeedToRegister checks.
        /// </summary>
        public Licence() : this(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "bin")) { }

        public Licence(string binFolder)
        {
            // The file is read once here; later changes to it are seen only after UpdateLicence.
            values = Read(binFolder);
        }

        /// <summary>
        /// Each switch is true only when its name appears in the comma-separated Modules value. For
        /// example, Modules=Portal, sms turns on ModulePortal and ModuleSMS, since matching trims
        /// entries and ignores case.
        /// </summary>
        public bool ModulePortal => Module("Portal");
        public bool ModuleVisitors => Module("Visitors");
        public bool ModuleSport => Module("Sport");
        public bool ModuleTaskManagement => Module("TaskManagement");
        public bool ModuleTelework => Module("Telework");
        public bool ModulePackageHours => Module("PackageHours");
        public bool ModuleExportation => Module("Exportation");
        public bool ModuleScales => Module("Scales");
        public bool ModuleScalesServices => Module("ScalesServices");
        public bool ModuleAutomaticScales => Module("AutomaticScales");
        public bool ModuleService => Module("Service");
        public bool ModuleSMS => Module("SMS");
        public bool ModuleProofOfLife => Module("ProofOfLife");
        public bool ModuleDashboardBI => Module("DashboardBI");
        public bool ModuleTemperature => Module("Temperature");
        public bool ModuleWS => Module("WS");
        public bool AccessCloud => Module("AccessCloud");
        public bool TimeCloud => Module("TimeCloud");
        public bool CloudDemo => Module("CloudDemo");

        /// <summary>
        /// A limit that is missing or not a whole number reads as 0, the same as an unlicensed
        /// installation.
        /// </summary>
        public int UsersLimit => Number("UsersLimit");
        public int UsersLimitCloud => Number("UsersLimitCloud");
        public int DevicesLimit => Number("DevicesLimit");
        public int NumberLoginsCloud => Number("NumberLoginsCloud");
        public int NumberSms => Number("NumberSms");
        public int NumberSMSCloud => Number("NumberSMSCloud");
        public int CloudDemoMovsLimit => Number("CloudDemoMovsLimit");
        public string Version => Value("Version") ?? string.Empty;
        /// <summary>
        /// Gives DateTime.MinValue when there is no valid licence, because Read already drops files
        /// whose Expires does not parse.
        /// </summary>
        public DateTime UpdateExpiringDate => DateTime.TryParse(Value("Expires"), out DateTime date) ? date : DateTime.MinValue;

        /// <summary>Asks the licence server for this hardware's licence and writes its answer to binFolder; a refusal leaves no file.</summary>
        public void UpdateLicence(string binFolder)
        {
            // Backslashes become the platform's separator, so a Windows-style path still combines
            // correctly.
            binFolder = binFolder.Replace('\\', Path.DirectorySeparatorChar);
            string url = ConfigurationManager.AppSettings["LicenceServerUrl"];
            // Without a server URL nothing is requested and the current values stay as they are,
            // since this returns before the reread.
            if (string.IsNullOrEmpty(url))
            {
                Shared.Log.Warn("No licence server is set (LicenceServerUrl)");
                return;
            }
            try
            {
                using (var client = new WebClient())
                {
                    // The only data sent is the hardware hash as a form-style body. The whole
                    // response text becomes the file, overwriting any previous one.
                    string answer = client.UploadString(url, "HardwareID=" + GetHardwareID());
                    File.WriteAllText(Path.Combine(binFolder, FileName), answer);
                }
            }
            catch (WebException ex)
            {
                // Only WebException is caught here; any existing file stays and is reread below.
                Shared.Log.Warn("The licence server refused the licence: " + ex.Message);
            }
            // Rereading applies the hardware and expiry check to what was just written, so an
            // answer for other hardware or an expired one leaves values empty.
            values = Read(binFolder);
        }

        /// <summary>True while this installation has no valid licence file.</summary>
        public static bool NeedToRegister()
        {
            // Reads the default bin folder afresh on each call, independent of any instance. An
            // empty result means the file is missing, for other hardware or expired.
            return Read(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "bin")).Count == 0;
        }

        public static string GetHardwareID()
        {
            // Takes the first non-loopback interface with a non-empty physical address, in the
            // order the system reports them. With none, only the machine name is hashed.
            string mac = NetworkInterface.GetAllNetworkInterfaces()
                .Where(n => n.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                .Select(n => n.GetPhysicalAddress().ToString())
                .FirstOrDefault(a => a.Length > 0) ?? string.Empty;
            // Hashes the machine name plus the MAC with MD5 and returns 32 uppercase hex digits
            // once the dashes are removed. Read compares this value with the file's HardwareID.
            using (var md5 = MD5.Create())
                return BitConverter.ToString(md5.ComputeHash(Encoding.UTF8.GetBytes(Environment.MachineName + mac))).Replace("-", "");
        }

        public Dictionary<string, bool> GetModuleDictionary()
        {
            // Reflection over the public bool properties gives one entry per switch. Each key is
            // the property name, such as ModulePortal, not the module name in the file.
            return typeof(Licence).GetProperties().Where(p => p.PropertyType == typeof(bool))
                .ToDictionary(p => p.Name, p => (bool)p.GetValue(this));
        }

        public time.track.logic.Version GetLicenceInfo(string app)
        {
            // app is matched against the Modules list like the switches, so
            // GetLicenceInfo("Portal") is Normal only when Portal is listed in a valid file.
            return new time.track.logic.Version
            {
                AppVersionName = values.Count == 0 ? "Unlicensed" : Version,
                AppVersionType = values.Count == 0 || !Module(app) ? time.track.logic.Version.VersionType.Blocked : time.track.logic.Version.VersionType.Normal
            };
        }

        /// <summary>A cloud client's licence is the same file, asked for under the client's name.</summary>
        public time.track.logic.Version GetLicenceInfoCloud(string clientId, time.track.logic.Logic logic, string app)
        {
            // A request is made only while unlicensed and for a non-empty clientId. It still sends
            // only the hardware hash, and the file goes to the logic's server bin folder, which
            // this instance then reads.
            if (values.Count == 0 && !string.IsNullOrEmpty(clientId))
                UpdateLicence(Path.Combine(logic.ServerPath, "bin"));
            return GetLicenceInfo(app);
        }

        /// <summary>
        /// A missing Modules value splits into one empty entry, which matches no non-empty name.
        /// </summary>
        private bool Module(string name) => (Value("Modules") ?? string.Empty).Split(',').Any(m => m.Trim().Equals(name, StringComparison.OrdinalIgnoreCase));

        private int Number(string name) => int.TryParse(Value(name), out int n) ? n : 0;

        private string Value(string name) => values.TryGetValue(name, out string value) ? value : null;

        /// <summary>The file's values when it is for this hardware and has not expired; else none.</summary>
        private static Dictionary<string, string> Read(string binFolder)
        {
            var result = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            string path = Path.Combine(binFolder, FileName);
            if (!File.Exists(path))
                return result;
            // Each line splits at its first '=', so values may contain '='. Lines without one, or
            // starting with one, are skipped, and a repeated name keeps its last value.
            foreach (string line in File.ReadAllLines(path))
            {
                int i = line.IndexOf('=');
                if (i > 0) result[line.Substring(0, i).Trim()] = line.Substring(i + 1).Trim();
            }
            // Both HardwareID and Expires must be present. Expires is compared by date only, so a
            // licence expiring today is still valid for the rest of that day.
            bool valid = result.TryGetValue("HardwareID", out string id) && id == GetHardwareID()
                && result.TryGetValue("Expires", out string expires) && DateTime.TryParse(expires, out DateTime date) && date.Date >= DateTime.Now.Date;
            // On failure a new empty dictionary is returned, so no value of a rejected file
            // reaches the getters.
            return valid ? result : new Dictionary<string, string>();
        }
    }
}
