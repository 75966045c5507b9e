/*
 * Exercises the portal's import and export paths end to end against a shared database. It also
 * covers the database readers and writers those paths rely on, and the SAP, GIAF and
 * LogicImportExport file writers. Most tests follow the same pattern: seed rows through
 * GenericRepository.Execute or a DTO insert, call the reader or file generator, then assert on the
 * returned DataTable cells or on the lines read back from a temp file. Random six-digit numbers
 * and new GUIDs keep each run's rows apart from earlier data. The helpers SapEmployee, Written,
 * ExcelInsert, TOConlineUpdate and ReadExcel supply the shared setup and the round trip through
 * files. PostedGrid and an isolated AppDomain let two DevExpress grid tests replay page postbacks
 * without a live request.
 */
using Xunit;
using System;
using System.Linq;
using System.Text.RegularExpressions;
using time.track.logic;
using time.track.logic.Dtos;
using System.Collections.Generic;
using System.Data;
using System.IO;
using DataLayer.Repositories;

namespace time.track.tests
{
    /// <summary>
    /// Putting the class in the "portal" xUnit collection stops its tests from running in parallel
    /// with the collection's other classes; they all write to the same database.
    /// </summary>
    [Collection("portal")]
    public class ImportsAndExportsTests
    {
        [Fact]
        public void ImportExportLandingShowsItsTitleAndMenu()
        {
            // The using block disposes the web session once the assertions finish, even when one
            // of them fails.
            using (var browser = new WebSession())
            {
                // The login comes before the request, so the page is fetched as the admin account
                // rather than anonymously.
                browser.LogIn("admin", "admin");
                browser.Get("DashboardImportExport.aspx");
                // Checking AbsolutePath proves that the request ended on the page itself and was
                // not redirected to another address.
                Assert.Equal("/DashboardImportExport.aspx", browser.Address.AbsolutePath);
                // The title is matched with its exact whitespace, CR LF and a tab before the text
                // and a lone LF after it. Any change in how the markup breaks the title element
                // fails this check.
                Assert.Contains("<title>\r\n\tImport export\n</title>", browser.Html);
                // The menu is checked through one link only, its absolute href under
                // /time/track_portal/.
                Assert.Contains("href=\"/time/track_portal/ImportExport/Artsoft.aspx\"", browser.Html);
            }
        }

        // ImportTasksTxt's save: a new code is inserted, a known code is updated in place.
        [Fact]
        public void TaskImportInsertsThenUpdatesByCode()
        {
            // Random.Next excludes its upper bound, so the code runs from 100000 to 999998. It is
            // also passed as the second code argument in both calls below.
            var db = Portal.NewLogic().DbMethods;
            string code = new System.Random().Next(100000, 999999).ToString();
            // Only the hour part matters here: 08:30 is saved first, then 09:30 after AddHours(1),
            // and the final assertion reads hour 9.
            var hours = new System.DateTime(2000, 1, 1, 8, 30, 0);
            // Passing "-1" as the id makes the call insert and return the new id. This first call
            // uses the longer argument list.
            string id = db.AddOrUpdateTaskManagement("-1", code, "Task A", "", 1, code, "", "", "", 0, 0, 0, 0, "", "Task A", "obs", hours, "", "", null, "", "", "", "", "", "", "", "", "", "", false);
            // The returned id together with the same code makes this shorter overload rewrite the
            // existing row with name "Task B" and the later hour.
            db.AddOrUpdateTaskManagement(id, code, "Task B", "", 1, code, "", "", "", 0, 0, 0, 0, "", "Task B", "obs2", hours.AddHours(1), "", "", null, "");
            var rows = db.getTaskManagementByCode(code).Rows;
            // Exactly one row for the code shows that the second save updated in place instead of
            // adding a duplicate.
            Assert.Equal(1, rows.Count);
            Assert.Equal("Task B", rows[0]["name"].ToString());
            Assert.Equal(9, System.Convert.ToDateTime(rows[0]["expectedHours"]).Hour);
        }

        // The vacation and absence readers the payroll exports (Medidata, Meta4, Gerhup) are built on.
        [Fact]
        public void ExportReadersFindTheEmployeesVacationsAndAbsences()
        {
            // A new Logic instance is taken per test, so no state carries over from other tests
            // apart from the database.
            var logic = Portal.NewLogic();
            // The GUID in the name makes it unique, so the name assertions below cannot match
            // another employee's row.
            var employee = new time.track.logic.Dtos.EmployeeDto { Name = "Vac " + System.Guid.NewGuid(), Enable = true };
            logic.Database.GenericRepository.Insert(employee);
            // The single-employee readers take the bare id, while the list readers take ids as a
            // quoted SQL-style list, here one item: 'id'.
            string id = employee.IdEmployees.ToString(), list = "'" + id + "'";
            var day = new System.DateTime(2026, 4, 6);
            // The vacation starts and ends on the same day with NumberDays 1, so the readers'
            // numberDays column should give 1.0.
            logic.Database.GenericRepository.Execute("INSERT INTO Vacations (IdVacations, IdEmployees, StartDate, EndDate, NumberDays) VALUES (@Id, @Emp, @Day, @Day, 1)",
                new { Id = System.Guid.NewGuid(), Emp = employee.IdEmployees, Day = day });
            // The absence is approved, lasts 8 hours and falls on the next day, 7 April, inside
            // the two-day window the absence reader gets below.
            logic.Database.GenericRepository.Execute("INSERT INTO Absences (IdAbsences, IdEmployees, StartDate, EndDate, Approved, Hours, Minutes) VALUES (@Id, @Emp, @Day, @Day, 1, 8, 0)",
                new { Id = System.Guid.NewGuid(), Emp = employee.IdEmployees, Day = day.AddDays(1) });
            var db = logic.DbMethods;
            // The period runs from 6 April to 7 April and holds the single vacation day.
            Assert.Equal(1.0, System.Convert.ToDouble(db.getEmployeeVacationsByPeriod(id, day, day.AddDays(1)).Rows[0]["numberDays"]));
            Assert.Equal(employee.Name, db.getEmployeeVacationsByPeriodAndListEmployees(list, day, day.AddDays(1)).Rows[0]["name"]);
            Assert.Equal(employee.Name, db.GetEmployeeDatePeriodVacations(id, day, day.AddDays(1)).Rows[0]["emplName"]);
            // With the last argument true and a window from 6 to 8 April, exactly one absence must
            // come back.
            Assert.Single(db.GetEmployeesAbsencesByList(list, day, day.AddDays(2), true).Rows);
            // A window from 9 to 11 April holds none of the seeded rows, so the reader must return
            // an empty table rather than fail.
            Assert.Empty(db.getEmployeeVacationsByPeriod(id, day.AddDays(3), day.AddDays(5)).Rows);
        }

        // InfosMulti's consult reads the employees' movements with the device name, and the device's number and the movement type that its file is written from.
        [Fact]
        public void InfosMultiReaderFindsTheMovementsWithTheirDevice()
        {
            var logic = Portal.NewLogic();
            // Number 4242 is set so that the reader's number column can be checked as text below.
            var employee = new time.track.logic.Dtos.EmployeeDto { Name = "Mov " + System.Guid.NewGuid(), Number = 4242, Enable = true };
            logic.Database.GenericRepository.Insert(employee);
            System.Guid device = System.Guid.NewGuid();
            var day = new System.DateTime(2026, 4, 7, 9, 0, 0);
            // The device row carries name "Door read" and number 2, both of which the movement
            // reader must join in.
            logic.Database.GenericRepository.Execute("INSERT INTO Devices (IdDevices, Name, Number) VALUES (@Id, 'Door read', 2)", new { Id = device });
            // The movement is not ignored and carries the given movement type GUID, which the
            // reader must return unchanged as text.
            logic.Database.GenericRepository.Execute("INSERT INTO Moviments (IdMoviments, IdEmployee, Device, Date, Ignored, MovimentType) VALUES (@Id, @Emp, @Dev, @Day, 0, @Type)",
                new { Id = System.Guid.NewGuid(), Emp = employee.IdEmployees, Dev = device, Day = day, Type = new System.Guid("efbee471-0088-4938-b963-2d3ef7b63a55") });
            // The reader takes a list of employee ids as strings and a window from midnight of the
            // day to the next midnight.
            var rows = logic.DbMethods.GetMovimentsFromIntervalByEmp(new System.Collections.Generic.List<string> { employee.IdEmployees.ToString() }, day.Date, day.Date.AddDays(1)).Rows;
            Assert.Single(rows);
            Assert.Equal("Door read", rows[0]["deviceName"]);
            Assert.Equal("4242", rows[0]["number"].ToString());
            // The tuple compares the device number and the movement type in one assertion, both
            // read as strings.
            Assert.Equal(("2", "efbee471-0088-4938-b963-2d3ef7b63a55"), (rows[0]["deviceNumber"].ToString(), rows[0]["movimentType"].ToString()));
        }

        // Behind the exportation check: the movement exports' consults over one employee's day
        // (ExportMovementsCsv, MinimalExportMovements, Sicasal, CezanneHR, Sirhus, GesAutarquia).
        [Fact]
        public void MovementExportsReadTheEmployeesMovementsWithNumberAndDevice()
        {
            var logic = Portal.NewLogic();
            // The tests expect the employee made by Portal.NewEmployee to carry HR number "7", as
            // asserted below.
            EmployeeDto employee = Portal.NewEmployee(logic);
            string id = employee.IdEmployees.ToString();
            var device = Guid.NewGuid();
            var day = new DateTime(2026, 5, 4, 8, 0, 0);
            // Two statements run in one Execute call. The anonymous object's property device binds
            // @device by name, and WorkCode '0' with both approval flags set.
            logic.Database.GenericRepository.Execute("INSERT INTO Devices (IdDevices, Name, Number) VALUES (@device, 'Door exported', 3030); INSERT INTO Moviments (IdMoviments, IdEmployee, Device, Date, Ignored, WorkCode, Approved, ApprovedBySuperior) VALUES (@Id, @Emp, @device, @Day, 0, '0', 1, 1)",
                new { device, Id = Guid.NewGuid(), Emp = employee.IdEmployees, Day = day });
            // end is one second before the next midnight: for 4 May 2026 the window runs from
            // 00:00:00 to 23:59:59.
            DateTime start = day.Date, end = day.Date.AddDays(1).AddSeconds(-1);
            // The list reader takes the quoted id and must expose the device number 3030 in its
            // code column.
            Assert.Equal("3030", logic.DbMethods.GetEmployeesMovimentsFromInterval("'" + id + "'", start, end).Rows[0]["code"].ToString());
            // This reader takes the bare id and its first row must carry both the HR number and
            // the device number.
            var minimal = logic.DbMethods.GetLastEmployeeMovimentsWithoutWorkCodeFrominterval(id, start, end).Rows[0];
            Assert.Equal("7", minimal["rhEmployeeNumber"]);
            Assert.Equal("3030", minimal["code"].ToString());
            Assert.Equal(employee.Name, logic.DbMethods.GetEmployeeAllMovimentsByListIdEmployeesAndInterval("'" + id + "'", start, end).Rows[0]["name"]);
            // The DTO reader takes Guids rather than strings, and with the flags true and false it
            // must return exactly the one seeded movement at 08:00.
            Assert.Equal(day, logic.Database.GetMovementListDto(new System.Collections.Generic.List<Guid> { employee.IdEmployees }, start, end, true, false).Single().Date);
        }

        // Behind the exportation check: the payroll exports' extra hours, parameters, absences and vacations
        // (Artsoft, Artsoft2, MicrosoftExcelAbsencesExtraHours, SageForAccountants, TSR, Sirhus, SendysExport, Meta4, Phc),
        // with the employee's notes (Phc's company), the type's factor and the department's code and description.
        [Fact]
        public void PayrollExportsReadExtraHoursWithTheirTypeAndApprovedAbsences()
        {
            var logic = Portal.NewLogic();
            EmployeeDto employee = Portal.NewEmployee(logic);
            string id = employee.IdEmployees.ToString();
            var day = new DateTime(2026, 5, 5, 18, 0, 0);
            // One batch seeds every source the payroll readers join. The same Id value is reused
            // for rows in different tables, and two absences on the same day differ in approval, 8
            // hours approved against 1 hour not.
            logic.Database.GenericRepository.Execute(@"INSERT INTO TypeExtraHours (IdTypeExtraHours, Code, Description, NumberHours, Factor) VALUES (@Type, 'HE30', 'Extra payroll', 2, 1.25);
                INSERT INTO Department (IdDepartment, Code, Name, Description) VALUES (@Dep, 'D30', 'Dep payroll', 'Sales;North');
                UPDATE Employees SET IdDepartment = @Dep, Notes = @Notes WHERE IdEmployees = @Emp;
                INSERT INTO Vacations (IdVacations, IdEmployees, StartDate, EndDate, NumberDays) VALUES (@Id, @Emp, @Day, @Day, 1);
                INSERT INTO ExtraHours (IdExtraHours, IdEmployee, StartDate, EndDate, IdTypeExtraHours, Quantity) VALUES (@Id, @Emp, @Day, @Day, @Type, 1.5);
                INSERT INTO EmployeesParameters (idEmployeesParameters, idEmployee, name, value) VALUES (@Id, @Emp, 'minExtraHoursToExport', '1');
                INSERT INTO Absences (IdAbsences, IdEmployees, StartDate, EndDate, Approved, Hours, Minutes) VALUES (@Id, @Emp, @Day, @Day, 1, 8, 0), (@Id2, @Emp, @Day, @Day, 0, 1, 0)",
                new { Type = Guid.NewGuid(), Dep = Guid.NewGuid(), Notes = CryptorEngine.Encrypt("C30"), Id = Guid.NewGuid(), Id2 = Guid.NewGuid(), Emp = employee.IdEmployees, Day = day });
            // The window is the whole of 5 May, from 00:00:00 to 23:59:59, which holds the 18:00
            // rows.
            DateTime start = day.Date, end = day.Date.AddDays(1).AddSeconds(-1);
            // Single fails if the reader returns more than the one extra hours row.
            var extra = logic.DbMethods.GetEmployeeDatePeriodExtraHours(id, start, end, "").Rows.Cast<System.Data.DataRow>().Single();
            // numberHours 2 comes from the type while quantity 1.5 comes from the extra hours row,
            // so both joins are checked together.
            Assert.Equal(("HE30", "Extra payroll", 2, day, "7", employee.Name, 1.5), ((string)extra["code"], (string)extra["description"], (int)extra["numberHours"], (DateTime)extra["date"], (string)extra["rhEmployeeNumber"], (string)extra["emplName"], Convert.ToDouble(extra["quantity"])));
            // The notes are stored encrypted, so the test decrypts them to get back "C30". The
            // factor 1.25 and department code D30 come from the joined type and department.
            Assert.Equal(("C30", 1.25, "D30"), (CryptorEngine.Decrypt(extra["notes"].ToString()), Convert.ToDouble(extra["factor"]), extra["departmentCode"]));
            // The employee parameter is read back as the string "1" exactly as it was inserted.
            Assert.Equal("1", logic.DbMethods.GetEmployeesParameters(id).Rows[0]["value"]);
            // With the flag true, Single passes only if the unapproved 1-hour absence is left out.
            var absence = logic.DbMethods.GetEmployeeDatePeriodAbsencesAll(id, start, end, true).Rows.Cast<System.Data.DataRow>().Single();
            // The hours column is converted from its stored type, while numberDays must already be
            // an int.
            Assert.Equal((8, 1), (Convert.ToInt32(absence["hours"]), (int)absence["numberDays"]));
            // The department description is returned whole, semicolon included.
            Assert.Equal(("C30", "D30", "Sales;North"), (CryptorEngine.Decrypt(absence["notes"].ToString()), absence["departmentCode"], absence["depDescription"]));
            // The vacation reader must return the HR number "7" and the one day seeded for the
            // period.
            var vacations = logic.DbMethods.getEmployeeVacationsByPeriodToPrimavera(id, start, end);
            Assert.Equal(("7", 1.0), ((string)vacations.Rows[0]["rhEmployeeNumber"], Convert.ToDouble(vacations.Rows[0]["numberDays"])));
            // Meta4 rebuilds the rows by position: idEmployees, idVacations, startDate, endDate, observations, number, emplName, depName, count, old.
            Assert.Equal("emplName,depName,count,old", string.Join(",", vacations.Columns.Cast<System.Data.DataColumn>().Skip(6).Take(4).Select(c => c.ColumnName)), ignoreCase: true);
        }

        // Behind the exportation check: WinGSL exports the days whose resume has approved extra hours.
        [Fact]
        public void WinGslReadsOnlyTheDaysWithApprovedExtraHours()
        {
            var logic = Portal.NewLogic();
            EmployeeDto employee = Portal.NewEmployee(logic);
            var day = new DateTime(2026, 5, 6);
            // Extra hours are stored as a DateTime whose time part is the amount. The first row
            // holds 02:00, two hours, while the second holds the next day's midnight, zero hours,
            // even though its approval flag is 1.
            logic.Database.GenericRepository.Execute("INSERT INTO WorkResume (IdWorkResume, IdEmployee, Date, ExtraHours, ExtraHoursAproved) VALUES (@Id, @Emp, @Day, @Two, 1), (@Id2, @Emp, @Next, @Next, 1)",
                new { Id = Guid.NewGuid(), Id2 = Guid.NewGuid(), Emp = employee.IdEmployees, Day = day, Two = day.AddHours(2), Next = day.AddDays(1) });
            // The window spans both seeded days, so only the zero-hour row's absence from the
            // result shows the filter.
            var rows = logic.DbMethods.GetWorkResume(day, day.AddDays(2).AddSeconds(-1), employee.IdEmployees.ToString(), "", false, false, true, true, false, false).Rows;
            Assert.Single(rows);
            // The remaining row must be dated 6 May, the day with two approved hours.
            Assert.Equal(day, rows[0]["date"]);
        }

        // Behind the exportation check: IntegrationExcelReasons adds a reason of a new code and rewrites a known one.
        [Fact]
        public void ReasonImportAddsThenUpdatesAReason()
        {
            var logic = Portal.NewLogic();
            // The "R" prefix and a six-digit random number keep the code apart from reasons left
            // by earlier runs.
            var reason = new ReasonDto { Code = "R" + new Random().Next(100000, 999999), Name = "Reason imported", Description = "first", Abbreviation = "R30" };
            // AddReasonDto reports success as a bool, which must be true before the update is
            // tried.
            Assert.True(logic.Database.AddReasonDto(reason));
            reason.Description = "second";
            // UpdateReasonDto is called on the same DTO after only its description changes, so the
            // row is matched by the DTO itself.
            Assert.True(logic.Database.UpdateReasonDto(reason));
            // A fresh Logic instance reads the auxiliary reasons anew, and Single requires exactly
            // one reason with the code.
            Assert.Equal("second", Portal.NewLogic().AuxiliarTables.Reasons.Single(r => r.Code == reason.Code).Description);
        }

        // Behind the exportation check: IntegrationMovementsExcel finds the employee by number and the task by code and adds the movement.
        [Fact]
        public void MovementImportAddsTheTaskMovementOfTheEmployeeOfTheNumber()
        {
            var logic = Portal.NewLogic();
            // The employee gets a random number and the default department, so the number lookup
            // below finds only this row.
            var employee = new EmployeeDto { Name = "Emp imported", Number = new Random().Next(100000, 999999), Enable = true, IdDepartment = Oids.idDepartment };
            logic.Database.GenericRepository.Insert(employee);
            string code = new Random().Next(100000, 999999).ToString();
            // The task is saved with "-1" as its id, which inserts it under the random code.
            logic.DbMethods.AddOrUpdateTaskManagement("-1", code, "Task imported", "", 1, code, "", "", "", 0, 0, 0, 0, "", "Task imported", "", DateTime.Today, "", "", null, "");
            Assert.Single(logic.DbMethods.getTaskManagementByCode(code).Rows);
            // The employee is found by number, as the import does, and the id is read from the
            // idEmployees column as a Guid.
            var found = Guid.Parse(logic.DbMethods.GetEmployeeFromNumber(employee.Number).Rows[0]["idEmployees"].ToString());
            var date = new DateTime(2026, 5, 7, 9, 30, 0);
            // The task code is passed as the last argument. The movement source and the fixed GUID
            // are forwarded as given.
            var result = logic.Core.AddMovementDto(date, found, time.track.utils.Enums.MovementSource.ByFingerprintTaskMachine, Guid.Parse("84d060d0-e5a8-45f9-b867-5f3553d9418c"), null, "", false, true, "excel", null, code);
            // ErrorMessage becomes the assertion message, so a failed save reports its own reason.
            Assert.True(result.Success, result.ErrorMessage);
            // The movement reader over that day must return the task code in the workCode column.
            Assert.Equal(code, logic.DbMethods.GetLastEmployeeMovimentsWorkCodeFrominterval(found.ToString(), date.Date, date.Date.AddDays(1)).Rows[0]["workCode"]);
        }

        // The SAP pages, behind the exportation module check, through the SAP calls they make: get... for the period and the
        // employee, then generateFile... written and read back (one record a line, fields by ';').
        private static (SAP sap, GenericRepository db, EmployeeDto employee) SapEmployee()
        {
            // Number 7070 is fixed so expected lines can spell it out, while the HR number is "R"
            // plus six random digits, so a line can be traced to this run's employee.
            var logic = Portal.NewLogic();
            var employee = new EmployeeDto { Name = "Sap " + Guid.NewGuid(), Number = 7070, RhEmployeeNumber = "R" + new Random().Next(100000, 999999), Enable = true };
            logic.Database.GenericRepository.Insert(employee);
            // The SAP object and the returned repository both come from the same Logic instance,
            // so the rows a test seeds are the ones SAP reads.
            return (new SAP(logic), logic.Database.GenericRepository, employee);
        }

        /// <summary>
        /// Written runs one of SAP's generateFile methods into a fresh temp file and returns its
        /// lines, one record per line.
        /// </summary>
        private static string[] Written(Action<string, DataTable> generate, DataTable rows)
        {
            // GetTempFileName creates an empty file with a unique name, which the generator then
            // writes to.
            string path = Path.GetTempFileName();
            generate(path, rows);
            return File.ReadAllLines(path);
        }

        /// <summary>
        /// All SAP tests share 6 April 2026 as their base day, and the expected lines write it as
        /// 2026-04-06.
        /// </summary>
        private static readonly DateTime Day = new DateTime(2026, 4, 6);

        [Fact]
        public void SapIdsFileHoldsTheEmployeesNumbers()
        {
            var (sap, _, employee) = SapEmployee();
            // The IDs file must hold one line: HR number, the fixed number 7070 and the name,
            // separated by semicolons.
            Assert.Equal(new[] { employee.RhEmployeeNumber + ";7070;" + employee.Name }, Written(sap.generateFileIDs, sap.getIDs(employee.IdEmployees.ToString())));
        }

        [Fact]
        public void SapAbsencesFileHoldsTheApprovedAbsencesOfThePeriod()
        {
            var (sap, db, employee) = SapEmployee();
            Guid reason = Guid.NewGuid();
            // The reason's name and code are what the absence line ends with, in that order:
            // Justified, then FJ.
            db.Execute("INSERT INTO Reasons (IdReasons, Code, Name) VALUES (@Id, 'FJ', 'Justified')", new { Id = reason });
            // Three absences are seeded: 6 April approved, 8 April not approved, and 15 April
            // approved but outside the period. Each one ends a day after it starts.
            foreach (var (day, approved) in new[] { (Day, 1), (Day.AddDays(2), 0), (Day.AddDays(9), 1) })
                db.Execute("INSERT INTO Absences (IdAbsences, IdEmployees, Reason, StartDate, EndDate, Approved) VALUES (@Id, @Emp, @Reason, @Day, @End, @Approved)",
                    new { Id = Guid.NewGuid(), Emp = employee.IdEmployees, Reason = reason, Day = day, End = day.AddDays(1), Approved = approved });
            // The period runs from 6 to 11 April, so only the first absence is both approved and
            // inside it.
            var rows = sap.getAbsences(employee.IdEmployees.ToString(), Day, Day.AddDays(5));
            // Start and end print as yyyy-MM-dd, with the end day 2026-04-07 coming from day plus
            // one.
            Assert.Equal(new[] { $"{employee.RhEmployeeNumber};{employee.Name};2026-04-06;2026-04-07;Justified;FJ" }, Written(sap.generateFileAbsences, rows));
        }

        [Fact]
        public void SapContingentsFileHoldsTheVacationDaysOfTheYear()
        {
            var (sap, db, employee) = SapEmployee();
            // Vacations of 1 day on 6 April and 2 days on 26 April fall in 2026, while the 5 days
            // dated 6 April 2025 do not.
            foreach (var (day, days) in new[] { (Day, 1), (Day.AddDays(20), 2), (Day.AddYears(-1), 5) })
                db.Execute("INSERT INTO Vacations (IdVacations, IdEmployees, StartDate, EndDate, NumberDays) VALUES (@Id, @Emp, @Day, @Day, @Days)",
                    new { Id = Guid.NewGuid(), Emp = employee.IdEmployees, Day = day, Days = days });
            var rows = sap.getVacations(employee.IdEmployees.ToString(), 2026);
            // Only the 2026 days are summed: 1 plus 2 gives the 3 at the end of the line.
            Assert.Equal(new[] { $"{employee.RhEmployeeNumber};{employee.Name};2026;3" }, Written(sap.generateFileVacations, rows));
        }

        [Fact]
        public void SapScheduleChangesFileHoldsTheSubstitutionsOfThePeriod()
        {
            var (sap, db, employee) = SapEmployee();
            Guid before = Guid.NewGuid(), after = Guid.NewGuid();
            // Two schedules give the codes M and T, and the afternoon schedule's name is what the
            // line ends with.
            db.Execute("INSERT INTO Schedules (IdSchedules, Code, Name) VALUES (@B, 'M', 'Morning'), (@A, 'T', 'Afternoon')", new { B = before, A = after });
            // The changes fall on 6 and 9 April, both with status 1 and the same before and after
            // schedules.
            foreach (var day in new[] { Day, Day.AddDays(3) })
                db.Execute("INSERT INTO SchedulesChanges (IdSchedulesChange, Date, IdEmployee, Status, idScheduleBefore, idScheduleAfter) VALUES (@Id, @Day, @Emp, 1, @B, @A)",
                    new { Id = Guid.NewGuid(), Day = day, Emp = employee.IdEmployees, B = before, A = after });
            // The period from 6 to 7 April keeps only the 6 April change.
            var rows = sap.getChangeSchedule(employee.IdEmployees.ToString(), Day, Day.AddDays(1));
            // The line lists the date, the code before, the code after, and then the name of the
            // schedule after.
            Assert.Equal(new[] { $"{employee.RhEmployeeNumber};{employee.Name};2026-04-06;M;T;Afternoon" }, Written(sap.generateFileChangeSchedule, rows));
        }

        [Fact]
        public void SapScaleChangesFileHoldsTheEmployeesPlans()
        {
            var (sap, db, employee) = SapEmployee();
            Guid plan = Guid.NewGuid();
            db.Execute("INSERT INTO Profile (IdProfile, Code, Name) VALUES (@Id, 'P1', 'Plan one')", new { Id = plan });
            // The plan runs from 6 April to 6 May, both written as yyyy-MM-dd. The anonymous
            // member Day takes its name from the static field.
            db.Execute("INSERT INTO EmployeeProfile (IdEmployeeProfile, IdEmployee, IdProfile, DataInit, DataEnd) VALUES (@Id, @Emp, @Plan, @Day, @End)",
                new { Id = Guid.NewGuid(), Emp = employee.IdEmployees, Plan = plan, Day, End = Day.AddMonths(1) });
            // The rows come from DbMethods rather than from the SAP object, and
            // generateFileChangeScale writes them as they are.
            var rows = Portal.NewLogic().DbMethods.GetEmployeeAllProfilesSAP(employee.IdEmployees.ToString());
            Assert.Equal(new[] { $"{employee.RhEmployeeNumber};{employee.Name};2026-04-06;2026-05-06;P1;Plan one" }, Written(sap.generateFileChangeScale, rows));
        }

        // Extra hours, night work and presences are the work resume days with hours in their column; the night work range is whole days.
        [Theory]
        [InlineData("6_TrabalhoSuplementar", "02:30")]
        [InlineData("7_TrabalhoNocturno", "01:15")]
        [InlineData("4_presencas", "08:00")]
        public void SapWorkResumeFilesHoldTheDaysWithHours(string file, string hours)
        {
            var (sap, db, employee) = SapEmployee();
            // With h = 1 the first day gets 150, 75 and 480 minutes past midnight, which are
            // 02:30, 01:15 and 08:00. With h = 0 the second day's values are all midnight, zero
            // hours, so that day must be missing from every file.
            foreach (var (day, h) in new[] { (Day, 1), (Day.AddDays(1), 0) })
                db.Execute("INSERT INTO WorkResume (IdWorkResume, IdEmployee, Date, ExtraHours, NightWork, EfectiveWorkHours) VALUES (@Id, @Emp, @Day, @X, @N, @E)",
                    new { Id = Guid.NewGuid(), Emp = employee.IdEmployees, Day = day, X = Day.AddMinutes(150 * h), N = Day.AddMinutes(75 * h), E = Day.AddHours(8 * h) });
            string id = employee.IdEmployees.ToString();
            // Each InlineData file name maps to its getter and writer pair, so one theory covers
            // all three work resume files.
            var jobs = new Dictionary<string, Func<string[]>> {
                ["6_TrabalhoSuplementar"] = () => Written(sap.generateFileExtraHours, sap.getExtraHours(id, Day, Day.AddDays(2).AddSeconds(-1))),
                ["7_TrabalhoNocturno"] = () => Written(sap.generateFileNightWork, sap.getNightWork(id, Day.AddHours(12), Day.AddDays(1))),
                ["4_presencas"] = () => Written(sap.generateFilePresences, sap.getPresences(id, Day, Day.AddDays(2).AddSeconds(-1))) };
            // Each file must hold exactly one line, for 6 April, with the hours from InlineData.
            Assert.Equal(new[] { $"{employee.RhEmployeeNumber};{employee.Name};2026-04-06;{hours}" }, jobs[file]());
        }

        [Fact]
        public void SapMovementsFileHoldsTheMovementsNotIgnored()
        {
            var (sap, db, employee) = SapEmployee();
            // The movements are at 09:00, at 12:00 marked ignored, and at 17:30, since 17.5 hours
            // is seventeen and a half hours.
            foreach (var (time, ignored) in new[] { (Day.AddHours(9), 0), (Day.AddHours(12), 1), (Day.AddHours(17.5), 0) })
                db.Execute("INSERT INTO Moviments (IdMoviments, IdEmployee, Date, Ignored) VALUES (@Id, @Emp, @Time, @Ignored)",
                    new { Id = Guid.NewGuid(), Emp = employee.IdEmployees, Time = time, Ignored = ignored });
            // The window is the whole of 6 April, from 00:00:00 to 23:59:59, so all three
            // movements fall inside it.
            var rows = sap.getMoviments(employee.IdEmployees.ToString(), Day, Day.AddDays(1).AddSeconds(-1));
            string start = $"{employee.RhEmployeeNumber};{employee.Name};2026-04-06;";
            // The ignored 12:00 movement is dropped, and the remaining times are written as HH:mm
            // in date order.
            Assert.Equal(new[] { start + "09:00", start + "17:30" }, Written(sap.generateFileMoviments, rows));
        }

        // The CSV: a header, then each approved absence with its days in the period, or those days' hours.
        [Fact]
        public void SapCsvHoldsTheAbsencesInDaysOrHours()
        {
            var (sap, db, employee) = SapEmployee();
            // An approved absence from 6 to 9 April takes 4 hours a day. It has no reason, so the
            // reason code and name fields stay empty.
            db.Execute("INSERT INTO Absences (IdAbsences, IdEmployees, StartDate, EndDate, Approved, Hours, Minutes) VALUES (@Id, @Emp, @Day, @End, 1, 4, 0)",
                new { Id = Guid.NewGuid(), Emp = employee.IdEmployees, Day, End = Day.AddDays(3) });
            // Two empty fields stand for the missing reason code and name, and the date is the
            // period's start, 7 April.
            string id = employee.IdEmployees.ToString(), start = $"{employee.RhEmployeeNumber};{employee.Name};;;2026-04-07;";
            // With the last argument 0 the quantity is counted in days: the period 7 to 8 April
            // overlaps the absence for 2 days.
            var lines = Written(sap.GenerateFileAllDataToCsv, sap.GetAllDataToCsv(id, Day.AddDays(1), Day.AddDays(2), 0));
            // The first line is the column header, then one record with quantity 2 and the daily
            // span 04:00.
            Assert.Equal(new[] { "rhEmployeeNumber;emplName;codereason;reasonName;date;quantity;timespan", start + "2;04:00" }, lines);
            // With the last argument 1 the quantity is in hours: 2 days times 4 hours gives 8.
            // Only the record line is checked.
            Assert.Equal(start + "8;04:00", Written(sap.GenerateFileAllDataToCsv, sap.GetAllDataToCsv(id, Day.AddDays(1), Day.AddDays(2), 1))[1]);
        }

        // SAPImportDepartments: a file of code;name lines is read, new codes are added and known codes renamed.
        [Fact]
        public void SapDepartmentsImportAddsThenRenamesByCode()
        {
            var (sap, db, _) = SapEmployee();
            // Code a is "D" plus eight hex characters from a new GUID, and b is a plus "B". So a
            // sorts before b, and neither can match an earlier run's code.
            string a = "D" + Guid.NewGuid().ToString("N").Substring(0, 8), b = a + "B", path = Path.GetTempFileName();
            // The empty middle line must be skipped, so the import reports 2 departments and not
            // 3.
            File.WriteAllLines(path, new[] { a + ";Sales", "", b + ";Stock" });
            Assert.Equal(2, sap.importDataTableDepartments(sap.importFileDepartments(path)));
            // The file is rewritten with only code a and a new name, which must rename the
            // existing department rather than add one.
            File.WriteAllLines(path, new[] { a + ";Sales north" });
            // The count of 1 here is the rename of the known code.
            Assert.Equal(1, sap.importDataTableDepartments(sap.importFileDepartments(path)));
            // The codes are passed as an array for the IN clause. Ordering by code puts a first
            // because it is a prefix of b.
            var names = db.QueryCustom<string>("SELECT Name FROM Department WHERE Code IN @Codes ORDER BY Code", new { Codes = new[] { a, b } });
            Assert.Equal(new[] { "Sales north", "Stock" }, names);
        }

        // Behind the exportation check: the nine SAP exports write their file as TimeTrack's DownloadsPath + a folder of the export's own + its name
        // and open DownloadsUrl + that folder + that name (TimeTrack made over the site's web root, as the pages have it); the link opens the file.
        [Fact]
        public void SapExportLinkOpensTheFileItWrote()
        {
            var (sap, _, employee) = SapEmployee();
            string folder = Guid.NewGuid().ToString("N");
            // TimeTrack is built on the site's web root with a trailing slash. The path is its
            // DownloadsPath, then a unique folder, then a separator.
            string path = new TimeLogic.TimeTrack(Portal.Web + "/", "1.0", "", false).DownloadsPath + folder + Path.DirectorySeparatorChar;
            // The folder has to exist before the generator writes into it.
            Directory.CreateDirectory(path);
            sap.generateFileIDs(path + "9_IDs.txt", sap.getIDs(employee.IdEmployees.ToString()));
            // The same file is fetched over HTTP under Content/Public/Downloads. Trim drops the
            // line break the file ends with, and .Result blocks until the response arrives.
            Assert.Equal(employee.RhEmployeeNumber + ";7070;" + employee.Name, new System.Net.Http.HttpClient().GetStringAsync(Portal.Url + "Content/Public/Downloads/" + folder + "/9_IDs.txt").Result.Trim());
        }

        // Behind the exportation check: GIAF exports the approved absences and the extra hours that have a code, one line each.
        [Fact]
        public void GiafExportWritesTheCodedAbsencesAndExtraHours()
        {
            var logic = Portal.NewLogic();
            EmployeeDto employee = Portal.NewEmployee(logic);
            var day = new DateTime(2026, 6, 2, 9, 0, 0);
            // The batch seeds one reason F90 and two extra hours types, H90 and one with an empty
            // code. It adds an approved absence of 7h30, an unapproved one, and extra hours of 2.5
            // and 1 in the two types.
            logic.Database.GenericRepository.Execute(@"INSERT INTO Reasons (IdReasons, Code, Name) VALUES (@Reason, 'F90', 'Reason F90');
                INSERT INTO TypeExtraHours (IdTypeExtraHours, Code, Description) VALUES (@Type, 'H90', 'Extra GIAF'), (@Type2, '', 'No code GIAF');
                INSERT INTO Absences (IdAbsences, IdEmployees, StartDate, EndDate, Approved, Hours, Minutes, Reason) VALUES (@Id, @Emp, @Day, @Day, 1, 7, 30, @Reason), (@Id2, @Emp, @Day, @Day, 0, 1, 0, @Reason);
                INSERT INTO ExtraHours (IdExtraHours, IdEmployee, StartDate, EndDate, IdTypeExtraHours, Quantity) VALUES (@Id, @Emp, @Day, @Day, @Type, 2.5), (@Id2, @Emp, @Day, @Day, @Type2, 1)",
                new { Reason = Guid.NewGuid(), Type = Guid.NewGuid(), Type2 = Guid.NewGuid(), Id = Guid.NewGuid(), Id2 = Guid.NewGuid(), Emp = employee.IdEmployees, Day = day });
            var giaf = new GIAF(logic);
            // The window is the whole of 2 June, so every seeded row is in range and only the
            // approval and code filters decide.
            var rows = giaf.GetAbsencesAndExtraHours(employee.IdEmployees.ToString(), day.Date, day.Date.AddDays(1).AddSeconds(-1));
            // A new GUID in the temp file name keeps the file unique across runs.
            string path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "GIAF" + Guid.NewGuid() + ".txt");
            giaf.GenerateFileAbsencesAndExtraHours(path, rows);
            Assert.Equal(new[] { "HorasFaltas;Funcionario;Data;Codigo;Duracao;Horas;Sub.Alimentacao;Sub.Turno;ExcluiEstatisticas;ExcluiProcessamento",
                "F;7;2026-06-02;F90;1;7.50;N;N;N;N", "H;7;2026-06-02;H90;0;2.50;N;N;N;N" }, System.IO.File.ReadAllLines(path));
        }

        // Behind the exportation check: GIAF's employees file adds the new numbers and updates the known ones, in the department it names; the re-imports update what it added.
        [Fact]
        public void GiafImportAddsThenUpdatesTheEmployeesOfTheFile()
        {
            var logic = Portal.NewLogic();
            // The number and number + 1 are the two employee numbers in the file, both random so
            // that they are new to the database.
            int number = new Random().Next(100000, 999999);
            string path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "giaf" + number + ".txt");
            string department = "Dep GIAF " + number;
            // Both lines name the same new department, which must end up as a single department
            // row.
            System.IO.File.WriteAllLines(path, new[] { "Numero;Nome;Departamento;DataAdmissao", number + ";Ana GIAF;" + department + ";2020-03-10", (number + 1) + ";Rui GIAF;" + department + ";2021-01-04" });
            var giaf = new GIAF(logic);
            // The import must count 2 saved employees for the two data lines.
            Assert.Equal(2, giaf.ImportDataTableEmployees(giaf.ImportFileEmployees(path)));
            // The second file holds only the first number, with a new name and an empty department
            // field.
            System.IO.File.WriteAllLines(path, new[] { "Numero;Nome;Departamento;DataAdmissao", number + ";Ana Maria GIAF;;2020-03-10" });
            // The re-import must count 1, the update of the known number.
            Assert.Equal(1, giaf.ImportDataTableEmployees(giaf.ImportFileEmployees(path)));
            var ana = logic.Database.GetEmployeeDto(Guid.Parse(logic.DbMethods.GetEmployeeFromNumber(number).Rows.Cast<System.Data.DataRow>().Single()["idEmployees"].ToString()));
            var rui = logic.Database.GetEmployeeDto(Guid.Parse(logic.DbMethods.GetEmployeeFromNumber(number + 1).Rows.Cast<System.Data.DataRow>().Single()["idEmployees"].ToString()));
            // After the re-import with an empty department field, the first employee is in
            // Oids.idDepartment, with the new name and the join date read from the file.
            Assert.Equal(("Ana Maria GIAF", Oids.idDepartment, new DateTime(2020, 3, 10)), (ana.Name, ana.IdDepartment, ana.JoinDateDecrypt));
            // Single checks that the department was created once even though two lines named it.
            Assert.Equal(department, logic.DbMethods.GetDepartmentDataTableByName(department).Rows.Cast<System.Data.DataRow>().Single()["name"]);
            // The second employee must still be in the department created from that name.
            Assert.Equal(Guid.Parse(logic.DbMethods.GetDepartmentDataTableByName(department).Rows.Cast<System.Data.DataRow>().Single()["idDepartment"].ToString()), rui.IdDepartment);
            // TOConline's and IntegrationExcel's re-imports update an employee GIAF added, reading his row as kept.
            TOConlineUpdate(logic, logic.DbMethods.GetEmployeeFromNumber(number + 1, true, false).Rows[0], "Rui GIAF Updated", "");
            Assert.Equal("Rui GIAF Updated", logic.Database.GetEmployeeDto(rui.IdEmployees).Name);
            // A line that is not an employee (no number, a field missing) makes the file incoherent.
            System.IO.File.WriteAllLines(path, new[] { "Numero;Nome;Departamento;DataAdmissao", "x;Ana;;" });
            // A non-numeric number and missing fields must make ImportFileEmployees throw
            // InvalidDataException rather than return a partial table.
            Assert.Throws<System.IO.InvalidDataException>(() => giaf.ImportFileEmployees(path));
        }

        // Phc exports the extra hours of a day without a work resume only for the types counted by limit.
        [Fact]
        public void PhcTakesOnlyLimitTypesWithoutAWorkResume()
        {
            // The until-limit and after-limit types must count as types whose approval is ignored,
            // while the default type must not.
            Assert.True(SharedUtils.IsTypeExtraHoursToIgnoreApproved(Oids.idTypeExtraHoursUntilLimit.ToString()));
            Assert.True(SharedUtils.IsTypeExtraHoursToIgnoreApproved(Oids.idTypeExtraHoursAfterLimit.ToString()));
            Assert.False(SharedUtils.IsTypeExtraHoursToIgnoreApproved(Oids.idTypeExtraHoursDefault.ToString()));
        }

        // Behind the exportation check: PowerGest writes the coded extra hours, the late time and the break beyond the schedule's, as tabbed lines.
        [Fact]
        public void PowerGestWritesExtraHoursLateTimeAndLongBreaks()
        {
            var logic = Portal.NewLogic();
            EmployeeDto employee = Portal.NewEmployee(logic);
            var day = new DateTime(2026, 6, 3);
            // Break durations and late time are stored as SharedUtils' minimum date plus the
            // amount, so min plus 30 minutes means half an hour.
            DateTime min = SharedUtils.GetMinimunDate();
            // The seed holds 1.5 coded extra hours at 18:00 and a 30-minute schedule break. The
            // work resume has 15 minutes late and movements at 09:15, 13:00, 14:00 and 18:00, so
            // the day's break runs from 13:00 to 14:00.
            logic.Database.GenericRepository.Execute(@"INSERT INTO TypeExtraHours (IdTypeExtraHours, Code, Description) VALUES (@Type, 'EX', 'Extra PowerGest');
                INSERT INTO ExtraHours (IdExtraHours, IdEmployee, StartDate, EndDate, IdTypeExtraHours, Quantity) VALUES (@Id, @Emp, @Eve, @Eve, @Type, 1.5);
                INSERT INTO Breaks (IdBreaks, IdSchedules, Duration) VALUES (@Id, @Schedule, @HalfHour);
                INSERT INTO WorkResume (IdWorkResume, IdEmployee, Date, IdSchedules, LateTime, M1, M2, M3, M4) VALUES (@Id, @Emp, @Day, @Schedule, @Quarter, @M1, @M2, @M3, @Eve)",
                new { Type = Guid.NewGuid(), Id = Guid.NewGuid(), Schedule = Guid.NewGuid(), Emp = employee.IdEmployees, Day = day, Eve = day.AddHours(18),
                      HalfHour = min.AddMinutes(30), Quarter = min.AddMinutes(15), M1 = day.AddHours(9.25), M2 = day.AddHours(13), M3 = day.AddHours(14) });
            var logicImportExport = new LogicImportExport(logic);
            string id = employee.IdEmployees.ToString();
            // With all three flags true, GetData returns the extra hours, the late time and the
            // break excess for the day.
            var rows = logicImportExport.GetData(id, day, day.AddDays(1).AddSeconds(-1), true, true, true);
            string path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "PowerGest" + Guid.NewGuid() + ".txt");
            // The output is written with tabs as the field separator.
            logicImportExport.GenerateFilePowerGest(path, rows);
            string name = employee.Name;
            // HE carries the 1.50 coded hours, AT the 0.25 hours late (15 minutes), and PA 0.50,
            // the 60-minute break less the schedule's 30. The AT and PA lines have an empty code
            // field.
            Assert.Equal(new[] { "Numero\tNome\tData\tTipo\tCodigo\tHoras", "7\t" + name + "\t2026-06-03\tHE\tEX\t1.50",
                "7\t" + name + "\t2026-06-03\tAT\t\t0.25", "7\t" + name + "\t2026-06-03\tPA\t\t0.50" }, System.IO.File.ReadAllLines(path));
            // The page's choices fetch one kind only: 1 breaks, 2 overtime, 3 punctuality.
            Assert.Equal("PA", logicImportExport.GetData(id, day, day.AddDays(1).AddSeconds(-1), false, false, true).Rows.Cast<System.Data.DataRow>().Single()["Tipo"]);
        }

        // Behind the exportation check: Sendys reads its fixed-width lines, counts the numbers not yet known against the users limit, then adds or updates each employee.
        [Fact]
        public void SendysImportAddsThenUpdatesTheEmployeeOfTheNumber()
        {
            var logic = Portal.NewLogic();
            int number = new Random().Next(100000, 999999);
            string path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "sendys" + number + ".txt");
            // The line is built from fixed widths: 4, 4, the number padded to 9, the name to 60,
            // then 8, 8, 10, 10, 2, 19 and 2 characters.
            string line = "0001" + "2026" + number.ToString().PadRight(9) + "Ana Sendys".PadRight(60) + "20200310" + "        " + "A".PadRight(10) + "2026-01-01" + "01" + "admin".PadRight(19) + "02";
            // A blank line between two copies of the same line is written, so the reader's
            // handling of both can be checked.
            System.IO.File.WriteAllLines(path, new[] { line, "", line });
            // readCSVText must drop the blank line and keep both copies of the line unchanged.
            Assert.Equal(new object[] { line, line }, Utils.readCSVText(path).ToArray());
            // Before the save, the employee details hold no row for the number; this is the set of
            // numbers not yet known.
            Assert.Empty(logic.DbMethods.getAllEmployeesDetails(Oids.idUsers.ToString(), true).Select("number = '" + number + "'"));
            // id starts as "0", so the first pass inserts (id == "0" is true) and keeps the
            // returned id, and the second pass updates that same employee.
            string id = "0";
            foreach (string name in new[] { "Ana Sendys", "Ana Maria Sendys" })
                id = logic.DbMethods.AddOrUpdateEmployee(number, name, 0, 0, new DateTime(2020, 3, 9), Oids.idDepartment.ToString(), "1", "1", new DateTime(), "34e64f4f-07a3-4723-a660-27a1eef32f0d", "-1", "45eebe60-f844-40e1-92d5-c1cc1527b450", new DateTime(2020, 3, 10), "56a231af-85fe-4511-aca6-8a823a0ee22a", "", "", "", "34e64f4f-07a3-4723-a660-27a1eef32f0d", "45eebe60-f844-40e1-92d5-c1cc1527b450", "", "", "", "", "", "0", "deaultMen.gif", "", "", "", "", "", true, "", id, id == "0", "88ef540a-3a00-4187-9cd8-89bd5877e692", "-1", "b556dbb3-1c92-41e6-a8b6-3b2ae5a4bc5c", "Full-Time", name.Substring(0, 8), 1, "0", "", "", 0, 0, "0", "", 0, 0, 0, "", 0, "1", 0, "", "", "", "34e64f4f-07a3-4723-a660-27a1eef32f0d", false, new DateTime(1900, 1, 1),
                    "", "", false, false, 0, 0, 0, false, false, "", true, true, "", "623e6c22-5f51-469d-851e-818b95d5bf32", "", "", "", "", "", new DateTime(1900, 1, 1), new DateTime(1900, 1, 1), new DateTime(2100, 12, 31), new DateTime(2100, 12, 31), false, false, "",
                    "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", false, false, true, "", true, true, "");
            var employee = logic.Database.GetEmployeeDto(Guid.Parse(logic.DbMethods.GetEmployeeFromNumber(number).Rows.Cast<System.Data.DataRow>().Single()["idEmployees"].ToString()));
            // DeviceName holds the first eight characters of the second name, which shows the
            // second pass rewrote the row. The returned id must be the employee's own.
            Assert.Equal((id, "Ana Maria Sendys", "Ana Mari", new DateTime(2020, 3, 10), true), (employee.IdEmployees.ToString(), employee.Name, employee.DeviceName, employee.JoinDateDecrypt, employee.Enable));
            // Single shows that the two saves left one employee for the number.
            Assert.Single(logic.DbMethods.getAllEmployeesDetails(Oids.idUsers.ToString(), true, false).Select("number = '" + number + "'"));
        }

        // Behind the exportation check: Drarilin reads the movements with their type and device number, ignored ones too when asked, and the employee's latest card first.
        [Fact]
        public void DrarilinReadsTheMovementsWithTheirDeviceAndTheLatestCard()
        {
            var logic = Portal.NewLogic();
            EmployeeDto employee = Portal.NewEmployee(logic);
            var day = new DateTime(2026, 6, 4, 8, 0, 0);
            // Two movements are seeded, at 08:00 not ignored and at 17:00 ignored. The two cards
            // are linked at 17:00 and at 08:00.
            logic.Database.GenericRepository.Execute(@"INSERT INTO Devices (IdDevices, Name, Number) VALUES (@Device, 'Dev Drarilin', 90);
                INSERT INTO Moviments (IdMoviments, IdEmployee, Date, Device, MovimentType, Ignored) VALUES (@Id, @Emp, @Day, @Device, @In, 0), (@Id2, @Emp, @Out, @Device, @In, 1);
                INSERT INTO RfidCards (IdRfidCards, CardNumber) VALUES (@Id, '1193046'), (@Id2, '22');
                INSERT INTO EmployeesRfidCards (IdEmployeesRfidCards, IdEmployees, IdRfidCards, CreatedAt) VALUES (@Id, @Emp, @Id, @Out), (@Id2, @Emp, @Id2, @Day)",
                new { Device = Guid.NewGuid(), Id = Guid.NewGuid(), Id2 = Guid.NewGuid(), Emp = employee.IdEmployees, Day = day, Out = day.AddHours(9), In = new Guid("efbee471-0088-4938-b963-2d3ef7b63a55") });
            string id = employee.IdEmployees.ToString();
            // With the last argument false only the movement that is not ignored comes back,
            // carrying device number 90 and its type.
            var movements = logic.DbMethods.GetLastEmployeeMovimentsWithoutWorkCodeFrominterval(id, day.Date, day.Date.AddDays(1), false).Rows;
            Assert.Equal(("90", "efbee471-0088-4938-b963-2d3ef7b63a55", day), (movements[0]["deviceNumber"].ToString(), movements[0]["movimentType"].ToString(), (DateTime)movements.Cast<System.Data.DataRow>().Single()["date"]));
            // With true the ignored movement is included, giving 2 rows.
            Assert.Equal(2, logic.DbMethods.GetLastEmployeeMovimentsWithoutWorkCodeFrominterval(id, day.Date, day.Date.AddDays(1), true).Rows.Count);
            // With true the card linked at 17:00 comes first and the 08:00 one second, so the
            // latest card leads.
            Assert.Equal(new object[] { "1193046", "22" }, logic.DbMethods.GetEmployeeRfidCards(id, true).Rows.Cast<System.Data.DataRow>().Select(r => r["number"]).ToArray());
            // With false the first row is the card linked at 08:00.
            Assert.Equal("22", logic.DbMethods.GetEmployeeRfidCards(id, false).Rows[0]["number"]);
        }

        // Behind the exportation check: Eticadata's import finds a known employee by its HR number (kept as the number too) and the API's city by name, and starts a new employee's vacation resume.
        [Fact]
        public void EticadataImportFindsTheEmployeeByHrNumberAndTheCityByName()
        {
            var logic = Portal.NewLogic();
            int rh = new Random().Next(100000, 999999);
            // Number and HR number are the same random value, and the employee is disabled so the
            // lookups below must still find it.
            var employee = new EmployeeDto { IdEmployees = Guid.NewGuid(), Name = "Ana Etica", Number = rh, RhEmployeeNumber = rh.ToString(), Enable = false, IdDepartment = Oids.idDepartment };
            logic.Database.GenericRepository.Insert(employee);
            // The city reuses the employee's Guid as its id, which lets the assertion compare it
            // directly. Its name holds the same random value.
            logic.Database.GenericRepository.Execute("INSERT INTO City (IdCity, Name) VALUES (@Id, @Name)", new { Id = employee.IdEmployees, Name = "City " + rh });
            // With the flags false and true the lookup must find the employee by the number.
            Assert.Equal("Ana Etica", logic.DbMethods.GetEmployeeFromNumber(rh, false, true).Rows.Cast<System.Data.DataRow>().Single()["name"]);
            // With true and true the same single row is returned and its enable column reads
            // false.
            Assert.False(Convert.ToBoolean(logic.DbMethods.GetEmployeeFromNumber(rh, true, true).Rows.Cast<System.Data.DataRow>().Single()["enable"]));
            // The city lookup by exact name returns the id seeded above.
            Assert.Equal(employee.IdEmployees, logic.DbMethods.getCitiesByName("City " + rh).Rows[0]["idCity"]);
            // Computing the current year's vacation resume must leave exactly one resume row for
            // the employee.
            logic.Core.CalcVacationsResume(employee.IdEmployees.ToString(), DateTime.Now.Year);
            Assert.Single(logic.DbMethods.GetEmployeeYearVacationsResume(employee.IdEmployees.ToString(), DateTime.Now.Year).Rows);
        }

        // Behind the exportation check: TSR's import of a daily plan (two periods and the break between them) creates the schedule, then
        // updates it in place with one break; its work plan gives an employee on the default plan one of their own (the other ends)
        // and writes the days of the month.
        [Fact]
        public void TsrImportWritesTheScheduleWithItsBreakAndTheEmployeesMonth()
        {
            var logic = Portal.NewLogic();
            var db = logic.DbMethods;
            EmployeeDto employee = Portal.NewEmployee(logic);
            string name = "TSR " + Guid.NewGuid(), idEmployee = employee.IdEmployees.ToString();
            // Only the time parts of the four Expr elements are used: 09:00, 13:00, 14:00 and
            // 18:00.
            var file = System.Xml.Linq.XElement.Parse("<dataroot><Chorários><CódigoSectTurno>" + name + "</CódigoSectTurno><Expr1>1899-12-30T09:00:00</Expr1><Expr2>1899-12-30T13:00:00</Expr2>"
                + "<Expr3>1899-12-30T14:00:00</Expr3><Expr4>1899-12-30T18:00:00</Expr4></Chorários></dataroot>").Element("Chorários");
            // The explicit DateTime cast parses each element's text as an XML date-time, giving
            // h[0] to h[3] in file order.
            DateTime[] h = new[] { "Expr1", "Expr2", "Expr3", "Expr4" }.Select(x => (DateTime)file.Element(x)).ToArray();
            // none is default(DateTime) and fills the schedule's unused time slots.
            DateTime none = new DateTime(), today = DateTime.Now.Date;
            // Save inserts when given null and returns the new id. Otherwise it updates and
            // returns the update's integer result as text, so "0" means success.
            string Save(string id) => id == null
                ? db.addSchedules(name, new DateTime(1800, 1, 1, 8, 0, 0), h[0], h[3], none, none, none, none, false, "White", 1, 1, "", "Black", false, false, default, today, false, "", today, false, today, today, false, today, today, today, true, true, false, false, today, false, today, today, false)
                : db.UpdateSchedules(id, name, new DateTime(1800, 1, 1, 8, 0, 0), h[0], h[3], none, none, none, none, false, "White", 1, 1, "", "Black", false, false, default, today, false, "", today, false, today, today, false, today, today, today, true, true, false, false, today, false, today, today, false).ToString();
            // The schedule name includes a GUID, so nothing with this name may exist before the
            // first save.
            Assert.Empty(db.GetScheduleByName(name).Rows);
            string idSchedule = Save(null);
            // Run 0 is the first import and run 1 the re-import. Each run must leave the schedule
            // with one break from 13:00 to 14:00.
            for (int run = 0; run < 2; run++)
            {
                // Each run must find the same single schedule by name, so the re-import updates
                // rather than creates.
                Assert.Equal(idSchedule, db.GetScheduleByName(name).Rows.Cast<DataRow>().Single()["idSchedules"].ToString());
                if (run == 1) Assert.Equal("0", Save(idSchedule));
                // Before the breaks are re-added, the schedule has run breaks: none on the first
                // pass, one on the second.
                var old = db.getSchedulesBreaks(idSchedule).Rows;
                Assert.Equal(run, old.Count);
                if (old.Count > 0)
                {
                    // The links between schedule and breaks are removed first, then each old break
                    // row, each delete returning 0.
                    db.DelSchedulesBreaks(idSchedule);
                    foreach (DataRow b in old)
                        Assert.Equal(0, db.DelBreak(b["idBreaks"].ToString()));
                }
                // The new break goes from h[1] to h[2], 13:00 to 14:00, and its add returns 0.
                Assert.Equal(0, db.addSchedulesBreaks(idSchedule, Oids.idBreakType.ToString(), none, h[1], h[2], none, none, none, none, true, false));
            }
            var schedule = logic.Database.GetAllScheduleDto().Single(x => x.IdSchedules.ToString() == idSchedule);
            var breaks = logic.Database.GetBreakListDtoBySchedule(schedule.IdSchedules);
            // MinWorkHours comes from the 1800-01-01 08:00 value, giving hour 8. Entry and exit
            // come from h[0] and h[3], hours 9 and 18.
            Assert.Equal((8, 9, 18, true, "White"), (schedule.MinWorkHours.Hour, schedule.EntryHour.Hour, schedule.ExitHour.Hour, schedule.Enabled, schedule.BackColor));
            // Single shows that the second run did not leave two breaks. The break must count
            // toward removing the lunch hour.
            Assert.Equal((13, 14, true), (breaks.Single().EntryHour.Hour, breaks.Single().ExitHour.Hour, breaks.Single().CountToRemoveLunchHour));

            // The employee first gets the default profile across 2000 to 2100, and the next line
            // checks that it is current.
            db.addEmployeeProfile(idEmployee, Oids.idProfile.ToString(), new DateTime(2000, 1, 1), new DateTime(2100, 1, 1));
            Assert.Equal(Oids.idProfile.ToString(), db.GetEmployeeProfile(idEmployee, DateTime.Now));
            // The new profile's code is the employee's number and its name is "TSR Import".
            string idProfile = logic.Core.AddProfileDto(employee.Number.ToString(), "TSR Import", "", "", true, true).IdProfile.ToString();
            // Both calls return 0 on success, so a sum of 0 means the change and the new
            // assignment from 1900 to 2100 both succeeded.
            Assert.Equal(0, db.ChangeEmployeeProfile(idEmployee, idProfile) + db.addEmployeeProfile(idEmployee, idProfile, new DateTime(1900, 1, 1), new DateTime(2100, 1, 1)));
            Assert.Equal(idProfile, db.GetEmployeeProfile(idEmployee, new DateTime(2026, 6, 1)));
            // One SAP profile row left means the default assignment no longer shows next to the
            // new one.
            Assert.Equal(1, db.GetEmployeeAllProfilesSAP(idEmployee).Rows.Count);
            // A profile id of "1" is rejected with -1.
            Assert.Equal(-1, db.ChangeEmployeeProfile(idEmployee, "1"));
            // The profile has no month plan for June 2026 before the import writes one.
            Assert.Empty(db.getProfileMonthSchedules(idProfile, 6, 2026).Rows);
            // The 31 day entries hold the schedule id on day 3, index 2, and "1" everywhere else.
            // The assertion below shows that "1" is stored as no schedule.
            string[] days = Enumerable.Range(1, 31).Select(d => d == 3 ? idSchedule : "1").ToArray();
            string idMonth = db.addMonthSchedules(days);
            // Linking the month to the profile for June 2026 returns 0.
            Assert.Equal(0, db.addProfileMonthSchedule(2026, 6, idProfile, idMonth));
            Assert.Equal(idMonth, db.getProfileMonthSchedules(idProfile, 6, 2026).Rows[0]["idMonthSchedules"].ToString());
            // Index 4 is day 5, so the update puts the schedule on day 5 as well.
            days[4] = idSchedule;
            Assert.Equal(0, db.updateMonthSchedules(idMonth, days));
            var month = logic.Database.GetMonthScheduleDto(Guid.Parse(idMonth));
            // Day 3 and day 5 hold the schedule, while day 4, saved as "1", is null.
            Assert.Equal((schedule.IdSchedules, (Guid?)null, schedule.IdSchedules), (month.Day3.Value, month.Day4, month.Day5.Value));
            Assert.Equal("TSR Import", logic.Database.GenericRepository.Get<ProfileDto>(Guid.Parse(idProfile)).Name);
        }

        // IntegrationExcel's insert of a file row (a new number), or its update of the employee found, as the page calls them: the file's number, name, department, fiscal number, address, e-mail, ERP code, nationality and insurance.
        private static string ExcelInsert(Logic logic, int number, string name, string idDepartment, string fiscalNumber, string address, string email, string erpCode, string nationality = null, string idEmployee = null) =>
            logic.DbMethods.AddOrUpdateEmployee(number, name, 1, 0, new DateTime(1990, 5, 4), idDepartment, fiscalNumber, "CC" + number, new DateTime(2030, 1, 1), Oids.idCity.ToString(), "",
                Oids.idCountry.ToString(), new DateTime(2020, 3, 10), nationality ?? Oids.idNationality.ToString(), address, "1000-001", "", Oids.idCity.ToString(), Oids.idCountry.ToString(), "", "", email, "", "",
                "", "", "", "", "", "", "", true, "", idEmployee ?? "-1", idEmployee == null, Oids.idProfile.ToString(), "SS" + number, "b556dbb3-1c92-41e6-a8b6-3b2ae5a4bc5c", "", name.Substring(0, 8), 0, "", erpCode, "", 0, 1, "",
                "PT50" + number, 0, 0, 0, "", 0, "0", 0, "", "", "", Oids.idCity.ToString(), false, new DateTime(1900, 1, 1), "", "", false, false, 0, 0, 0, false, false, "", true, true, "",
                Oids.idCostCenter.ToString(), "", "", "Vida", "Fidelidade", "P" + number, new DateTime(2026, 1, 1), new DateTime(2026, 12, 31), new DateTime(2100, 12, 31), new DateTime(2100, 12, 31),
                false, false, "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", false, false, true, "", true, true, "");

        // IntegrationTOConlineImport's update of a known number, as the page calls it: the file's name and fiscal number, the rest read from the employee's row.
        private static void TOConlineUpdate(Logic logic, DataRow e, string name, string fiscalNumber)
        {
            // S turns a cell of the employee's row into text, so each field the file leaves empty
            // is carried over unchanged.
            string S(string column) => e[column].ToString();
            // A null birth date falls back to a year before now. The columns read through
            // Convert.ToInt32, ToDateTime or ToBoolean must hold values for the call to work. The
            // id passed with the false flag makes this an update.
            logic.DbMethods.AddOrUpdateEmployee(Convert.ToInt32(e["number"]), name, Convert.ToInt32(e["gender"]), Convert.ToInt32(e["deficiency"]), e["dateBirth"] as DateTime? ?? DateTime.Now.AddYears(-1), S("idDepartment"), fiscalNumber, S("identityTicket"),
                Convert.ToDateTime(e["identityTicketDate"]), S("identityTicketCity"), S("passportNumber"), S("passportCountry"), Convert.ToDateTime(e["joinDate"]), S("nationality"), S("address"), S("postalCode"),
                S("companyMobilePhone"), S("city"), S("country"), S("personalHousePhone"), S("personalMobilePhone"), S("personalEmail"), S("companyPhone"), S("companyEmail"), S("password"), S("photo"),
                S("emergencyName1"), S("emergencyPhone1"), S("emergencyName2"), S("emergencyPhone2"), S("bloodType"), true, S("notes"), S("idEmployees"), false, S("idProfile"), S("socialSecurity"),
                S("idAcademicDegree"), S("workType"), S("deviceName"), Convert.ToInt32(e["devicePrivilege"]), S("minWeekHours"), S("rhEmployeeNumber"), S("activeDirName"), Convert.ToInt32(e["hoursPackage"]),
                Convert.ToInt32(e["maritalStatus"]), S("vigilantNumber"), S("nib"), Convert.ToInt32(e["typeID1"]), Convert.ToInt32(e["typeID2"]), Convert.ToInt32(e["dependenceNumber"]), S("initials"),
                Convert.ToInt32(e["removeLunchHour"]), S("price"), Convert.ToInt32(e["removeLunchHourWithoutMoviments"]), S("nib2"), S("nib3"), S("nib4"), S("workCity"), Convert.ToBoolean(e["ignoreHolidays"]),
                Convert.ToDateTime(e["publicFunctionJoinDate"]), S("professionalSituation"), S("numberProfessionalSituation"), Convert.ToBoolean(e["ignoreExtraHours"]), false, 0, 0, 0, false, false, "", true, true,
                S("companyNumber"), S("idCostCenter"), S("pharmaceuticalAssociationRegistrationNumber"), S("pharmaceuticalAssociationProfessionalCard"), S("insuranceType"), S("insuranceCompany"), S("insurancePolicy"),
                Convert.ToDateTime(e["insuranceStartDate"]), Convert.ToDateTime(e["insuranceEndDate"]), Convert.ToDateTime(e["exitDate"]), Convert.ToDateTime(e["a1"]), Convert.ToBoolean(e["differentTypeExtraHours"]),
                Convert.ToBoolean(e["dislocated"]), S("measure"), S("measureDescription"), S("humanResourcesArea"), S("humanResourcesAreaDescription"), S("humanResourcesSubarea"), S("humanResourcesSubareaDescription"),
                S("employeeGroup"), S("employeeGroupDescription"), S("employeeSubgroup"), S("employeeSubgroupDescription"), S("processingArea"), S("processingAreaDescription"), S("position"), S("positionDescription"),
                S("profession"), S("professionDescription"), Convert.ToBoolean(e["isPensioner"]), Convert.ToBoolean(e["isDeceased"]), true, "", true, true, "");
        }

        // The first sheet of an Excel file as the Excel import pages read it (ExcelDataReader: Column0, Column1 ..., the header a row).
        private static DataTable ReadExcel(string path)
        {
            // The file is opened read-only and the first sheet's table is returned, with the
            // header as a data row.
            using (var stream = File.Open(path, FileMode.Open, FileAccess.Read))
                return ExcelDataReader.ExcelDataReaderExtensions.AsDataSet(ExcelDataReader.ExcelReaderFactory.CreateReader(stream)).Tables[0];
        }

        // Behind the exportation check: IntegrationExcel reads a file in its template's columns and adds each new number with its department and nationality found by name, card, QR code, login (the role and function it names) and vacation days.
        [Fact]
        public void ExcelImportAddsTheEmployeesOfTheFileWithCardQrCodeLoginAndVacations()
        {
            var logic = Portal.NewLogic();
            var db = logic.DbMethods;
            int number = new Random().Next(100000, 999999);
            var file = new DataTable();
            // Columns c0 to c46 give the 47-column layout. The cells are then set by index,
            // matching the template's positions.
            for (int c = 0; c < 47; c++)
                file.Columns.Add("c" + c);
            // The first row has a card, a login and no vacation days, and the second only 25
            // vacation days, so each optional step runs for exactly one employee.
            foreach (var (n, name, card, login, days) in new[] { (number, "Ana Excel", "C" + number, "ana" + number, ""), (number + 1, "Rui Excel", "", "", "25") })
            {
                DataRow row = file.Rows.Add();
                (row[0], row[1], row[6], row[9], row[12], row[14], row[17], row[20]) = (n, name, "Department", "F" + n, n, "Rua " + n, "Nationalities", n + "@excel");
                (row[29], row[31], row[32], row[33], row[44]) = (card, card == "" ? "" : "Q" + n, login, login == "" ? "" : "pw" + n, days);
            }
            string path = Path.Combine(Path.GetTempPath(), "IntegrationExcelImport" + number + ".xlsx");
            // The table is written to a real xlsx file and read back, so the import works from the
            // same cells a user's file would give.
            Utils.GenerateExcelFile(logic, path, file);
            var read = ReadExcel(path);
            // Three rows come back: the header row plus the two employees.
            Assert.Equal(3, read.Rows.Count);
            // Rows whose first cell is not an integer, here only the header, are skipped as the
            // page does.
            foreach (DataRow row in read.Rows.Cast<DataRow>().Where(r => int.TryParse(r[0].ToString(), out _)))
            {
                // The department and nationality are looked up by name, and Rows[0] requires the
                // names "Department" and "Nationalities" to exist.
                string id = ExcelInsert(logic, int.Parse(row[0].ToString()), row[1].ToString(), db.GetDepartmentDataTableByName(row[6].ToString()).Rows[0]["idDepartment"].ToString(),
                    row[9].ToString(), row[14].ToString(), row[20].ToString(), row[12].ToString(), db.getNationalitiesByName(row[17].ToString()).Rows[0]["idNationality"].ToString());
                if (row[29].ToString() != "")
                    Assert.Equal(0, db.addRfidCards(id, row[29].ToString(), true, ""));
                // The QR text is drawn with QRCoder at error-correction level Q and 8 pixels per
                // module, and stored as bitmap bytes. The add returns 0.
                if (row[31].ToString() != "")
                    Assert.Equal(0, db.AddEmployeesQRCode(row[31].ToString(), Utils.Bitmap2Bytes(new QRCoder.QRCode(new QRCoder.QRCodeGenerator().CreateQrCode(row[31].ToString(), QRCoder.QRCodeGenerator.ECCLevel.Q)).GetGraphic(8)), id));
                if (row[32].ToString() != "")
                {
                    string user = db.addUsers(row[1].ToString(), row[20].ToString(), row[32].ToString(), row[33].ToString(), true, "", id, "", false, true, false, false, true, true, true, true, false, false, false);
                    // Role and function are added to the new user, and the two results must add up
                    // to 2.
                    Assert.Equal(2, db.addUserRoles(user, "b6c925d1-3dba-4679-9679-a6ab90d85930") + db.AddUserFunctions(user, "b747f53c-2d7c-48df-be4f-5648aa5807dd"));
                }
                // The year's vacation resume is computed for every row, whether or not the file
                // gives vacation days.
                logic.Core.CalcVacationsResume(id, DateTime.Now.Year);
                if (row[44].ToString() != "")
                {
                    var vacations = db.GetEmployeeYearVacationsResume(id, DateTime.Now.Year).Rows[0];
                    // The resume's total is overwritten with the file's value, read through
                    // SharedUtils.GetDouble with 0 as its fallback.
                    db.UpdateVacationsResume(vacations["idVacationsResume"].ToString(), id, DateTime.Now.Year, SharedUtils.GetDouble(row[44], 0), 0, 3, "", "");
                }
            }

            // The page finds a known number.
            string ana = db.GetEmployeeFromNumber(number, true, true).Rows[0]["idEmployees"].ToString(), rui = db.GetEmployeeFromNumber(number + 1, true, true).Rows[0]["idEmployees"].ToString();
            var employee = logic.Database.GetEmployeeDto(Guid.Parse(ana));
            // Address and personal e-mail are read through their decrypted properties, and the
            // insurance fields are the fixed values ExcelInsert passes.
            Assert.Equal(("Ana Excel", "F" + number, "Rua " + number, number + "@excel", Oids.idNationality, "Fidelidade", new DateTime(2026, 1, 1)),
                (employee.Name, employee.FiscalNumber, employee.AddressDecrypt, employee.PersonalEmailDecrypt, employee.Nationality.Value, employee.InsuranceCompany, employee.InsuranceStartDate));
            Assert.Equal("C" + number, db.GetEmployeeRfidCards(ana, true).Rows[0]["number"]);
            // The login and password from the file must resolve to a user linked to the first
            // employee.
            Assert.Equal(ana, logic.Database.GetUserDto(null, "ana" + number, "pw" + number).IdEmployees.ToString());
            // The second row had no login, card or QR, so no user and no card may exist for that
            // employee.
            Assert.Empty(db.GetUserDataByIdEmployee(rui).Rows);
            Assert.Empty(db.GetEmployeeRfidCards(rui, true).Rows);
            // The 25 from index 44 must become the resume's total.
            Assert.Equal(25.0, Convert.ToDouble(db.GetEmployeeYearVacationsResume(rui, DateTime.Now.Year).Rows[0]["total"]));
        }

        // Behind the exportation check: IntegrationExcel's export writes every employee with names for the department, city and nationality, the latest card, the login and the year's vacations; read back as the import reads a file.
        [Fact]
        public void ExcelExportWritesTheEmployeesAsTheImportReadsThem()
        {
            var logic = Portal.NewLogic();
            var db = logic.DbMethods;
            int number = new Random().Next(100000, 999999);
            // Both employees are saved through ExcelInsert with the default department, so the
            // export's names come from the seeded department, city and nationality.
            string ana = ExcelInsert(logic, number, "Ana Export", Oids.idDepartment.ToString(), "301", "Rua C", "ana@export", "");
            ExcelInsert(logic, number + 1, "Rui Export", Oids.idDepartment.ToString(), "302", "Rua D", "rui@export", "");
            // A first card is added, then renamed through UpdateRfidCard, so the export must show
            // the card's current number.
            db.addRfidCards(ana, "old" + number, true, "");
            db.UpdateRfidCard(db.GetEmployeeRfidCards(ana, true).Rows[0]["idRfidCards"].ToString(), "C" + number, true, "0");
            // A user is added for the first employee, then its username and AD name are replaced.
            // Only the new values may appear in the file.
            db.UpdateUserLogin(db.addUsers("Ana", "", "a" + number, "pw", true, "", ana, "", false, true, false, false, true, true, true, true, false, false, false), "ana" + number, "ad" + number);
            logic.Core.CalcVacationsResume(ana, DateTime.Now.Year);

            var table = db.GetAllEmployeesToExport(Oids.idUsers.ToString(), true);
            // Clone copies the export's columns without rows, so only the selected rows are
            // written.
            var rows = table.Clone();
            // The run's two numbers come first, then the seeded administrator row, appended last.
            foreach (DataRow row in table.Select("number >= " + number + " AND number <= " + (number + 1)).Concat(table.Select("name = 'Administrator'")))
                rows.ImportRow(row);
            string path = Path.Combine(Path.GetTempPath(), "IntegrationExcel" + number + ".xlsx");
            Utils.GenerateExcelFile(logic, path, rows);
            var read = ReadExcel(path);
            // The header cells are lowercased, so Cell looks columns up by name regardless of the
            // case of the export's column names.
            var header = read.Rows[0].ItemArray.Select(c => c.ToString().ToLowerInvariant()).ToList();
            string Cell(int row, string column) => read.Rows[row][header.IndexOf(column.ToLowerInvariant())].ToString();
            // Four rows come back: the header plus the three rows written.
            Assert.Equal(4, read.Rows.Count);
            Assert.Equal((number.ToString(), "Ana Export", "Department", "City", "Nationalities", "Rua C", "ana@export", "301"),
                (Cell(1, "number"), Cell(1, "name"), Cell(1, "department"), Cell(1, "city"), Cell(1, "nationality"), Cell(1, "address"), Cell(1, "personalEmail"), Cell(1, "fiscalNumber")));
            Assert.Equal(("C" + number, "ana" + number, "ad" + number, "Fidelidade"), (Cell(1, "card"), Cell(1, "username"), Cell(1, "usernameAD"), Cell(1, "insuranceCompany")));
            // StartsWith is used because the date cell may carry a time after the day.
            Assert.StartsWith("2020-03-10", Cell(1, "joinDate"));
            // The second employee has neither card nor login, so those cells are empty.
            Assert.Equal(("Rui Export", "", ""), (Cell(2, "name"), Cell(2, "card"), Cell(2, "username")));
            Assert.NotEqual("", Cell(1, "vacationsTotal"));
            // The page converts each number (Convert.ToInt32): the seeded administrator has one.
            Assert.Equal(("1", "Administrator"), (Cell(3, "number"), Cell(3, "name")));
        }

        // Behind the exportation check: IntegrationExcel's re-import of its own export (Add and Update ticked) finds the file's numbers, one whose ERP code is another and one of
        // a disabled employee whose row enables him again, and updates those employees: none is added.
        [Fact]
        public void ExcelReimportOfTheExportUpdatesTheEmployeeOfTheNumberAndAddsNone()
        {
            var logic = Portal.NewLogic();
            var db = logic.DbMethods;
            int number = new Random().Next(100000, 999999);
            // The ERP code is "E" plus the number, while the re-import below passes the
            // rhEmployeeNumber cell in that place.
            ExcelInsert(logic, number, "Ana Again", Oids.idDepartment.ToString(), "501", "Rua G", "ana@again", "E" + number);
            // A disabled employee, whose row enables him again.
            var disabled = logic.Database.GetEmployeeDto(Guid.Parse(ExcelInsert(logic, number + 1, "Rui Again", Oids.idDepartment.ToString(), "502", "Rua I", "rui@again", "")));
            // The second employee is disabled after saving, so the re-import must find and update
            // a disabled number.
            disabled.Enable = false;
            Assert.True(logic.Database.UpdateEmployeeDto(disabled));
            var table = db.GetAllEmployeesToExport(Oids.idUsers.ToString(), true);
            var rows = table.Clone();
            // The two rows are selected and sorted by number, so the file holds the first
            // employee, then the second.
            foreach (DataRow row in table.Select("number = " + number + " OR number = " + (number + 1), "number"))
                rows.ImportRow(row);
            string path = Path.Combine(Path.GetTempPath(), "IntegrationExcelAgain" + number + ".xlsx");
            Utils.GenerateExcelFile(logic, path, rows);
            var read = ReadExcel(path);
            var header = read.Rows[0].ItemArray.Select(c => c.ToString().ToLowerInvariant()).ToList();
            // Skip(1) leaves out the header row, and each data row is then looked up by its
            // number.
            foreach (DataRow row in read.Rows.Cast<DataRow>().Skip(1))
            {
                string Cell(string column) => row[header.IndexOf(column.ToLowerInvariant())].ToString();
                // A found row gives the id to update, otherwise null makes ExcelInsert add a new
                // employee.
                var found = db.GetEmployeeFromNumber(int.Parse(Cell("number")), true, true).Rows;
                ExcelInsert(logic, int.Parse(Cell("number")), Cell("name") + " Updated", Oids.idDepartment.ToString(), Cell("fiscalNumber"), Cell("address"), Cell("personalEmail"), Cell("rhEmployeeNumber"),
                    null, found.Count > 0 ? found[0]["idEmployees"].ToString() : null);
            }
            // Exactly one employee per number, with " Updated" appended, shows that nothing was
            // added.
            Assert.Equal(new object[] { "Ana Again Updated" }, db.getAllEmployeesDetails(Oids.idUsers.ToString(), true).Select("number = '" + number + "'").Select(r => r["name"]));
            // The disabled employee's row is saved with enable true, so he comes back updated and
            // enabled.
            Assert.Equal(("Rui Again Updated", true), db.getAllEmployeesDetails(Oids.idUsers.ToString(), true).Select("number = '" + (number + 1) + "'").Select(r => (r["name"], Convert.ToBoolean(r["enable"]))).Single());
        }

        // Behind the exportation check: TOConline's update of a known number keeps what the file leaves empty, reading the employee's row as it is kept.
        [Fact]
        public void TOConlineImportUpdatesTheKnownNumberKeepingWhatTheFileLeavesEmpty()
        {
            var logic = Portal.NewLogic();
            int number = new Random().Next(100000, 999999);
            ExcelInsert(logic, number, "Ana TOC import", Oids.idDepartment.ToString(), "401", "Rua E", "ana@toc", "");
            string rui = ExcelInsert(logic, number + 1, "Rui TOC import", Oids.idDepartment.ToString(), "402", "Rua F", "rui@toc", "");
            // The row is read with the flags true and false, the same way TOConlineUpdate's
            // callers read it.
            DataRow e = logic.DbMethods.GetEmployeeFromNumber(number, true, false).Rows.Cast<DataRow>().Single();
            // S reads the row's id in the next lookups.
            string S(string column) => e[column].ToString();
            // The file gives a new name and fiscal number; address, e-mail, city and dates come from the row.
            TOConlineUpdate(logic, e, "Ana Maria TOC import", "409");
            var ana = logic.Database.GetEmployeeDto(Guid.Parse(S("idEmployees")));
            // Name and fiscal number come from the file, while the address, e-mail, identity
            // ticket, dates, city and nationality come from the row written by ExcelInsert.
            Assert.Equal(("Ana Maria TOC import", "409", "Rua E", "ana@toc", "CC" + number, new DateTime(2020, 3, 10), new DateTime(2030, 1, 1), Oids.idCity, Oids.idNationality),
                (ana.Name, ana.FiscalNumber, ana.AddressDecrypt, ana.PersonalEmailDecrypt, ana.IdentityTicket, ana.JoinDateDecrypt, ana.IdentityTicketDateDecrypt, ana.City, ana.Nationality.Value));
            Assert.Equal(("P" + number, new DateTime(2100, 12, 31)), (ana.InsurancePolicy, ana.ExitDate));
            // The second employee, not in the update, keeps its original name.
            Assert.Equal("Rui TOC import", logic.Database.GetEmployeeDto(Guid.Parse(rui)).Name);
        }

        // Behind the exportation check: TOConline's re-import of its export with the seeded administrator ticked (first, the rows coming by number) reads the administrator's
        // row as any employee's, its gender among what the file leaves empty, and goes on to update the rows after it, one of them saved new by EmployeeDetails (behind its users limit).
        [Fact]
        public void TOConlineReimportWithTheAdministratorTickedUpdatesTheRowsAfterIt()
        {
            var logic = Portal.NewLogic();
            int number = new Random().Next(100000, 999999);
            ExcelInsert(logic, number, "Ana Reimport", Oids.idDepartment.ToString(), "511", "Rua H", "ana@reimport", "");
            // The employee is saved through EmployeeDetails' NewEmployee and AddEmployeeDto, so
            // the re-import must also handle a row saved that way.
            var saved = EmployeeDetails.NewEmployee();
            (saved.Number, saved.Name) = (number + 1, "Rui Details");
            Assert.True(logic.Database.AddEmployeeDto(saved));
            // Sorting by number puts the administrator, number 1, first, so a failure on that row
            // would stop the rows after it.
            foreach (DataRow row in logic.DbMethods.GetAllEmployeesToExport(Oids.idUsers.ToString(), true).Select("number = 1 OR number = " + number + " OR number = " + (number + 1), "number"))
                TOConlineUpdate(logic, logic.DbMethods.GetEmployeeFromNumber(Convert.ToInt32(row["number"]), true, false).Rows[0], row["name"] + (row["name"].ToString() == "Administrator" ? "" : " Updated"), row["fiscalNumber"].ToString());
            Assert.Equal(("Ana Reimport Updated", "Rui Details Updated"),
                (logic.DbMethods.GetEmployeeFromNumber(number, true, false).Rows[0]["name"], logic.DbMethods.GetEmployeeFromNumber(number + 1, true, false).Rows[0]["name"]));
        }

        // The imports find the file's department, city and nationality by name; a name that matches none (a slip in the file) leaves the default the page starts from.
        [Fact]
        public void ImportsFindDepartmentCityAndNationalityByName()
        {
            var db = Portal.NewLogic().DbMethods;
            // The seeded names "Nationalities" and "City" resolve to the Oids defaults.
            Assert.Equal(Oids.idNationality.ToString(), db.getNationalitiesByName("Nationalities").Rows[0]["idNationality"].ToString());
            Assert.Equal(Oids.idCity.ToString(), db.getCitiesByName("City").Rows[0]["idCity"].ToString());
            // A name that matches nothing gives an empty table rather than an exception.
            Assert.Empty(db.getNationalitiesByName("Atlantis").Rows);
            Assert.Empty(db.getCitiesByName("Atlantis").Rows);
            Assert.Empty(db.GetDepartmentDataTableByName("Atlantis").Rows);
            // Renaming a card whose id does not exist returns -1.
            Assert.Equal(-1, db.UpdateRfidCard(Guid.NewGuid().ToString(), "1", true, "0"));
        }

        // Behind the exportation check: IntegrationExcel's Consult adds the grid's select and data columns (the grid is empty in the markup);
        // on the Import postback the grid holds them again, so the row ticked is the one the import reads.
        [Fact]
        public void ExcelImportReadsTheRowTickedAfterConsult()
        {
            var file = new DataTable();
            foreach (string name in new[] { "Column0", "Column1", "id" })
                file.Columns.Add(name);
            // The header is a data row, as ExcelDataReader returns it, and "id" holds the key of
            // each row.
            file.Rows.Add("Number", "Name", "h");
            file.Rows.Add("7001", "Ana Listed", "a");
            file.Rows.Add("7002", "Rui Ticked", "b");
            var consult = new PostedGrid();
            // A command column with a select checkbox comes first, as the page's Consult adds it.
            consult.Columns.Add(new DevExpress.Web.GridViewCommandColumn { ShowSelectCheckbox = true });
            foreach (DataColumn c in file.Columns)
                consult.Columns.Add(new DevExpress.Web.GridViewDataColumn { FieldName = c.ColumnName, Visible = c.ColumnName != "id" });
            // KeyFieldName "id" is the value the posted selection refers to, so "b" selects the
            // third row.
            consult.KeyFieldName = "id";
            consult.DataSource = file;
            consult.DataBind();
            // The import grid starts empty and takes its columns and selection from the consult
            // grid's saved state and the posted form.
            var import = new PostedGrid();
            import.PostBack(consult, "b");
            import.KeyFieldName = "id";
            import.DataSource = file;
            import.DataBind();
            // Each visible row index is tested with IsRowSelected, and the selected row's second
            // column must be the ticked row's name.
            Assert.Equal(new object[] { "Rui Ticked" }, Enumerable.Range(0, import.VisibleRowCount).Where(import.Selection.IsRowSelected).Select(i => import.GetDataRow(i)[1]));
        }

        // The grid as a page keeps it between two requests: the state it saves at the end of one, loaded with the form posted in the next.
        private class PostedGrid : DevExpress.Web.ASPxGridView
        {
            /// <summary>
            /// The fixed ID makes the posted key ASPxGridView1$sel match what LoadPostData looks
            /// for. TrackViewState lets the column and property changes be saved.
            /// </summary>
            public PostedGrid() { ID = "ASPxGridView1"; TrackViewState(); }

            /// <summary>
            /// PostBack copies the state the last grid saved, then feeds this grid the ticked key
            /// as the posted selection.
            /// </summary>
            public void PostBack(PostedGrid last, string ticked)
            {
                // OnPreRender is called before SaveViewState to follow a page's order at the end
                // of a request.
                last.OnPreRender(EventArgs.Empty);
                LoadViewState(last.SaveViewState());
                // The form field named by the grid's ID plus "$sel" carries the ticked key.
                LoadPostData(ID, new System.Collections.Specialized.NameValueCollection { { ID + "$sel", ticked } });
            }
        }

        // Behind the exportation check: TSRImport's Delete takes the focused daily plan out of the preview and out of the table the import reads.
        // The grid is drawn on a page, and drawing reads the web configuration, which then stands in the test run's stead: it runs in a domain of its own.
        [Fact]
        public void TsrImportDeleteLeavesThePlanOutOfThePreviewAndTheImport()
        {
            // The new domain copies the current setup information, so it loads the same assemblies
            // but keeps its own configuration state.
            var domain = AppDomain.CreateDomain("TSRImport", null, AppDomain.CurrentDomain.SetupInformation);
            // DoCallBack runs the static method inside the new domain, and the result comes back
            // through the domain's data slot "left".
            domain.DoCallBack(DeleteTheClickedPlan);
            // Kept plan appears twice, once from the grid's visible rows and once from the table,
            // so the deleted plan is gone from both.
            Assert.Equal(new[] { "Kept plan", "Kept plan" }, (string[])domain.GetData("left"));
            // Unloading the domain drops what the rendering loaded into it.
            AppDomain.Unload(domain);
        }

        private static void DeleteTheClickedPlan()
        {
            var plans = new DataTable();
            plans.Columns.Add("id", typeof(int));
            plans.Columns.Add("name", typeof(string));
            plans.Rows.Add(1, "Kept plan");
            plans.Rows.Add(2, "Deleted plan");
            // The grid is given a Page because rendering and the postback handling need one. The
            // key is the int id column.
            var grid = new DevExpress.Web.ASPxGridView { ID = "ASPxGridView1", KeyFieldName = "id", DataSource = plans, Page = new System.Web.UI.Page() };
            // Focused rows must be allowed for the click to move focus and for FocusedRowIndex to
            // point at the clicked row.
            grid.SettingsBehavior.AllowFocusedRow = true;
            grid.Columns.Add(new DevExpress.Web.GridViewDataTextColumn { FieldName = "name" });
            grid.DataBind();
            // The user clicks the plan's row: its onclick posts back to the grid the argument it names.
            var html = new StringWriter();
            // The grid is rendered to a string so that the click's postback argument can be read
            // out of its markup.
            grid.RenderControl(new System.Web.UI.HtmlTextWriter(html));
            // The regex takes the __doPostBack argument, with &#39; standing for an encoded
            // apostrophe. Singleline mode and the (?!</tr>) lookahead keep the match inside the
            // row that shows "Deleted plan".
            grid.RaisePostBackEvent(Regex.Match(html.ToString(), "__doPostBack\\(&#39;ASPxGridView1&#39;,&#39;([^&]+)&#39;\\)[^>]*>(?:(?!</tr>).)*Deleted plan", RegexOptions.Singleline).Groups[1].Value);
            // DeleteRow at the focused index removes the clicked plan from both the grid and the
            // bound DataTable.
            grid.DeleteRow(grid.FocusedRowIndex);
            // What is left in the preview, then in the table the import reads.
            AppDomain.CurrentDomain.SetData("left", Enumerable.Range(0, grid.VisibleRowCount).Select(i => grid.GetRowValues(i, "name")).Concat(plans.Rows.Cast<DataRow>().Select(r => r["name"])).Cast<string>().ToArray());
        }
    }
}
