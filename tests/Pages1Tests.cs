using System;
using System.Linq;
using System.Text.RegularExpressions;
using time.track.logic;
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

        [Fact]
        public void ProofOfLifeReportIsRefusedWithoutTheModuleAndItsQueryFindsAProof()
        {
            Logic logic = Portal.NewLogic();
            EmployeeDto employee = NewEmployee(logic);
            Assert.True(logic.Database.AddEmployeeProofOfLifeDto(new EmployeeProofOfLifeDto { IdEmployeesProofOfLifes = Guid.NewGuid(), DateRealProofOfLife = DateTime.Today, IdEmployees = employee.IdEmployees, DateProofOfLife = DateTime.Today, DateNextProofOfLife = DateTime.Today.AddYears(1) }));
            Assert.Contains(logic.DbMethods.GetProofOfLifeReport(DateTime.Today, DateTime.Today.AddDays(1), "").Rows.Cast<System.Data.DataRow>(), r => (string)r["name"] == employee.Name);
            using (var browser = new WebSession())
            {
                browser.LogIn("admin", "admin").Get("time/track/ProofOfLifeReport.aspx");
                Assert.Contains("Module not purchased", browser.Html);
            }
        }

        static EmployeeDto NewEmployee(Logic logic, int typeOfApproval = 0)
        {
            var employee = new EmployeeDto { IdEmployees = Guid.NewGuid(), Name = "P1 " + Guid.NewGuid().ToString("N"), Enable = typeOfApproval == 0, IdDepartment = Oids.idDepartment, TypeOfApproval = typeOfApproval, RhEmployeeNumber = "7" };
            logic.Database.GenericRepository.Insert(employee);
            return employee;
        }

        // The grid row (from 0) showing text, and the name of a template button in it.
        static int Row(string html, string grid, string text)
        {
            string table = html.Substring(html.IndexOf("id=\"ctl00_MainContent_" + grid + "\""));
            return Regex.Matches(table.Substring(0, table.IndexOf(text)), "<tr>").Count - 2;
        }

        static string Button(string html, string grid, string text, string button) =>
            Regex.Match(html, "name=\"([^\"]+\\$r" + Row(html, grid, text) + "c\\d+\\$" + button + ")\"").Groups[1].Value;

        [Fact]
        public void MaterialRequestIsCreatedListedAndApproved()
        {
            var logic = Portal.NewLogic();
            var employee = NewEmployee(logic);
            string description = "boots " + Guid.NewGuid().ToString("N");
            using (var browser = new WebSession())
            {
                browser.LogIn("admin", "admin").Get("MaterialRequestDetails.aspx")
                    .Post(("TreeDeps$sel", employee.IdEmployees.ToString()), ("ASPxTextBoxQuantity", "2"), ("ASPxMemoDescription", description), ("ButtonSave", "Save"));
                Assert.Contains("Order created successfully", browser.Html);
                browser.Get("MaterialRequestList.aspx").Post(("TreeDeps$sel", employee.IdEmployees.ToString()), ("ASPxDateEdit1", "2000-01-01"), ("ASPxDateEdit2", "2100-01-01"), ("ASPxButtonConsult", "Consult"));
                Assert.Contains(employee.Name, browser.Html);
                browser.Post(("__EVENTTARGET", Button(browser.Html, "ASPxGridView1", employee.Name, "ButtonAprovar")));
            }
            var request = logic.Database.GetMaterialRequestListDtoByEmployees(new System.Collections.Generic.List<Guid> { employee.IdEmployees }, DateTime.MinValue, DateTime.MaxValue, -1).Single();
            Assert.Equal(description, request.Description);
            Assert.Equal(1, request.Status);
        }

        [Fact]
        public void NewDetailsSavesANews()
        {
            var logic = Portal.NewLogic();
            var type = new NewTypeDto { IdNewsType = Guid.NewGuid(), Name = "Type " + Guid.NewGuid().ToString("N") };
            logic.Database.GenericRepository.Insert(type);
            string name = "News " + Guid.NewGuid().ToString("N");
            using (var browser = new WebSession())
            {
                browser.LogIn("admin", "admin").Get("News/NewDetails.aspx");
                string option = Regex.Match(browser.Html, "<option value=\"(\\d+)\">\\s*" + type.Name).Groups[1].Value;
                browser.Post(("ASPxTextBoxName", name), ("ASPxComboBoxType", option), ("ASPxDateEditStart", "2026-01-01"), ("ASPxDateEditStop", "2026-01-31"), ("ButtonSave", "Save"));
                Assert.Contains("News added successfully", browser.Html);
            }
            Assert.Contains(logic.Database.GetAllNewDto(), n => n.Name == name && n.IdNewsType == type.IdNewsType);
        }

        [Fact]
        public void WarningListDeletesAWarning()
        {
            var logic = Portal.NewLogic();
            var warning = new WarningDto { IdWarnings = Guid.NewGuid(), Title = "Warning " + Guid.NewGuid().ToString("N"), PublishDate = DateTime.Today };
            logic.Database.AddWarningDto(warning);
            using (var browser = new WebSession())
            {
                browser.LogIn("admin", "admin").Get("Warnings/WarningList.aspx");
                Assert.Contains(warning.Title, browser.Html);
                browser.Post(("__EVENTTARGET", "ctl00$MainContent$ASPxGridViewWarnings"), ("__EVENTARGUMENT", "DELETE|" + Row(browser.Html, "ASPxGridViewWarnings", warning.Title)));
                Assert.Contains("Warning deleted successfully", browser.Html);
            }
            Assert.DoesNotContain(logic.Database.GetAllWarningDto(), w => w.IdWarnings == warning.IdWarnings);
        }

        [Fact]
        public void EmployeesDataAssignmentOpensThePanelOfTheChosenType()
        {
            NewEmployee(Portal.NewLogic());
            using (var browser = new WebSession())
            {
                browser.LogIn("admin", "admin").Get("EmployeesDataAssignment.aspx");
                string option = Regex.Match(browser.Html, "<option value=\"(\\d+)\">\\s*Department\\s*<").Groups[1].Value;
                string shown = Regex.Match(browser.Html, "ASPxGridView1\\$sel\" value=\"([^\"]+)\"").Groups[1].Value;
                browser.Post(("ASPxGridView1$sel", shown), ("ASPxComboBoxAction", option), ("ButtonApply", "Apply"));
                Assert.Contains("showPanelDepartment();", browser.Html);
            }
        }

        [Fact]
        public void ApproveEmployeesEnablesANewEmployee()
        {
            var logic = Portal.NewLogic();
            var employee = NewEmployee(logic, 1);
            using (var browser = new WebSession())
            {
                browser.LogIn("admin", "admin").Get("time/track/portal/ApproveEmployees.aspx");
                string approve = Button(browser.Html, "ASPxGridView1", employee.Name, "ButtonAprovar");
                browser.Post((approve, "OK"));
            }
            var approved = logic.Database.GetEmployeeDto(employee.IdEmployees);
            Assert.True(approved.Enable);
            Assert.Equal(0, approved.TypeOfApproval);
        }

        [Fact]
        public void ApproveEmployeesDataChangedRejectionRevertsTheEmployee()
        {
            var logic = Portal.NewLogic();
            var employee = NewEmployee(logic);
            var change = new EmployeeDataChangedDto { IdEmployeesDataChanged = Guid.NewGuid(), IdEmployees = employee.IdEmployees, Name = "address", OldValue = "Old Street", Value = "Old Street" };
            logic.Database.GenericRepository.Insert(change);
            using (var browser = new WebSession())
            {
                browser.LogIn("admin", "admin").Get("time/track/portal/adm/ApproveEmployeesDataChanged.aspx");
                Assert.Contains(employee.Name, browser.Html);
                string refuse = Button(browser.Html, "ASPxGridView1", employee.Name, "ButtonRecusar");
                browser.Post((refuse, "X"));
            }
            Assert.Equal("Old Street", logic.Database.GetEmployeeDto(employee.IdEmployees).Address);
        }
    
        [Fact]
        public void WarningDetailsCreatesAWarning()
        {
            var logic = Portal.NewLogic();
            var employee = NewEmployee(logic);
            string title = "Notice " + Guid.NewGuid().ToString("N");
            using (var browser = new WebSession())
            {
                browser.LogIn("admin", "admin").Get("Warnings/WarningDetails.aspx")
                    .Post(("TreeDeps$sel", employee.IdEmployees.ToString()), ("ASPxTextBoxTitle", title), ("ASPxMemo1", "Body"), ("ButtonSave", "Save"));
                Assert.Contains("Notice will come into force on the day", browser.Html);
            }
            var warning = logic.Database.GetAllWarningDto().Single(w => w.Title == title);
            Assert.Contains(logic.Database.GetWarningListDtoByEmployee(employee.IdEmployees), w => w.IdWarnings == warning.IdWarnings);
        }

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
        public void ReportEmployeesDataChangedHistoricListsAChange()
        {
            var logic = Portal.NewLogic();
            var employee = NewEmployee(logic);
            string value = "Street " + Guid.NewGuid().ToString("N");
            logic.Database.GenericRepository.Insert(new EmployeeDataChangedDto { IdEmployeesDataChanged = Guid.NewGuid(), IdEmployees = employee.IdEmployees, Name = "address", OldValue = "Old", Value = value });
            using (var browser = new WebSession())
            {
                browser.LogIn("admin", "admin").Get("ReportEmployeesDataChangedHistoric.aspx");
                Assert.Contains(value, browser.Html);
                Assert.Contains(employee.Name, browser.Html);
            }
        }
    
        [Fact]
        public void ReportsOfSuperiorsAndSubordinatesShowTheLink()
        {
            var logic = Portal.NewLogic();
            var chief = NewEmployee(logic);
            var employee = NewEmployee(logic);
            logic.Database.GenericRepository.Insert(new EmployeeSuperiorDto { IdEmployeesSuperiors = Guid.NewGuid(), IdEmployees = employee.IdEmployees, IdEmployeesSuperior = chief.IdEmployees, Level = 1 });
            using (var browser = new WebSession())
            {
                browser.LogIn("admin", "admin").Get("ReportEmployeesSuperior.aspx").Post(("TreeDeps$sel", employee.IdEmployees.ToString()), ("ASPxButton2", "Consult"));
                Assert.Contains(chief.Name, browser.Html);
                browser.Get("ReportEmployeesSubordinate.aspx").Post(("TreeDeps$sel", chief.IdEmployees.ToString()), ("ASPxButton2", "Consult"));
                Assert.Contains(employee.Name, browser.Html);
            }
        }
    
        [Fact]
        public void ReportEmployeesDaysClosedListsOnlyValidatedDays()
        {
            var logic = Portal.NewLogic();
            var employee = NewEmployee(logic);
            logic.Database.GenericRepository.Insert(new WorkResumeDto { IdEmployee = employee.IdEmployees, Date = new DateTime(2026, 3, 2), Closed = true });
            logic.Database.GenericRepository.Insert(new WorkResumeDto { IdEmployee = employee.IdEmployees, Date = new DateTime(2026, 3, 3) });
            using (var browser = new WebSession())
            {
                browser.LogIn("admin", "admin").Get("ReportEmployeesDaysClosed.aspx").Post(("TreeDeps$sel", employee.IdEmployees.ToString()),
                    ("ASPxDateEditStartDate", "2026-03-01"), ("ASPxDateEditEndDate", "2026-03-31"), ("ASPxCheckBoxOnlyDaysClosed", "on"), ("ASPxButton2", "Consult"));
                int closed = Regex.Matches(browser.Html, employee.Name).Count;
                browser.Post(("TreeDeps$sel", employee.IdEmployees.ToString()), ("ASPxDateEditStartDate", "2026-03-01"), ("ASPxDateEditEndDate", "2026-03-31"), ("ASPxButton2", "Consult"));
                Assert.Equal(closed + 1, Regex.Matches(browser.Html, employee.Name).Count);
            }
        }
    
        [Fact]
        public void ReportWarningsDocumentsEmployeesShowsWhoReadADocument()
        {
            var logic = Portal.NewLogic();
            var employee = NewEmployee(logic);
            var warning = new WarningDto { IdWarnings = Guid.NewGuid(), Title = "Warning " + Guid.NewGuid().ToString("N"), Description = "D", PublishDate = DateTime.Today };
            var document = new WarningDocumentDto { IdWarningsDocuments = Guid.NewGuid(), IdWarnings = warning.IdWarnings, DocumentName = "rules.pdf" };
            logic.Database.GenericRepository.Insert(warning);
            logic.Database.GenericRepository.Insert(document);
            logic.Database.GenericRepository.Insert(new WarningDocumentEmployeeDto { Id = Guid.NewGuid(), IdWarningsDocuments = document.IdWarningsDocuments, IdEmployees = employee.IdEmployees, Readed = true, DateReaded = DateTime.Now });
            using (var browser = new WebSession())
            {
                browser.LogIn("admin", "admin").Get("ReportWarningsDocumentsEmployees.aspx");
                string option = Regex.Match(browser.Html, "value=\"(\\d+)\"[^>]*>\\s*" + warning.Title).Groups[1].Value;
                browser.Post(("listBox", option), ("TreeDeps$sel", employee.IdEmployees.ToString()), ("ASPxDateEdit1", DateTime.Today.ToString("yyyy-MM-dd")), ("ASPxDateEdit2", DateTime.Today.ToString("yyyy-MM-dd")), ("ASPxButtonReport", "Consult"));
                Assert.Contains("rules.pdf", browser.Html);
                Assert.Contains(employee.Name, browser.Html);
            }
        }
    
        [Fact]
        public void ReportEmployeeMovimentsShowsTheMovements()
        {
            var logic = Portal.NewLogic();
            var employee = NewEmployee(logic);
            logic.Database.GenericRepository.Insert(new MovementDto { IdMoviments = Guid.NewGuid(), IdEmployee = employee.IdEmployees, Date = new DateTime(2026, 3, 2, 8, 31, 0) });
            using (var browser = new WebSession())
            {
                browser.LogIn("admin", "admin").Get("ReportEmployeeMoviments.aspx")
                    .Post(("TreeDeps$sel", employee.IdEmployees.ToString()), ("ASPxDateEdit1", "2026-03-01"), ("ASPxDateEdit2", "2026-03-02"), ("ASPxButtonReport", "Generate"));
                Assert.Contains("02-03-2026 08:31", browser.Html);
            }
        }
    
        [Fact]
        public void ReportTrainingAddsUpTheHoursOfTheYear()
        {
            var logic = Portal.NewLogic();
            var employee = NewEmployee(logic);
            logic.Database.GenericRepository.Insert(new TrainingDto { IdTraining = Guid.NewGuid(), IdEmployee = employee.IdEmployees, DateTraining = new DateTime(2025, 3, 2), NumberOfHours = 17 });
            logic.Database.GenericRepository.Insert(new TrainingDto { IdTraining = Guid.NewGuid(), IdEmployee = employee.IdEmployees, DateTraining = new DateTime(2025, 9, 2), NumberOfHours = 25 });
            using (var browser = new WebSession())
            {
                browser.LogIn("admin", "admin").Get("ReportTraining.aspx")
                    .Post(("TreeDeps$sel", employee.IdEmployees.ToString()), ("ASPxDateEdit1", "2025-06-01"), ("ASPxButtonReport", "Generate"));
                Assert.Contains(employee.Name, browser.Html);
                Assert.Contains(">42<", browser.Html);
            }
        }
    
        [Fact]
        public void ReportCareerFunctionShowsTheFunctionOnTheDate()
        {
            var logic = Portal.NewLogic();
            var employee = NewEmployee(logic);
            var function = new CareerFunctionDto { IdCareerFunction = Guid.NewGuid(), Code = "CF", Name = "Function " + Guid.NewGuid().ToString("N") };
            logic.Database.GenericRepository.Insert(function);
            logic.Database.GenericRepository.Insert(new EmployeeCareerFunctionDto { IdEmployeesCareerFunctions = Guid.NewGuid(), IdEmployee = employee.IdEmployees, IdCareerFunction = function.IdCareerFunction, StartDate = new DateTime(2025, 1, 1), EndDate = new DateTime(2025, 12, 31) });
            using (var browser = new WebSession())
            {
                browser.LogIn("admin", "admin").Get("ReportCareerFunction.aspx")
                    .Post(("TreeDeps$sel", employee.IdEmployees.ToString()), ("ASPxDateEdit1", "2025-06-01"), ("ASPxButtonReport", "Generate"));
                Assert.Contains(function.Name, browser.Html);
                browser.Post(("TreeDeps$sel", employee.IdEmployees.ToString()), ("ASPxDateEdit1", "2026-06-01"), ("ASPxButtonReport", "Generate"));
                Assert.DoesNotContain(function.Name, browser.Html);
            }
        }
    
        [Fact]
        public void ReportBirthdaysListsTheEmployeesBornInTheMonth()
        {
            var logic = Portal.NewLogic();
            var employee = new EmployeeDto { IdEmployees = Guid.NewGuid(), Name = "P1 " + Guid.NewGuid().ToString("N"), Enable = true, IdDepartment = Oids.idDepartment, RhEmployeeNumber = "7", DateBirth = new DateTime(1990, 2, 14) };
            logic.Database.GenericRepository.Insert(employee);
            using (var browser = new WebSession())
            {
                browser.LogIn("admin", "admin").Get("ReportBirthdays.aspx").Post(("ASPxDateEdit1", "2026-02-10"), ("ASPxButtonReport", "Generate"));
                Assert.Contains(employee.Name, browser.Html);
                Assert.Contains("14-02-1990", browser.Html);
                browser.Post(("ASPxDateEdit1", "2026-03-10"), ("ASPxButtonReport", "Generate"));
                Assert.DoesNotContain(employee.Name, browser.Html);
            }
        }
    }
}
