using System;
using time.track.logic.Dtos;
using Xunit;

namespace time.track.tests
{
    [Collection("portal")]
    public class Pages1Tests
    {
        [Fact]
        public void AccessMovementsRefusesAConsultWithoutEmployees()
        {
            using (var browser = new WebSession())
            {
                browser.LogIn("admin", "admin").Get("AccessMovements.aspx").Post(("ASPxButtonConsult", "Consult"));
                Assert.Contains("You must select at least one employee", browser.Html);
            }
        }

        [Fact]
        public void EmployeeListConsultShowsTheGrid()
        {
            using (var browser = new WebSession())
            {
                browser.LogIn("admin", "admin").Get("EmployeeList.aspx").Post(("ASPxButtonConsult", "Consult"));
                Assert.Contains("Show inactive users", browser.Html);
                Assert.Contains("DepartmentName", browser.Html);
            }
        }

        [Fact]
        public void ContactsListConsultShowsTheGrid()
        {
            using (var browser = new WebSession())
            {
                browser.LogIn("admin", "admin").Get("ContactsList.aspx").Post(("ASPxButtonConsult", "Consult"));
                Assert.Contains("Contacts", browser.Html);
                Assert.Contains("Mobile", browser.Html);
            }
        }

        [Fact]
        public void NewListShowsAStoredNews()
        {
            string name = "News " + Guid.NewGuid().ToString("N");
            Assert.True(Portal.NewLogic().Database.AddNewDto(new NewDto { Name = name, Start = DateTime.Today, Stop = DateTime.Today.AddDays(7) }));
            using (var browser = new WebSession())
            {
                browser.LogIn("admin", "admin").Get("News/NewList.aspx");
                Assert.Contains(name, browser.Html);
            }
        }

        [Fact]
        public void ProofOfLifeDashboardIsRefusedWithoutTheModule()
        {
            using (var browser = new WebSession())
            {
                browser.LogIn("admin", "admin").Get("Common/ProofOfLifeDashboard.aspx");
                Assert.Contains("Module not purchased", browser.Html);
            }
        }
    }
}
