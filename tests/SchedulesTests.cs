/*
 * Exercises the scheduling, planning and report pages of the running portal, plus the logic and
 * report classes behind them. Each test seeds rows through a Logic from Portal.NewLogic, drives
 * the pages with a WebSession logged in through Portal's helpers, and then checks the returned
 * HTML or reads the rows back through a fresh Logic. Pages that stop at the module check are tried
 * through the report classes and database calls they use. Since every test shares one site and one
 * database, seeded rows get GUID-based names or ids, so one test's data does not match another's
 * assertions. Private helpers build recurring data: plans with a break, work-resume days and the
 * report tables.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using time.track.logic;
using time.track.logic.Dtos;
using Xunit;
using static time.track.tests.Portal;

namespace time.track.tests
{
    /// <summary>
    /// Joins the "portal" collection, so these tests share the one Portal fixture: the site is
    /// started once before them and stopped after them, and xUnit runs this collection's tests one
    /// at a time.
    /// </summary>
    [Collection("portal")]
    public class SchedulesTests
    {
        /// <summary>The grid shows ten rows a page by name: the plan's name sorts first.</summary>
        [Fact]
        public void ScheduleListShowsAndDeletesADailyPlan()
        {
            // The "0 " prefix makes the plan sort ahead of the other names, so it lands on the
            // grid's first page of ten rows, which is the only page the GET returns.
            string name = "0 Plan " + Guid.NewGuid().ToString("N").Substring(0, 6);
            // The plan is added straight through the database layer, so the page has to pick it up
            // from the database rather than from anything the browser posted.
            Portal.NewLogic().Database.AddScheduleDto(new ScheduleDto { Name = name, Abbreviation = "DP" });
            using (var browser = Admin())
            {
                browser.Get("Schedules/ScheduleList.aspx");
                // Finds the row index in the grid's DELETE callback that sits in the same table
                // row as the plan's name. The tempered pattern stops the match at the row's
                // closing tag, and &#39; is the quote as the HTML encodes it. If there is no such
                // row, the capture is empty, which the next assertion catches.
                string row = Regex.Match(browser.Html, "DELETE\\|(\\d+)&#39;(?:(?!</tr>).)*?" + name, RegexOptions.Singleline).Groups[1].Value;
                Assert.NotEqual("", row);
                // Posts back as the grid's delete command for that row, with the hidden fields of
                // the list page, as a click on the row's delete link would.
                browser.Post(("__EVENTTARGET", "ctl00$MainContent$ASPxGridView1"), ("__EVENTARGUMENT", "DELETE|" + row));
                Assert.DoesNotContain(name, browser.Html);
                // A fresh Logic is used for the check, so it reads what was written rather than
                // anything cached in the Logic that seeded the row.
                Assert.DoesNotContain(Portal.NewLogic().Database.GetAllScheduleDto(), s => s.Name == name);
            }
        }

        [Fact]
        public void ScheduleDetailsAddsADailyPlan()
        {
            // Admin() returns a session already logged in as admin, so the GET below opens the
            // page with an empty form for a new plan.
            using (var browser = Admin())
            {
                // Each input is matched by the end of its field name, so the ASP.NET prefixes need
                // not be known; the hidden fields from the GET go along with it.
                browser.Get("Schedules/ScheduleDetails.aspx").Post(("ASPxTextBoxName", "Plan new"), ("ASPxTextBoxAbrev", "PN"), ("ASPxTimeEditEntryHour", "08:00"), ("ASPxTimeEditExitHour", "17:00"), ("ButtonSave", "Save"));
                Assert.Contains("Daily plan successfully added", browser.Html);
                Assert.Contains(Portal.NewLogic().Database.GetAllScheduleDto(), s => s.Name == "Plan new");
            }
        }

        // A user with the create function but not the update one is warned on opening a plan, and the save posted back after it changes nothing.
        [Fact]
        public void ScheduleDetailsSaveChangesNoPlanWithoutTheUpdateFunction()
        {
            // Builds, through raw SQL, a role whose only function is schedule creation and a user
            // in that role. The user's page requests then meet the create right without the update
            // right.
            var logic = Portal.NewLogic();
            var repository = logic.Database.GenericRepository;
            var plan = new ScheduleDto { Name = "Plan kept", Abbreviation = "PK", AvailableToAllDepartments = true, Enabled = true };
            logic.Database.AddScheduleDto(plan);
            Guid role = Guid.NewGuid();
            // OnlyIsDataBool is false here, so only the function list limits this role, not the
            // own-data rule.
            repository.Execute("INSERT INTO Roles (IdRoles, Name, OnlyIsDataBool) VALUES (@role, 'Create only', @own)", new { role, own = false });
            repository.Execute("INSERT INTO FunctionsRoles (IdFunctionsRoles, IdFunctions, IdRoles) VALUES (@id, @function, @role)", new { id = Guid.NewGuid(), function = Oids.idFunctionstimetrackPortalSchedulesCreate, role });
            var user = new UserDto { Username = "u" + Guid.NewGuid().ToString("N").Substring(0, 12), Password = SharedUtils.GetMd5Hash("pw5"), IdEmployees = NewEmployee(logic).IdEmployees };
            repository.Insert(user);
            repository.Execute("INSERT INTO UsersRoles (IdUsersRoles, IdUsers, IdRoles) VALUES (@id, @user, @role)", new { id = Guid.NewGuid(), user = user.IdUsers, role });
            // The page is opened first with no id (creation, which the role allows) and then for
            // the existing plan, which needs the update function the role lacks; the warning is
            // expected on the second GET.
            using (var browser = new WebSession().LogIn(user.Username, "pw5").Get("Schedules/ScheduleDetails.aspx").Get("Schedules/ScheduleDetails.aspx?idSchedule=" + plan.IdSchedules))
            {
                Assert.Contains("You are not allowed to access this page", browser.Html);
                // The save is posted back from the warned page with new values; the check after
                // the using block reads the plan again to prove the name was kept.
                browser.Post(("ASPxTextBoxName", "Plan changed"), ("ASPxTextBoxAbrev", "PC"), ("ASPxTimeEditEntryHour", "08:00"), ("ASPxTimeEditExitHour", "17:00"), ("ButtonSave", "Save"));
            }
            Assert.Equal("Plan kept", Portal.NewLogic().Database.GetAllScheduleDto().Single(s => s.IdSchedules == plan.IdSchedules).Name);
        }

        // Behind the sequential scales check: ScheduleSequenceDetails saves a sequence and its days in order, ScheduleSequenceList lists and deletes it.
        [Fact]
        public void ScheduleSequenceIsSavedWithItsDaysInOrder()
        {
            // Works on the database layer alone: two schedules, a two-day sequence and its
            // elements. Nothing here goes through a page.
            var database = Portal.NewLogic().Database;
            var early = new ScheduleDto { Name = "Early", Abbreviation = "E" };
            var late = new ScheduleDto { Name = "Late", Abbreviation = "L" };
            database.AddScheduleDto(early);
            database.AddScheduleDto(late);
            var sequence = new ScheduleSequenceDto { Code = "SQ30", Name = "Sequence " + Guid.NewGuid().ToString("N"), NumberDays = 2, Enable = true };
            Assert.True(database.AddScheduleSequenceDto(sequence));
            // The elements are added in reverse of their Number, so the ordered assertion below
            // shows the query sorts by Number and not by insertion. For example, Late (2) is added
            // before Early (1), yet the list reads Early, Late.
            database.AddSsElementDto(new SsElementDto { IdScheduleSequence = sequence.IdScheduleSequence, IdSchedule = late.IdSchedules, Number = 2 });
            database.AddSsElementDto(new SsElementDto { IdScheduleSequence = sequence.IdScheduleSequence, IdSchedule = early.IdSchedules, Number = 1 });
            Assert.Equal(new[] { "Early", "Late" }, database.GetSsElementWithScheduleDtoByScheduleSequence(sequence.IdScheduleSequence).Select(e => e.Schedule.Name));
            Assert.Contains(database.GetAllScheduleSequenceDto(), q => q.Name == sequence.Name);
            // Deleting returns true and the sequence no longer appears in the full list; its
            // elements are not checked after the delete.
            Assert.True(database.DeleteScheduleSequenceDto(sequence.IdScheduleSequence));
            Assert.DoesNotContain(database.GetAllScheduleSequenceDto(), q => q.Name == sequence.Name);
        }

        // Behind the service check: ServiceDetails saves a service with its employees and takes one out.
        [Fact]
        public void ServiceIsSavedWithItsEmployees()
        {
            var logic = Portal.NewLogic();
            // Two employees from Portal.NewEmployee, with the default typeOfApproval of 0, so both
            // are enabled and in Oids.idDepartment.
            EmployeeDto first = NewEmployee(logic), second = NewEmployee(logic);
            // Every date field of the service is given today, so none of them is left at the
            // DateTime default when the row is written.
            var service = new CloudServiceDto { Name = "Service saved", Active = 1, Date = DateTime.Today, NextRun = DateTime.Today, RepeatDurationDateTime = DateTime.Today, TimeDateTime = DateTime.Today, TimeToRepeatDateTime = DateTime.Today };
            Assert.True(logic.Database.AddCloudServiceDto(service));
            foreach (var employee in new[] { first, second })
                logic.Database.AddCloudServiceEmployeeDto(new CloudServiceEmployeeDto { IdCloudService = service.IdCloudService, IdEmployees = employee.IdEmployees });
            var stored = logic.Database.GetCloudServiceEmployeeListDtoByCloudService(service.IdCloudService);
            // The first employee's link is deleted by its own link id, found in the stored list;
            // the list read again must then hold only the second employee.
            Assert.True(logic.Database.DeleteCloudServiceEmployeeDto(stored.Single(x => x.IdEmployees == first.IdEmployees).IdCloudServiceEmployees));
            Assert.Equal(second.IdEmployees, logic.Database.GetCloudServiceEmployeeListDtoByCloudService(service.IdCloudService).Single().IdEmployees);
            Assert.Equal("Service saved", logic.Database.GetCloudServiceDto(service.IdCloudService).Name);
        }

        // Behind the AI schedules check: AiScheduleList consults the employees' planned days in the range, then updates and deletes one.
        [Fact]
        public void AiSchedulesOfTheRangeAreListedUpdatedAndDeleted()
        {
            var logic = Portal.NewLogic();
            EmployeeDto employee = NewEmployee(logic);
            // Two planned days are added, on the 1st and the 6th; the consult range runs from the
            // 1st to the 3rd, so Single() proves the day outside the range is left out.
            var day = new DateTime(2026, 6, 1);
            var plan = new AiScheduleDto { IdEmployee = employee.IdEmployees, IdSchedule = Oids.idSchedules, Date = day };
            Assert.True(logic.Database.AddAiScheduleDto(plan));
            logic.Database.AddAiScheduleDto(new AiScheduleDto { IdEmployee = employee.IdEmployees, IdSchedule = Oids.idSchedules, Date = day.AddDays(5) });
            var ids = new System.Collections.Generic.List<Guid> { employee.IdEmployees };
            var listed = logic.Database.GetAiSchedulesByEmployee(ids, day, day.AddDays(2)).Single();
            // The row read back is flagged manual and saved; reading the range again shows the
            // flag was stored.
            listed.IsManual = true;
            Assert.True(logic.Database.UpdateAiScheduleDto(listed));
            Assert.True(logic.Database.GetAiSchedulesByEmployee(ids, day, day.AddDays(2)).Single().IsManual);
            // Deletes by the id held in plan after AddAiScheduleDto; with that row gone, the same
            // range comes back empty, because the 6th still lies outside it.
            Assert.True(logic.Database.DeleteAiScheduleDto(plan.Id));
            Assert.Empty(logic.Database.GetAiSchedulesByEmployee(ids, day, day.AddDays(2)));
        }

        // Behind the scales check: ReportEmployeesScheduleMonth and ReportEmployeesScheduleYear build their data with the planned schedule on its day, and their reports list the employee.
        [Fact]
        public void ScaleReportsShowThePlannedScheduleOnItsDay()
        {
            var logic = Portal.NewLogic();
            EmployeeDto employee = NewEmployee(logic);
            // Entry and exit hours sit on 1900-01-01, so only the time of day carries meaning.
            var schedule = new ScheduleDto { Name = "Plan scaled", Abbreviation = "X3", EntryHour = new DateTime(1900, 1, 1, 9, 0, 0), ExitHour = new DateTime(1900, 1, 1, 17, 0, 0) };
            logic.Database.AddScheduleDto(schedule);
            // NewLogic loaded the auxiliary tables before this schedule existed, so it is added to
            // the loaded Schedules list as well as to the database.
            logic.AuxiliarTables.Schedules.Add(schedule);
            logic.Database.AddAiScheduleDto(new AiScheduleDto { IdEmployee = employee.IdEmployees, IdSchedule = schedule.IdSchedules, Date = new DateTime(2026, 7, 15) });
            var list = new System.Collections.Generic.List<EmployeeReportDto> { new EmployeeReportDto { IdEmployees = employee.IdEmployees, Name = employee.Name, IdDepartment = Oids.idDepartment } };
            // Builds the July month data for the one employee; day 15 must carry the schedule's
            // abbreviation, X3, as its value.
            var month = logic.ReportsManager.Schedule.GetScheduleByMonthReport(list, 2026, 7, false);
            Assert.Equal("X3", month.Employees.Single().Days.Single(d => d.Day == 15).Value);
            var year = logic.ReportsManager.Schedule.GetScheduleByYearReport(list, 2026, false);
            // The year data holds one entry per employee and month, so the July entry is picked by
            // Month before day 15 is read.
            Assert.Equal("X3", year.Employees.Single(e => e.Month == 7).Days.Single(d => d.Day == 15).Value);
            // The XtraReport classes are made with a Logic whose EmployeeDetails holds the admin
            // user read from the database.
            logic.EmployeeDetails = new EmployeeDetailsDto { User = logic.Database.GetUserDto(null, "admin", "admin") };
            var monthReport = new EmployeesMonthlySchedulesXtraReport(logic);
            monthReport.AddData(month, true);
            var yearReport = new EmployeesYearSchedulesXtraReport(logic);
            yearReport.AddData(year, true);
            // Both reports are exported to XLSX in memory and read back with ClosedXML; the test
            // passes when some used cell of the first sheet holds the employee's name.
            foreach (DevExpress.XtraReports.UI.XtraReport report in new DevExpress.XtraReports.UI.XtraReport[] { monthReport, yearReport })
                using (var file = new System.IO.MemoryStream())
                {
                    report.ExportToXlsx(file);
                    // The stream is rewound after the export so that XLWorkbook reads it from the
                    // start.
                    file.Position = 0;
                    Assert.Contains(new ClosedXML.Excel.XLWorkbook(file).Worksheet(1).CellsUsed(), c => c.GetString() == employee.Name);
                }
        }

        [Fact]
        public void ScheduleDetailsEditsAPlanWithABreakInPlace()
        {
            string name = "Plan " + Guid.NewGuid().ToString("N").Substring(0, 8);
            // The grid's full UniqueID, used as __EVENTTARGET to raise its NEW and UPDATE
            // commands, as its callbacks would.
            const string Grid = "ctl00$MainContent$ASPxGridView1";
            using (var browser = Admin())
            {
                // NEW opens an insert row in the breaks grid of a plan not yet saved. The next
                // post fills its editors, ed1 and ed2 (12:00 to 13:00), and sends UPDATE, so the
                // break is held by the page before the plan is saved.
                browser.Get("Schedules/ScheduleDetails.aspx").Post(("__EVENTTARGET", Grid), ("__EVENTARGUMENT", "NEW"));
                browser.Post(("ASPxGridView1$ed1", "12:00"), ("ASPxGridView1$ed2", "13:00"), ("__EVENTTARGET", Grid), ("__EVENTARGUMENT", "UPDATE"));
                // Saving now adds the plan with the break held by the page; the plan is then found
                // by its unique name.
                browser.Post(("ASPxTextBoxName", name), ("ASPxTextBoxAbrev", "PB"), ("ASPxTimeEditEntryHour", "08:00"), ("ASPxTimeEditExitHour", "17:00"), ("ButtonSave", "Save"));
                var plan = Portal.NewLogic().Database.GetAllScheduleDto().Single(s => s.Name == name);
                browser.Get("Schedules/ScheduleDetails.aspx?idSchedule=" + plan.IdSchedules);
                // The form's action must keep the idSchedule query, so later postbacks stay on
                // this plan rather than turning into a new one.
                Assert.Contains("action=\"/Schedules/ScheduleDetails.aspx?idSchedule=" + plan.IdSchedules + "\"", browser.Html);
                // Takes the numeric value of the Red option in the colour combo by its visible
                // text, so the test does not depend on where Red sits in the list.
                string red = Regex.Match(browser.Html, "<option value=\"(\\d+)\">\\s*Red\\s*<").Groups[1].Value;
                // Only the name and colour are posted; the other fields, including the breaks,
                // come from what the page itself holds.
                browser.Post(("ASPxTextBoxName", name + " edited"), ("ASPxComboBoxColor", red), ("ButtonSave", "Save"));
                Assert.Contains("Daily plan changed successfully", browser.Html);
                var edited = Portal.NewLogic().Database.GetAllScheduleDto().Single(s => s.IdSchedules == plan.IdSchedules);
                Assert.Equal(name + " edited", edited.Name);
                Assert.Equal("Red", edited.Color);
                // The edit save must leave the single break from the first save, with no second
                // copy.
                Assert.Single(Portal.NewLogic().Database.GetBreakListDtoBySchedule(plan.IdSchedules));
            }
        }

        /// <summary>A plan available to all departments, unticked and given a department: the save, made twice, links that department once.</summary>
        [Fact]
        public void ScheduleDetailsLinksTheDepartmentChosenForAPlanThatWasForAll()
        {
            // NewPlan gives a fresh, enabled plan; it is flagged available to all departments
            // before it is stored.
            var plan = NewPlan();
            plan.AvailableToAllDepartments = true;
            Portal.NewLogic().Database.AddScheduleDto(plan);
            using (var browser = Admin().Get("Schedules/ScheduleDetails.aspx?idSchedule=" + plan.IdSchedules))
            {
                // A null value drops the checkbox from the post, as an unticked box; the
                // department is chosen in the tree, and the save should link the plan to it.
                browser.Post(("ASPxCheckBoxAvailableToAll", null), ("TreeDeps$sel", Oids.idDepartment.ToString()), ("ButtonSave", "Save"));
                Assert.Contains("Daily plan changed successfully", browser.Html);
                // The same save is posted again from the returned page. The single link asserted
                // below shows the second save neither adds a duplicate nor fails.
                browser.Post(("ASPxCheckBoxAvailableToAll", null), ("TreeDeps$sel", Oids.idDepartment.ToString()), ("ButtonSave", "Save"));
            }
            Assert.Equal(Oids.idDepartment, Assert.Single(Portal.NewLogic().Database.GetDepartmentListDtoBySchedule(plan.IdSchedules)).IdDepartment);
        }

        /// <summary>Opens a plan the test makes (linked to no department, so the admin's list has it) and adds a break through the grid.</summary>
        static WebSession PlanWithANewBreak(ScheduleDto plan)
        {
            const string Grid = "ctl00$MainContent$ASPxGridView1";
            // Stored with no department link; per the summary, that is what puts it in the admin's
            // list for the page.
            Portal.NewLogic().Database.AddScheduleDto(plan);
            var browser = Admin().Get("Schedules/ScheduleDetails.aspx?idSchedule=" + plan.IdSchedules);
            // The same NEW and UPDATE postbacks as in the edit test add one 12:00 to 13:00 break
            // to the open plan. The returned session is still open, so the caller disposes it.
            browser.Post(("__EVENTTARGET", Grid), ("__EVENTARGUMENT", "NEW"));
            return browser.Post(("ASPxGridView1$ed1", "12:00"), ("ASPxGridView1$ed2", "13:00"), ("__EVENTTARGET", Grid), ("__EVENTARGUMENT", "UPDATE"));
        }

        /// <summary>
        /// A fresh, enabled plan with a random name, entry at 08:00 and exit at 17:00, dated
        /// 1900-01-01 so only the time counts; it is not stored yet.
        /// </summary>
        static ScheduleDto NewPlan() => new ScheduleDto { Name = "Plan " + Guid.NewGuid().ToString("N").Substring(0, 8), Abbreviation = "PB", Enabled = true,
            EntryHour = new DateTime(1900, 1, 1, 8, 0, 0), ExitHour = new DateTime(1900, 1, 1, 17, 0, 0) };

        [Fact]
        public void ScheduleDetailsSavedTwiceKeepsOneBreak()
        {
            var plan = NewPlan();
            using (var browser = PlanWithANewBreak(plan))
            {
                // Saves twice from the same page state; the break list read afterwards must still
                // hold exactly one break.
                browser.Post(("ButtonSave", "Save"));
                Assert.Contains("Daily plan changed successfully", browser.Post(("ButtonSave", "Save")).Html);
            }
            Assert.Single(Portal.NewLogic().Database.GetBreakListDtoBySchedule(plan.IdSchedules));
        }

        [Fact]
        public void ScheduleDetailsDoesNotSaveABreakDeletedBeforeTheSave()
        {
            var plan = NewPlan();
            using (var browser = PlanWithANewBreak(plan))
            {
                // DELETE|0 removes the grid's first row, the one break just added, before any
                // save; the save must then write no break.
                browser.Post(("__EVENTTARGET", "ctl00$MainContent$ASPxGridView1"), ("__EVENTARGUMENT", "DELETE|0"));
                Assert.Contains("Daily plan changed successfully", browser.Post(("ButtonSave", "Save")).Html);
            }
            Assert.Empty(Portal.NewLogic().Database.GetBreakListDtoBySchedule(plan.IdSchedules));
        }

        [Fact]
        public void ShowSchedulesEmployesOffersTheEnabledPlans()
        {
            // An enabled plan with a fresh id; the page is only expected to show its name.
            var plan = new ScheduleDto { IdSchedules = Guid.NewGuid(), Name = "Plan shown", Abbreviation = "PS", Enabled = true };
            Portal.NewLogic().Database.AddScheduleDto(plan);
            using (var browser = Admin())
            {
                browser.Get("Schedules/ShowSchedulesEmployes.aspx");
                Assert.Contains("Plan shown", browser.Html);
            }
        }

        [Fact]
        public void SchedulesChangesListShowsAChange()
        {
            var logic = Portal.NewLogic();
            // Inserted through the generic repository, so none of NewEmployee's defaults apply;
            // the name is what the list is searched for.
            var employee = new EmployeeDto { IdEmployees = Guid.NewGuid(), Name = "Emp changed", Enable = true, IdDepartment = Oids.idDepartment };
            logic.Database.GenericRepository.Insert(employee);
            // Any existing schedule serves as both the before and the after plan, since the list
            // is only checked for the employee's name.
            Guid plan = logic.Database.GetAllScheduleDto()[0].IdSchedules, change = Guid.NewGuid();
            // The change is dated today at noon, so the one-day range posted below, today to
            // today, takes it in.
            logic.Database.GenericRepository.Execute("INSERT INTO SchedulesChanges (IdSchedulesChange, Date, IdEmployee, Status, idScheduleBefore, idScheduleAfter) VALUES (@change, @date, @employee, 0, @plan, @plan)",
                new { change, date = DateTime.Today.AddHours(12), employee = employee.IdEmployees, plan });
            using (var browser = Admin())
            {
                string day = DateTime.Today.ToString("yyyy-MM-dd");
                browser.Get("Schedules/SchedulesChangesList.aspx").Post(("TreeDeps$sel", employee.IdEmployees.ToString()), ("ASPxDateEditStartDate", day), ("ASPxDateEditEndDate", day), ("ASPxButtonConsult", "Consult"));
                Assert.Contains("Emp changed", browser.Html);
            }
        }

        [Fact]
        public void HoursPerMonthShowsTheEmployeesExpectedHours()
        {
            // Number and RhEmployeeNumber are both 5151; the employee is found in the tree by id.
            var employee = new EmployeeDto { IdEmployees = Guid.NewGuid(), Name = "Hours expected", Number = 5151, RhEmployeeNumber = "5151", Enable = true, IdDepartment = Oids.idDepartment, TypeOfApproval = 0 };
            Portal.NewLogic().Database.GenericRepository.Insert(employee);
            using (var browser = Admin())
            {
                // The year and month are posted as the combo values the page offers, and the tree
                // selects the employee.
                browser.Get("Schedules/ReportSchedulesMonthWithTotals.aspx")
                    .Post(("TreeDeps$sel", employee.IdEmployees.ToString()), ("ASPxComboBoxYear", "16"), ("ASPxComboBoxMonth", "2"), ("ASPxButtonReport", "See"));
                Assert.Contains("Hours expected", browser.Html);
                // The page is expected to show 176 in a plain cell of the employee's row.
                Assert.Contains("<td>176</td>", browser.Html);
            }
        }

        [Fact]
        public void HoursPerMonthShowsTheApprovedSwapAndTheMonthPlan()
        {
            // Seeds a month plan, a profile and an employee linked to it for the whole of 2026,
            // plus a planned day on 10 March and an approved swap for that day.
            var db = Portal.NewLogic().Database.GenericRepository;
            // Four characters from a GUID set the abbreviations apart, so the row regex below
            // matches only this test's cells.
            string tag = Guid.NewGuid().ToString("N").Substring(0, 4);
            var planned = new ScheduleDto { Name = "Planned " + tag, Abbreviation = "PL" + tag, Enabled = true };
            var swapped = new ScheduleDto { Name = "Swapped " + tag, Abbreviation = "SW" + tag, Enabled = true };
            var employee = new EmployeeDto { Name = "Swap", Number = 2020, RhEmployeeNumber = "2020", Enable = true, IdDepartment = Oids.idDepartment, TypeOfApproval = 0 };
            var profile = new ProfileDto { Name = "Plan " + tag, Enabled = true };
            db.Insert(planned); db.Insert(swapped); db.Insert(employee); db.Insert(profile);
            // The month plan puts the planned schedule on the 11th; on the 10th it is swapped, the swap approved.
            var month = new MonthScheduleDto { Month = 3, Year = 2026, Day11 = planned.IdSchedules };
            db.Insert(month);
            // Links the month plan to the profile for March 2026; EmployeeProfileDto then gives
            // the employee that profile from January to December.
            db.Insert(new ProfileMonthScheduleDto { IdMonthSchedules = month.IdMonthSchedules, IdProfile = profile.IdProfile, Month = 3, Year = 2026 });
            db.Insert(new EmployeeProfileDto { IdEmployee = employee.IdEmployees, IdProfile = profile.IdProfile, DataInit = new DateTime(2026, 1, 1), DataEnd = new DateTime(2026, 12, 31) });
            db.Insert(new AiScheduleDto { Date = new DateTime(2026, 3, 10), IdEmployee = employee.IdEmployees, IdSchedule = planned.IdSchedules });
            // Status 1 on the change is the state this test expects to count as approved. The
            // before plan is the planned one and the after plan is the swap, so the 10th should
            // show the swapped abbreviation.
            db.Insert(new ScheduleChangeDto { Date = new DateTime(2026, 3, 10), IdEmployee = employee.IdEmployees, Status = 1, IdScheduleBefore = planned.IdSchedules, IdScheduleAfter = swapped.IdSchedules });
            using (var browser = Admin())
            {
                browser.Get("Schedules/ReportSchedulesMonthWithTotals.aspx")
                    .Post(("TreeDeps$sel", employee.IdEmployees.ToString()), ("ASPxComboBoxYear", "16"), ("ASPxComboBoxMonth", "2"), ("ASPxButtonReport", "See"));
                // Two neighbouring cells, SW then PL: the 10th shows the approved swap, and the
                // 11th the month plan's schedule for Day11.
                Assert.Matches("<td[^>]*>SW" + tag + "</td><td[^>]*>PL" + tag + "</td>", browser.Html);
            }
        }

        [Fact]
        public void PanelEditMonthPlaneNoLongerListsADeletedPlan()
        {
            var profile = new ProfileDto { Name = "Gone " + Guid.NewGuid().ToString("N").Substring(0, 6), Enabled = true };
            Portal.NewLogic().Database.GenericRepository.Insert(profile);
            using (var browser = Admin())
            {
                browser.Get("Schedules/PanelEditMonthPlane.aspx");
                // Splits the page into rows on "<tr" and keeps the first piece that holds the
                // profile's name, so the delete button is taken from that row only.
                string row = browser.Html.Split(new[] { "<tr" }, StringSplitOptions.None).First(r => r.Contains(profile.Name));
                // The image button's name, posted as __EVENTTARGET, raises its click on postback;
                // after the delete the name must be gone from the page.
                browser.Post(("__EVENTTARGET", Regex.Match(row, "name=\"([^\"]+ImageDeletePlane)\"").Groups[1].Value));
                Assert.DoesNotContain(profile.Name, browser.Html);
            }
        }

        [Fact]
        public void ReportEmployeesChangesListsTheScheduleChangesOfThePeriod()
        {
            var logic = Portal.NewLogic();
            var employee = NewEmployee(logic);
            var before = new ScheduleDto { IdSchedules = Guid.NewGuid(), Name = "Before " + Guid.NewGuid().ToString("N").Substring(0, 6), Abbreviation = "B", Enabled = true };
            var after = new ScheduleDto { IdSchedules = Guid.NewGuid(), Name = "After " + Guid.NewGuid().ToString("N").Substring(0, 6), Abbreviation = "A", Enabled = true };
            logic.Database.AddScheduleDto(before);
            logic.Database.AddScheduleDto(after);
            // Two changes with the same plans: one on 7 April with status 1 and one on 7 May with
            // status 0. Only the April one falls in the range posted below.
            foreach (var (day, status) in new[] { (new DateTime(2026, 4, 7), 1), (new DateTime(2026, 5, 7), 0) })
                logic.Database.GenericRepository.Execute("INSERT INTO SchedulesChanges (IdSchedulesChange, Date, IdEmployee, Status, idScheduleBefore, idScheduleAfter) VALUES (@Id, @Day, @Employee, @Status, @Before, @After)",
                    new { Id = Guid.NewGuid(), Day = day, Employee = employee.IdEmployees, Status = status, Before = before.IdSchedules, After = after.IdSchedules });
            using (var browser = Admin().Get("time/track/ReportEmployeesChanges.aspx"))
            {
                browser.Post(("TreeDeps$sel", employee.IdEmployees.ToString()), ("ASPxDateEditStartDate", "2026-04-01"), ("ASPxDateEditEndDate", "2026-04-30"), ("ASPxButtonReport", "See report"));
                // Dates are shown as dd-MM-yyyy, so 07-04-2026 is the April change and 07-05-2026
                // the May one.
                Assert.Contains("07-04-2026", browser.Html);
                Assert.Contains(after.Name, browser.Html);
                // The April change was stored with status 1, and the page shows it as Approved.
                Assert.Contains("Approved", browser.Html);
                Assert.DoesNotContain("07-05-2026", browser.Html);
            }

            // A user limited to own data has no tree: the report is of the user's own employee.
            Guid role = Guid.NewGuid();
            // A role with OnlyIsDataBool set and no functions, and a user in it tied to the same
            // employee; that user's page has no tree to choose from.
            logic.Database.GenericRepository.Execute("INSERT INTO Roles (IdRoles, Name, OnlyIsDataBool) VALUES (@role, 'Own data', @own)", new { role, own = true });
            var user = new UserDto { Username = "u" + Guid.NewGuid().ToString("N").Substring(0, 12), Password = SharedUtils.GetMd5Hash("pw6"), IdEmployees = employee.IdEmployees };
            logic.Database.GenericRepository.Insert(user);
            logic.Database.GenericRepository.Execute("INSERT INTO UsersRoles (IdUsersRoles, IdUsers, IdRoles) VALUES (@id, @user, @role)", new { id = Guid.NewGuid(), user = user.IdUsers, role });
            using (var browser = new WebSession().LogIn(user.Username, "pw6").Get("time/track/ReportEmployeesChanges.aspx"))
            {
                // No tree field is posted, only the dates and the button; the report is still
                // expected to show the employee's change.
                browser.Post(("ASPxDateEditStartDate", "2026-04-01"), ("ASPxDateEditEndDate", "2026-04-30"), ("ASPxButtonReport", "See report"));
                Assert.Contains(after.Name, browser.Html);
            }
        }

        [Fact]
        public void ChangeWorkPlaneRecordsAChangeOfTheDaysSchedule()
        {
            var logic = Portal.NewLogic();
            // Made inline rather than by NewEmployee so that RhEmployeeNumber is "5"; Enable and
            // TypeOfApproval match NewEmployee's defaults.
            var employee = new EmployeeDto { IdEmployees = Guid.NewGuid(), Name = "Person replanned " + Guid.NewGuid().ToString("N"), Enable = true, IdDepartment = Oids.idDepartment, TypeOfApproval = 0, RhEmployeeNumber = "5" };
            logic.Database.GenericRepository.Insert(employee);
            var schedule = new ScheduleDto { IdSchedules = Guid.NewGuid(), Name = "Plan " + Guid.NewGuid().ToString("N").Substring(0, 6), Abbreviation = "NEW", Enabled = true };
            logic.Database.AddScheduleDto(schedule);
            var planned = new ScheduleDto { IdSchedules = Guid.NewGuid(), Name = "Planned", Abbreviation = "OLD", Enabled = true };
            logic.Database.AddScheduleDto(planned);
            // The day's current plan: 2 March 2026 on the OLD schedule. The change posted below
            // replaces it with NEW.
            logic.Database.GenericRepository.Insert(new AiScheduleDto { Id = Guid.NewGuid(), Date = new DateTime(2026, 3, 2), IdEmployee = employee.IdEmployees, IdSchedule = planned.IdSchedules });
            using (var browser = Admin())
            {
                browser.Get("Schedules/ChangeWorkPlane.aspx");
                // Takes the numeric option value whose text is the new schedule's name; the combo
                // posts that value, not the name.
                string option = Regex.Match(browser.Html, "value=\"(\\d+)\">\\s*" + schedule.Name + "\\s*<").Groups[1].Value;
                browser.Post(("TreeDeps$sel", employee.IdEmployees.ToString()), ("ASPxDateEdit1", "2026-03-02"), ("ASPxComboBoxNewSchedule", option), ("ButtonSave", "Save"));
                Assert.Contains("Change was successful", browser.Html);
                // Exactly one change row must link the employee, the old planned schedule and the
                // new one, in the before and after columns.
                var rows = logic.Database.GenericRepository.QueryDataTable("SELECT * FROM SchedulesChanges WHERE IdEmployee = @id AND idScheduleBefore = @p AND idScheduleAfter = @s", new { id = employee.IdEmployees, p = planned.IdSchedules, s = schedule.IdSchedules });
                Assert.Equal(1, rows.Rows.Count);
            }
        }

        // The day's plan names a schedule deleted since: consult and save no longer throw, and the change keeps that plan as the old schedule.
        [Fact]
        public void ChangeWorkPlaneChangesADayPlannedWithADeletedSchedule()
        {
            var logic = Portal.NewLogic();
            var employee = NewEmployee(logic);
            var deleted = new ScheduleDto { IdSchedules = Guid.NewGuid(), Name = "Deleted", Abbreviation = "DEL", Enabled = true };
            var schedule = new ScheduleDto { IdSchedules = Guid.NewGuid(), Name = "Plan " + Guid.NewGuid().ToString("N").Substring(0, 6), Abbreviation = "NEW", Enabled = true };
            logic.Database.AddScheduleDto(deleted);
            logic.Database.AddScheduleDto(schedule);
            // The day is planned with a schedule that is deleted on the next line, so the planned
            // row still points to a schedule id the table no longer holds.
            logic.Database.GenericRepository.Insert(new AiScheduleDto { Id = Guid.NewGuid(), Date = new DateTime(2026, 3, 3), IdEmployee = employee.IdEmployees, IdSchedule = deleted.IdSchedules });
            logic.Database.DeleteScheduleDto(deleted.IdSchedules);
            using (var browser = Admin())
            {
                browser.Get("Schedules/ChangeWorkPlane.aspx");
                string option = Regex.Match(browser.Html, "value=\"(\\d+)\">\\s*" + schedule.Name + "\\s*<").Groups[1].Value;
                browser.Post(("TreeDeps$sel", employee.IdEmployees.ToString()), ("ASPxDateEdit1", "2026-03-03"), ("ASPxComboBoxNewSchedule", option), ("ButtonSave", "Save"));
                // The save must still succeed; the query below checks that the change keeps the
                // deleted schedule's id as the one before.
                Assert.Contains("Change was successful", browser.Html);
            }
            var rows = logic.Database.GenericRepository.QueryDataTable("SELECT * FROM SchedulesChanges WHERE IdEmployee = @id AND idScheduleBefore = @p AND idScheduleAfter = @s", new { id = employee.IdEmployees, p = deleted.IdSchedules, s = schedule.IdSchedules });
            Assert.Equal(1, rows.Rows.Count);
        }

        [Fact]
        public void PanelAddMonthScaleAddsAPlan()
        {
            using (var browser = new WebSession())
            {
                // Logs in and opens the page in one chain; the two text boxes hold the name and
                // the code that the next test reads back as Code.
                browser.LogIn("admin", "admin").Get("Schedules/PanelAddMonthScale.aspx");
                browser.Post(("ASPxTextBox1", "Plan monthly"), ("ASPxTextBox3", "PM"), ("ButtonSave", "Save"));
                Assert.Contains("Monthly plan successfully added", browser.Html);
            }
        }

        [Fact]
        public void PanelAddMonthScaleSecondSaveAddsAnotherPlan()
        {
            string name = "Plan " + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (var browser = Admin())
            {
                // Two saves from one session: the first adds the plan, and the second, posted from
                // the page that save returned, must add another plan and not overwrite the first.
                browser.Get("Schedules/PanelAddMonthScale.aspx").Post(("ASPxTextBox1", name), ("ASPxTextBox3", "M1"), ("ButtonSave", "Save"));
                Assert.Contains("Monthly plan successfully added", browser.Html);
                browser.Post(("ASPxTextBox1", name + " second"), ("ASPxTextBox3", "M2"), ("ButtonSave", "Save"));
                Assert.Contains("Monthly plan successfully added", browser.Html);
            }
            var repository = Portal.NewLogic().Database.GenericRepository;
            // Plans whose names start with the shared prefix, ordered by Code, so M1 comes before
            // M2 in the comparison below.
            var plans = repository.GetAll<ProfileDto>().Where(p => p.Name.StartsWith(name)).OrderBy(p => p.Code).ToList();
            Assert.Equal(new[] { (name, "M1"), (name + " second", "M2") }, plans.Select(p => (p.Name, p.Code)));
            // Deletes both plans at the end, so they do not stay in the shared database.
            plans.ForEach(p => repository.Delete<ProfileDto>(p.IdProfile));
        }

        /// <summary>
        /// A plan opened from the list and saved disabled, twice with a department, keeps one link to it, and opens again with
        /// its data (the edit panel keeps its id) and saves.
        /// </summary>
        [Fact]
        public void PanelAddMonthScaleOpensAndSavesAPlanItDisabled()
        {
            var plan = new ProfileDto { Name = "Plan " + Guid.NewGuid().ToString("N").Substring(0, 8), Enabled = true };
            // The plan is added through the logic, so the list page shows it and its edit button.
            Portal.NewLogic().Database.AddProfileDto(plan);
            using (var browser = Admin().Get("Schedules/PanelEditMonthPlane.aspx"))
            {
                string row = browser.Html.Split(new[] { "<tr" }, StringSplitOptions.None).First(r => r.Contains(plan.Name));
                // Clicks the row's edit image; after that, a plain GET of PanelAddMonthScale opens
                // this plan for editing rather than a new one.
                browser.Post(("__EVENTTARGET", Regex.Match(row, "name=\"([^\"]+ImageEditProfile)\"").Groups[1].Value));
                // Unticks the active checkbox by posting no value for it, picks the department in
                // the tree and saves; the page must report a change, not an addition.
                browser.Get("Schedules/PanelAddMonthScale.aspx").Post(("ASPxCheckBoxAtive", null), ("TreeDeps$sel", Oids.idDepartment.ToString()), ("ButtonSave", "Save"));
                Assert.Contains("Monthly plan successfully changed", browser.Html);
                browser.Post(("ASPxCheckBoxAtive", null), ("TreeDeps$sel", Oids.idDepartment.ToString()), ("ButtonSave", "Save"));
                // The second, identical save must leave a single department link for the profile,
                // with no duplicate.
                Assert.Single(Portal.NewLogic().Database.GetProfileDepartmentListDtoByProfile(plan.IdProfile));
                // A new GET of the edit page still shows the plan's name in its text box, so the
                // id the edit panel keeps survives the saves.
                Assert.Contains("value=\"" + plan.Name + "\"", browser.Get("Schedules/PanelAddMonthScale.aspx").Html);
                // Posts a new code, OFF, from that page. The database check after the using block
                // reads the profile by id, so the save must have changed this profile.
                Assert.Contains("Monthly plan successfully changed", browser.Post(("ASPxTextBox3", "OFF"), ("ButtonSave", "Save")).Html);
            }
            Assert.Equal("OFF", Portal.NewLogic().Database.GenericRepository.Get<ProfileDto>(plan.IdProfile).Code);
        }

        static void DeletePlan(WebSession browser, ProfileDto plan)
        {
            // Finds the delete image button in the same row as the plan's name; the tempered
            // pattern keeps the match from running into a later row.
            string button = Regex.Match(browser.Html, plan.Name + "(?:(?!</tr>).)*?name=\"([^\"]+ImageDeletePlane)\"", RegexOptions.Singleline).Groups[1].Value;
            browser.Post(("__EVENTTARGET", button));
        }

        [Fact]
        public void PanelEditMonthPlaneDeletesAPlanButNotOneInUse()
        {
            var logic = Portal.NewLogic();
            var free = new ProfileDto { Name = "Plan free " + Guid.NewGuid().ToString("N"), Enabled = true };
            var used = new ProfileDto { Name = "Plan used " + Guid.NewGuid().ToString("N"), Enabled = true };
            logic.Database.AddProfileDto(free);
            logic.Database.AddProfileDto(used);
            // A profile link dated today for an employee id that exists nowhere; it makes the plan
            // count as in use for the delete below.
            logic.Database.AddEmployeeProfileDto(new EmployeeProfileDto { IdEmployee = Guid.NewGuid(), IdProfile = used.IdProfile, DataInit = DateTime.Today, DataEnd = DateTime.Today });
            using (var browser = Admin())
            {
                browser.Get("Schedules/PanelEditMonthPlane.aspx");
                // Deleting the used plan must be refused with the in-use message. The free plan is
                // then deleted from the page the refusal returned.
                DeletePlan(browser, used);
                Assert.Contains("cannot be eliminated because it is being used", browser.Html);
                DeletePlan(browser, free);
            }
            var plans = logic.Database.GenericRepository.GetAll<ProfileDto>().ToList();
            Assert.Contains(plans, p => p.IdProfile == used.IdProfile);
            Assert.DoesNotContain(plans, p => p.IdProfile == free.IdProfile);
        }

        [Fact]
        public void SchedulesAreSwappedBetweenEmployees()
        {
            var logic = Portal.NewLogic();
            var day = new DateTime(2026, 3, 10);
            // Two employees, each with a schedule of its own on 10 March 2026; the schedules'
            // unique names show who holds which.
            var employees = new[] { Guid.NewGuid(), Guid.NewGuid() };
            var names = new[] { "S8A " + Guid.NewGuid().ToString("N"), "S8B " + Guid.NewGuid().ToString("N") };
            for (int i = 0; i < 2; i++)
            {
                var schedule = new ScheduleDto { IdSchedules = Guid.NewGuid(), Name = names[i], Enabled = true };
                logic.Database.GenericRepository.Insert(schedule);
                // RhEmployeeNumber is "8", and enabled with the test department, as in the other
                // inline employees.
                logic.Database.GenericRepository.Insert(new EmployeeDto { IdEmployees = employees[i], Name = "Person planned " + Guid.NewGuid().ToString("N"), Enable = true, IdDepartment = Oids.idDepartment, TypeOfApproval = 0, RhEmployeeNumber = "8" });
                logic.Database.GenericRepository.Insert(new AiScheduleDto { Id = Guid.NewGuid(), Date = day, IdEmployee = employees[i], IdSchedule = schedule.IdSchedules });
            }
            (string, string)[] form(string button) => new[] { ("SelectionTree1$DdNodes$TreeDeps$sel", employees[0].ToString()), ("SelectionTree2$DdNodes$TreeDeps$sel", employees[1].ToString()), ("ASPxDateEdit", "2026-03-10"), (button, "OK") };
            using (var browser = new WebSession())
            {
                browser.LogIn("admin", "admin").Get("Schedules/SchedulesChangesBetweenEmployees.aspx").Post(form("ASPxButtonConsult"));
                // After the consult, the first employee's schedule name appears before the
                // second's, so each shows in its own column.
                Assert.True(browser.Html.IndexOf(names[0]) >= 0 && browser.Html.IndexOf(names[0]) < browser.Html.IndexOf(names[1]));
                // Saves the swap and consults again. The order of the names must now be reversed,
                // showing that the two days' schedules were exchanged.
                browser.Post(form("ButtonSave")).Post(form("ASPxButtonConsult"));
                Assert.True(browser.Html.IndexOf(names[1]) >= 0 && browser.Html.IndexOf(names[1]) < browser.Html.IndexOf(names[0]));
            }
        }

        [Fact]
        public void SchedulesChangesListDisapprovesAnApprovedChange()
        {
            var logic = Portal.NewLogic();
            var employee = NewEmployee(logic);
            // Any existing schedule fills both columns; the change is stored with status 1 at noon
            // on 7 April, and the one-day consult takes it in.
            Guid plan = logic.Database.GetAllScheduleDto()[0].IdSchedules, change = Guid.NewGuid();
            logic.Database.GenericRepository.Execute("INSERT INTO SchedulesChanges (IdSchedulesChange, Date, IdEmployee, Status, idScheduleBefore, idScheduleAfter) VALUES (@change, @date, @employee, 1, @plan, @plan)",
                new { change, date = new DateTime(2026, 4, 7, 12, 0, 0), employee = employee.IdEmployees, plan });
            using (var browser = Admin())
            {
                browser.Get("Schedules/SchedulesChangesList.aspx").Post(("TreeDeps$sel", employee.IdEmployees.ToString()), ("ASPxDateEditStartDate", "2026-04-07"), ("ASPxDateEditEndDate", "2026-04-07"), ("ASPxButtonConsult", "Consult"));
                // Clicks the first disapprove image button on the consulted list; the status read
                // afterwards must be 0.
                browser.Post(("__EVENTTARGET", Regex.Match(browser.Html, "name=\"([^\"]+\\$ImageButtonDisapprove)\"").Groups[1].Value));
            }
            Assert.Equal(0, logic.Database.GenericRepository.QueryCustom<int>("SELECT Status FROM SchedulesChanges WHERE IdSchedulesChange = @change", new { change }).Single());
        }

        [Fact]
        public void ReportEmployeesSchedulesListsTheDaysWithTheirSchedule()
        {
            var logic = Portal.NewLogic();
            var employee = NewEmployee(logic);
            // Entry at 08:30 and exit at 17:15; the report line shows the abbreviation and the
            // name, and the exit time is checked as 17:15.
            var plan = new ScheduleDto { IdSchedules = Guid.NewGuid(), Name = "Shift " + Guid.NewGuid().ToString("N").Substring(0, 6), Abbreviation = "DS", Enabled = true, EntryHour = new DateTime(1900, 1, 1, 8, 30, 0), ExitHour = new DateTime(1900, 1, 1, 17, 15, 0) };
            logic.Database.AddScheduleDto(plan);
            // Planned on 6 and 8 April and 6 May; with April posted, the abbreviation and name
            // appear twice and the May date not at all.
            foreach (var day in new[] { new DateTime(2026, 4, 6), new DateTime(2026, 4, 8), new DateTime(2026, 5, 6) })
                logic.Database.GenericRepository.Insert(new AiScheduleDto { Id = Guid.NewGuid(), Date = day, IdEmployee = employee.IdEmployees, IdSchedule = plan.IdSchedules });
            using (var browser = Admin().Get("time/track/ReportEmployeesSchedules.aspx"))
            {
                browser.Post(("TreeDeps$sel", employee.IdEmployees.ToString()), ("ASPxDateEdit1", "2026-04-01"), ("ASPxDateEdit2", "2026-04-30"), ("ASPxButtonReport", "Generate"));
                Assert.Equal(2, Regex.Matches(browser.Html, "DS - " + plan.Name).Count);
                Assert.Contains("08-04-2026", browser.Html);
                Assert.Contains("17:15", browser.Html);
                Assert.DoesNotContain("06-05-2026", browser.Html);
            }
        }

        [Fact]
        public void ReportEmployeesWeekSchedulesShowsTheWeeksHoursPerDay()
        {
            var logic = Portal.NewLogic();
            var employee = NewEmployee(logic);
            // Hours are stored as times on 1900-01-01, so adding 7.5 hours gives 07:30.
            var h = new DateTime(1900, 1, 1);
            // Worked 7.5 hours on the 6th and 8.75 on the 8th, against 8 expected each day, plus 3
            // hours on the 14th, which lies outside the week the page is asked for.
            foreach (var (day, worked) in new[] { (new DateTime(2026, 4, 6), 7.5), (new DateTime(2026, 4, 8), 8.75), (new DateTime(2026, 4, 14), 3.0) })
                logic.Database.GenericRepository.Insert(new WorkResumeDto { IdEmployee = employee.IdEmployees, Date = day, EfectiveWorkHours = h.AddHours(worked), MinWorkHours = h.AddHours(8) });
            using (var browser = Admin().Get("time/track/ReportEmployeesWeekSchedules.aspx"))
            {
                // Picks the year and month first; the posted page then offers the month's weeks,
                // one of which is chosen in the next post.
                browser.Post(("ASPxComboBoxYear", "16"), ("ASPxComboBoxMonth", "3"));
                // With week 1, the report shows 07:30 and 08:45 for the two days, their total of
                // 16:15, and 00:15 above the 16 expected hours; the 14th's 03:00 must not appear.
                browser.Post(("TreeDeps$sel", employee.IdEmployees.ToString()), ("ASPxComboBoxWeek", "1"), ("ASPxButtonReport", "See"));
                Assert.Contains(employee.Name, browser.Html);
                Assert.Contains("07:30", browser.Html);
                Assert.Contains("08:45", browser.Html);
                Assert.Contains("16:15", browser.Html);
                Assert.Contains("00:15", browser.Html);
                Assert.DoesNotContain("03:00", browser.Html);
            }
        }

        [Fact]
        public void ReportEmployeesScheduleIsRefusedWithoutTheScalesModuleAndItsWeekHasEachDaysSchedule()
        {
            // The admin's session sees the page refused with the module message; the week report
            // is tried below through the classes the page uses.
            using (var browser = Admin())
                Assert.Contains("Module not purchased", browser.Get("ReportEmployeesSchedule.aspx").Html);
            var plan = new ScheduleDto { IdSchedules = Guid.NewGuid(), Name = "Week plan", Abbreviation = "WK", Enabled = true, EntryHour = new DateTime(1900, 1, 1, 9, 0, 0), ExitHour = new DateTime(1900, 1, 1, 18, 0, 0) };
            Portal.NewLogic().Database.AddScheduleDto(plan);
            var logic = Portal.NewLogic();
            // The report reads EmployeeDetails.User, so a user named admin is set; no database
            // user is needed for it.
            logic.EmployeeDetails = new EmployeeDetailsDto { User = new UserDto { Username = "admin" } };
            var employee = NewEmployee(logic);
            logic.Database.GenericRepository.Insert(new AiScheduleDto { Id = Guid.NewGuid(), Date = new DateTime(2026, 4, 7), IdEmployee = employee.IdEmployees, IdSchedule = plan.IdSchedules });
            // The week is 6 to 12 April 2026, which takes in the day planned on the 7th.
            var report = new time.track.logic.Reporting.ScheduleReport(logic).GetScheduleByWeekReport(new List<EmployeeReportDto> { new EmployeeReportDto { IdEmployees = employee.IdEmployees, Name = employee.Name } }, new DateTime(2026, 4, 6), new DateTime(2026, 4, 12));
            var document = new EmployeesSchedulesXtraReport(logic);
            // The string "6 a 12", the year 2026 and false are passed to the document as they
            // stand; the document is then built and exported to HTML.
            document.AddData(report, "6 a 12", 2026, false);
            document.CreateDocument();
            // The planned day shows as abbreviation, entry and exit: WK - 09:00 - 18:00.
            Assert.Contains("WK - 09:00 - 18:00", document.ExportToHtmlString());
        }

        [Fact]
        public void ReportEmployeesScalesListsTheScalesOfThePeriod()
        {
            var logic = Portal.NewLogic();
            var employee = NewEmployee(logic);
            var names = new[] { "Night " + Guid.NewGuid().ToString("N").Substring(0, 6), "Day " + Guid.NewGuid().ToString("N").Substring(0, 6), "Old " + Guid.NewGuid().ToString("N").Substring(0, 6) };
            // Three periods: 1 to 15 April, 16 April to 30 June, and January to March. The first
            // two overlap the April range posted below, and the last does not.
            var periods = new[] { (new DateTime(2026, 4, 1), new DateTime(2026, 4, 15)), (new DateTime(2026, 4, 16), new DateTime(2026, 6, 30)), (new DateTime(2026, 1, 1), new DateTime(2026, 3, 31)) };
            for (int i = 0; i < 3; i++)
            {
                var scale = Guid.NewGuid();
                // Each scale service row is written with raw SQL, and the employee's link to it
                // carries the period.
                logic.Database.GenericRepository.Execute("INSERT INTO ScalesServices (Id_ScalesServices, Name) VALUES (@scale, @name)", new { scale, name = names[i] });
                logic.Database.GenericRepository.Insert(new EmployeeScaleServiceDto { IdEmployeesScaleServices = Guid.NewGuid(), IdEmployees = employee.IdEmployees, Id_ScalesServices = scale, StartDate = periods[i].Item1, EndDate = periods[i].Item2 });
            }
            using (var browser = Admin().Get("time/track/ReportEmployeesScales.aspx"))
            {
                browser.Post(("TreeDeps$sel", employee.IdEmployees.ToString()), ("ASPxDateEditStartDate", "2026-04-01"), ("ASPxDateEditEndDate", "2026-04-30"), ("ASPxButtonReport", "See"));
                Assert.Contains(names[0], browser.Html);
                // The scale that starts mid-April and runs past the range is listed with its own
                // dates, 16-04-2026 to 30-06-2026, not cut to the range.
                Assert.Contains("16-04-2026", browser.Html);
                Assert.Contains("30-06-2026", browser.Html);
                Assert.DoesNotContain(names[2], browser.Html);
            }
        }

        /// <summary>
        /// Inserts one work-resume row per day for a new employee: expected and worked hours as
        /// times on 1900-01-01, and clock times M1 at 08:00 and M2 at 08:00 plus the hours worked.
        /// </summary>
        static EmployeeDto EmployeeWithDays(Logic logic, params (DateTime day, double expected, double worked)[] days)
        {
            var employee = NewEmployee(logic);
            var h = new DateTime(1900, 1, 1);
            foreach (var (day, expected, worked) in days)
                logic.Database.GenericRepository.Insert(new WorkResumeDto { IdEmployee = employee.IdEmployees, Date = day, MinWorkHours = h.AddHours(expected), EfectiveWorkHours = h.AddHours(worked), M1 = day.AddHours(8), M2 = day.AddHours(8 + worked) });
            return employee;
        }

        [Fact]
        public void ReportBalanceGivesEachEmployeesBalanceOfThePeriod()
        {
            var logic = Portal.NewLogic();
            // April 6 (7.5 of 8), April 7 (9 of 8) and March 2 (2 of 8). The page is filtered to
            // April, so March is left out.
            var employee = EmployeeWithDays(logic, (new DateTime(2026, 4, 6), 8, 7.5), (new DateTime(2026, 4, 7), 8, 9), (new DateTime(2026, 3, 2), 8, 2));
            using (var browser = Admin().Get("ReportBalance.aspx"))
            {
                // The date filter box is posted as on, so only the April days count. They give
                // 16:30 worked (7.5 + 9) and a balance of 00:30 (-0:30 + 1:00).
                browser.Post(("TreeDeps$sel", employee.IdEmployees.ToString()), ("ASPxDateEdit1", "2026-04-01"), ("ASPxDateEdit2", "2026-04-30"), ("ASPxCheckBoxUseFilterDate", "on"), ("ASPxButtonReport", "See"));
                Assert.Contains("16:30", browser.Html);
                Assert.Contains("00:30", browser.Html);
                Assert.Contains("15:30", browser.Html);
                Assert.DoesNotContain("02-03-2026", browser.Html);
            }
            DataTable days = null, employees = null;
            // This call returns three day rows, so it includes the March day. Its balance of
            // -05:30 is 18.5 hours worked against 24 expected.
            Reporting.logicReportBalance.ConsultData(logic, "'" + employee.IdEmployees + "'", new DateTime(2026, 4, 1), new DateTime(2026, 4, 30, 23, 59, 59), true, true, ref days, ref employees, false);
            Assert.Equal(3, days.Rows.Count);
            Assert.Equal("-05:30", employees.Rows[0]["balance"]);
        }

        [Fact]
        public void ReportAccumulatedPerWeekSumsEachWeekAndAccumulatesTheBalance()
        {
            var logic = Portal.NewLogic();
            // Week of 6 April: 9 and 8.5 hours worked against 16 expected. Week of 13 April: 6
            // against 8.
            var employee = EmployeeWithDays(logic, (new DateTime(2026, 4, 6), 8, 9), (new DateTime(2026, 4, 8), 8, 8.5), (new DateTime(2026, 4, 13), 8, 6));
            using (var browser = Admin().Get("ReportAccumulatedPerWeek.aspx"))
            {
                browser.Post(("TreeDeps$sel", employee.IdEmployees.ToString()), ("ASPxDateEdit1", "2026-04-01"), ("ASPxDateEdit2", "2026-04-30"), ("ASPxButtonReport", "See"));
                // Tags are turned into spaces so the regexes can match the cell texts in order,
                // whatever markup lies between them.
                string text = Regex.Replace(browser.Html, "<[^>]+>", " ");
                // Week 15 runs from 06-04 to 08-04 with 16:00 expected and 17:30 worked, so its
                // balance and the accumulated balance are both 01:30.
                Assert.Matches(@"15\s+06-04-2026\s+08-04-2026\s+16:00\s+17:30\s+01:30\s+01:30", text);
                // Week 16 has 08:00 expected and 06:00 worked, a -02:00 balance; carried onto the
                // earlier 01:30, the accumulated balance is -00:30.
                Assert.Matches(@"16\s+13-04-2026\s+13-04-2026\s+08:00\s+06:00\s+-02:00\s+-00:30", text);
            }
        }

        [Fact]
        public void ReportMealAllowanceDiscountsTheDaysOfAbsencesThatDiscountIt()
        {
            var logic = Portal.NewLogic();
            // Four days with 8 expected each: 8, 4, 5 and 0 hours worked, the last day having no
            // work at all.
            var employee = EmployeeWithDays(logic, (new DateTime(2026, 4, 6), 8, 8), (new DateTime(2026, 4, 7), 8, 4), (new DateTime(2026, 4, 8), 8, 5), (new DateTime(2026, 4, 9), 8, 0));
            foreach (var (day, discounts) in new[] { (new DateTime(2026, 4, 7), true), (new DateTime(2026, 4, 8), false) })
            {
                // Two reasons, one that discounts the meal allowance and one that does not. Each
                // is given to an approved absence from 09:00 to 13:00 on the 7th or the 8th.
                var reason = new ReasonDto { IdReasons = Guid.NewGuid(), Name = "Meal " + discounts, Code = "M", Abbreviation = "M", Description = "m", DiscountMealAllowance = discounts };
                logic.Database.GenericRepository.Insert(reason);
                logic.Database.GenericRepository.Insert(new AbsenceDto { IdAbsences = Guid.NewGuid(), IdEmployees = employee.IdEmployees, Reason = reason.IdReasons, StartDate = day.AddHours(9), EndDate = day.AddHours(13), DateOfProccess = day, Approved = true, ApprovedBySuperior = true });
            }
            using (var browser = Admin().Get("ReportMealAllowance.aspx"))
            {
                browser.Post(("TreeDeps$sel", employee.IdEmployees.ToString()), ("ASPxDateEditStartDate", "2026-04-01"), ("ASPxDateEditEndDate", "2026-04-30"), ("ASPxButtonReport", "Generate"));
                // After the name and one token, the text must read 3, 1 and 2. Of the three days
                // with hours worked, only the 7th carries an absence whose reason discounts the
                // allowance.
                Assert.Matches(employee.Name + @"\s+\S*\s+3\s+1\s+2\s", Regex.Replace(browser.Html, "<[^>]+>", " "));
            }
        }

        [Fact]
        public void AccessScheduleConsultListsTheEmployeesWithAndWithoutAnAccessSchedule()
        {
            var logic = Portal.NewLogic();
            EmployeeDto with = NewEmployee(logic), without = NewEmployee(logic);
            var schedule = new AccessScheduleDto { IdAccessSchedules = Guid.NewGuid(), Name = "Doors " + Guid.NewGuid().ToString("N").Substring(0, 6), Enable = true };
            logic.Database.GenericRepository.Insert(schedule);
            // Only the first employee gets the access schedule, from 1 April to 31 December 2026,
            // so the default list shows that employee and not the other.
            logic.Database.GenericRepository.Insert(new TimeZoneEmployeeScheduleDto { IdTimeZonesEmployeesSchedules = Guid.NewGuid(), IdEmployees = with.IdEmployees, IdTimeZones = schedule.IdAccessSchedules, StartDate = new DateTime(2026, 4, 1), EndDate = new DateTime(2026, 12, 31) });
            using (var browser = Admin().Get("AccessScheduleConsult.aspx"))
            {
                // The employee's name, the schedule's name and the end date 31/12/2026 must lie
                // within one table row.
                Assert.Matches(with.Name + "(?:(?!</tr>).)*" + schedule.Name + "(?:(?!</tr>).)*31/12/2026", browser.Html);
                Assert.DoesNotContain(without.Name, browser.Html);
                // Radio value 1 switches the list to employees without an access schedule, which
                // turns the two assertions around.
                browser.Post(("ASPxRadioButtonList", "1"));
                Assert.Contains(without.Name, browser.Html);
                Assert.DoesNotContain(with.Name, browser.Html);
                // The option=1 address of the same page is refused with the module message.
                Assert.Contains("Module not purchased", browser.Get("AccessScheduleConsult.aspx?option=1").Html);
            }
            var visitor = Guid.NewGuid();
            // A visitor written with raw SQL must be in the consult list built for 3 and not in
            // the one built for 2.
            logic.Database.GenericRepository.Execute("INSERT INTO Visitors (IdVisitors, Name, Number, Active) VALUES (@visitor, 'Visitor consulted', 60, 1)", new { visitor });
            Assert.Contains(logic.Database.GetAccessScheduleConsultListDto(3), x => x.Id == visitor);
            Assert.DoesNotContain(logic.Database.GetAccessScheduleConsultListDto(2), x => x.Id == visitor);
        }

        [Fact]
        public void SchedulesChangesRequestsListAcceptsAndRefusesASwap()
        {
            var logic = Portal.NewLogic();
            EmployeeDto asker = NewEmployee(logic), asked = NewEmployee(logic);
            var request = Guid.NewGuid();
            // Two requests from asker to asked: one on 7 April and one on 7 May. Only the first
            // falls in the April range posted below.
            foreach (var (id, day) in new[] { (request, new DateTime(2026, 4, 7)), (Guid.NewGuid(), new DateTime(2026, 5, 7)) })
                logic.Database.GenericRepository.Execute("INSERT INTO SchedulesChangesRequests (IdSchedulesChangesRequests, IdEmployees1, IdEmployees2, Date) VALUES (@id, @asker, @asked, @day)", new { id, asker = asker.IdEmployees, asked = asked.IdEmployees, day });
            (string, string)[] consult(string filter) => new[] { ("TreeDeps$sel", asker.IdEmployees.ToString()), ("ASPxDateEdit1", "2026-04-01"), ("ASPxDateEdit2", "2026-04-30"), ("ASPxRadioButtonList", filter), ("ASPxButtonConsult", "Consult") };
            // Finds the full name of the first button in the list whose name ends with the given
            // id, to post it as __EVENTTARGET.
            string Button(WebSession browser, string id) => Regex.Match(browser.Html, "name=\"([^\"]+\\$" + id + ")\"").Groups[1].Value;
            using (var browser = Admin().Get("SchedulesChangesRequestsList.aspx").Post(consult("3")))
            {
                Assert.Matches("07/04/2026(?:(?!</tr>).)*" + asked.Name, browser.Html);
                Assert.DoesNotContain("07/05/2026", browser.Html);
                // The tree selection is posted again with each button, as in the consult, and then
                // the employee answer is given.
                browser.Post(("TreeDeps$sel", asker.IdEmployees.ToString()), ("__EVENTTARGET", Button(browser, "ButtonAprovar")));
                // The supervisor's refusal follows. The list filtered with 0 must then no longer
                // show the April request, and the row must end with Status 1 and StatusSuperior 2.
                browser.Post(("TreeDeps$sel", asker.IdEmployees.ToString()), ("__EVENTTARGET", Button(browser, "ButtonRecusarSuperior")));
                Assert.DoesNotContain("07/04/2026", browser.Post(consult("0")).Html);
            }
            var statuses = logic.Database.GenericRepository.QueryDataTable("SELECT Status, StatusSuperior FROM SchedulesChangesRequests WHERE IdSchedulesChangesRequests = @request", new { request }).Rows[0];
            Assert.Equal(new object[] { 1, 2 }, statuses.ItemArray);
        }

        // A user whose role covers only their own data answers a swap as the employee, but is offered no supervisor approval.
        [Fact]
        public void SchedulesChangesRequestsListOffersNoSupervisorApprovalToADataOnlyUser()
        {
            var logic = Portal.NewLogic();
            var repository = logic.Database.GenericRepository;
            EmployeeDto asker = NewEmployee(logic), asked = NewEmployee(logic);
            Guid role = Guid.NewGuid();
            // An own-data role with only the swap-requests function, and a user of it who is the
            // asker, so the list shows the asker's request without a tree.
            repository.Execute("INSERT INTO Roles (IdRoles, Name, OnlyIsDataBool) VALUES (@role, 'Own data', @own)", new { role, own = true });
            repository.Execute("INSERT INTO FunctionsRoles (IdFunctionsRoles, IdFunctions, IdRoles) VALUES (@id, @function, @role)", new { id = Guid.NewGuid(), function = Oids.idFunctionstimetrackPortalSchedulesChangesRequests, role });
            var user = new UserDto { Username = "u" + Guid.NewGuid().ToString("N").Substring(0, 12), Password = SharedUtils.GetMd5Hash("pw4"), IdEmployees = asker.IdEmployees };
            repository.Insert(user);
            repository.Execute("INSERT INTO UsersRoles (IdUsersRoles, IdUsers, IdRoles) VALUES (@id, @user, @role)", new { id = Guid.NewGuid(), user = user.IdUsers, role });
            repository.Execute("INSERT INTO SchedulesChangesRequests (IdSchedulesChangesRequests, IdEmployees1, IdEmployees2, Date) VALUES (@id, @asker, @asked, @day)", new { id = Guid.NewGuid(), asker = asker.IdEmployees, asked = asked.IdEmployees, day = new DateTime(2026, 4, 7) });
            using (var browser = new WebSession().LogIn(user.Username, "pw4").Get("SchedulesChangesRequestsList.aspx"))
            {
                browser.Post(("ASPxDateEdit1", "2026-04-01"), ("ASPxDateEdit2", "2026-04-30"), ("ASPxRadioButtonList", "3"), ("ASPxButtonConsult", "Consult"));
                Assert.Matches("07/04/2026(?:(?!</tr>).)*" + asked.Name, browser.Html);
                // The employee's approve button is present, but no button whose name holds
                // ButtonAprovarSuperior.
                Assert.Matches("name=\"[^\"]+\\$ButtonAprovar\"", browser.Html);
                Assert.DoesNotContain("ButtonAprovarSuperior", browser.Html);
            }
        }

        [Fact]
        public void ScheduleSequenceApplyIsRefusedWithoutTheScalesModuleAndKnowsTheHolidays()
        {
            using (var browser = Admin())
                Assert.Contains("Module not purchased", browser.Get("ScheduleSequenceApply.aspx").Html);
            var logic = Portal.NewLogic();
            // A holiday on 10 June 2031: IsHoliday, which takes day, month and year, must be true
            // for the 10th and false for the 11th.
            logic.Database.GenericRepository.Execute("INSERT INTO Holidays (idHolidays, date) VALUES (@id, @day)", new { id = Guid.NewGuid(), day = new DateTime(2031, 6, 10) });
            Assert.True(logic.IsHoliday(10, 6, 2031));
            Assert.False(logic.IsHoliday(11, 6, 2031));
        }

        [Fact]
        public void ScaleServiceDetailsIsRefusedWithoutItsModuleAndSavesOnlyTheEditedSchedulesAndRules()
        {
            using (var browser = Admin())
                Assert.Contains("Module not purchased", browser.Get("ScaleServiceDetails.aspx").Html);
            // The page is refused at its module check, so the work it does after the check is
            // tried here on the database layer and a grid built in code.
            var db = Portal.NewLogic().Database;
            var service = new ScaleServiceDto { Name = "Service scaled" };
            db.AddScaleServiceDto(service);
            // Two schedule lines on the service: kept, which is edited below, and dropped, which
            // is left out of the edited list.
            var kept = new ScaleServiceScheduleDto { IdSchedules = Guid.NewGuid(), Seg = true, NumberOfEmpl = 2, Id_ScalesServices = service.Id_ScalesServices };
            var dropped = new ScaleServiceScheduleDto { IdSchedules = Guid.NewGuid(), Id_ScalesServices = service.Id_ScalesServices };
            db.AddScaleServiceScheduleDto(kept);
            db.AddScaleServiceScheduleDto(dropped);
            // The rule grid offers the scale rules loaded with the auxiliary tables; a line takes the chosen rule's id.
            var rule = Guid.NewGuid();
            db.GenericRepository.Execute("INSERT INTO ScalesRules (IdScalesRules, Name) VALUES (@rule, 'Rule scaled')", new { rule });
            // A fresh Logic must list the new rule among AuxiliarTables.ScaleRules, with its id
            // and name.
            Assert.Contains(Portal.NewLogic().AuxiliarTables.ScaleRules, r => r.Id == rule && r.Name == "Rule scaled");
            // The line is added as the page's rule grid adds it: New (seeded as InitNewRow seeds it), a background colour posted (the text colour left as shown), Update;
            // RowInserting casts the colours.
            var grid = new DevExpress.Web.ASPxGridView { ID = "ASPxGridViewRules" };
            foreach (var field in new[] { "BackColorAsColor", "TextColorAsColor" }) grid.Columns.Add(new DevExpress.Web.GridViewDataColorEditColumn { FieldName = field });
            grid.InitNewRow += (s, e) => { e.NewValues["TextColorAsColor"] = Color.Black; e.NewValues["BackColorAsColor"] = Color.Blue; };
            // The insert handler casts the two Color values out of NewValues and stores the rule
            // line with the chosen rule's id.
            grid.RowInserting += (s, e) => db.AddScaleServiceRuleDto(new ScaleServiceRuleDto { IdScalesRules = rule, Restriction1 = "1", IdScalesServices = service.Id_ScalesServices,
                BackColorAsColor = (Color)e.NewValues["BackColorAsColor"], TextColorAsColor = (Color)e.NewValues["TextColorAsColor"] });
            // NEW seeds the row (black text, blue back). The posted data then sets the back colour
            // to #123456, and UPDATE raises RowInserting with those values.
            grid.RaisePostBackEvent("NEW");
            grid.LoadPostData(grid.ID, new System.Collections.Specialized.NameValueCollection { { "ASPxGridViewRules$ed0", "#123456" } });
            grid.RaisePostBackEvent("UPDATE");
            var edited = db.GetScaleServiceScheduleListDtoByScaleService(service.Id_ScalesServices).Where(x => x.IdScalesServicesSchedules == kept.IdScalesServicesSchedules).ToList();
            edited[0].NumberOfEmpl = 5;
            edited.Add(new ScaleServiceScheduleDto { IdSchedules = Guid.NewGuid() });
            // The edited list keeps kept with NumberOfEmpl changed to 5, adds a line with no id
            // and leaves dropped out. So the diff holds one insert, one update and one delete, and
            // the delete is dropped.
            var schedules = time.track.utils.ScaleServiceDiffUtils.DiffSchedules(db.GetScaleServiceScheduleListDtoByScaleService(service.Id_ScalesServices), edited);
            Assert.Equal(new[] { 1, 1, 1 }, new[] { schedules.ToInsert.Count, schedules.ToUpdate.Count, schedules.ToDelete.Count });
            Assert.Equal(dropped.IdScalesServicesSchedules, schedules.ToDelete[0].IdScalesServicesSchedules);
            var rules = db.GetScaleServiceRuleListDtoByScaleService(service.Id_ScalesServices);
            // One rule line: the posted back colour and the text colour left as seeded, stored as
            // #123456 and Black.
            Assert.Equal((rule, "#123456", "Black"), (Assert.Single(rules).IdScalesRules, rules[0].BackColor, rules[0].TextColor));
            // A list compared with itself read again gives no updates, so the stored colours read
            // back the same as they were written.
            Assert.Empty(time.track.utils.ScaleServiceDiffUtils.DiffRules(rules, db.GetScaleServiceRuleListDtoByScaleService(service.Id_ScalesServices)).ToUpdate);
        }

        [Fact]
        public void AssignScheduleGivesEmployeesAnAccessScheduleOnTheChosenDoorsAndSendsThem()
        {
            var logic = Portal.NewLogic();
            var employee = new EmployeeDto { IdEmployees = Guid.NewGuid(), Name = "Assigned", Number = 6060, Enable = true, IdDepartment = Oids.idDepartment };
            // A device of the ZKInbio type and AS260 model, enabled; its doors are offered on the
            // page as checkboxes labelled with the device name and a door number.
            var inbio = new DeviceDto { IdDevices = Guid.NewGuid(), Name = "Inbio " + Guid.NewGuid().ToString("N"), Enable = true, Type = Oids.idDevicesTypeZKInbio, IdDevicesTypeModel = Oids.idDevicesTypeModelAS260 };
            var schedule = new AccessScheduleDto { IdAccessSchedules = Guid.NewGuid(), Name = "Doors " + Guid.NewGuid().ToString("N").Substring(0, 6), Enable = true };
            logic.Database.GenericRepository.Insert(employee);
            logic.Database.GenericRepository.Insert(inbio);
            logic.Database.GenericRepository.Insert(schedule);
            using (var browser = Admin().Get("AssignScheduleToEmployeesGroupsVisitors.aspx"))
            {
                // Finds the checkbox value whose label is the device name and the given door
                // number.
                string door(int n) => Regex.Match(browser.Html, "value=\"(\\d+)\"[^>]*/> " + inbio.Name + " - " + n).Groups[1].Value;
                string option = Regex.Match(browser.Html, "<option value=\"(\\d+)\">\\s*" + schedule.Name).Groups[1].Value;
                (string, string)[] form(DateTime start, string button) => new[] { ("ASPxDropDownEdit1$listBox", door(2)), ("ASPxGridView1$sel", employee.IdEmployees.ToString()),
                    ("ASPxComboBoxSchedule", option), ("ASPxDateEditStartDate", start.ToString("yyyy-MM-dd")), ("ASPxDateEditEndDate", DateTime.Today.ToString("yyyy-MM-dd")), (button, "Save") };
                // A start of yesterday is refused with the prior-date message; the save and sync
                // from today then reports the process finished.
                browser.Post(form(DateTime.Today.AddDays(-1), "ButtonSave"));
                Assert.Contains("Starting date cannot be prior", browser.Html);
                browser.Post(form(DateTime.Today, "ButtonSaveAndSync"));
                Assert.Contains("Process finished", browser.Html);
            }
            var row = logic.Database.GenericRepository.QueryCustom<TimeZoneEmployeeScheduleDto>("SELECT * FROM TimeZonesEmployeesSchedules WHERE IdEmployees = @id", new { id = employee.IdEmployees }).Single();
            // The stored row links the employee to the schedule and the device, on door 2.
            Assert.Equal((schedule.IdAccessSchedules, inbio.IdDevices, 2), (row.IdTimeZones, row.IdDevices, row.DoorsInBio));
            // BuildDoorsInbioList, applied to the device from GetDeviceWithInbioDtos, reports 3 in
            // DoorsInbio.
            Assert.Equal(3, SharedUtils.BuildDoorsInbioList(logic.GetDeviceWithInbioDtos().Where(x => x.IdDevices == inbio.IdDevices).ToList()).Single().DoorsInbio);
            // The sync queued one command for the device, whose parameters begin with the
            // employee's number, 6060, and a bar.
            Assert.StartsWith("6060|", logic.Database.GenericRepository.QueryCustom<string>("SELECT Parameters FROM CommandsDevices WHERE IdDevices = @id", new { id = inbio.IdDevices }).Single());
        }

        [Fact]
        public void ReportExpensesByEmployeesListsEachEmployeesExpensesOfTheStatusWithTheirTotal()
        {
            var logic = Portal.NewLogic();
            var employee = NewEmployee(logic);
            // Three April expenses (two of status 1 and one of status 2) and one May expense of
            // status 1.
            foreach (var (day, text, value, status) in new[] { (new DateTime(2026, 4, 6), "Train ticket", 12.5, 1), (new DateTime(2026, 4, 9), "Hotel night", 80.0, 1), (new DateTime(2026, 4, 10), "Taxi refused", 30.0, 2), (new DateTime(2026, 5, 2), "Lunch May", 9.0, 1) })
                logic.Database.GenericRepository.Execute("INSERT INTO Expenses (IdExpenses, IdEmployees, Date, Description, Value, Status) VALUES (@id, @employee, @day, @text, @value, @status)",
                    new { id = Guid.NewGuid(), employee = employee.IdEmployees, day, text, value, status });
            using (var browser = Admin().Get("ReportExpensesByEmployees.aspx"))
            {
                // With the list set to 1, the report shows the status-1 April expenses and their
                // total; the status-2 one and May's are left out.
                browser.Post(("TreeDeps$sel", employee.IdEmployees.ToString()), ("ASPxDateEditStartDate", "2026-04-01"), ("ASPxDateEditEndDate", "2026-04-30"), ("ASPxRadioButtonList", "1"), ("ASPxButtonReport", "Generate"));
                Assert.Contains("Hotel night", browser.Html);
                // Commas are turned into points so that either decimal separator matches the
                // total: 12.5 + 80 = 92.50.
                Assert.Contains("92.50", browser.Html.Replace(",", "."));
                Assert.DoesNotContain("Taxi refused", browser.Html);
                Assert.DoesNotContain("Lunch May", browser.Html);
            }
        }

        /// <summary>
        /// Each row names a page and its start date, end date and button fields; posting an end
        /// before the start must bring the range message.
        /// </summary>
        [Theory]
        [InlineData("time/track/ReportEmployeesSchedules.aspx", "ASPxDateEdit1", "ASPxDateEdit2", "ASPxButtonReport")]
        [InlineData("time/track/ReportEmployeesScales.aspx", "ASPxDateEditStartDate", "ASPxDateEditEndDate", "ASPxButtonReport")]
        [InlineData("ReportBalance.aspx", "ASPxDateEdit1", "ASPxDateEdit2", "ASPxButtonReport")]
        [InlineData("ReportAccumulatedPerWeek.aspx", "ASPxDateEdit1", "ASPxDateEdit2", "ASPxButtonReport")]
        [InlineData("ReportExpensesByEmployees.aspx", "ASPxDateEditStartDate", "ASPxDateEditEndDate", "ASPxButtonReport")]
        [InlineData("SchedulesChangesRequestsList.aspx", "ASPxDateEdit1", "ASPxDateEdit2", "ASPxButtonConsult")]
        public void ReportsRefuseAPeriodThatEndsBeforeItStarts(string page, string start, string end, string button)
        {
            // The dates are reversed on purpose: 30 April to 1 April.
            using (var browser = Admin().Get(page))
                Assert.Contains("may not exceed the end date", browser.Post((start, "2026-04-30"), (end, "2026-04-01"), (button, "Go")).Html);
        }

        // Effective work, the day resume with package hours and the monthly time sheet: the days of the work resume (logicReportGeneral.ConsultData).

        /// <summary>A day of the work resume as the recalculation leaves it: the clock times, 8 expected hours, the effective hours and the extra ones approved.</summary>
        private static WorkResumeDto WorkDay(Logic logic, EmployeeDto employee, DateTime day, double[] clocks, double efective)
        {
            // Times are held as offsets from GetMinimunDate, so zero.AddHours(8) stands for eight
            // hours.
            DateTime zero = SharedUtils.GetMinimunDate();
            // Hours over the 8 expected are extra: 8.5 gives 0.5, and anything under 8 gives 0.
            double extra = Math.Max(0, efective - 8);
            // The clock times are four marks in the day, from M1 to M4, for example 9, 13, 14 and
            // 18.5 for 09:00, 13:00, 14:00 and 18:30. ExtraHoursToDisplay holds the extra as
            // hh:mm, for example 00:30.
            var resume = new WorkResumeDto { IdWorkResume = Guid.NewGuid(), IdEmployee = employee.IdEmployees, Date = day, StartOfDay = day, EndOfDay = day.GetEndDay(),
                IdSchedules = Oids.idSchedules, M1 = day.AddHours(clocks[0]), M2 = day.AddHours(clocks[1]), M3 = day.AddHours(clocks[2]), M4 = day.AddHours(clocks[3]),
                MinWorkHours = zero.AddHours(8), EfectiveWorkHours = zero.AddHours(efective), LateTime = zero, ExtraHours = zero.AddHours(extra), ExtraHoursAproved = true,
                ExtraHoursToDisplay = TimeSpan.FromHours(extra).ToString("hh\\:mm") };
            logic.Database.GenericRepository.Insert(resume);
            return resume;
        }

        [Fact]
        public void EfectiveWorkShowsTheDaysAndTheSummaryOfAnEmployee()
        {
            var logic = Portal.NewLogic();
            // The overload with a name and number gives an enabled employee, which the admin's
            // tree shows; the report title reads "9611 - name".
            EmployeeDto employee = NewEmployee(logic, "EW " + Guid.NewGuid().ToString("N"), 9611);
            WorkDay(logic, employee, new DateTime(2026, 4, 6), new[] { 9, 13, 14, 18.5 }, 8.5);
            WorkDay(logic, employee, new DateTime(2026, 4, 7), new[] { 8, 12, 13, 17.25 }, 8.25);
            using (var browser = Open("EfectiveWork.aspx"))
            {
                // The tree and the two dates are reused for each press, so every post selects the
                // same employee and month.
                var (tree, start, end) = (("TreeDeps$sel", employee.IdEmployees.ToString()), ("ASPxDateEdit1", "2026-04-01"), ("ASPxDateEdit2", "2026-04-30"));
                browser.Post(tree, start, end, ("ASPxButtonReport", "See report"));
                // The 6th reads 09:00 to 18:30 with 08:00 expected, 08:30 worked and 00:30 extra;
                // the 7th ends at 17:15 with 08:15 worked.
                Assert.Matches("(?s)9611 - " + employee.Name + ".*>06-04-2026<.*>09:00<.*>18:30<.*>08:00<.*>08:30<.*>00:30<.*>07-04-2026<.*>17:15<.*>08:15<", browser.Html);
                browser.Post(tree, start, end, ("ASPxButtonSeeResume", "See summary"));
                // The summary sums the two days: 16:00 expected, 16:45 worked, and 00:45 extra
                // (0:30 + 0:15).
                Assert.Matches("(?s)" + employee.Name + "<.*>16:00<.*>16:45<.*>00:45<", browser.Html);
                // Starting on 1 May and ending on 30 April must bring the range message.
                Assert.Contains("may not exceed the end date", browser.Post(tree, ("ASPxDateEdit1", "2026-05-01"), end, ("ASPxButtonReport", "See report")).Html);
            }
        }

        [Fact]
        public void MonthlyTimeSheetShowsTheDaysOfAnEmployee()
        {
            var logic = Portal.NewLogic();
            EmployeeDto employee = NewEmployee(logic, "TS " + Guid.NewGuid().ToString("N"), 9613);
            WorkDay(logic, employee, new DateTime(2026, 4, 6), new[] { 9, 13, 14, 18.0 }, 8);
            WorkDay(logic, employee, new DateTime(2026, 4, 8), new[] { 8.5, 12.5, 13.5, 17.5 }, 8);
            using (var browser = Open("time/track/ReportMonthlyTimeSheet.aspx"))
            {
                var (tree, end) = (("TreeDeps$sel", employee.IdEmployees.ToString()), ("ASPxDateEdit2", "2026-04-30"));
                browser.Post(tree, ("ASPxDateEdit1", "2026-04-01"), end, ("ASPxButtonReport", "See report"));
                // Days on the 6th and the 8th with their first entry and last exit; the employee
                // line is expected after them.
                Assert.Matches("(?s)9613 - " + employee.Name + ".*>06-04-2026<.*>09:00<.*>18:00<.*>08-04-2026<.*>08:30<.*>17:30<.*>Employee:<", browser.Html);
                Assert.Contains("may not exceed the end date", browser.Post(tree, ("ASPxDateEdit1", "2026-05-01"), end, ("ASPxButtonReport", "See report")).Html);
            }
        }

        /// <summary>The work resume of one employee as the pages ask it: the day table and the employees (and the totals when getResume).</summary>
        private static (DataTable days, DataTable employees, DataTable totals) WorkResumeTables(Logic logic, EmployeeDto employee, bool details, bool byType, EmployeeDto second = null)
        {
            DataTable days = null, employees = null, totals = null, other = null;
            // The ids go in as strings in an ArrayList, leaving out a null second employee. The
            // other tables the call fills are all read into one discarded variable.
            Reporting.logicReportGeneral.ConsultData(logic, new System.Collections.ArrayList(new[] { employee, second }.Where(e => e != null).Select(e => e.IdEmployees.ToString()).ToList()), new DateTime(2026, 4, 1), new DateTime(2026, 4, 30),
                false, false, false, false, details, false, ref days, ref other, ref other, ref other, ref other, ref employees, ref other, ref other, ref other, ref other, ref totals,
                false, byType, false, false, false, byType, false, byType);
            return (days, employees, totals);
        }

        /// <summary>The page stays behind its module check (no licence here); its job is tried through the calls it makes after the check.</summary>
        [Fact]
        public void DayResumeWithPackageHoursBehindTheModuleCheck()
        {
            var logic = Portal.NewLogic();
            // The report classes read the user and the role from EmployeeDetails, so an empty role
            // is set with the admin user.
            logic.EmployeeDetails = new EmployeeDetailsDto { User = new UserDto { Username = "admin" }, Role = new RoleDto() };
            EmployeeDto employee = NewEmployee(logic, "PH " + Guid.NewGuid().ToString("N"), 9612);
            // Added to the loaded auxiliary employees as well, since NewLogic loaded them before
            // this employee existed.
            logic.AuxiliarTables.Employees.Add(employee);
            // The same 8.5-hour day on the 6th and the 7th, with approved package totals of 30 and
            // -15 on those days.
            foreach (var (day, package) in new[] { (new DateTime(2026, 4, 6), 30f), (new DateTime(2026, 4, 7), -15f) })
            {
                WorkDay(logic, employee, day, new[] { 9, 13, 14, 18.5 }, 8.5);
                logic.Database.GenericRepository.Insert(new HourPackageResumeDto { IdHoursPackageResume = Guid.NewGuid(), IdEmployee = employee.IdEmployees, Date = day, Day = day.Day, Month = 4, Year = 2026, Total = package, Approved = true });
            }
            // Two movements: one on the 7th with the justification Doctor, shown as "Doctor; " in
            // that day's details, and one on the 6th with none.
            logic.Database.GenericRepository.Execute("INSERT INTO Moviments (IdMoviments, IdEmployee, Date, Ignored, ApprovedBySuperior, Justification) VALUES (@Id, @Employee, @Date, 0, 1, @Text), (@Id2, @Employee, @Date2, 0, 1, NULL)",
                new { Id = Guid.NewGuid(), Employee = employee.IdEmployees, Date = new DateTime(2026, 4, 7, 8, 0, 0), Text = "Doctor", Id2 = Guid.NewGuid(), Date2 = new DateTime(2026, 4, 6, 8, 0, 0) });
            // A second employee's package hours and balance carried from March stay out of the first one's.
            EmployeeDto other = NewEmployee(logic, "PI " + Guid.NewGuid().ToString("N"), 9616);
            logic.AuxiliarTables.Employees.Add(other);
            // The second employee works 9 hours on the 6th, has a package total of 60 that day,
            // and a balance of 45 carried from March.
            WorkDay(logic, other, new DateTime(2026, 4, 6), new[] { 9, 13, 14, 19.0 }, 9);
            logic.Database.GenericRepository.Insert(new HourPackageResumeDto { IdHoursPackageResume = Guid.NewGuid(), IdEmployee = other.IdEmployees, Date = new DateTime(2026, 4, 6), Day = 6, Month = 4, Year = 2026, Total = 60, Approved = true });
            logic.Database.GenericRepository.Insert(new HourPackageDto { IdHoursPackage = Guid.NewGuid(), IdEmployee = other.IdEmployees, Date = new DateTime(2026, 3, 6), Day = new DateTime(2026, 3, 6), Month = 3, Year = 2026, Balance = 45 });
            var (days, employees, _) = WorkResumeTables(logic, employee, true, false, other);
            var report = new EmplDayResumeMovsWithPackageHoursAndMovsDetailsXtraReport(logic);
            report.addData(employees, days, new DateTime(2026, 4, 1), new DateTime(2026, 4, 30), "Company", "", false);
            // Collects the text of every div in the export, joined with bars, so whole rows of
            // cells can be checked in order.
            string html = report.ExportToHtmlString(), cells = string.Join("|", Regex.Matches(html, "<div>([^<]*)</div>").Cast<Match>().Select(m => m.Groups[1].Value));
            Assert.Matches("(?s)9612 - " + employee.Name + ".*>06-04-2026<.*>18:30<.*>00:30<.*>00:15<.*>00:15<.*>07-04-2026<.*>-00:15<.*>00:15<.*>Doctor; <", html);
            // The 6th's row: clock marks, 08:00 expected, 08:30 worked and 00:30 extra, then the
            // package and balance cells as the report shows them.
            Assert.Contains("|06-04-2026|Monday|09:00|13:00|14:00|18:30|08:00|08:30|00:30|00:00|00:30|00:15|00:15|", cells);
            // The second employee's row ends with 00:45 and 01:00 and then 01:45, which is 45 and
            // 60 minutes together. None of these values shows in the first employee's rows.
            Assert.Contains("9616 - " + other.Name + " (Department)|Date|Day|Entry|Exit|Entry|Exit|Expected hours|Effective hours|Extra hours|Balance|Package hours|Month|Total balance|Details|06-04-2026|Monday|09:00|13:00|14:00|19:00|08:00|09:00|01:00|00:45|01:00|01:00|01:45|", cells);
            using (var browser = Admin())
                Assert.Contains("Module not purchased", browser.Get("ReportEmployeesDayResumeWithPackageHours.aspx").Html);
        }

        /// <summary>
        /// The summary sums the days' expected, effective and extra hours and, in hours, the extra hours by type (as entered); the columns by type
        /// show each day's quantity weighed by its type's factor.
        /// </summary>
        [Fact]
        public void EfectiveWorkSummaryAndExtraHoursByType()
        {
            var logic = Portal.NewLogic();
            logic.EmployeeDetails = new EmployeeDetailsDto { User = new UserDto { Username = "admin" }, Role = new RoleDto() };
            EmployeeDto employee = NewEmployee(logic, "XT " + Guid.NewGuid().ToString("N"), 9614);
            logic.AuxiliarTables.Employees.Add(employee);
            // The Sunday, 5 April, has 9 hours worked and 1 extra; the 6th has exactly 8.
            WorkResumeDto sunday = WorkDay(logic, employee, new DateTime(2026, 4, 5), new[] { 9, 13, 14, 19.0 }, 9);
            WorkDay(logic, employee, new DateTime(2026, 4, 6), new[] { 9, 13, 14, 18.0 }, 8);
            // Two extra-hour entries on the Sunday's resume: 1 hour of the Sundays type and 1.5 of
            // the nocturnal type.
            foreach (var (type, quantity) in new[] { (Oids.idTypeExtraHoursSundays, 1m), (Oids.idTypeExtraHoursNocturnal, 1.5m) })
                logic.Database.GenericRepository.Insert(new ExtraHourDto { IdExtraHours = Guid.NewGuid(), IdEmployee = employee.IdEmployees, StartDate = sunday.Date.AddHours(18),
                    EndDate = sunday.Date.AddHours(19), IdTypeExtraHours = type, IdWorkResume = sunday.IdWorkResume, Quantity = quantity });
            // Sets the Sundays type's factor to 2 in the loaded tables only, so the Sunday
            // quantity of 1 shows as 02:00 in the column for that type.
            logic.AuxiliarTables.TypeExtraHours.Single(t => t.IdTypeExtraHours == Oids.idTypeExtraHoursSundays).Factor = 2;
            // Another employee's extra hours stay out of this one's totals.
            EmployeeDto other = NewEmployee(logic, "XU " + Guid.NewGuid().ToString("N"), 9615);
            logic.AuxiliarTables.Employees.Add(other);
            logic.Database.GenericRepository.Insert(new ExtraHourDto { IdExtraHours = Guid.NewGuid(), IdEmployee = other.IdEmployees, StartDate = sunday.Date.AddHours(18),
                EndDate = sunday.Date.AddHours(19), IdTypeExtraHours = Oids.idTypeExtraHoursNocturnal, IdWorkResume = WorkDay(logic, other, sunday.Date, new[] { 9, 13, 14, 19.0 }, 9).IdWorkResume, Quantity = 2 });
            var (days, employees, totals) = WorkResumeTables(logic, employee, false, true, other);
            // One totals row per employee: 1.5 nocturnal hours for this one and 2 for the other.
            Assert.Equal(new[] { "1.5", "2" }, totals.Rows.Cast<DataRow>().Select(r => r["totalNocturnal"]));
            var byType = new XtraReportEfectiveWorkWithParamExtraHours(logic);
            byType.addData(employees, days, new DateTime(2026, 4, 1), new DateTime(2026, 4, 30), "", false);
            // The Sunday's row: exit 19:00, 09:00 worked, 01:00 extra, then the columns by type,
            // where the Sundays quantity shows as 02:00 after its factor.
            Assert.Matches("(?s)>05-04-2026<.*>19:00<.*>09:00<.*>01:00<.*>00:00<.*>00:00<.*>02:00<.*>00:00<.*>00:00<.*>06-04-2026<", byType.ExportToHtmlString());
            var resume = new XtraReportEfectiveWorkWithResume(logic);
            resume.addData(employees, days, totals, new DateTime(2026, 4, 1), new DateTime(2026, 4, 30), "", false);
            // The summary shows 16:00 expected, 17:00 worked and 01:00 extra, then the hours by
            // type as entered: 1 for Sundays and 1.5 nocturnal, with no factor applied.
            Assert.Matches("(?s)>06-04-2026<.*>16:00<.*>17:00<.*>01:00<.*>0<.*>0<.*>0<.*>0<.*>1<.*>0<.*>1.5<", resume.ExportToHtmlString());
        }
    }
}
