/*
 * Integration tests drive the task management features against the shared portal database, through
 * the data layer (DbMethods), the report managers and a few rendered pages and XtraReports. Most
 * tests first open the feature's page as admin and expect "Module not purchased", then seed their
 * own rows and check what the data methods return. NewSectorWithTask builds the common fixture of
 * a sector, a machine linked to it, a task routed through it and an employee whose user works in
 * the sector. TaskMovements writes raw work-code movements typed task start or stop, and
 * ReportText renders a report to HTML for text checks. Several tests tag names and codes with
 * random suffixes so their rows can be told apart from those of other runs.
 */
using System;
using System.Collections.Generic;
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
    /// Puts the class in the xUnit "portal" collection, so its tests run one at a time alongside
    /// the other tests of that collection rather than in parallel with them.
    /// </summary>
    [Collection("portal")]
    public class TaskManagementTests
    {
        // Behind the module check: TaskManagementMovements (and PrimaveraTaskManagement's export) read the month's movements with a work code, named after their task.
        [Fact]
        public void TaskMovementsOfTheMonthCarryTheTaskName()
        {
            // A fresh Logic gives access to both DbMethods and the raw GenericRepository used
            // below to insert movements directly.
            var logic = Portal.NewLogic();
            // The task's code doubles as the work code written on the movement, so a random
            // six-digit value keeps this run's movement matched to this run's task only.
            string code = new Random().Next(100000, 999999).ToString();
            logic.DbMethods.AddOrUpdateTaskManagement("-1", code, "Task with movements", "", 1, code, "", "", "", 0, 0, 0, 0, "", "Task with movements", "", DateTime.Today, "", "", null, "");
            EmployeeDto employee = Portal.NewEmployee(logic);
            var day = new DateTime(2026, 3, 10, 8, 15, 0);
            // Two movements an hour apart: one carries the task's work code, the other carries
            // work code '0', which is expected to be left out of the result.
            logic.Database.GenericRepository.Execute("INSERT INTO Moviments (IdMoviments, IdEmployee, Date, WorkCode, Ignored) VALUES (@Id, @Emp, @Day, @Code, 0), (@Id2, @Emp, @Day2, '0', 0)",
                new { Id = Guid.NewGuid(), Id2 = Guid.NewGuid(), Emp = employee.IdEmployees, Day = day, Day2 = day.AddHours(1), Code = code });
            // The interval runs from the first of March to one second before the first of April,
            // so it covers the whole month including 10 March 08:15.
            var rows = logic.DbMethods.GetLastEmployeeMovimentsWorkCodeFrominterval(employee.IdEmployees.ToString(), new DateTime(2026, 3, 1), new DateTime(2026, 4, 1).AddSeconds(-1)).Rows;
            // Only the movement with the task's code comes back; the '0' work code row is not
            // listed.
            Assert.Single(rows);
            Assert.Equal("Task with movements", rows[0]["taskName"]);
            Assert.Equal("7", rows[0]["rhEmployeeNumber"]);
        }

        /// <summary>Behind the module check, the save of TaskManagementDetails: the task, a copy per ticked machine (code, name and EAN-13 barcode from both) and its sectors; a new save drops the copies and unticked sectors.</summary>
        [Fact]
        public void TaskManagementDetailsSavesATaskWithMachineCopiesAndSectorsBehindTheModuleCheck()
        {
            // The page is expected to refuse access with the module message; the rest of the test
            // then works on the data methods directly.
            using (var browser = Admin())
                Assert.Contains("Module not purchased", browser.Get("TaskManagement/TaskManagementDetails.aspx").Html);
            var db = NewLogic().DbMethods;
            // The tag is six hex characters of a new Guid, and the code is "9" followed by six
            // random digits, so it is seven digits long, for example "9123456".
            string tag = Guid.NewGuid().ToString("N").Substring(0, 6), code = "9" + new Random().Next(100000, 999999);
            // "-1" as the id asks for a new machine, and the returned string is its new id, which
            // is checked next among the enabled machines.
            string machine = db.AddOrUpdateMachines("-1", "3", "M1 " + tag, "0", 1, "M1", "C3", "", "", null, false);
            string sector = db.AddOrUpdateSectors("-1", 7, "S " + tag, true, false, "S7");
            // The new machine must appear among the enabled ones, since only those are offered as
            // copies on the task page.
            Assert.Contains(db.getAllMachinesEnabled().Rows.Cast<DataRow>(), r => r["idMachines"].ToString() == machine);
            // The index value 2.5 passed here is read back as taskManagementIndexValue further
            // down.
            string task = db.AddOrUpdateTaskManagement("-1", code, "Cut " + tag, Guid.NewGuid().ToString(), 1, "", "", "", "", 1, 3, 0, 2.5, "", "Cut", "", new DateTime(2000, 1, 1, 7, 30, 0), "", "", null, "");
            var m = db.getMachineById(machine).Rows[0];
            // The copy's code is the task code followed by the machine code, for example "9123456"
            // + "3" = "91234563"; it is left-padded with zeros to twelve digits ("000091234563")
            // and calculateBarcodeCheckDigit returns those digits with the EAN-13 check digit
            // appended.
            string copyCode = code + m["code"], barcode = Utils.calculateBarcodeCheckDigit(copyCode.PadLeft(12, '0'));
            // The copy names the parent task id and the machine, which is what makes
            // getTaskManagementChildrens return it; its card comes from the machine row.
            db.AddOrUpdateTaskManagement("-1", copyCode, "Cut - " + m["name"], "", 1, barcode, task, machine, "", 1, 3, 0, 2.5, "", "Cut - M1", "", DateTime.Now, m["card"].ToString(), "", null, "");
            // Links the sector to the parent task, not to the copy.
            db.AddTaskManagementSectors(task, sector, 0, false, true);

            // The stored index value is read back as a double through Convert, since the column
            // type is not assumed here.
            Assert.Equal(2.5, Convert.ToDouble(db.getTaskManagementById(task).Rows[0]["taskManagementIndexValue"]));
            var copy = db.getTaskManagementChildrens(task).Rows[0];
            // The copy must keep the machine id, the combined code, the barcode and the machine's
            // card "C3" exactly as written.
            Assert.Equal((machine, copyCode, barcode, "C3"), (copy["idMachine"].ToString(), copy["code"].ToString(), copy["barcodeNumber"].ToString(), copy["card"].ToString()));
            Assert.Equal("S " + tag, db.GetTaskManagementSectors(task).Rows[0]["name"]);
            // Deleting the children and the sector link is what a new save does before writing the
            // current selection, so both lists must end up empty.
            db.deleteTaskManagementChildrens(task);
            db.DeleteTaskManagementSectors(task, sector);
            // The counts are summed, so the assertion fails if either the copies or the sector
            // link survive.
            Assert.Equal(0, db.getTaskManagementChildrens(task).Rows.Count + db.GetTaskManagementSectors(task).Rows.Count);
        }

        /// <summary>Behind the module check, TaskManagementDetails: its profile list offers the task profiles, and the task is saved with the one chosen.</summary>
        [Fact]
        public void TaskManagementDetailsSavesATaskWithTheProfileChosenBehindTheModuleCheck()
        {
            var logic = NewLogic();
            var db = logic.DbMethods;
            var profile = Guid.NewGuid();
            // The profile is inserted raw so the combo below has a known id and name to bind to.
            logic.Database.GenericRepository.Execute("INSERT INTO TaskManagementProfile (IdTaskManagementProfile, Name) VALUES (@profile, 'Assembly')", new { profile });
            // The combo is bound to the profiles of a second, fresh Logic, so it reads the profile
            // just inserted rather than a list cached before it.
            var combo = new DevExpress.Web.ASPxComboBox { ValueField = "IdTaskManagementProfile", TextField = "Name", DataSource = NewLogic().AuxiliarTables.TaskManagementProfiles };
            combo.DataBind();
            // Setting Value to the Guid selects the item by its ValueField, which the next
            // assertion confirms through the item's text.
            combo.Value = profile;
            Assert.Equal("Assembly", combo.SelectedItem.Text);
            // The selected value is passed on as a string, in the same position where the first
            // test passes an empty profile.
            string task = db.AddOrUpdateTaskManagement("-1", "6" + new Random().Next(100000, 999999), "Pack", combo.Value.ToString(), 1, "", "", "", "", 1, 2, 0, 0, "", "", "", DateTime.Now, "", "", null, "");
            // The stored profile column is compared with the Guid itself, so it must be read back
            // as a Guid, not text.
            Assert.Equal(profile, db.getTaskManagementById(task).Rows[0]["idTaskManagementProfile"]);
        }

        [Fact]
        public void BarcodeCheckDigitIsTheEan13One()
        {
            // Worked EAN-13 sum for 400638133393: digits in odd positions give 4+0+3+1+3+9 = 20,
            // digits in even positions give (0+6+8+3+3+3)·3 = 69, total 89, and the check digit is
            // 10 − 9 = 1.
            Assert.Equal("4006381333931", Utils.calculateBarcodeCheckDigit("400638133393"));
            // For 000000000011 the sum is 1 + 1·3 = 4, so the check digit is 6; leading zeros are
            // kept in the result.
            Assert.Equal("0000000000116", Utils.calculateBarcodeCheckDigit("000000000011"));
        }

        // A sector with a machine, a task going through it, and an employee whose user works in it.
        private static (DataLayer.Sql.DbMethods db, string sector, string task, string machine, EmployeeDto employee) NewSectorWithTask(Logic logic)
        {
            // Returns the DbMethods together with the new ids so each test can query the same rows
            // it created.
            var db = logic.DbMethods;
            string tag = Guid.NewGuid().ToString("N").Substring(0, 6);
            // Both the sector and the machine get the same random tag in their names, keeping them
            // apart from rows of earlier runs.
            string sector = db.AddOrUpdateSectors("-1", 8, "S " + tag, true, false, "S8"), machine = db.AddOrUpdateMachines("-1", "4", "M " + tag, "0", 1, "M", "", "", "", null, false);
            string task = db.AddOrUpdateTaskManagement("-1", "8" + tag, "Paint " + tag, "", 1, "", "", "", "", 1, 2, 0, 0, "", "", "", DateTime.Now, "", "", null, "");
            // The machine must be linked to the sector for GetMachinesBySectorAvailable to list
            // it.
            db.AddSectorsMachines(sector, machine);
            db.AddTaskManagementSectors(task, sector, 0, false, true);
            EmployeeDto employee = NewEmployee(logic);
            // The user has a new id, points at the new employee and uses the tag as username; the
            // sector grid and employee lists reach the employee through this user.
            var user = new UserDto { IdUsers = Guid.NewGuid(), IdEmployees = employee.IdEmployees, Username = tag };
            logic.Database.GenericRepository.Insert(user);
            // The UsersSectors row is what places the employee's user in the sector; the sector id
            // comes back as a string and is parsed to a Guid for the insert.
            logic.Database.GenericRepository.Execute("INSERT INTO UsersSectors (IdUsersSectors, IdUsers, IdSectors) VALUES (@key, @user, @sector)", new { key = Guid.NewGuid(), user = user.IdUsers, sector = Guid.Parse(sector) });
            return (db, sector, task, machine, employee);
        }

        /// <summary>
        /// Flattens each grid row to "type employee done"; the task's own row (type 0) has an empty
        /// employee, hence the double space in "0  False".
        /// </summary>
        private static string[] GridRows(DataLayer.Sql.DbMethods db, string sector, bool movementsDone, bool tasksDone) =>
            db.GetTaskManagementSectorsGridInformation(sector, "", "", movementsDone, tasksDone).Rows.Cast<DataRow>().Select(r => r["type"] + " " + r["employee"] + " " + r["done"]).ToArray();

        /// <summary>Behind the module check, SectorsAddMovements: the sector's tasks, free machines and employees, and one movement per machine and employee with its normal hours.</summary>
        [Fact]
        public void SectorsAddMovementsAddsAMovementPerMachineAndEmployeeBehindTheModuleCheck()
        {
            // Admin is disposed after the single page check by the using statement.
            using (var browser = Admin())
                Assert.Contains("Module not purchased", browser.Get("TaskManagement/SectorsAddMovements.aspx").Html);
            var logic = NewLogic();
            var (db, sector, task, machine, employee) = NewSectorWithTask(logic);
            Assert.Equal(task, db.GetTasksInSector(sector).Rows[0]["idTaskManagement"].ToString());
            Assert.Equal(machine, db.GetMachinesBySectorAvailable(sector).Rows[0]["idMachines"].ToString());
            Assert.Equal(employee.Name, db.GetAllEmployeesByUserAndSector(Oids.idUsers.ToString(), sector, true).Rows[0]["name"]);
            // hours is the zero-time date that the hour arguments are built on, so
            // hours.AddHours(1) stands for one hour.
            DateTime day = new DateTime(2026, 3, 2), hours = new DateTime(2000, 1, 1);
            // One movement for the machine alone and one for the employee alone, both 08:00 to
            // 12:30 and stored as done ("true").
            foreach (var (idEmployee, idMachine) in new[] { ("", machine), (employee.IdEmployees.ToString(), "") })
                db.InsertTaskManagementEmployeesOrMachinesMovements(task, idEmployee, idMachine, sector, "", "", day.AddHours(8), day.AddHours(12.5), "true", false, false, hours.AddMinutes(30), hours.AddHours(1), hours, "");
            // Expected rows, sorted since the grid order is not checked: the task row not done,
            // and one done row for the machine and one for the employee.
            Assert.Equal(new[] { "0  False", "1 " + db.getMachineById(machine).Rows[0]["name"] + " True", "1 " + employee.Name + " True" }, GridRows(db, sector, true, false).OrderBy(r => r));
            // Reads the employee's movement straight from the table to check the normal hours the
            // insert stored.
            var movement = logic.Database.GenericRepository.QueryDataTable("SELECT normalHours FROM TaskManagementEmployeesOrMachinesMovements WHERE idEmployees = @id", new { id = employee.IdEmployees });
            // Expected 03:00 matches the 4.5 hours from 08:00 to 12:30 less the 30 minutes and the
            // hour passed as the first two time arguments.
            Assert.Equal(new DateTime(2000, 1, 1, 3, 0, 0), movement.Rows[0][0]);
        }

        /// <summary>Behind the module check, SectorsMovements: a sector's task and its open movement; closing the movement frees the employee, and only then the task can be finished there.</summary>
        [Fact]
        public void SectorsMovementsClosesAMovementAndFinishesTheTaskBehindTheModuleCheck()
        {
            using (var browser = Admin())
                Assert.Contains("Module not purchased", browser.Get("TaskManagement/SectorsMovements.aspx").Html);
            var (db, sector, task, machine, employee) = NewSectorWithTask(NewLogic());
            string id = employee.IdEmployees.ToString();
            // An open movement ("false") started an hour ago by the employee, with the employee
            // also passed as the one who started it.
            string movement = db.InsertTaskManagementEmployeesOrMachinesMovements(task, id, "", sector, id, "", DateTime.Now.AddHours(-1), DateTime.Now, "false", false, false, DateTime.Today, DateTime.Today, DateTime.Today, "");
            // While the movement is open, the grid of movements not done shows the task row and
            // the employee's row, neither done.
            Assert.Equal(new[] { "0  False", "1 " + employee.Name + " False" }, GridRows(db, sector, false, false));
            Assert.True(db.CheckIfTaskHasOpenMovements(sector, task));
            // The employee must not be offered as available while their movement is still open.
            Assert.Empty(db.GetEmployeesBySectorAvailable("", id).Rows);

            // Marks the movement done with the current time as its end.
            db.UpdateTaskManagementEmployeesOrMachinesMovementsDone(movement, id, DateTime.Now, false);
            // Once closed, only the task row remains among the movements not done.
            Assert.Equal(new[] { "0  False" }, GridRows(db, sector, false, false));
            Assert.False(db.CheckIfTaskHasOpenMovements(sector, task));
            // After closing, the employee is available again in the sector.
            Assert.Single(db.GetEmployeesBySectorAvailable(sector, id).Rows);
            // Finishing is done only after the open movements are closed, the order the page
            // needs.
            db.FinishTaskManagementSectors(task, sector);
            // With done movements but unfinished tasks the grid is now empty, because the task
            // itself is finished.
            Assert.Empty(GridRows(db, sector, true, false));
            // Asking for finished tasks brings back the task row and the employee's row, both
            // marked done.
            Assert.Equal(new[] { "0  True", "1 " + employee.Name + " True" }, GridRows(db, sector, true, true));
            // A finished task no longer appears among the sector's tasks.
            Assert.Empty(db.GetTasksInSector(sector).Rows);
        }

        /// <summary>Behind the module check, SectorsMovements' Entry: the script opens the panel, which starts the logged employee's movement on the row's task in the sector.</summary>
        [Fact]
        public void SectorsMovementsEntryPanelStartsTheEmployeesMovementOnTheTaskBehindTheModuleCheck()
        {
            using (var browser = Open("TaskManagement/SectorsMovements.aspx"))
            {
                // Takes the URL that the page's showPanel script sends the browser to, so the
                // panel page is checked with the same module message.
                string panel = Regex.Match(browser.Html, "function showPanel\\(\\) \\{ window.location = '([^']+)'").Groups[1].Value;
                Assert.Contains("Module not purchased", browser.Get(panel).Html);
            }
            var (db, sector, task, machine, employee) = NewSectorWithTask(NewLogic());
            // Uses the first grid row, the task row, to get the task id the Entry panel would use.
            DataRow row = db.GetTaskManagementSectorsGridInformation(sector, "", "", false, false).Rows[0];
            string id = employee.IdEmployees.ToString();
            DateTime start = DateTime.Now.AddHours(-2), noHours = new DateTime(2000, 1, 1);
            // Start and end are the same instant and all hour arguments are the zero time, which
            // is how an entry leaves the movement open.
            string movement = db.InsertTaskManagementEmployeesOrMachinesMovements(row["idTaskManagement"].ToString(), id, "", sector, id, "", start, start, "false", false, false, noHours, noHours, noHours, "");
            Assert.Equal(new[] { "0  False", "1 " + employee.Name + " False" }, GridRows(db, sector, false, false));
            // Row 1 is the employee's open movement, which is expected to have no end date in the
            // grid.
            Assert.Equal(DBNull.Value, db.GetTaskManagementSectorsGridInformation(sector, "", "", false, false).Rows[1]["endDate"]);
            // Exit closes it; the day and task sheets compute the hours of a movement stored without normal hours.
            db.UpdateTaskManagementEmployeesOrMachinesMovementsDone(movement, id, start.AddHours(2), false);
            // The task list query takes quoted ids inside the string, so the id is wrapped in
            // single quotes.
            Assert.Equal(DBNull.Value, db.GetTaskManagementEmployeesOrMachinesMovements("'" + task + "'", start.Date, start.Date.AddDays(1)).Rows[0]["normalHours"]);
        }

        [Fact]
        public void SectorEmployeesLeaveOutUsersMarkedNotToAppear()
        {
            // This test skips the page check and only reads the employee lists.
            var logic = NewLogic();
            var (db, sector, task, machine, employee) = NewSectorWithTask(logic);
            // Sets the flag on the user linked to the employee created by NewSectorWithTask.
            logic.Database.GenericRepository.Execute("UPDATE Users SET NotAppearOnSectorsAddMovements = 1 WHERE IdEmployees = @id", new { id = employee.IdEmployees });
            // With the filter on, the marked user's employee is left out of the sector list.
            Assert.Empty(db.GetAllEmployeesByUserAndSector(Oids.idUsers.ToString(), sector, true).Rows);
            // With the filter off, the same employee is listed.
            Assert.Single(db.GetAllEmployeesByUserAndSector(Oids.idUsers.ToString(), sector, false).Rows);
        }

        /// <summary>Behind the module check, SyncTasksToDevices: the ADMS device gets a queued work code for the task and for each of its machine copies, or their removal.</summary>
        [Fact]
        public void SyncTasksToDevicesQueuesTheWorkCodesOfATaskAndItsCopiesBehindTheModuleCheck()
        {
            using (var browser = Admin())
                Assert.Contains("Module not purchased", browser.Get("TaskManagement/SyncTasksToDevices.aspx").Html);
            var logic = NewLogic();
            var db = logic.DbMethods;
            // device is a new Guid string, and code is "7" plus six random digits.
            string device = Guid.NewGuid().ToString(), code = "7" + new Random().Next(100000, 999999);
            // The device is written as an enabled ADMS device with serial number "SN1", which the
            // work code calls below refer to.
            logic.Database.GenericRepository.Execute("INSERT INTO Devices (IdDevices, Name, SerialNumber, IsAdms, Enable) VALUES (@id, 'T1', 'SN1', 1, 1)", new { id = Guid.Parse(device) });
            string task = db.AddOrUpdateTaskManagement("-1", code, "Weld", "", 1, "", "", "", "", 1, 2, 0, 0, "", "", "", DateTime.Now, "", "", null, "");
            // The copy's code is the task code with "1" appended; its parent is the task, and
            // "Weld M1" is what comes back as its nameDevice.
            db.AddOrUpdateTaskManagement("-1", code + "1", "Weld - M1", "", 1, "", task, "", "", 1, 2, 0, 0, "", "Weld M1", "", DateTime.Now, "", "", null, "");
            Assert.True(Convert.ToBoolean(db.getDevicesById(device).Rows[0]["isAdms"]));
            // Each call queues a command for the device rather than reaching it, as GetCommands
            // shows afterwards.
            db.AddWorkCodeToDevice(code, "Weld", "SN1", device, Oids.idUsers.ToString());
            // Each machine copy is sent with its own code and device name, as the sync page does
            // for a task.
            foreach (DataRow child in db.getTaskManagementChildrens(task).Rows)
                db.AddWorkCodeToDevice(child["code"].ToString(), child["nameDevice"].ToString(), "SN1", device, Oids.idUsers.ToString());
            // Removal queues a delete command for the parent task's code.
            db.DeleteWorkCodeFromDevice(code, "SN1", device, Oids.idUsers.ToString());
            // Reads the queued commands for the device from today until a minute ahead, flattened
            // to "command id parameters".
            var commands = db.GetCommands(0, DateTime.Today, DateTime.Now.AddMinutes(1), device, "", false, "", "").Rows.Cast<DataRow>().Select(r => r["idCommands"] + " " + r["parameters"]);
            // A send's parameters are "code|name" and a delete's parameter is the code alone; both
            // sides are sorted since the queue order is not checked.
            Assert.Equal(new[] { Oids.idCommandsSendWorkCode + " " + code + "1|Weld M1", Oids.idCommandsSendWorkCode + " " + code + "|Weld", Oids.idCommandsDeleteWorkCode + " " + code }.OrderBy(c => c), commands.OrderBy(c => c));
        }

        /// <summary>Behind the module check, TaskManagementUnitsList: a unit added, renamed and deleted, as the list of units reads them.</summary>
        [Fact]
        public void TaskManagementUnitsListAddsRenamesAndDeletesAUnitBehindTheModuleCheck()
        {
            using (var browser = Admin())
                Assert.Contains("Module not purchased", browser.Get("TaskManagement/TaskManagementUnitsList.aspx").Html);
            var logic = NewLogic();
            // The name carries a random tag so the unit can be found among existing ones.
            var unit = new TaskManagementUnitDto { Name = "Kg " + Guid.NewGuid().ToString("N").Substring(0, 6) };
            // Adding returns true, and the id used below is expected to be on the DTO after this
            // call.
            Assert.True(logic.Database.AddTaskManagementUnitDto(unit));
            unit.Name += " net";
            // The update writes the renamed DTO back under the same id.
            logic.Database.UpdateTaskManagementUnitDto(unit);
            // Each call builds a new Logic so the unit list is read again after every change
            // instead of from a cache.
            Func<string[]> names = () => NewLogic().AuxiliarTables.TaskManagementUnits.Where(u => u.IdTaskManagementUnits == unit.IdTaskManagementUnits).Select(u => u.Name).ToArray();
            // Exactly one unit with the id must exist, carrying the updated name.
            Assert.Equal(new[] { unit.Name }, names());
            logic.Database.DeleteTaskManagementUnitDto(unit.IdTaskManagementUnits);
            // After deletion no unit with that id is listed.
            Assert.Empty(names());
        }

        /// <summary>Behind the module check, TaskManagementSectorsValidationEdit: a sector's finished movement listed with its times, validated with new hours, approved (then hidden unless approved ones are shown) and deleted.</summary>
        [Fact]
        public void TaskManagementSectorsValidationEditValidatesApprovesAndDeletesAMovementBehindTheModuleCheck()
        {
            using (var browser = Admin())
                Assert.Contains("Module not purchased", browser.Get("TaskManagement/TaskManagementSectorsValidationEdit.aspx?id=" + Guid.NewGuid()).Html);
            var (db, sector, task, machine, employee) = NewSectorWithTask(NewLogic());
            DateTime day = new DateTime(2026, 4, 6), hours = new DateTime(2000, 1, 1);
            // A done movement of the employee on 6 April, 08:00 to 17:00, with a one-hour break as
            // the second time argument.
            string id = db.InsertTaskManagementEmployeesOrMachinesMovements(task, employee.IdEmployees.ToString(), "", sector, "", "", day.AddHours(8), day.AddHours(17), "true", false, false, hours, hours.AddHours(1), hours, "");
            // rows(approved) lists the sector's movements of that single day, approved or not
            // approved according to the flag.
            Func<bool, DataRow[]> rows = approved => db.GetTaskManagementEmployeesOrMachinesMovements(sector, approved, false, day, day).Rows.Cast<DataRow>().ToArray();
            // Times come back as "HH:mm" strings, and the break shows as "01:00".
            Assert.Equal(("08:00", "17:00", "01:00", employee.Name), (rows(false)[0]["startTime"], rows(false)[0]["endTime"], rows(false)[0]["breakHoursTime"], rows(false)[0]["employee"]));
            // Validation moves the start to 09:00, sets new hours and records "late" as the
            // observation.
            db.UpdateTaskManagementEmployeesOrMachinesMovementsValidation(id, day.AddHours(9), day.AddHours(17), hours.AddHours(7), hours, hours.AddHours(1), hours, "late", false);
            // The edited start and observation are read back from the not-approved list.
            Assert.Equal(("09:00", "late"), (rows(false)[0]["startTime"], rows(false)[0]["observations"]));
            // Once approved, the movement leaves the not-approved list and appears only when
            // approved ones are asked for.
            db.UpdateTaskManagementEmployeesOrMachinesMovementsApproved(id, true);
            Assert.Empty(rows(false));
            Assert.Single(rows(true));
            // Deleting by id removes it from the approved list too.
            db.DeleteTaskManagementEmployeesOrMachinesMovementsById(id);
            Assert.Empty(rows(true));
        }

        /// <summary>Behind the module check, the approval sheets' list, in the menu: the sectors, each leading to its sheet.</summary>
        [Fact]
        public void TaskManagementSectorsValidationListsTheSectorsBehindTheModuleCheck()
        {
            // The dashboard menu must link to the validation list even though the page itself then
            // answers with the module message.
            using (var browser = Open("Common/DashboardStack.aspx"))
            {
                Assert.Contains("href=\"/TaskManagement/TaskManagementSectorsValidation.aspx\"", browser.Html);
                Assert.Contains("Module not purchased", browser.Get("TaskManagement/TaskManagementSectorsValidation.aspx").Html);
            }
            var (db, sector, task, machine, employee) = NewSectorWithTask(NewLogic());
            // GetSectors with an empty filter and -1 is expected to include the new sector.
            Assert.Contains(db.GetSectors("", -1).Rows.Cast<DataRow>(), r => r["idSectors"].ToString() == sector);
        }

        /// <summary>Behind the module check, the hours per sector, per machine, per task and sector and per employee reports: minutes of the finished movements started in the range, costed at the machine's price.</summary>
        [Fact]
        public void SectorHoursReportsCountTheFinishedMovementsBehindTheModuleCheck()
        {
            using (var browser = Admin())
                foreach (var page in new[] { "ReportTaskManagementHoursPerSectors.aspx", "ReportTaskManagementMachineHoursBySector.aspx", "ReportTaskManagementHoursPerTaskPerSectors.aspx", "ReportTaskManagementHoursOfEmployeesBySectors.aspx" })
                    Assert.Contains("Module not purchased", browser.Get(page).Html);
            var logic = NewLogic();
            var (db, sector, task, machine, employee) = NewSectorWithTask(logic);
            // A price of 30 is set on the machine; only machine minutes are costed with it below.
            logic.Database.GenericRepository.Execute("UPDATE Machines SET Price = 30 WHERE IdMachines = @id", new { id = Guid.Parse(machine) });
            DateTime day = new DateTime(2026, 5, 11), hours = new DateTime(2000, 1, 1);
            // Three movements from 08:00: the employee for 2 hours, the machine for 1.5 hours, and
            // the machine for 30 hours.
            foreach (var (idEmployee, idMachine, end) in new[] { (employee.IdEmployees.ToString(), "", 2.0), ("", machine, 1.5), ("", machine, 30.0) })
                db.InsertTaskManagementEmployeesOrMachinesMovements(task, idEmployee, idMachine, sector, employee.IdEmployees.ToString(), "", day.AddHours(8), day.AddHours(8 + end), end < 24 ? "true" : "false", false, false, hours, hours, hours, "");
            var row = db.GetSectorTime("'" + sector + "'", day, day.AddDays(1), false).Rows[0];
            // 210 minutes is 120 for the employee plus 90 for the machine; the cost 45 is 1.5
            // machine hours at 30, and the row is not done.
            Assert.Equal((210, 45.0, false), ((int)row["totalMinutes"], (double)row["cost"], (bool)row["done"]));
            // Passing true as the last argument returns no rows for this sector and range.
            Assert.Empty(db.GetSectorTime("'" + sector + "'", day, day.AddDays(1), true).Rows);
            var machines = db.GetMachinesSector("'" + machine + "'", day, day.AddDays(1)).Rows[0];
            // Per machine: 90 minutes costing 45, with the employee passed as starter reported as
            // who started it.
            Assert.Equal((90, 45.0, employee.Name), ((int)machines["totalMinutes"], (double)machines["cost"], machines["employeestarted"]));
            // Each row yields either an employee or a machine name, so they are joined into one
            // key with minutes and cost.
            var perTask = db.GetTaskDetailsWithSectors("'" + task + "'", day, day.AddDays(1)).Rows.Cast<DataRow>().Select(r => r["employee"] + "" + r["machine"] + " " + r["totalMinutes"] + " " + r["cost"]);
            // The employee's 120 minutes carry no cost, while the machine's 90 minutes cost 45.
            Assert.Equal(new[] { employee.Name + " 120 0", db.getMachineById(machine).Rows[0]["name"] + " 90 45" }.OrderBy(r => r), perTask.OrderBy(r => r));
            var perEmployee = db.GetEmployeeSector("'" + employee.IdEmployees + "'", day, day.AddDays(1)).Rows[0];
            // Per employee only their own 120 minutes count, not the machine's.
            Assert.Equal((employee.Name, 120), (perEmployee["employee"], (int)perEmployee["totalMinutes"]));
        }

        /// <summary>ReportTaskManagementMovements (no module check): the chosen employee's movements with a work code, in the report with the task of that code.</summary>
        [Fact]
        public void ReportTaskManagementMovementsListsTheMovementsOnTasks()
        {
            var logic = NewLogic();
            EmployeeDto employee = NewEmployee(logic);
            string code = "6" + new Random().Next(100000, 999999);
            logic.DbMethods.AddOrUpdateTaskManagement("-1", code, "Pack " + code, "", 1, "", "", "", "", 1, 2, 0, 0, "", "", "", DateTime.Now, "", "", null, "");
            DateTime day = new DateTime(2026, 6, 1);
            // One movement at 09:00 with the task's code and one at 10:00 with an empty work code,
            // which the report must not list.
            logic.Database.GenericRepository.Execute("INSERT INTO Moviments (IdMoviments, IdEmployee, Date, Ignored, WorkCode) VALUES (@a, @e, @d1, 0, @code), (@b, @e, @d2, 0, '')",
                new { a = Guid.NewGuid(), b = Guid.NewGuid(), e = employee.IdEmployees, d1 = day.AddHours(9), d2 = day.AddHours(10), code });
            using (var browser = Open("ReportTaskManagementMovements.aspx"))
            {
                // Posts the tree selection, the single day as start and end, and the Consult
                // button, as the page's form does.
                browser.Post(("TreeDeps$sel", employee.IdEmployees.ToString()), ("ASPxDateEditStartDate", "2026-06-01"), ("ASPxDateEditEndDate", "2026-06-01"), ("ASPxButtonReport", "Consult"));
                Assert.Contains("Pack " + code, browser.Html);
                // Dates are shown as dd-MM-yyyy HH:mm.
                Assert.Contains("01-06-2026 09:00", browser.Html);
                Assert.DoesNotContain("01-06-2026 10:00", browser.Html);
                // A start after the end must be refused with the validation message instead of a
                // report.
                browser.Post(("ASPxDateEditStartDate", "2026-06-02"), ("ASPxDateEditEndDate", "2026-06-01"), ("ASPxButtonReport", "Consult"));
                Assert.Contains("The start date may not exceed the end date", browser.Html);
            }
        }

        /// <summary>Behind the module check, the day and task sheets: a task's movements of the day with their sector, employee and hours, normal hours stored, and the sheets over the grouped rows.</summary>
        [Fact]
        public void DayAndTaskSheetsReadATasksMovementsBehindTheModuleCheck()
        {
            using (var browser = Admin())
                foreach (var page in new[] { "ReportTaskManagementDaySheet.aspx", "ReportTaskManagementTaskSheet.aspx" })
                    Assert.Contains("Module not purchased", browser.Get(page).Html);
            var logic = NewLogic();
            // Gives the logic a logged user named admin before the reports below are built from
            // it.
            logic.EmployeeDetails = new EmployeeDetailsDto { User = new UserDto { Username = "admin" } };
            var (db, sector, task, machine, employee) = NewSectorWithTask(logic);
            DateTime day = new DateTime(2026, 7, 6), hours = new DateTime(2000, 1, 1);
            // A done movement from 08:00 to 12:00 with no break and 20 minutes in the third time
            // argument, which comes back as driveHours, plus the observation "ok".
            string id = db.InsertTaskManagementEmployeesOrMachinesMovements(task, employee.IdEmployees.ToString(), "", sector, "", "", day.AddHours(8), day.AddHours(12), "true", false, false, hours, hours, hours.AddMinutes(20), "ok");
            // The range ends one second before the next day, so it covers only 6 July.
            var rows = db.GetTaskManagementEmployeesOrMachinesMovements("'" + task + "'", day, day.AddDays(1).AddSeconds(-1));
            var row = rows.Rows[0];
            // The day is given as a dd-MM-yyyy string and the normal hours as a zero-date time of
            // 04:00, the 08:00 to 12:00 span.
            Assert.Equal(("06-07-2026", employee.Name, new DateTime(2000, 1, 1, 4, 0, 0), new DateTime(2000, 1, 1, 0, 20, 0)), (row["day"], row["employee"], row["normalHours"], row["driveHours"]));
            // The following day has no movements of the task.
            Assert.Empty(db.GetTaskManagementEmployeesOrMachinesMovements("'" + task + "'", day.AddDays(1), day.AddDays(2)).Rows);
            // Overwrites the normal hours with 3 hours, read back on the next line.
            db.UpdateTaskManagementEmployeesOrMachinesMovementsNormalHours(id, hours.AddHours(3));
            Assert.Equal(hours.AddHours(3), db.GetTaskManagementEmployeesOrMachinesMovements("'" + task + "'", day, day.AddDays(1)).Rows[0]["normalHours"]);
            var sheet = new DataTable();
            // Builds the grouped table the sheets expect, one row per day, task, sector and
            // employee.
            foreach (var column in new[] { "day", "task", "name", "sector", "employee", "totalNormalHours" })
                sheet.Columns.Add(column);
            sheet.Rows.Add(row["day"], row["code"], row["name"], row["sector"], row["employee"], "03:00");
            // Both sheets are cast to the day sheet type to call addData, so the task sheet must
            // be of that type for the cast to succeed; each must show the employee's name.
            foreach (var report in new DevExpress.XtraReports.UI.XtraReport[] { new XtraReportTaskManagementDaySheet(logic), new XtraReportTaskManagementTaskSheet(logic) })
            {
                ((XtraReportTaskManagementDaySheet)report).addData(sheet, rows, false);
                report.CreateDocument();
                Assert.Contains(employee.Name, report.ExportToHtmlString());
            }
        }

        // Movements on a task (its work code) of the employee on the day: each (hour, type) a movement, typed task start or task stop.
        private static void TaskMovements(Logic logic, EmployeeDto employee, string code, DateTime day, params (double hour, Guid type)[] movements)
        {
            foreach (var (hour, type) in movements)
                logic.Database.GenericRepository.Execute("INSERT INTO Moviments (IdMoviments, IdEmployee, Date, WorkCode, MovimentType, Ignored) VALUES (@id, @e, @d, @code, @type, 0)",
                    new { id = Guid.NewGuid(), e = employee.IdEmployees, d = day.AddHours(hour), code, type });
        }

        /// <summary>
        /// Builds the report's document before the HTML export, since the export works on the
        /// created document.
        /// </summary>
        private static string ReportText(DevExpress.XtraReports.UI.XtraReport report)
        {
            report.CreateDocument();
            return report.ExportToHtmlString();
        }

        /// <summary>
        /// Aliases for the task start and task stop movement types used by TaskMovements.
        /// </summary>
        private static readonly Guid Start = Oids.idMovimentsTypeTaskStart, Stop = Oids.idMovimentsTypeTaskStop;

        /// <summary>Behind the module check, the hours per task and hours by employees reports: a task start to its stop counts, a start left open does not.</summary>
        [Fact]
        public void HoursPerTaskAndByEmployeesCountTheTaskStartsToTheirStopsBehindTheModuleCheck()
        {
            using (var browser = Admin())
                foreach (var page in new[] { "ReportTaskManagement.aspx", "ReportHoursByEmployees.aspx" })
                    Assert.Contains("Module not purchased", browser.Get(page).Html);
            var logic = NewLogic();
            logic.EmployeeDetails = new EmployeeDetailsDto { User = new UserDto { Username = "admin" } };
            var (db, sector, task, machine, employee) = NewSectorWithTask(logic);
            // The task's code is the work code that the raw movements carry.
            string code = db.getTaskManagementById(task).Rows[0]["code"].ToString();
            DateTime day = new DateTime(2026, 8, 3);
            // A start at 08:00, its stop at 10:30, and a second start at 14:00 left without a
            // stop.
            TaskMovements(logic, employee, code, day, (8, Start), (10.5, Stop), (14, Start));
            // The tree node stands for the task by id and code, as the report's selection tree
            // passes it.
            var node = new TreeDto { Id = Guid.Parse(task), Number = code, Type = time.track.utils.Enums.TreeChildType.TaskManagementHierarchy };
            var perTask = logic.ReportsManager.TaskManagement.GetTaskManagementReport(new List<TreeDto> { node }, day, day.GetEndDay(), true);
            // 08:00 to 10:30 gives 150 minutes, shown as "02:30"; the open start at 14:00 adds
            // nothing.
            Assert.Equal((employee.Name, 150, "02:30"), (perTask.Rows.Single().EmployeeName, perTask.Rows[0].Minutes, perTask.Rows[0].Hours));
            // With the last argument false the row carries no employee name.
            Assert.Equal("", logic.ReportsManager.TaskManagement.GetTaskManagementReport(new List<TreeDto> { node }, day, day.GetEndDay(), false).Rows.Single().EmployeeName);
            var tasksReport = new EmplOutServiceTasksXtraReport(logic, "Hours per task");
            // Renders the per-task result, which must show the 02:30.
            tasksReport.AddData(perTask, day, day, "ACME", false);
            Assert.Contains("02:30", ReportText(tasksReport));
            var perEmployee = logic.ReportsManager.TaskManagement.GetEmployeeTaskManagementReport(new List<Guid> { employee.IdEmployees }, day, day.GetEndDay());
            // Per employee the same 150 minutes are grouped under the task code.
            Assert.Equal((code, 150), (perEmployee.Rows.Single().Code, perEmployee.Rows[0].Minutes));
            var employeesReport = new EmplOutServiceXtraReport(logic);
            employeesReport.AddData(perEmployee, day, day, false);
            Assert.Contains(employee.Name, ReportText(employeesReport));
            // An empty employee list yields no rows.
            Assert.Empty(logic.ReportsManager.TaskManagement.GetEmployeeTaskManagementReport(new List<Guid>(), day, day.GetEndDay()).Rows);
        }

        /// <summary>Behind the module check, the hours for non scheduled employees: only the task time of days the employee has no schedule.</summary>
        [Fact]
        public void HoursForNonScheduledEmployeesLeaveOutTheDaysWithAScheduleBehindTheModuleCheck()
        {
            using (var browser = Admin())
                Assert.Contains("Module not purchased", browser.Get("ReportHoursByEmployeesWhitoutSchedule.aspx").Html);
            var logic = NewLogic();
            var (db, sector, task, machine, employee) = NewSectorWithTask(logic);
            string code = db.getTaskManagementById(task).Rows[0]["code"].ToString();
            // An 08:00 to 17:00 schedule built on the minimum date, flagged as a schedule the
            // employee has.
            var schedule = new ScheduleDto { Name = "Day " + code, EmployeeHasSchedule = true, EntryHour = SharedUtils.GetMinimunDate().AddHours(8), ExitHour = SharedUtils.GetMinimunDate().AddHours(17) };
            logic.Database.GenericRepository.Insert(schedule);
            // The schedule is also added to the cached schedules, where the report may look it up.
            logic.AuxiliarTables.Schedules.Add(schedule);
            DateTime day = new DateTime(2026, 8, 10);
            // The schedule is assigned to the employee on the first day only.
            logic.Database.GenericRepository.Insert(new AiScheduleDto { IdEmployee = employee.IdEmployees, IdSchedule = schedule.IdSchedules, Date = day });
            TaskMovements(logic, employee, code, day, (8, Start), (9, Stop));
            // On the next day, with no schedule, the employee works 08:00 to 08:30.
            TaskMovements(logic, employee, code, day.AddDays(1), (8, Start), (8.5, Stop));
            var all = logic.ReportsManager.TaskManagement.GetEmployeeTaskManagementReport(new List<Guid> { employee.IdEmployees }, day, day.AddDays(1).GetEndDay());
            var unscheduled = logic.ReportsManager.TaskManagement.GetEmployeeTaskManagementWithoutScheduleReport(new List<Guid> { employee.IdEmployees }, day, day.AddDays(1).GetEndDay());
            // All days give 60 + 30 = 90 minutes; without schedule only the 30 minutes of the
            // unscheduled day remain.
            Assert.Equal((90, 30), (all.Rows.Single().Minutes, unscheduled.Rows.Single().Minutes));
        }

        /// <summary>Behind the module check, the daily summary: a row a day with the task starts and stops, their hours and tasks, an open start marked as error.</summary>
        [Fact]
        public void DailySummaryGivesTheDaysTaskMovementsBehindTheModuleCheck()
        {
            using (var browser = Admin())
                Assert.Contains("Module not purchased", browser.Get("ReportTaskManagementDayResume.aspx").Html);
            var logic = NewLogic();
            logic.EmployeeDetails = new EmployeeDetailsDto { User = new UserDto { Username = "admin" } };
            var (db, sector, task, machine, employee) = NewSectorWithTask(logic);
            var t = db.getTaskManagementById(task).Rows[0];
            DateTime day = new DateTime(2026, 8, 17);
            // The first day has a closed pair and an open start; the second day has one closed
            // pair outside the asked range.
            TaskMovements(logic, employee, t["code"].ToString(), day, (8, Start), (10.5, Stop), (14, Start));
            TaskMovements(logic, employee, t["code"].ToString(), day.AddDays(1), (8, Start), (9, Stop));
            var result = new DataTable();
            // The range is the single first day, so only one row comes back; result is filled
            // through ref.
            Reporting.logicReportTaskManagementDayResume.ConsultData(logic, "'" + employee.IdEmployees + "'", day, day, ref result);
            var row = result.Rows.Cast<DataRow>().Single();
            // Entry 08:00, exit 10:30 and a second entry at 14:00 give 02:30 effective hours; the
            // unmatched entry sets hasErrors to "1".
            Assert.Equal(("17-08-2026", "08:00", "10:30", "14:00", "02:30", t["code"] + " - " + t["name"], "1", employee.IdEmployees.ToString()),
                (row["date"], row["movEntry1"], row["movExit1"], row["movEntry2"], row["efectiveHours"], row["extraInfo"], row["hasErrors"], row["idEmployees"]));
            var employees = new DataTable();
            // An employees table with only the idEmployee column and no rows is enough for addData
            // here.
            employees.Columns.Add("idEmployee");
            var report = new XtraReportReportTaskManagementDayResume(logic);
            report.addData(employees, result, day, day, "ACME", "Daily summary", false);
            Assert.Contains(t["name"].ToString(), ReportText(report));
        }

        /// <summary>Behind the module check, the hours per employee, department and cost centre: the task time converted by the task's index (manual: times the value; days: a day of value hours), with its cost centre and the total.</summary>
        [Fact]
        public void HoursByDepartmentAndCostCenterConvertTheTimeByTheTaskIndexBehindTheModuleCheck()
        {
            using (var browser = Admin())
                Assert.Contains("Module not purchased", browser.Get("ReportTaskManagementByDepartment.aspx").Html);
            var logic = NewLogic();
            logic.EmployeeDetails = new EmployeeDetailsDto { User = new UserDto { Username = "admin" } };
            var db = logic.DbMethods;
            EmployeeDto employee = NewEmployee(logic);
            string tag = new Random().Next(100000, 999999).ToString(), costCenter = Guid.NewGuid().ToString();
            logic.Database.GenericRepository.Execute("INSERT INTO CostCenter (IdCostCenter, Code, Name) VALUES (@id, @tag, @name)", new { id = Guid.Parse(costCenter), tag, name = "CC " + tag });
            // The manual task has index type 0 and value 1.5, and is tied to the cost centre.
            db.AddOrUpdateTaskManagement("-1", "M" + tag, "Manual " + tag, "", 1, "", "", "", "", 1, 2, 0, 1.5, costCenter, "", "", DateTime.Now, "", "", null, "");
            // The days task has index type 1 and value 8, so a day counts as 8 hours.
            db.AddOrUpdateTaskManagement("-1", "D" + tag, "Days " + tag, "", 1, "", "", "", "", 1, 2, 1, 8, costCenter, "", "", DateTime.Now, "", "", null, "");
            // Searching by the tag finds the task with the cost centre's name.
            Assert.Equal("CC " + tag, db.getAllTaskManagement(tag, false, "", true).Rows[0]["costCenter"]);
            DateTime day = new DateTime(2026, 8, 24);
            // Two hours on the manual task and then one hour on the days task, all on the same
            // day.
            TaskMovements(logic, employee, "M" + tag, day, (8, Start), (10, Stop));
            TaskMovements(logic, employee, "D" + tag, day, (11, Start), (12, Stop));
            // Maps the cost centre id to its name and the quoted list of its task codes, as the
            // report takes them.
            var costCenters = new Dictionary<string, Tuple<string, string>> { [costCenter] = Tuple.Create("CC " + tag, "'M" + tag + "', 'D" + tag + "'") };
            Reporting.logicReportTaskManagementByDepartment.ConsultData(logic, costCenters, new System.Collections.ArrayList(), "'" + employee.IdEmployees + "'", "'M" + tag + "', 'D" + tag + "'",
                day, day, out DataTable result, out DataTable employees, out int total);
            // Manual: 120 minutes × 1.5 = 180; days: 1 hour is one day of 8 hours = 480; both
            // converted and under the cost centre.
            Assert.Equal(new[] { "M" + tag + " 180 True CC " + tag, "D" + tag + " 480 True CC " + tag }, result.Rows.Cast<DataRow>().Select(r => r["code"] + " " + r["efectiveMinutes"] + " " + r["converted"] + " " + r["costCenter"]));
            // The total is 180 + 480 = 660 minutes, for the single employee.
            Assert.Equal((660, employee.Name), (total, employees.Rows.Cast<DataRow>().Single()["name"]));
            var report = new XtraReportTaskManagementByDepartment(logic);
            report.addData(employees, result, total, day, day, "Hours", false);
            // 660 minutes is shown as "11:00" in the rendered report.
            Assert.Contains("11:00", ReportText(report));
            // Reads the HTML export again without rebuilding the document; it must show the days
            // task's name.
            Assert.Contains("Days " + tag, report.ExportToHtmlString());
        }
    }
}
