using Xunit;

namespace time.track.tests
{
    [Collection("portal")]
    public class Pages6Tests
    {
        // Pages of licensed modules (sport, task management, visitors): the licence server refuses, so each page refuses.
        [Theory]
        [InlineData("AccessControl/SportClassList.aspx")]
        [InlineData("AccessControl/SportClassDetails.aspx")]
        [InlineData("AccessControl/SportTeamClassList.aspx")]
        [InlineData("AccessControl/SportTeamClassDetails.aspx")]
        [InlineData("TaskManagement/MachinesList.aspx")]
        [InlineData("TaskManagement/MachinesDetails.aspx")]
        public void LicensedModulePageRefusesWithoutTheModule(string url)
        {
            using (var browser = new WebSession())
            {
                browser.LogIn("admin", "admin").Get(url);
                Assert.Equal("/" + url, browser.Address.AbsolutePath);
                Assert.Contains("Module not purchased", browser.Html);
            }
        }

        [Fact]
        public void VisitorsDeviceSyncAsksForADeviceBeforeSending()
        {
            using (var browser = new WebSession())
            {
                browser.LogIn("admin", "admin").Get("AccessControl/VisitorsDeviceSync.aspx");
                Assert.Contains("Send to terminals", browser.Html);
                browser.Post(("Button1", "Synchronize"));
                Assert.Contains("You must select a device", browser.Html);
            }
        }
    }
}
