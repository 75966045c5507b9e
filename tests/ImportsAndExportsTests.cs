using Xunit;
using System;
using System.Linq;
using System.Text.RegularExpressions;
using time.track.logic;
using time.track.logic.Dtos;

namespace time.track.tests
{
    [Collection("portal")]
    public class ImportsAndExportsTests
    {
        [Fact]
        public void ImportExportLandingShowsItsTitleAndMenu()
        {
            using (var browser = new WebSession())
            {
                browser.LogIn("admin", "admin");
                browser.Get("DashboardImportExport.aspx");
                Assert.Equal("/DashboardImportExport.aspx", browser.Address.AbsolutePath);
                Assert.Contains("<title>\r\n\tImport export\n</title>", browser.Html);
                Assert.Contains("href=\"/time/track_portal/ImportExport/Artsoft.aspx\"", browser.Html);
            }
        }

        // Export pages need the exportation module, which the licence server never grants.
        [Theory]
        [InlineData("ExportMovementsCsv.aspx")]
        [InlineData("MinimalExportMovements.aspx")]
        [InlineData("time/track_portal/ImportExport/Artsoft.aspx")]
        [InlineData("time/track_portal/ImportExport/Artsoft2.aspx")]
        [InlineData("time/track_portal/ImportExport/CezanneHR.aspx")]
        [InlineData("time/track_portal/ImportExport/MicrosoftExcelAbsencesExtraHours.aspx")]
        [InlineData("GesAutarquia.aspx")]
        [InlineData("MedidataVacations.aspx")]
        [InlineData("PrimaveraTaskManagement.aspx")]
        [InlineData("time/track_portal/ImportExport/GerhupAbsences.aspx")]
        [InlineData("time/track_portal/ImportExport/Meta4.aspx")]
        [InlineData("time/track_portal/ImportExport/InfosMulti.aspx")]
        [InlineData("time/track_portal/ImportExport/IntegrationExcelReasons.aspx")]
        [InlineData("time/track_portal/ImportExport/IntegrationMovementsExcel.aspx")]
        [InlineData("time/track_portal/ImportExport/ImportTasksTxt.aspx")]
        public void ExportPageRefusesWithoutTheModule(string page)
        {
            using (var browser = new WebSession())
            {
                browser.LogIn("admin", "admin");
                browser.Get(page);
                Assert.Contains("title: 'Module not purchased'", browser.Html);
                Assert.DoesNotContain("No data to display", browser.Html.Substring(browser.Html.IndexOf("Module not purchased")));
            }
        }

        // ImportTasksTxt's save: a new code is inserted, a known code is updated in place.
        [Fact]
        public void TaskImportInsertsThenUpdatesByCode()
        {
            var db = Portal.NewLogic().DbMethods;
            string code = new System.Random().Next(100000, 999999).ToString();
            var hours = new System.DateTime(2000, 1, 1, 8, 30, 0);
            string id = db.AddOrUpdateTaskManagement("-1", code, "Task A", "", 1, code, "", "", "", 0, 0, 0, 0, "", "Task A", "obs", hours, "", "", null, "", "", "", "", "", "", "", "", "", "", false);
            db.AddOrUpdateTaskManagement(id, code, "Task B", "", 1, code, "", "", "", 0, 0, 0, 0, "", "Task B", "obs2", hours.AddHours(1), "", "", null, "");
            var rows = db.getTaskManagementByCode(code).Rows;
            Assert.Equal(1, rows.Count);
            Assert.Equal("Task B", rows[0]["name"].ToString());
            Assert.Equal(9, System.Convert.ToDateTime(rows[0]["expectedHours"]).Hour);
        }

        // The vacation and absence readers the payroll exports (Medidata, Meta4, Gerhup) are built on.
        [Fact]
        public void ExportReadersFindTheEmployeesVacationsAndAbsences()
        {
            var logic = Portal.NewLogic();
            var employee = new time.track.logic.Dtos.EmployeeDto { Name = "Vac " + System.Guid.NewGuid(), Enable = true };
            logic.Database.GenericRepository.Insert(employee);
            string id = employee.IdEmployees.ToString(), list = "'" + id + "'";
            var day = new System.DateTime(2026, 4, 6);
            logic.Database.GenericRepository.Execute("INSERT INTO Vacations (IdVacations, IdEmployees, StartDate, EndDate, NumberDays) VALUES (@Id, @Emp, @Day, @Day, 1)",
                new { Id = System.Guid.NewGuid(), Emp = employee.IdEmployees, Day = day });
            logic.Database.GenericRepository.Execute("INSERT INTO Absences (IdAbsences, IdEmployees, StartDate, EndDate, Approved, Hours, Minutes) VALUES (@Id, @Emp, @Day, @Day, 1, 8, 0)",
                new { Id = System.Guid.NewGuid(), Emp = employee.IdEmployees, Day = day.AddDays(1) });
            var db = logic.DbMethods;
            Assert.Equal(1.0, System.Convert.ToDouble(db.getEmployeeVacationsByPeriod(id, day, day.AddDays(1)).Rows[0]["numberDays"]));
            Assert.Equal(employee.Name, db.getEmployeeVacationsByPeriodAndListEmployees(list, day, day.AddDays(1)).Rows[0]["name"]);
            Assert.Equal(employee.Name, db.GetEmployeeDatePeriodVacations(id, day, day.AddDays(1)).Rows[0]["emplName"]);
            Assert.Single(db.GetEmployeesAbsencesByList(list, day, day.AddDays(2), true).Rows);
            Assert.Empty(db.getEmployeeVacationsByPeriod(id, day.AddDays(3), day.AddDays(5)).Rows);
        }

        // InfosMulti's consult reads the employees' movements with the device name.
        [Fact]
        public void InfosMultiReaderFindsTheMovementsWithTheirDevice()
        {
            var logic = Portal.NewLogic();
            var employee = new time.track.logic.Dtos.EmployeeDto { Name = "Mov " + System.Guid.NewGuid(), Number = 4242, Enable = true };
            logic.Database.GenericRepository.Insert(employee);
            System.Guid device = System.Guid.NewGuid();
            var day = new System.DateTime(2026, 4, 7, 9, 0, 0);
            logic.Database.GenericRepository.Execute("INSERT INTO Devices (IdDevices, Name) VALUES (@Id, 'Door P2')", new { Id = device });
            logic.Database.GenericRepository.Execute("INSERT INTO Moviments (IdMoviments, IdEmployee, Device, Date, Ignored) VALUES (@Id, @Emp, @Dev, @Day, 0)",
                new { Id = System.Guid.NewGuid(), Emp = employee.IdEmployees, Dev = device, Day = day });
            var rows = logic.DbMethods.GetMovimentsFromIntervalByEmp(new System.Collections.Generic.List<string> { employee.IdEmployees.ToString() }, day.Date, day.Date.AddDays(1)).Rows;
            Assert.Single(rows);
            Assert.Equal("Door P2", rows[0]["deviceName"]);
            Assert.Equal("4242", rows[0]["number"].ToString());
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
    }
}
