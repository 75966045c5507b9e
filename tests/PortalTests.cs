/*
 * Drives the time-tracking portal end to end through HTTP: a `WebSession` follows redirects and
 * posts forms, while bare `HttpClient`s with redirects turned off read the raw `Location` headers.
 * The tests cover login, the licence refusals, password changes, role permissions, database setup
 * and the licensed-module pages. Each test opens its own session and disposes it at the end of its
 * `using` block. Tests that change data first create their own user, employee or role through
 * `Portal.NewLogic`, so the shared `admin` account keeps its password. Where it matters, the
 * database is then read back through that logic object to confirm the page's effect.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using time.track.logic;
using time.track.logic.Dtos;
using static time.track.tests.Portal;
using Xunit;

namespace time.track.tests
{
    /// <summary>
    /// xUnit runs tests in the same named collection one after another, never in parallel. The two
    /// files that use "portal" therefore never hit the shared server, database or settings file at
    /// the same time.
    /// </summary>
    [Collection("portal")]
    public class PortalTests
    {
        [Fact]
        public void LoginRefusesAWrongPasswordAndSendsTheAdministratorHome()
        {
            // The same session makes both attempts, so the second assertion also shows that a
            // failed login leaves nothing behind that blocks a later good one.
            using (var browser = new WebSession())
            {
                browser.LogIn("admin", "wrong");
                // A refused login stays on the test login page rather than redirecting, and the
                // message is read from that page.
                Assert.EndsWith("/TestLogin.aspx", browser.Address.AbsolutePath);
                Assert.Contains("No user found with data entered", browser.Html);

                browser.LogIn("admin", "admin");
                Assert.Equal("/Common/DashboardStack.aspx", browser.Address.AbsolutePath);
                // The exact `<li class="active">` markup checks that the Home menu entry is
                // highlighted, not only that the dashboard loaded.
                Assert.Contains("<li class=\"active\"><a href=\"/Common/DashboardStack.aspx\">Home</a></li>", browser.Html);
                Assert.Contains("Monthly summary", browser.Html);
            }
        }

        /// <summary>The licence stand-in refuses, so the login page sends everyone away before its form, as the public pages beside it do.</summary>
        [Fact]
        public void LoginPageRefusesTheAdministratorWithoutLicence()
        {
            // Turning off automatic redirects keeps the 302 response itself, so its `Location`
            // header can be checked. The own cookie container lets the end of the test look for an
            // authentication cookie.
            var handler = new System.Net.Http.HttpClientHandler { AllowAutoRedirect = false, CookieContainer = new System.Net.CookieContainer() };
            using (var client = new System.Net.Http.HttpClient(handler) { BaseAddress = new Uri(Portal.Url) })
            {
                // The GET is refused with a redirect to an outside address before any form is
                // served.
                var answer = client.GetAsync("Common/FormLogin.aspx").Result;
                Assert.StartsWith("http://www.google.com", answer.Headers.Location.ToString());
                // The field names carry the Web Forms naming-container prefix of the master page's
                // content area, as the rendered form would post them.
                answer = client.PostAsync("Common/FormLogin.aspx", new System.Net.Http.FormUrlEncodedContent(new System.Collections.Generic.Dictionary<string, string>
                    { ["ctl00$MainContent$TextBoxLogin"] = "admin", ["ctl00$MainContent$TextBoxPassword"] = "admin", ["ctl00$MainContent$ButtonLogin"] = "Login" })).Result;
                // Even a POST with the right admin credentials gets the same redirect, so the
                // login handler never runs.
                Assert.StartsWith("http://www.google.com", answer.Headers.Location.ToString());
                // `.ASPXAUTH` is the ASP.NET forms-authentication cookie, and its absence shows no
                // login happened.
                Assert.DoesNotContain(handler.CookieContainer.GetCookies(new Uri(Portal.Url)).Cast<System.Net.Cookie>(), c => c.Name == ".ASPXAUTH");
            }
        }

        [Fact]
        public void HomeWithoutLoginGoesToTheLoginPage()
        {
            // A client with no cookies and no auto-redirect sees the server's first answer to an
            // anonymous request.
            using (var client = new System.Net.Http.HttpClient(new System.Net.Http.HttpClientHandler { AllowAutoRedirect = false }) { BaseAddress = new Uri(Portal.Url) })
            {
                var login = client.GetAsync("Common/DashboardStack.aspx").Result.Headers.Location.ToString();
                // Forms authentication sends anonymous visitors to the login page and appends the
                // page they asked for as `ReturnUrl`.
                Assert.StartsWith("/Common/FormLogin.aspx?ReturnUrl=", login);
            }
        }

        [Fact]
        public void HomeWidgetReadsTheWeekOfTheLoggedEmployee()
        {
            using (var browser = new WebSession())
            {
                browser.LogIn("admin", "admin");
                // Calls the dashboard's JSON page method directly with week 1 of 2026. The week
                // runs Monday to Sunday, so it begins on 29 December 2025 (1 January 2026 is a
                // Thursday) and ends on 4 January 2026. Both edge dates are checked.
                string week = browser.PostJson("Common/DashboardStack.aspx/GetWeeklyReportData", "{\"selectedWeekWeeklyReport\":\"1\",\"selectedYearWeeklyReport\":\"2026\"}");
                Assert.Contains("\"date\":\"2025-12-29\"", week);
                Assert.Contains("\"date\":\"2026-01-04\"", week);
            }
        }

        [Fact]
        public void EditAcountRefusesAWrongOldPassword()
        {
            using (var browser = Admin())
            {
                // The two new passwords match, so the only reason left for refusal is the wrong
                // old password.
                browser.Get("Common/EditAcount.aspx").Post(("txtOldPass", "wrong"), ("txtNewPassword1", "new1"), ("txtNewPassword2", "new1"), ("ASPxButtonSave", "Save"));
                Assert.Contains("The old password entered is wrong", browser.Html);
            }
        }

        [Fact]
        public void EditAcountChangesThePassword()
        {
            var logic = Portal.NewLogic();
            // A fresh user is made so that changing its password leaves the shared admin login
            // intact for the other tests.
            var user = Portal.NewUser(logic, Oids.idEmployee, "old1");
            using (var browser = new WebSession().LogIn(user.Username, "old1"))
            {
                browser.Get("Common/EditAcount.aspx").Post(("txtOldPass", "old1"), ("txtNewPassword1", "New2pass"), ("txtNewPassword2", "New2pass"), ("ASPxButtonSave", "Save"));
                Assert.Contains("Password changed successfully", browser.Html);
            }
            // After the session is closed, the database is asked for the user with the new
            // password. A non-null result shows the change was stored, not just reported.
            Assert.NotNull(logic.Database.GetUserDto(null, user.Username, "New2pass"));
        }

        /// <summary>The tags of the control in the head of the popups' master: the description on the first GET, all of them again after a postback.</summary>
        [Fact]
        public void SeoMetaWritesTheDescriptionAndKeepsTheTagsOnPostback()
        {
            // The popup page is used because it is built on the master page whose head holds the
            // meta control.
            using (var browser = Admin().Get("time/track_portal/EmployeesDataAssignment/PanelParameters.aspx"))
            {
                Assert.Contains("<meta name=\"description\" content=\"PanelParameters - Time and attendance management portal.\" />", browser.Html);
                // Ticking the checkbox causes a postback. The tags checked afterwards must still
                // be rendered on that round trip, not only on the first GET.
                browser.Post(("ASPxCheckBoxDifferentConfigs", "on"));
                Assert.Contains("<meta name=\"viewport\"", browser.Html);
                Assert.Contains("<link rel=\"icon\" href=\"/favicon.ico\"", browser.Html);
            }
        }

        /// <summary>One role is edited while another role is opened in a second tab of the same session.</summary>
        [Fact]
        public void ProfileDetailsSavesTheTickedFunctionsOfItsOwnRole()
        {
            // Both roles belong to this test alone, so the link count checked at the end is not
            // affected by other data.
            var logic = Portal.NewLogic();
            var functions = logic.AuxiliarTables.Functions;
            // Makes a role with a random six-character name suffix and links it to exactly one
            // function.
            RoleDto role(FunctionDto function)
            {
                var dto = new RoleDto { Name = "Prof " + Guid.NewGuid().ToString("N").Substring(0, 6) };
                logic.Database.AddRoleDto(dto);
                logic.Database.AddFunctionRoleDto(new FunctionRoleDto { IdFunctions = function.IdFunctions, IdRoles = dto.IdRoles });
                return dto;
            }
            RoleDto first = role(functions[0]), second = role(functions[1]);
            using (var browser = Admin().Get("Users/ProfileDetails.aspx?idRoles=" + first.IdRoles))
            {
                // Reads the value of the first tree checkbox from the first role's page. This is
                // the node that will be posted back as the only tick.
                string other = Regex.Match(browser.Html, "name=\"[^\"]*ASPxTreeView1\" value=\"(\\d+)\"/>").Groups[1].Value;
                // Opening the second role in another tab of the same session is what could
                // overwrite page state kept in the session.
                browser.NewTab().Get("Users/ProfileDetails.aspx?idRoles=" + second.IdRoles);
                // Posts from the original tab, so the save has to apply to the first role although
                // the second was opened later.
                browser.Post(("ASPxTreeView1", other), ("ButtonAdd", "Save"));
                Assert.Contains("Permission successfully updated", browser.Html);
            }
            // The first role must end with exactly one link, and not to the function it started
            // with. So its own ticks replaced its old permissions.
            var links = logic.Database.GetAllFunctionRoleDto().Where(f => f.IdRoles == first.IdRoles).ToList();
            Assert.NotEqual(functions[0].IdFunctions, Assert.Single(links).IdFunctions);
        }

        /// <summary>A database that exists but holds no portal tables: the setup fails and the database setting stays as it was.</summary>
        [Fact]
        public void FormDatabaseKeepsTheSettingWhenTheSetupFails()
        {
            // The settings file is read before the page runs so it can be compared afterwards and
            // restored.
            string file = Path.Combine(Portal.Web, "AppDatabase.txt"), setting = File.ReadAllText(file);
            try
            {
                using (var browser = new WebSession().Get("Common/FormDatabase.aspx"))
                {
                    // The server field takes "host,port". The port comes from `PGPORT` when set,
                    // else 5433. The `postgres` database exists but holds none of the portal's
                    // tables.
                    browser.Post(("ASPxTextBoxServer", "127.0.0.1," + (Environment.GetEnvironmentVariable("PGPORT") ?? "5433")), ("ASPxTextBoxLogin", "postgres"),
                        ("ASPxTextBoxPassword", "postgres"), ("ASPxTextBoxDatabase", "postgres"), ("ButtonOk", "Enter"));
                    Assert.Contains("Erro ao configurar a base de dados!", browser.Html);
                }
                // The file must be byte-for-byte the same as before: a failed setup must not write
                // the new connection.
                Assert.Equal(setting, File.ReadAllText(file));
            }
            finally
            {
                // Writing the original text back runs even if an assertion failed, so later tests
                // keep the working database setting.
                File.WriteAllText(file, setting);
            }
        }

        /// <summary>A report opened first keeps its own table in the session; the password change still checks only the old password.</summary>
        [Fact]
        public void EditAcountChangesThePasswordAfterAReportWasOpened()
        {
            var logic = Portal.NewLogic();
            var user = Portal.NewUser(logic, Portal.NewEmployee(logic).IdEmployees, "old1");
            // Opening the day-resume report first puts that report's data in the session before
            // the password page is used.
            using (var browser = new WebSession().LogIn(user.Username, "old1").Get("EmployeeDayResume.aspx"))
            {
                browser.Get("Common/EditAcount.aspx").Post(("txtOldPass", "old1"), ("txtNewPassword1", "New2pass"), ("txtNewPassword2", "New2pass"), ("ASPxButtonSave", "Save"));
                Assert.Contains("Password changed successfully", browser.Html);
            }
        }

        [Fact]
        public void FormChangePasswordIsRefusedWithoutLicence()
        {
            // A random id is used, so the refusal comes before any lookup of a reset request.
            using (var browser = new WebSession())
                Assert.Contains("Não tem permissões para utilizar o Portal!", browser.Get("Common/FormChangePassword.aspx?id=" + System.Guid.NewGuid()).Html);
        }

        /// <summary>The licence stand-in refuses, so the blocked-licence check sends the visitor away before the form.</summary>
        [Fact]
        public void FormRequestPasswordIsRefusedWithoutLicence()
        {
            // Redirects are off, so the test sees the refusal's redirect itself and not whatever
            // page it points to.
            using (var client = new System.Net.Http.HttpClient(new System.Net.Http.HttpClientHandler { AllowAutoRedirect = false }) { BaseAddress = new Uri(Portal.Url) })
                Assert.StartsWith("http://www.google.com", client.GetAsync("Common/FormRequestPassword.aspx").Result.Headers.Location.ToString());
        }

        [Fact]
        public void AboutShowsTheLicenceFigures()
        {
            // The label id suffix followed directly by `>0<` checks the figure rendered inside
            // that label.
            using (var browser = new WebSession())
                Assert.Contains("ASPxLabelSMSSent\">0<", browser.LogIn("admin", "admin").Get("Common/About.aspx").Html);
        }

        [Fact]
        public void ARefusalSendsTheBrowserToTheHomePage()
        {
            using (var browser = Admin().Get("time/track_portal/ImportExport/Sicasal.aspx"))
            {
                // The refusal page sends the browser on with a script assignment to
                // `window.location`, not an HTTP redirect. The target is read from the script
                // text.
                string home = Regex.Match(browser.Html, "window.location = '([^']*)'").Groups[1].Value;
                Assert.Equal("/Common/DashboardStack.aspx", home);
                // Following that target in the same session has to land on the real dashboard.
                Assert.Contains("Monthly summary", browser.Get(home).Html);
            }
        }

        // The pages of licensed modules (sport, task management, visitors, temperature, telework, proof of life, scales,
        // sequences, AI schedules, the exports and imports): the licence server refuses, so each page refuses and shows no data.
        [Theory]
        [InlineData("AccessControl/SportClassList.aspx")]
        [InlineData("AccessControl/SportClassDetails.aspx")]
        [InlineData("AccessControl/SportTeamClassList.aspx")]
        [InlineData("AccessControl/SportTeamClassDetails.aspx")]
        [InlineData("TaskManagement/MachinesList.aspx")]
        [InlineData("TaskManagement/MachinesDetails.aspx")]
        [InlineData("TaskManagement/Sectors.aspx")]
        [InlineData("TaskManagement/TaskManagementList.aspx")]
        [InlineData("TaskManagement/SectorsDetails.aspx")]
        [InlineData("AccessControl/VisitorList.aspx")]
        [InlineData("time/track/portal/LogosPortal/ReturnCard.aspx")]
        [InlineData("DashTemperature.aspx")]
        [InlineData("TemperatureReport.aspx")]
        [InlineData("Telework/DashTelework.aspx")]
        [InlineData("Telework/ListMovementsTelework.aspx")]
        [InlineData("Telework/ListPicturesTelework.aspx")]
        [InlineData("ExportMovementsCsv.aspx")]
        [InlineData("MinimalExportMovements.aspx")]
        [InlineData("time/track_portal/ImportExport/Artsoft.aspx")]
        [InlineData("time/track_portal/ImportExport/Artsoft2.aspx")]
        [InlineData("time/track_portal/ImportExport/CezanneHR.aspx")]
        [InlineData("time/track_portal/ImportExport/MicrosoftExcelAbsencesExtraHours.aspx")]
        [InlineData("GesAutarquia.aspx")]
        [InlineData("MedidataVacations.aspx")]
        [InlineData("PrimaveraTaskManagement.aspx")]
        [InlineData("time/track_portal/ImportExport/GerhupAbsences.aspx")]
        [InlineData("time/track_portal/ImportExport/Meta4.aspx")]
        [InlineData("time/track_portal/ImportExport/InfosMulti.aspx")]
        [InlineData("time/track_portal/ImportExport/IntegrationExcel.aspx")]
        [InlineData("time/track_portal/ImportExport/IntegrationTOConlineImport.aspx")]
        [InlineData("time/track_portal/ImportExport/IntegrationExcelReasons.aspx")]
        [InlineData("time/track_portal/ImportExport/IntegrationMovementsExcel.aspx")]
        [InlineData("time/track_portal/ImportExport/ImportTasksTxt.aspx")]
        [InlineData("time/track_portal/ImportExport/SageForAccountants.aspx")]
        [InlineData("time/track_portal/ImportExport/SendysExport.aspx")]
        [InlineData("time/track_portal/ImportExport/Sicasal.aspx")]
        [InlineData("time/track_portal/ImportExport/Sirhus.aspx")]
        [InlineData("time/track_portal/ImportExport/TSR.aspx")]
        [InlineData("time/track_portal/ImportExport/TSRImport.aspx")]
        [InlineData("time/track_portal/ImportExport/WinGSL.aspx")]
        [InlineData("time/track_portal/ImportExport/SAPExportIds.aspx")]
        [InlineData("time/track_portal/ImportExport/SAPExportAbsences.aspx")]
        [InlineData("time/track_portal/ImportExport/SAPExportChangeScale.aspx")]
        [InlineData("time/track_portal/ImportExport/SAPExportChangeSchedule.aspx")]
        [InlineData("time/track_portal/ImportExport/SAPExportContingentes.aspx")]
        [InlineData("time/track_portal/ImportExport/SAPExportCsvAll.aspx")]
        [InlineData("time/track_portal/ImportExport/SAPExportExtraHours.aspx")]
        [InlineData("time/track_portal/ImportExport/SAPExportMoviments.aspx")]
        [InlineData("time/track_portal/ImportExport/SAPExportNightWork.aspx")]
        [InlineData("time/track_portal/ImportExport/SAPExportPresences.aspx")]
        [InlineData("time/track_portal/ImportExport/SAPImportDepartments.aspx")]
        [InlineData("time/track_portal/ImportExport/GiafExportAbsences.aspx")]
        [InlineData("time/track_portal/ImportExport/GiafImportEmployees.aspx")]
        [InlineData("time/track_portal/ImportExport/Phc.aspx")]
        [InlineData("time/track_portal/ImportExport/PowerGest.aspx")]
        [InlineData("time/track_portal/ImportExport/SendysImport.aspx")]
        [InlineData("time/track_portal/ImportExport/Drarilin.aspx")]
        [InlineData("time/track_portal/ImportExport/EticadataApiImportEmployees.aspx")]
        [InlineData("SequentialScales/ScheduleSequenceList.aspx")]
        [InlineData("SequentialScales/ScheduleSequenceDetails.aspx")]
        [InlineData("Configurations/ServiceDetails.aspx")]
        [InlineData("Schedules/ReportEmployeesScheduleMonth.aspx")]
        [InlineData("Schedules/ReportEmployeesScheduleYear.aspx")]
        [InlineData("Schedules/AiScheduleList.aspx")]
        [InlineData("Common/ProofOfLifeDashboard.aspx")]
        [InlineData("TaskManagement/TaskManagementMovements.aspx")]
        public void LicensedModulePageRefusesWithoutTheModule(string url)
        {
            using (var browser = Admin())
            {
                // Each page is opened with the session returned by `Admin()`, and only the message
                // and what follows it are checked.
                string html = browser.Get(url).Html;
                Assert.Contains("Module not purchased", html);
                // The text is searched only from the refusal message onward, so no empty data grid
                // is rendered after the refusal. `Substring` cannot get -1 here because the
                // previous assertion already found the message.
                Assert.DoesNotContain("No data to display", html.Substring(html.IndexOf("Module not purchased")));
            }
        }
    }
}
