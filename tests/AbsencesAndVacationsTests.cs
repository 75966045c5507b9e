/*
 * Drives the portal's absence, vacation and package-hours features end to end and checks what they
 * store. Most tests seed rows through a new Logic's Database (employees, reasons, absences,
 * vacations, resumes, schedules), then work the pages through a WebSession that logs in, gets a
 * page and posts its form fields by name, and at the end read the page's HTML and the database
 * back. The shared helpers place every dated fixture around Thursday, the first Thursday of March
 * of the current year, so that the weekend always falls at offsets +2 and +3. Other helpers open a
 * day's panel from EmployeesTreatment and rewrite a month field of the vacation map. The class
 * belongs to xUnit's "portal" collection, so its tests do not run in parallel with the other tests
 * of that collection.
 */
using System;
using System.Linq;
using time.track.logic;
using time.track.logic.Dtos;
using Xunit;
using SharedUtils = time.track.logic.SharedUtils;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using static time.track.tests.Portal;

namespace time.track.tests
{
    [Collection("portal")]
    public class AbsencesAndVacationsTests
    {
        /// <summary>
        /// Adds an enabled employee under Oids.idDepartment and returns its id. Unlike AddEmployee
        /// further down, it sets no employee number.
        /// </summary>
        static Guid NewEmployee(Logic logic)
        {
            // The Guid in the name makes every employee's text unique, so a check that searches a
            // page for the name cannot match an employee left by an earlier run on the same
            // database.
            var employee = new EmployeeDto { IdEmployees = Guid.NewGuid(), Name = "Test " + Guid.NewGuid(), Enable = true, IdDepartment = Oids.idDepartment };
            logic.Database.GenericRepository.Insert(employee);
            return employee.IdEmployees;
        }

        [Fact]
        public void ApproveOlderVacationsListsAndApprovesTheOlderDays()
        {
            // A resume of the current year with 4.5 older days waits for approval. The page must
            // list it by its id, and after the approval OlderApproved must be set in the database.
            var logic = Portal.NewLogic();
            var employee = NewEmployee(logic);
            var resume = new VacationResumeDto { IdVacationsResume = Guid.NewGuid(), IdEmployee = employee, Year = DateTime.Now.Year, Older = 4.5f, Code = "OLD" };
            logic.Database.AddVacationResumeDto(resume);
            using (var browser = Consult("ApproveOlderVacations.aspx", employee))
            {
                Assert.Contains(resume.IdVacationsResume.ToString(), browser.Html);
                // Posts the employee chosen in the department tree, the resume ticked in the grid
                // and the approve button, all in one request.
                browser.Post(("TreeDeps$sel", employee.ToString()), ("ASPxGridView1$sel", resume.IdVacationsResume.ToString()), ("ASPxButtonApproveSelected", "Approve selected"));
                // Only the id inside a value attribute has to be gone after the approval; the id
                // may still appear elsewhere in the page without failing this check.
                Assert.DoesNotContain("value=\"" + resume.IdVacationsResume, browser.Html);
            }
            // The approval is read back by employee and current year, the same year the resume was
            // added with.
            Assert.True(logic.Database.GetVacationResumeDtoByEmployeeAndYear(employee, DateTime.Now.Year).OlderApproved);
        }

        [Fact]
        public void ApproveVacationsAdminApprovesAPendingVacation()
        {
            var logic = Portal.NewLogic();
            var employee = NewEmployee(logic);
            var day = new DateTime(2026, 8, 3);
            // A pending vacation of one day, with a distinctive observation text that the page
            // must show.
            var vacation = new VacationDto { IdVacations = Guid.NewGuid(), IdEmployees = employee, StartDate = day, EndDate = day, DateOfProccess = day, NumberDays = 1, Observations = "vacation to approve" };
            logic.Database.GenericRepository.Insert(vacation);
            using (var browser = Consult("ApproveVacationsAdmin.aspx", employee))
            {
                Assert.Contains("vacation to approve", browser.Html);
                // Only the approve button is posted, with no row chosen. The check that follows
                // needs only that the vacation is still listed for the employee, and it does not
                // look at its approval flags.
                browser.Post(("ASPxButtonApprove", "OK"));
            }
            Assert.Contains(logic.Database.GetVacationListDto(new System.Collections.Generic.List<Guid> { employee }), v => v.IdVacations == vacation.IdVacations);
        }

        [Fact]
        public void ApproveAbsencesAdminApprovesAPendingAbsence()
        {
            var logic = Portal.NewLogic();
            // The employee gets a random name and its own RhEmployeeNumber, and the reason is
            // inserted before the absence that points at it through Reason.
            var employee = new EmployeeDto { IdEmployees = Guid.NewGuid(), Name = "Person absent " + Guid.NewGuid().ToString("N"), Enable = true, IdDepartment = Oids.idDepartment, RhEmployeeNumber = "4410" };
            logic.Database.GenericRepository.Insert(employee);
            var reason = new ReasonDto { IdReasons = Guid.NewGuid(), Name = "Reason to approve", Code = "APR", Abbreviation = "APR", Description = "to approve" };
            logic.Database.GenericRepository.Insert(reason);
            var day = new DateTime(2026, 9, 7);
            var absence = new AbsenceDto { IdAbsences = Guid.NewGuid(), IdEmployees = employee.IdEmployees, Reason = reason.IdReasons, StartDate = day, EndDate = day, DateOfProccess = day, Comments = "absence to approve" };
            logic.Database.GenericRepository.Insert(absence);
            using (var browser = Consult("ApproveAbsencesAdmin.aspx", employee.IdEmployees))
            {
                Assert.Contains("absence to approve", browser.Html);
                // The employee is chosen in the tree before the approval. After the post the
                // absence's comment must be gone from the page, and the stored absence must read
                // Approved.
                browser.Post(("TreeDeps$sel", employee.IdEmployees.ToString()), ("ASPxButtonApprove", "OK"));
                Assert.DoesNotContain("absence to approve", browser.Html);
            }
            Assert.True(logic.Database.GetAbsenceDto(absence.IdAbsences).Approved);
        }

        // Behind the package hours check: PackageHoursToJustificationByEmployee justifies a day's package,
        // PackageHoursApprove approves it, PackageHoursResume lists it in its range.
        [Fact]
        public void PackageHoursAreJustifiedApprovedAndListedInTheirRange()
        {
            // One package of 45 on the day moves through the states in order: waiting for the
            // employee's justification, then waiting for approval, then listed by range.
            var logic = Portal.NewLogic();
            var ids = new System.Collections.Generic.List<Guid> { NewEmployee(logic) };
            var day = new DateTime(2026, 8, 3);
            logic.Database.GenericRepository.Insert(new HourPackageResumeDto { IdEmployee = ids[0], Date = day, Day = 3, Month = 8, Year = 2026, Total = 45 });
            // Single() fails if anything other than exactly one pending row exists for the new
            // employee, so the list is limited to the ids given.
            var pending = logic.Database.GetHourPackageResumeListDtoToJustificationByEmployee(ids).Single();
            Assert.False(logic.Database.CheckIfDayIsLocked(ids[0], day));
            // Once JustificationByEmployee is set and saved, the row leaves the justification
            // list; the update's return value must be true.
            pending.JustificationByEmployee = true;
            Assert.True(logic.Database.UpdateHourPackageResumeDto(pending));
            Assert.Empty(logic.Database.GetHourPackageResumeListDtoToJustificationByEmployee(ids));
            // The same row now shows on the approval list (called with false). Setting Approved
            // and a real hour-package type takes it off that list.
            var toApprove = logic.Database.GetHourPackageResumeListDtoToApproveByEmployees(ids, false).Single();
            toApprove.Approved = true;
            toApprove.IdTypeHourPackageReal = Oids.idTypeHoursPackageRealPackageHours;
            logic.Database.UpdateHourPackageResumeDto(toApprove);
            Assert.Empty(logic.Database.GetHourPackageResumeListDtoToApproveByEmployees(ids, false));
            // The range from the day to the next day holds the row with all three values kept. The
            // range from the next day to the one after holds nothing, so a row dated on the
            // range's first day counts only in a range that starts on it.
            var listed = logic.Database.GetHourPackageResumeListDto(ids, day, day.AddDays(1)).Single();
            Assert.Equal((true, true, 45f), (listed.JustificationByEmployee, listed.Approved, listed.Total));
            Assert.Empty(logic.Database.GetHourPackageResumeListDto(ids, day.AddDays(1), day.AddDays(2)));
        }

        // Behind the package hours check: PackageHoursAvailable shows the month's stored balance, else the balance worked out for the month.
        [Fact]
        public void PackageHoursAvailableReadsTheMonthsBalance()
        {
            var logic = Portal.NewLogic();
            // Two employees: stored gets a package row for the current month with Balance 90, and
            // computed gets none.
            Guid stored = NewEmployee(logic), computed = NewEmployee(logic);
            logic.Database.GenericRepository.Insert(new HourPackageDto { IdEmployee = stored, Balance = 90, Date = DateTime.Now, Day = DateTime.Today, Month = DateTime.Now.Month, Year = DateTime.Now.Year });
            var packages = logic.Database.GetHourPackageListDto(new System.Collections.Generic.List<Guid> { stored, computed });
            // The stored month's Balance comes back as 90. The other employee has no row in the
            // list, and its total package hours for now work out to 0.
            Assert.Equal(90f, packages.Single(x => x.Month == DateTime.Now.Month && x.Year == DateTime.Now.Year).Balance);
            Assert.DoesNotContain(packages, x => x.IdEmployee == computed);
            Assert.Equal(0, logic.Core.GetTotalPackageHours(computed, DateTime.Now));
        }

        /// <summary>
        /// Each of the four package-hours pages, opened by the administrator, answers with the
        /// module message instead of its content.
        /// </summary>
        [Theory]
        [InlineData("PackageHoursToJustificationByEmployee.aspx")]
        [InlineData("time/track/portal/PackageHoursAvailable.aspx")]
        [InlineData("time/track/portal/PackageHoursApprove.aspx")]
        [InlineData("time/track/portal/PackageHoursResume.aspx")]
        public void PackageHoursPagesNeedTheirModule(string url)
        {
            // LogIn returns the session, so Get chains on it; the using block disposes the session
            // after the check.
            using (var browser = new WebSession())
                Assert.Contains("Module not purchased", browser.LogIn("admin", "admin").Get(url).Html);
        }

        [Fact]
        public void ReportEmployeesAbsencesShowsTheAbsenceDays()
        {
            var logic = Portal.NewLogic();
            var employee = NewEmployee(logic);
            // JustifiedAbsences is set and the abbreviation is distinctive, because it is the text
            // the report must show on the absent days.
            var reason = new ReasonDto { IdReasons = Guid.NewGuid(), Name = "Reason reported", Code = "RR", Abbreviation = "RRa", Description = "reported", JustifiedAbsences = true };
            logic.Database.GenericRepository.Insert(reason);
            logic.Database.GenericRepository.Insert(new AbsenceDto { IdAbsences = Guid.NewGuid(), IdEmployees = employee, Reason = reason.IdReasons, StartDate = new DateTime(2026, 3, 3), EndDate = new DateTime(2026, 3, 4), DateOfProccess = new DateTime(2026, 3, 3), Approved = true, ApprovedBySuperior = true });
            using (var browser = new WebSession())
            {
                // Chooses the employee, a date range that holds both absent days and the report
                // button.
                browser.LogIn("admin", "admin").Get("ReportEmployeesAbsences.aspx")
                    .Post(("TreeDeps$sel", employee.ToString()), ("ASPxDateEdit1", "2026-03-01"), ("ASPxDateEdit2", "2026-03-20"), ("ASPxButtonReport", "See"));
                Assert.Contains("RRa", browser.Html);
            }
        }

        [Fact]
        public void ReportEmployeesAbsencesLeavesTheNextEmployeesDaysBlank()
        {
            // One employee has one absent day and a second has none. The reason's abbreviation
            // must appear once in each report, so the second employee's row does not repeat the
            // first one's day.
            var logic = Portal.NewLogic();
            var reason = new ReasonDto { IdReasons = Guid.NewGuid(), Name = "Reason of one day", Code = "ONE", Abbreviation = "ONED", Description = "one day", JustifiedAbsences = true };
            logic.Database.GenericRepository.Insert(reason);
            var absent = NewEmployee(logic);
            logic.Database.GenericRepository.Insert(new AbsenceDto { IdAbsences = Guid.NewGuid(), IdEmployees = absent, Reason = reason.IdReasons, StartDate = new DateTime(2026, 3, 3), EndDate = new DateTime(2026, 3, 3), DateOfProccess = new DateTime(2026, 3, 3), Approved = true, ApprovedBySuperior = true });
            // The report input is built by hand: each EmployeeReportDto carries its id as its
            // name.
            var employees = new[] { absent, NewEmployee(logic) }.Select(id => new EmployeeReportDto { IdEmployees = id, Name = id.ToString() }).ToList();
            // The page's calls after the employees are chosen: the rows, then the report (with or without the department).
            var rows = logic.ReportsManager.Absence.GetAbsenceReport(employees, new DateTime(2026, 3, 1), new DateTime(2026, 3, 5));
            // Gives the Logic a user named admin before the reports are built from it, as a page
            // would have after logging in.
            logic.EmployeeDetails = new EmployeeDetailsDto { User = new UserDto { Username = "admin" } };
            var report = new EmployeesAbsencesXtraReport(logic);
            report.AddData(rows, new DateTime(2026, 3, 1), new DateTime(2026, 3, 5), "Faults", false);
            var withDepartment = new EmployeesAbsencesWithDepartmentXtraReport(logic);
            withDepartment.AddData(rows, new DateTime(2026, 3, 1), new DateTime(2026, 3, 5), "Faults", false);
            foreach (var html in new[] { report.ExportToHtmlString(), withDepartment.ExportToHtmlString() })
                Assert.Single(Regex.Matches(html, ">ONED<"));
        }

        [Fact]
        public void ReportVacationsOverallShowsAVacationOfTheMonth()
        {
            var logic = Portal.NewLogic();
            // The employee's random name is what the report must show, next to the vacation on its
            // day.
            var employee = new EmployeeDto { IdEmployees = Guid.NewGuid(), Name = "Person on vacation " + Guid.NewGuid().ToString("N"), Enable = true, IdDepartment = Oids.idDepartment, RhEmployeeNumber = "4401" };
            logic.Database.GenericRepository.Insert(employee);
            var day = new DateTime(2026, 11, 30);
            // An approved vacation of one day, on the last day of its month.
            logic.Database.GenericRepository.Insert(new VacationDto { IdVacations = Guid.NewGuid(), IdEmployees = employee.IdEmployees, StartDate = day, EndDate = day, DateOfProccess = day, NumberDays = 1, Approved = true });
            using (var browser = new WebSession())
            {
                browser.LogIn("admin", "admin").Get("time/track/ReportVacationsOverall.aspx")
                    .Post(("TreeDeps$sel", employee.IdEmployees.ToString()), ("ASPxComboBoxYear", "16"), ("ASPxComboBoxPeriod", "0"), ("ASPxComboBoxMonth", "10"), ("ASPxButtonReport", "Report"));
                Assert.Contains(employee.Name, browser.Html);
                // The report must carry the month heading and a cell for day 30; the month has 30
                // days, so a day 31 cell must not appear.
                Assert.Contains("<div>11/2026</div>", browser.Html);
                Assert.Contains("<div>30</div>", browser.Html);
                Assert.DoesNotContain("<div>31</div>", browser.Html);
            }
        }

        [Fact]
        public void PanelVacationDetailsAsksForTheType()
        {
            using (var browser = new WebSession())
            {
                // Saving with no type chosen must keep the panel and show the message asking for
                // the reason.
                browser.LogIn("admin", "admin").Get("time/track/portal/PanelVacationDetails.aspx").Post(("ButtonSave", "Save"));
                Assert.Contains("Please introduce the absences reasean", browser.Html);
            }
        }

        [Fact]
        public void PanelVacationDetailsSavesAVacationOfTheChosenType()
        {
            var logic = Portal.NewLogic();
            var employee = NewEmployee(logic);
            // none is a zero duration, durations being kept as times on the minimum date, so the
            // manual fields of the work resume start empty.
            DateTime day = new DateTime(2026, 4, 6), none = SharedUtils.GetMinimunDate();
            // EmployeesTreatment lists the day only through this work resume, which runs from the
            // start of the day to its last second.
            logic.Database.AddWorkResumeDto(new WorkResumeDto { IdWorkResume = Guid.NewGuid(), IdEmployee = employee, Date = day, StartOfDay = day, EndOfDay = day.GetEndDay(), ExtraHoursManualValue = none, EfectiveWorkHoursManualValue = none });
            // The tree selection is posted again on every request, as the tree's state is not
            // relied on to survive between posts.
            var selected = ("TreeDeps$sel", employee.ToString());
            using (var browser = Admin())
            {
                // The employee's day in EmployeesTreatment opens his vacations; New opens the details.
                browser.Get("EmployeesTreatment.aspx").Post(selected, ("ASPxDateEdit1", "2026-04-06"), ("ASPxDateEdit2", "2026-04-06"), ("ASPxButtonConsult", "Consult"));
                // The pattern takes the postback name of the vacations link (ctl00$, then no quote
                // or ampersand, up to $LinkButtonvacations); posting it as __EVENTTARGET acts as a
                // click on the link.
                browser.Post(selected, ("__EVENTTARGET", Regex.Match(browser.Html, "ctl00\\$[^&'\"]*\\$LinkButtonvacations").Value));
                Assert.Contains("showPanelVacations();", browser.Html);
                browser.Get("time/track/portal/PanelVacationList.aspx").Post(("ButtonNew", "New"));
                browser.Get("time/track/portal/PanelVacationDetails.aspx");
                // Finds the value of the option whose visible text is Vacations, so the test does
                // not depend on the option's position.
                string type = Regex.Match(browser.Html, "<option value=\"(\\d+)\"[^>]*>\\s*Vacations\\s*<").Groups[1].Value;
                // Two days are posted, and the check below expects them stored as a single
                // vacation counting 2 days of type idVacationsDay.
                browser.Post(("ASPxComboBoxType", type), ("ASPxDateEditStartDate", "2026-04-06"), ("ASPxDateEditEndDate", "2026-04-07"), ("ButtonSave", "Save"));
                Assert.Contains("There where added", browser.Html);
            }
            // Assert.Single fails if the save produced more or fewer records than one.
            var vacation = Assert.Single(logic.Database.GetVacationListDto(new System.Collections.Generic.List<Guid> { employee }, null, null, 0));
            Assert.Equal((Oids.idVacationsDay, 2f), (vacation.TypeVacation, vacation.NumberDays));
        }

        [Fact]
        public void PanelVacationListNewOpensTheDetails()
        {
            using (var browser = new WebSession())
            {
                // New on the list page must answer with the script that shows the details panel.
                browser.LogIn("admin", "admin").Get("time/track/portal/PanelVacationList.aspx").Post(("ButtonNew", "New"));
                Assert.Contains("showPanel();", browser.Html);
            }
            var logic = Portal.NewLogic();
            // The ids are random and only rows are inserted, so the data-layer methods below work
            // on an employee with no employee record.
            Guid idEmployee = Guid.NewGuid(), idVacation = Guid.NewGuid(), idResume = Guid.NewGuid();
            logic.Database.GenericRepository.Insert(new VacationDto { IdVacations = idVacation, IdEmployees = idEmployee, StartDate = DateTime.Today, EndDate = DateTime.Today, DateOfProccess = DateTime.Today });
            logic.Database.GenericRepository.Insert(new VacationResumeDto { IdVacationsResume = idResume, IdEmployee = idEmployee, Year = 2026, Total = 22, Used = 3, Code = "", Notes = "" });
            // The vacation inserted just before is the one row the delete must report.
            Assert.Equal(1, logic.DbMethods.delEmployeeVacations(idEmployee.ToString(), idVacation.ToString()));
            // Writes the year's resume with 22 in total, 2 used and a note. The row read back must
            // carry the used days and the note exactly as written.
            logic.DbMethods.UpdateVacationsResume(idResume.ToString(), idEmployee.ToString(), 2026, 22, 2, 0, "", "Two used");
            var row = logic.DbMethods.GetEmployeeYearVacationsResume(idEmployee.ToString(), 2026).Rows[0];
            Assert.Equal(2d, Convert.ToDouble(row["used"]));
            Assert.Equal("Two used", row["notes"]);
        }

        [Fact]
        public void VacationsBookingAddsTheVacationOfTheSelectedEmployee()
        {
            var logic = Portal.NewLogic();
            // TypeOfApproval 0 and an employee number, so the employee can be picked in
            // EmployeesDataAssignment's grid.
            var employee = new EmployeeDto { IdEmployees = Guid.NewGuid(), Name = "Person booking " + Guid.NewGuid().ToString("N"), Enable = true, IdDepartment = Oids.idDepartment, TypeOfApproval = 0, RhEmployeeNumber = "8801" };
            logic.Database.GenericRepository.Insert(employee);
            using (var browser = new WebSession().LogIn("admin", "admin"))
            {
                browser.Get("EmployeesDataAssignment.aspx");
                // The action's option value is found by its visible text, as with the vacation
                // type above.
                string option = Regex.Match(browser.Html, "<option value=\"(\\d+)\">\\s*Vacations booking\\s*<").Groups[1].Value;
                // Ticking the employee and applying the booking action must answer with the script
                // that opens the booking panel.
                browser.Post(("ASPxGridView1$sel", employee.IdEmployees.ToString()), ("ASPxComboBoxAction", option), ("ButtonApply", "Apply"));
                Assert.Contains("showPanelVacationsCreate();", browser.Html);
                browser.Get("time/track_portal/EmployeesDataAssignment/PanelVacationsCreate.aspx");
                // Three consecutive days are posted, and the checks below expect them saved as one
                // vacation counting 3 days.
                browser.Post(("ASPxDateEditStartDate", "2026-03-02"), ("ASPxDateEditEndDate", "2026-03-04"), ("ButtonSave", "Confirm"));
                Assert.Contains("There where added", browser.Html);
            }
            var vacation = Assert.Single(logic.Database.GetVacationListDto(new System.Collections.Generic.List<Guid> { employee.IdEmployees }, null, null, 0));
            Assert.Equal(3, vacation.NumberDays);
        }

        /// <summary>
        /// Year is the current year, taken once. For Thursday, if March 1 fell on a Sunday
        /// (DayOfWeek 0), the shift is (4 − 0 + 7) % 7 = 4, so Thursday is March 5; if it fell on a
        /// Thursday, the shift is 0.
        /// </summary>
        static readonly int Year = DateTime.Now.Year;
        /// <summary>The first Thursday of March: Thursday, Friday and the Monday after are three working days over a weekend.</summary>
        static readonly DateTime Thursday = new DateTime(Year, 3, 1).AddDays(((int)DayOfWeek.Thursday - (int)new DateTime(Year, 3, 1).DayOfWeek + 7) % 7);

        /// <summary>
        /// Employee number 1318 is the figure the grouped vacation report must show beside the
        /// name.
        /// </summary>
        static EmployeeDto AddEmployee(Logic logic)
        {
            var employee = new EmployeeDto { IdEmployees = Guid.NewGuid(), Name = "AV " + Guid.NewGuid().ToString("N"), Enable = true, IdDepartment = Oids.idDepartment, Number = 1318 };
            logic.Database.GenericRepository.Insert(employee);
            return employee;
        }

        static ReasonDto NewReason(Logic logic, bool justified)
        {
            // Eight hex digits of a Guid keep each reason's name unique yet short. The code AV is
            // shared by all these reasons, and the justified flag decides on which side of the
            // absenteeism report the days count.
            var reason = new ReasonDto { IdReasons = Guid.NewGuid(), Name = "AV reason " + Guid.NewGuid().ToString("N").Substring(0, 8), Code = "AV", CountAbsenteeism = 1, JustifiedAbsences = justified };
            logic.Database.GenericRepository.Insert(reason);
            return reason;
        }

        /// <summary>
        /// Every absence gets 8 hours. approved sets both Approved and ApprovedBySuperior, and the
        /// process date is the start.
        /// </summary>
        static void AddAbsence(Logic logic, Guid employee, Guid reason, DateTime start, DateTime end, bool approved = true) =>
            logic.Database.GenericRepository.Insert(new AbsenceDto { IdAbsences = Guid.NewGuid(), IdEmployees = employee, Reason = reason, StartDate = start, EndDate = end, DateOfProccess = start, Hours = 8, Approved = approved, ApprovedBySuperior = approved });

        /// <summary>
        /// Writes one record per day, each counting one day, with both approval flags set to the
        /// same value.
        /// </summary>
        static void AddVacations(Logic logic, Guid employee, bool approved, params DateTime[] days)
        {
            foreach (var day in days)
                logic.Database.GenericRepository.Insert(new VacationDto { IdVacations = Guid.NewGuid(), IdEmployees = employee, StartDate = day, EndDate = day, DateOfProccess = day, NumberDays = 1, Approved = approved, ApprovedBySuperior = approved });
        }

        /// <summary>The texts of the report's cells from the one holding first on, joined by "|".</summary>
        static string Cells(string html, string first, int count) =>
            string.Join("|", Regex.Matches(html.Substring(Math.Max(0, html.IndexOf("<div>" + first + "</div>"))), "<div>([^<]*)</div>").Cast<Match>().Take(count).Select(m => m.Groups[1].Value));

        /// <summary>
        /// The text goes into the pattern unescaped, so it must contain no regex metacharacters;
        /// the reason names built here hold only letters, digits and spaces.
        /// </summary>
        static string Option(string html, string text) => Regex.Match(html, "<option value=\"(\\d+)\"[^>]*>\\s*" + text + "\\s*<").Groups[1].Value;

        /// <summary>
        /// Deleted absences are left out (deletedAt set), and the order by start lets tests index
        /// the absences day by day.
        /// </summary>
        static List<AbsenceDto> Absences(Logic logic, Guid employee) =>
            logic.Database.GenericRepository.QueryCustom<AbsenceDto>("SELECT * FROM Absences WHERE deletedAt IS NULL AND idEmployees = @employee ORDER BY startDate", new { employee }).ToList();

        /// <summary>Posts FormNewAbsences' form for the employee, reason and days (from Thursday), whole days.</summary>
        static WebSession SaveAbsence(WebSession browser, Guid employee, ReasonDto reason, int first, int last) =>
            browser.Post(("TreeDeps$sel", employee.ToString()), ("ASPxComboBoxMotivo", Option(browser.Html, reason.Name)), ("ASPxDateEdit1", Thursday.AddDays(first).ToString("yyyy-MM-dd")),
                ("ASPxDateEdit2", Thursday.AddDays(last).ToString("yyyy-MM-dd")), ("ASPxTimeEditStart", "00:00"), ("ASPxTimeEditEnd", "23:59"), ("ButtonSave", "Save"));

        /// <summary>A session of a user (of the administrator's role) who is the employee.</summary>
        static WebSession LogInAs(Logic logic, EmployeeDto employee) =>
            new WebSession().LogIn(Portal.NewUser(logic, employee.IdEmployees, "pw1").Username, "pw1");

        /// <summary>Opens EmployeesTreatment on the employee's day (a work resume) and clicks the day's link to the given panel.</summary>
        static WebSession OpenPanel(Logic logic, Guid employee, DateTime day, string link, int changeDayHour = 0)
        {
            // The work resume runs from the hour the day changes to one second before the same
            // hour the next day; with changeDayHour 4 that is 04:00 to 03:59:59 the next day.
            logic.Database.AddWorkResumeDto(new WorkResumeDto { IdWorkResume = Guid.NewGuid(), IdEmployee = employee, Date = day, StartOfDay = day.AddHours(changeDayHour), EndOfDay = day.AddHours(24 + changeDayHour).AddSeconds(-1),
                ExtraHoursManualValue = SharedUtils.GetMinimunDate(), EfectiveWorkHoursManualValue = SharedUtils.GetMinimunDate() });
            var selected = ("TreeDeps$sel", employee.ToString());
            // Consults EmployeesTreatment for the single day, so the page lists only this day's
            // links.
            var browser = Open("EmployeesTreatment.aspx").Post(selected, ("ASPxDateEdit1", day.ToString("yyyy-MM-dd")), ("ASPxDateEdit2", day.ToString("yyyy-MM-dd")), ("ASPxButtonConsult", "Consult"));
            // In the page the link's postback argument is quoted with the encoded apostrophe
            // &#39;; the pattern captures the full control name ending in the requested link,
            // which is then posted as the event target.
            return browser.Post(selected, ("__EVENTTARGET", Regex.Match(browser.Html, "__doPostBack\\(&#39;([^&]*" + link + ")&#39;").Groups[1].Value));
        }

        static WebSession Open(string path)
        {
            // The session comes back logged in as the administrator and already on the page, and
            // the caller disposes it.
            var browser = new WebSession();
            browser.LogIn("admin", "admin").Get(path);
            return browser;
        }

        [Fact]
        public void ReportVacacionsShowsTheYearsPeriodsGroupedOverTheWeekend()
        {
            var logic = Portal.NewLogic();
            var employee = AddEmployee(logic);
            // Thursday, Friday and the next Monday are booked and approved, with the weekend
            // between them.
            AddVacations(logic, employee.IdEmployees, true, Thursday, Thursday.AddDays(1), Thursday.AddDays(4));
            using (var browser = Open("ReportVacacions.aspx"))
            {
                // With the period total and the grouping of consecutive periods ticked, the three
                // days must form one period from Thursday to Monday marked (3).
                browser.Post(("TreeDeps$sel", employee.IdEmployees.ToString()), ("ASPxCheckBoxShowPeriodTotal", "on"), ("ASPxCheckBoxGroupConsecutivePeriods", "on"), ("ASPxButtonReport", "See report"));
                Assert.Contains(employee.Name, browser.Html);
                Assert.Contains(Thursday.ToString("dd-MM") + " - " + Thursday.AddDays(4).ToString("dd-MM") + " (3)", browser.Html);
                // A second report grouped by department must open with the department's heading,
                // then the employee's number 1318 and name.
                browser.Post(("TreeDeps$sel", employee.IdEmployees.ToString()), ("ASPxCheckBoxGroupByDepartment", "on"), ("ASPxButtonReport", "See report"));
                Assert.Equal("Department|1318|" + employee.Name, Cells(browser.Html, "Department", 3));
            }
        }

        [Fact]
        public void VacationPeriodsSplitOnWorkingDaysAndCountOnlyApprovedDays()
        {
            var logic = Portal.NewLogic();
            var employee = AddEmployee(logic);
            // Approved days are Thursday, Friday, Monday (+4) and Wednesday (+6); the next
            // Thursday (+7) is pending.
            AddVacations(logic, employee.IdEmployees, true, Thursday, Thursday.AddDays(1), Thursday.AddDays(4), Thursday.AddDays(6));
            AddVacations(logic, employee.IdEmployees, false, Thursday.AddDays(7));
            // The report logic is called directly for the one employee and the current year, and
            // the first row is read.
            var row = new logic.Reporting.AbsenceReport(logic).GetVacationReport(new List<EmployeeReportDto> { new EmployeeReportDto { IdEmployees = employee.IdEmployees, Name = employee.Name } }, Year, false, false)[0];
            string dm(int days) => Thursday.AddDays(days).ToString("dd-MM");
            // Thursday and Friday join across the weekend. Monday and Wednesday stay apart, as the
            // Tuesday between them is a working day, and the pending day is not shown at all.
            Assert.Equal(dm(0) + " - " + dm(1) + "; " + dm(4) + "; " + dm(6), row.Periods);
            // Days counts only the four approved days, and Remaining is the year's total minus
            // those four.
            Assert.Equal(4, row.Days);
            Assert.Equal(row.Total - 4, row.Remaining);
        }

        [Fact]
        public void ReportVacationsResumeShowsUsedPendingAndBalance()
        {
            var logic = Portal.NewLogic();
            var employee = AddEmployee(logic);
            // A classified resume for the year with 22 days and 3 older days; two approved days
            // and one pending follow.
            logic.Database.AddVacationResumeDto(new VacationResumeDto { IdVacationsResume = Guid.NewGuid(), IdEmployee = employee.IdEmployees, Year = Year, Total = 22, Older = 3, ManualyClassified = true });
            AddVacations(logic, employee.IdEmployees, true, Thursday, Thursday.AddDays(1));
            AddVacations(logic, employee.IdEmployees, false, Thursday.AddDays(4));
            using (var browser = Open("time/track/ReportVacationsResume.aspx"))
            {
                browser.Post(("TreeDeps$sel", employee.IdEmployees.ToString()), ("ASPxButtonReport", "See report"));
                // The six cells from the name on are older 3, total 22, approved 2, pending 1 and
                // a balance of 23, which agrees with 22 + 3 − 2, the pending day not taken off.
                Assert.Equal(employee.Name + "|3|22|2|1|23", Cells(browser.Html, employee.Name, 6));
            }
        }

        [Fact]
        public void ReportAbsenteeismCountsJustifiedAndUnjustifiedDaysAndTheIndex()
        {
            var logic = Portal.NewLogic();
            var employee = AddEmployee(logic);
            // Justified: Thursday and Friday (2 days). Unjustified: Monday (1 day). A further
            // unjustified Tuesday is left unapproved and must not be counted.
            AddAbsence(logic, employee.IdEmployees, NewReason(logic, true).IdReasons, Thursday, Thursday.AddDays(1));
            AddAbsence(logic, employee.IdEmployees, NewReason(logic, false).IdReasons, Thursday.AddDays(4), Thursday.AddDays(4));
            AddAbsence(logic, employee.IdEmployees, NewReason(logic, false).IdReasons, Thursday.AddDays(5), Thursday.AddDays(5), approved: false);
            using (var browser = Open("time/track/ReportAbsenteeism_Index.aspx"))
            {
                browser.Post(("TreeDeps$sel", employee.IdEmployees.ToString()), ("ASPxDateEdit1", Thursday.ToString("yyyy-MM-dd")), ("ASPxDateEdit2", Thursday.AddDays(9).ToString("yyyy-MM-dd")), ("ASPxButtonReport", "See report"));
                // Justified 2, unjustified 1, total 3; the index 30,00 agrees with 3 absent days
                // out of the 10 days of the range, written with a decimal comma.
                Assert.Equal(employee.Name + "|Department|2|1|3|30,00", Cells(browser.Html, employee.Name, 6));
                // Posting the two dates swapped must be refused with the message that the start
                // may not pass the end.
                browser.Post(("ASPxDateEdit1", Thursday.AddDays(9).ToString("yyyy-MM-dd")), ("ASPxDateEdit2", Thursday.ToString("yyyy-MM-dd")), ("ASPxButtonReport", "See report"));
                Assert.Contains("The start date may not exceed the end date", browser.Html);
            }
        }

        [Fact]
        public void ReportEmployeesAbsencesTypesShowsTheChosenReasonsDays()
        {
            var logic = Portal.NewLogic();
            var employee = AddEmployee(logic);
            ReasonDto chosen = NewReason(logic, true), other = NewReason(logic, true);
            // Only the first reason is chosen in the list. Its two days must be shown, and the
            // other reason's single day must not.
            AddAbsence(logic, employee.IdEmployees, chosen.IdReasons, Thursday, Thursday.AddDays(1));
            AddAbsence(logic, employee.IdEmployees, other.IdReasons, Thursday.AddDays(4), Thursday.AddDays(4));
            using (var browser = Open("time/track/ReportEmployeesAbsencesTypes.aspx"))
            {
                // The pattern reads the list box value that sits just before the chosen reason's
                // label.
                string index = Regex.Match(browser.Html, "listBox\" value=\"(\\d+)\"[^>]*/> " + chosen.Name).Groups[1].Value;
                var dates = new[] { ("ASPxDateEdit1", Thursday.ToString("yyyy-MM-dd")), ("ASPxDateEdit2", Thursday.AddDays(9).ToString("yyyy-MM-dd")) };
                browser.Post(dates[0], dates[1], ("TreeDeps$sel", employee.IdEmployees.ToString()), ("ASPxButtonReport", "See report"));
                // Asking for the report with no reason ticked must answer with the page's message
                // asking for at least one reason.
                Assert.Contains("Tem de escolher pelo menos um motivo", browser.Html);
                browser.Post(dates[0], dates[1], ("TreeDeps$sel", employee.IdEmployees.ToString()), ("listBox", index), ("ASPxCheckBoxShowDays", "on"), ("ASPxButtonReport", "See report"));
                // Two days of 8 hours each give 2 days and 16:00, followed by both dates.
                Assert.Equal(chosen.Name + "|2|16:00|" + Thursday.ToString("dd-MM-yyyy") + ", " + Thursday.AddDays(1).ToString("dd-MM-yyyy"), Cells(browser.Html, chosen.Name, 4));
                Assert.DoesNotContain("<div>" + other.Name + "</div>", browser.Html);
            }
        }

        [Fact]
        public void WorkFlowAprovVacApprovesThenRefusesTheYearsVacations()
        {
            var logic = Portal.NewLogic();
            var employee = AddEmployee(logic);
            // A resume of 22 days (3 older) and two pending vacation days, Thursday and Friday.
            logic.Database.AddVacationResumeDto(new VacationResumeDto { IdVacationsResume = Guid.NewGuid(), IdEmployee = employee.IdEmployees, Year = Year, Total = 22, Older = 3 });
            AddVacations(logic, employee.IdEmployees, false, Thursday, Thursday.AddDays(1));
            using (var browser = Open("AbsencesVacations/AprovVac.aspx"))
            {
                // The vacation map's Back opens it there; its form posts back to its action, resolved as a browser does.
                browser.Get(new Uri(browser.Address, Regex.Match(browser.Html, "<form [^>]*action=\"([^\"]*)\"").Groups[1].Value).AbsolutePath);
                browser.Post(("ASPxButtonConsult", "Consult"));
                // Consulting with no employee chosen must answer with the message asking for at
                // least one employee.
                Assert.Contains("You must select at least one employee", browser.Html);
                browser.Post(("TreeDeps$sel", employee.IdEmployees.ToString()), ("ASPxButtonConsult", "Consult"));
                // The employee's row shows 22 and then 0 and 2; after the approval the last two
                // figures read 2 and 0.
                Assert.Matches(employee.Name + "</td><td>[^<]*</td><td>22</td><td>0</td><td>2<", browser.Html);
                browser.Post(("TreeDeps$sel", employee.IdEmployees.ToString()), ("ASPxButtonApp", "OK"));
                Assert.Matches(employee.Name + "</td><td>[^<]*</td><td>22</td><td>2</td><td>0<", browser.Html);
                // Every vacation from Thursday to two days later must now carry both approval
                // flags.
                Assert.All(logic.Database.GetVacationListDto(new List<Guid> { employee.IdEmployees }, Thursday, Thursday.AddDays(2), 0), v => Assert.True(v.Approved && v.ApprovedBySuperior));
                // Refusing them brings the last two figures back to 0 and 2.
                browser.Post(("TreeDeps$sel", employee.IdEmployees.ToString()), ("ASPxButtonNotApp", "X"));
                Assert.Matches(employee.Name + "</td><td>[^<]*</td><td>22</td><td>0</td><td>2<", browser.Html);
            }
        }

        [Fact]
        public void FormNewAbsencesWritesADayAbsenceEachDayAndEditsIt()
        {
            var logic = Portal.NewLogic();
            var employee = AddEmployee(logic);
            ReasonDto reason = NewReason(logic, true), other = NewReason(logic, true);
            // Both reasons take calendar days, and the first allows at most 3 days, which the
            // three days posted next reach exactly.
            reason.CalendarDays = other.CalendarDays = 1;
            reason.MaxDuration = 3;
            logic.Database.GenericRepository.Update(reason);
            logic.Database.GenericRepository.Update(other);
            using (var browser = Open("FormNewAbsences.aspx"))
            {
                // Thursday to Saturday must give three absences of one day each, the Saturday
                // included.
                SaveAbsence(browser, employee.IdEmployees, reason, 0, 2);
                Assert.Contains("The employees absence has been added", browser.Html);
                Assert.Equal(new[] { 0, 1, 2 }.Select(d => Thursday.AddDays(d)), Absences(logic, employee.IdEmployees).Select(a => a.StartDate.Date));
                // Opens the middle absence (Friday) for editing by its id. Its reason must come
                // back selected in the combo.
                browser.Get("FormNewAbsences.aspx?idAbsence=" + Absences(logic, employee.IdEmployees)[1].IdAbsences);
                Assert.Matches("selected=\"selected\">\\s*" + reason.Name + "\\s*<", browser.Html);
                // Saving Friday under the other reason must update that absence, so the reasons
                // read back by day are reason, other, reason.
                SaveAbsence(browser, employee.IdEmployees, other, 1, 1);
                Assert.Contains("Employee absence updated", browser.Html);
            }
            Assert.Equal(new[] { reason.IdReasons, other.IdReasons, reason.IdReasons }, Absences(logic, employee.IdEmployees).Select(a => a.Reason));
        }

        /// <summary>An upload removed from the grid before the save is not attached, and the other upload stays listed and attached.</summary>
        [Fact]
        public void FormNewAbsencesAttachesOnlyTheUploadsStillListed()
        {
            var logic = Portal.NewLogic();
            var employee = AddEmployee(logic);
            var reason = NewReason(logic, true);
            reason.CalendarDays = 1;
            logic.Database.GenericRepository.Update(reason);
            using (var browser = Open("FormNewAbsences.aspx"))
            {
                // Uploads two files in turn; each upload is posted on its own and adds a row to
                // the grid.
                browser.PostFile("UploadControl", "removed.txt", System.Text.Encoding.UTF8.GetBytes("first")).PostFile("UploadControl", "kept.txt", System.Text.Encoding.UTF8.GetBytes("second"));
                // Singleline lets the dot cross line breaks. The tempered part stops the match at
                // the end of a table row, so the captured number belongs to the DELETE command in
                // the same row as removed.txt.
                string row = Regex.Match(browser.Html, "DELETE\\|(\\d+)&#39;(?:(?!</tr>).)*?removed\\.txt", RegexOptions.Singleline).Groups[1].Value;
                // Posts the grid's own delete command for that row, as its delete button would.
                browser.Post(("__EVENTTARGET", "ctl00$MainContent$ASPxGridView1"), ("__EVENTARGUMENT", "DELETE|" + row));
                Assert.Contains("kept.txt", browser.Html);
                SaveAbsence(browser, employee.IdEmployees, reason, 0, 0);
                Assert.Contains("The employees absence has been added", browser.Html);
            }
            var absence = Absences(logic, employee.IdEmployees).Single();
            // After the save, the only justification kept for the absence is the file still
            // listed.
            Assert.Equal(new[] { "kept.txt" }, logic.Database.GenericRepository.QueryCustom<string>("SELECT justificationName FROM AbsencesJustification WHERE idAbsences = @IdAbsences", absence));
        }

        [Fact]
        public void FormNewAbsencesRefusesTooManyDaysAndADayAlreadyAbsent()
        {
            var logic = Portal.NewLogic();
            var employee = AddEmployee(logic);
            var reason = NewReason(logic, true);
            reason.CalendarDays = 1;
            // At most 2 days: three days are refused, two days are saved, and a later save on one
            // of those days is refused as already absent.
            reason.MaxDuration = 2;
            logic.Database.GenericRepository.Update(reason);
            using (var browser = Open("FormNewAbsences.aspx"))
            {
                SaveAbsence(browser, employee.IdEmployees, reason, 0, 2);
                Assert.Contains("Have selected more days than allowed", browser.Html);
                SaveAbsence(browser, employee.IdEmployees, reason, 0, 1);
                SaveAbsence(browser, employee.IdEmployees, reason, 1, 1);
                Assert.Contains("Already scheduled absences for this date", browser.Html);
            }
            // Only the two days of the accepted save are stored.
            Assert.Equal(2, Absences(logic, employee.IdEmployees).Count);
        }

        [Fact]
        public void FormNewAbsencesKeepsTheReasonsContingentAndStoresItsUse()
        {
            var logic = Portal.NewLogic();
            var employee = AddEmployee(logic);
            var reason = NewReason(logic, true);
            // The reason needs a contingent, and the contingent linked to it allows 2 days.
            reason.CalendarDays = reason.NeedContingent = 1;
            logic.Database.GenericRepository.Update(reason);
            var contingent = new ContingentDto { IdContingent = Guid.NewGuid(), Name = "AV two days", FixedValue = 2, Period = 0, DaysOrHours = 0 };
            logic.Database.GenericRepository.Insert(contingent);
            logic.Database.GenericRepository.Insert(new ReasonContingentDto { IdReasonsContingent = Guid.NewGuid(), IdContingent = contingent.IdContingent, IdReasons = reason.IdReasons });
            using (var browser = Open("FormNewAbsences.aspx"))
            {
                SaveAbsence(browser, employee.IdEmployees, reason, 0, 1);
                // Thursday and Friday use the 2 days, so the Monday after must be refused with the
                // contingent's name in the message.
                SaveAbsence(browser, employee.IdEmployees, reason, 4, 4);
                Assert.Contains("The absence exceeds the contingent: AV two days", browser.Html);
            }
            Assert.Equal(2, Absences(logic, employee.IdEmployees).Count);
            var used = logic.Database.GenericRepository.QueryCustom<EmployeeContingentDto>("SELECT * FROM EmployeesContingent WHERE DeletedAt IS NULL AND IdEmployee = @IdEmployees", employee).Single();
            // The employee's contingent row holds the value 2 and 2 used, starting on the first of
            // March of the year.
            Assert.Equal((2.0, 2.0, new DateTime(Year, 3, 1)), (used.Value, used.Used, used.StartDate));
        }

        [Fact]
        public void PanelAbsenceListListsTheDaysAbsencesChangesTheReasonAndDeletes()
        {
            var logic = Portal.NewLogic();
            var employee = AddEmployee(logic);
            ReasonDto reason = NewReason(logic, true), other = NewReason(logic, true);
            // A single absence covering Thursday from midnight to its last second.
            AddAbsence(logic, employee.IdEmployees, reason.IdReasons, Thursday, Thursday.GetEndDay());
            using (var browser = OpenPanel(logic, employee.IdEmployees, Thursday, "LinkButtonabsences"))
            {
                browser.Get("PanelAbsenceList.aspx");
                Assert.Contains(reason.Name, browser.Html);
                const string Grid = "ctl00$MainContent$ASPxGridView1";
                // EDIT|0 opens the grid's first row for editing; UPDATE posts the editor $ed1 with
                // the other reason's option.
                browser.Post(("__EVENTTARGET", Grid), ("__EVENTARGUMENT", "EDIT|0"));
                browser.Post(("__EVENTTARGET", Grid), ("__EVENTARGUMENT", "UPDATE"), ("$ed1", Option(browser.Html, other.Name)));
                var changed = Absences(logic, employee.IdEmployees).Single();
                Assert.Equal(other.IdReasons, changed.Reason);
                // The stored comment records the change from the old reason's name to the new
                // one's.
                Assert.Contains("de " + reason.Name + " para " + other.Name, changed.Comments);
                // DELETE|0 removes the row, so the grid must show its empty text, and the absence
                // must be gone from the query, which skips deleted rows.
                browser.Post(("__EVENTTARGET", Grid), ("__EVENTARGUMENT", "DELETE|0"));
                Assert.Contains("No data", browser.Html);
            }
            Assert.Empty(Absences(logic, employee.IdEmployees));
        }

        [Fact]
        public void PanelAbsenceDetailsAddsAnAbsenceToTheDay()
        {
            var logic = Portal.NewLogic();
            var employee = AddEmployee(logic);
            var reason = NewReason(logic, true);
            using (var browser = OpenPanel(logic, employee.IdEmployees, Thursday, "LinkButtonabsences"))
            {
                browser.Get("PanelAbsenceList.aspx").Post(("ButtonNew", "New"));
                browser.Get("time/track/portal/PanelAbsenceDetails.aspx");
                // form[3] is the start hour; it is posted first as 11:00 against an end of 09:00
                // and must be refused.
                var form = new[] { ("ASPxComboBoxMotivo", Option(browser.Html, reason.Name)), ("ASPxDateEdit1", Thursday.ToString("yyyy-MM-dd")), ("ASPxDateEdit2", Thursday.ToString("yyyy-MM-dd")),
                    ("ASPxTimeEditStartHour", "11:00"), ("ASPxTimeEditEndHour", "09:00"), ("ButtonSave", "Save") };
                Assert.Contains("The start date is greater than the end date", browser.Post(form).Html);
                form[3] = ("ASPxTimeEditStartHour", "08:30");
                // With 08:30 to 09:00 and no days-follow tick, the save must report that nothing
                // was added.
                Assert.Contains("Absences not been added to the employee", browser.Post(form).Html);
                // Append leaves form unchanged and builds a new array with the days-follow tick
                // added; with it the save must succeed.
                Assert.Contains("There where added", browser.Post(form.Append(("ASPxCheckBoxDaysFollow", "on")).ToArray()).Html);
            }
            var absence = Absences(logic, employee.IdEmployees).Single();
            // The stored absence starts at 08:30 on Thursday and lasts 0 hours and 30 minutes.
            Assert.Equal((reason.IdReasons, Thursday.AddHours(8.5), 0, 30), (absence.Reason, absence.StartDate, absence.Hours, absence.Minutes));
        }

        [Fact]
        public void EmployeesTreatmentMovementsPanelOpensOnTheEmployeesDay()
        {
            var logic = Portal.NewLogic();
            var employee = AddEmployee(logic);
            using (var browser = OpenPanel(logic, employee.IdEmployees, Thursday, "LinkButtonmovements"))
            {
                // The movements link answers with a script that sets window.location; the pattern
                // reads that address and the session follows it.
                browser.Get(Regex.Match(browser.Html, "function showPanelMoviments\\(\\) \\{ window.location = '([^']*)'").Groups[1].Value);
                // The movements page must show the employee's name and Thursday's date in a date
                // field.
                Assert.Matches("ASPxLabelName\"[^>]*>" + employee.Name + "<", browser.Html);
                Assert.Contains("value=\"" + Thursday.ToString("yyyy-MM-dd") + "\"", browser.Html);
            }
        }

        [Fact]
        public void PanelApprovalListApprovesTheDaysAbsenceAndVacation()
        {
            var logic = Portal.NewLogic();
            var employee = AddEmployee(logic);
            var reason = NewReason(logic, true);
            // An unapproved absence and an unapproved vacation, both on Thursday, wait on the
            // approvals panel.
            AddAbsence(logic, employee.IdEmployees, reason.IdReasons, Thursday, Thursday.GetEndDay(), approved: false);
            var absence = Absences(logic, employee.IdEmployees).Single();
            AddVacations(logic, employee.IdEmployees, false, Thursday);
            var vacation = logic.Database.GetVacationListDto(new List<Guid> { employee.IdEmployees }, Thursday, Thursday.GetEndDay(), 0).Single();
            using (var browser = OpenPanel(logic, employee.IdEmployees, Thursday, "LinkButtonapprovals"))
            {
                // Approving with no absence ticked must answer with the message asking for a
                // choice, while the absence is still listed.
                browser.Get("PanelApprovalList.aspx").Post(("ASPxButtonApproveSelectedAbsences", "OK"));
                Assert.Contains("You must choose the absences to approve", browser.Html);
                Assert.Contains(reason.Name, browser.Html);
                browser.Post(("ASPxGridViewAbsences$sel", absence.IdAbsences.ToString()), ("ASPxButtonApproveSelectedAbsences", "OK"));
                Assert.Contains("Approval completed approved 1 New absences", browser.Html);
                // The vacation is approved with a note posted in SendB, which must be kept as its
                // observations.
                browser.Post(("ASPxGridViewVacations$sel", vacation.IdVacations.ToString()), ("SendB", "Approved here"), ("ASPxButtonApproveSelectedVacations", "OK"));
            }
            Assert.Equal((true, "Approved here"), logic.Database.GetVacationListDto(new List<Guid> { employee.IdEmployees }, Thursday, Thursday.GetEndDay(), 0).Select(v => (v.Approved, v.Observations)).Single());
            absence = Absences(logic, employee.IdEmployees).Single();
            Assert.True(absence.Approved);
            // The approved absence's Justify holds the approval text, trailing space included.
            Assert.Equal("Ausência aprovada ", absence.Justify);
        }

        [Fact]
        public void FormNewAbsencesSavesAWholeDayOfTwoEmployeesEachOverItsOwnSchedule()
        {
            var logic = Portal.NewLogic();
            var reason = NewReason(logic, true);
            var hour = SharedUtils.GetMinimunDate();
            // Two employees whose schedules change day at 4 and at 6 o'clock, each with the
            // schedule assigned on Thursday.
            var employees = new[] { 4, 6 }.Select(changeDayHour =>
            {
                var employee = AddEmployee(logic);
                var schedule = new ScheduleDto { Name = "AV " + Guid.NewGuid().ToString("N").Substring(0, 6), EntryHour = hour.AddHours(9), ExitHour = hour.AddHours(18), HourToChangeDay = hour.AddHours(changeDayHour) };
                logic.Database.GenericRepository.Insert(schedule);
                logic.Database.GenericRepository.Insert(new AiScheduleDto { IdEmployee = employee.IdEmployees, IdSchedule = schedule.IdSchedules, Date = Thursday });
                return employee;
            }).ToList();
            using (var browser = Open("FormNewAbsences.aspx"))
            {
                // Both employees are posted as chosen in the tree, for a whole day from 00:00 to
                // 23:59.
                var form = new[] { ("TreeDeps$sel", employees[0].IdEmployees.ToString()), ("TreeDeps$sel", employees[1].IdEmployees.ToString()), ("ASPxComboBoxMotivo", Option(browser.Html, reason.Name)),
                    ("ASPxDateEdit1", Thursday.ToString("yyyy-MM-dd")), ("ASPxDateEdit2", Thursday.ToString("yyyy-MM-dd")), ("ASPxTimeEditStart", "00:00"), ("ASPxTimeEditEnd", "23:59"), ("ButtonSave", "Save") };
                Assert.Contains("The employees absence has been added", browser.Post(form).Html);
            }
            // Each absence follows its own schedule's day: from 04:00 Thursday to 03:59:59 Friday,
            // and from 06:00 Thursday to 05:59:59 Friday.
            Assert.Equal((Thursday.AddHours(4), Thursday.AddHours(28).AddSeconds(-1)), Absences(logic, employees[0].IdEmployees).Select(a => (a.StartDate, a.EndDate)).Single());
            Assert.Equal((Thursday.AddHours(6), Thursday.AddHours(30).AddSeconds(-1)), Absences(logic, employees[1].IdEmployees).Select(a => (a.StartDate, a.EndDate)).Single());
        }

        [Fact]
        public void PanelAbsenceDetailsSavesANewAbsenceWithItsUploadedJustification()
        {
            var logic = Portal.NewLogic();
            var employee = AddEmployee(logic);
            var reason = NewReason(logic, true);
            using (var browser = OpenPanel(logic, employee.IdEmployees, Thursday, "LinkButtonabsences"))
            {
                // The file is uploaded on the details panel before the save, and its name must
                // appear in the panel.
                browser.Get("time/track/portal/PanelAbsenceDetails.aspx").PostFile("UploadControl", "note.txt", System.Text.Encoding.UTF8.GetBytes("doctor"));
                Assert.Contains("note.txt", browser.Html);
                Assert.Contains("There where added", browser.Post(("ASPxComboBoxMotivo", Option(browser.Html, reason.Name)), ("ASPxTimeEditStartHour", "08:30"), ("ASPxTimeEditEndHour", "09:00"),
                    ("ASPxCheckBoxDaysFollow", "on"), ("ButtonSave", "Save")).Html);
            }
            // The saved absence's Justify holds the uploaded file's name.
            Assert.Equal("note.txt", Absences(logic, employee.IdEmployees).Single().Justify);
        }

        [Fact]
        public void ApproveOlderVacationsLeavesTheUsersOwnOlderDaysToAnother()
        {
            var logic = Portal.NewLogic();
            var employee = AddEmployee(logic);
            var resume = new VacationResumeDto { IdVacationsResume = Guid.NewGuid(), IdEmployee = employee.IdEmployees, Year = DateTime.Now.Year, Older = 2f, Code = "AV" };
            logic.Database.AddVacationResumeDto(resume);
            // The session belongs to the employee himself, through a user of the administrator's
            // role.
            using (var browser = LogInAs(logic, employee))
            {
                var selected = ("TreeDeps$sel", employee.IdEmployees.ToString());
                // His own older-days resume is listed after Consult.
                Assert.Contains(resume.IdVacationsResume.ToString(), browser.Get("ApproveOlderVacations.aspx").Post(selected, ("ASPxButton2", "Consult")).Html);
                browser.Post(selected, ("ASPxGridView1$sel", resume.IdVacationsResume.ToString()), ("ASPxButtonApproveSelected", "Approve selected"));
            }
            // Approving it from his own session must leave OlderApproved unset.
            Assert.False(logic.Database.GetVacationResumeDtoByEmployeeAndYear(employee.IdEmployees, DateTime.Now.Year).OlderApproved);
        }

        [Fact]
        public void FormNewAbsencesSavesAWholeDayAsOneAbsenceAndLandsOnTheList()
        {
            var logic = Portal.NewLogic();
            // The employee is scheduled on Thursday and Friday, with the day changing at 4
            // o'clock.
            var employee = MapEmployee(logic, Thursday, Thursday.AddDays(1));
            var reason = NewReason(logic, true);
            // One day at most and a contingent of one day: a whole Thursday fits both.
            reason.MaxDuration = reason.NeedContingent = 1;
            logic.Database.GenericRepository.Update(reason);
            var contingent = new ContingentDto { IdContingent = Guid.NewGuid(), Name = "AV one day", FixedValue = 1, Period = 0, DaysOrHours = 0 };
            logic.Database.GenericRepository.Insert(contingent);
            logic.Database.GenericRepository.Insert(new ReasonContingentDto { IdReasonsContingent = Guid.NewGuid(), IdContingent = contingent.IdContingent, IdReasons = reason.IdReasons });
            using (var browser = LogInAs(logic, employee))
            {
                SaveAbsence(browser.Get("FormNewAbsences.aspx"), employee.IdEmployees, reason, 0, 0);
                // After the save the page sends the user to FormConsultAbsences, which must link
                // the reason's name.
                Assert.Contains("window.location = 'FormConsultAbsences.aspx';", browser.Html);
                Assert.Contains(">" + reason.Name + "</a>", browser.Get("FormConsultAbsences.aspx").Html);
            }
            var absence = Absences(logic, employee.IdEmployees).Single();
            // The whole day is stored as one absence on the schedule's day, from 04:00 Thursday to
            // 03:59:59 Friday.
            Assert.Equal((Thursday.AddHours(4), Thursday.AddHours(28).AddSeconds(-1)), (absence.StartDate, absence.EndDate));
        }

        [Fact]
        public void PanelAbsenceDetailsOpensAndSavesAnAbsenceTheAdministratorEntered()
        {
            var logic = Portal.NewLogic();
            var employee = AddEmployee(logic);
            ReasonDto reason = NewReason(logic, true), other = NewReason(logic, true);
            reason.CalendarDays = other.CalendarDays = 1;
            logic.Database.GenericRepository.Update(reason);
            logic.Database.GenericRepository.Update(other);
            using (var browser = Open("FormNewAbsences.aspx"))
                SaveAbsence(browser, employee.IdEmployees, reason, 0, 1);
            using (var browser = OpenPanel(logic, employee.IdEmployees, Thursday, "LinkButtonabsences"))
            {
                // The grid's custom command on row 0 opens that absence in the details panel, with
                // its reason selected.
                browser.Get("PanelAbsenceList.aspx").Post(("__EVENTTARGET", "ctl00$MainContent$ASPxGridView1"), ("__EVENTARGUMENT", "CUSTOM|processOnServerSeeButton|0"));
                browser.Get("time/track/portal/PanelAbsenceDetails.aspx");
                Assert.Matches("selected=\"selected\">\\s*" + reason.Name + "\\s*<", browser.Html);
                Assert.Contains("There where added", browser.Post(("ASPxComboBoxMotivo", Option(browser.Html, other.Name)), ("ButtonSave", "Save")).Html);
            }
            // Only the Thursday absence takes the other reason, so in start order the reasons read
            // other, then reason.
            Assert.Equal(new[] { other.IdReasons, reason.IdReasons }, Absences(logic, employee.IdEmployees).Select(a => a.Reason));
        }

        [Fact]
        public void PanelAbsenceListListsAnAbsenceOfSomeHoursOfTheDay()
        {
            var logic = Portal.NewLogic();
            var employee = AddEmployee(logic);
            var reason = NewReason(logic, true);
            // An absence of one hour inside Thursday must still be listed for the day.
            AddAbsence(logic, employee.IdEmployees, reason.IdReasons, Thursday.AddHours(10), Thursday.AddHours(11));
            using (var browser = OpenPanel(logic, employee.IdEmployees, Thursday, "LinkButtonabsences"))
                Assert.Contains(reason.Name, browser.Get("PanelAbsenceList.aspx").Html);
        }

        [Fact]
        public void PanelAbsenceListListsAWholeDayAbsenceOnItsOwnDayOnly()
        {
            var logic = Portal.NewLogic();
            var employee = AddEmployee(logic);
            ReasonDto thursday = NewReason(logic, true), friday = NewReason(logic, true);
            // Thursday's whole day ends at 03:59:59 Friday, and Friday's starts at 04:00 Friday.
            AddAbsence(logic, employee.IdEmployees, thursday.IdReasons, Thursday.AddHours(4), Thursday.AddHours(28).AddSeconds(-1));
            AddAbsence(logic, employee.IdEmployees, friday.IdReasons, Thursday.AddHours(28), Thursday.AddHours(52).AddSeconds(-1));
            // The panel opens on Friday with the day changing at 4 o'clock, so only Friday's
            // absence falls inside the day.
            using (var browser = OpenPanel(logic, employee.IdEmployees, Thursday.AddDays(1), "LinkButtonabsences", 4))
            {
                browser.Get("PanelAbsenceList.aspx");
                Assert.Contains(friday.Name, browser.Html);
                Assert.DoesNotContain(thursday.Name, browser.Html);
            }
        }

        [Fact]
        public void PanelApprovalListShowsTheChosenDaysPackageAndExtraHours()
        {
            var logic = Portal.NewLogic();
            var employee = AddEmployee(logic);
            // One package of 45 on Thursday and one on Friday; the panel is opened on Thursday.
            var packages = new[] { Thursday, Thursday.AddDays(1) }.Select(day => new HourPackageResumeDto { IdHoursPackageResume = Guid.NewGuid(), IdEmployee = employee.IdEmployees, Date = day, Day = day.Day, Month = day.Month, Year = day.Year, Total = 45 }).ToList();
            packages.ForEach(p => logic.Database.GenericRepository.Insert(p));
            // Friday's work resume has its own fundament, which the Thursday panel must not show.
            logic.Database.AddWorkResumeDto(new WorkResumeDto { IdWorkResume = Guid.NewGuid(), IdEmployee = employee.IdEmployees, Date = Thursday.AddDays(1), Fundament = "Friday fundament",
                ExtraHoursManualValue = SharedUtils.GetMinimunDate(), EfectiveWorkHoursManualValue = SharedUtils.GetMinimunDate() });
            using (var browser = OpenPanel(logic, employee.IdEmployees, Thursday, "LinkButtonapprovals", 4))
            {
                // Thursday's work resume is written by OpenPanel. It is changed only after the
                // panel is opened, so the list must read it when it loads.
                logic.Database.GenericRepository.Execute("UPDATE WorkResume SET Fundament = 'Thursday fundament', ExtraHoursToDisplay = '07:41' WHERE IdEmployee = @IdEmployees AND Date = @Day", new { employee.IdEmployees, Day = Thursday });
                browser.Get("PanelApprovalList.aspx");
                Assert.Contains(packages[0].IdHoursPackageResume.ToString(), browser.Html);
                Assert.DoesNotContain(packages[1].IdHoursPackageResume.ToString(), browser.Html);
                Assert.Contains("Thursday fundament", browser.Html);
                // The extra hours text shows as a cell whose whole content is 07:41.
                Assert.Contains(">07:41<", browser.Html);
                Assert.DoesNotContain("Friday fundament", browser.Html);
            }
        }

        [Fact]
        public void FormConsultAbsencesListsTheEmployeesAbsencesAndOpensOneToEdit()
        {
            var logic = Portal.NewLogic();
            var employee = AddEmployee(logic);
            ReasonDto reason = NewReason(logic, true), other = NewReason(logic, true);
            other.CalendarDays = 1;
            logic.Database.GenericRepository.Update(other);
            // A three-hour absence on Thursday, whose edit link the list must show with the
            // reason's name.
            AddAbsence(logic, employee.IdEmployees, reason.IdReasons, Thursday.AddHours(9), Thursday.AddHours(12));
            string edit = "/FormNewAbsences.aspx?idAbsence=" + Absences(logic, employee.IdEmployees).Single().IdAbsences;
            using (var browser = Open("AbsencesVacations/FormConsultAbsences.aspx?idEmployee=" + employee.IdEmployees))
            {
                Assert.Contains(edit + "'>" + reason.Name + "</a>", browser.Html);
                // The link starts with a slash, and Substring drops it so the path is resolved
                // relative to the session's address.
                browser.Get(edit.Substring(1)).Post(("TreeDeps$sel", employee.IdEmployees.ToString()), ("ASPxComboBoxMotivo", Option(browser.Html, other.Name)), ("ButtonSave", "Save"));
                Assert.Contains("Employee absence updated", browser.Html);
                Assert.Contains(">" + other.Name + "</a>", browser.Get("FormConsultAbsences.aspx").Html);
                // New on the consult page must bring the session to FormNewAbsences.
                Assert.EndsWith("/FormNewAbsences.aspx", browser.Post(("ButtonNew", "New")).Address.AbsolutePath);
            }
            Assert.Equal(other.IdReasons, Absences(logic, employee.IdEmployees).Single().Reason);
        }

        // ---- The vacation map (TimeTrackPortalNov20/Vacations.aspx) ----

        /// <summary>An employee with a daily plan on the given days: the map books only days that have a schedule.</summary>
        static EmployeeDto MapEmployee(Logic logic, params DateTime[] planned)
        {
            // The schedule runs from 9 to 18 with the day changing at 4 o'clock, and it is
            // assigned on each planned day.
            var employee = AddEmployee(logic);
            var hour = SharedUtils.GetMinimunDate();
            var schedule = new ScheduleDto { Name = "VM " + Guid.NewGuid().ToString("N").Substring(0, 6), EntryHour = hour.AddHours(9), ExitHour = hour.AddHours(18), HourToChangeDay = hour.AddHours(4) };
            logic.Database.GenericRepository.Insert(schedule);
            foreach (var day in planned)
                logic.Database.GenericRepository.Insert(new AiScheduleDto { IdEmployee = employee.IdEmployees, IdSchedule = schedule.IdSchedules, Date = day });
            return employee;
        }

        /// <summary>The employee's map of Thursday's year, opened as the alerts' and approvals' links open it.</summary>
        static WebSession OpenMap(EmployeeDto employee) => Open("AbsencesVacations/Vacations.aspx?idEmployee=" + employee.IdEmployees + "&year=" + Year);

        /// <summary>Thursday's month field as the page's script writes it ("c," a day), the days from Thursday on given their codes ('.' keeps one).</summary>
        static (string, string) MapMonth(WebSession browser, string fromThursday)
        {
            // The field's name carries the month's number, so the name and the day offsets both
            // follow from Thursday.
            string name = "ASPxTextBoxMonth" + Thursday.Month + "Vacations";
            // The field holds one code per day of the month, each followed by a comma; empty
            // entries are dropped, so index 0 is the first of the month.
            var codes = Regex.Match(browser.Html, name + "\" type=\"text\" value=\"([^\"]*)\"").Groups[1].Value.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            for (int day = 0; day < fromThursday.Length; day++)
                if (fromThursday[day] != '.')
                    codes[Thursday.Day - 1 + day] = fromThursday[day].ToString();
            // Every code is written back with its own trailing comma, in the same shape the page
            // writes.
            return (name, string.Concat(codes.Select(c => c + ",")));
        }

        static List<VacationDto> Vacations(Logic logic, EmployeeDto employee) =>
            logic.Database.GetVacationListDto(new List<Guid> { employee.IdEmployees }, new DateTime(Year, 1, 1), new DateTime(Year, 12, 31), 0).OrderBy(v => v.StartDate).ToList();

        [Fact]
        public void VacationsMapBooksTheMarkedDaysAndDropsADayUnmarked()
        {
            var logic = Portal.NewLogic();
            // Thursday, Friday and Monday are scheduled, while the pending vacation on Tuesday has
            // no schedule.
            var employee = MapEmployee(logic, Thursday, Thursday.AddDays(1), Thursday.AddDays(4));
            AddVacations(logic, employee.IdEmployees, false, Thursday.AddDays(5));
            using (var browser = Open("AbsencesVacations/Vacations.aspx").Post(("TreeDeps$sel", employee.IdEmployees.ToString()), ("ASPxButtonConsult", "Consult")))
            {
                // Before the save the map shows the pending Tuesday.
                Assert.Contains(">Tue FM<", browser.Html);
                // Thursday, Friday and Monday get the code 3 and Tuesday gets 1; the weekend is
                // left as it was.
                browser.Post(MapMonth(browser, "33..31"), ("ButtonSave", "Save"));
                Assert.Contains("Successfully saved vacations", browser.Html);
                // After the save the shown days are exactly Thursday, Friday and Monday, in that
                // order.
                Assert.Equal(new[] { "Thu FM", "Fri FM", "Mon FM" }, Regex.Matches(browser.Html, ">(\\w+ FM)<").Cast<Match>().Select(m => m.Groups[1].Value));
            }
            Assert.Equal(new[] { Thursday, Thursday.AddDays(1), Thursday.AddDays(4) }, Vacations(logic, employee).Select(v => v.StartDate));
            // Each stored day counts one day, is not approved and has the daily vacation type.
            Assert.All(Vacations(logic, employee), v => Assert.Equal((1f, false, Oids.idVacationsDay), (v.NumberDays, v.Approved, v.TypeVacation)));
        }

        [Fact]
        public void VacationsMapApprovesTheBookedDaysAndCountsThemUsed()
        {
            var logic = Portal.NewLogic();
            var employee = MapEmployee(logic, Thursday, Thursday.AddDays(1));
            using (var browser = OpenMap(employee))
            {
                // Posting 3 on Thursday and Friday leaves 2 days counted as marked.
                browser.Post(MapMonth(browser, "33"), ("ButtonSave", "Save"));
                Assert.Matches("ASPxLabelTotalVacationsMarked\">2<", browser.Html);
                // Posting 2 on the same days leaves 2 counted as approved, and the available days
                // drop by 2 from the total.
                browser.Post(MapMonth(browser, "22"), ("ButtonSave", "Save"));
                Assert.Matches("ASPxLabelTotalVacationsApproved\">2<", browser.Html);
                int total = int.Parse(Regex.Match(browser.Html, "ASPxLabelTotalVacations\">(\\d+)<").Groups[1].Value);
                Assert.Matches("ASPxLabelVacationsAvailable\">" + (total - 2) + "<", browser.Html);
            }
            Assert.All(Vacations(logic, employee), v => Assert.True(v.Approved && v.ApprovedBySuperior));
            // The year's resume counts those 2 days as used.
            Assert.Equal(2, logic.Database.GetVacationResumeDtoByEmployeeAndYear(employee.IdEmployees, Year).Used);
        }

        [Fact]
        public void VacationsMapRefusesADayNotAllowedAndADayWithoutSchedule()
        {
            var logic = Portal.NewLogic();
            // Only the Monday is scheduled, and the same Monday is a day the employee may not take
            // as vacation.
            var employee = MapEmployee(logic, Thursday.AddDays(4));
            logic.Database.AddEmployeeNotAllowVacationDto(new EmployeeNotAllowVacationDto { IdEmployeesNotAllowVacations = Guid.NewGuid(), IdEmployees = employee.IdEmployees, StartDate = Thursday.AddDays(4), EndDate = Thursday.AddDays(4).GetEndDay() });
            using (var browser = OpenMap(employee))
            {
                // Monday is refused as not allowed, and Thursday alone is refused for lacking a
                // schedule; nothing is stored.
                browser.Post(MapMonth(browser, "....3"), ("ButtonSave", "Save"));
                Assert.Contains("Vactions days not allowed", browser.Html);
                browser.Post(MapMonth(browser, "3"), ("ButtonSave", "Save"));
                Assert.Contains("not saved because they have not associated schedule", browser.Html);
            }
            Assert.Empty(Vacations(logic, employee));
        }

        [Fact]
        public void VacationsMapRefusesADayOverTheDepartmentsLimit()
        {
            var logic = Portal.NewLogic();
            // A department of its own under Oids.idDepartment, so the limit counts only these two
            // employees.
            var department = new DepartmentDto { IdDepartment = Guid.NewGuid(), Name = "VM limit " + Guid.NewGuid().ToString("N").Substring(0, 6), IdFather = Oids.idDepartment };
            logic.Database.GenericRepository.Insert(department);
            var colleague = AddEmployee(logic);
            var employee = MapEmployee(logic, Thursday, Thursday.AddDays(1));
            foreach (var member in new[] { colleague, employee })
            {
                member.IdDepartment = department.IdDepartment;
                logic.Database.GenericRepository.Update(member);
            }
            // The colleague already holds Thursday, pending.
            AddVacations(logic, colleague.IdEmployees, false, Thursday);
            var before = logic.Parameters.ParametersDto;
            // The parameters are read through a second Logic and then changed, while before holds
            // the first Logic's parameters. The pair is saved as old and new, and saved back
            // reversed in the finally block so the limit does not outlast the test.
            var limited = Portal.NewLogic().Parameters.ParametersDto;
            limited.LimitDepartmentVacations = 1;
            logic.Parameters.SaveParameters(before, limited);
            try
            {
                using (var browser = OpenMap(employee))
                {
                    browser.Post(MapMonth(browser, "33"), ("ButtonSave", "Save"));
                    // With a limit of 1, Thursday is refused because the colleague holds it, and
                    // the message names the department limit.
                    Assert.Contains("Vacations mark limit department vacations", browser.Html);
                }
            }
            finally
            {
                logic.Parameters.SaveParameters(limited, before);
            }
            // Friday is still saved, so the limit refuses only the day that is already full.
            Assert.Equal(new[] { Thursday.AddDays(1) }, Vacations(logic, employee).Select(v => v.StartDate));
        }

        [Fact]
        public void VacationsMapShowsAnAbsenceOfItsReasonsAndCountsThoseDiscounted()
        {
            var logic = Portal.NewLogic();
            var employee = AddEmployee(logic);
            // The shown reason has an abbreviation and a background colour, which the map must use
            // for its day.
            var shown = new ReasonDto { IdReasons = Guid.NewGuid(), Name = "VM shown", Code = "VMS", Abbreviation = "VMa", BackColor = "#112233", ShowInVacations = 1 };
            var discounted = new ReasonDto { IdReasons = Guid.NewGuid(), Name = "VM discounted", Code = "VMD", DiscountFromVacations = 1 };
            logic.Database.GenericRepository.Insert(shown);
            logic.Database.GenericRepository.Insert(discounted);
            AddAbsence(logic, employee.IdEmployees, shown.IdReasons, Thursday.AddDays(1), Thursday.AddDays(1).GetEndDay());
            AddAbsence(logic, employee.IdEmployees, discounted.IdReasons, Thursday.AddDays(4), Thursday.AddDays(4).GetEndDay());
            // The discounted reason is approved on Monday and pending on Tuesday; only the
            // approved day must count.
            AddAbsence(logic, employee.IdEmployees, discounted.IdReasons, Thursday.AddDays(5), Thursday.AddDays(5).GetEndDay(), approved: false);
            using (var browser = OpenMap(employee))
            {
                // Friday's cell must carry the reason's colour and the abbreviation next to the
                // day's name.
                Assert.Matches("background-color:#112233;[^>]*>Fri VMa<", browser.Html);
                // One absence counts, the discounted and approved Monday.
                Assert.Matches("ASPxLabelNumberAbsences\">1<", browser.Html);
            }
        }
    }
}
