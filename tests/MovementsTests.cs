using System;
using System.Linq;
using System.Text.RegularExpressions;
using time.track.logic;
using time.track.logic.Dtos;
using Xunit;

namespace time.track.tests
{
    [Collection("portal")]
    public class MovementsTests
    {
        static readonly DateTime Day = new DateTime(2026, 2, 3, 9, 0, 0);

        static EmployeeDto NewEmployee(Logic logic)
        {
            var employee = new EmployeeDto { IdEmployees = Guid.NewGuid(), Name = "Mv " + Guid.NewGuid().ToString("N"), Enable = true, IdDepartment = Oids.idDepartment };
            logic.Database.GenericRepository.Insert(employee);
            return employee;
        }

        static MovementDto NewMovement(Logic logic, EmployeeDto employee, DateTime date, Action<MovementDto> set = null)
        {
            var movement = new MovementDto { IdMoviments = Guid.NewGuid(), IdEmployee = employee.IdEmployees, Date = date, Approved = true, ApprovedBySuperior = true, IsTimeMoviment = true };
            set?.Invoke(movement);
            logic.Database.GenericRepository.Insert(movement);
            return movement;
        }

        static WorkResumeDto NewWorkResume(Logic logic, EmployeeDto employee, DateTime day)
        {
            var workResume = new WorkResumeDto { IdWorkResume = Guid.NewGuid(), IdEmployee = employee.IdEmployees, Date = day.Date, StartOfDay = day.Date, EndOfDay = day.Date.AddDays(1).AddSeconds(-1) };
            logic.Database.GenericRepository.Insert(workResume);
            return workResume;
        }

        static string Control(string html, string name) => Regex.Match(html, "name=\"([^\"]*" + Regex.Escape(name) + ")\"").Groups[1].Value;

        [Fact]
        public void DriveHoursOfTheDaysWithDriveMovementsAreApproved()
        {
            var logic = Portal.NewLogic();
            var employee = NewEmployee(logic);
            NewWorkResume(logic, employee, Day);
            var driveDay = NewWorkResume(logic, employee, Day.AddDays(1));
            NewMovement(logic, employee, Day.AddDays(1), m => m.DriveMovement = true);
            var consult = new[] { ("TreeDeps$sel", employee.IdEmployees.ToString()), ("ASPxDateEdit1", "2026-02-01"), ("ASPxDateEdit2", "2026-02-10"), ("ASPxRadioButtonList", "1") };
            using (var browser = new WebSession().LogIn("admin", "admin"))
            {
                browser.Get("time/track/portal/ApproveDriveHours.aspx").Post(consult.Append(("ASPxButtonConsult", "Consult")).ToArray());
                Assert.Contains("04/02/2026", browser.Html);
                Assert.DoesNotContain("03/02/2026", browser.Html);
                browser.Post(consult.Append(("__EVENTTARGET", Control(browser.Html, "$ButtonAprovar"))).ToArray());
                Assert.Contains("$ButtonRecusar", browser.Html);
            }
            Assert.True(logic.Database.GenericRepository.QueryCustom<bool>("SELECT driveHour FROM WorkResume WHERE idWorkResume = @Id", new { Id = driveDay.IdWorkResume }).Single());
        }

        [Fact]
        public void AccessMovementsOfTheIntervalAreReported()
        {
            var logic = Portal.NewLogic();
            var employee = NewEmployee(logic);
            NewMovement(logic, employee, Day, m => m.IsAccessMoviment = true);
            NewMovement(logic, employee, Day.AddHours(8).AddMinutes(2), m => m.IsAccessMoviment = true);
            NewMovement(logic, employee, Day.AddHours(1));
            using (var browser = new WebSession().LogIn("admin", "admin"))
            {
                browser.Get("time/track/ReportAccessMoviments_Index.aspx")
                    .Post(("TreeDeps$sel", employee.IdEmployees.ToString()), ("ASPxDateEdit1", "2026-02-03"), ("ASPxDateEdit2", "2026-02-03"), ("ASPxButtonReport", "Report"));
                Assert.Contains("03-02-2026 09:00", browser.Html);
                Assert.Contains("03-02-2026 17:02", browser.Html);
                Assert.DoesNotContain("03-02-2026 10:00", browser.Html);
            }
        }

        [Theory]
        [InlineData("time/track/portal/ApproveDriveHours.aspx", "ASPxButtonConsult")]
        [InlineData("time/track/ReportAccessMoviments_Index.aspx", "ASPxButtonReport")]
        public void AStartDateAfterTheEndDateIsRefused(string page, string button)
        {
            using (var browser = new WebSession().LogIn("admin", "admin"))
            {
                browser.Get(page).Post(("ASPxDateEdit1", "2026-02-10"), ("ASPxDateEdit2", "2026-02-01"), (button, "Go"));
                Assert.Contains("The start date may not exceed the end date", browser.Html);
            }
        }
    }
}
