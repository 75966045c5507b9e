using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using time.track.logic;
using System.Linq;
using time.track.logic.Dtos;
using Xunit;

namespace time.track.tests
{
    [Collection("portal")]
    public class Pages6Tests
    {
        // Pages of licensed modules (sport, task management, visitors): the licence server refuses, so each page refuses.
        [Theory]
        [InlineData("AccessControl/SportClassList.aspx")]
        [InlineData("AccessControl/SportClassDetails.aspx")]
        [InlineData("AccessControl/SportTeamClassList.aspx")]
        [InlineData("AccessControl/SportTeamClassDetails.aspx")]
        [InlineData("TaskManagement/MachinesList.aspx")]
        [InlineData("TaskManagement/MachinesDetails.aspx")]
        [InlineData("TaskManagement/Sectors.aspx")]
        [InlineData("TaskManagement/TaskManagementList.aspx")]
        [InlineData("TaskManagement/SectorsDetails.aspx")]
        [InlineData("AccessControl/VisitorList.aspx")]
        [InlineData("time/track/portal/LogosPortal/ReturnCard.aspx")]
        public void LicensedModulePageRefusesWithoutTheModule(string url)
        {
            using (var browser = new WebSession())
            {
                browser.LogIn("admin", "admin").Get(url);
                Assert.Equal("/" + url, browser.Address.AbsolutePath);
                Assert.Contains("Module not purchased", browser.Html);
            }
        }

        [Fact]
        public void VisitorsDeviceSyncAsksForADeviceBeforeSending()
        {
            using (var browser = new WebSession())
            {
                browser.LogIn("admin", "admin").Get("AccessControl/VisitorsDeviceSync.aspx");
                Assert.Contains("Send to terminals", browser.Html);
                browser.Post(("Button1", "Synchronize"));
                Assert.Contains("You must select a device", browser.Html);
            }
        }

        [Fact]
        public void AccessSchedulesListAddsAScheduleRow()
        {
            const string Grid = "ctl00$MainContent$ASPxGridView1";
            using (var browser = new WebSession())
            {
                browser.LogIn("admin", "admin").Get("AccessControl/AccessSchedulesList.aspx");
                browser.Post(("__EVENTTARGET", Grid), ("__EVENTARGUMENT", "NEW"));
                browser.Post(("__EVENTTARGET", Grid), ("__EVENTARGUMENT", "UPDATE"), ("$ed1", "AS6"), ("$ed2", "Schedule P6"), ("$ed4", "08:00"), ("$ed5", "12:00"));
                Assert.Contains("Schedule P6", browser.Html);
                Assert.Contains("12:00", browser.Html);
            }
        }

        [Fact]
        public void AccessZoneDetailsSavesAZoneTheListShows()
        {
            using (var browser = new WebSession())
            {
                browser.LogIn("admin", "admin").Get("AccessControl/AccessZoneDetails.aspx");
                browser.Post(("ASPxTextBoxName", "Zone P6"), ("ASPxTextBoxCode", "ZP6"), ("ASPxSpinEditMaxCapacity", "12"), ("ButtonSave", "Save"));
                Assert.Contains("Successfully added", browser.Html);
                browser.Get("AccessControl/AccessZoneList.aspx");
                Assert.Contains("Zone P6", browser.Html);
            }
        }

        [Fact]
        public void ReturnCardOfAccessControlReturnsTheVisitorsCard()
        {
            var database = Portal.NewLogic().Database;
            var requisition = new VisitorCardRequisitionDto { CardNumber = "CARD-P6" };
            database.GenericRepository.Insert(requisition);
            database.GenericRepository.Insert(new VisitorDto { Name = "Visitor P6", Number = 6606, Active = true, IdVisitorCardRequisition = requisition.IdVisitorCardRequisition });
            using (var browser = new WebSession())
            {
                browser.LogIn("admin", "admin").Get("time/track/portal/LogosPortal/ReturnCard.aspx?option=3");
                browser.Post(("ASPxTextBoxCardNumber", "CARD-P6"), ("ASPxButtonConsult", "Consult"));
                Assert.Contains("6606", browser.Html);
                browser.Post(("ASPxButtonReturn", "Return"));
                Assert.Contains("Return completed successfully", browser.Html);
            }
            Assert.NotNull(database.GetVisitorCardRequisitionDto(requisition.IdVisitorCardRequisition).ReturnDate);
        }

        [Fact]
        public void VisitorListOfAccessControlDeactivatesAVisitor()
        {
            var database = Portal.NewLogic().Database;
            database.GenericRepository.Insert(new VisitorDto { Name = "Visitor list P6", Number = 6607, Active = true });
            using (var browser = new WebSession())
            {
                browser.LogIn("admin", "admin").Get("VisitorList.aspx?option=3");
                int row = browser.Html.Split(new[] { "<tr" }, System.StringSplitOptions.None).Skip(2).ToList().FindIndex(r => r.Contains("Visitor list P6"));
                browser.Post(("__EVENTTARGET", "ctl00$MainContent$ASPxGridView1"), ("__EVENTARGUMENT", "CUSTOM|processOnServerCustomButtonDisable|" + row));
                Assert.Contains("Visitor deactivated", browser.Html);
                Assert.DoesNotContain("Visitor list P6", browser.Html);
            }
        }

        [Fact]
        public void AssignGroupPutsTheSelectedEmployeeInTheGroup()
        {
            var logic = Portal.NewLogic();
            var group = new GroupDto { Code = "G6", Name = "Group P6 " + Guid.NewGuid().ToString("N") };
            logic.Database.GenericRepository.Insert(group);
            var employee = new EmployeeDto { IdEmployees = Guid.NewGuid(), Name = "0 P6 employee", Enable = true, IdDepartment = Oids.idDepartment, TypeOfApproval = 0, RhEmployeeNumber = "66" };
            logic.Database.GenericRepository.Insert(employee);
            using (var browser = new WebSession())
            {
                browser.LogIn("admin", "admin").Get("AccessControl/AssignGroupToEmployeesVisitors.aspx");
                Assert.Contains(employee.Name, browser.Html);
                string option = Regex.Match(browser.Html, "<option value=\"(\\d+)\">\\s*" + group.Name).Groups[1].Value;
                browser.Post(("ASPxGridView1$sel", employee.IdEmployees.ToString()), ("ASPxComboBoxGroup", option), ("ButtonSave", "Save"));
                Assert.Contains("Group successfully added", browser.Html);
            }
            Assert.Equal(group.IdGroups, logic.Database.GetGroupEmployeeListDto(new List<Guid> { employee.IdEmployees }).Single().IdGroups);
        }
    }
}
