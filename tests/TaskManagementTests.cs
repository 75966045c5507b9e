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
