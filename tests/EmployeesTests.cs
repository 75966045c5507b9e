using System;
using System.Text.RegularExpressions;
using time.track.logic;
using time.track.logic.Dtos;
using Xunit;

namespace time.track.tests
{
    [Collection("portal")]
    public class EmployeesTests
    {
        private static WebSession Admin() => new WebSession().LogIn("admin", "admin");

        /// <summary>An employee the admin sees in the selection tree (the tree is loaded at login).</summary>
        private static EmployeeDto NewEmployee(Logic logic, string name, int number)
        {
            var employee = new EmployeeDto { IdEmployees = Guid.NewGuid(), Name = name, Number = number, Enable = true, IdDepartment = Oids.idDepartment, TypeOfApproval = 0 };
            logic.Database.GenericRepository.Insert(employee);
            return employee;
        }

        private static string Alert(WebSession browser) => Regex.Match(browser.Html, "title: '([^']*)'").Groups[1].Value;

        /// <summary>A vacation request made in April for May: found by request date in April, by occurrence date in May.</summary>
        [Fact]
        public void ConsultTrackingRequestsListsTheEmployeesRequests()
        {
            var logic = Portal.NewLogic();
            var employee = NewEmployee(logic, "Tracked P11", 1101);
            var vacation = new VacationDto { IdVacations = Guid.NewGuid(), IdEmployees = employee.IdEmployees, StartDate = new DateTime(2026, 5, 4), EndDate = new DateTime(2026, 5, 8), DateOfProccess = DateTime.Today };
            logic.Database.GenericRepository.Insert(vacation);
            logic.Database.AddTrackingRequestDto(new TrackingRequestDto { IdTrackingRequests = Guid.NewGuid(), IdEmployeesRequest = employee.IdEmployees, IdEmployeesWhoMadeTheRequest = employee.IdEmployees, IdGeneral = vacation.IdVacations, TypeOfTracking = "vacations", DateRequest = new DateTime(2026, 4, 10) });
            using (var browser = Admin())
            {
                var id = ("TreeDeps$sel", employee.IdEmployees.ToString());
                browser.Get("ConsultTrackingRequests.aspx").Post(id, ("ASPxDateEdit1", "2026-04-01"), ("ASPxDateEdit2", "2026-04-30"), ("ASPxButton2", "Consult"));
                Assert.Matches("Tracked P11.*Vacations.*04/05/2026.*10/04/2026", Regex.Replace(browser.Html, "<[^>]+>", ""));
                browser.Post(id, ("ASPxDateEdit1", "2026-05-01"), ("ASPxDateEdit2", "2026-05-31"), ("ASPxButton2", "Consult"));
                Assert.Equal("Dont exist data for selected employees and interval", Alert(browser));
                browser.Post(id, ("ASPxDateEdit1", "2026-05-01"), ("ASPxDateEdit2", "2026-05-31"), ("ASPxCheckBoxSearchByOccurenceDate", "on"), ("ASPxButton2", "Consult"));
                Assert.Contains("Tracked P11", browser.Html);
                browser.Post(id, ("ASPxDateEdit1", "2026-05-31"), ("ASPxDateEdit2", "2026-05-01"), ("ASPxButton2", "Consult"));
                Assert.Equal("The start date is greater than the end date", Alert(browser));
            }
        }
    }
}
