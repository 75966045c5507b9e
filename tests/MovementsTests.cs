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
    public class MovementsTests
    {
        [Fact]
        public void EmployeeWorkResumeListsTheMonthOfAnEmployee()
        {
            var logic = Portal.NewLogic();
            var employee = NewEmployee(logic);
            logic.Database.GenericRepository.Insert(new WorkResumeDto { IdEmployee = employee.IdEmployees, Date = DateTime.Today, MinWorkHours = DateTime.Today.AddHours(8) });
            using (var browser = new WebSession())
            {
                browser.LogIn("admin", "admin").Get("Attendance/EmployeeWorkResume.aspx")
                    .Post(("TreeDeps$sel", employee.IdEmployees.ToString()), ("ASPxButtonConsult", "Consult"));
                Assert.Contains(employee.Name, browser.Html);
                Assert.Contains("8:00", browser.Html);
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

        [Fact]
        public void AddMovementToSelectedEmployees()
        {
            var logic = Portal.NewLogic();
            var employee = new EmployeeDto { IdEmployees = Guid.NewGuid(), Name = "Test " + Guid.NewGuid(), Enable = true, IdDepartment = Oids.idDepartment };
            logic.Database.GenericRepository.Insert(employee);
            logic.Core.SaveEmployeeParametersDto(new EmployeeParameterSettings { AllowMobileMovement = true }, employee);
            using (var browser = new WebSession().LogIn("admin", "admin"))
            {
                browser.Get("time/track_portal/Employees/PanelAddMovimentsMultipleEmployees.aspx");
                string exitWork = System.Text.RegularExpressions.Regex.Match(browser.Html, "<option value=\"(\\d+)\"[^>]*>\\s*Exit work\\s*<").Groups[1].Value;
                browser.Post(("TreeDeps$sel", employee.IdEmployees.ToString()), ("ASPxDateEdit", "2026-02-03"), ("ASPxTimeEdit", "09:15"), ("ASPxComboBoxType", exitWork), ("ASPxTextBoxJustification", "P8"), ("ButtonSave", "Save"));
                Assert.DoesNotContain("Exception", browser.Html);
            }
            Assert.Contains(logic.Database.GetAllMovementDto(), m => m.IdEmployee == employee.IdEmployees && m.Justification == "P8" && m.Date == new DateTime(2026, 2, 3, 9, 15, 0) && m.MovimentType == Oids.idMovimentsTypeExitWork);
        }
    }
}
