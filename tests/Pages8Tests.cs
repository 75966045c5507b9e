using System;
using System.Linq;
using System.Text.RegularExpressions;
using time.track.logic;
using time.track.logic.Dtos;
using Xunit;

namespace time.track.tests
{
    [Collection("portal")]
    public class Pages8Tests
    {
        // The panels act on the employees that EmployeesDataAssignment.aspx puts in the session; here each opens for the signed-in user.
        [Theory]
        [InlineData("PanelAiSchedule", "ASPxListBoxSchedule")]
        [InlineData("PanelAutomaticInOut", "listBoxDaysToRepeat")]
        [InlineData("PanelCompetences", "ASPxComboBoxSkill")]
        [InlineData("PanelDepartments", "SelectionTree")]
        [InlineData("PanelDocumentsType", "listBoxDocumentsType")]
        [InlineData("PanelEmployeesTypeExtraHours", "ASPxGridViewEmployeesTypeExtraHours")]
        [InlineData("PanelGender", "ASPxRadioButtonListGender")]
        [InlineData("PanelLeaders", "ASPxListBoxTypeOfLevel")]
        [InlineData("PanelMaritalStatus", "ASPxRadioButtonListMaritalStatus")]
        [InlineData("PanelPackageHours", "packagePos")]
        [InlineData("PanelParameters", "ASPxComboBoxGmtTime")]
        [InlineData("PanelProfessionalCategory", "ASPxComboBoxCareerFunction")]
        [InlineData("PanelProofOfLife", "ASPxDateEditDateNextProofOfLife")]
        [InlineData("PanelScalesService", "ASPxComboBoxScale")]
        [InlineData("PanelSchedules", "ASPxComboBoxSchedule")]
        [InlineData("PanelTasks", "listBoxTasks")]
        [InlineData("PanelTraining", "ASPxTextBoxName")]
        [InlineData("PanelVacations", "ASPxComboBoxYear")]
        [InlineData("PanelVacationsNotAllowed", "ASPxDateEditEndDate")]
        [InlineData("PanelVacationsCreate", "ASPxDateEditEndDate")]
        [InlineData("PanelWorkCity", "ASPxComboBoxWorkCity")]
        [InlineData("PanelZones", "listBoxZones")]
        public void PanelOpens(string page, string control)
        {
            using (var browser = new WebSession().LogIn("admin", "admin"))
            {
                browser.Get("time/track_portal/EmployeesDataAssignment/" + page + ".aspx");
                Assert.Contains(control, browser.Html);
                Assert.Contains("ButtonSave", browser.Html);
                Assert.DoesNotContain("Exception", browser.Html);
            }
        }

        // Payroll exports need the exportation module, which the licence server never grants.
        [Theory]
        [InlineData("SageForAccountants")]
        [InlineData("SendysExport")]
        [InlineData("Sicasal")]
        [InlineData("Sirhus")]
        [InlineData("TSR")]
        [InlineData("WinGSL")]
        public void PayrollExportRefusesWithoutTheModule(string page)
        {
            using (var browser = new WebSession().LogIn("admin", "admin"))
                Assert.Contains("title: 'Module not purchased'", browser.Get("time/track_portal/ImportExport/" + page + ".aspx").Html);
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
                browser.Post(("TreeDeps$sel", employee.IdEmployees.ToString()), ("ASPxDateEdit", "2026-02-03"), ("ASPxTimeEdit", "09:15"), ("ASPxTextBoxJustification", "P8"), ("ButtonSave", "Save"));
                Assert.DoesNotContain("Exception", browser.Html);
            }
            Assert.Contains(logic.Database.GetAllMovementDto(), m => m.IdEmployee == employee.IdEmployees && m.Justification == "P8");
        }

        [Fact]
        public void VacationsBookingAddsTheVacationOfTheSelectedEmployee()
        {
            var logic = Portal.NewLogic();
            var employee = new EmployeeDto { IdEmployees = Guid.NewGuid(), Name = "P8 " + Guid.NewGuid().ToString("N"), Enable = true, IdDepartment = Oids.idDepartment, TypeOfApproval = 0, RhEmployeeNumber = "8801" };
            logic.Database.GenericRepository.Insert(employee);
            using (var browser = new WebSession().LogIn("admin", "admin"))
            {
                browser.Get("EmployeesDataAssignment.aspx");
                string option = Regex.Match(browser.Html, "<option value=\"(\\d+)\">\\s*Vacations booking\\s*<").Groups[1].Value;
                browser.Post(("ASPxGridView1$sel", employee.IdEmployees.ToString()), ("ASPxComboBoxAction", option), ("ButtonApply", "Apply"));
                Assert.Contains("showPanelVacationsCreate();", browser.Html);
                browser.Get("time/track_portal/EmployeesDataAssignment/PanelVacationsCreate.aspx");
                browser.Post(("ASPxDateEditStartDate", "2026-03-02"), ("ASPxDateEditEndDate", "2026-03-04"), ("ButtonSave", "Confirm"));
                Assert.Contains("There where added", browser.Html);
            }
            var vacation = Assert.Single(logic.Database.GetVacationListDto(new System.Collections.Generic.List<Guid> { employee.IdEmployees }, null, null, 0));
            Assert.Equal(3, vacation.NumberDays);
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
    }
}
