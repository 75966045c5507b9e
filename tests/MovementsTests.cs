using System;
using System.Linq;
using System.Text.RegularExpressions;
using time.track.logic;
using time.track.logic.Dtos;
using Xunit;

namespace time.track.tests
{
    [Collection("portal")]
    public class MovementsTests
    {
        static readonly DateTime Day = new DateTime(2026, 2, 3, 9, 0, 0);

        static EmployeeDto NewEmployee(Logic logic)
        {
            var employee = new EmployeeDto { IdEmployees = Guid.NewGuid(), Name = "Mv " + Guid.NewGuid().ToString("N"), Enable = true, IdDepartment = Oids.idDepartment };
            logic.Database.GenericRepository.Insert(employee);
            return employee;
        }

        static MovementDto NewMovement(Logic logic, EmployeeDto employee, DateTime date, Action<MovementDto> set = null)
        {
            var movement = new MovementDto { IdMoviments = Guid.NewGuid(), IdEmployee = employee.IdEmployees, Date = date, Device = Oids.idDevices, Approved = true, ApprovedBySuperior = true, IsTimeMoviment = true };
            set?.Invoke(movement);
            logic.Database.GenericRepository.Insert(movement);
            return movement;
        }

        static WorkResumeDto NewWorkResume(Logic logic, EmployeeDto employee, DateTime day)
        {
            var workResume = new WorkResumeDto { IdWorkResume = Guid.NewGuid(), IdEmployee = employee.IdEmployees, Date = day.Date, StartOfDay = day.Date, EndOfDay = day.Date.AddDays(1).AddSeconds(-1) };
            logic.Database.GenericRepository.Insert(workResume);
            return workResume;
        }

        static string Control(string html, string name) => Regex.Match(html, "name=\"([^\"]*" + Regex.Escape(name) + ")\"").Groups[1].Value;

        [Fact]
        public void DriveHoursOfTheDaysWithDriveMovementsAreApproved()
        {
            var logic = Portal.NewLogic();
            var employee = NewEmployee(logic);
            NewWorkResume(logic, employee, Day);
            var driveDay = NewWorkResume(logic, employee, Day.AddDays(1));
            NewMovement(logic, employee, Day.AddDays(1), m => m.DriveMovement = true);
            var consult = new[] { ("TreeDeps$sel", employee.IdEmployees.ToString()), ("ASPxDateEdit1", "2026-02-01"), ("ASPxDateEdit2", "2026-02-10"), ("ASPxRadioButtonList", "1") };
            using (var browser = new WebSession().LogIn("admin", "admin"))
            {
                browser.Get("time/track/portal/ApproveDriveHours.aspx").Post(consult.Append(("ASPxButtonConsult", "Consult")).ToArray());
                Assert.Contains("04/02/2026", browser.Html);
                Assert.DoesNotContain("03/02/2026", browser.Html);
                browser.Post(consult.Append(("__EVENTTARGET", Control(browser.Html, "$ButtonAprovar"))).ToArray());
                Assert.Contains("$ButtonRecusar", browser.Html);
            }
            Assert.True(logic.Database.GenericRepository.QueryCustom<bool>("SELECT driveHour FROM WorkResume WHERE idWorkResume = @Id", new { Id = driveDay.IdWorkResume }).Single());
        }

        [Fact]
        public void AccessMovementsOfTheIntervalAreReported()
        {
            var logic = Portal.NewLogic();
            var employee = NewEmployee(logic);
            NewMovement(logic, employee, Day, m => m.IsAccessMoviment = true);
            NewMovement(logic, employee, Day.AddHours(8).AddMinutes(2), m => m.IsAccessMoviment = true);
            NewMovement(logic, employee, Day.AddHours(1));
            using (var browser = new WebSession().LogIn("admin", "admin"))
            {
                browser.Get("time/track/ReportAccessMoviments_Index.aspx")
                    .Post(("TreeDeps$sel", employee.IdEmployees.ToString()), ("ASPxDateEdit1", "2026-02-03"), ("ASPxDateEdit2", "2026-02-03"), ("ASPxButtonReport", "Report"));
                Assert.Contains("03-02-2026 09:00", browser.Html);
                Assert.Contains("03-02-2026 17:02", browser.Html);
                Assert.DoesNotContain("03-02-2026 10:00", browser.Html);
            }
        }

        [Theory]
        [InlineData("time/track/portal/ApproveDriveHours.aspx", "ASPxButtonConsult")]
        [InlineData("time/track/ReportAccessMoviments_Index.aspx", "ASPxButtonReport")]
        public void AStartDateAfterTheEndDateIsRefused(string page, string button)
        {
            using (var browser = new WebSession().LogIn("admin", "admin"))
            {
                browser.Get(page).Post(("ASPxDateEdit1", "2026-02-10"), ("ASPxDateEdit2", "2026-02-01"), (button, "Go"));
                Assert.Contains("The start date may not exceed the end date", browser.Html);
            }
        }

        static (string, string)[] MonthOf(EmployeeDto employee) =>
            new[] { ("TreeDeps$sel", employee.IdEmployees.ToString()), ("ASPxComboBoxMonth", "1"), ("ASPxComboBoxYear", (Day.Year - 2010).ToString()) };

        static WebSession Post(WebSession browser, (string, string)[] form, params (string, string)[] more) => browser.Post(form.Concat(more).ToArray());

        [Fact]
        public void MovementsOfTheMonthAreListedAndTheSheetValidated()
        {
            var logic = Portal.NewLogic();
            var employee = NewEmployee(logic);
            var workResume = NewWorkResume(logic, employee, Day);
            var entry = NewMovement(logic, employee, Day.AddMinutes(-107));
            NewMovement(logic, employee, Day.AddHours(7).AddMinutes(47));
            using (var browser = new WebSession().LogIn("admin", "admin"))
            {
                Post(browser.Get("Attendance/EmployeeMovements.aspx"), MonthOf(employee), ("ASPxButtonConsult", "Consult"));
                Assert.Contains(">07:13 (M)<", browser.Html);
                Assert.Contains(">16:47 (M)<", browser.Html);
                Post(browser, MonthOf(employee), ("ASPxButtonValid", "Validate"));
                Assert.Contains("Leaf validated", browser.Html);
                Post(browser, MonthOf(employee), ("__EVENTTARGET", Control(browser.Html, "$r2c0$ImageButtonEditPanel")));
                Assert.Contains("Validated day it is not possible to make changes", browser.Html);
            }
            Assert.True(logic.Database.CheckIfDayIsLocked(employee.IdEmployees, Day));
            Assert.True(logic.Database.GenericRepository.QueryCustom<bool>("SELECT manualyClassified FROM Moviments WHERE idMoviments = @Id", new { Id = entry.IdMoviments }).Single());
        }

        [Fact]
        public void MovementIsAddedForTheEmployeeButNotTwiceInTheSameMinute()
        {
            var logic = Portal.NewLogic();
            var employee = NewEmployee(logic);
            var form = new[] { ("ASPxDateEdit", "2026-02-03"), ("ASPxTimeEdit", "08:30"), ("ASPxComboBoxType", "3"), ("ASPxTextBoxJustification", "forgot card") };
            using (var browser = new WebSession().LogIn("admin", "admin"))
            {
                Post(browser.Get("Attendance/EmployeeMovements.aspx"), MonthOf(employee), ("ASPxButtonNew", "New"));
                Assert.Contains("showPanelAddMovements();", browser.Html);
                Post(browser.Get("time/track_portal/Employees/PanelAddMoviments.aspx"), form, ("ButtonSave", "Save"));
                Assert.Contains("Successfully added movement", browser.Html);
                Post(browser, form, ("ButtonSave", "Save"));
                Assert.Contains("Already have a movement within the grace period", browser.Html);
            }
            var added = logic.Database.GetAllMovementDto().Single(m => m.IdEmployee == employee.IdEmployees);
            Assert.Equal((Day.AddMinutes(-30), Oids.idMovimentsTypeExitWork, "forgot card"), (added.Date, added.MovimentType, added.Justification));
        }

        [Fact]
        public void MovementsOfADayAreTypedAndIgnored()
        {
            var logic = Portal.NewLogic();
            var employee = NewEmployee(logic);
            var first = NewMovement(logic, employee, Day, m => m.MovimentType = Oids.idMovimentsTypeEntryWork);
            var second = NewMovement(logic, employee, Day.AddHours(8), m => m.MovimentType = Oids.idMovimentsTypeEntryWork);
            using (var browser = new WebSession().LogIn("admin", "admin"))
            {
                Post(browser.Get("Attendance/EmployeeMovements.aspx"), MonthOf(employee), ("ASPxButtonConsult", "Consult"));
                Post(browser, MonthOf(employee), ("__EVENTTARGET", Control(browser.Html, "$r2c0$ImageButtonEditPanel")));
                browser.Get("time/track_portal/Employees/PanelEditMoviments.aspx").Post(("ASPxComboBoxType2", "3"), ("ASPxCheckBoxIsTimeMoviment1", "on"), ("ASPxCheckBoxIsTimeMoviment2", "on"), ("ButtonSave", "Save"));
                Assert.Contains("Moves saved successfully", browser.Html);
                browser.Post(("ASPxButtonDelete1", "Delete"));
                Assert.Contains("Moves deleted successfully", browser.Html);
            }
            var movements = logic.Database.GetAllMovementDto().Where(m => m.IdEmployee == employee.IdEmployees).ToDictionary(m => m.IdMoviments);
            Assert.Equal((true, Oids.idMovimentsTypeEntryWork), (movements[first.IdMoviments].Ignored, movements[first.IdMoviments].MovimentType));
            Assert.Equal((false, Oids.idMovimentsTypeExitWork), (movements[second.IdMoviments].Ignored, movements[second.IdMoviments].MovimentType));
        }
    }
}
