/*
 * Checks the portal's reports at two levels. Some tests insert rows directly through
 * `GenericRepository` or raw SQL, then post the report pages with the chosen employee and dates
 * and search the returned HTML. Others call the report queries (`DbMethods`,
 * `Reporting.*.ConsultData`) and `XtraReport` classes directly and compare the table columns.
 * Names carry GUID parts and numbers are fixed per test, so rows from earlier runs in the shared
 * database don't match. Dates are fixed in 2026, and durations are stored as `DateTime`s offset
 * from `SharedUtils.GetMinimunDate()`. Helpers build day resumes with known clock times, so each
 * expected total can be added up by hand.
 */
using System;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using time.track.logic;
using time.track.logic.Dtos;
using Xunit;
using static time.track.tests.Portal;

namespace time.track.tests
{
    /// <summary>
    /// Shares the "portal" collection, so these tests never run at the same time as the portal
    /// tests against the same server.
    /// </summary>
    [Collection("portal")]
    public class ReportsTests
    {
        [Fact]
        public void AccessMovementsRefusesAConsultWithoutEmployees()
        {
            using (var browser = new WebSession())
            {
                // Only the consult button is posted, with no employee ticked in the tree.
                browser.LogIn("admin", "admin").Get("AccessMovements.aspx").Post(("ASPxButtonConsult", "Consult"));
                Assert.Contains("You must select at least one employee", browser.Html);
            }
        }

        [Fact]
        public void ProofOfLifeReportIsRefusedWithoutTheModuleAndItsQueryFindsAProof()
        {
            Logic logic = Portal.NewLogic();
            EmployeeDto employee = NewEmployee(logic);
            // The proof is dated today, so a range from today to tomorrow, with an empty filter,
            // has to contain it.
            Assert.True(logic.Database.AddEmployeeProofOfLifeDto(new EmployeeProofOfLifeDto { IdEmployeesProofOfLifes = Guid.NewGuid(), DateRealProofOfLife = DateTime.Today, IdEmployees = employee.IdEmployees, DateProofOfLife = DateTime.Today, DateNextProofOfLife = DateTime.Today.AddYears(1) }));
            Assert.Contains(logic.DbMethods.GetProofOfLifeReport(DateTime.Today, DateTime.Today.AddDays(1), "").Rows.Cast<System.Data.DataRow>(), r => (string)r["name"] == employee.Name);
            using (var browser = new WebSession())
            {
                // The same data that the query finds is not reachable through the page, which
                // refuses for the missing module.
                browser.LogIn("admin", "admin").Get("time/track/ProofOfLifeReport.aspx");
                Assert.Contains("Module not purchased", browser.Html);
            }
        }

        /// <summary>Behind the proof-of-life module check: the pensioners report filters suspended employees and adds the proofs due and not made; the statistics count the proofs made.</summary>
        [Fact]
        public void ProofOfLifeEmployeesAndStatisticsReportsBehindTheModuleCheck()
        {
            Logic logic = Portal.NewLogic();
            // Gives the logic a current user, as the page would after login, before the report
            // code runs outside the web server.
            logic.EmployeeDetails = new EmployeeDetailsDto { User = new UserDto { Username = "admin" } };
            // The first employee is made with the extra argument 1, which the summary calls
            // suspended. The second is made with the default.
            EmployeeDto suspended = NewEmployee(logic, 1), regular = NewEmployee(logic);
            DateTime day = new DateTime(2026, 5, 4);
            logic.Database.AddEmployeeProofOfLifeDto(new EmployeeProofOfLifeDto { IdEmployeesProofOfLifes = Guid.NewGuid(), IdEmployees = suspended.IdEmployees, DateProofOfLife = day, DateRealProofOfLife = day, DateNextProofOfLife = day.AddYears(1) });
            // The regular employee's last proof was a year earlier and its next one falls due on
            // `day`, with nothing made on that day.
            logic.Database.AddEmployeeProofOfLifeDto(new EmployeeProofOfLifeDto { IdEmployeesProofOfLifes = Guid.NewGuid(), IdEmployees = regular.IdEmployees, DateProofOfLife = day.AddYears(-1), DateRealProofOfLife = day.AddYears(-1), DateNextProofOfLife = day });
            // Turns a result table into its list of `name` values. Each check below then keeps
            // only this test's two names, as the shared database can hold others.
            var names = new Func<System.Data.DataTable, string[]>(t => t.Rows.Cast<System.Data.DataRow>().Select(r => (string)r["name"]).ToArray());
            // With filter 1 (and `true`), or 0 (and `false`), only the suspended employee is
            // listed. With 2 only the regular employee, whose proof was due and not made, is
            // listed.
            Assert.Equal(new[] { suspended.Name }, names(logic.DbMethods.GetProofOfLifeReportEmployees(day, day.AddDays(1), 1, "", true)).Where(n => n == suspended.Name || n == regular.Name));
            Assert.Equal(new[] { suspended.Name }, names(logic.DbMethods.GetProofOfLifeReportEmployees(day, day.AddDays(1), 0, "", false)).Where(n => n == suspended.Name || n == regular.Name));
            Assert.Equal(new[] { regular.Name }, names(logic.DbMethods.GetProofOfLifeReportEmployees(day, day.AddDays(1), 2, "", true)).Where(n => n == suspended.Name || n == regular.Name));
            var pensioners = new XtraReportProofOfLifeReportEmployees(logic);
            // The report is filled with the filter-2 rows, so the regular employee's name must
            // appear in its HTML export.
            pensioners.addData(logic.DbMethods.GetProofOfLifeReportEmployees(day, day.AddDays(1), 2, "", true), day, day, false);
            pensioners.CreateDocument();
            Assert.Contains(regular.Name, pensioners.ExportToHtmlString());

            // The range ends one second before the next midnight, so it covers exactly `day`. The
            // department list is passed as a quoted id, as it would be spliced into SQL.
            var statistics = logic.DbMethods.GetProofOfLifeReportStatistics(day, day.AddDays(1).AddSeconds(-1), "'" + Oids.idDepartment + "'", true);
            Assert.Equal(day, (DateTime)statistics.Rows[0]["description"]);
            var report = new XtraReportProofOfLifeReportStatistics(logic);
            report.addData(statistics, day, day, false);
            report.CreateDocument();
            // The report prints the date as day-month-year, so 4 May 2026 shows as 04-05-2026.
            Assert.Contains("04-05-2026", report.ExportToHtmlString());
            using (var browser = new WebSession())
                foreach (var page in new[] { "time/track/ProofOfLifeReportEmployees.aspx", "time/track/ProofOfLifeReportStatistics.aspx" })
                    Assert.Contains("Module not purchased", browser.LogIn("admin", "admin").Get(page).Html);
        }

        [Fact]
        public void ReportEmployeesDataChangedHistoricListsAChange()
        {
            var logic = Portal.NewLogic();
            var employee = NewEmployee(logic);
            // A GUID in the value makes the text unique, so finding it proves this row was listed.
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
            // A level-1 link makes the chief the employee's direct superior. Each report below is
            // asked from the opposite end of that link.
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
            // One day is validated (`Closed`) and the next is not, in the same month.
            logic.Database.GenericRepository.Insert(new WorkResumeDto { IdEmployee = employee.IdEmployees, Date = new DateTime(2026, 3, 2), Closed = true });
            logic.Database.GenericRepository.Insert(new WorkResumeDto { IdEmployee = employee.IdEmployees, Date = new DateTime(2026, 3, 3) });
            using (var browser = new WebSession())
            {
                browser.LogIn("admin", "admin").Get("ReportEmployeesDaysClosed.aspx").Post(("TreeDeps$sel", employee.IdEmployees.ToString()),
                    ("ASPxDateEditStartDate", "2026-03-01"), ("ASPxDateEditEndDate", "2026-03-31"), ("ASPxCheckBoxOnlyDaysClosed", "on"), ("ASPxButton2", "Consult"));
                // The name is counted rather than just looked for, because it may also appear
                // outside the grid. Those other occurrences are the same in both answers.
                int closed = Regex.Matches(browser.Html, employee.Name).Count;
                // Sent again with the "only closed days" box cleared. The count must rise by
                // exactly one: the open 3 March row.
                browser.Post(("TreeDeps$sel", employee.IdEmployees.ToString()), ("ASPxDateEditStartDate", "2026-03-01"), ("ASPxDateEditEndDate", "2026-03-31"), ("ASPxCheckBoxOnlyDaysClosed", null), ("ASPxButton2", "Consult"));
                Assert.Equal(closed + 1, Regex.Matches(browser.Html, employee.Name).Count);
            }
        }

        [Fact]
        public void ReportWarningsDocumentsEmployeesShowsWhoReadADocument()
        {
            var logic = Portal.NewLogic();
            var employee = NewEmployee(logic);
            // A unique title lets the list-box option for this warning be found among others.
            var warning = new WarningDto { IdWarnings = Guid.NewGuid(), Title = "Warning " + Guid.NewGuid().ToString("N"), Description = "D", PublishDate = DateTime.Today };
            var document = new WarningDocumentDto { IdWarningsDocuments = Guid.NewGuid(), IdWarnings = warning.IdWarnings, DocumentName = "rules.pdf" };
            logic.Database.GenericRepository.Insert(warning);
            logic.Database.GenericRepository.Insert(document);
            // The link records that this employee read this document.
            logic.Database.GenericRepository.Insert(new WarningDocumentEmployeeDto { Id = Guid.NewGuid(), IdWarningsDocuments = document.IdWarningsDocuments, IdEmployees = employee.IdEmployees, Readed = true, DateReaded = DateTime.Now });
            using (var browser = new WebSession())
            {
                browser.LogIn("admin", "admin").Get("ReportWarningsDocumentsEmployees.aspx");
                // Finds the list box's option value whose text is this warning's title. Posting
                // that value selects the warning.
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
                // A movement at 08:31 on 2 March is shown as 02-03-2026 08:31.
                Assert.Contains("02-03-2026 08:31", browser.Html);
            }
        }

        [Fact]
        public void ReportEmployeeChangeHistoryListsTheChangesOfThePeriod()
        {
            var logic = Portal.NewLogic();
            var employee = NewEmployee(logic);
            // This change falls inside the period. The one below is from 5 January and falls
            // outside it.
            logic.Database.GenericRepository.Insert(new EmployeeDataChangedDto { IdEmployeesDataChanged = Guid.NewGuid(), IdEmployees = employee.IdEmployees, Name = "address", OldValue = "Old street", Value = "New street", CreatedAt = new DateTime(2026, 3, 2, 9, 15, 0) });
            logic.Database.GenericRepository.Insert(new EmployeeDataChangedDto { IdEmployeesDataChanged = Guid.NewGuid(), IdEmployees = employee.IdEmployees, Name = "address", OldValue = "Older street", Value = "Old street", CreatedAt = new DateTime(2026, 1, 5) });
            using (var browser = new WebSession())
            {
                browser.LogIn("admin", "admin").Get("ReportEmployeeChangeHistory.aspx")
                    .Post(("TreeDeps$sel", employee.IdEmployees.ToString()), ("ASPxDateEditStartDate", "2026-03-01"), ("ASPxDateEditEndDate", "2026-03-02"), ("ASPxButtonReport", "Generate"));
                Assert.Contains("02-03-2026 09:15", browser.Html);
                Assert.Contains("New street", browser.Html);
                // The older change's text is not shown. Its "Old street" value does appear, as the
                // old value of the included change, which is why "Older street" is the text
                // checked.
                Assert.DoesNotContain("Older street", browser.Html);
            }
        }

        /// <summary>The employees, employees detail, register reports and the custom export grid list the chosen employees with their data (the encrypted ones read back).</summary>
        [Theory]
        [InlineData("time/track/ReportEmployees.aspx", "Welder")]
        [InlineData("time/track/ReportEmployeesDetail.aspx", "Main street 23")]
        [InlineData("ReportRegisterEmployees.aspx", "03-02-2020")]
        [InlineData("ReportEmployeesCustomExport.aspx", "Main street 23")]
        public void EmployeeReportsListTheChosenEmployees(string page, string value)
        {
            var logic = Portal.NewLogic();
            var employee = new EmployeeDto { IdEmployees = Guid.NewGuid(), Name = "Person reported " + Guid.NewGuid().ToString("N"), Number = 2323, Enable = true, IdDepartment = Oids.idDepartment,
                Profession = "Welder", Address = CryptorEngine.Encrypt("Main street 23"), JoinDate = CryptorEngine.Encrypt("2020-02-03") };
            logic.Database.GenericRepository.Insert(employee);
            using (var browser = Open(page))
            {
                // The custom export grid is started by a different button and caption than the
                // three reports.
                browser.Post(("TreeDeps$sel", employee.IdEmployees.ToString()), page.Contains("Custom") ? ("ASPxButton2", "Consult") : ("ASPxButtonReport", "Generate"));
                Assert.Contains(employee.Name, browser.Html);
                Assert.Contains(value, browser.Html);
            }
        }

        [Fact]
        public void ReportTrainingAddsUpTheHoursOfTheYear()
        {
            var logic = Portal.NewLogic();
            var employee = NewEmployee(logic);
            // The two trainings fall in March and September 2025 and last 17 and 25 hours.
            logic.Database.GenericRepository.Insert(new TrainingDto { IdTraining = Guid.NewGuid(), IdEmployee = employee.IdEmployees, DateTraining = new DateTime(2025, 3, 2), NumberOfHours = 17 });
            logic.Database.GenericRepository.Insert(new TrainingDto { IdTraining = Guid.NewGuid(), IdEmployee = employee.IdEmployees, DateTraining = new DateTime(2025, 9, 2), NumberOfHours = 25 });
            using (var browser = new WebSession())
            {
                // The date 1 June 2025 selects the year. Both trainings count, March included, and
                // add up to 17 + 25 = 42.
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
            // The function is held throughout 2025, so the report date decides whether it shows.
            logic.Database.GenericRepository.Insert(new EmployeeCareerFunctionDto { IdEmployeesCareerFunctions = Guid.NewGuid(), IdEmployee = employee.IdEmployees, IdCareerFunction = function.IdCareerFunction, StartDate = new DateTime(2025, 1, 1), EndDate = new DateTime(2025, 12, 31) });
            using (var browser = new WebSession())
            {
                browser.LogIn("admin", "admin").Get("ReportCareerFunction.aspx")
                    .Post(("TreeDeps$sel", employee.IdEmployees.ToString()), ("ASPxDateEdit1", "2025-06-01"), ("ASPxButtonReport", "Generate"));
                Assert.Contains(function.Name, browser.Html);
                // 1 June 2026 is after the function's end date, so the same employee's report no
                // longer lists it.
                browser.Post(("TreeDeps$sel", employee.IdEmployees.ToString()), ("ASPxDateEdit1", "2026-06-01"), ("ASPxButtonReport", "Generate"));
                Assert.DoesNotContain(function.Name, browser.Html);
            }
        }

        [Fact]
        public void ReportBirthdaysListsTheEmployeesBornInTheMonth()
        {
            var logic = Portal.NewLogic();
            // Born 14 February 1990.
            var employee = new EmployeeDto { IdEmployees = Guid.NewGuid(), Name = "Person " + Guid.NewGuid().ToString("N"), Enable = true, IdDepartment = Oids.idDepartment, RhEmployeeNumber = "7", DateBirth = new DateTime(1990, 2, 14) };
            logic.Database.GenericRepository.Insert(employee);
            using (var browser = new WebSession())
            {
                // A date in February 2026 asks for February's birthdays. The birth date is shown
                // as 14-02-1990, and a March date leaves the employee out.
                browser.LogIn("admin", "admin").Get("ReportBirthdays.aspx").Post(("ASPxDateEdit1", "2026-02-10"), ("ASPxButtonReport", "Generate"));
                Assert.Contains(employee.Name, browser.Html);
                Assert.Contains("14-02-1990", browser.Html);
                browser.Post(("ASPxDateEdit1", "2026-03-10"), ("ASPxButtonReport", "Generate"));
                Assert.DoesNotContain(employee.Name, browser.Html);
            }
        }

        [Fact]
        public void ReportWorkingDaysAsksForAnEmployee()
        {
            using (var browser = Open("ReportWorkingDays.aspx"))
            {
                Assert.Contains("Report working days", browser.Html);
                // Dates are given but no employee, so only the employee check can refuse.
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
        public void ReportSystemAuditListsTheConsult()
        {
            using (var browser = Open("ReportSystemAudit.aspx"))
            {
                // Generating the report is itself audited, so a range of today lists the entry
                // this very consult writes.
                browser.Post(("ASPxDateEdit1", DateTime.Today.ToString("yyyy-MM-dd")), ("ASPxDateEdit2", DateTime.Today.ToString("yyyy-MM-dd")), ("ASPxButtonReport", "Generate"));
                Assert.Contains("Consult report Report system audit", browser.Html);
            }
        }

        // An employee with two days of 08:00 expected: 08:00 worked on the 2nd (08:30 to 16:30), 07:00 on the 3rd.
        static EmployeeDto Worked(string name)
        {
            // Builds its own logic and returns only the employee, so each caller gets a separate
            // employee with the same day pattern.
            var logic = Portal.NewLogic();
            var employee = new EmployeeDto { IdEmployees = Guid.NewGuid(), Name = name, Number = 4243, RhEmployeeNumber = "4243", Enable = true, IdDepartment = Oids.idDepartment };
            logic.Database.GenericRepository.Insert(employee);
            // The base date stands for zero hours, and durations are stored as that date plus
            // hours.
            var hours = SharedUtils.GetMinimunDate();
            // `worked` counts down while `d` counts up. 2 March gets 8 hours (M1 08:30, M2 16:30)
            // and 3 March gets 7 hours (M1 08:30, M2 15:30), each against 8 expected.
            for (int worked = 8, d = 2; d <= 3; d++, worked--)
            {
                var day = new DateTime(2026, 3, d);
                logic.Database.GenericRepository.Insert(new WorkResumeDto { IdEmployee = employee.IdEmployees, Date = day, StartOfDay = day, EndOfDay = day.AddDays(1).AddSeconds(-1),
                    MinWorkHours = hours.AddHours(8), EfectiveWorkHours = hours.AddHours(worked), M1 = day.AddHours(8.5), M2 = day.AddHours(8.5 + worked) });
            }
            // Only 2 March gets a movement, at 08:30.
            logic.Database.GenericRepository.Insert(new MovementDto { IdMoviments = Guid.NewGuid(), IdEmployee = employee.IdEmployees, Date = new DateTime(2026, 3, 2, 8, 30, 0) });
            return employee;
        }

        /// <summary>
        /// Posts up to two employees in the tree, over 1 to 5 March. When `second` is null its tree
        /// value is null too. The date field names can be overridden for pages whose inputs are
        /// named differently.
        /// </summary>
        static WebSession Report(string url, EmployeeDto employee, string start = "ASPxDateEditStartDate", string end = "ASPxDateEditEndDate", EmployeeDto second = null) =>
            Open(url).Post(("TreeDeps$sel", employee.IdEmployees.ToString()), ("TreeDeps$sel", second?.IdEmployees.ToString()), (start, "2026-03-01"), (end, "2026-03-05"), ("ASPxButtonReport", "See report"));

        [Fact]
        public void ReportTimesheetShowsTheEmployeesDays()
        {
            // The timesheet names its date inputs `ASPxDateEdit1` and `ASPxDateEdit2`, so they are
            // passed in place of the defaults.
            using (var browser = Report("ReportTimesheet.aspx", Worked("Timesheet worker"), "ASPxDateEdit1", "ASPxDateEdit2"))
            {
                Assert.Contains("Timesheet worker", browser.Html);
                Assert.Contains("02-03-2026", browser.Html);
                // 08:30 is the clock-in time from the movement and the day resume on 2 March.
                Assert.Contains("<div>08:30</div>", browser.Html);
            }
        }

        [Fact]
        public void ReportWorkingDaysMarksTheWorkedDays()
        {
            // A second employee without days shows none of the first one's.
            using (var browser = Report("ReportWorkingDays.aspx", Worked("Days worker"), second: NewEmployee(Portal.NewLogic(), "Days worker none", 4245)))
            {
                Assert.Contains("Days worker", browser.Html);
                // Exactly two "W" cells, for 2 and 3 March. The second employee has no days, so
                // none of the first employee's marks were repeated for it.
                Assert.Equal(2, Regex.Matches(browser.Html, "<div>W</div>").Count);
                Assert.Contains("<div>2 days</div>", browser.Html);
            }
        }

        [Fact]
        public void ReportWorkingHoursTotalsTheHours()
        {
            // A second employee without days shows none of the first one's.
            using (var browser = Report("time/track/ReportW_WorkingHours_Webform.aspx", Worked("Hours worker"), second: NewEmployee(Portal.NewLogic(), "Hours worker none", 4246)))
            {
                // The expected total is 8 + 8 = 16:00 and the worked total is 8 + 7 = 15:00.
                Assert.Contains("<div>16:00</div>", browser.Html);
                Assert.Contains("<div>15:00</div>", browser.Html);
                // Exactly two per-day cells of 07:00 or 08:00 appear across both employees, since
                // the second employee has no days.
                Assert.Equal(2, Regex.Matches(browser.Html, "<div>0[78]:00</div>").Count);
            }
        }

        [Fact]
        public void ReportSGACustomExcelListsThePunchPairs()
        {
            var logic = Portal.NewLogic();
            var employee = new EmployeeDto { IdEmployees = Guid.NewGuid(), Name = "SGA worker", Number = 4244, RhEmployeeNumber = "4244", Enable = true, IdDepartment = Oids.idDepartment, TypeOfApproval = 0 };
            logic.Database.GenericRepository.Insert(employee);
            var day = new DateTime(2026, 3, 3);
            logic.Database.GenericRepository.Insert(new WorkResumeDto { IdEmployee = employee.IdEmployees, Date = day, StartOfDay = day, EndOfDay = day.AddDays(1).AddSeconds(-1) });
            // Raw SQL inserts two movements with `Ignored` = 0, at 09:00 and 17:30
            // (`AddHours(17.5)`) on 3 March.
            logic.Database.GenericRepository.Execute("INSERT INTO Moviments (IdMoviments, IdEmployee, Date, Ignored) VALUES (@a, @e, @d1, 0), (@b, @e, @d2, 0)",
                new { a = Guid.NewGuid(), b = Guid.NewGuid(), e = employee.IdEmployees, d1 = day.AddHours(9), d2 = day.AddHours(17.5) });
            using (var browser = Open("ReportSGACustomExcel.aspx"))
            {
                browser.Post(("TreeDeps$sel", employee.IdEmployees.ToString()), ("ASPxDateEdit1", "2026-03-01"), ("ASPxDateEdit2", "2026-03-05"), ("ASPxButtonGenerate", "OK"));
                Assert.Contains("SGA worker", browser.Html);
                Assert.Contains("09:00:00", browser.Html);
                // The page shows clock times with seconds.
                Assert.Contains("17:30:00", browser.Html);
            }
        }

        [Fact]
        public void ReportSGACustomExcelListsEachVacationDayWithoutPunches()
        {
            var logic = Portal.NewLogic();
            var employee = new EmployeeDto { IdEmployees = Guid.NewGuid(), Name = "SGA vacationer", Number = 4245, RhEmployeeNumber = "4245", Enable = true, IdDepartment = Oids.idDepartment, TypeOfApproval = 0 };
            logic.Database.GenericRepository.Insert(employee);
            var day = new DateTime(2026, 3, 3);
            // A day resume for each of the two vacation days, with no movements on either.
            foreach (var date in new[] { day, day.AddDays(1) })
                logic.Database.GenericRepository.Insert(new WorkResumeDto { IdEmployee = employee.IdEmployees, Date = date, StartOfDay = date, EndOfDay = date.AddDays(1).AddSeconds(-1) });
            // An approved two-day vacation covering 3 and 4 March.
            logic.Database.GenericRepository.Insert(new VacationDto { IdVacations = Guid.NewGuid(), IdEmployees = employee.IdEmployees, StartDate = day, EndDate = day.AddDays(1), DateOfProccess = day, NumberDays = 2, Approved = true });
            using (var browser = Open("ReportSGACustomExcel.aspx"))
            {
                browser.Post(("TreeDeps$sel", employee.IdEmployees.ToString()), ("ASPxDateEdit1", "2026-03-01"), ("ASPxDateEdit2", "2026-03-05"), ("ASPxButtonGenerate", "OK"));
                // Both vacation days are rows with no punches, FR and FÉRIAS marked.
                Assert.Equal(2, Regex.Matches(browser.Html, "SGA vacationer</td><td>[^<]*</td><td>0[34]/03/2026</td><td></td><td></td><td></td><td>S</td><td>S</td>").Count);
            }
        }

        [Fact]
        public void ReportAccessEmployeeDetailsListsTheChosenEmployee()
        {
            var logic = Portal.NewLogic();
            var employee = new EmployeeDto { IdEmployees = Guid.NewGuid(), Name = "Access detailed " + Guid.NewGuid().ToString("N"), Number = 4245, RhEmployeeNumber = "4245", Enable = true, IdDepartment = Oids.idDepartment, TypeOfApproval = 0 };
            logic.Database.GenericRepository.Insert(employee);
            using (var browser = Open("ReportAccessEmployeeDetails.aspx"))
            {
                // The first post has no employee ticked. It must give the warning and no row
                // carrying the employee's number 4245.
                browser.Post(("ASPxButtonReport", "See report"));
                Assert.Contains("You must select at least one employee", browser.Html);
                Assert.DoesNotContain(">4245<", browser.Html);
                browser.Post(("TreeDeps$sel", employee.IdEmployees.ToString()), ("ASPxButtonReport", "See report"));
                // With the employee ticked, the name and the number both appear as whole cell
                // contents.
                Assert.Contains(">" + employee.Name + "<", browser.Html);
                Assert.Contains(">4245<", browser.Html);
            }
        }

        [Fact]
        public void ReportAccessEmployeeMovementsListsOnlyAccessMovements()
        {
            var logic = Portal.NewLogic();
            var employee = new EmployeeDto { IdEmployees = Guid.NewGuid(), Name = "Hits " + Guid.NewGuid().ToString("N"), Number = 4246, RhEmployeeNumber = "4246", Enable = true, IdDepartment = Oids.idDepartment, TypeOfApproval = 0 };
            logic.Database.GenericRepository.Insert(employee);
            var day = new DateTime(2026, 3, 4);
            // Two movements on 4 March. Only the 08:15 one is flagged `IsAccessMoviment` = 1, and
            // the report must drop the 09:30 one.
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
            var employee = new EmployeeDto { IdEmployees = Guid.NewGuid(), Name = "Times " + Guid.NewGuid().ToString("N"), Number = 4247, RhEmployeeNumber = "4247", Enable = true, IdDepartment = Oids.idDepartment, TypeOfApproval = 0 };
            logic.Database.GenericRepository.Insert(employee);
            Guid door = Guid.NewGuid(), other = Guid.NewGuid();
            string name = "Door " + door.ToString("N").Substring(0, 6);
            var day = new DateTime(2026, 3, 5);
            // Two devices. The chosen door gets movements at 08:00 and 12:30, and the other device
            // gets one at 10:00 in between.
            logic.Database.GenericRepository.Execute("INSERT INTO Devices (IdDevices, Name, Enable) VALUES (@door, @name, 1), (@other, 'Other door', 1); " +
                "INSERT INTO Moviments (IdMoviments, IdEmployee, Date, Device, IsAccessMoviment) VALUES (@a, @e, @d1, @door, 1), (@b, @e, @d2, @other, 1), (@c, @e, @d3, @door, 1)",
                new { door, other, name, a = Guid.NewGuid(), b = Guid.NewGuid(), c = Guid.NewGuid(), e = employee.IdEmployees, d1 = day.AddHours(8), d2 = day.AddHours(10), d3 = day.AddHours(12.5) });
            using (var browser = Open("ReportAccessEmployeesTime.aspx"))
            {
                // Finds the list-box checkbox value rendered just before the door's name. Posting
                // that value picks only that door.
                string index = System.Text.RegularExpressions.Regex.Match(browser.Html, "listBox\" value=\"(\\d+)\"[^>]*/> " + name).Groups[1].Value;
                browser.Post(("TreeDeps$sel", employee.IdEmployees.ToString()), ("listBox", index), ("ASPxDateEditStartDate", "2026-03-01"), ("ASPxDateEditEndDate", "2026-03-06"), ("ASPxButtonReport", "See report"));
                Assert.Contains(">" + name + "<", browser.Html);
                Assert.Contains("05-03-2026 12:30:00", browser.Html);
                // The 10:00 movement on the other door is skipped, so 08:00 pairs with 12:30,
                // giving 12:30 − 08:00 = 04:30.
                Assert.Contains(">04:30:00<", browser.Html);
            }
        }

        [Fact]
        public void ReportMonthlySummaryShowsTheEmployee()
        {
            var logic = Portal.NewLogic();
            var employee = new EmployeeDto { IdEmployees = Guid.NewGuid(), Name = "Month worker", Number = 4717, RhEmployeeNumber = "4717", Enable = true, IdDepartment = Oids.idDepartment, TypeOfApproval = 0 };
            logic.Database.GenericRepository.Insert(employee);
            var day = new DateTime(2026, 3, 2);
            logic.Database.GenericRepository.Insert(new WorkResumeDto { IdEmployee = employee.IdEmployees, Date = day, StartOfDay = day, EndOfDay = day.AddDays(1).AddSeconds(-1) });
            using (var browser = new WebSession())
            {
                // The monthly summary is reached by a GET first, so its form fields exist for the
                // post.
                browser.LogIn("admin", "admin").Get("time/track/ReportEmployeesMonthWorkResume.aspx");
                browser.Post(("TreeDeps$sel", employee.IdEmployees.ToString()), ("ASPxDateEditStartDate", "2026-03-01"), ("ASPxDateEditEndDate", "2026-03-20"), ("ASPxButtonReport", "See report"));
                Assert.Contains("Month worker", browser.Html);
                Assert.Contains("01-03-2026 - 20-03-2026", browser.Html);
                // Each date label must be followed directly by its date input.
                Assert.Matches("Start date:</span> <input[^>]*ASPxDateEditStartDate", browser.Html);
                Assert.Matches("End date:</span> <input[^>]*ASPxDateEditEndDate", browser.Html);
            }
        }

        [Fact]
        public void ReportEmployeesDaysClosedShowsNoRowsForAPeriodWithoutData()
        {
            var logic = Portal.NewLogic();
            var employee = NewEmployee(logic);
            logic.Database.GenericRepository.Insert(new WorkResumeDto { IdEmployee = employee.IdEmployees, Date = new DateTime(2026, 3, 2), Closed = true });
            (string, string)[] consult(string month) => new[] { ("TreeDeps$sel", employee.IdEmployees.ToString()), ("ASPxDateEditStartDate", month + "-01"), ("ASPxDateEditEndDate", month + "-28"), ("ASPxButton2", "Consult") };
            // Cuts the HTML from the grid's id onward, so the name in the employee tree doesn't
            // count as a row.
            string grid(WebSession b) => b.Html.Substring(b.Html.IndexOf("ASPxGridView1\""));
            using (var browser = Admin().Get("ReportEmployeesDaysClosed.aspx"))
            {
                Assert.Contains(employee.Name, grid(browser.Post(consult("2026-03"))));
                // March 2025 holds no day for the employee, so the grid shows no row for them.
                Assert.DoesNotContain(employee.Name, grid(browser.Post(consult("2025-03"))));
            }
        }

        [Fact]
        public void EmployeeAccumulatedPackageHoursListsTheMonthsOfTheChosenEmployee()
        {
            var logic = Portal.NewLogic();
            EmployeeDto chosen = NewEmployee(logic, "Pack A " + Guid.NewGuid().ToString("N"), 9501), other = NewEmployee(logic, "Pack B " + Guid.NewGuid().ToString("N"), 9502);
            // The balance is in minutes. Each month's row is dated on the 1st of that month.
            void package(EmployeeDto e, int month, float minutes) => logic.Database.GenericRepository.Insert(new HourPackageDto { IdHoursPackage = Guid.NewGuid(), IdEmployee = e.IdEmployees, Year = 2026, Month = month, Day = new DateTime(2026, month, 1), Date = new DateTime(2026, month, 1), Balance = minutes });
            package(chosen, 2, 150); package(chosen, 3, -45); package(chosen, 5, 600); package(other, 3, 20);
            using (var browser = Open("EmployeeAccumulatedPackageHours.aspx"))
            {
                // The period runs from 10 February to 5 March. February's row, dated 1 February,
                // is still listed, so whole months count.
                browser.Post(("TreeDeps$sel", chosen.IdEmployees.ToString()), ("ASPxDateEditStartDate", "2026-02-10"), ("ASPxDateEditEndDate", "2026-03-05"), ("ASPxButtonReport", "See report"));
                Assert.Contains(">02-2026<", browser.Html);
                // 150 minutes shows as 02:30 and −45 as −00:45. May's 600 minutes (10:00) is
                // outside the period.
                Assert.Contains(">02:30<", browser.Html);
                Assert.Contains(">-00:45<", browser.Html);
                Assert.DoesNotContain(">10:00<", browser.Html);
                // Only the part after "Period:" is searched, so the other employee's name in the
                // selection tree doesn't count.
                Assert.DoesNotContain(other.Name + "<", browser.Html.Substring(browser.Html.IndexOf("Period:")));
            }
            // A new page with no employee ticked gives the warning.
            Assert.Contains("You must select at least one employee", Open("EmployeeAccumulatedPackageHours.aspx").Post(("ASPxButtonReport", "See report")).Html);
        }

        /// <summary>Behind the package-hours module check: the day rows of a period carry the clock times, hours and package hours of each day; the totals add them up a employee.</summary>
        [Fact]
        public void PackageHoursDetailsAndTotalsPeriodBehindTheModuleCheck()
        {
            Logic logic = Portal.NewLogic();
            // Sets a current user for the report code run outside the web server.
            logic.EmployeeDetails = new EmployeeDetailsDto { User = new UserDto { Username = "admin" } };
            EmployeeDto employee = NewEmployee(logic, "Pack D " + Guid.NewGuid().ToString("N"), 9503);
            DateTime zero = SharedUtils.GetMinimunDate();
            // Two days, 6 and 7 April, with package totals of 30 and −15 minutes.
            foreach (var (day, package) in new[] { (new DateTime(2026, 4, 6), 30f), (new DateTime(2026, 4, 7), -15f) })
            {
                // Each day is clocked 09:00–13:00 and 14:00–18:30: 8 hours expected, 8.5 worked,
                // 30 minutes extra.
                logic.Database.GenericRepository.Insert(new WorkResumeDto { IdWorkResume = Guid.NewGuid(), IdEmployee = employee.IdEmployees, Date = day, StartOfDay = day, EndOfDay = day.GetEndDay(),
                    M1 = day.AddHours(9), M2 = day.AddHours(13), M3 = day.AddHours(14), M4 = day.AddHours(18.5), MinWorkHours = zero.AddHours(8), EfectiveWorkHours = zero.AddHours(8.5), LateTime = zero, ExtraHours = zero.AddMinutes(30) });
                // The negative day is flagged `Manual` and has `TotalManual` of −20 minutes.
                logic.Database.GenericRepository.Insert(new HourPackageResumeDto { IdHoursPackageResume = Guid.NewGuid(), IdEmployee = employee.IdEmployees, Date = day, Day = day.Day, Month = 4, Year = 2026, Total = package, Manual = package < 0, TotalManual = -20 });
            }
            var ids = new System.Collections.ArrayList { employee.IdEmployees.ToString() };
            System.Data.DataTable days = null, totals = null, employees = null;
            // Fills the day rows and the employee rows for all of April. The end is passed through
            // `GetEndDay()` so the 30th counts.
            Reporting.logicReportPackageHoursDetailsPeriod.ConsultData(logic, ids, new DateTime(2026, 4, 1), new DateTime(2026, 4, 30).GetEndDay(), ref days, ref employees);
            // The manual day shows −00:20 from `TotalManual`, not its `Total` of −15, while the
            // other day shows its 30 minutes.
            Assert.Equal(new[] { "06-04-2026|09:00|18:30|08:30|00:30", "07-04-2026|09:00|18:30|08:30|-00:20" },
                days.Rows.Cast<System.Data.DataRow>().Select(r => string.Join("|", r["date"], r["movEntry1"], r["movExit2"], r["efectiveHours"], r["packageHours"])));
            Assert.Equal(employee.Name, employees.Rows[0]["name"]);
            Reporting.logicReportPackageHoursTotalsPeriod.ConsultData(logic, ids, new DateTime(2026, 4, 1), new DateTime(2026, 4, 30).GetEndDay(), ref totals, ref employees);
            // Totals: 2 days, 8 + 8 = 16:00 expected, 8.5 + 8.5 = 17:00 worked, 01:00 extra, and
            // 30 − 20 = 10 minutes of package hours.
            Assert.Equal("2|16:00|17:00|01:00|00:10", string.Join("|", new[] { "days", "expectedHours", "efectiveHours", "extraHours", "packageHours" }.Select(c => totals.Rows[0][c])));
            var details = new XtraReportPackageHoursDetailsPeriod(logic);
            details.addData(employees, days, new DateTime(2026, 4, 1), new DateTime(2026, 4, 30), "Company", "", false);
            details.CreateDocument();
            // The details report heads each employee with their number and name.
            Assert.Contains("9503 - " + employee.Name, details.ExportToHtmlString());
            var report = new XtraReportPackageHoursTotalsPeriod(logic);
            report.addData(employees, totals, new DateTime(2026, 4, 1), new DateTime(2026, 4, 30), "Company", "", false);
            report.CreateDocument();
            Assert.Contains(">00:10<", report.ExportToHtmlString());
            using (var browser = new WebSession())
                foreach (var page in new[] { "time/track/ReportPackageHoursDetailsPeriod.aspx", "time/track/ReportPackageHoursTotalsPeriod.aspx" })
                    Assert.Contains("Module not purchased", browser.LogIn("admin", "admin").Get(page).Html);
        }

        [Fact]
        public void ExtraHoursNightReportIsBuiltForAPeriodWithoutRecords()
        {
            Logic logic = Portal.NewLogic();
            logic.EmployeeDetails = new EmployeeDetailsDto { User = new UserDto { Username = "admin" } };
            var employees = new System.Data.DataTable();
            employees.Columns.Add("idEmployee");
            employees.Columns.Add("name");
            employees.Rows.Add(Guid.NewGuid().ToString(), "Night N1");
            // The records table has only its id column and no rows, as for a period with no night
            // hours.
            var records = new System.Data.DataTable();
            records.Columns.Add("idEmployee");
            var report = new XtraReportExtraHoursNight(logic);
            report.addData(employees, records, new DateTime(2026, 5, 1), new DateTime(2026, 5, 31), "Company", "", false);
            // The report is exported without `CreateDocument` being called first. The employee's
            // name must still appear.
            Assert.Contains("Night N1", report.ExportToHtmlString());
        }

        [Fact]
        public void DayResumeWithoutScheduleRowsTheClockedDaysFromTheMovements()
        {
            var logic = Portal.NewLogic();
            EmployeeDto employee = NewEmployee(logic, "Free " + Guid.NewGuid().ToString("N"), 9504);
            DateTime day = new DateTime(2026, 4, 13);
            // On 13 April there are four clock times (09:00, 13:00, 14:00, 18:15). On the 14th
            // there is one, at 08:30.
            foreach (DateTime time in new[] { day.AddHours(9), day.AddHours(13), day.AddHours(14), day.AddHours(18.25), day.AddDays(1).AddHours(8.5) })
                logic.Database.GenericRepository.Execute("INSERT INTO Moviments (IdMoviments, IdEmployee, Date, Ignored) VALUES (@Id, @Employee, @Date, 0)", new { Id = Guid.NewGuid(), Employee = employee.IdEmployees, Date = time });
            using (var browser = Open("time/track/ReportEmployeeDayResumeWithoutSchedule.aspx"))
            {
                browser.Post(("TreeDeps$sel", employee.IdEmployees.ToString()), ("ASPxDateEdit1", "2026-04-01"), ("ASPxDateEdit2", "2026-04-30"), ("ASPxButtonReport", "See report"));
                Assert.Contains("9504 - " + employee.Name, browser.Html);
                Assert.Contains(">13-04-2026<", browser.Html);
                Assert.Contains(">18:15<", browser.Html);
                // Worked time on the 13th is (13:00 − 09:00) + (18:15 − 14:00) = 04:00 + 04:15 =
                // 08:15.
                Assert.Contains(">08:15<", browser.Html);
                Assert.Contains(">14-04-2026<", browser.Html);
                // Only the start date is moved to 1 May, after the 30 April end, in the same form.
                Assert.Contains("The start date may not exceed the end date", browser.Post(("ASPxDateEdit1", "2026-05-01"), ("ASPxButtonReport", "See report")).Html);
            }
            DataTable days = null, employees = null;
            // Calls the page's query directly for the 13th to the 15th.
            Reporting.logicReportEmployeeDayResumeWithoutSchedule.ConsultData(logic, new System.Collections.ArrayList { employee.IdEmployees.ToString() }, day, day.AddDays(2), ref days, ref employees);
            // Without a schedule, both rows expect 00:00. The first row's error flag is blank and
            // the second's is 1.
            Assert.Equal(new[] { "|00:00", "1|00:00" }, days.Rows.Cast<DataRow>().Select(r => r["hasErrors"] + "|" + r["expectedHours"]));
        }

        [Fact]
        public void WorkSummaryAnalysisClosesAndReopensADay()
        {
            var logic = Portal.NewLogic();
            EmployeeDto employee = NewEmployee(logic, "Sum " + Guid.NewGuid().ToString("N"), 9505);
            var days = new[] { new DateTime(2026, 4, 20), new DateTime(2026, 4, 21) }.Select(d => new WorkResumeDto { IdWorkResume = Guid.NewGuid(), IdEmployee = employee.IdEmployees, Date = d, StartOfDay = d, EndOfDay = d.GetEndDay() }).ToArray();
            foreach (var day in days)
                logic.Database.GenericRepository.Insert(day);
            // Reads one boolean column of the first day's row. The column name is only ever one of
            // the fixed names in this test.
            bool closed(string column) => (bool)logic.Database.GenericRepository.QueryDataTable("SELECT " + column + " FROM WorkResume WHERE idWorkResume = @Id", new { Id = days[0].IdWorkResume }).Rows[0][0];
            // Finds the full name of the first control whose name ends in `$` plus the id.
            // `Regex.Match` takes the first, which is the first day's button.
            string button(WebSession b, string id) => Regex.Match(b.Html, "name=\"([^\"]+\\$" + id + ")\"").Groups[1].Value;
            using (var browser = Open("time/track/portal/Analysis/EmployeeWorkResumeNew.aspx"))
            {
                browser.Post(("TreeDeps$sel", employee.IdEmployees.ToString()), ("ASPxDateEdit1", "2026-04-01"), ("ASPxDateEdit2", "2026-04-30"), ("ASPxButtonConsult", "Consult"));
                // One approve button per day of the two.
                Assert.Equal(2, Regex.Matches(browser.Html, "\\$ImageButtonApp\"").Count);
                // Setting `__EVENTTARGET` to a button's name makes Web Forms run that button's
                // click handler on postback.
                browser.Post(("__EVENTTARGET", button(browser, "ImageButtonApp")));
                Assert.True(closed("closed"));
                browser.Post(("__EVENTTARGET", button(browser, "ImageButtonclosedToEmployees")));
                Assert.True(closed("closedToEmployees"));
                browser.Post(("__EVENTTARGET", button(browser, "ImageButtonNotApp")));
                // The "not approved" button reopens the day, clearing `closed` again.
                Assert.False(closed("closed"));
                Assert.Contains("The start date may not exceed the end date", browser.Post(("ASPxDateEdit1", "2026-05-01"), ("ASPxButtonConsult", "Consult")).Html);
            }
        }

        /// <summary>An employee with work resume days the test makes (hours): clocked 09:00-13:00, 14:00-18:00 moved by the late and extra hours.</summary>
        private static EmployeeDto DayResumeEmployee(Logic logic, params (DateTime day, double extra, double late, bool fault)[] days)
        {
            // All days share one employee, numbered 9511.
            EmployeeDto employee = NewEmployee(logic, "Day " + Guid.NewGuid().ToString("N"), 9511);
            DateTime zero = SharedUtils.GetMinimunDate();
            foreach (var (day, extra, late, fault) in days)
                logic.Database.GenericRepository.Insert(new WorkResumeDto { IdWorkResume = Guid.NewGuid(), IdEmployee = employee.IdEmployees, Date = day, StartOfDay = day, EndOfDay = day.GetEndDay(),
                    M1 = day.AddHours(9 + late), M2 = day.AddHours(13), M3 = day.AddHours(14), M4 = day.AddHours(18 + extra), MinWorkHours = zero.AddHours(8), EfectiveWorkHours = zero.AddHours(8 + extra - late),
                    FullEfectiveWorkHours = zero.AddHours(8 + extra - late), LateTime = zero.AddHours(late), ExtraHours = zero.AddHours(extra), ExtraHoursAproved = true,
                    ExtraHoursToDisplay = SharedUtils.HoursToHourFormat(extra), Fault = fault, NightWork = zero.AddHours(extra) });
            return employee;
        }

        /// <summary>The day-resume page's report for the employee over May 2026, as text (tags left out).</summary>
        private static string DayResumeReport(string page, EmployeeDto employee, params (string, string)[] inputs)
        {
            using (var browser = Open(page))
                return Regex.Replace(Regex.Replace(browser.Post(new[] { ("TreeDeps$sel", employee.IdEmployees.ToString()), ("ASPxDateEdit1", "2026-05-01"), ("ASPxDateEdit2", "2026-05-31"),
                    ("ASPxButtonReport", "See report") }.Concat(inputs).ToArray()).Html, "<[^>]+>", " "), "\\s+", " ");
        }

        /// <summary>
        /// 4 May 2026 is a Monday, so it and the days after it fall in the same week.
        /// </summary>
        private static readonly DateTime May4 = new DateTime(2026, 5, 4);

        [Fact]
        public void DayResumeReportsEachDayWithItsHoursAndTheEmployeesTotals()
        {
            // 4 May has 30 minutes extra. 5 May is 15 minutes late.
            EmployeeDto employee = DayResumeEmployee(Portal.NewLogic(), (May4, 0.5, 0, false), (May4.AddDays(1), 0, 0.25, false));
            string report = DayResumeReport("EmployeeDayResume.aspx", employee);
            Assert.Contains("Report daily summary Period: 01-05-2026 - 31-05-2026 9511 - " + employee.Name, report);
            Assert.Contains("Expected hours Effective hours Extra hours Delay", report);
            Assert.Contains("04-05-2026", report);
            Assert.Contains(" 09:00 13:00 14:00 18:30 08:00 08:30 00:30 00:00 ", report);
            Assert.Contains(" 09:15 13:00 14:00 18:00 08:00 07:45 00:00 00:15 ", report);
            // Totals: 8 + 8 = 16:00 expected, 8:30 + 7:45 = 16:15 worked, 00:30 extra and 00:15
            // late.
            Assert.Contains("Total 16:00 16:15 00:30 00:15 ", report);
            using (var browser = Open("EmployeeDayResume.aspx"))
                Assert.Contains("The start date may not exceed the end date", browser.Post(("ASPxDateEdit1", "2026-06-01"), ("ASPxDateEdit2", "2026-05-01"), ("ASPxButtonReport", "See report")).Html);
        }

        [Fact]
        public void DayResumeRecalculatesTheRangeBeforeItsReport()
        {
            Logic logic = Portal.NewLogic();
            EmployeeDto employee = DayResumeEmployee(logic, (May4, 0, 0, false));
            // Posts the recalculate button as well as the report button, which is sent empty. The
            // report still shows the day as stored.
            Assert.Contains(" 09:00 13:00 14:00 18:00 08:00 08:00 00:00 00:00 ", DayResumeReport("EmployeeDayResume.aspx", employee, ("ASPxButtonReport", ""), ("ASPxButton1", "Recalculate")));
            // Recalculating May 1–31 files one request per day for the employee: 31.
            Assert.Equal(31, logic.Database.GenericRepository.QueryCustom<int>("SELECT COUNT(*) FROM RecalcRequests WHERE idEmployee = @Id", new { Id = employee.IdEmployees }).First());
        }

        [Theory]
        [InlineData("EmployeeDayResume.aspx?extraHours=false", "Expected hours Effective hours Delay Absences", " 09:00 13:00 14:00 18:30 08:00 08:30 00:00 ", "Total 24:00 25:15 00:15 ")]
        [InlineData("EmployeeDayResume.aspx?weekreport=true", " W19 04-05-2026", "Total Week 16:00 16:15 00:30 00:15 W20 11-05-2026", "Total Week 08:00 09:00 01:00 00:00 Total 24:00 25:15 01:30 00:15 ")]
        [InlineData("EmployeeDayResume.aspx?nightWork=true", "Effective hours Day work Night work", " 09:00 13:00 14:00 18:30 08:00 08:30 08:00 00:30 ", "Total 24:00 25:15 23:45 01:30 ")]
        public void DayResumeKindsLayOutTheirColumnsAndTotals(string page, params string[] expected)
        {
            // A third day on 11 May adds an hour extra, making totals of 24:00 expected and 8:30 +
            // 7:45 + 9:00 = 25:15 worked.
            EmployeeDto employee = DayResumeEmployee(Portal.NewLogic(), (May4, 0.5, 0, false), (May4.AddDays(1), 0, 0.25, false), (May4.AddDays(7), 1, 0, false));
            string report = DayResumeReport(page, employee);
            foreach (string text in expected)
                Assert.Contains(text, report);
        }

        [Fact]
        public void ExtraHoursLateAndFaultsReportsListOnlyTheirDays()
        {
            // Three days: 4 May with extra hours, 5 May late, and 6 May marked as a fault.
            EmployeeDto employee = DayResumeEmployee(Portal.NewLogic(), (May4, 0.5, 0, false), (May4.AddDays(1), 0, 0.25, false), (May4.AddDays(2), 0, 0, true));
            string extra = DayResumeReport("EmployeeDayResumeExtraHours.aspx", employee), late = DayResumeReport("EmployeeDayResumeLate.aspx", employee);
            Assert.Contains("Summary extra hours employee", extra);
            Assert.Contains("04-05-2026", extra);
            Assert.DoesNotContain("05-05-2026", extra);
            // The extra-hours report keeps only 4 May, so its total equals that day.
            Assert.Contains("Total 08:00 08:30 00:30 00:00 ", extra);
            Assert.Contains("Report summary delay", late);
            Assert.Contains(" 09:15 13:00 14:00 18:00 08:00 07:45 00:00 00:15 Total 08:00 07:45 00:00 00:15 ", late);
            // The late report keeps only 5 May.
            Assert.DoesNotContain("04-05-2026", late);
            string faults = DayResumeReport("EmployeeDayResumeFaults.aspx", employee);
            Assert.Contains("Report faults and exceptions", faults);
            Assert.Contains("06-05-2026", faults);
            Assert.DoesNotContain("05-05-2026", faults);
            // With the "late on fault" box ticked, the late day on 5 May joins the faults report.
            Assert.Contains("05-05-2026", DayResumeReport("EmployeeDayResumeFaults.aspx", employee, ("ASPxCheckBoxincludeLateOnFault", "on")));
        }

        [Fact]
        public void DayResumesGeneratedAgainWithoutEmployeesShowNoEarlierReport()
        {
            EmployeeDto employee = DayResumeEmployee(Portal.NewLogic(), (May4, 0.5, 0.25, true));
            // Every page first reports the employee, then is posted again on the same session.
            foreach (var page in new[] { "EmployeeDayResumeLate.aspx", "EmployeeDayResumeMovements.aspx", "EmployeeDayResumeExtraHours.aspx", "EmployeeDayResumeFaults.aspx", "EmployeeDayResumeWithZones.aspx" })
                using (var browser = Open(page))
                {
                    Assert.Contains("9511 - " + employee.Name, browser.Post(("TreeDeps$sel", employee.IdEmployees.ToString()), ("ASPxDateEdit1", "2026-05-01"), ("ASPxDateEdit2", "2026-05-31"), ("ASPxButtonReport", "See report")).Html);
                    // Generated again with no employee ticked: the warning, and no report of the first run.
                    browser.Post(("TreeDeps$sel", null), ("ASPxButtonReport", "See report"));
                    Assert.Contains("You must select at least one employee", browser.Html);
                    Assert.DoesNotContain("9511 - " + employee.Name, browser.Html);
                }
        }

        [Fact]
        public void MovementsAndZonesDayResumesShowTheClockTimesAndTheirZones()
        {
            Logic logic = Portal.NewLogic();
            EmployeeDto employee = DayResumeEmployee(logic, (May4, 0, 0, false));
            Guid zone = Guid.NewGuid();
            // A zone with a name unique to this employee, so its text can be found in the report.
            logic.Database.GenericRepository.Execute("INSERT INTO Zones (IdZones, Name, Active) VALUES (@zone, @name, 1)", new { zone, name = "Dock " + employee.Name });
            // Movements at 09:00 and 13:00 in that zone, approved and not ignored.
            foreach (double hour in new[] { 9, 13 })
                logic.Database.GenericRepository.Execute("INSERT INTO Moviments (IdMoviments, IdEmployee, Date, IdZones, ApprovedBySuperior, Ignored) VALUES (@id, @e, @date, @zone, @yes, @no)",
                    new { id = Guid.NewGuid(), e = employee.IdEmployees, date = May4.AddHours(hour), zone, yes = true, no = false });
            string movements = DayResumeReport("EmployeeDayResumeMovements.aspx", employee);
            Assert.Contains("Daily summary by employee", movements);
            Assert.Contains(" 09:00 13:00 14:00 18:00 08:00 08:00 Total 08:00 08:00 ", movements);
            string zones = DayResumeReport("EmployeeDayResumeWithZones.aspx", employee);
            // The zones report lists the zone of each of the two movements, joined by " | ".
            Assert.Contains(" 09:00 13:00 14:00 18:00 08:00 08:00 Dock " + employee.Name + " | Dock " + employee.Name + " Total", zones);
        }

        [Fact]
        public void WorkResumeListsExtraHoursOnlyApprovedAndLateDaysAmongFaultsWhenAsked()
        {
            Logic logic = Portal.NewLogic();
            // A current user with an empty role, for report code run outside the web server.
            logic.EmployeeDetails = new EmployeeDetailsDto { Role = new RoleDto() };
            EmployeeDto employee = DayResumeEmployee(logic, (May4, 0.5, 0, false), (May4.AddDays(1), 1, 0, false), (May4.AddDays(2), 0, 0.25, false));
            // Refreshes the cached employee list so it includes the employee just made.
            logic.AuxiliarTables.Employees = logic.Database.GetAllEmployeeDto();
            var resumes = logic.Database.GetWorkResumeListDto(new System.Collections.Generic.List<Guid> { employee.IdEmployees }, May4, May4.AddDays(3));
            // Clears approval of the day's own extra hours on 4 and 5 May. 6 May is late and has
            // no extra hours.
            logic.Database.GenericRepository.Execute("UPDATE WorkResume SET ExtraHoursAproved = @No WHERE IdEmployee = @Id AND Date < @Day", new { No = false, Id = employee.IdEmployees, Day = May4.AddDays(2) });
            // On 5 May: a 45-minute extra-hours entry that is approved and a 20-minute one that is
            // not.
            foreach (var (minutes, approved) in new[] { (45, true), (20, false) })
                logic.Database.GenericRepository.Insert(new WorkResumeExtraHoursDto { IdWorkResumeExtraHours = Guid.NewGuid(), IdWorkResume = resumes.Single(r => r.Date == May4.AddDays(1)).IdWorkResume,
                    ExtraHours = SharedUtils.GetMinimunDate().AddMinutes(minutes), ExtraHoursApproved = approved });
            // `none` takes every output this test does not check.
            DataTable days = null, extra = null, late = null, faults = null, employees = null, none = null;
            // Runs the same query with and without counting late days as faults.
            foreach (bool lateOnFault in new[] { false, true })
            {
                Reporting.logicReportGeneral.ConsultData(logic, new[] { employee.IdEmployees.ToString() }, May4, May4.AddDays(6), false, false, false, false, false, false, ref days, ref none, ref extra, ref late,
                    ref faults, ref none, ref none, ref employees, ref none, ref none, ref none, false, false, false, false, lateOnFault, false, false, false);
                // 4 May shows no extra, since its 30 minutes were unapproved. 5 May shows only the
                // approved 45 minutes, not its own hour or the unapproved 20.
                Assert.Equal(new[] { "04-05-2026|00:00|0", "05-05-2026|00:45|45", "06-05-2026|00:00|0" }, days.Rows.Cast<DataRow>().Select(r => r["date"] + "|" + r["extraHours"] + "|" + r["hoursExtra"]));
                Assert.Equal("05-05-2026", extra.Rows.Cast<DataRow>().Single()["date"]);
                Assert.Equal(employee.Name, employees.Rows.Cast<DataRow>().Single()["name"]);
                // The late table has one row, 6 May, with 15 minutes.
                Assert.Equal("06-05-2026|00:15", late.Rows.Cast<DataRow>().Select(r => r["date"] + "|" + r["late"]).Single());
                // The late 6 May is a fault row only when `lateOnFault` is set. Otherwise there
                // are none.
                Assert.Equal(lateOnFault ? 1 : 0, faults.Rows.Count);
            }
        }
    }
}
