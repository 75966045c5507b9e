using Xunit;

namespace time.track.tests
{
    [Collection("portal")]
    public class Pages2Tests
    {
        [Fact]
        public void ImportExportLandingShowsItsTitleAndMenu()
        {
            using (var browser = new WebSession())
            {
                browser.LogIn("admin", "admin");
                browser.Get("DashboardImportExport.aspx");
                Assert.Equal("/DashboardImportExport.aspx", browser.Address.AbsolutePath);
                Assert.Contains("<title>\r\n\tImport export\n</title>", browser.Html);
                Assert.Contains("href=\"/time/track_portal/ImportExport/Artsoft.aspx\"", browser.Html);
            }
        }

        // Export pages need the exportation module, which the licence server never grants.
        [Theory]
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
        public void ExportPageRefusesWithoutTheModule(string page)
        {
            using (var browser = new WebSession())
            {
                browser.LogIn("admin", "admin");
                browser.Get(page);
                Assert.Contains("title: 'Module not purchased'", browser.Html);
                Assert.DoesNotContain("No data to display", browser.Html.Substring(browser.Html.IndexOf("Module not purchased")));
            }
        }
    }
}
