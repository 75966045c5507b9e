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

        private static string Grid(WebSession browser) => browser.Html.Substring(browser.Html.IndexOf("ASPxGridView1\""));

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
                Assert.Matches("Tracked P11.*Vacations.*04/05/2026.*10/04/2026", Regex.Replace(Grid(browser), "<[^>]+>", ""));
                browser.Post(id, ("ASPxDateEdit1", "2026-05-01"), ("ASPxDateEdit2", "2026-05-31"), ("ASPxButton2", "Consult"));
                Assert.Equal("Dont exist data for selected employees and interval", Alert(browser));
                browser.Post(id, ("ASPxDateEdit1", "2026-05-01"), ("ASPxDateEdit2", "2026-05-31"), ("ASPxCheckBoxSearchByOccurenceDate", "on"), ("ASPxButton2", "Consult"));
                Assert.Contains("Tracked P11", Grid(browser));
                browser.Post(id, ("ASPxDateEdit1", "2026-05-31"), ("ASPxDateEdit2", "2026-05-01"), ("ASPxButton2", "Consult"));
                Assert.Equal("The start date is greater than the end date", Alert(browser));
            }
        }

        private static void Clock(Logic logic, Guid idEmployee, DateTime date) =>
            logic.Database.GenericRepository.Insert(new MovementDto { IdMoviments = Guid.NewGuid(), IdEmployee = idEmployee, Date = date, Approved = true, ApprovedBySuperior = true, IsTimeMoviment = true });

        /// <summary>An employee clocked in today is listed as in once the statistics are recalculated.</summary>
        [Fact]
        public void StatisticsListShowsWhoIsInToday()
        {
            var logic = Portal.NewLogic();
            var employee = NewEmployee(logic, "Present P11", 1102);
            Clock(logic, employee.IdEmployees, DateTime.Today.AddMinutes(1));
            using (var browser = Admin())
            {
                browser.Get("StatisticsList.aspx").Post(("ASPxRadioButtonList", "0"), ("ASPxButtonRecalc", "Recalculate"));
                Assert.Contains("Present P11", Grid(browser));
                browser.Post(("ASPxRadioButtonList", "7"), ("ASPxButtonConsult", "Consult"));
                Assert.DoesNotContain("Present P11", Grid(browser));
            }
        }

        /// <summary>Two movements put an employee on a break, an approved vacation in the vacations, nothing in the others.</summary>
        [Fact]
        public void CalcStatisticsSortsTheEmployeesOfToday()
        {
            var logic = Portal.NewLogic();
            Guid onBreak = NewEmployee(logic, "Break P11", 1103).IdEmployees, away = NewEmployee(logic, "Away P11", 1104).IdEmployees, other = NewEmployee(logic, "Other P11", 1105).IdEmployees;
            Clock(logic, onBreak, DateTime.Today.AddMinutes(1));
            Clock(logic, onBreak, DateTime.Today.AddMinutes(2));
            logic.Database.GenericRepository.Insert(new VacationDto { IdVacations = Guid.NewGuid(), IdEmployees = away, StartDate = DateTime.Today, EndDate = DateTime.Today, DateOfProccess = DateTime.Today, Approved = true, ApprovedBySuperior = true });
            logic.Core.calcStatistics();
            var statistic = logic.Database.GetStatisticListDtoByDate(DateTime.Today);
            Assert.Contains(onBreak.ToString(), statistic.EmployeesOnBreak);
            Assert.DoesNotContain(onBreak.ToString(), statistic.EmployeesIn);
            Assert.Contains(away.ToString(), statistic.EmployeesVacation);
            Assert.Contains(other.ToString(), statistic.EmployeesOthers);
            Assert.DoesNotContain(away.ToString(), statistic.EmployeesOthers);
            Assert.Null(logic.Database.GetStatisticListDtoByDate(new DateTime(2001, 1, 1)));
        }
    }
}
