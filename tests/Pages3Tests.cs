using System;
using time.track.logic;
using time.track.logic.Dtos;
using Xunit;

namespace time.track.tests
{
    [Collection("portal")]
    public class Pages3Tests
    {
        private static WebSession Open(string path)
        {
            var browser = new WebSession();
            browser.LogIn("admin", "admin");
            return browser.Get(path);
        }

        [Fact]
        public void ReportWorkingDaysAsksForAnEmployee()
        {
            using (var browser = Open("ReportWorkingDays.aspx"))
            {
                Assert.Contains("Report working days", browser.Html);
                browser.Post(("ASPxDateEditStartDate", "2026-01-01"), ("ASPxDateEditEndDate", "2026-01-20"), ("ASPxButtonReport", "See report"));
                Assert.Contains("You must select at least one employee", browser.Html);
            }
        }

        [Fact]
        public void ReportWorkingHoursAsksForAnEmployee()
        {
            using (var browser = Open("time/track/ReportW_WorkingHours_Webform.aspx"))
            {
                browser.Post(("ASPxDateEditStartDate", "2026-01-01"), ("ASPxDateEditEndDate", "2026-01-20"), ("ASPxButtonReport", "See report"));
                Assert.Contains("You must select at least one employee", browser.Html);
            }
        }

        [Fact]
        public void DashboardBIOpensInTheMenu()
        {
            using (var browser = Open("DashboardBI.aspx"))
                Assert.Contains("href=\"/DashboardBI.aspx\"", browser.Html);
        }
        [Fact]
        public void DashboardCountPeopleAddsAManualCount()
        {
            var logic = Portal.NewLogic();
            var zone = Guid.NewGuid();
            var device = Guid.NewGuid();
            string name = "P3 " + zone.ToString("N").Substring(0, 6);
            logic.Database.GenericRepository.Execute("INSERT INTO AccessZones (IdAccessZones, Name, Enable, MaxCapacity) VALUES (@zone, @name, 1, 10); INSERT INTO Devices (IdDevices, Name, Enable) VALUES (@device, @name, 1); INSERT INTO AccessZonesDevices (IdAccessZonesDevices, IdAccessZones, IdDevices) VALUES (@link, @zone, @device)", new { zone, device, name, link = Guid.NewGuid() });
            using (var browser = Open("DashboardCountPeople.aspx"))
            {
                string zoneIndex = System.Text.RegularExpressions.Regex.Match(browser.Html, "listBox\" value=\"(\\d+)\"[^>]*/> " + name).Groups[1].Value;
                string deviceIndex = System.Text.RegularExpressions.Regex.Match(browser.Html, "<option value=\"(\\d+)\">\\s*" + name).Groups[1].Value;
                browser.Post(("listBox", zoneIndex), ("ASPxComboBoxDevice", deviceIndex), ("ASPxSpinEditnumberEntries", "7"), ("ASPxSpinEditnumberExits", "2"), ("ASPxButtonManualValues", "Add"));
                Assert.Contains("Successfully added", browser.Html);
                Assert.Contains(">000005<", browser.Html);
            }
        }

        [Fact]
        public void ReportSystemAuditListsTheConsult()
        {
            using (var browser = Open("ReportSystemAudit.aspx"))
            {
                browser.Post(("ASPxDateEdit1", DateTime.Today.ToString("yyyy-MM-dd")), ("ASPxDateEdit2", DateTime.Today.ToString("yyyy-MM-dd")), ("ASPxButtonReport", "Generate"));
                Assert.Contains("Consult report Report system audit", browser.Html);
            }
        }

        [Fact]
        public void ReportTimesheetShowsTheEmployeesDays()
        {
            var logic = Portal.NewLogic();
            var employee = new EmployeeDto { IdEmployees = Guid.NewGuid(), Name = "Timesheet P3", Number = 4243, RhEmployeeNumber = "4243", Enable = true, IdDepartment = Oids.idDepartment };
            logic.Database.GenericRepository.Insert(employee);
            var day = new DateTime(2026, 3, 2);
            logic.Database.GenericRepository.Insert(new WorkResumeDto { IdEmployee = employee.IdEmployees, Date = day, StartOfDay = day, EndOfDay = day.AddDays(1).AddSeconds(-1) });
            using (var browser = Open("ReportTimesheet.aspx"))
            {
                browser.Post(("TreeDeps$sel", employee.IdEmployees.ToString()), ("ASPxDateEdit1", "2026-03-01"), ("ASPxDateEdit2", "2026-03-05"), ("ASPxButtonReport", "Generate"));
                Assert.Contains("Timesheet P3", browser.Html);
                Assert.Contains("02-03-2026", browser.Html);
            }
        }

        [Fact]
        public void ReportSGACustomExcelListsThePunchPairs()
        {
            var logic = Portal.NewLogic();
            var employee = new EmployeeDto { IdEmployees = Guid.NewGuid(), Name = "SGA P3", Number = 4244, RhEmployeeNumber = "4244", Enable = true, IdDepartment = Oids.idDepartment, TypeOfApproval = 0 };
            logic.Database.GenericRepository.Insert(employee);
            var day = new DateTime(2026, 3, 3);
            logic.Database.GenericRepository.Insert(new WorkResumeDto { IdEmployee = employee.IdEmployees, Date = day, StartOfDay = day, EndOfDay = day.AddDays(1).AddSeconds(-1) });
            logic.Database.GenericRepository.Execute("INSERT INTO Moviments (IdMoviments, IdEmployee, Date, Ignored) VALUES (@a, @e, @d1, 0), (@b, @e, @d2, 0)",
                new { a = Guid.NewGuid(), b = Guid.NewGuid(), e = employee.IdEmployees, d1 = day.AddHours(9), d2 = day.AddHours(17.5) });
            using (var browser = Open("ReportSGACustomExcel.aspx"))
            {
                browser.Post(("TreeDeps$sel", employee.IdEmployees.ToString()), ("ASPxDateEdit1", "2026-03-01"), ("ASPxDateEdit2", "2026-03-05"), ("ASPxButtonGenerate", "OK"));
                Assert.Contains("SGA P3", browser.Html);
                Assert.Contains("09:00:00", browser.Html);
                Assert.Contains("17:30:00", browser.Html);
            }
        }

        [Fact]
        public void ReportAccessEmployeeDetailsListsTheChosenEmployee()
        {
            var logic = Portal.NewLogic();
            var employee = new EmployeeDto { IdEmployees = Guid.NewGuid(), Name = "Access P3 " + Guid.NewGuid().ToString("N"), Number = 4245, RhEmployeeNumber = "4245", Enable = true, IdDepartment = Oids.idDepartment, TypeOfApproval = 0 };
            logic.Database.GenericRepository.Insert(employee);
            using (var browser = Open("ReportAccessEmployeeDetails.aspx"))
            {
                browser.Post(("ASPxButtonReport", "See report"));
                Assert.Contains("You must select at least one employee", browser.Html);
                Assert.DoesNotContain(">4245<", browser.Html);
                browser.Post(("TreeDeps$sel", employee.IdEmployees.ToString()), ("ASPxButtonReport", "See report"));
                Assert.Contains(">" + employee.Name + "<", browser.Html);
                Assert.Contains(">4245<", browser.Html);
            }
        }

        [Fact]
        public void ReportAccessEmployeeMovementsListsOnlyAccessMovements()
        {
            var logic = Portal.NewLogic();
            var employee = new EmployeeDto { IdEmployees = Guid.NewGuid(), Name = "Hits P3 " + Guid.NewGuid().ToString("N"), Number = 4246, RhEmployeeNumber = "4246", Enable = true, IdDepartment = Oids.idDepartment, TypeOfApproval = 0 };
            logic.Database.GenericRepository.Insert(employee);
            var day = new DateTime(2026, 3, 4);
            logic.Database.GenericRepository.Execute("INSERT INTO Moviments (IdMoviments, IdEmployee, Date, IsAccessMoviment) VALUES (@a, @e, @d1, 1), (@b, @e, @d2, 0)",
                new { a = Guid.NewGuid(), b = Guid.NewGuid(), e = employee.IdEmployees, d1 = day.AddHours(8.25), d2 = day.AddHours(9.5) });
            using (var browser = Open("ReportAccessEmployeeMovements.aspx"))
            {
                browser.Post(("TreeDeps$sel", employee.IdEmployees.ToString()), ("ASPxDateEditStartDate", "2026-03-01"), ("ASPxDateEditEndDate", "2026-03-05"), ("ASPxButtonReport", "See report"));
                Assert.Contains(">" + employee.Name + "<", browser.Html);
                Assert.Contains("04-03-2026 08:15:00", browser.Html);
                Assert.DoesNotContain("04-03-2026 09:30:00", browser.Html);
            }
        }

        [Fact]
        public void ReportAccessEmployeesTimePairsTheDevicesMovements()
        {
            var logic = Portal.NewLogic();
            var employee = new EmployeeDto { IdEmployees = Guid.NewGuid(), Name = "Times P3 " + Guid.NewGuid().ToString("N"), Number = 4247, RhEmployeeNumber = "4247", Enable = true, IdDepartment = Oids.idDepartment, TypeOfApproval = 0 };
            logic.Database.GenericRepository.Insert(employee);
            Guid door = Guid.NewGuid(), other = Guid.NewGuid();
            string name = "Door " + door.ToString("N").Substring(0, 6);
            var day = new DateTime(2026, 3, 5);
            logic.Database.GenericRepository.Execute("INSERT INTO Devices (IdDevices, Name, Enable) VALUES (@door, @name, 1), (@other, 'Other P3', 1); " +
                "INSERT INTO Moviments (IdMoviments, IdEmployee, Date, Device, IsAccessMoviment) VALUES (@a, @e, @d1, @door, 1), (@b, @e, @d2, @other, 1), (@c, @e, @d3, @door, 1)",
                new { door, other, name, a = Guid.NewGuid(), b = Guid.NewGuid(), c = Guid.NewGuid(), e = employee.IdEmployees, d1 = day.AddHours(8), d2 = day.AddHours(10), d3 = day.AddHours(12.5) });
            using (var browser = Open("ReportAccessEmployeesTime.aspx"))
            {
                string index = System.Text.RegularExpressions.Regex.Match(browser.Html, "listBox\" value=\"(\\d+)\"[^>]*/> " + name).Groups[1].Value;
                browser.Post(("TreeDeps$sel", employee.IdEmployees.ToString()), ("listBox", index), ("ASPxDateEditStartDate", "2026-03-01"), ("ASPxDateEditEndDate", "2026-03-06"), ("ASPxButtonReport", "See report"));
                Assert.Contains(">" + name + "<", browser.Html);
                Assert.Contains("05-03-2026 12:30:00", browser.Html);
                Assert.Contains(">04:30:00<", browser.Html);
            }
        }
    }
}
