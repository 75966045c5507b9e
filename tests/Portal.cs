using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using time.track.logic;
using time.track.logic.Dtos;
using Xunit;

namespace time.track.tests
{
    [CollectionDefinition("portal")]
    public class PortalCollection : ICollectionFixture<Portal> { }

    /// <summary>Starts the program as the README does (database, licence server, site) once for all tests, and stops it.</summary>
    public class Portal : IDisposable
    {
        public static readonly string Url = "http://127.0.0.1:" + (Environment.GetEnvironmentVariable("PORTAL_PORT") ?? "8080") + "/";
        public static readonly string ConnectionString = "Data Source=127.0.0.1," + (Environment.GetEnvironmentVariable("PGPORT") ?? "5433") + ";Initial Catalog=timetrack;User ID=postgres;Password=";
        public static readonly string Root = FindRoot();

        /// <summary>The test run's own copy of the web root, with the test-only page that opens the session behind the login's licence checks.</summary>
        public static readonly string Web = Path.Combine(Path.GetTempPath(), "timetrack-web-" + Guid.NewGuid().ToString("N"));

        public Portal()
        {
            Run("cp -a time.track.portal " + Web + " && rm -f " + Web + "/AppDatabase.txt && cp tests/TestLogin.aspx " + Web + "/");
            Environment.SetEnvironmentVariable("WEB_ROOT", Web);
            Run("./start.sh");
            using (var client = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false }))
                for (int i = 0; i < 120; i++)
                {
                    try
                    {
                        if ((int)client.GetAsync(Url + "Common/FormLogin.aspx").Result.StatusCode < 500) return;
                    }
                    catch (AggregateException) { }
                    System.Threading.Thread.Sleep(1000);
                }
            throw new Exception("The portal did not start");
        }

        public void Dispose() => Run("./start.sh stop && rm -rf " + Web);

        /// <summary>The logic over the database as TimeTrack makes it, with its parameters and tables loaded.</summary>
        public static Logic NewLogic()
        {
            var logic = new Logic("", Path.GetTempPath(), ConnectionString, false, Path.Combine(Root, "time.track.portal"), "PT", "1.0");
            logic.LoadParameters(Path.GetTempPath());
            logic.Parameters.LoadAuxiliarParameters();
            return logic;
        }

        internal static EmployeeDto NewEmployee(Logic logic, int typeOfApproval = 0)
        {
            var employee = new EmployeeDto { IdEmployees = Guid.NewGuid(), Name = "Person " + Guid.NewGuid().ToString("N"), Enable = typeOfApproval == 0, IdDepartment = Oids.idDepartment, TypeOfApproval = typeOfApproval, RhEmployeeNumber = "7" };
            logic.Database.GenericRepository.Insert(employee);
            return employee;
        }

        /// <summary>An employee the admin sees in the selection tree (the tree is loaded at login).</summary>
        internal static EmployeeDto NewEmployee(Logic logic, string name, int number)
        {
            var employee = new EmployeeDto { IdEmployees = Guid.NewGuid(), Name = name, Number = number, Enable = true, IdDepartment = Oids.idDepartment, TypeOfApproval = 0 };
            logic.Database.GenericRepository.Insert(employee);
            return employee;
        }

        /// <summary>A user of the administrator's role who is the employee, with the password given.</summary>
        internal static UserDto NewUser(Logic logic, Guid idEmployee, string password)
        {
            var user = new UserDto { Username = "u" + Guid.NewGuid().ToString("N").Substring(0, 12), Password = SharedUtils.GetMd5Hash(password), IdEmployees = idEmployee };
            logic.Database.GenericRepository.Insert(user);
            logic.Database.GenericRepository.Execute("INSERT INTO UsersRoles (IdUsersRoles, IdUsers, IdRoles) VALUES (@Id, @IdUsers, @IdRoles)", new { Id = Guid.NewGuid(), IdUsers = user.IdUsers, IdRoles = Oids.idRolesAdmin });
            return user;
        }

        internal static WebSession Open(string path)
        {
            var browser = new WebSession();
            browser.LogIn("admin", "admin");
            return browser.Get(path);
        }

        internal static WebSession Consult(string url, Guid employee)
        {
            var browser = new WebSession();
            browser.LogIn("admin", "admin").Get(url).Post(("TreeDeps$sel", employee.ToString()), ("ASPxButton2", "Consult"));
            return browser;
        }

        internal static WebSession Admin() => new WebSession().LogIn("admin", "admin");

        private static void Run(string command)
        {
            var process = Process.Start(new ProcessStartInfo("bash", "-c \"" + command + "\"") { WorkingDirectory = Root, UseShellExecute = false });
            process.WaitForExit();
            if (process.ExitCode != 0) throw new Exception(command + " failed");
        }

        private static string FindRoot()
        {
            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!File.Exists(Path.Combine(dir.FullName, "time.track.sln"))) dir = dir.Parent;
            return dir.FullName;
        }
    }

    /// <summary>A browser's session: the cookies, and the last page's hidden fields posted back with its form.</summary>
    public class WebSession : IDisposable
    {
        private readonly HttpClient client;
        public WebSession() : this(new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() }) { BaseAddress = new Uri(Portal.Url) }) { }
        private WebSession(HttpClient client) => this.client = client;

        /// <summary>Another tab of this browser: the same cookies and session, a page of its own.</summary>
        public WebSession NewTab() => new WebSession(client);
        public string Html { get; private set; }
        public Uri Address { get; private set; }

        public WebSession Get(string path) => Read(client.GetAsync(path).Result);

        /// <summary>Posts the current page's form: its hidden fields and the inputs whose names end as given.</summary>
        public WebSession Post(params (string name, string value)[] inputs) =>
            Read(client.PostAsync(Address, new StringContent(string.Join("&", Fields(inputs).Select(f => WebUtility.UrlEncode(f.Key) + "=" + WebUtility.UrlEncode(f.Value))),
                System.Text.Encoding.UTF8, "application/x-www-form-urlencoded")).Result);

        /// <summary>Posts the current page's form as multipart: its hidden fields, the inputs and one file in the upload input whose name ends as given.</summary>
        public WebSession PostFile(string upload, string fileName, byte[] body, params (string name, string value)[] inputs)
        {
            var form = new MultipartFormDataContent();
            foreach (var field in Fields(inputs))
                form.Add(new StringContent(field.Value), field.Key);
            form.Add(new ByteArrayContent(body), Name(upload), fileName);
            return Read(client.PostAsync(Address, form).Result);
        }

        /// <summary>
        /// The form's fields as a browser posts them (hidden and text inputs, checked boxes, selected options, text areas),
        /// each input given replacing the fields of its name (several of one name post each value: boxes ticked together); a null value posts none (a box unticked).
        /// </summary>
        private List<KeyValuePair<string, string>> Fields((string name, string value)[] inputs)
        {
            var fields = new List<KeyValuePair<string, string>>();
            foreach (var input in Regex.Matches(Html, "<input [^>]*>").Cast<Match>().Select(m => Attributes(m.Value)))
            {
                input.TryGetValue("type", out string type);
                if (!input.ContainsKey("name") || input.ContainsKey("disabled") || new[] { "submit", "button", "file", "image" }.Contains(type)) continue;
                if ((type == "checkbox" || type == "radio") && !input.ContainsKey("checked")) continue;
                fields.Add(new KeyValuePair<string, string>(input["name"], input.TryGetValue("value", out string value) ? value : ""));
            }
            foreach (Match select in Regex.Matches(Html, "<select [^>]*name=\"([^\"]+)\"[^>]*>(.*?)</select>", RegexOptions.Singleline))
                foreach (Match selected in Regex.Matches(select.Groups[2].Value, "<option value=\"([^\"]*)\" selected"))
                    fields.Add(new KeyValuePair<string, string>(select.Groups[1].Value, selected.Groups[1].Value));
            foreach (Match area in Regex.Matches(Html, "<textarea [^>]*name=\"([^\"]+)\"[^>]*>(.*?)</textarea>", RegexOptions.Singleline))
                fields.Add(new KeyValuePair<string, string>(area.Groups[1].Value, WebUtility.HtmlDecode(area.Groups[2].Value.TrimStart('\r', '\n'))));
            var given = inputs.Select(i => (key: Name(i.name), i.value)).ToList();
            fields.RemoveAll(f => given.Any(g => g.key == f.Key));
            fields.AddRange(given.Where(g => g.value != null).Select(g => new KeyValuePair<string, string>(g.key, g.value)));
            return fields;
        }

        private static Dictionary<string, string> Attributes(string tag) =>
            Regex.Matches(tag, "([\\w-]+)=\"([^\"]*)\"").Cast<Match>().GroupBy(m => m.Groups[1].Value).ToDictionary(g => g.Key, g => WebUtility.HtmlDecode(g.First().Groups[2].Value));

        private string Name(string end) => Regex.Matches(Html, "name=\"([^\"]+)\"").Cast<Match>().Select(m => m.Groups[1].Value).First(n => n.EndsWith(end));

        public string PostJson(string path, string json) =>
            client.PostAsync(path, new StringContent(json, System.Text.Encoding.UTF8, "application/json")).Result.Content.ReadAsStringAsync().Result;

        /// <summary>Opens the session behind the login's licence checks (the test run's TestLogin.aspx).</summary>
        public WebSession LogIn(string login, string password) =>
            Get("TestLogin.aspx?login=" + Uri.EscapeDataString(login) + "&password=" + Uri.EscapeDataString(password));

        private WebSession Read(HttpResponseMessage response)
        {
            Html = response.Content.ReadAsStringAsync().Result;
            Address = response.RequestMessage.RequestUri;
            return this;
        }

        public void Dispose() => client.Dispose();
    }
}
