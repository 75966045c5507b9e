using System;
using System.Text.RegularExpressions;
using time.track.logic;
using time.track.logic.Dtos;
using Xunit;

namespace time.track.tests
{
    [Collection("portal")]
    public class TaskManagementTests
    {
        // Behind the module check: TaskManagementMovements (and PrimaveraTaskManagement's export) read the month's movements with a work code, named after their task.
        [Fact]
        public void TaskMovementsOfTheMonthCarryTheTaskName()
        {
            var logic = Portal.NewLogic();
            string code = new Random().Next(100000, 999999).ToString();
            logic.DbMethods.AddOrUpdateTaskManagement("-1", code, "Task P30", "", 1, code, "", "", "", 0, 0, 0, 0, "", "Task P30", "", DateTime.Today, "", "", null, "");
            EmployeeDto employee = Portal.NewEmployee(logic);
            var day = new DateTime(2026, 3, 10, 8, 15, 0);
            logic.Database.GenericRepository.Execute("INSERT INTO Moviments (IdMoviments, IdEmployee, Date, WorkCode, Ignored) VALUES (@Id, @Emp, @Day, @Code, 0), (@Id2, @Emp, @Day2, '0', 0)",
                new { Id = Guid.NewGuid(), Id2 = Guid.NewGuid(), Emp = employee.IdEmployees, Day = day, Day2 = day.AddHours(1), Code = code });
            var rows = logic.DbMethods.GetLastEmployeeMovimentsWorkCodeFrominterval(employee.IdEmployees.ToString(), new DateTime(2026, 3, 1), new DateTime(2026, 4, 1).AddSeconds(-1)).Rows;
            Assert.Single(rows);
            Assert.Equal("Task P30", rows[0]["taskName"]);
            Assert.Equal("7", rows[0]["rhEmployeeNumber"]);
        }

        [Fact]
        public void TaskManagementMovementsRefusesWithoutTheModule()
        {
            using (var browser = new WebSession())
            {
                browser.LogIn("admin", "admin").Get("TaskManagement/TaskManagementMovements.aspx");
                Assert.Contains("Module not purchased", browser.Html);
            }
        }
    }
}
