using System;
using System.Linq;
using System.Text.RegularExpressions;
using time.track.logic;
using time.track.logic.Dtos;
using Xunit;
using static time.track.tests.Portal;

namespace time.track.tests
{
    [Collection("portal")]
    public class SchedulesTests
    {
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
        public void ScheduleDetailsAddsADailyPlan()
        {
            using (var browser = Admin())
            {
                browser.Get("Schedules/ScheduleDetails.aspx").Post(("ASPxTextBoxName", "Plan P5 new"), ("ASPxTextBoxAbrev", "PN"), ("ASPxTimeEditEntryHour", "08:00"), ("ASPxTimeEditExitHour", "17:00"), ("ButtonSave", "Save"));
                Assert.Contains("Daily plan successfully added", browser.Html);
                Assert.Contains(Portal.NewLogic().Database.GetAllScheduleDto(), s => s.Name == "Plan P5 new");
            }
        }

        // Behind the sequential scales check: ScheduleSequenceDetails saves a sequence and its days in order, ScheduleSequenceList lists and deletes it.
        [Fact]
        public void ScheduleSequenceIsSavedWithItsDaysInOrder()
        {
            var database = Portal.NewLogic().Database;
            var early = new ScheduleDto { Name = "Early P30", Abbreviation = "E" };
            var late = new ScheduleDto { Name = "Late P30", Abbreviation = "L" };
            database.AddScheduleDto(early);
            database.AddScheduleDto(late);
            var sequence = new ScheduleSequenceDto { Code = "SQ30", Name = "Sequence " + Guid.NewGuid().ToString("N"), NumberDays = 2, Enable = true };
            Assert.True(database.AddScheduleSequenceDto(sequence));
            database.AddSsElementDto(new SsElementDto { IdScheduleSequence = sequence.IdScheduleSequence, IdSchedule = late.IdSchedules, Number = 2 });
            database.AddSsElementDto(new SsElementDto { IdScheduleSequence = sequence.IdScheduleSequence, IdSchedule = early.IdSchedules, Number = 1 });
            Assert.Equal(new[] { "Early P30", "Late P30" }, database.GetSsElementWithScheduleDtoByScheduleSequence(sequence.IdScheduleSequence).Select(e => e.Schedule.Name));
            Assert.Contains(database.GetAllScheduleSequenceDto(), q => q.Name == sequence.Name);
            Assert.True(database.DeleteScheduleSequenceDto(sequence.IdScheduleSequence));
            Assert.DoesNotContain(database.GetAllScheduleSequenceDto(), q => q.Name == sequence.Name);
        }

        // Behind the service check: ServiceDetails saves a service with its employees and takes one out.
        [Fact]
        public void ServiceIsSavedWithItsEmployees()
        {
            var logic = Portal.NewLogic();
            EmployeeDto first = NewEmployee(logic), second = NewEmployee(logic);
            var service = new CloudServiceDto { Name = "Service P30", Active = 1, Date = DateTime.Today, NextRun = DateTime.Today, RepeatDurationDateTime = DateTime.Today, TimeDateTime = DateTime.Today, TimeToRepeatDateTime = DateTime.Today };
            Assert.True(logic.Database.AddCloudServiceDto(service));
            foreach (var employee in new[] { first, second })
                logic.Database.AddCloudServiceEmployeeDto(new CloudServiceEmployeeDto { IdCloudService = service.IdCloudService, IdEmployees = employee.IdEmployees });
            var stored = logic.Database.GetCloudServiceEmployeeListDtoByCloudService(service.IdCloudService);
            Assert.True(logic.Database.DeleteCloudServiceEmployeeDto(stored.Single(x => x.IdEmployees == first.IdEmployees).IdCloudServiceEmployees));
            Assert.Equal(second.IdEmployees, logic.Database.GetCloudServiceEmployeeListDtoByCloudService(service.IdCloudService).Single().IdEmployees);
            Assert.Equal("Service P30", logic.Database.GetCloudServiceDto(service.IdCloudService).Name);
        }

        // Behind the AI schedules check: AiScheduleList consults the employees' planned days in the range, then updates and deletes one.
        [Fact]
        public void AiSchedulesOfTheRangeAreListedUpdatedAndDeleted()
        {
            var logic = Portal.NewLogic();
            EmployeeDto employee = NewEmployee(logic);
            var day = new DateTime(2026, 6, 1);
            var plan = new AiScheduleDto { IdEmployee = employee.IdEmployees, IdSchedule = Oids.idSchedules, Date = day };
            Assert.True(logic.Database.AddAiScheduleDto(plan));
            logic.Database.AddAiScheduleDto(new AiScheduleDto { IdEmployee = employee.IdEmployees, IdSchedule = Oids.idSchedules, Date = day.AddDays(5) });
            var ids = new System.Collections.Generic.List<Guid> { employee.IdEmployees };
            var listed = logic.Database.GetAiSchedulesByEmployee(ids, day, day.AddDays(2)).Single();
            listed.IsManual = true;
            Assert.True(logic.Database.UpdateAiScheduleDto(listed));
            Assert.True(logic.Database.GetAiSchedulesByEmployee(ids, day, day.AddDays(2)).Single().IsManual);
            Assert.True(logic.Database.DeleteAiScheduleDto(plan.Id));
            Assert.Empty(logic.Database.GetAiSchedulesByEmployee(ids, day, day.AddDays(2)));
        }

        // Behind the scales check: ReportEmployeesScheduleMonth and ReportEmployeesScheduleYear build their data with the planned schedule on its day, and their reports list the employee.
        [Fact]
        public void ScaleReportsShowThePlannedScheduleOnItsDay()
        {
            var logic = Portal.NewLogic();
            EmployeeDto employee = NewEmployee(logic);
            var schedule = new ScheduleDto { Name = "Plan P30", Abbreviation = "X3", EntryHour = new DateTime(1900, 1, 1, 9, 0, 0), ExitHour = new DateTime(1900, 1, 1, 17, 0, 0) };
            logic.Database.AddScheduleDto(schedule);
            logic.AuxiliarTables.Schedules.Add(schedule);
            logic.Database.AddAiScheduleDto(new AiScheduleDto { IdEmployee = employee.IdEmployees, IdSchedule = schedule.IdSchedules, Date = new DateTime(2026, 7, 15) });
            var list = new System.Collections.Generic.List<EmployeeReportDto> { new EmployeeReportDto { IdEmployees = employee.IdEmployees, Name = employee.Name, IdDepartment = Oids.idDepartment } };
            var month = logic.ReportsManager.Schedule.GetScheduleByMonthReport(list, 2026, 7, false);
            Assert.Equal("X3", month.Employees.Single().Days.Single(d => d.Day == 15).Value);
            var year = logic.ReportsManager.Schedule.GetScheduleByYearReport(list, 2026, false);
            Assert.Equal("X3", year.Employees.Single(e => e.Month == 7).Days.Single(d => d.Day == 15).Value);
            logic.EmployeeDetails = new EmployeeDetailsDto { User = logic.Database.GetUserDto(null, "admin", "admin") };
            var monthReport = new EmployeesMonthlySchedulesXtraReport(logic);
            monthReport.AddData(month, true);
            var yearReport = new EmployeesYearSchedulesXtraReport(logic);
            yearReport.AddData(year, true);
            foreach (DevExpress.XtraReports.UI.XtraReport report in new DevExpress.XtraReports.UI.XtraReport[] { monthReport, yearReport })
                using (var file = new System.IO.MemoryStream())
                {
                    report.ExportToXlsx(file);
                    file.Position = 0;
                    Assert.Contains(new ClosedXML.Excel.XLWorkbook(file).Worksheet(1).CellsUsed(), c => c.GetString() == employee.Name);
                }
        }

        [Fact]
        public void ScheduleDetailsEditsAPlanWithABreakInPlace()
        {
            string name = "Plan " + Guid.NewGuid().ToString("N").Substring(0, 8);
            const string Grid = "ctl00$MainContent$ASPxGridView1";
            using (var browser = Admin())
            {
                browser.Get("Schedules/ScheduleDetails.aspx").Post(("__EVENTTARGET", Grid), ("__EVENTARGUMENT", "NEW"));
                browser.Post(("ASPxGridView1$ed1", "12:00"), ("ASPxGridView1$ed2", "13:00"), ("__EVENTTARGET", Grid), ("__EVENTARGUMENT", "UPDATE"));
                browser.Post(("ASPxTextBoxName", name), ("ASPxTextBoxAbrev", "PB"), ("ASPxTimeEditEntryHour", "08:00"), ("ASPxTimeEditExitHour", "17:00"), ("ButtonSave", "Save"));
                var plan = Portal.NewLogic().Database.GetAllScheduleDto().Single(s => s.Name == name);
                browser.Get("Schedules/ScheduleDetails.aspx?idSchedule=" + plan.IdSchedules);
                Assert.Contains("action=\"/Schedules/ScheduleDetails.aspx?idSchedule=" + plan.IdSchedules + "\"", browser.Html);
                string red = Regex.Match(browser.Html, "<option value=\"(\\d+)\">\\s*Red\\s*<").Groups[1].Value;
                browser.Post(("ASPxTextBoxName", name + " edited"), ("ASPxComboBoxColor", red), ("ButtonSave", "Save"));
                Assert.Contains("Daily plan changed successfully", browser.Html);
                var edited = Portal.NewLogic().Database.GetAllScheduleDto().Single(s => s.IdSchedules == plan.IdSchedules);
                Assert.Equal(name + " edited", edited.Name);
                Assert.Equal("Red", edited.Color);
                Assert.Single(Portal.NewLogic().Database.GetBreakListDtoBySchedule(plan.IdSchedules));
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
        public void ReportEmployeesChangesListsTheScheduleChangesOfThePeriod()
        {
            var logic = Portal.NewLogic();
            var employee = NewEmployee(logic);
            var before = new ScheduleDto { IdSchedules = Guid.NewGuid(), Name = "Before " + Guid.NewGuid().ToString("N").Substring(0, 6), Abbreviation = "B", Enabled = true };
            var after = new ScheduleDto { IdSchedules = Guid.NewGuid(), Name = "After " + Guid.NewGuid().ToString("N").Substring(0, 6), Abbreviation = "A", Enabled = true };
            logic.Database.AddScheduleDto(before);
            logic.Database.AddScheduleDto(after);
            foreach (var (day, status) in new[] { (new DateTime(2026, 4, 7), 1), (new DateTime(2026, 5, 7), 0) })
                logic.Database.GenericRepository.Execute("INSERT INTO SchedulesChanges (IdSchedulesChange, Date, IdEmployee, Status, idScheduleBefore, idScheduleAfter) VALUES (@Id, @Day, @Employee, @Status, @Before, @After)",
                    new { Id = Guid.NewGuid(), Day = day, Employee = employee.IdEmployees, Status = status, Before = before.IdSchedules, After = after.IdSchedules });
            using (var browser = Admin().Get("time/track/ReportEmployeesChanges.aspx"))
            {
                browser.Post(("TreeDeps$sel", employee.IdEmployees.ToString()), ("ASPxDateEditStartDate", "2026-04-01"), ("ASPxDateEditEndDate", "2026-04-30"), ("ASPxButtonReport", "See report"));
                Assert.Contains("07-04-2026", browser.Html);
                Assert.Contains(after.Name, browser.Html);
                Assert.Contains("Approved", browser.Html);
                Assert.DoesNotContain("07-05-2026", browser.Html);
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

        [Fact]
        public void PanelAddMonthScaleAddsAPlan()
        {
            using (var browser = new WebSession())
            {
                browser.LogIn("admin", "admin").Get("Schedules/PanelAddMonthScale.aspx");
                browser.Post(("ASPxTextBox1", "Plan P7"), ("ASPxTextBox3", "P7"), ("ButtonSave", "Save"));
                Assert.Contains("Monthly plan successfully added", browser.Html);
            }
        }

        [Fact]
        public void PanelAddMonthScaleSecondSaveUpdatesThePlan()
        {
            string name = "Plan " + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (var browser = Admin())
            {
                browser.Get("Schedules/PanelAddMonthScale.aspx").Post(("ASPxTextBox1", name), ("ASPxTextBox3", "M1"), ("ButtonSave", "Save"));
                Assert.Contains("Monthly plan successfully added", browser.Html);
                browser.Post(("ASPxTextBox1", name + " renamed"), ("ASPxTextBox3", "M2"), ("ButtonSave", "Save"));
                Assert.Contains("Monthly plan successfully changed", browser.Html);
            }
            var plan = Portal.NewLogic().Database.GenericRepository.GetAll<ProfileDto>().Single(p => p.Name.StartsWith(name));
            Assert.Equal("M2", plan.Code);
        }

        static void DeletePlan(WebSession browser, ProfileDto plan)
        {
            string button = Regex.Match(browser.Html, plan.Name + "(?:(?!</tr>).)*?name=\"([^\"]+ImageDeletePlane)\"", RegexOptions.Singleline).Groups[1].Value;
            browser.Post(("__EVENTTARGET", button));
        }

        [Fact]
        public void PanelEditMonthPlaneDeletesAPlanButNotOneInUse()
        {
            var logic = Portal.NewLogic();
            var free = new ProfileDto { Name = "Plan free " + Guid.NewGuid().ToString("N"), Enabled = true };
            var used = new ProfileDto { Name = "Plan used " + Guid.NewGuid().ToString("N"), Enabled = true };
            logic.Database.AddProfileDto(free);
            logic.Database.AddProfileDto(used);
            logic.Database.AddEmployeeProfileDto(new EmployeeProfileDto { IdEmployee = Guid.NewGuid(), IdProfile = used.IdProfile, DataInit = DateTime.Today, DataEnd = DateTime.Today });
            using (var browser = Admin())
            {
                browser.Get("Schedules/PanelEditMonthPlane.aspx");
                DeletePlan(browser, used);
                Assert.Contains("cannot be eliminated because it is being used", browser.Html);
                DeletePlan(browser, free);
            }
            var plans = logic.Database.GenericRepository.GetAll<ProfileDto>().ToList();
            Assert.Contains(plans, p => p.IdProfile == used.IdProfile);
            Assert.DoesNotContain(plans, p => p.IdProfile == free.IdProfile);
        }

        [Fact]
        public void SchedulesAreSwappedBetweenEmployees()
        {
            var logic = Portal.NewLogic();
            var day = new DateTime(2026, 3, 10);
            var employees = new[] { Guid.NewGuid(), Guid.NewGuid() };
            var names = new[] { "S8A " + Guid.NewGuid().ToString("N"), "S8B " + Guid.NewGuid().ToString("N") };
            for (int i = 0; i < 2; i++)
            {
                var schedule = new ScheduleDto { IdSchedules = Guid.NewGuid(), Name = names[i], Enabled = true };
                logic.Database.GenericRepository.Insert(schedule);
                logic.Database.GenericRepository.Insert(new EmployeeDto { IdEmployees = employees[i], Name = "P8 " + Guid.NewGuid().ToString("N"), Enable = true, IdDepartment = Oids.idDepartment, TypeOfApproval = 0, RhEmployeeNumber = "8" });
                logic.Database.GenericRepository.Insert(new AiScheduleDto { Id = Guid.NewGuid(), Date = day, IdEmployee = employees[i], IdSchedule = schedule.IdSchedules });
            }
            (string, string)[] form(string button) => new[] { ("SelectionTree1$DdNodes$TreeDeps$sel", employees[0].ToString()), ("SelectionTree2$DdNodes$TreeDeps$sel", employees[1].ToString()), ("ASPxDateEdit", "2026-03-10"), (button, "OK") };
            using (var browser = new WebSession())
            {
                browser.LogIn("admin", "admin").Get("Schedules/SchedulesChangesBetweenEmployees.aspx").Post(form("ASPxButtonConsult"));
                Assert.True(browser.Html.IndexOf(names[0]) >= 0 && browser.Html.IndexOf(names[0]) < browser.Html.IndexOf(names[1]));
                browser.Post(form("ButtonSave")).Post(form("ASPxButtonConsult"));
                Assert.True(browser.Html.IndexOf(names[1]) >= 0 && browser.Html.IndexOf(names[1]) < browser.Html.IndexOf(names[0]));
            }
        }

        [Fact]
        public void SchedulesChangesListDisapprovesAnApprovedChange()
        {
            var logic = Portal.NewLogic();
            var employee = NewEmployee(logic);
            Guid plan = logic.Database.GetAllScheduleDto()[0].IdSchedules, change = Guid.NewGuid();
            logic.Database.GenericRepository.Execute("INSERT INTO SchedulesChanges (IdSchedulesChange, Date, IdEmployee, Status, idScheduleBefore, idScheduleAfter) VALUES (@change, @date, @employee, 1, @plan, @plan)",
                new { change, date = new DateTime(2026, 4, 7, 12, 0, 0), employee = employee.IdEmployees, plan });
            using (var browser = Admin())
            {
                browser.Get("Schedules/SchedulesChangesList.aspx").Post(("TreeDeps$sel", employee.IdEmployees.ToString()), ("ASPxDateEditStartDate", "2026-04-07"), ("ASPxDateEditEndDate", "2026-04-07"), ("ASPxButtonConsult", "Consult"));
                browser.Post(("__EVENTTARGET", Regex.Match(browser.Html, "name=\"([^\"]+\\$ImageButtonDisapprove)\"").Groups[1].Value));
            }
            Assert.Equal(0, logic.Database.GenericRepository.QueryCustom<int>("SELECT Status FROM SchedulesChanges WHERE IdSchedulesChange = @change", new { change }).Single());
        }
    }
}
