using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using time.track.logic;
using time.track.logic.Dtos;
using Xunit;

namespace time.track.tests
{
    [Collection("portal")]
    public class AuxiliaryTablesTests
    {
        private const string Grid = "ctl00$MainContent$ASPxGridView1";

        private static WebSession Admin() => new WebSession().LogIn("admin", "admin");

        [Fact]
        public void TypeExtraHourDetailsAddsATypeThatIsListed()
        {
            string code = Guid.NewGuid().ToString("N").Substring(0, 8);
            using (var browser = Admin())
            {
                browser.Get("TypeExtraHourDetails.aspx").Post(("__EVENTTARGET", Grid), ("__EVENTARGUMENT", "NEW"));
                browser.Post(("__EVENTTARGET", Grid), ("__EVENTARGUMENT", "UPDATE"), ("$ed1", code), ("$ed2", "Overtime " + code), ("$ed3", "1.75"), ("$ed6", "20:00"), ("$ed7", "23:00"));
                browser.Get("TypeExtraHourDetails.aspx");
                int last = Regex.Matches(browser.Html, "PAGE\\|(\\d+)").Cast<Match>().Max(m => int.Parse(m.Groups[1].Value));
                Assert.Contains("Overtime " + code, browser.Post(("__EVENTTARGET", Grid), ("__EVENTARGUMENT", "PAGE|" + last)).Html);
                var saved = Portal.NewLogic().AuxiliarTables.TypeExtraHours.Single(t => t.Code == code);
                Assert.Equal(1.75m, saved.Factor);
                Assert.Equal(new TimeSpan(20, 0, 0), saved.StartTime.TimeOfDay);
            }
        }

        [Fact]
        public void TypeExtraHourDetailsKeepsACountrysOwnTypesUntilDeleted()
        {
            var country = new CountryDto { IdCountry = Guid.NewGuid(), Name = "Country " + Guid.NewGuid().ToString("N") };
            Portal.NewLogic().Database.GenericRepository.Insert(country);
            using (var browser = Admin())
            {
                browser.Get("TypeExtraHourDetails.aspx");
                string index = Regex.Match(browser.Html, "value=\"(\\d+)\">\\s*" + country.Name).Groups[1].Value;
                browser.Post(("ASPxComboBoxCountry", index)).Post(("ASPxButtonSave", "Save"));
                Assert.Contains("Data saved successfully", browser.Html);
                var own = Portal.NewLogic().Database.GetTypeExtraHourByCountryListDto(country.IdCountry);
                Assert.Contains(own, t => t.IdTypeExtraHours == Oids.idTypeExtraHoursSundays && t.Description == "Sundays");

                browser.Post(("ASPxComboBoxCountry", index)).Post(("ASPxButtonDelete", "Delete"));
                Assert.Contains("Data successfully deleted", browser.Html);
                Assert.Empty(Portal.NewLogic().Database.GetTypeExtraHourByCountryListDto(country.IdCountry));
            }
        }

        [Fact]
        public void TypeExtraHourDetailsAsksForTheDescription()
        {
            using (var browser = Admin())
            {
                browser.Get("TypeExtraHourDetails.aspx").Post(("__EVENTTARGET", Grid), ("__EVENTARGUMENT", "NEW"));
                browser.Post(("__EVENTTARGET", Grid), ("__EVENTARGUMENT", "UPDATE"), ("$ed1", "OT11"), ("$ed3", "2"));
                Assert.DoesNotContain(Portal.NewLogic().AuxiliarTables.TypeExtraHours, t => t.Code == "OT11");
                Assert.Contains("The Description field is required", browser.Html);
            }
        }
        /// <summary>The postback target of a grid of the page (the grids of Configuration sit inside its tabs).</summary>
        private static string Target(WebSession browser, string grid) =>
            Regex.Match(browser.Html, "__doPostBack\\(&#39;([^&]*\\$" + grid + ")&#39;,&#39;NEW").Groups[1].Value;

        /// <summary>The visible index of the grid's row that shows the text.</summary>
        private static string Row(WebSession browser, string grid, string text) =>
            Regex.Match(browser.Html, grid + "&#39;,&#39;EDIT\\|(\\d+)&#39;(?:(?!</tr>).)*?" + text, RegexOptions.Singleline).Groups[1].Value;

        private static EmployeeDto NewEmployee(Logic logic, DateTime joinDate)
        {
            var employee = new EmployeeDto { IdEmployees = Guid.NewGuid(), Name = "Employee P10", Number = 1010, Enable = true, IdDepartment = Oids.idDepartment, JoinDateDecrypt = joinDate };
            logic.Database.GenericRepository.Insert(employee);
            return employee;
        }

        [Fact]
        public void ConfigurationSavesSettingsThatTheVacationRuleReads()
        {
            using (var browser = Admin())
            {
                browser.Get("Configuration.aspx").PostLarge(("ASPxSpinEditNumberDays", "25"), ("ASPxSpinEditMinTimeForExtraHours", "15"), ("ASPxCheckBoxroundExtraHoursUp", "on"), ("ButtonSave", "Save"));
                Assert.Contains("Data saved successfully", browser.Html);
                browser.Get("Configuration.aspx");
                Assert.Matches("ASPxSpinEditNumberDays\" type=\"number\" value=\"25\"", browser.Html);
                Assert.Matches("ASPxCheckBoxroundExtraHoursUp\" type=\"checkbox\" value=\"on\" checked", browser.Html);
            }
            var logic = Portal.NewLogic();
            Assert.True(logic.Parameters.ParametersDto.RoundExtraHoursUp);
            Assert.Equal(15, logic.Parameters.ParametersDto.MinTimeForExtraHours);
            Assert.Equal(25, logic.Core.CalcVacationsResume(NewEmployee(logic, DateTime.Today.AddYears(-3)).IdEmployees, DateTime.Today.Year).Total);
        }

        [Fact]
        public void ConfigurationChecksTheExtraTimeStepAndTheRequiredFields()
        {
            using (var browser = Admin())
            {
                browser.Get("Configuration.aspx").PostLarge(("ASPxSpinEditMinTimeForExtraHours", "7"), ("ButtonSave", "Save"));
                Assert.Contains("Error saving extra time the value must be multiple and less than 60", browser.Html);
                Assert.Equal(1, Portal.NewLogic().Parameters.ParametersDto.MinTimeForExtraHours);

                browser.Get("Configuration.aspx").PostLarge(("ASPxSpinEditHourPackageMaxDayMinutes", ""), ("ASPxSpinEditNumberDays", "31"), ("ButtonSave", "Save"));
                Assert.Contains("Required fields", browser.Html);
                Assert.NotEqual(31, Portal.NewLogic().Parameters.ParametersDto.VacationsDays);
            }
        }

        [Fact]
        public void ConfigurationVacationGridAddsEditsAndDeletesASeniorityRule()
        {
            const string grid = "ASPxGridView1";
            var logic = Portal.NewLogic();
            var employee = NewEmployee(logic, DateTime.Today.AddMonths(-1));
            using (var browser = Admin())
            {
                browser.Get("Configuration.aspx").PostLarge(("__EVENTTARGET", Target(browser, grid)), ("__EVENTARGUMENT", "NEW"));
                browser.PostLarge(("__EVENTTARGET", Target(browser, grid)), ("__EVENTARGUMENT", "UPDATE"), (grid + "$ed1", "0"), (grid + "$ed2", "1"), (grid + "$ed3", "2"));
                Assert.Equal(logic.Parameters.ParametersDto.VacationsDays + 2, logic.Core.CalcVacationsResume(employee.IdEmployees, DateTime.Today.Year).Total);

                browser.PostLarge(("__EVENTTARGET", Target(browser, grid)), ("__EVENTARGUMENT", "EDIT|" + Row(browser, grid, "<td>2</td>")));
                browser.PostLarge(("__EVENTTARGET", Target(browser, grid)), ("__EVENTARGUMENT", "UPDATE"), (grid + "$ed3", "5"));
                Assert.Contains(logic.Database.GetAllVacationConfigurationDto(), c => c.LastYear == 1 && c.NumberDaysToAdd == 5);

                browser.PostLarge(("__EVENTTARGET", Target(browser, grid)), ("__EVENTARGUMENT", "DELETE|" + Row(browser, grid, "<td>5</td>")));
                Assert.DoesNotContain(logic.Database.GetAllVacationConfigurationDto(), c => c.LastYear == 1);
            }
        }

        [Theory]
        [InlineData("ASPxGridViewVacationsnhancementRule", "9.5", "$ed3", "on", "ASPxButtonVacationsnhancementRule")]
        [InlineData("ASPxGridViewReasons", "1", "$ed1", "1", "ASPxButtonReasonsDelete")]
        public void ConfigurationGridAddsEditsAndDeletesSelectedRows(string grid, string first, string other, string otherValue, string deleteButton)
        {
            using (var browser = Admin())
            {
                browser.Get("Configuration.aspx").PostLarge(("__EVENTTARGET", Target(browser, grid)), ("__EVENTARGUMENT", "NEW"));
                browser.PostLarge(("__EVENTTARGET", Target(browser, grid)), ("__EVENTARGUMENT", "UPDATE"), (grid + "$ed1", first), (grid + "$ed2", "906"), (grid + other, otherValue));
                browser.PostLarge(("__EVENTTARGET", Target(browser, grid)), ("__EVENTARGUMENT", "EDIT|" + Row(browser, grid, ">906<")));
                browser.PostLarge(("__EVENTTARGET", Target(browser, grid)), ("__EVENTARGUMENT", "UPDATE"), (grid + "$ed2", "908"));
                var database = Portal.NewLogic().Database;
                Assert.Contains(database.GetAllVacationEnhancementRuleDto().Select(r => r.NumberDaysToAdd).Concat(database.GetAllHourPackageReasonConfigurationDto().Select(r => r.NumberMinutes)), n => n == 908);

                string key = Regex.Match(browser.Html, grid + "\\$sel\" value=\"([^\"]+)\"(?:(?!</tr>).)*?>908<", RegexOptions.Singleline).Groups[1].Value;
                browser.PostLarge((grid + "$sel", key), (deleteButton, "Delete"));
                Assert.Contains("Successfully deleted", browser.Html);
                Assert.DoesNotContain(database.GetAllVacationEnhancementRuleDto().Select(r => r.NumberDaysToAdd).Concat(database.GetAllHourPackageReasonConfigurationDto().Select(r => r.NumberMinutes)), n => n == 908);
            }
        }

        [Fact]
        public void ConfigurationKeepsTheUploadedCompanyLogo()
        {
            string name = "logo" + Guid.NewGuid().ToString("N").Substring(0, 6) + ".png";
            using (var browser = Admin())
            {
                browser.Get("Configuration.aspx").PostFile("UploadControl", name, Utils.Bitmap2Bytes(new System.Drawing.Bitmap(30, 10)));
                Assert.Contains("Pictures/" + name, browser.PostLarge(("ASPxSpinEditMinTimeForExtraHours", "15"), ("ButtonSave", "Save")).Html);
                Assert.Contains("Data saved successfully", browser.Html);
                Assert.Contains("Pictures/" + name, browser.Get("Configuration.aspx").Html);
            }
            var settings = Portal.NewLogic().Parameters.ParametersDto;
            Assert.Equal(name, settings.CompanyLogo);
            Assert.Equal(30, settings.CompanyLogoImage.Width);
        }

        [Fact]
        public void ConfigurationTestEmailReachesTheMailServer()
        {
            string to = Guid.NewGuid().ToString("N") + "@example.com";
            using (var browser = Admin())
            {
                browser.Get("Configuration.aspx").PostLarge(("ASPxTextBoxSendServerEmails", "127.0.0.1"), ("ASPxSpinEditPortSend", Environment.GetEnvironmentVariable("SMTP_PORT") ?? "2525"), ("ButtonSave", "Save"));
                browser.PostLarge(("ASPxTextBoxEmailTest", to), ("ASPxButtonTestSendEmail", "Test"));
                Assert.Contains("Email successfully sent", browser.Html);
                Assert.Contains(Directory.GetFiles(Path.Combine(Portal.Root, "run", "mail")), f => File.ReadAllText(f).Contains("To: " + to));

                browser.PostLarge(("ASPxTextBoxEmailTest", ""), ("ASPxButtonTestSendEmail", "Test"));
                Assert.Contains("You must complete all the data", browser.Html);
            }
        }
    }

    /// <summary>
    /// Posts Configuration's form as a browser does: every enabled input with its value (checkboxes when checked,
    /// the selected option of each list), the given inputs changed. WebSession.Post cannot carry it: its view state
    /// is longer than FormUrlEncodedContent takes under Mono (Uri.EscapeDataString refuses about 64K characters),
    /// and a file goes as multipart.
    /// </summary>
    internal static class LargeForm
    {
        private static Dictionary<string, string> Attributes(string tag) =>
            Regex.Matches(tag, "([\\w-]+)=\"([^\"]*)\"").Cast<Match>().GroupBy(m => m.Groups[1].Value).ToDictionary(g => g.Key, g => WebUtility.HtmlDecode(g.First().Groups[2].Value));

        private static Dictionary<string, string> Fields(WebSession browser, (string name, string value)[] inputs)
        {
            var fields = new Dictionary<string, string>();
            foreach (var input in Regex.Matches(browser.Html, "<input [^>]*>").Cast<Match>().Select(m => Attributes(m.Value)))
            {
                input.TryGetValue("type", out string type);
                if (!input.ContainsKey("name") || input.ContainsKey("disabled") || new[] { "submit", "button", "file", "image" }.Contains(type)) continue;
                if ((type == "checkbox" || type == "radio") && !input.ContainsKey("checked")) continue;
                fields[input["name"]] = input.TryGetValue("value", out string value) ? value : "";
            }
            foreach (Match select in Regex.Matches(browser.Html, "<select [^>]*name=\"([^\"]+)\"[^>]*>(.*?)</select>", RegexOptions.Singleline))
            {
                var selected = Regex.Match(select.Groups[2].Value, "<option value=\"([^\"]*)\" selected");
                if (selected.Success) fields[select.Groups[1].Value] = selected.Groups[1].Value;
            }
            foreach (Match area in Regex.Matches(browser.Html, "<textarea [^>]*name=\"([^\"]+)\"[^>]*>(.*?)</textarea>", RegexOptions.Singleline))
                fields[area.Groups[1].Value] = WebUtility.HtmlDecode(area.Groups[2].Value.TrimStart('\r', '\n'));
            foreach (var (name, value) in inputs)
                fields[Name(browser, name)] = value;
            return fields;
        }

        private static string Name(WebSession browser, string name) =>
            Regex.Matches(browser.Html, "name=\"([^\"]+)\"").Cast<Match>().Select(m => m.Groups[1].Value).First(n => n.EndsWith(name));

        private static WebSession Send(WebSession browser, HttpContent body)
        {
            var client = (HttpClient)typeof(WebSession).GetField("client", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(browser);
            var response = client.PostAsync(browser.Address, body).Result;
            return (WebSession)typeof(WebSession).GetMethod("Read", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(browser, new object[] { response });
        }

        public static WebSession PostLarge(this WebSession browser, params (string name, string value)[] inputs) =>
            Send(browser, new StringContent(string.Join("&", Fields(browser, inputs).Select(f => WebUtility.UrlEncode(f.Key) + "=" + WebUtility.UrlEncode(f.Value))), Encoding.UTF8, "application/x-www-form-urlencoded"));

        public static WebSession PostFile(this WebSession browser, string input, string fileName, byte[] content)
        {
            var form = new MultipartFormDataContent();
            foreach (var field in Fields(browser, new (string, string)[0]))
                form.Add(new StringContent(field.Value), field.Key);
            form.Add(new ByteArrayContent(content), Name(browser, input), fileName);
            return Send(browser, form);
        }
    }
}
