using Xunit;

namespace time.track.tests
{
    [Collection("portal")]
    public class Pages3Tests
    {
        private static WebSession Open(string path)
        {
            var browser = new WebSession();
            browser.LogIn("admin", "admin");
            return browser.Get(path);
        }

        [Fact]
        public void ReportWorkingDaysAsksForAnEmployee()
        {
            using (var browser = Open("ReportWorkingDays.aspx"))
            {
                Assert.Contains("Report working days", browser.Html);
                browser.Post(("ASPxDateEditStartDate", "2026-01-01"), ("ASPxDateEditEndDate", "2026-01-20"), ("ASPxButtonReport", "See report"));
                Assert.Contains("You must select at least one employee", browser.Html);
            }
        }

        [Fact]
        public void ReportWorkingHoursAsksForAnEmployee()
        {
            using (var browser = Open("time/track/ReportW_WorkingHours_Webform.aspx"))
            {
                browser.Post(("ASPxDateEditStartDate", "2026-01-01"), ("ASPxDateEditEndDate", "2026-01-20"), ("ASPxButtonReport", "See report"));
                Assert.Contains("You must select at least one employee", browser.Html);
            }
        }

        [Fact]
        public void DashboardBIOpensInTheMenu()
        {
            using (var browser = Open("DashboardBI.aspx"))
                Assert.Contains("href=\"/DashboardBI.aspx\"", browser.Html);
        }
    }
}
