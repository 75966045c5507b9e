using System;
using System.Linq;
using System.Text.RegularExpressions;
using time.track.logic;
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
        const string Grid = "ctl00$MainContent$ASPxGridView1";

        [Fact]
        public void ReasonDetailsCreatesAReason()
        {
            using (var browser = Admin())
            {
                browser.Get("Configurations/ReasonDetails.aspx").Post(("ASPxTextBoxName", "Reason P5"), ("ASPxTextBoxabbreviation", "RP5"), ("ButtonSave", "Save"));
                Assert.Contains("Reason created successfully", browser.Html);
                Assert.Contains(Portal.NewLogic().Database.GenericRepository.GetAll<ReasonDto>(), r => r.Name == "Reason P5");
            }
        }

        [Theory]
        [InlineData("Configurations/BreakTypeList.aspx", "Lunch P5", "00:30")]
        [InlineData("Zones/ZoneList.aspx", "Zone P5", "08:00")]
        public void GridListAddsARow(string url, string name, string time)
        {
            using (var browser = Admin())
            {
                browser.Get(url).Post(("__EVENTTARGET", Grid), ("__EVENTARGUMENT", "NEW"));
                browser.Post(("__EVENTTARGET", Grid), ("__EVENTARGUMENT", "UPDATE"), ("ASPxGridView1$ed1", name), ("ASPxGridView1$ed3", time));
                Assert.Contains(name, browser.Get(url).Html);
            }
        }

        [Fact]
        public void ScheduleDetailsAddsADailyPlan()
        {
            using (var browser = Admin())
            {
                browser.Get("Schedules/ScheduleDetails.aspx").Post(("ASPxTextBoxName", "Plan P5 new"), ("ASPxTextBoxAbrev", "PN"), ("ASPxTimeEditEntryHour", "08:00"), ("ASPxTimeEditExitHour", "17:00"), ("ButtonSave", "Save"));
                Assert.Contains("Daily plan successfully added", browser.Html);
                Assert.Contains(Portal.NewLogic().Database.GetAllScheduleDto(), s => s.Name == "Plan P5 new");
            }
        }

        [Fact]
        public void AiScheduleListRefusesWithoutItsModule()
        {
            using (var browser = Admin())
                Assert.Contains("Module not purchased", browser.Get("Schedules/AiScheduleList.aspx").Html);
        }

        [Fact]
        public void ShowSchedulesEmployesOffersTheEnabledPlans()
        {
            var plan = new ScheduleDto { IdSchedules = Guid.NewGuid(), Name = "Plan P5 shown", Abbreviation = "PS", Enabled = true };
            Portal.NewLogic().Database.AddScheduleDto(plan);
            using (var browser = Admin())
            {
                browser.Get("Schedules/ShowSchedulesEmployes.aspx");
                Assert.Contains("Plan P5 shown", browser.Html);
            }
        }

        [Fact]
        public void SchedulesChangesListShowsAChange()
        {
            var logic = Portal.NewLogic();
            var employee = new EmployeeDto { IdEmployees = Guid.NewGuid(), Name = "Emp P5 change", Enable = true, IdDepartment = Oids.idDepartment };
            logic.Database.GenericRepository.Insert(employee);
            Guid plan = logic.Database.GetAllScheduleDto()[0].IdSchedules, change = Guid.NewGuid();
            logic.Database.GenericRepository.Execute("INSERT INTO SchedulesChanges (IdSchedulesChange, Date, IdEmployee, Status, idScheduleBefore, idScheduleAfter) VALUES (@change, @date, @employee, 0, @plan, @plan)",
                new { change, date = DateTime.Today.AddHours(12), employee = employee.IdEmployees, plan });
            using (var browser = Admin())
            {
                string day = DateTime.Today.ToString("yyyy-MM-dd");
                browser.Get("Schedules/SchedulesChangesList.aspx").Post(("TreeDeps$sel", employee.IdEmployees.ToString()), ("ASPxDateEditStartDate", day), ("ASPxDateEditEndDate", day), ("ASPxButtonConsult", "Consult"));
                Assert.Contains("Emp P5 change", browser.Html);
            }
        }

        [Fact]
        public void AlertListShowsAndDeletesAnAlert()
        {
            string name = "Alert " + Guid.NewGuid().ToString("N").Substring(0, 6);
            Portal.NewLogic().Database.AddAlertDto(new AlertDto { IdAlerts = Guid.NewGuid(), Name = name, Date = DateTime.Today, Time = "10:00" });
            using (var browser = Admin())
            {
                browser.Get("Alerts/AlertList.aspx");
                string row = Regex.Match(browser.Html, "DELETE\\|(\\d+)&#39;(?:(?!</tr>).)*?" + name, RegexOptions.Singleline).Groups[1].Value;
                Assert.NotEqual("", row);
                browser.Post(("__EVENTTARGET", "ctl00$MainContent$ASPxGridView1"), ("__EVENTARGUMENT", "DELETE|" + row));
                Assert.Contains("Alert deleted successfully", browser.Html);
                Assert.DoesNotContain(Portal.NewLogic().Database.GetAllAlertDto(), a => a.Name == name);
            }
        }

        [Fact]
        public void HoursPerMonthShowsTheEmployeesExpectedHours()
        {
            var employee = new EmployeeDto { IdEmployees = Guid.NewGuid(), Name = "Hours P5", Number = 5151, RhEmployeeNumber = "5151", Enable = true, IdDepartment = Oids.idDepartment, TypeOfApproval = 0 };
            Portal.NewLogic().Database.GenericRepository.Insert(employee);
            using (var browser = Admin())
            {
                browser.Get("Schedules/ReportSchedulesMonthWithTotals.aspx")
                    .Post(("TreeDeps$sel", employee.IdEmployees.ToString()), ("ASPxComboBoxYear", "16"), ("ASPxComboBoxMonth", "2"), ("ASPxButtonReport", "See"));
                Assert.Contains("Hours P5", browser.Html);
                Assert.Contains("<td>176</td>", browser.Html);
            }
        }

        [Theory]
        [InlineData("Schedules/ReportEmployeesScheduleMonth.aspx")]
        [InlineData("Schedules/ReportEmployeesScheduleYear.aspx")]
        public void ScaleReportsAreRefusedWithoutTheModule(string url)
        {
            using (var browser = Admin())
                Assert.Contains("Module not purchased", browser.Get(url).Html);
        }

        [Fact]
        public void ProfileDetailsAddsAProfileShownInTheList()
        {
            string name = "Prof " + Guid.NewGuid().ToString("N").Substring(0, 6);
            using (var browser = Admin())
            {
                browser.Get("Users/ProfileList.aspx").Post(("ButtonNew", "New"));
                browser.Post(("TextBoxName", name), ("ASPxTreeView1", "0"), ("ButtonAdd", "Save"));
                Assert.Contains("Permissions added with success", browser.Html);
                var role = Portal.NewLogic().Database.GenericRepository.GetAll<RoleDto>().Single(r => r.Name == name);
                Assert.Single(Portal.NewLogic().Database.GetAllFunctionRoleDto(), f => f.IdRoles == role.IdRoles);
                Assert.Contains(name, browser.Get("Users/ProfileList.aspx").Html);
            }
        }

        [Fact]
        public void ChangeWorkPlaneRecordsAChangeOfTheDaysSchedule()
        {
            var logic = Portal.NewLogic();
            var employee = new EmployeeDto { IdEmployees = Guid.NewGuid(), Name = "P5 " + Guid.NewGuid().ToString("N"), Enable = true, IdDepartment = Oids.idDepartment, TypeOfApproval = 0, RhEmployeeNumber = "5" };
            logic.Database.GenericRepository.Insert(employee);
            var schedule = new ScheduleDto { IdSchedules = Guid.NewGuid(), Name = "Plan " + Guid.NewGuid().ToString("N").Substring(0, 6), Abbreviation = "P5", Enabled = true };
            logic.Database.AddScheduleDto(schedule);
            var planned = new ScheduleDto { IdSchedules = Guid.NewGuid(), Name = "Planned P5", Abbreviation = "P5", Enabled = true };
            logic.Database.AddScheduleDto(planned);
            logic.Database.GenericRepository.Insert(new AiScheduleDto { Id = Guid.NewGuid(), Date = new DateTime(2026, 3, 2), IdEmployee = employee.IdEmployees, IdSchedule = planned.IdSchedules });
            using (var browser = Admin())
            {
                browser.Get("Schedules/ChangeWorkPlane.aspx");
                string option = Regex.Match(browser.Html, "value=\"(\\d+)\">\\s*" + schedule.Name + "\\s*<").Groups[1].Value;
                browser.Post(("TreeDeps$sel", employee.IdEmployees.ToString()), ("ASPxDateEdit1", "2026-03-02"), ("ASPxComboBoxNewSchedule", option), ("ButtonSave", "Save"));
                Assert.Contains("Change was successful", browser.Html);
                var rows = logic.Database.GenericRepository.QueryDataTable("SELECT * FROM SchedulesChanges WHERE IdEmployee = @id AND idScheduleBefore = @p AND idScheduleAfter = @s", new { id = employee.IdEmployees, p = planned.IdSchedules, s = schedule.IdSchedules });
                Assert.Equal(1, rows.Rows.Count);
            }
        }
    }
}
