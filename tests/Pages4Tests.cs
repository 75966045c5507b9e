using System;
using System.Linq;
using time.track.logic;
using time.track.logic.Dtos;
using Xunit;

namespace time.track.tests
{
    [Collection("portal")]
    public class Pages4Tests
    {
        static Guid NewEmployee(Logic logic)
        {
            var employee = new EmployeeDto { IdEmployees = Guid.NewGuid(), Name = "Test " + Guid.NewGuid(), Enable = true, IdDepartment = Oids.idDepartment };
            logic.Database.GenericRepository.Insert(employee);
            return employee.IdEmployees;
        }

        static WebSession Consult(string url, Guid employee)
        {
            var browser = new WebSession();
            browser.LogIn("admin", "admin").Get(url).Post(("TreeDeps$sel", employee.ToString()), ("ASPxButton2", "Consult"));
            return browser;
        }

        [Fact]
        public void ApproveOlderVacationsListsAndApprovesTheOlderDays()
        {
            var logic = Portal.NewLogic();
            var employee = NewEmployee(logic);
            var resume = new VacationResumeDto { IdVacationsResume = Guid.NewGuid(), IdEmployee = employee, Year = DateTime.Now.Year, Older = 4.5f, Code = "P4" };
            logic.Database.AddVacationResumeDto(resume);
            using (var browser = Consult("ApproveOlderVacations.aspx", employee))
            {
                Assert.Contains(resume.IdVacationsResume.ToString(), browser.Html);
                browser.Post(("TreeDeps$sel", employee.ToString()), ("ASPxGridView1$sel", resume.IdVacationsResume.ToString()), ("ASPxButtonApproveSelected", "Approve selected"));
                Assert.DoesNotContain("value=\"" + resume.IdVacationsResume, browser.Html);
            }
            Assert.True(logic.Database.GetVacationResumeDtoByEmployeeAndYear(employee, DateTime.Now.Year).OlderApproved);
        }

        [Fact]
        public void ApproveVacationsAdminApprovesAPendingVacation()
        {
            var logic = Portal.NewLogic();
            var employee = NewEmployee(logic);
            var day = new DateTime(2026, 8, 3);
            var vacation = new VacationDto { IdVacations = Guid.NewGuid(), IdEmployees = employee, StartDate = day, EndDate = day, DateOfProccess = day, NumberDays = 1, Observations = "p4 pending" };
            logic.Database.GenericRepository.Insert(vacation);
            using (var browser = Consult("ApproveVacationsAdmin.aspx", employee))
            {
                Assert.Contains("p4 pending", browser.Html);
                browser.Post(("ASPxButtonApprove", "OK"));
            }
            Assert.Contains(logic.Database.GetVacationListDto(new System.Collections.Generic.List<Guid> { employee }), v => v.IdVacations == vacation.IdVacations);
        }

        [Fact]
        public void ApproveAbsencesAdminApprovesAPendingAbsence()
        {
            var logic = Portal.NewLogic();
            var employee = new EmployeeDto { IdEmployees = Guid.NewGuid(), Name = "P4 abs " + Guid.NewGuid().ToString("N"), Enable = true, IdDepartment = Oids.idDepartment, RhEmployeeNumber = "4410" };
            logic.Database.GenericRepository.Insert(employee);
            var reason = new ReasonDto { IdReasons = Guid.NewGuid(), Name = "Reason P4A", Code = "P4A", Abbreviation = "P4A", Description = "p4" };
            logic.Database.GenericRepository.Insert(reason);
            var day = new DateTime(2026, 9, 7);
            var absence = new AbsenceDto { IdAbsences = Guid.NewGuid(), IdEmployees = employee.IdEmployees, Reason = reason.IdReasons, StartDate = day, EndDate = day, DateOfProccess = day, Comments = "p4 pending absence" };
            logic.Database.GenericRepository.Insert(absence);
            using (var browser = Consult("ApproveAbsencesAdmin.aspx", employee.IdEmployees))
            {
                Assert.Contains("p4 pending absence", browser.Html);
                browser.Post(("TreeDeps$sel", employee.IdEmployees.ToString()), ("ASPxButtonApprove", "OK"));
                Assert.DoesNotContain("p4 pending absence", browser.Html);
            }
            Assert.True(logic.Database.GetAbsenceDto(absence.IdAbsences).Approved);
        }

        [Theory]
        [InlineData("PackageHoursToJustificationByEmployee.aspx")]
        [InlineData("time/track/portal/PackageHoursAvailable.aspx")]
        [InlineData("time/track/portal/PackageHoursApprove.aspx")]
        [InlineData("time/track/portal/PackageHoursResume.aspx")]
        public void PackageHoursPagesNeedTheirModule(string url)
        {
            using (var browser = new WebSession())
                Assert.Contains("Module not purchased", browser.LogIn("admin", "admin").Get(url).Html);
        }

        [Fact]
        public void MailBoxMarksAMessageRead()
        {
            var logic = Portal.NewLogic();
            var message = new MailBoxDto { IdMailBox = Guid.NewGuid(), IdEmployees = new Guid("eb4c28d1-77e4-4cb6-948e-37f10eecbe9a") };
            logic.Database.GenericRepository.Insert(message);
            using (var browser = new WebSession())
            {
                browser.LogIn("admin", "admin").Get("time/track/portal/MailBox.aspx");
                var button = System.Text.RegularExpressions.Regex.Match(browser.Html, "name=\"([^\"]*ButtonReaded)\"").Groups[1].Value;
                Assert.NotEmpty(button);
                browser.Post(("__EVENTTARGET", button));
            }
            Assert.Equal(1, logic.Database.GetMailBoxDto(message.IdMailBox).Readed);
        }

        [Fact]
        public void ReportEmployeesAbsencesShowsTheAbsenceDays()
        {
            var logic = Portal.NewLogic();
            var employee = NewEmployee(logic);
            var reason = new ReasonDto { IdReasons = Guid.NewGuid(), Name = "Reason P4", Code = "P4", Abbreviation = "P4R", Description = "p4", JustifiedAbsences = true };
            logic.Database.GenericRepository.Insert(reason);
            logic.Database.GenericRepository.Insert(new AbsenceDto { IdAbsences = Guid.NewGuid(), IdEmployees = employee, Reason = reason.IdReasons, StartDate = new DateTime(2026, 3, 3), EndDate = new DateTime(2026, 3, 4), DateOfProccess = new DateTime(2026, 3, 3), Approved = true, ApprovedBySuperior = true });
            using (var browser = new WebSession())
            {
                browser.LogIn("admin", "admin").Get("ReportEmployeesAbsences.aspx")
                    .Post(("TreeDeps$sel", employee.ToString()), ("ASPxDateEdit1", "2026-03-01"), ("ASPxDateEdit2", "2026-03-20"), ("ASPxButtonReport", "See"));
                Assert.Contains("P4R", browser.Html);
            }
        }

        [Fact]
        public void ReportVacationsOverallShowsAVacationOfTheMonth()
        {
            var logic = Portal.NewLogic();
            var employee = new EmployeeDto { IdEmployees = Guid.NewGuid(), Name = "P4 vac " + Guid.NewGuid().ToString("N"), Enable = true, IdDepartment = Oids.idDepartment, RhEmployeeNumber = "4401" };
            logic.Database.GenericRepository.Insert(employee);
            var day = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 2);
            logic.Database.GenericRepository.Insert(new VacationDto { IdVacations = Guid.NewGuid(), IdEmployees = employee.IdEmployees, StartDate = day, EndDate = day, DateOfProccess = day, NumberDays = 1, Approved = true });
            using (var browser = new WebSession())
            {
                browser.LogIn("admin", "admin").Get("time/track/ReportVacationsOverall.aspx").Post(("TreeDeps$sel", employee.IdEmployees.ToString()), ("ASPxButtonReport", "Report"));
                Assert.Contains(employee.Name, browser.Html);
                Assert.DoesNotContain("There arent data", browser.Html);
            }
        }

        [Fact]
        public void ShowExceptionsListsTheEmployeesExceptions()
        {
            var logic = Portal.NewLogic();
            var employee = new EmployeeDto { IdEmployees = Guid.NewGuid(), Name = "P4 exc " + Guid.NewGuid().ToString("N"), Enable = true, IdDepartment = Oids.idDepartment, RhEmployeeNumber = "4402" };
            logic.Database.GenericRepository.Insert(employee);
            logic.Database.GenericRepository.Execute("INSERT INTO Exceptions (IdException, Day, Month, Year, Date, IdEmployee, IdMoviment, ExceptionType, Priority, Comments, Trated, Ignored) VALUES (@Id, @Day, @Month, @Year, @Date, @IdEmployee, @Id, @Type, 1, 'x', 0, 0)",
                new { Id = Guid.NewGuid(), DateTime.Today.Day, DateTime.Today.Month, DateTime.Today.Year, Date = DateTime.Today, IdEmployee = employee.IdEmployees, Type = new Guid("24c92363-f52f-44f1-b8c0-c10a09961cd7") });
            using (var browser = new WebSession())
            {
                browser.LogIn("admin", "admin").Get("ShowExceptions.aspx").Post(("TreeDeps$sel", employee.IdEmployees.ToString()), ("ASPxDateEdit1", DateTime.Today.AddDays(-1).ToString("yyyy-MM-dd")), ("ASPxDateEdit2", DateTime.Today.ToString("yyyy-MM-dd")), ("ASPxButtonConsult", "Consult"));
                Assert.Contains(employee.Name, browser.Html);
                Assert.Contains("Movement in absence", browser.Html);
            }
        }
    }
}
