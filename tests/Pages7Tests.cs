using System;
using System.Text.RegularExpressions;
using time.track.logic;
using time.track.logic.Dtos;
using Xunit;

namespace time.track.tests
{
    [Collection("portal")]
    public class Pages7Tests
    {
        private const string Grid = "ctl00$MainContent$ASPxGridView1";

        /// <summary>Opens an auxiliary table, adds a row through the grid's new row and reads it back.</summary>
        private static void AddsARow(string url, string name)
        {
            using (var browser = new WebSession())
            {
                browser.LogIn("admin", "admin").Get(url);
                browser.Post(("__EVENTTARGET", Grid), ("__EVENTARGUMENT", "NEW"));
                browser.Post(("__EVENTTARGET", Grid), ("__EVENTARGUMENT", "UPDATE"), ("ASPxGridView1$ed1", name));
                Assert.Contains(name, browser.Get(url).Html);
            }
        }

        [Fact] public void ContractsAddsARow() => AddsARow("AuxiliaryTables/Contracts.aspx", "Contract P7");
        [Fact] public void CountriesAddsARow() => AddsARow("AuxiliaryTables/Countries.aspx", "Country P7");
        [Fact] public void SkillsAddsARow() => AddsARow("AuxiliaryTables/Skills.aspx", "Skill P7");
        [Fact] public void QualificationsAddsARow() => AddsARow("AuxiliaryTables/Qualifications.aspx", "Degree P7");
        [Fact] public void DocumentsTypeListAddsARow() => AddsARow("AuxiliaryTables/DocumentsTypeList.aspx", "Document P7");
        [Fact] public void MaterialRequestOptionsListAddsARow() => AddsARow("AuxiliaryTables/MaterialRequestOptionsList.aspx", "Option P7");

        [Fact]
        public void ContingentsAddsARow()
        {
            using (var browser = new WebSession())
            {
                browser.LogIn("admin", "admin").Get("AuxiliaryTables/Contingents.aspx");
                browser.Post(("__EVENTTARGET", Grid), ("__EVENTARGUMENT", "NEW"));
                browser.Post(("__EVENTTARGET", Grid), ("__EVENTARGUMENT", "UPDATE"), ("$ed1", "CT7"), ("$ed2", "Contingent P7"), ("$ed4", "0"), ("$ed5", "1"), ("$ed6", "1"), ("$ed7", "5"));
                Assert.Contains("Contingent P7", browser.Get("AuxiliaryTables/Contingents.aspx").Html);
            }
        }

        [Fact]
        public void CostCenterDetailsSavesACostCenter()
        {
            using (var browser = new WebSession())
            {
                browser.LogIn("admin", "admin").Get("AuxiliaryTables/CostCenterDetails.aspx");
                browser.Post(("ASPxTextBoxName", "Cost center P7"), ("ASPxTextBoxCode", "CC7"), ("ButtonSave", "Save"));
                Assert.Contains("Cost center P7", browser.Get("AuxiliaryTables/CostCenterList.aspx").Html);
            }
        }

        [Fact]
        public void FormChangePasswordIsRefusedWithoutLicence()
        {
            using (var browser = new WebSession())
                Assert.Contains("Não tem permissões para utilizar o Portal!", browser.Get("Common/FormChangePassword.aspx?id=" + System.Guid.NewGuid()).Html);
        }

        [Fact] public void AptitudeExamsAddsARow() => AddsARow("AuxiliaryTables/AptitudeExams.aspx", "Exam P7");
        [Fact] public void CitiesAddsARow() => AddsARow("AuxiliaryTables/Cities.aspx", "City P7");
        [Fact] public void MovimentsReasonsAddsARow() => AddsARow("AuxiliaryTables/MovimentsReasons.aspx", "Reason P7");
        [Fact] public void NationalitiesAddsARow() => AddsARow("AuxiliaryTables/Nationalities.aspx", "Nationality P7");
        [Fact] public void OperationalRequirementsAddsARow() => AddsARow("AuxiliaryTables/OperationalRequirements.aspx", "Requirement P7");
        [Fact] public void ProfessionalCategoryAddsARow() => AddsARow("AuxiliaryTables/ProfessionalCategory.aspx", "Category P7");

        [Fact]
        public void PanelAddMonthScaleAddsAPlan()
        {
            using (var browser = new WebSession())
            {
                browser.LogIn("admin", "admin").Get("Schedules/PanelAddMonthScale.aspx");
                browser.Post(("ASPxTextBox1", "Plan P7"), ("ASPxTextBox3", "P7"), ("ButtonSave", "Save"));
                Assert.Contains("Monthly plan successfully added", browser.Html);
            }
        }

        /// <summary>Sends an employee to a device, then finds and deletes the queued command on the comms page.</summary>
        [Fact]
        public void EmployeesDeviceSyncQueuesACommandThatCommsListsAndDeletes()
        {
            var logic = Portal.NewLogic();
            var device = new DeviceDto { IdDevices = Guid.NewGuid(), Name = "Device " + Guid.NewGuid().ToString("N"), Enable = true };
            var employee = new EmployeeDto { IdEmployees = Guid.NewGuid(), Name = "Employee P7", Number = 7007, Enable = true, IdDepartment = Oids.idDepartment };
            logic.Database.GenericRepository.Insert(device);
            logic.Database.GenericRepository.Insert(employee);
            using (var browser = new WebSession())
            {
                browser.LogIn("admin", "admin").Get("Devices/EmployeesDeviceSync.aspx");
                var index = Regex.Match(browser.Html, "value=\"(\\d+)\" /> " + device.Name).Groups[1].Value;
                browser.Post(("ASPxDropDownEdit1$listBox", index), ("ASPxGridView1$sel", employee.IdEmployees.ToString()), ("Button1", "Sync"));
                Assert.Contains("Process finished", browser.Html);

                browser.Get("Devices/EmployeesDeviceComms.aspx").Post(("ASPxDropDownEdit1$listBox", index), ("ButtonImport", "Consult"));
                Assert.Contains("7007|", browser.Html);
                var command = Regex.Match(browser.Html, "ASPxGridView1\\$sel\" value=\"([^\"]+)\"").Groups[1].Value;
                browser.Post(("ASPxGridView1$sel", command), ("ASPxButtonDeleteSelected", "Delete"));
                Assert.DoesNotContain("7007|", browser.Html);
            }
        }

        /// <summary>The licence stand-in refuses, so the blocked-licence check sends the visitor away before the form.</summary>
        [Fact]
        public void FormRequestPasswordIsRefusedWithoutLicence()
        {
            using (var client = new System.Net.Http.HttpClient(new System.Net.Http.HttpClientHandler { AllowAutoRedirect = false }) { BaseAddress = new Uri(Portal.Url) })
                Assert.StartsWith("http://www.google.com", client.GetAsync("Common/FormRequestPassword.aspx").Result.Headers.Location.ToString());
        }

        [Fact]
        public void AboutShowsTheLicenceFigures()
        {
            using (var browser = new WebSession())
                Assert.Contains("ASPxLabelSMSSent\">0<", browser.LogIn("admin", "admin").Get("Common/About.aspx").Html);
        }

        [Fact]
        public void ReportMonthlySummaryShowsTheEmployee()
        {
            var logic = Portal.NewLogic();
            var employee = new EmployeeDto { IdEmployees = Guid.NewGuid(), Name = "Month P7", Number = 4717, RhEmployeeNumber = "4717", Enable = true, IdDepartment = Oids.idDepartment, TypeOfApproval = 0 };
            logic.Database.GenericRepository.Insert(employee);
            var day = new DateTime(2026, 3, 2);
            logic.Database.GenericRepository.Insert(new WorkResumeDto { IdEmployee = employee.IdEmployees, Date = day, StartOfDay = day, EndOfDay = day.AddDays(1).AddSeconds(-1) });
            using (var browser = new WebSession())
            {
                browser.LogIn("admin", "admin").Get("time/track/ReportEmployeesMonthWorkResume.aspx");
                browser.Post(("TreeDeps$sel", employee.IdEmployees.ToString()), ("ASPxDateEditStartDate", "2026-03-01"), ("ASPxDateEditEndDate", "2026-03-20"), ("ASPxButtonReport", "See report"));
                Assert.Contains("Month P7", browser.Html);
                Assert.Contains("01-03-2026 - 20-03-2026", browser.Html);
            }
        }

        [Fact]
        public void PanelVacationDetailsAsksForTheType()
        {
            using (var browser = new WebSession())
            {
                browser.LogIn("admin", "admin").Get("time/track/portal/PanelVacationDetails.aspx").Post(("ButtonSave", "Save"));
                Assert.Contains("Please introduce the absences reasean", browser.Html);
            }
        }

        [Fact]
        public void PanelVacationListNewOpensTheDetails()
        {
            using (var browser = new WebSession())
            {
                browser.LogIn("admin", "admin").Get("time/track/portal/PanelVacationList.aspx").Post(("ButtonNew", "New"));
                Assert.Contains("showPanel();", browser.Html);
            }
            var logic = Portal.NewLogic();
            Guid idEmployee = Guid.NewGuid(), idVacation = Guid.NewGuid(), idResume = Guid.NewGuid();
            logic.Database.GenericRepository.Insert(new VacationDto { IdVacations = idVacation, IdEmployees = idEmployee, StartDate = DateTime.Today, EndDate = DateTime.Today, DateOfProccess = DateTime.Today });
            logic.Database.GenericRepository.Insert(new VacationResumeDto { IdVacationsResume = idResume, IdEmployee = idEmployee, Year = 2026, Total = 22, Used = 3, Code = "", Notes = "" });
            Assert.Equal(1, logic.DbMethods.delEmployeeVacations(idEmployee.ToString(), idVacation.ToString()));
            logic.DbMethods.UpdateVacationsResume(idResume.ToString(), idEmployee.ToString(), 2026, 22, 2, 0, "", "P7");
            var row = logic.DbMethods.GetEmployeeYearVacationsResume(idEmployee.ToString(), 2026).Rows[0];
            Assert.Equal(2d, Convert.ToDouble(row["used"]));
            Assert.Equal("P7", row["notes"]);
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
