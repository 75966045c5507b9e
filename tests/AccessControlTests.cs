/*
 * Drives the portal's access-control, device, visitor, sport, task and report pages end to end,
 * and also calls some of the logic layer's data methods directly. Each case seeds rows through the
 * logic layer's repository or raw SQL under names made unique with a fresh Guid or random number,
 * so a Single lookup by name finds only this run's rows. It then opens an ASP.NET page in a
 * logged-in session, posts form fields or postback commands, and checks the returned HTML, the
 * database, or both. The static helpers AccessMovements, CountedPeople and ZoneMovements build the
 * zone, device and movement rows that several reports read. Option, and the regexes used
 * elsewhere, turn a visible label into the index value a list control posts back.
 */
using System;
using time.track.logic;
using time.track.logic.Dtos;
using Xunit;
using System.Linq;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using static time.track.tests.Portal;

namespace time.track.tests
{
    /// <summary>
    /// Membership in the xUnit "portal" collection keeps these cases from running in parallel with
    /// each other. This matters because they share one database and portal, and some of them count
    /// rows before and after an action.
    /// </summary>
    [Collection("portal")]
    public class AccessControlTests
    {
        /// <summary>
        /// Returns the value of the option whose text is `text` inside the select named
        /// ctl00$MainContent$ plus `combo`. This lets a case post the index the page expects
        /// instead of the label. The HTML is cut from that name up to the first closing select tag,
        /// so options of later lists cannot match. A missing name makes IndexOf return -1 and
        /// Substring throw, and an unmatched text gives the empty string. The text is spliced into
        /// the pattern as regex, not as literal text.
        /// </summary>
        static string Option(string html, string combo, string text)
        {
            string select = html.Substring(html.IndexOf("name=\"ctl00$MainContent$" + combo + "\""));
            return Regex.Match(select.Substring(0, select.IndexOf("</select>")), "<option value=\"(\\d+)\"[^>]*>\\s*" + text + "\\s*<").Groups[1].Value;
        }

        [Fact]
        public void DeviceDetailsAddsADeviceOfTheChosenBrandAndModel()
        {
            // Six hex digits of a new Guid keep the device name unique per run, so the Single
            // lookup after saving finds only this device even when earlier runs left rows behind.
            string name = "Door " + Guid.NewGuid().ToString("N").Substring(0, 6);
            using (var browser = Admin().Get("Devices/DeviceDetails.aspx"))
            {
                string zk = Option(browser.Html, "ASPxComboBoxBrand", "ZK");
                // Setting __EVENTTARGET to the brand combo raises its postback, and the page that
                // comes back carries the models of the chosen brand. The model index must be read
                // from that refreshed HTML, so the save has to be a second post.
                browser.Post(("ASPxComboBoxBrand", zk), ("__EVENTTARGET", "ctl00$MainContent$ASPxComboBoxBrand"));
                browser.Post(("ASPxComboBoxBrand", zk), ("ASPxComboBoxModel", Option(browser.Html, "ASPxComboBoxModel", "GRFF210")), ("ASPxTextBoxName", name),
                    ("ASPxTextBoxIP", "10.0.0.9"), ("ASPxTextBoxPort", "4370"), ("ASPxTextBoxNumber", "7"), ("ASPxTextBoxSerialNumber", "SN7"), ("ButtonSave", "Save"));
                Assert.Contains("Device successfully added", browser.Html);
            }
            // The saved device is read back by its unique name. Its brand and model ids must equal
            // the fixed ids in Oids, which shows the page mapped the chosen option indexes to the
            // right rows.
            var device = Portal.NewLogic().Database.GenericRepository.GetAll<DeviceDto>().Single(d => d.Name == name);
            Assert.Equal(Oids.idDevicesTypeBrandZK, device.IdDevicesTypeBrand);
            Assert.Equal(Oids.idDevicesTypeModelGRFF210, device.IdDevicesTypeModel);
            // Reopening the form with idDevice in the query string checks that the edit view
            // preselects the stored model.
            using (var browser = Admin().Get("Devices/DeviceDetails.aspx?idDevice=" + device.IdDevices))
                Assert.Matches("selected=\"selected\">\\s*GRFF210\\s*<", browser.Html);
        }

        [Fact]
        public void DashboardCountPeopleAddsAManualCount()
        {
            var logic = Portal.NewLogic();
            var zone = Guid.NewGuid();
            var device = Guid.NewGuid();
            string name = "People counter " + zone.ToString("N").Substring(0, 6);
            // Zone (capacity 10), device and the AccessZonesDevices row linking them go in as one
            // SQL batch under one shared name. That lets the same name find the zone in the list
            // box and the device in the combo.
            logic.Database.GenericRepository.Execute("INSERT INTO AccessZones (IdAccessZones, Name, Enable, MaxCapacity) VALUES (@zone, @name, 1, 10); INSERT INTO Devices (IdDevices, Name, Enable) VALUES (@device, @name, 1); INSERT INTO AccessZonesDevices (IdAccessZonesDevices, IdAccessZones, IdDevices) VALUES (@link, @zone, @device)", new { zone, device, name, link = Guid.NewGuid() });
            using (var browser = Open("DashboardCountPeople.aspx"))
            {
                // The list box renders each item as an input whose value is its index, followed by
                // its label. The captured digits are the index to post for the zone with this
                // name.
                string zoneIndex = System.Text.RegularExpressions.Regex.Match(browser.Html, "listBox\" value=\"(\\d+)\"[^>]*/> " + name).Groups[1].Value;
                string deviceIndex = System.Text.RegularExpressions.Regex.Match(browser.Html, "<option value=\"(\\d+)\">\\s*" + name).Groups[1].Value;
                // Entering 7 entries and 2 exits for the linked device should leave 5 people.
                browser.Post(("listBox", zoneIndex), ("ASPxComboBoxDevice", deviceIndex), ("ASPxSpinEditnumberEntries", "7"), ("ASPxSpinEditnumberExits", "2"), ("ASPxButtonManualValues", "Add"));
                Assert.Contains("Successfully added", browser.Html);
                // The 5 from 7 minus 2 is expected in the page padded to six digits, as 000005.
                Assert.Contains(">000005<", browser.Html);
            }
        }

        [Fact]
        public void AlarmDetailsAddsABuzzer()
        {
            using (var browser = Admin())
            {
                // Get returns the session, so the page load and the post of the name with the Save
                // button chain in one expression.
                browser.Get("Configurations/AlarmDetails.aspx").Post(("ASPxTextBoxName", "Bell added"), ("ButtonSave", "Save"));
                Assert.Contains("Buzzer added successfully", browser.Html);
                // A fresh logic instance reads the alarms from the database, so the check does not
                // depend on anything the page shows.
                Assert.Contains(Portal.NewLogic().Database.GetAllAlarmDto(), a => a.Name == "Bell added");
            }
        }

        [Fact]
        public void AlarmListDeletesABuzzer()
        {
            string name = "Bell " + Guid.NewGuid().ToString("N").Substring(0, 6);
            // The alarm is stored directly with the current time, so the list page has a row to
            // delete without going through the details form.
            Portal.NewLogic().Database.AddAlarmDto(new AlarmDto { Name = name, TimeDateTime = DateTime.Now, Date = DateTime.Today });
            using (var browser = Admin())
            {
                browser.Get("Configurations/AlarmList.aspx");
                // Captures the number after DELETE| in the row that holds this alarm's name. The
                // tempered token (?:(?!</tr>).)*? stops the match from crossing a closing tr, so
                // the number and the name come from the same table row. Singleline lets the dot
                // cross line breaks, and &#39; is the HTML-encoded apostrophe that follows the
                // number.
                string row = Regex.Match(browser.Html, "DELETE\\|(\\d+)&#39;(?:(?!</tr>).)*?" + name, RegexOptions.Singleline).Groups[1].Value;
                // Posting the grid as event target with DELETE|row replays the command its delete
                // button sends for that row index.
                browser.Post(("__EVENTTARGET", "ctl00$MainContent$ASPxGridView1"), ("__EVENTARGUMENT", "DELETE|" + row));
                Assert.Contains("Alarm successfully deleted", browser.Html);
                // The unique name no longer appearing shows the row was removed from the list, not
                // just that a message was printed.
                Assert.DoesNotContain(name, browser.Html);
            }
        }

        // Behind the sport check: SportClassDetails saves a class, SportClassList lists, updates and deletes it.
        [Fact]
        public void SportClassIsSavedListedUpdatedAndDeleted()
        {
            var database = Portal.NewLogic().Database;
            // Takes the first zone returned by GetAllAccessZoneDto(true). If there is none, a new
            // Guid is used as the zone id.
            var zone = database.GetAllAccessZoneDto(true).FirstOrDefault()?.IdAccessZones ?? Guid.NewGuid();
            var sport = new SportClassDto { Name = "Sport class " + Guid.NewGuid().ToString("N"), Code = "C30", Enable = true, IdAccessZones = zone, DaysWeek = "1;3", MaxUsers = 12, Start = new DateTime(2000, 1, 1, 9, 0, 0), Stop = new DateTime(2000, 1, 1, 10, 0, 0) };
            Assert.True(database.AddSportClassDto(sport));
            var stored = database.GetAllSportClassDto(false).Single(c => c.Name == sport.Name);
            // DaysWeek holds day numbers separated by semicolons, and it must come back exactly as
            // it was stored.
            Assert.Equal("1;3", stored.DaysWeek);
            stored.Enable = false;
            Assert.True(database.UpdateSportClassDto(stored));
            // Once Enable is false, the class must drop out of GetAllSportClassDto(true). This
            // shows that the true argument leaves disabled classes out.
            Assert.DoesNotContain(database.GetAllSportClassDto(true), c => c.Name == sport.Name);
            database.DeleteSportClassDto(stored.IdSportClasses);
            // The unfiltered list, called with false, no longer holding the class shows that the
            // delete removed the row instead of only disabling it.
            Assert.DoesNotContain(database.GetAllSportClassDto(false), c => c.Name == sport.Name);
        }

        // Behind the sport check: SportTeamClassDetails saves a team with a line of classes per weekday, SportTeamClassList lists it.
        [Fact]
        public void SportTeamClassIsSavedWithItsWeekOfClasses()
        {
            var database = Portal.NewLogic().Database;
            var sport = new SportClassDto { Name = "Sport class " + Guid.NewGuid().ToString("N"), Enable = true, Start = DateTime.Today, Stop = DateTime.Today };
            // The class is only a target for the team's weekday columns, so the result of adding
            // it is not checked.
            database.AddSportClassDto(sport);
            var team = new SportTeamClassDto { Name = "Sport team " + Guid.NewGuid().ToString("N"), Code = "T30", Enable = true };
            Assert.True(database.AddSportTeamClassDto(team));
            // A team line has one column per weekday, each holding a class id or nothing. Here
            // only Monday and Thursday point at the class.
            Assert.True(database.AddSportTeamClassSportClassDto(new SportTeamClassSportClassDto { IdSportTeamClasses = team.IdSportTeamClasses, Mon = sport.IdSportClasses, Thu = sport.IdSportClasses }));
            Assert.Contains(database.GetAllSportTeamClassDto(true), t => t.Name == team.Name);
            // Single requires exactly one line for the new team. Tuesday was never set, so it must
            // read back as null rather than as an empty Guid.
            var line = database.GetSportTeamClassSportClassListDtoBySportTeamClass(team.IdSportTeamClasses).Single();
            Assert.Equal(sport.IdSportClasses, line.Mon);
            Assert.Null(line.Tue);
        }

        // Behind the task management check: MachinesDetails adds a machine, MachinesList lists and disables it.
        [Fact]
        public void MachineIsSavedListedAndDisabled()
        {
            var db = Portal.NewLogic().DbMethods;
            string code = "M" + Guid.NewGuid().ToString("N").Substring(0, 8);
            // Passing "-1" as the id makes the call add a new machine, and the new id comes back
            // as a string. The price goes in as the text "12,5", with a comma as the decimal mark.
            string id = db.AddOrUpdateMachines("-1", code, "Machine saved", "12,5", 1, "Dev", "777", "SN30", "", null, true);
            // The stored price must be 12.5, so "12,5" was read with the comma as the decimal
            // separator, not turned into 125 or rejected.
            Assert.Equal(12.5m, Convert.ToDecimal(db.getMachineById(id).Rows[0]["price"]));
            // The delete returns 0, yet the row is still found afterwards with active = 0. The
            // machine is deactivated rather than removed.
            Assert.Equal(0, db.deleteMachine(id, 0));
            // DataTable.Select filters the rows already returned with an expression on the code
            // column, and Single requires exactly one match.
            var row = db.getAllMachines().Select("code = '" + code + "'").Single();
            Assert.Equal("0", row["active"].ToString());
        }

        // Behind the task management check: SectorsDetails saves a sector with a machine and a sector it depends on, Sectors disables it.
        [Fact]
        public void SectorIsSavedWithItsMachineAndDependency()
        {
            var db = Portal.NewLogic().DbMethods;
            // A six-digit random number serves as the main sector's number and the machine's code
            // suffix. Number + 1 goes to the dependent sector.
            int number = new Random().Next(100000, 999999);
            string machine = db.AddOrUpdateMachines("-1", "S" + number, "Sector machine", "1", 1, "", "", "", "", null, false);
            string main = db.AddOrUpdateSectors("-1", number, "Main sector", true, false, "SM");
            string sector = db.AddOrUpdateSectors("-1", number + 1, "Dependent sector", true, true, "S30");
            db.AddSectorsMachines(sector, machine);
            // AddSectorsDependent(main, sector) records that `sector` depends on `main`, and
            // GetSectorsDependent(sector) must then return main as idSectorsMain.
            db.AddSectorsDependent(main, sector);
            // GetSectors is called with an empty id and a number here, and further down with an id
            // and -1. Each call looks the sector up by whichever of the two is given.
            Assert.Equal("Dependent sector", db.GetSectors("", number + 1).Rows[0]["name"]);
            Assert.Equal(Guid.Parse(machine), db.GetSectorsMachines(sector).Rows[0]["idMachines"]);
            Assert.Equal(Guid.Parse(main), db.GetSectorsDependent(sector).Rows[0]["idSectorsMain"]);
            // The machine already linked to the dependent sector must not be among those that
            // GetMachinesNotInSectors returns for the main sector.
            Assert.DoesNotContain(db.GetMachinesNotInSectors(main).Rows.Cast<System.Data.DataRow>(), r => r["idMachines"].ToString() == machine);
            // Disabling the sector reports one affected row, and reading it back by id shows
            // active as false.
            Assert.Equal(1, db.UpdateSectorsActiveState(sector, false));
            Assert.Equal(false, db.GetSectors(sector, -1).Rows[0]["active"]);
        }

        // Behind the task management check: TaskManagementList lists the tasks and disables one.
        [Fact]
        public void TaskManagementListDisablesATask()
        {
            var db = Portal.NewLogic().DbMethods;
            // A random six-digit number used as the task code keeps the lookups below limited to
            // this task.
            string code = new Random().Next(100000, 999999).ToString();
            db.AddOrUpdateTaskManagement("-1", code, "Task disabled", "", 1, code, "", "", "", 0, 0, 0, 0, "", "Task disabled", "", DateTime.Today, "", "", null, "");
            // The new task's id is not returned by the add, so it is read from the first row of
            // the lookup by code.
            string id = db.getAllTaskManagement(code, false, "", true).Rows[0]["idTaskManagement"].ToString();
            // The delete returns 0. Afterwards the lookup with the second argument false finds no
            // row, while the one with true still finds exactly one, so the task is kept but
            // disabled.
            Assert.Equal(0, db.deleteTaskManagement(id, 0));
            Assert.Empty(db.getAllTaskManagement(code, false, "", true).Rows);
            Assert.Single(db.getAllTaskManagement(code, true, "", true).Rows);
        }

        [Fact]
        public void VisitorsDeviceSyncAsksForADeviceBeforeSending()
        {
            using (var browser = new WebSession())
            {
                // LogIn returns the session, so logging in as admin and opening the sync page
                // chain.
                browser.LogIn("admin", "admin").Get("AccessControl/VisitorsDeviceSync.aspx");
                Assert.Contains("Send to terminals", browser.Html);
                // Posting the Synchronize button with no device chosen must be refused with the
                // "select a device" message rather than sent.
                browser.Post(("Button1", "Synchronize"));
                Assert.Contains("You must select a device", browser.Html);
            }
        }

        [Fact]
        public void AccessSchedulesListAddsAScheduleRow()
        {
            // The grid's unique id is the event target that its NEW and UPDATE commands are posted
            // against.
            const string Grid = "ctl00$MainContent$ASPxGridView1";
            using (var browser = new WebSession())
            {
                browser.LogIn("admin", "admin").Get("AccessControl/AccessSchedulesList.aspx");
                // NEW opens the grid's new-row editor. The UPDATE post then submits that editor's
                // fields, so the two posts must come in this order.
                browser.Post(("__EVENTTARGET", Grid), ("__EVENTARGUMENT", "NEW"));
                // The editor inputs $ed1, $ed2, $ed4 and $ed5 receive the code AS6, the name, and
                // the times 08:00 and 12:00.
                browser.Post(("__EVENTTARGET", Grid), ("__EVENTARGUMENT", "UPDATE"), ("$ed1", "AS6"), ("$ed2", "Schedule added"), ("$ed4", "08:00"), ("$ed5", "12:00"));
                Assert.Contains("Schedule added", browser.Html);
                Assert.Contains("12:00", browser.Html);
            }
        }

        [Fact]
        public void AccessZoneDetailsSavesAZoneTheListShows()
        {
            using (var browser = new WebSession())
            {
                browser.LogIn("admin", "admin").Get("AccessControl/AccessZoneDetails.aspx");
                // Name, code and a capacity of 12 go in one post together with the Save button.
                browser.Post(("ASPxTextBoxName", "Zone saved"), ("ASPxTextBoxCode", "ZS"), ("ASPxSpinEditMaxCapacity", "12"), ("ButtonSave", "Save"));
                Assert.Contains("Successfully added", browser.Html);
                // The list page is loaded separately, so finding the name there shows the zone was
                // stored and not only echoed by the form.
                browser.Get("AccessControl/AccessZoneList.aspx");
                Assert.Contains("Zone saved", browser.Html);
            }
        }

        [Fact]
        public void AccessZoneDetailsUntickingADeviceDropsItsLink()
        {
            var logic = Portal.NewLogic();
            var zone = new AccessZoneDto { Name = "Zone " + Guid.NewGuid().ToString("N") };
            var device = new DeviceDto { Name = "Door " + Guid.NewGuid().ToString("N"), Enable = true };
            // The zone and the device are stored first, and the link joining them is added after,
            // from their ids.
            logic.Database.AddAccessZoneDto(zone);
            logic.Database.GenericRepository.Insert(device);
            logic.Database.AddAccessZoneDeviceDto(new AccessZoneDeviceDto { IdAccessZones = zone.IdAccessZones, IdDevices = device.IdDevices });
            using (var browser = new WebSession())
            {
                // Posting listBoxDevices with a null value leaves no device ticked, so saving must
                // drop the existing link.
                browser.LogIn("admin", "admin").Get("AccessControl/AccessZoneDetails.aspx?id=" + zone.IdAccessZones).Post(("listBoxDevices", null), ("ButtonSave", "Save"));
                Assert.Contains("Update successfully", browser.Html);
            }
            // The link row is gone, while the zone itself remains. Unticking removes only the
            // association.
            Assert.Empty(logic.Database.GetAccessZoneDeviceListDtoByAccessZone(zone.IdAccessZones));
            Assert.NotNull(logic.Database.GetAccessZoneDto(zone.IdAccessZones));
        }

        [Fact]
        public void ReturnCardOfAccessControlReturnsTheVisitorsCard()
        {
            var database = Portal.NewLogic().Database;
            var requisition = new VisitorCardRequisitionDto { CardNumber = "CARD-RETURN" };
            // The card requisition is inserted first so that its id can be put on the visitor.
            database.GenericRepository.Insert(requisition);
            database.GenericRepository.Insert(new VisitorDto { Name = "Visitor returning", Number = 6606, Active = true, IdVisitorCardRequisition = requisition.IdVisitorCardRequisition });
            using (var browser = new WebSession())
            {
                browser.LogIn("admin", "admin").Get("time/track/portal/LogosPortal/ReturnCard.aspx?option=3");
                // Consult looks the visitor up by card number and must show the visitor's number,
                // 6606. Return acts on that looked-up visitor, so it comes second.
                browser.Post(("ASPxTextBoxCardNumber", "CARD-RETURN"), ("ASPxButtonConsult", "Consult"));
                Assert.Contains("6606", browser.Html);
                browser.Post(("ASPxButtonReturn", "Return"));
                Assert.Contains("Return completed successfully", browser.Html);
            }
            // The requisition's ReturnDate being set in the database is what the Return button is
            // expected to record.
            Assert.NotNull(database.GetVisitorCardRequisitionDto(requisition.IdVisitorCardRequisition).ReturnDate);
        }

        [Fact]
        public void VisitorListOfAccessControlDeactivatesAVisitor()
        {
            var database = Portal.NewLogic().Database;
            database.GenericRepository.Insert(new VisitorDto { Name = "Visitor listed", Number = 6607, Active = true });
            using (var browser = new WebSession())
            {
                browser.LogIn("admin", "admin").Get("VisitorList.aspx?option=3");
                // Splitting the HTML on "<tr" and skipping the text before the first row and the
                // header row leaves one chunk per data row. FindIndex then yields the zero-based
                // grid row index. For example, chunks [before, header, r0, r1] with the visitor in
                // r1 give 1.
                int row = browser.Html.Split(new[] { "<tr" }, System.StringSplitOptions.None).Skip(2).ToList().FindIndex(r => r.Contains("Visitor listed"));
                // The CUSTOM command names the server-side disable button and the row index found
                // above, as the grid's custom button would post it.
                browser.Post(("__EVENTTARGET", "ctl00$MainContent$ASPxGridView1"), ("__EVENTARGUMENT", "CUSTOM|processOnServerCustomButtonDisable|" + row));
                Assert.Contains("Visitor deactivated", browser.Html);
                // The deactivated visitor vanishing from the list shows the page lists only active
                // visitors after the action.
                Assert.DoesNotContain("Visitor listed", browser.Html);
            }
        }

        [Fact]
        public void AssignGroupPutsTheSelectedEmployeeInTheGroup()
        {
            var logic = Portal.NewLogic();
            var group = new GroupDto { Code = "G6", Name = "Group assigned " + Guid.NewGuid().ToString("N") };
            logic.Database.GenericRepository.Insert(group);
            // The employee gets the shared department from Oids and an explicit id, which is
            // posted later as the grid's selected key.
            var employee = new EmployeeDto { IdEmployees = Guid.NewGuid(), Name = "0 Grouped employee", Enable = true, IdDepartment = Oids.idDepartment, TypeOfApproval = 0, RhEmployeeNumber = "66" };
            logic.Database.GenericRepository.Insert(employee);
            using (var browser = new WebSession())
            {
                browser.LogIn("admin", "admin").Get("AccessControl/AssignGroupToEmployeesVisitors.aspx");
                Assert.Contains(employee.Name, browser.Html);
                string option = Regex.Match(browser.Html, "<option value=\"(\\d+)\">\\s*" + group.Name).Groups[1].Value;
                // ASPxGridView1$sel carries the selected row's key, here the employee's id. The
                // combo carries the group's option index.
                browser.Post(("ASPxGridView1$sel", employee.IdEmployees.ToString()), ("ASPxComboBoxGroup", option), ("ButtonSave", "Save"));
                Assert.Contains("Group successfully added", browser.Html);
            }
            // The stored link for the employee must point at the new group, and Single requires
            // that there is exactly one.
            Assert.Equal(group.IdGroups, logic.Database.GetGroupEmployeeListDto(new List<Guid> { employee.IdEmployees }).Single().IdGroups);
        }

        // Behind the visitors/sport check (option 1 or 2): AssignGroupToEmployeesVisitors puts the chosen visitor in a group, then moves him to another.
        [Fact]
        public void AssignGroupPutsTheVisitorInTheGroupAndMovesHim()
        {
            var database = Portal.NewLogic().Database;
            GroupDto first = new GroupDto { Code = "G30", Name = "Group first " + Guid.NewGuid().ToString("N") }, second = new GroupDto { Code = "G31", Name = "Group second " + Guid.NewGuid().ToString("N") };
            database.GenericRepository.Insert(first);
            database.GenericRepository.Insert(second);
            var visitor = new VisitorDto { Name = "Visitor grouped " + Guid.NewGuid().ToString("N"), Number = 3030, Active = true };
            database.GenericRepository.Insert(visitor);
            // The inserted active visitor must appear in GetAllVisitorDto(true) before any group
            // is assigned.
            Assert.Contains(database.GetAllVisitorDto(true), v => v.Name == visitor.Name);
            var ids = new List<Guid> { visitor.IdVisitors };
            Assert.True(database.AddGroupVisitorDto(new GroupVisitorDto { IdVisitors = visitor.IdVisitors, IdGroups = first.IdGroups }));
            var link = database.GetGroupVisitorListDto(ids).Single();
            // The same link row is changed to the second group and updated. Single afterwards
            // shows the visitor was moved, not given a second link.
            link.IdGroups = second.IdGroups;
            Assert.True(database.UpdateGroupVisitorDto(link));
            Assert.Equal(second.IdGroups, database.GetGroupVisitorListDto(ids).Single().IdGroups);
        }

        /// <summary>Sends an employee to a device, then finds and deletes the queued command on the comms page.</summary>
        [Fact]
        public void EmployeesDeviceSyncQueuesACommandThatCommsListsAndDeletes()
        {
            var logic = Portal.NewLogic();
            var device = new DeviceDto { IdDevices = Guid.NewGuid(), Name = "Device " + Guid.NewGuid().ToString("N"), Enable = true };
            var employee = new EmployeeDto { IdEmployees = Guid.NewGuid(), Name = "Employee synced", Number = 7007, Enable = true, IdDepartment = Oids.idDepartment };
            logic.Database.GenericRepository.Insert(device);
            logic.Database.GenericRepository.Insert(employee);
            using (var browser = new WebSession())
            {
                browser.LogIn("admin", "admin").Get("Devices/EmployeesDeviceSync.aspx");
                // The device's index in the page's list box is read from the input that precedes
                // its name.
                var index = Regex.Match(browser.Html, "value=\"(\\d+)\" /> " + device.Name).Groups[1].Value;
                // Device index, selected employee id and the Sync button go in one post, which
                // queues the employee for that device.
                browser.Post(("ASPxDropDownEdit1$listBox", index), ("ASPxGridView1$sel", employee.IdEmployees.ToString()), ("Button1", "Sync"));
                Assert.Contains("Process finished", browser.Html);

                // The comms page is asked about the same device index. This assumes it orders its
                // device list the same way as the sync page.
                browser.Get("Devices/EmployeesDeviceComms.aspx").Post(("ASPxDropDownEdit1$listBox", index), ("ButtonImport", "Consult"));
                // The queued command is recognised by the employee number 7007 followed by a "|"
                // in the listed text.
                Assert.Contains("7007|", browser.Html);
                // Takes the selection key of the first row in the comms grid and posts it back
                // with the delete button.
                var command = Regex.Match(browser.Html, "ASPxGridView1\\$sel\" value=\"([^\"]+)\"").Groups[1].Value;
                browser.Post(("ASPxGridView1$sel", command), ("ASPxButtonDeleteSelected", "Delete"));
                Assert.DoesNotContain("7007|", browser.Html);
            }
        }

        [Fact]
        public void DeviceListShowsTheDevicesDeviceDetailsReturnsTo()
        {
            var device = new DeviceDto { IdDevices = Guid.NewGuid(), Name = "Listed device " + Guid.NewGuid().ToString("N"), Number = 22, Enable = true };
            Portal.NewLogic().Database.GenericRepository.Insert(device);
            using (var browser = Admin())
            {
                // Return on an empty details form must navigate to DeviceList.aspx, which Address
                // shows.
                browser.Get("Devices/DeviceDetails.aspx").Post(("ButtonBack", "Return"));
                Assert.EndsWith("/Devices/DeviceList.aspx", browser.Address.AbsolutePath);
                // The list renders each device as a link to DeviceDetails.aspx with its id, whose
                // text is the device name.
                Assert.Contains("DeviceDetails.aspx?idDevice=" + device.IdDevices + "'>" + device.Name + "</a>", browser.Html);
            }
        }

        [Fact]
        public void AuthenticationPathDetailsSavesAPathTheListShows()
        {
            var database = Portal.NewLogic().Database;
            // The row count before the action is taken, so the checks depend only on the one path
            // this case adds.
            int before = database.GetAllAuthenticationPathDto().Count;
            using (var browser = Admin())
            {
                browser.Get("Devices/AuthenticationPathList.aspx").Post(("ButtonNew", "New"));
                // New followed by Save with no fields filled stores a path. The page answers with
                // a script that sends the browser back to the list.
                browser.Post(("ButtonSave", "Save"));
                Assert.Contains("window.location = 'AuthenticationPathList.aspx'", browser.Html);
                // Each listed path carries a DELETE| command, so counting them stands for counting
                // the list's rows.
                Assert.Equal(before + 1, Regex.Matches(browser.Get("Devices/AuthenticationPathList.aspx").Html, "DELETE\\|").Count);
            }
            Assert.Equal(before + 1, database.GetAllAuthenticationPathDto().Count);
        }

        [Fact]
        public void AccessSchedulesListSaysTheDailySchedulesWereDeleted()
        {
            var schedule = new AccessScheduleDto { IdAccessSchedules = Guid.NewGuid(), Code = "DEL", Name = "Deleted access " + Guid.NewGuid().ToString("N"), Enable = true };
            Portal.NewLogic().Database.GenericRepository.Insert(schedule);
            using (var browser = Admin().Get("AccessControl/AccessSchedulesList.aspx"))
            {
                // The schedule is selected by its key in the grid's selection field before the
                // delete button is posted.
                browser.Post(("ASPxGridView1$sel", schedule.IdAccessSchedules.ToString()), ("ASPxButtonDelete", "Delete"));
                Assert.Contains("Daily schedule deleted successfully", browser.Html);
                Assert.DoesNotContain(schedule.Name, browser.Html);
            }
        }

        /// <summary>An employee, a device in a new access zone of capacity 10, and the employee's access movements on that device at the given times.</summary>
        static (EmployeeDto employee, Guid device, Guid zone, string name) AccessMovements(Logic logic, params DateTime[] dates)
        {
            // Every call makes a new employee, a new zone of capacity 10 and a new access device
            // linked to it, all from a fresh Guid.
            var employee = NewEmployee(logic);
            Guid zone = Guid.NewGuid(), device = Guid.NewGuid();
            string name = "Zz door " + zone.ToString("N").Substring(0, 8);
            // Zone and device share one name, so a report can find either by that name.
            // IsAccessDevice marks the device as one the access reports read.
            logic.Database.GenericRepository.Execute("INSERT INTO AccessZones (IdAccessZones, Name, Enable, MaxCapacity) VALUES (@zone, @name, 1, 10); INSERT INTO Devices (IdDevices, Name, Enable, IsAccessDevice) VALUES (@device, @name, 1, 1); INSERT INTO AccessZonesDevices (IdAccessZonesDevices, IdAccessZones, IdDevices) VALUES (@link, @zone, @device)", new { zone, device, name, link = Guid.NewGuid() });
            // Each given time becomes an access movement of the employee on the device. With no
            // times the zone and device are created empty.
            foreach (var date in dates)
                logic.Database.GenericRepository.Execute("INSERT INTO Moviments (IdMoviments, IdEmployee, Date, Device, IsAccessMoviment) VALUES (@id, @e, @date, @device, 1)", new { id = Guid.NewGuid(), e = employee.IdEmployees, date, device });
            return (employee, device, zone, name);
        }

        [Fact]
        public void ReportAccessMovementsListsTheMovementsWithTheirZone()
        {
            // One movement falls inside the report window and one after its end.
            var (employee, _, _, name) = AccessMovements(Portal.NewLogic(), new DateTime(2026, 3, 4, 8, 15, 0), new DateTime(2026, 3, 9, 8, 0, 0));
            using (var browser = Open("ReportAccessMovements.aspx"))
            {
                browser.Post(("TreeDeps$sel", employee.IdEmployees.ToString()), ("ASPxDateEditStartDate", "2026-03-01"), ("ASPxDateEditEndDate", "2026-03-05"), ("ASPxButtonReport", "See report"));
                Assert.Contains(">" + employee.Name + "<", browser.Html);
                // The page prints the in-window movement as day-month-year with seconds.
                Assert.Contains("04-03-2026 08:15:00", browser.Html);
                // Zone and device carry the same name, so the two expected matches may come from
                // either column.
                Assert.Equal(2, Regex.Matches(browser.Html, ">" + name + "<").Count);
                // The later movement outside the window must be left out.
                Assert.DoesNotContain("09-03-2026", browser.Html);
            }
        }

        [Fact]
        public void ReportAccessEvacuationListsWhoseLastMovementIsOnTheDevice()
        {
            var logic = Portal.NewLogic();
            // The inside employee's last movement, 30 minutes ago, is on the first device.
            var (inside, device, _, name) = AccessMovements(logic, DateTime.Now.AddMinutes(-30));
            var (left, _, _, _) = AccessMovements(logic, DateTime.Now.AddMinutes(-20));
            // The leaving employee also gets a movement on the first device 40 minutes ago. That
            // is earlier than the 20-minute movement on the leaving employee's own device, so the
            // last movement is not on the first device.
            logic.Database.GenericRepository.Execute("INSERT INTO Moviments (IdMoviments, IdEmployee, Date, Device, IsAccessMoviment) VALUES (@id, @e, @date, @device, 1)", new { id = Guid.NewGuid(), e = left.IdEmployees, date = DateTime.Now.AddMinutes(-40), device });
            using (var browser = Open("ReportAccessEvacuation.aspx"))
            {
                string index = Regex.Match(browser.Html, "listBox\" value=\"(\\d+)\"[^>]*/> " + name).Groups[1].Value;
                browser.Post(("TreeDeps$sel", inside.IdEmployees.ToString()), ("ASPxButtonReport", "See report"));
                // A report asked for without any device chosen is refused.
                Assert.Contains("You must select a device", browser.Html);
                browser.Post(("TreeDeps$sel", left.IdEmployees.ToString()), ("listBox", index), ("ASPxButtonReport", "See report"));
                // For the first device, the leaving employee yields no rows because that
                // employee's last movement is elsewhere.
                Assert.Contains("There arent data", browser.Html);
                browser.Post(("TreeDeps$sel", inside.IdEmployees.ToString()), ("listBox", index), ("ASPxButtonReport", "See report"));
                // The inside employee, whose last movement is on the chosen device, is listed.
                Assert.Contains(">" + inside.Name + "<", browser.Html);
            }
        }

        [Fact]
        public void ReportAccessDeviceMovementsListsTheDevicesMovements()
        {
            // Two movements fall inside the window, at 8:15 and 17:45, and a third falls after it.
            var (employee, _, _, name) = AccessMovements(Portal.NewLogic(), new DateTime(2026, 3, 4, 8, 15, 0), new DateTime(2026, 3, 4, 17, 45, 0), new DateTime(2026, 3, 9, 8, 0, 0));
            using (var browser = Open("ReportAccessDeviceMovements.aspx"))
            {
                string index = Regex.Match(browser.Html, "listBox\" value=\"(\\d+)\"[^>]*/> " + name).Groups[1].Value;
                browser.Post(("listBox", index), ("ASPxDateEditStartDate", "2026-03-01"), ("ASPxDateEditEndDate", "2026-03-05"), ("ASPxButtonReport", "See report"));
                // The employee's name appears once per in-window movement, so twice.
                Assert.Equal(2, Regex.Matches(browser.Html, ">" + employee.Name + "<").Count);
                Assert.Contains("04-03-2026 17:45:00", browser.Html);
                Assert.DoesNotContain("09-03-2026", browser.Html);
            }
        }

        [Fact]
        public void ReportAccessDeviceHourCountsTheAccessesOfEachHour()
        {
            // Three movements on one day: two in hour 8 (8:15 and 8:45) and one in hour 17
            // (17:05).
            var (_, _, _, name) = AccessMovements(Portal.NewLogic(), new DateTime(2026, 3, 4, 8, 15, 0), new DateTime(2026, 3, 4, 8, 45, 0), new DateTime(2026, 3, 4, 17, 5, 0));
            using (var browser = Open("ReportAccessDeviceHour.aspx"))
            {
                string index = Regex.Match(browser.Html, "listBox\" value=\"(\\d+)\"[^>]*/> " + name).Groups[1].Value;
                browser.Post(("listBox", index), ("ASPxDateEditStartDate", "2026-03-01"), ("ASPxDateEditEndDate", "2026-03-05"), ("ASPxRadioButtonList", "2"), ("ASPxButtonReport", "See report"));
                // With radio option 2 this window yields the no-data message.
                Assert.Contains("There arent data", browser.Html);
                browser.Post(("listBox", index), ("ASPxRadioButtonList", "1"), ("ASPxButtonReport", "See report"));
                // With option 1 the row for the day holds 24 hourly cells and a total. There are
                // eight zeros for hours 0–7, then 2 for hour 8, eight zeros for 9–16, 1 for hour
                // 17, six zeros for 18–23, and finally the total 3.
                Assert.Matches(">" + name + "<.*?>04-03-2026<(.*?>0<){8}.*?>2<(.*?>0<){8}.*?>1<(.*?>0<){6}.*?>3<", browser.Html);
            }
        }

        [Fact]
        public void ReportDeviceMovimentsListsTheMovementsOfTheDevice()
        {
            var (employee, _, _, name) = AccessMovements(Portal.NewLogic(), new DateTime(2026, 3, 4, 8, 15, 0), new DateTime(2026, 3, 9, 8, 0, 0));
            using (var browser = Open("time/track/ReportDeviceMoviments.aspx"))
            {
                string index = Regex.Match(browser.Html, "listBox\" value=\"(\\d+)\"[^>]*/> " + name).Groups[1].Value;
                browser.Post(("ASPxDateEdit1", "2026-03-01"), ("ASPxDateEdit2", "2026-03-05"), ("ASPxButtonReport", "Generate"));
                Assert.Contains("You must select a device", browser.Html);
                browser.Post(("listBox", index), ("ASPxButtonReport", "Generate"));
                Assert.Matches(">" + name + "<.*?>" + employee.Name + "<.*?>04-03-2026 08:15:00<", browser.Html);
                Assert.DoesNotContain("09-03-2026", browser.Html);
            }
        }

        /// <summary>A zone's device with the people it counted today (its counters run up through the day): 3 and 2 entries at 8h, 4 entries and 1 exit at 17h.</summary>
        static (Guid zone, string name) CountedPeople(Logic logic)
        {
            // AccessMovements with no times gives a zone and device with no movements, so only the
            // manual counts below feed the reports.
            var (_, device, zone, name) = AccessMovements(logic);
            // The counters are running totals. At hour 8.1 (8:06) they read 3 entries, at 8.7
            // (8:42) 5, and at 17.0 they read 9 entries and 1 exit.
            foreach (var (hour, entries, exits) in new[] { (8.1, 3, 0), (8.7, 5, 0), (17.0, 9, 1) })
                logic.Database.AddCountPeopleManualValueDto(new CountPeopleManualValueDto { IdCountPeopleManualValues = Guid.NewGuid(), IdDevices = device, Date = DateTime.Today.AddHours(hour), NumberEntries = entries, NumberExits = exits });
            return (zone, name);
        }

        [Fact]
        public void ReportCountPeopleCountsTheEntriesOfEachHour()
        {
            var (_, name) = CountedPeople(Portal.NewLogic());
            using (var browser = Open("time/track/ReportCountPeople.aspx"))
            {
                string index = Regex.Match(browser.Html, "listBox\" value=\"(\\d+)\"[^>]*/> " + name).Groups[1].Value;
                browser.Post(("listBox", index), ("ASPxButtonReport", "Generate"));
                // Hourly entries come from the rise in the running counter: 5 for hour 8 (3, then
                // 2 more) and 9 − 5 = 4 for hour 17. Eight zeros come before 5, eight between, six
                // after, and the total is 9.
                Assert.Matches(">" + name + "<(.*?>0<){8}.*?>5<(.*?>0<){8}.*?>4<(.*?>0<){6}.*?>9<", browser.Html);
            }
        }

        [Fact]
        public void ReportCountPeopleByAccessZoneCountsTheExitsOfTheZonesDays()
        {
            var (zone, name) = CountedPeople(Portal.NewLogic());
            using (var browser = Open("time/track/ReportCountPeopleByAccessZone.aspx"))
            {
                string index = Regex.Match(browser.Html, "<option value=\"(\\d+)\">\\s*" + name).Groups[1].Value;
                browser.Post(("ASPxComboBoxAccessZones", index), ("ASPxRadioButtonList", "1"), ("ASPxButtonReport", "Generate"));
                // Exits only rise at 17:00, so 17 zeros for hours 0–16 precede the 1, six zeros
                // follow, and the total is 1.
                Assert.Matches(">" + name + "<(.*?>0<){17}.*?>1<(.*?>0<){6}.*?>1<", browser.Html);
            }
        }

        [Fact]
        public void ReportAccessZonesCapacityShowsThePeopleInsideTheZone()
        {
            var (_, name) = CountedPeople(Portal.NewLogic());
            using (var browser = Open("time/track/ReportAccessZonesCapacity.aspx"))
            {
                browser.Post(("ASPxButtonReport", "Generate"));
                // Generating without a zone gives the page's message that a zone must be chosen.
                Assert.Contains("Tem de escolher uma zona", browser.Html);
                string index = Regex.Match(browser.Html, "<option value=\"(\\d+)\">\\s*" + name).Groups[1].Value;
                browser.Post(("ASPxComboBoxAccessZones", index), ("ASPxButtonReport", "Generate"));
                // The readings at 8:06 and 8:42 are listed against capacity 10 as Free. The second
                // shows 8, which equals the 3 and 5 entries of those two readings added together.
                Assert.Matches(">" + name + "<.*?08:06:00<.*?08:42:00<.*?>3<.*?>10<.*?>Free<.*?>8<.*?>10<.*?>Free<", browser.Html);
            }
        }

        /// <summary>An active zone and an employee's movements in it at 8:00, 12:30 and 14:00 of a day.</summary>
        static (EmployeeDto employee, string zone) ZoneMovements(Logic logic)
        {
            var employee = NewEmployee(logic);
            Guid zone = Guid.NewGuid();
            string name = "Zone " + zone.ToString("N").Substring(0, 8);
            // The zone is a row of the Zones table, and the movements point at it through IdZones
            // rather than through a device.
            logic.Database.GenericRepository.Execute("INSERT INTO Zones (IdZones, Name, Active) VALUES (@zone, @name, 1)", new { zone, name });
            // Hour 12.5 gives 12:30, so the movements fall at 8:00, 12:30 and 14:00.
            foreach (var hour in new[] { 8, 12.5, 14 })
                logic.Database.GenericRepository.Execute("INSERT INTO Moviments (IdMoviments, IdEmployee, Date, IdZones) VALUES (@id, @e, @date, @zone)", new { id = Guid.NewGuid(), e = employee.IdEmployees, date = new DateTime(2026, 3, 4).AddHours(hour), zone });
            return (employee, name);
        }

        [Fact]
        public void ReportMovementsByZoneListsTheZonesMovements()
        {
            var (employee, zone) = ZoneMovements(Portal.NewLogic());
            using (var browser = Open("time/track/ReportMovementsByZone.aspx"))
            {
                string index = Regex.Match(browser.Html, "listBox\" value=\"(\\d+)\"[^>]*/> " + zone).Groups[1].Value;
                browser.Post(("listBox", index), ("ASPxDateEdit1", "2026-03-01"), ("ASPxDateEdit2", "2026-03-05"), ("ASPxButtonReport", "Generate"));
                // Each of the three movements lists the employee's name once.
                Assert.Equal(3, Regex.Matches(browser.Html, ">" + employee.Name + "<").Count);
                Assert.Matches(">" + zone + "<.*?>04-03-2026 12:30:00<", browser.Html);
            }
        }

        [Fact]
        public void ReportAccumulatedPerZoneSumsTheTimeOfEachPairOfMovements()
        {
            var (employee, zone) = ZoneMovements(Portal.NewLogic());
            using (var browser = Open("ReportAccumulatedPerZone.aspx"))
            {
                string index = Regex.Match(browser.Html, "listBox\" value=\"(\\d+)\"[^>]*/> " + zone).Groups[1].Value;
                browser.Post(("ASPxDateEdit1", "2026-03-01"), ("ASPxDateEdit2", "2026-03-05"), ("ASPxButtonReport", "Generate"));
                // Generating with no zone selected gives the "select a device" message.
                Assert.Contains("You must select a device", browser.Html);
                browser.Post(("listBox", index), ("ASPxButtonReport", "Generate"));
                // Pairing 8:00 with 12:30 gives 4:30. The 14:00 movement has no partner, so the
                // accumulated time stays 4:30.
                Assert.Matches(">" + employee.Name + "<.*?>" + zone + "<.*?>4:30<", browser.Html);
            }
        }

        /// <summary>Behind the temperature module's check: the readings recorded with the movements, elevated from 37.5, each and as an employee's totals.</summary>
        [Fact]
        public void TemperatureRecordsAreSplitAtTheElevatedTemperatureAndTotalled()
        {
            var logic = Portal.NewLogic();
            var employee = NewEmployee(logic);
            var day = new DateTime(2026, 2, 3);
            foreach (var (hour, temperature) in new[] { (8, 36.6), (13, 38.2), (17, 37.5) })
                logic.Database.GenericRepository.Execute("INSERT INTO Moviments (IdMoviments, IdEmployee, Date, Temperature) VALUES (@id, @e, @date, @temperature)", new { id = Guid.NewGuid(), e = employee.IdEmployees, date = day.AddHours(hour), temperature });
            // With 1 as the first argument, this employee's rows are the 38.2 and 37.5 readings,
            // in time order. The 37.5 being included shows the limit counts as elevated.
            var elevated = logic.DbMethods.GetTemperatureRecord(1, day, day.AddDays(1)).Rows.Cast<System.Data.DataRow>().Where(r => (string)r["name"] == employee.Name);
            Assert.Equal(new[] { 38.2, 37.5 }, elevated.Select(r => Convert.ToDouble(r["temperature"])));
            var totals = logic.DbMethods.GetTemperatureRecord(5, day, day.AddDays(1));
            var normal = totals.Rows.Cast<System.Data.DataRow>().Single(r => (string)r["name"] == employee.Name);
            // With 5 the employee's single row holds one reading with a maximum of 36.6, the 8:00
            // one, so these totals cover only the readings below 37.5.
            Assert.Equal((1, 36.6), (Convert.ToInt32(normal["readings"]), Convert.ToDouble(normal["maxTemperature"])));
        }

        /// <summary>Behind the telework module's check: the movements sent with pictures, their pictures, and who is working now.</summary>
        [Fact]
        public void TeleworkMovementsAreListedWithTheirPicturesAndTheWorkingCounted()
        {
            var logic = Portal.NewLogic();
            var employee = NewEmployee(logic);
            Guid entry = Guid.NewGuid(), other = Guid.NewGuid();
            // The online count is read before inserting, because other runs' rows may already
            // count toward it.
            int online = logic.DbMethods.GetTelewrokUsersOnline();
            // Only the entry movement has a MovimentType. Both pictures belong to that movement
            // and are dated one and two minutes after midnight.
            logic.Database.GenericRepository.Execute("INSERT INTO Moviments (IdMoviments, IdEmployee, Date, MovimentType) VALUES (@entry, @e, @d1, '47dbbf47-5a16-4c7b-85eb-f85f88e83cce'), (@other, @e, @d2, NULL); " +
                "INSERT INTO TeleworkPictures (IdTeleworkPictures, IdMoviments, Date, ImageName, ImageBytes) VALUES (@p1, @entry, @d1, 'first', @bytes), (@p2, @entry, @d2, 'second', @bytes)",
                new { entry, other, e = employee.IdEmployees, d1 = DateTime.Today.AddMinutes(1), d2 = DateTime.Today.AddMinutes(2), p1 = Guid.NewGuid(), p2 = Guid.NewGuid(), bytes = new byte[] { 1, 2 } });
            // The employee id is passed wrapped in single quotes.
            var movements = logic.DbMethods.GetMovimentsTeleworkIdEmployees("'" + employee.IdEmployees + "'", DateTime.Today, DateTime.Today.AddDays(1));
            // Only one row comes back, the entry with its 2 pictures. The untyped movement is not
            // listed.
            Assert.Equal(2, Convert.ToInt32(movements.Rows.Cast<System.Data.DataRow>().Single()["totalImages"]));
            Assert.Equal(new[] { "first", "second" }, logic.DbMethods.GetTeleworkPicturesByMovement(entry.ToString(), 0).Rows.Cast<System.Data.DataRow>().Select(r => (string)r["imageName"]));
            // With 1 as the second argument only the later picture, "second", is returned. With 0
            // both are returned, in date order.
            Assert.Equal("second", logic.DbMethods.GetTeleworkPicturesByMovement(entry.ToString(), 1).Rows.Cast<System.Data.DataRow>().Single()["imageName"]);
            Assert.Equal(entry, logic.DbMethods.GetLastEmployeeMovimentsTelework(employee.IdEmployees.ToString(), 40).Rows[0]["idMoviments"]);
            // The new entry raises the count of employees working now by exactly one.
            Assert.Equal(online + 1, logic.DbMethods.GetTelewrokUsersOnline());
        }

        [Fact]
        public void ReportAccumulatedPerDevicePairsTheDaysMovements()
        {
            var day = new DateTime(2026, 3, 4);
            var (employee, _, _, name) = AccessMovements(Portal.NewLogic(), day.AddHours(8), day.AddHours(12.5), day.AddHours(14));
            using (var browser = Open("time/track/ReportAccumulatedPerDevice_Webform.aspx"))
            {
                string index = Regex.Match(browser.Html, "listBox\" value=\"(\\d+)\"[^>]*/> " + name).Groups[1].Value;
                browser.Post(("listBox", index), ("ASPxDateEdit1", "2026-03-01"), ("ASPxDateEdit2", "2026-03-05"), ("ASPxButtonReport", "See report"));
                // Movements at 8:00, 12:30 and 14:00 are shown as times for the day, and pairing
                // the first two yields the 4:30 worked.
                Assert.Matches(">" + name + "<.*?>" + employee.Name + "<.*?>2026-03-04<.*?>08:00<.*?>12:30<.*?>14:00<.*?>4:30<", browser.Html);
            }
        }

        [Fact]
        public void ReportEmployeesByDeviceShowsTheSelectedEmployeesWeeks()
        {
            var day = new DateTime(2026, 3, 4);
            var (employee, _, _, name) = AccessMovements(Portal.NewLogic(), day.AddHours(8), day.AddHours(12.5), day.AddHours(14));
            using (var browser = Open("time/track/ReportEmployeesByDevice.aspx"))
            {
                string index = Regex.Match(browser.Html, "listBox\" value=\"(\\d+)\"[^>]*/> " + name).Groups[1].Value;
                browser.Post(("TreeDeps$sel", employee.IdEmployees.ToString()), ("listBox", index), ("ASPxDateEdit1", "2026-03-01"), ("ASPxDateEdit2", "2026-03-05"), ("ASPxButtonReport", "See report"));
                // All three movements of the day are counted for the selected employee and device.
                Assert.Contains("(Movements: 3)", browser.Html);
                // The row for the day lists the first movement at 08:00 and the paired time 4:30,
                // after a cell that begins with 10.
                Assert.Matches(">" + employee.Name + "<.*?>10 [^<]+<.*?>2026-03-04<.*?>08:00<.*?>4:30<", browser.Html);
            }
        }
    }
}
