/*
 * Exercises the attendance web portal end to end: each test seeds an employee and rows such as
 * movements, work resumes, exceptions or schedules through the logic's repository, drives an
 * ASP.NET page in a logged-in WebSession by replaying form fields, then checks both the returned
 * HTML and the stored rows. Helpers build movements and work resumes around the fixed Day, find a
 * control's full postback name in the HTML, and merge a base form with extra fields. Later posts
 * in a test rely on the page state left by earlier ones, so the order of posts inside each test
 * matters.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using time.track.logic;
using time.track.logic.Dtos;
using Xunit;
using static time.track.tests.Portal;

namespace time.track.tests
{
    /// <summary>
    /// Tests in one xUnit collection do not run in parallel, so these tests share the portal and
    /// its database one at a time.
    /// </summary>
    [Collection("portal")]
    public class MovementsTests
    {
        [Fact]
        public void EmployeeWorkResumeListsTheMonthOfAnEmployee()
        {
            var logic = Portal.NewLogic();
            var employee = NewEmployee(logic);
            // The work resume gives a minimum of eight hours from midnight today, which the page
            // is expected to render as "8:00".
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
        public void ShowExceptionsListsTheEmployeesExceptions()
        {
            var logic = Portal.NewLogic();
            var employee = new EmployeeDto { IdEmployees = Guid.NewGuid(), Name = "Person excepted " + Guid.NewGuid().ToString("N"), Enable = true, IdDepartment = Oids.idDepartment, RhEmployeeNumber = "4402" };
            logic.Database.GenericRepository.Insert(employee);
            // The exception row is written with raw SQL and reuses the same generated id for
            // IdMoviment. The page is expected to show the type's label and the "Badge left at
            // home" comment for the selected one-day range.
            logic.Database.GenericRepository.Execute("INSERT INTO Exceptions (IdException, Day, Month, Year, Date, IdEmployee, IdMoviment, ExceptionType, Priority, Comments, Trated, Ignored) VALUES (@Id, @Day, @Month, @Year, @Date, @IdEmployee, @Id, @Type, 1, 'Badge left at home', 0, 0)",
                new { Id = Guid.NewGuid(), DateTime.Today.Day, DateTime.Today.Month, DateTime.Today.Year, Date = DateTime.Today, IdEmployee = employee.IdEmployees, Type = new Guid("24c92363-f52f-44f1-b8c0-c10a09961cd7") });
            using (var browser = new WebSession())
            {
                browser.LogIn("admin", "admin").Get("ShowExceptions.aspx").Post(("TreeDeps$sel", employee.IdEmployees.ToString()), ("ASPxDateEdit1", DateTime.Today.AddDays(-1).ToString("yyyy-MM-dd")), ("ASPxDateEdit2", DateTime.Today.ToString("yyyy-MM-dd")), ("ASPxButtonConsult", "Consult"));
                Assert.Contains(employee.Name, browser.Html);
                Assert.Contains("Movement in absence", browser.Html);
                Assert.Contains("Badge left at home", browser.Html);
            }
        }

        [Fact]
        public void AddMovementToSelectedEmployees()
        {
            var logic = Portal.NewLogic();
            var employee = new EmployeeDto { IdEmployees = Guid.NewGuid(), Name = "Test " + Guid.NewGuid(), Enable = true, IdDepartment = Oids.idDepartment };
            logic.Database.GenericRepository.Insert(employee);
            // The employee's parameters are saved with mobile movements allowed before the page is
            // opened.
            logic.Core.SaveEmployeeParametersDto(new EmployeeParameterSettings { AllowMobileMovement = true }, employee);
            using (var browser = new WebSession().LogIn("admin", "admin"))
            {
                browser.Get("time/track_portal/Employees/PanelAddMovimentsMultipleEmployees.aspx");
                // Reads the option value whose visible text is "Exit work" from the type combo, so
                // the post does not hard-code that id. If no option matches, the value is an empty
                // string.
                string exitWork = System.Text.RegularExpressions.Regex.Match(browser.Html, "<option value=\"(\\d+)\"[^>]*>\\s*Exit work\\s*<").Groups[1].Value;
                // Date 2026-02-03 and time 09:15 are expected to be stored as one DateTime,
                // 2026-02-03 09:15:00, checked below.
                browser.Post(("TreeDeps$sel", employee.IdEmployees.ToString()), ("ASPxDateEdit", "2026-02-03"), ("ASPxTimeEdit", "09:15"), ("ASPxComboBoxType", exitWork), ("ASPxTextBoxJustification", "Left early"), ("ButtonSave", "Save"));
                Assert.DoesNotContain("Exception", browser.Html);
            }
            Assert.Contains(logic.Database.GetAllMovementDto(), m => m.IdEmployee == employee.IdEmployees && m.Justification == "Left early" && m.Date == new DateTime(2026, 2, 3, 9, 15, 0) && m.MovimentType == Oids.idMovimentsTypeExitWork);
        }

        /// <summary>
        /// Fixed reference time, 2026-02-03 09:00. Every movement in these tests is an offset from
        /// it, so the expected strings can be worked out, e.g. Day.AddHours(8).AddMinutes(2) is
        /// 17:02.
        /// </summary>
        static readonly DateTime Day = new DateTime(2026, 2, 3, 9, 0, 0);

        /// <summary>
        /// Builds a movement that is approved, superior-approved and a time movement by default.
        /// The optional callback runs before the insert, so any override it makes is what gets
        /// stored.
        /// </summary>
        static MovementDto NewMovement(Logic logic, EmployeeDto employee, DateTime date, Action<MovementDto> set = null)
        {
            var movement = new MovementDto { IdMoviments = Guid.NewGuid(), IdEmployee = employee.IdEmployees, Date = date, Device = Oids.idDevices, Approved = true, ApprovedBySuperior = true, IsTimeMoviment = true };
            set?.Invoke(movement);
            logic.Database.GenericRepository.Insert(movement);
            return movement;
        }

        /// <summary>
        /// Creates a work resume that covers the whole calendar day, e.g. 2026-02-03 00:00:00 to
        /// 2026-02-03 23:59:59, because EndOfDay is the next midnight minus one second.
        /// </summary>
        static WorkResumeDto NewWorkResume(Logic logic, EmployeeDto employee, DateTime day)
        {
            var workResume = new WorkResumeDto { IdWorkResume = Guid.NewGuid(), IdEmployee = employee.IdEmployees, Date = day.Date, StartOfDay = day.Date, EndOfDay = day.Date.AddDays(1).AddSeconds(-1) };
            logic.Database.GenericRepository.Insert(workResume);
            return workResume;
        }

        /// <summary>
        /// Returns the full name attribute of the first control whose name ends with the given
        /// suffix, e.g. "...$ButtonAprovar". WebForms postbacks need that full name. The suffix is
        /// escaped because "$" is a regex metacharacter, and the result is empty when nothing
        /// matches.
        /// </summary>
        static string Control(string html, string name) => Regex.Match(html, "name=\"([^\"]*" + Regex.Escape(name) + ")\"").Groups[1].Value;

        [Fact]
        public void DriveHoursOfTheDaysWithDriveMovementsAreApproved()
        {
            var logic = Portal.NewLogic();
            var employee = NewEmployee(logic);
            NewWorkResume(logic, employee, Day);
            var driveDay = NewWorkResume(logic, employee, Day.AddDays(1));
            // Drive movements exist only on 2026-02-04, so the day of 2026-02-03 has a work resume
            // but nothing to approve.
            NewMovement(logic, employee, Day.AddDays(1), m => m.DriveMovement = true);
            NewMovement(logic, employee, Day.AddDays(1).AddHours(3), m => m.DriveMovement = true);
            // These consult fields are re-sent with every post so the page keeps the same employee
            // and the range 2026-02-01 to 2026-02-10.
            var consult = new[] { ("TreeDeps$sel", employee.IdEmployees.ToString()), ("ASPxDateEdit1", "2026-02-01"), ("ASPxDateEdit2", "2026-02-10"), ("ASPxRadioButtonList", "1") };
            using (var browser = new WebSession().LogIn("admin", "admin"))
            {
                browser.Get("time/track/portal/ApproveDriveHours.aspx").Post(consult.Append(("ASPxButtonConsult", "Consult")).ToArray());
                // The date must appear exactly once, so only the drive day is listed and it has a
                // single row.
                Assert.Single(Regex.Matches(browser.Html, "04/02/2026"));
                Assert.DoesNotContain("03/02/2026", browser.Html);
                // Raises the approve button's postback. After approval the row is expected to
                // offer the refuse button instead.
                browser.Post(consult.Append(("__EVENTTARGET", Control(browser.Html, "$ButtonAprovar"))).ToArray());
                Assert.Contains("$ButtonRecusar", browser.Html);
            }
            // Approval is expected to set driveHour on the work resume of the drive day.
            Assert.True(logic.Database.GenericRepository.QueryCustom<bool>("SELECT driveHour FROM WorkResume WHERE idWorkResume = @Id", new { Id = driveDay.IdWorkResume }).Single());
        }

        [Fact]
        public void AccessMovementsOfTheIntervalAreReported()
        {
            var logic = Portal.NewLogic();
            var employee = NewEmployee(logic);
            NewMovement(logic, employee, Day, m => m.IsAccessMoviment = true);
            NewMovement(logic, employee, Day.AddHours(8).AddMinutes(2), m => m.IsAccessMoviment = true);
            // This movement at 10:00 is not an access movement, so the report must leave it out
            // while listing the ones at 09:00 and 17:02.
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

        /// <summary>
        /// Each page and its submit button must reject a range whose start, 2026-02-10, is after
        /// its end, 2026-02-01.
        /// </summary>
        [Theory]
        [InlineData("time/track/portal/ApproveDriveHours.aspx", "ASPxButtonConsult")]
        [InlineData("time/track/ReportAccessMoviments_Index.aspx", "ASPxButtonReport")]
        [InlineData("AllMovements.aspx", "ASPxButtonConsult")]
        public void AStartDateAfterTheEndDateIsRefused(string page, string button)
        {
            using (var browser = new WebSession().LogIn("admin", "admin"))
            {
                browser.Get(page).Post(("ASPxDateEdit1", "2026-02-10"), ("ASPxDateEdit2", "2026-02-01"), (button, "Go"));
                Assert.Contains("The start date may not exceed the end date", browser.Html);
            }
        }

        /// <summary>
        /// Form fields that select the employee and a month and year in the combos. The year value
        /// is the index Day.Year - 2010, i.e. 16 for 2026.
        /// </summary>
        static (string, string)[] MonthOf(EmployeeDto employee) =>
            new[] { ("TreeDeps$sel", employee.IdEmployees.ToString()), ("ASPxComboBoxMonth", "1"), ("ASPxComboBoxYear", (Day.Year - 2010).ToString()) };

        /// <summary>
        /// Sends the base form followed by the extra fields, so each postback repeats the selection
        /// the page needs.
        /// </summary>
        static WebSession Post(WebSession browser, (string, string)[] form, params (string, string)[] more) => browser.Post(form.Concat(more).ToArray());

        [Fact]
        public void MovementsOfTheMonthAreListedAndTheSheetValidated()
        {
            var logic = Portal.NewLogic();
            var employee = NewEmployee(logic);
            var workResume = NewWorkResume(logic, employee, Day);
            // Day minus 107 minutes is 07:13 and Day plus 7h47 is 16:47, the two times asserted in
            // the listing.
            var entry = NewMovement(logic, employee, Day.AddMinutes(-107));
            NewMovement(logic, employee, Day.AddHours(7).AddMinutes(47));
            using (var browser = new WebSession().LogIn("admin", "admin"))
            {
                Post(browser.Get("Attendance/EmployeeMovements.aspx"), MonthOf(employee), ("ASPxButtonConsult", "Consult"));
                Assert.Contains(">07:13 (M)<", browser.Html);
                Assert.Contains(">16:47 (M)<", browser.Html);
                // Validating the sheet locks the day. The edit-panel postback below must then be
                // refused, and the database must report the day as locked.
                Post(browser, MonthOf(employee), ("ASPxButtonValid", "Validate"));
                Assert.Contains("Leaf validated", browser.Html);
                Post(browser, MonthOf(employee), ("__EVENTTARGET", Control(browser.Html, "$r2c0$ImageButtonEditPanel")));
                Assert.Contains("Validated day it is not possible to make changes", browser.Html);
            }
            Assert.True(logic.Database.CheckIfDayIsLocked(employee.IdEmployees, Day));
            // Validation is expected to mark the entry movement as manualyClassified.
            Assert.True(logic.Database.GenericRepository.QueryCustom<bool>("SELECT manualyClassified FROM Moviments WHERE idMoviments = @Id", new { Id = entry.IdMoviments }).Single());
        }

        [Fact]
        public void MovementIsAddedForTheEmployeeButNotTwiceInTheSameMinuteAndOpensInTheEditPanel()
        {
            var logic = Portal.NewLogic();
            var employee = NewEmployee(logic);
            // Type value "3" is expected to store the exit-work type, and 08:30 on 2026-02-03
            // equals Day.AddMinutes(-30), as asserted at the end.
            var form = new[] { ("ASPxDateEdit", "2026-02-03"), ("ASPxTimeEdit", "08:30"), ("ASPxComboBoxType", "3"), ("ASPxTextBoxJustification", "forgot card") };
            using (var browser = new WebSession().LogIn("admin", "admin"))
            {
                Post(browser.Get("Attendance/EmployeeMovements.aspx"), MonthOf(employee), ("ASPxButtonNew", "New"));
                Assert.Contains("showPanelAddMovements();", browser.Html);
                Post(browser.Get("time/track_portal/Employees/PanelAddMoviments.aspx"), form, ("ButtonSave", "Save"));
                Assert.Contains("Successfully added movement", browser.Html);
                // Posting the same date and minute again must be refused within the grace period,
                // which is why exactly one movement exists afterwards.
                Post(browser, form, ("ButtonSave", "Save"));
                Assert.Contains("Already have a movement within the grace period", browser.Html);
                Post(browser.Get("Attendance/EmployeeMovements.aspx"), MonthOf(employee), ("ASPxButtonConsult", "Consult"));
                // Opens the edit panel for the first listed day. The panel page is then expected
                // to prefill the justification.
                Post(browser, MonthOf(employee), ("__EVENTTARGET", Control(browser.Html, "$r2c0$ImageButtonEditPanel")));
                Assert.Contains("value=\"forgot card\"", browser.Get("time/track_portal/Employees/PanelEditMoviments.aspx").Html);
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
                // Sets the second movement's type to "3" and keeps both checked as time movements.
                // The first stays an entry, as asserted below.
                browser.Get("time/track_portal/Employees/PanelEditMoviments.aspx").Post(("ASPxComboBoxType2", "3"), ("ASPxCheckBoxIsTimeMoviment1", "on"), ("ASPxCheckBoxIsTimeMoviment2", "on"), ("ButtonSave", "Save"));
                Assert.Contains("Moves saved successfully", browser.Html);
                // Deleting the first movement marks it Ignored rather than removing the row, so it
                // can still be looked up by id.
                browser.Post(("ASPxButtonDelete1", "Delete"));
                Assert.Contains("Moves deleted successfully", browser.Html);
            }
            var movements = logic.Database.GetAllMovementDto().Where(m => m.IdEmployee == employee.IdEmployees).ToDictionary(m => m.IdMoviments);
            Assert.Equal((true, Oids.idMovimentsTypeEntryWork), (movements[first.IdMoviments].Ignored, movements[first.IdMoviments].MovimentType));
            Assert.Equal((false, Oids.idMovimentsTypeExitWork), (movements[second.IdMoviments].Ignored, movements[second.IdMoviments].MovimentType));
        }

        [Fact]
        public void PendingMovementsAreApprovedAndRejectedByTheSuperior()
        {
            var logic = Portal.NewLogic();
            var employee = NewEmployee(logic);
            var entry = NewMovement(logic, employee, Day, m => m.Approved = false);
            var exit = NewMovement(logic, employee, Day.AddHours(9), m => m.Approved = false);
            var form = new[] { ("TreeDeps$sel", employee.IdEmployees.ToString()) };
            using (var browser = new WebSession().LogIn("admin", "admin"))
            {
                // Both movements start unapproved. The exit at 09:00 plus nine hours is listed as
                // 18:00.
                Post(browser.Get("Employees/ApproveMoviments.aspx"), form, ("ASPxButton2", "Consult"));
                Assert.Contains("03-02-2026 18:00", browser.Html);
                // Control returns the first matching button, so the first pending row is approved.
                // After that the next first row, the exit, is refused.
                Post(browser, form, (Control(browser.Html, "ASPxButtonApprove"), "Approve"));
                Post(browser, form, (Control(browser.Html, "ASPxButtonRefuse"), "Refuse"));
                // Once neither movement is pending, the page shows its empty-result message.
                Assert.Contains("No data for employees selected", browser.Html);
            }
            var movements = logic.Database.GetAllMovementDto().Where(m => m.IdEmployee == employee.IdEmployees).ToDictionary(m => m.IdMoviments);
            Assert.Equal((true, false), (movements[entry.IdMoviments].Approved, movements[entry.IdMoviments].Ignored));
            Assert.Equal((false, true), (movements[exit.IdMoviments].Approved, movements[exit.IdMoviments].Ignored));
        }

        [Fact]
        public void AllMovementsOfThePeriodAreListedAndOneDeleted()
        {
            var logic = Portal.NewLogic();
            var employee = NewEmployee(logic);
            var first = NewMovement(logic, employee, Day);
            NewMovement(logic, employee, Day.AddHours(8).AddMinutes(9));
            var form = new[] { ("TreeDeps$sel", employee.IdEmployees.ToString()), ("ASPxDateEdit1", "2026-02-01"), ("ASPxDateEdit2", "2026-02-28") };
            using (var browser = new WebSession().LogIn("admin", "admin"))
            {
                Post(browser.Get("AllMovements.aspx"), form, ("ASPxButtonConsult", "Consult"));
                Assert.Contains("03-02-2026 09:00", browser.Html);
                // Fires the grid's delete command for row 0, the 09:00 movement. The 17:09 one
                // must remain listed, and the deleted one stays stored but Ignored.
                Post(browser, form, ("__EVENTTARGET", "ctl00$MainContent$ASPxGridView1"), ("__EVENTARGUMENT", "DELETE|0"));
                Assert.DoesNotContain("03-02-2026 09:00", browser.Html);
                Assert.Contains("03-02-2026 17:09", browser.Html);
            }
            Assert.True(logic.Database.GetAllMovementDto().Single(m => m.IdMoviments == first.IdMoviments).Ignored);
        }

        [Fact]
        public void PendingMovementsAreApprovedAndRejectedByTheAdministrator()
        {
            var logic = Portal.NewLogic();
            var employee = NewEmployee(logic);
            var entry = NewMovement(logic, employee, Day, m => m.Approved = false);
            // The entry lacks ordinary approval and the exit lacks superior approval, so both are
            // pending for the administrator.
            var exit = NewMovement(logic, employee, Day.AddHours(9), m => m.ApprovedBySuperior = false);
            var form = new[] { ("TreeDeps$sel", employee.IdEmployees.ToString()) };
            using (var browser = new WebSession().LogIn("admin", "admin"))
            {
                Post(browser.Get("ApproveMovimentsAdmin.aspx"), form, ("ASPxButton2", "Consult"));
                // Admin approval is expected to set both approval flags on the entry and remove it
                // from the list.
                Post(browser, form, ("__EVENTTARGET", Control(browser.Html, "$ButtonAprovar")));
                Assert.DoesNotContain("03-02-2026 09:00", browser.Html);
                // The exit is chosen through the grid's selection field and deleted, which marks
                // it Ignored.
                Post(browser, form, ("ASPxGridView1$sel", exit.IdMoviments.ToString()), ("ASPxButtonDeleteSelected", "Delete"));
                Assert.Contains("No data for employees selected", browser.Html);
            }
            var movements = logic.Database.GetAllMovementDto().Where(m => m.IdEmployee == employee.IdEmployees).ToDictionary(m => m.IdMoviments);
            Assert.Equal((true, true, false), (movements[entry.IdMoviments].Approved, movements[entry.IdMoviments].ApprovedBySuperior, movements[entry.IdMoviments].Ignored));
            Assert.True(movements[exit.IdMoviments].Ignored);
        }

        [Theory]
        [InlineData("Employees/ApproveMoviments.aspx")]
        [InlineData("ApproveMovimentsAdmin.aspx")]
        public void AConsultWithoutEmployeesIsRefused(string page)
        {
            // No employee is selected in the tree, so the consult must be rejected.
            using (var browser = new WebSession().LogIn("admin", "admin"))
                Assert.Contains("You must select at least one employee", browser.Get(page).Post(("ASPxButton2", "Consult")).Html);
        }

        [Fact]
        public void RecalculationOfARangeLeavesValidatedDaysOut()
        {
            var logic = Portal.NewLogic();
            var employee = NewEmployee(logic);
            // Closing the work resume for Day makes it a validated day that recalculation must
            // skip.
            logic.Database.GenericRepository.Execute("UPDATE WorkResume SET closed = 1 WHERE idWorkResume = @Id", new { Id = NewWorkResume(logic, employee, Day).IdWorkResume });
            // Recalculates from the day before to the day after. Only those two dates should get
            // recalc requests, and IgnoredRecalc should report that a day was left out.
            logic.Core.RecalcData(null, employee.IdEmployees.ToString(), Day.AddDays(-1), Day.AddDays(1));
            var days = logic.Database.GenericRepository.QueryCustom<DateTime>("SELECT date FROM RecalcRequests WHERE idEmployee = @Id ORDER BY date", new { Id = employee.IdEmployees });
            Assert.Equal(new[] { Day.Date.AddDays(-1), Day.Date.AddDays(1) }, days);
            Assert.True(logic.Core.IgnoredRecalc);
        }

        [Fact]
        public void DescendantsAreCountedByLevelsBelowTheSuperior()
        {
            var logic = Portal.NewLogic();
            // Builds a chain of three employees where each one is the superior of the next.
            var chain = Enumerable.Range(0, 3).Select(_ => NewEmployee(logic)).ToList();
            for (int i = 1; i < chain.Count; i++)
                logic.Database.GenericRepository.Insert(new EmployeeSuperiorDto { IdEmployeesSuperiors = Guid.NewGuid(), IdEmployees = chain[i].IdEmployees, IdEmployeesSuperior = chain[i - 1].IdEmployees });
            var levels = logic.DbMethods.GetEmployeeDescendants(chain[0].IdEmployees.ToString()).Rows.Cast<System.Data.DataRow>().ToDictionary(r => (Guid)r["idEmployees"], r => (int)r["level"]);
            // Below chain[0], the direct subordinate is expected at level 1 and the subordinate's
            // subordinate at level 2.
            Assert.Equal(new[] { 1, 2 }, new[] { levels[chain[1].IdEmployees], levels[chain[2].IdEmployees] });
        }

        [Fact]
        public void ARejectedMovementBeforeTheScheduleIsReplacedAtTheEntryHour()
        {
            var logic = Portal.NewLogic();
            var employee = NewEmployee(logic);
            logic.Core.SaveEmployeeParametersDto(new EmployeeParameterSettings { RejectedMovementsOutsideScheduleCreateMovementOnSchedule = true }, employee);
            // Schedule times are offsets from the minimum date, so only their time of day matters:
            // entry 09:00, exit 18:00.
            var hour = SharedUtils.GetMinimunDate();
            var schedule = new ScheduleDto { Name = "Mv", EntryHour = hour.AddHours(9), ExitHour = hour.AddHours(18), StartEntryHour = hour.AddHours(8), StopExitHour = hour.AddHours(19), HourToChangeDay = hour.AddHours(4) };
            logic.Database.GenericRepository.Insert(schedule);
            // The schedule is stored in the database and also added to the logic's in-memory
            // schedule list, so lookups through either source find it.
            logic.AuxiliarTables.Schedules.Add(schedule);
            logic.Database.GenericRepository.Insert(new AiScheduleDto { IdEmployee = employee.IdEmployees, IdSchedule = schedule.IdSchedules, Date = Day.Date });
            // A rejected movement at 07:00, two hours before the scheduled entry.
            var early = NewMovement(logic, employee, Day.AddHours(-2), m => m.Ignored = true);
            logic.Core.CheckRejectedMovementsOutsideScheduleCreateMovementOnSchedule(employee.IdEmployees, early.IdMoviments, new[] { early }.ToList());
            // With the parameter enabled, the check is expected to create an approved, non-ignored
            // movement at the 09:00 entry hour.
            Assert.Contains(logic.Database.GetAllMovementDto(), m => m.IdEmployee == employee.IdEmployees && m.Date == Day && m.Approved && !m.Ignored);
        }
    }
}
