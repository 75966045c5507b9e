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

        [Fact]
        public void AccessSchedulesListAddsAScheduleRow()
        {
            const string Grid = "ctl00$MainContent$ASPxGridView1";
            using (var browser = new WebSession())
            {
                browser.LogIn("admin", "admin").Get("AccessControl/AccessSchedulesList.aspx");
                browser.Post(("__EVENTTARGET", Grid), ("__EVENTARGUMENT", "NEW"));
                browser.Post(("__EVENTTARGET", Grid), ("__EVENTARGUMENT", "UPDATE"), ("$ed1", "AS6"), ("$ed2", "Schedule P6"), ("$ed4", "08:00"), ("$ed5", "12:00"));
                Assert.Contains("Schedule P6", browser.Html);
                Assert.Contains("12:00", browser.Html);
            }
        }

        [Fact]
        public void AccessZoneDetailsSavesAZoneTheListShows()
        {
            using (var browser = new WebSession())
            {
                browser.LogIn("admin", "admin").Get("AccessControl/AccessZoneDetails.aspx");
                browser.Post(("ASPxTextBoxName", "Zone P6"), ("ASPxTextBoxCode", "ZP6"), ("ASPxSpinEditMaxCapacity", "12"), ("ButtonSave", "Save"));
                Assert.Contains("Successfully added", browser.Html);
                browser.Get("AccessControl/AccessZoneList.aspx");
                Assert.Contains("Zone P6", browser.Html);
            }
        }
    }
}
