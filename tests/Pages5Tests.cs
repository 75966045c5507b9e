using System;
using System.Text.RegularExpressions;
using time.track.logic.Dtos;
using Xunit;

namespace time.track.tests
{
    [Collection("portal")]
    public class Pages5Tests
    {
        private static WebSession Admin() => new WebSession().LogIn("admin", "admin");

        [Fact]
        public void DepartmentDetailsSavesANewDepartment()
        {
            using (var browser = Admin())
            {
                browser.Get("Configurations/DepartmentDetails.aspx").Post(("ASPxTextBoxName", "Dept P5"), ("ASPxTextBoxCode", "P5"), ("ButtonSave", "Save"));
                Assert.Contains("Data saved successfully", browser.Html);
                Assert.Contains(Portal.NewLogic().Database.GetAllDepartmentDto(), d => d.Name == "Dept P5" && d.Code == "P5");
            }
        }

        [Fact]
        public void ScheduleListShowsAndDeletesADailyPlan()
        {
            string name = "Plan " + Guid.NewGuid().ToString("N").Substring(0, 6);
            Portal.NewLogic().Database.AddScheduleDto(new ScheduleDto { Name = name, Abbreviation = "P5" });
            using (var browser = Admin())
            {
                browser.Get("Schedules/ScheduleList.aspx");
                string row = Regex.Match(browser.Html, "DELETE\\|(\\d+)&#39;(?:(?!</tr>).)*?" + name, RegexOptions.Singleline).Groups[1].Value;
                Assert.NotEqual("", row);
                browser.Post(("__EVENTTARGET", "ctl00$MainContent$ASPxGridView1"), ("__EVENTARGUMENT", "DELETE|" + row));
                Assert.DoesNotContain(name, browser.Html);
                Assert.DoesNotContain(Portal.NewLogic().Database.GetAllScheduleDto(), s => s.Name == name);
            }
        }

        [Fact]
        public void EditAcountRefusesAWrongOldPassword()
        {
            using (var browser = Admin())
            {
                browser.Get("Common/EditAcount.aspx").Post(("txtOldPass", "wrong"), ("txtNewPassword1", "new1"), ("txtNewPassword2", "new1"), ("ASPxButtonSave", "Save"));
                Assert.Contains("The old password entered is wrong", browser.Html);
            }
        }

        [Theory]
        [InlineData("SequentialScales/ScheduleSequenceList.aspx")]
        [InlineData("SequentialScales/ScheduleSequenceDetails.aspx")]
        [InlineData("Configurations/ServiceDetails.aspx")]
        public void ModulePagesRefuseWithoutTheirModule(string page)
        {
            using (var browser = Admin())
                Assert.Contains("Module not purchased", browser.Get(page).Html);
        }

        [Fact]
        public void AlarmDetailsAddsABuzzer()
        {
            using (var browser = Admin())
            {
                browser.Get("Configurations/AlarmDetails.aspx").Post(("ASPxTextBoxName", "Bell P5"), ("ButtonSave", "Save"));
                Assert.Contains("Buzzer added successfully", browser.Html);
                Assert.Contains(Portal.NewLogic().Database.GetAllAlarmDto(), a => a.Name == "Bell P5");
            }
        }
        [Fact]
        public void AlarmListDeletesABuzzer()
        {
            string name = "Bell " + Guid.NewGuid().ToString("N").Substring(0, 6);
            Portal.NewLogic().Database.AddAlarmDto(new AlarmDto { Name = name, TimeDateTime = DateTime.Now, Date = DateTime.Today });
            using (var browser = Admin())
            {
                browser.Get("Configurations/AlarmList.aspx");
                string row = Regex.Match(browser.Html, "DELETE\\|(\\d+)&#39;(?:(?!</tr>).)*?" + name, RegexOptions.Singleline).Groups[1].Value;
                browser.Post(("__EVENTTARGET", "ctl00$MainContent$ASPxGridView1"), ("__EVENTARGUMENT", "DELETE|" + row));
                Assert.Contains("Alarm successfully deleted", browser.Html);
                Assert.DoesNotContain(name, browser.Html);
            }
        }
    }
}
