using Xunit;

namespace time.track.tests
{
    [Collection("portal")]
    public class PortalTests
    {
        [Fact]
        public void LoginRefusesAWrongPasswordAndSendsTheAdministratorHome()
        {
            using (var browser = new WebSession())
            {
                browser.LogIn("admin", "wrong");
                Assert.EndsWith("/Common/FormLogin.aspx", browser.Address.AbsolutePath);
                Assert.Contains("No user found with data entered", browser.Html);

                browser.LogIn("admin", "admin");
                Assert.Equal("/Common/DashboardStack.aspx", browser.Address.AbsolutePath);
                Assert.Contains("<li class=\"active\"><a href=\"/Common/DashboardStack.aspx\">Home</a></li>", browser.Html);
                Assert.Contains("Monthly summary", browser.Html);
            }
        }

        [Fact]
        public void HomeWithoutLoginGoesToTheLoginPage()
        {
            using (var browser = new WebSession())
            {
                browser.Get("Common/DashboardStack.aspx");
                Assert.Equal("/Common/FormLogin.aspx", browser.Address.AbsolutePath);
                Assert.Contains("ReturnUrl=", browser.Address.Query);
            }
        }

        [Fact]
        public void HomeWidgetReadsTheWeekOfTheLoggedEmployee()
        {
            using (var browser = new WebSession())
            {
                browser.LogIn("admin", "admin");
                string week = browser.PostJson("Common/DashboardStack.aspx/GetWeeklyReportData", "{\"selectedWeekWeeklyReport\":\"1\",\"selectedYearWeeklyReport\":\"2026\"}");
                Assert.Contains("\"date\":\"2025-12-29\"", week);
                Assert.Contains("\"date\":\"2026-01-04\"", week);
            }
        }
    }
}
