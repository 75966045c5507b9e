/*
 * Drives the time-tracking web portal end to end. Each test seeds its own rows straight through
 * the logic layer's database and then steps a `WebSession` through pages. It does this with GETs
 * and form posts that name controls or set the WebForms `__EVENTTARGET`/`__EVENTARGUMENT` fields.
 * Each test then checks the returned HTML, the popup title, a downloaded file, or rows read back
 * from the database. Class-level helpers pull grid row indexes, template button names, dropdown
 * option values, alert titles and report cells out of raw markup. Names carry a fresh Guid because
 * the database persists across tests; the test that inserts approval parameters removes them in a
 * `finally`.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using time.track.logic;
using time.track.logic.Dtos;
using Xunit;
using static time.track.tests.Portal;

namespace time.track.tests
{
    /// <summary>
    /// xUnit runs the tests of one named collection one after another, so these tests never run in
    /// parallel with other classes placed in the "portal" collection.
    /// </summary>
    [Collection("portal")]
    public class EmployeesTests
    {
        /// <summary>
        /// Builds a pattern for a `name` attribute that contains
        /// `$r&lt;row&gt;c&lt;digits&gt;$&lt;button&gt;`, with `&lt;row&gt;` taken from `Row`, and
        /// returns the whole attribute value. If no such button is found, the match fails and the
        /// result is the empty string.
        /// </summary>
        static string Button(string html, string grid, string text, string button) =>
            Regex.Match(html, "name=\"([^\"]+\\$r" + Row(html, grid, text) + "c\\d+\\$" + button + ")\"").Groups[1].Value;

        // The grid row (from 0) showing text, and the name of a template button in it.
        static int Row(string html, string grid, string text)
        {
            // Starts the search at the grid's own element id, so a `<tr>` or matching text
            // elsewhere on the page before the grid is not counted. If the id is absent, `IndexOf`
            // gives -1 and `Substring` throws.
            string table = html.Substring(html.IndexOf("id=\"ctl00_MainContent_" + grid + "\""));
            // Counts the `<tr>` tags between the grid start and the first occurrence of the text,
            // then takes away two so the first data row comes out as 0. For example, if the text
            // sits after the fourth `<tr>`, the count is 4 and the row is 2.
            return Regex.Matches(table.Substring(0, table.IndexOf(text)), "<tr>").Count - 2;
        }

        // The downloaded file the page opens (window.open or cpOpenWindowUrl), read over HTTP.
        static string Downloaded(WebSession browser) =>
            new HttpClient().GetStringAsync(Regex.Match(browser.Html, "(http://[^'\"]+/Content/Public/Downloads/[^'\"]+)").Groups[1].Value).Result;

        /// <summary>
        /// Only checks that the employee list renders its grid after Consult, by looking for the
        /// inactive-users checkbox label and a column field name.
        /// </summary>
        [Fact]
        public void EmployeeListConsultShowsTheGrid()
        {
            using (var browser = new WebSession())
            {
                // `LogIn`, `Get` and `Post` each return the session, so one chain signs in, opens
                // the page and clicks Consult. Each posted pair is a form field name and the value
                // sent for it.
                browser.LogIn("admin", "admin").Get("EmployeeList.aspx").Post(("ASPxButtonConsult", "Consult"));
                Assert.Contains("Show inactive users", browser.Html);
                Assert.Contains("DepartmentName", browser.Html);
            }
        }

        [Fact]
        public void ContactsListConsultShowsTheGrid()
        {
            using (var browser = new WebSession())
            {
                // Same pattern as the employee list: Consult is posted and the page must show the
                // grid's title and one of its column names.
                browser.LogIn("admin", "admin").Get("ContactsList.aspx").Post(("ASPxButtonConsult", "Consult"));
                Assert.Contains("Contacts", browser.Html);
                Assert.Contains("Mobile", browser.Html);
            }
        }

        [Fact]
        public void NewListShowsAStoredNews()
        {
            // The "N" format gives 32 hex digits with no hyphens. Because the database outlives
            // each run, a unique name keeps the assertions from matching rows left by earlier
            // runs.
            string name = "News " + Guid.NewGuid().ToString("N");
            var logic = Portal.NewLogic();
            var type = new NewTypeDto { Name = "Type " + name };
            // The type is stored first because the news row below refers to it by `IdNewsType`.
            logic.Database.GenericRepository.Insert(type);
            // `AddNewDto` reports success as a bool. The news runs from today for seven days, so
            // it is current when the list is opened.
            Assert.True(logic.Database.AddNewDto(new NewDto { Name = name, IdNewsType = type.IdNewsType, Start = DateTime.Today, Stop = DateTime.Today.AddDays(7) }));
            using (var browser = new WebSession())
            {
                browser.LogIn("admin", "admin").Get("News/NewList.aspx");
                // The type name is "Type " followed by the news name, so this substring check
                // would also be met by the type cell alone.
                Assert.Contains(name, browser.Html);
                // Requiring `>` and `<` around the type name checks that it is the whole text of
                // an element, that is, the type column of the row.
                Assert.Contains(">Type " + name + "<", browser.Html);
            }
        }

        // Behind the proof of life check: the dashboard's document links mark the employee's copy downloaded, then read.
        [Fact]
        public void ProofOfLifeDashboardMarksADocumentDownloadedAndRead()
        {
            var logic = Portal.NewLogic();
            // The copy points at a freshly generated document id and a new employee; both dates
            // start as today.
            var copy = new WarningDocumentEmployeeDto { Id = Guid.NewGuid(), IdWarningsDocuments = Guid.NewGuid(), IdEmployees = NewEmployee(logic).IdEmployees, DateDownload = DateTime.Today, DateReaded = DateTime.Today };
            logic.Database.GenericRepository.Insert(copy);
            // Each update method is given the copy's id as a string and returns the number of rows
            // it changed, so 1 means exactly the inserted copy was touched.
            Assert.Equal(1, logic.DbMethods.UpdateWarningsDocumentsEmployeesDownload(copy.Id.ToString()));
            Assert.Equal(1, logic.DbMethods.UpdateWarningsDocumentsEmployeesReaded(copy.Id.ToString()));
            var stored = logic.Database.GenericRepository.Get<WarningDocumentEmployeeDto>(copy.Id);
            // Comparing one tuple checks the two flags and the day part of `DateReaded` together;
            // `.Date` drops the time of day.
            Assert.Equal((true, true, DateTime.Today), (stored.Download, stored.Readed, stored.DateReaded.Date));
        }

        [Fact]
        public void MaterialRequestIsCreatedListedAndApproved()
        {
            var logic = Portal.NewLogic();
            // A fresh employee means the database lookup at the end can expect exactly one
            // material request for him.
            var employee = NewEmployee(logic);
            string description = "boots " + Guid.NewGuid().ToString("N");
            using (var browser = new WebSession())
            {
                // The employee is picked through the department tree's `TreeDeps$sel` field, which
                // carries the employee id. Quantity is 2 and the description is unique to this
                // run.
                browser.LogIn("admin", "admin").Get("MaterialRequestDetails.aspx")
                    .Post(("TreeDeps$sel", employee.IdEmployees.ToString()), ("ASPxTextBoxQuantity", "2"), ("ASPxMemoDescription", description), ("ButtonSave", "Save"));
                Assert.Contains("Order created successfully", browser.Html);
                // The list is filtered to the same employee with a wide 2000–2100 date range, so a
                // request created today is always inside it.
                browser.Get("MaterialRequestList.aspx").Post(("TreeDeps$sel", employee.IdEmployees.ToString()), ("ASPxDateEdit1", "2000-01-01"), ("ASPxDateEdit2", "2100-01-01"), ("ASPxButtonConsult", "Consult"));
                Assert.Contains(employee.Name, browser.Html);
                // Posting a control name as `__EVENTTARGET` raises that control's server-side
                // postback. `Button` finds the approve button in the row that shows the employee's
                // name.
                browser.Post(("__EVENTTARGET", Button(browser.Html, "ASPxGridView1", employee.Name, "ButtonAprovar")));
            }
            // `MinValue` and `MaxValue` cover every date. `Single` throws unless the employee has
            // exactly one request, which holds because he was created in this test.
            var request = logic.Database.GetMaterialRequestListDtoByEmployees(new System.Collections.Generic.List<Guid> { employee.IdEmployees }, DateTime.MinValue, DateTime.MaxValue, -1).Single();
            Assert.Equal(description, request.Description);
            // The approve click must have moved the request's status to 1.
            Assert.Equal(1, request.Status);
        }

        [Fact]
        public void MaterialRequestDetailsSavesANewRequestsMessageUnderIt()
        {
            var logic = Portal.NewLogic();
            var employee = NewEmployee(logic);
            using (var browser = new WebSession())
            {
                // The message is added before the request exists, and the save that follows must
                // file it under the new request. The order matters: the message post comes first,
                // then the save post.
                browser.LogIn("admin", "admin").Get("MaterialRequestDetails.aspx")
                    .Post(("ASPxTexTBoxMessage", "size 42 please"), ("ASPxButtonAddMessage", "Add"))
                    .Post(("TreeDeps$sel", employee.IdEmployees.ToString()), ("ASPxTextBoxQuantity", "1"), ("ASPxMemoDescription", "boots"), ("ButtonSave", "Save"));
                Assert.Contains("Order created successfully", browser.Html);
            }
            var request = logic.Database.GetMaterialRequestListDtoByEmployees(new List<Guid> { employee.IdEmployees }, DateTime.MinValue, DateTime.MaxValue, -1).Single();
            // `Single` demands that exactly one message was stored for the request, and that its
            // text is the one typed before saving.
            Assert.Equal("size 42 please", logic.Database.GetMaterialRequestMessageListDtoByMaterialRequest(request.IdMaterialRequest).Single().Message);
        }

        [Fact]
        public void MaterialRequestDetailsDownloadsARequestsFile()
        {
            var logic = Portal.NewLogic();
            // The request is stored directly, then a file is attached to it by its
            // `IdMaterialRequest`, with the bytes being UTF-8 text so the download can be compared
            // as a string.
            var request = new MaterialRequestDto { IdEmployees = NewEmployee(logic).IdEmployees, Description = "gloves" };
            logic.Database.AddMaterialRequestDto(request);
            logic.Database.AddMaterialRequestFileDto(new MaterialRequestFileDto { IdMaterialRequest = request.IdMaterialRequest, FileName = "size.txt", FileBytes = Encoding.UTF8.GetBytes("size M") });
            using (var browser = new WebSession())
            {
                // Opening the details page with `idMaterialRequest` in the query string loads that
                // stored request and its file list.
                browser.LogIn("admin", "admin").Get("MaterialRequestDetails.aspx?idMaterialRequest=" + request.IdMaterialRequest);
                // Takes the first control whose name ends in `ImageButtonDownload`; the request
                // has one file, so it is that file's button.
                string button = Regex.Match(browser.Html, "name=\"([^\"]+ImageButtonDownload)\"").Groups[1].Value;
                browser.Post(("__EVENTTARGET", button));
                // After the click the page holds a link to the published file. `Downloaded`
                // fetches it over HTTP, and its text must equal the stored bytes.
                Assert.Equal("size M", Downloaded(browser));
            }
        }

        [Fact]
        public void NewDetailsSavesANews()
        {
            var logic = Portal.NewLogic();
            // The type gets an explicit id here, because the final check compares the saved news's
            // `IdNewsType` against it.
            var type = new NewTypeDto { IdNewsType = Guid.NewGuid(), Name = "Type " + Guid.NewGuid().ToString("N") };
            logic.Database.GenericRepository.Insert(type);
            string name = "News " + Guid.NewGuid().ToString("N");
            using (var browser = new WebSession())
            {
                browser.LogIn("admin", "admin").Get("News/NewDetails.aspx");
                // Reads the numeric option value whose text starts with the type name. The `\s*`
                // allows for whitespace the page renders before the option text.
                string option = Regex.Match(browser.Html, "<option value=\"(\\d+)\">\\s*" + type.Name).Groups[1].Value;
                // The combo box is posted by that option value, not by the type's Guid.
                browser.Post(("ASPxTextBoxName", name), ("ASPxComboBoxType", option), ("ASPxDateEditStart", "2026-01-01"), ("ASPxDateEditStop", "2026-01-31"), ("ButtonSave", "Save"));
                Assert.Contains("News added successfully", browser.Html);
            }
            // The saved news must carry both the typed name and the id of the chosen type.
            Assert.Contains(logic.Database.GetAllNewDto(), n => n.Name == name && n.IdNewsType == type.IdNewsType);
        }

        [Fact]
        public void WarningListDeletesAWarning()
        {
            var logic = Portal.NewLogic();
            // `PublishDate` today puts the warning on the list, and its unique title identifies
            // its row.
            var warning = new WarningDto { IdWarnings = Guid.NewGuid(), Title = "Warning " + Guid.NewGuid().ToString("N"), PublishDate = DateTime.Today };
            logic.Database.AddWarningDto(warning);
            using (var browser = new WebSession())
            {
                browser.LogIn("admin", "admin").Get("Warnings/WarningList.aspx");
                Assert.Contains(warning.Title, browser.Html);
                // A grid command is sent as `__EVENTTARGET` set to the grid and `__EVENTARGUMENT`
                // set to "DELETE|index", where the index is the row `Row` finds for the warning's
                // title.
                browser.Post(("__EVENTTARGET", "ctl00$MainContent$ASPxGridViewWarnings"), ("__EVENTARGUMENT", "DELETE|" + Row(browser.Html, "ASPxGridViewWarnings", warning.Title)));
                Assert.Contains("Warning deleted successfully", browser.Html);
            }
            // The warning's id must be gone from the stored warnings, not just from the page.
            Assert.DoesNotContain(logic.Database.GetAllWarningDto(), w => w.IdWarnings == warning.IdWarnings);
        }

        [Fact]
        public void EmployeeListDisablingMovesTheEmployeeToTheInactive()
        {
            var logic = Portal.NewLogic();
            // Six hex digits are enough to keep the department name apart from other runs, and the
            // new department holds only the employee created next.
            var department = new DepartmentDto { Name = "Dep disabling " + Guid.NewGuid().ToString("N").Substring(0, 6) };
            logic.Database.GenericRepository.Insert(department);
            // The employee starts active with `TypeOfApproval` 0.
            var employee = new EmployeeDto { Name = "Off " + Guid.NewGuid().ToString("N"), Enable = true, IdDepartment = department.IdDepartment, TypeOfApproval = 0 };
            logic.Database.GenericRepository.Insert(employee);
            // The same department filter is posted with every request below, so each response
            // keeps listing only this department's employees.
            var filter = ("TreeDeps$sel", department.IdDepartment.ToString());
            // Slicing from the grid's id keeps the name checks to the grid, so text elsewhere on
            // the page cannot satisfy them.
            string grid(WebSession page) => page.Html.Substring(page.Html.IndexOf("id=\"ctl00_MainContent_ASPxGridView1\""));
            using (var browser = Admin())
            {
                browser.Get("EmployeeList.aspx").Post(filter, ("ASPxButtonConsult", "Consult"));
                // Takes the first disable command in the grid; the department holds only this
                // employee, so it is his row. The command text itself becomes the grid's event
                // argument.
                browser.Post(filter, ("__EVENTTARGET", "ctl00$MainContent$ASPxGridView1"), ("__EVENTARGUMENT", Regex.Match(grid(browser), "CUSTOM\\|processOnServerCustomButtonDisable\\|\\d+").Value));
                Assert.Contains("Employee disable successfully", browser.Html);
                // Once disabled, the employee drops out of the grid of active employees.
                Assert.DoesNotContain(employee.Name, grid(browser));
                // Ticking `ASPxCheckBoxDisable` and consulting again lists inactive employees,
                // where he must now appear.
                browser.Post(filter, ("ASPxCheckBoxDisable", "on"), ("ASPxButtonConsult", "Consult"));
                Assert.Contains(employee.Name, grid(browser));
            }
        }

        // With two approvals needed, enabling an inactive employee waits as an enable request: he stays inactive until ApproveEmployees approves it.
        [Fact]
        public void EmployeeListEnableThatNeedsApprovalWaitsForApproveEmployees()
        {
            var logic = Portal.NewLogic();
            var department = new DepartmentDto { Name = "Dep enabling " + Guid.NewGuid().ToString("N").Substring(0, 6) };
            logic.Database.GenericRepository.Insert(department);
            // The employee starts inactive, so the grid offers him an enable command rather than a
            // disable one.
            var employee = new EmployeeDto { Name = "Off enabling " + Guid.NewGuid().ToString("N"), Enable = false, IdDepartment = department.IdDepartment, TypeOfApproval = 0 };
            logic.Database.GenericRepository.Insert(employee);
            // The request is made by a separate user with password "pw", tied to another new
            // employee.
            var user = NewUser(logic, NewEmployee(logic).IdEmployees, "pw");
            var filter = ("TreeDeps$sel", department.IdDepartment.ToString());
            // Every post repeats the inactive checkbox as well as the department, so the grid
            // keeps showing inactive employees of that department.
            var inactive = ("ASPxCheckBoxDisable", "on");
            string grid(WebSession page) => page.Html.Substring(page.Html.IndexOf("id=\"ctl00_MainContent_ASPxGridView1\""));
            // These three parameter rows switch on the need for two approvals for the duration of
            // this test only.
            logic.Database.GenericRepository.Execute("INSERT INTO Parameters (name, value) VALUES ('ApprovalDeleteEmployeesRequired', 'True'), ('RequiredNumberOfApprovals', 'True'), ('NumberOfApprovals', '2')");
            try
            {
                // The session logs in as the newly created user rather than as admin.
                using (var browser = new WebSession().LogIn(user.Username, "pw"))
                {
                    browser.Get("EmployeeList.aspx").Post(filter, inactive, ("ASPxButtonConsult", "Consult"));
                    // Picks the enable command from the inactive grid and posts it.
                    browser.Post(filter, inactive, ("__EVENTTARGET", "ctl00$MainContent$ASPxGridView1"), ("__EVENTARGUMENT", Regex.Match(grid(browser), "CUSTOM\\|processOnServerCustomButtonEnable\\|\\d+").Value));
                }
                var requested = logic.Database.GetEmployeeDto(employee.IdEmployees);
                // With approvals required, the employee stays disabled and `TypeOfApproval`
                // becomes 5 instead of being enabled at once.
                Assert.Equal((false, 5), (requested.Enable, requested.TypeOfApproval));
                // An admin opens the approval page, where the pending request must be listed with
                // the text "Enable".
                using (var browser = Admin().Get("time/track/portal/ApproveEmployees.aspx"))
                {
                    Assert.Contains("Enable", grid(browser));
                    // The approve button is posted as a submitted field (its name with value "OK")
                    // rather than through `__EVENTTARGET`.
                    browser.Post((Button(browser.Html, "ASPxGridView1", employee.Name, "ButtonAprovar"), "OK"));
                }
                var approved = logic.Database.GetEmployeeDto(employee.IdEmployees);
                // After approval the employee is enabled and `TypeOfApproval` is back to 0.
                Assert.Equal((true, 0), (approved.Enable, approved.TypeOfApproval));
            }
            finally
            {
                // Runs even when an assertion above fails. Without it, the parameters would stay
                // in the database and every later test would run with two approvals required.
                logic.Database.GenericRepository.Execute("DELETE FROM Parameters WHERE name IN ('ApprovalDeleteEmployeesRequired', 'RequiredNumberOfApprovals', 'NumberOfApprovals')");
            }
        }

        /// <summary>
        /// Unlike the lookups that match a text prefix, this pattern allows other attributes after
        /// `value` and requires the text to be the option's whole content. For example, "Exit work"
        /// would not match an option reading "Exit work early".
        /// </summary>
        static string Option(string html, string text) => Regex.Match(html, "<option value=\"(\\d+)\"[^>]*>\\s*" + text + "\\s*<").Groups[1].Value;

        [Fact]
        public void PanelAutomaticInOutSavesAFixedTimeRuleOfTheChosenType()
        {
            var logic = Portal.NewLogic();
            var employee = NewEmployee(logic);
            // `Assign` puts the employee in the session for this action before the panel is
            // opened, since the panel acts on the employees chosen there.
            using (var browser = Assign(employee, "Automatic ins and outs").Get("time/track_portal/EmployeesDataAssignment/PanelAutomaticInOut.aspx"))
            {
                // A rule for 2–6 March 2026 at 17:00, with the movement type picked by its exact
                // option text.
                browser.Post(("ASPxDateEditStartDate", "2026-03-02"), ("ASPxDateEditEndDate", "2026-03-06"), ("ASPxTimeEditHours", "17:00"), ("ASPxComboBoxEditType", Option(browser.Html, "Exit work")), ("ButtonSave", "Save"));
                Assert.Contains("Automatic in out success", browser.Html);
            }
            // `Assert.Single` both demands exactly one stored rule for the employee and returns
            // it. The id is passed as a query parameter through an anonymous object.
            var rule = Assert.Single(logic.Database.GenericRepository.QueryCustom<EmployeeAutomaticInOutDto>("SELECT * FROM EmployeesAutomaticInOut WHERE IdEmployee = @Id", new { Id = employee.IdEmployees }));
            // The stored movement type must be the id behind the "Exit work" option.
            Assert.Equal(Oids.idMovimentsTypeExitWork, rule.MovimentType);
        }

        [Fact]
        public void PanelScalesServiceAssignsTheChosenScale()
        {
            var logic = Portal.NewLogic();
            var employee = NewEmployee(logic);
            // The scale's short unique name is also the option text looked up on the panel.
            var scale = new ScaleServiceDto { Name = "Scale " + Guid.NewGuid().ToString("N").Substring(0, 6) };
            logic.Database.GenericRepository.Insert(scale);
            using (var browser = Assign(employee, "Service scales").Get("time/track_portal/EmployeesDataAssignment/PanelScalesService.aspx"))
            {
                // The combo box is posted with the scale's option value; the scale covers 7–8
                // March 2026.
                browser.Post(("ASPxComboBoxScale", Option(browser.Html, scale.Name)), ("ASPxDateEditStartDate", "2026-03-07"), ("ASPxDateEditEndDate", "2026-03-08"), ("ButtonSave", "Save"));
                Assert.Contains("Schedules saved successfully", browser.Html);
            }
            // Over all of March the employee must have exactly one scale, and it must be the
            // chosen one.
            Assert.Equal(scale.Id_ScalesServices, Assert.Single(logic.Database.GetScaleListDto(new System.Collections.Generic.List<Guid> { employee.IdEmployees }, new DateTime(2026, 3, 1), new DateTime(2026, 3, 31))).Id_ScalesServices);
        }

        // Puts the employee in the session as EmployeesDataAssignment's Apply does for the action chosen.
        static WebSession Assign(EmployeeDto employee, string action)
        {
            // Opens the assignment page as admin. The option values of the action combo are read
            // from this response.
            var browser = Admin().Get("EmployeesDataAssignment.aspx");
            // The action's option value is found by its exact text; if the text is missing, the
            // empty string is posted.
            string option = Regex.Match(browser.Html, "<option value=\"(\\d+)\">\\s*" + action + "\\s*<").Groups[1].Value;
            // Selects the employee in `ASPxGridView1$sel`, picks the action and clicks Apply. The
            // session returned is the one after Apply, so callers chain `Get` to the panel page.
            return browser.Post(("ASPxGridView1$sel", employee.IdEmployees.ToString()), ("ASPxComboBoxAction", option), ("ButtonApply", "Apply"));
        }

        /// <summary>
        /// For each case, Apply must write a script that opens the right panel, and that panel must
        /// render its own control.
        /// </summary>
        [Theory]
        [InlineData("Department", "PanelDepartments.aspx", "SelectionTree")]
        [InlineData("City of work", "PanelWorkCity.aspx", "ASPxComboBoxWorkCity")]
        public void EmployeesDataAssignmentOpensThePanelOfTheChosenType(string action, string panel, string control)
        {
            using (var browser = Assign(NewEmployee(Portal.NewLogic()), action))
            {
                // The Apply response calls a generated `showPanel…()` function; this captures that
                // function's name.
                string call = Regex.Match(browser.Html, "(showPanel\\w+)\\(\\);").Groups[1].Value;
                // Finds that function's body and captures the second quoted argument it passes to
                // `showPanel`, which is the panel's page path.
                string page = Regex.Match(browser.Html, "function " + call + "\\(\\) \\{ showPanel\\('[^']*', '([^']+)'").Groups[1].Value;
                Assert.Equal("EmployeesDataAssignment/" + panel, page);
                // The path is relative to `time/track_portal/`, which is where the panel is
                // requested from.
                Assert.Contains(control, browser.Get("time/track_portal/" + page).Html);
            }
        }

        [Fact]
        public void EmployeesDataAssignmentListsTheEmployeesOfTheDepartmentChosen()
        {
            var logic = Portal.NewLogic();
            // A new child of `Oids.idDepartment`, so the tree can select it.
            var department = new DepartmentDto { IdDepartment = Guid.NewGuid(), Name = "Assigned dept", IdFather = Oids.idDepartment };
            logic.Database.GenericRepository.Insert(department);
            // Two new employees: only `inside` is moved into the department, and `outside` serves
            // as the control.
            EmployeeDto inside = NewEmployee(logic), outside = NewEmployee(logic);
            inside.IdDepartment = department.IdDepartment;
            // The move is saved through the logic layer before the page is opened.
            logic.Database.UpdateEmployeeDto(inside);
            using (var browser = Admin().Get("EmployeesDataAssignment.aspx"))
            {
                browser.Post(("TreeDeps$sel", department.IdDepartment.ToString()), ("ASPxButtonConsult", "Consult"));
                // Cuts the HTML at the grid's id attribute, so the names are checked only inside
                // the grid and not in the department tree.
                string grid = browser.Html.Substring(browser.Html.IndexOf("ASPxGridView1\""));
                Assert.Contains(inside.Name, grid);
                Assert.DoesNotContain(outside.Name, grid);
            }
        }

        [Fact]
        public void PanelParametersSavesTheTimeZoneExtraHoursAndNightWork()
        {
            var logic = Portal.NewLogic();
            var employee = NewEmployee(logic);
            using (var browser = Assign(employee, "Employee parameters"))
            {
                // The first post only ticks `ASPxCheckBoxDifferentConfigs`; the response then
                // renders the time-zone combo whose option values are read next.
                browser.Get("time/track_portal/EmployeesDataAssignment/PanelParameters.aspx").Post(("ASPxCheckBoxDifferentConfigs", "on"));
                // The time zone is picked by the start of its display text, and its numeric option
                // value is captured.
                string zone = Regex.Match(browser.Html, "<option value=\"(\\d+)\">\\s*\\(GMT\\+01:00\\) Amsterdam").Groups[1].Value;
                // The checkbox is sent again, because a post without it would leave the employee
                // on the default settings.
                browser.Post(("ASPxCheckBoxDifferentConfigs", "on"), ("ASPxComboBoxGmtTime", zone), ("ASPxSpinEditMinExtraHoursToExport", "30"),
                    ("ASPxTimeEditStartNightWork", "21:00"), ("ASPxTimeEditEndNightWork", "05:00"), ("ButtonSave", "Confirm"));
            }
            var parameters = logic.Core.GetEmployeeParametersDto(employee);
            // The choice is stored as the Windows time-zone id rather than the display text.
            Assert.Equal("W. Europe Standard Time", parameters.GmtTime);
            Assert.Equal(30, parameters.MinExtraHoursToExport);
            // Only the time of day of `ExtraHourNightShift` is compared, since the 21:00 start is
            // what the form set. The 05:00 end is not checked.
            Assert.Equal(new TimeSpan(21, 0, 0), parameters.ExtraHourNightShift.TimeOfDay);
        }

        [Fact]
        public void PanelEmployeesTypeExtraHoursSavesTheRowsAsEdited()
        {
            var logic = Portal.NewLogic();
            var employee = NewEmployee(logic);
            // The grid's full control name, used as the event target for its edit commands.
            const string Grid = "ctl00$MainContent$ASPxGridViewEmployeesTypeExtraHours";
            using (var browser = Assign(employee, "Overtimes type"))
            {
                // "EDIT|0" puts the first grid row into edit mode.
                browser.Get("time/track_portal/EmployeesDataAssignment/PanelEmployeesTypeExtraHours.aspx").Post(("__EVENTTARGET", Grid), ("__EVENTARGUMENT", "EDIT|0"));
                // "UPDATE" commits the edit row. `$ed1`, `$ed3` and `$ed4` are the row editor's
                // fields, filled with code "OT", factor 1.5 and 2.
                browser.Post(("__EVENTTARGET", Grid), ("__EVENTARGUMENT", "UPDATE"), ("$ed1", "OT"), ("$ed3", "1.5"), ("$ed4", "2"));
                // Blanks the two event fields, so this post is handled as the Confirm click and
                // not as another grid command. The checkbox makes the edited rows the employee's
                // own.
                browser.Post(("__EVENTTARGET", ""), ("__EVENTARGUMENT", ""), ("ASPxCheckBoxDifferentTypeExtraHours", "on"), ("ButtonSave", "Confirm"));
            }
            // Exactly one of the employee's rows must have code "OT", and its factor must be the
            // 1.5 typed in.
            var row = Assert.Single(logic.Database.GetEmployeeTypeExtraHourListDto(new System.Collections.Generic.List<Guid> { employee.IdEmployees }), r => r.Code == "OT");
            Assert.Equal(1.5m, row.Factor);
        }

        [Fact]
        public void PanelDocumentsTypeAsksForATypeOfDocuments()
        {
            // Confirming with no document type chosen must be refused with a request to pick one.
            using (var browser = Assign(NewEmployee(Portal.NewLogic()), "Type of documents"))
                Assert.Contains("Select type of documents", browser.Get("time/track_portal/EmployeesDataAssignment/PanelDocumentsType.aspx").Post(("ButtonSave", "Confirm")).Html);
        }

        [Fact]
        public void MaterialRequestListDisapprovesOnlyTheApprovedRequest()
        {
            var logic = Portal.NewLogic();
            var employee = NewEmployee(logic);
            // Two requests for the same employee, one with status 1 and one with status 2, both
            // with fresh ids so they can be told apart afterwards.
            var requests = new[] { 1, 2 }.Select(status => new MaterialRequestDto { IdMaterialRequest = Guid.NewGuid(), IdEmployees = employee.IdEmployees, Description = "Gloves", Quantity = "1", Status = status }).ToList();
            requests.ForEach(r => logic.Database.GenericRepository.Insert(r));
            using (var browser = Admin())
            {
                browser.Get("MaterialRequestList.aspx").Post(("TreeDeps$sel", employee.IdEmployees.ToString()), ("ASPxDateEdit1", "2000-01-01"), ("ASPxDateEdit2", "2100-01-01"), ("ASPxButtonConsult", "Consult"));
                // `Assert.Single` requires the page to offer exactly one disapprove button, so
                // only one of the two requests can be disapproved.
                var button = Assert.Single(Regex.Matches(browser.Html, "name=\"([^\"]+\\$ImageButtonDisapprove)\"").Cast<Match>());
                browser.Post(("__EVENTTARGET", button.Groups[1].Value));
            }
            // The statuses are keyed by request id, so they can be read back in the order the
            // requests were created.
            var statuses = logic.Database.GetMaterialRequestListDtoByEmployees(new System.Collections.Generic.List<Guid> { employee.IdEmployees }, DateTime.MinValue, DateTime.MaxValue, -1).ToDictionary(r => r.IdMaterialRequest, r => r.Status);
            // Worked case: the statuses go from [1, 2] to [0, 2]. Only the status-1 request is
            // reset to 0.
            Assert.Equal(new[] { 0, 2 }, requests.Select(r => statuses[r.IdMaterialRequest]));
        }

        [Fact]
        public void ApproveEmployeesEnablesANewEmployee()
        {
            var logic = Portal.NewLogic();
            // The second argument to `NewEmployee` is passed as 1 here.
            var employee = NewEmployee(logic, 1);
            using (var browser = new WebSession())
            {
                browser.LogIn("admin", "admin").Get("time/track/portal/ApproveEmployees.aspx");
                // The approve button of the row showing the new employee's name.
                string approve = Button(browser.Html, "ASPxGridView1", employee.Name, "ButtonAprovar");
                browser.Post((approve, "OK"));
            }
            var approved = logic.Database.GetEmployeeDto(employee.IdEmployees);
            Assert.True(approved.Enable);
            // Approval must both enable the employee and clear `TypeOfApproval` to 0.
            Assert.Equal(0, approved.TypeOfApproval);
        }

        [Fact]
        public void ApproveEmployeesDataChangedRejectionRevertsTheEmployee()
        {
            var logic = Portal.NewLogic();
            var employee = NewEmployee(logic);
            // The pending change is for the "address" field, with both old and new value "Old
            // Street".
            var change = new EmployeeDataChangedDto { IdEmployeesDataChanged = Guid.NewGuid(), IdEmployees = employee.IdEmployees, Name = "address", OldValue = "Old Street", Value = "Old Street" };
            logic.Database.GenericRepository.Insert(change);
            using (var browser = new WebSession())
            {
                browser.LogIn("admin", "admin").Get("time/track/portal/adm/ApproveEmployeesDataChanged.aspx");
                Assert.Contains(employee.Name, browser.Html);
                // Refuse is clicked on the change row found by the employee's name.
                string refuse = Button(browser.Html, "ASPxGridView1", employee.Name, "ButtonRecusar");
                browser.Post((refuse, "X"));
            }
            // After the refusal, the employee's stored address must be the change's old value.
            Assert.Equal("Old Street", logic.Database.GetEmployeeDto(employee.IdEmployees).Address);
        }

        [Fact]
        public void ApproveEmployeesDataChangedApprovesOneChangeAndRefusesAnother()
        {
            var logic = Portal.NewLogic();
            // The employee is stored already holding the new values, as if both changes had been
            // applied.
            var employee = new EmployeeDto { IdEmployees = Guid.NewGuid(), Name = "Person changed " + Guid.NewGuid().ToString("N"), Enable = true, IdDepartment = Oids.idDepartment, Address = "New Street", PostalCode = "2000" };
            logic.Database.GenericRepository.Insert(employee);
            // Two pending changes: the postal code from 1000 to 2000, and the address from "Old
            // Street" to "New Street".
            logic.Database.GenericRepository.Insert(new EmployeeDataChangedDto { IdEmployees = employee.IdEmployees, Name = "postalCode", OldValue = "1000", Value = "2000" });
            logic.Database.GenericRepository.Insert(new EmployeeDataChangedDto { IdEmployees = employee.IdEmployees, Name = "address", OldValue = "Old Street", Value = "New Street" });
            using (var browser = new WebSession())
            {
                browser.LogIn("admin", "admin").Get("time/track/portal/adm/ApproveEmployeesDataChanged.aspx");
                // `>2000<` finds the row whose cell is exactly 2000, so the "1000" old value or
                // longer text cannot be taken for it.
                browser.Post((Button(browser.Html, "ASPxGridView1", ">2000<", "ButtonAprovar"), "X"));
                // An approved change leaves the grid, so its value no longer appears as a cell.
                Assert.DoesNotContain(">2000<", browser.Html);
                // The address change is refused on the page that remains after the first post.
                browser.Post((Button(browser.Html, "ASPxGridView1", ">New Street<", "ButtonRecusar"), "X"));
            }
            var saved = logic.Database.GetEmployeeDto(employee.IdEmployees);
            // The refusal puts the old address back, while the approved postal code keeps its new
            // value.
            Assert.Equal("Old Street", saved.Address);
            Assert.Equal("2000", saved.PostalCode);
        }

        [Fact]
        public void WarningDetailsCreatesAWarning()
        {
            var logic = Portal.NewLogic();
            var employee = NewEmployee(logic);
            string title = "Notice " + Guid.NewGuid().ToString("N");
            using (var browser = new WebSession())
            {
                // The warning goes to the employee picked in the tree, with a unique title and a
                // fixed body.
                browser.LogIn("admin", "admin").Get("Warnings/WarningDetails.aspx")
                    .Post(("TreeDeps$sel", employee.IdEmployees.ToString()), ("ASPxTextBoxTitle", title), ("ASPxMemo1", "Body"), ("ButtonSave", "Save"));
                // The save answers with a message about when the notice takes effect, not a plain
                // success text.
                Assert.Contains("Notice will come into force on the day", browser.Html);
            }
            var warning = logic.Database.GetAllWarningDto().Single(w => w.Title == title);
            // The warning must be linked to the employee chosen in the tree.
            Assert.Contains(logic.Database.GetWarningListDtoByEmployee(employee.IdEmployees), w => w.IdWarnings == warning.IdWarnings);
        }

        [Fact]
        public void WarningDetailsSavesItsUploadedDocuments()
        {
            var logic = Portal.NewLogic();
            var employee = NewEmployee(logic);
            string title = "Notice " + Guid.NewGuid().ToString("N");
            using (var browser = new WebSession())
            {
                browser.LogIn("admin", "admin").Get("Warnings/WarningDetails.aspx");
                // Two files go in through the main upload control before the warning is saved.
                browser.PostFile("UploadControl", "one.txt", Encoding.UTF8.GetBytes("first"));
                browser.PostFile("UploadControl", "two.txt", Encoding.UTF8.GetBytes("second"));
                // "DELETE|1" removes the second document row, two.txt, from the unsaved list.
                browser.Post(("__EVENTTARGET", "ctl00$MainContent$ASPxGridView1"), ("__EVENTARGUMENT", "DELETE|1"));
                Assert.DoesNotContain("two.txt", browser.Html);
                // "NEW" opens a fresh edit row in the documents grid.
                browser.Post(("__EVENTTARGET", "ctl00$MainContent$ASPxGridView1"), ("__EVENTARGUMENT", "NEW"));
                // The third file is uploaded through the edit row's own upload control, and the
                // same post sends "UPDATE" to commit that row.
                browser.PostFile("ASPxUploadDocument", "three.txt", Encoding.UTF8.GetBytes("third"), ("__EVENTTARGET", "ctl00$MainContent$ASPxGridView1"), ("__EVENTARGUMENT", "UPDATE"));
                // Only this save writes the warning, so every earlier upload and removal has to be
                // kept by the page until here.
                browser.Post(("TreeDeps$sel", employee.IdEmployees.ToString()), ("ASPxTextBoxTitle", title), ("ASPxMemo1", "Body"), ("ButtonSave", "Save"));
            }
            var warning = logic.Database.GetAllWarningDto().Single(w => w.Title == title);
            var documents = logic.Database.GetWarningDocumentListDtoByWarning(warning.IdWarnings);
            Assert.Contains(documents, d => d.DocumentName == "one.txt");
            Assert.Contains(documents, d => d.DocumentName == "three.txt");
            // Worked case: one.txt and three.txt are stored, and the removed two.txt is not.
            Assert.DoesNotContain(documents, d => d.DocumentName == "two.txt");
        }

        [Fact]
        public void WarningDetailsSavedTwiceKeepsOneDocument()
        {
            var logic = Portal.NewLogic();
            var employee = NewEmployee(logic);
            var warning = new WarningDto { Title = "Notice twice", Description = "Body", PublishDate = DateTime.Today };
            logic.Database.AddWarningDto(warning);
            using (var browser = new WebSession())
            {
                // Opening with `idWarning` edits the stored warning instead of creating a new one.
                browser.LogIn("admin", "admin").Get("Warnings/WarningDetails.aspx?idWarning=" + warning.IdWarnings);
                browser.PostFile("UploadControl", "rules.txt", Encoding.UTF8.GetBytes("the rules"));
                // The first save stores the uploaded file with the warning.
                browser.Post(("TreeDeps$sel", employee.IdEmployees.ToString()), ("ButtonSave", "Save"));
                // A second save of the same page reports an update and must not store the same
                // upload a second time.
                Assert.Contains("Data updated successfully", browser.Post(("TreeDeps$sel", employee.IdEmployees.ToString()), ("ButtonSave", "Save")).Html);
            }
            // `Assert.Single` demands exactly one document on the warning after both saves.
            Assert.Single(logic.Database.GetWarningDocumentListDtoByWarning(warning.IdWarnings));
        }

        [Fact]
        public void WarningDetailsDownloadsADocument()
        {
            var logic = Portal.NewLogic();
            var warning = new WarningDto { Title = "Notice doc", Description = "Body", PublishDate = DateTime.Today };
            logic.Database.AddWarningDto(warning);
            // The document is stored directly with known UTF-8 bytes, so the download can be
            // compared as text.
            logic.Database.AddWarningDocumentDto(new WarningDocumentDto { IdWarnings = warning.IdWarnings, DocumentName = "rules.txt", DocumentBytes = Encoding.UTF8.GetBytes("the rules") });
            using (var browser = new WebSession())
            {
                // A custom grid button is raised with "CUSTOM|<button name>|<row>" as the event
                // argument; here that is the download button of row 0.
                browser.LogIn("admin", "admin").Get("Warnings/WarningDetails.aspx?idWarning=" + warning.IdWarnings)
                    .Post(("__EVENTTARGET", "ctl00$MainContent$ASPxGridView1"), ("__EVENTARGUMENT", "CUSTOM|processOnServerDownloadButton|0"));
                Assert.Equal("the rules", Downloaded(browser));
            }
        }

        [Fact]
        public void MailBoxMarksAMessageRead()
        {
            var logic = Portal.NewLogic();
            // The message belongs to a fixed employee id and has no `Readed` value set here.
            var message = new MailBoxDto { IdMailBox = Guid.NewGuid(), IdEmployees = new Guid("eb4c28d1-77e4-4cb6-948e-37f10eecbe9a") };
            logic.Database.GenericRepository.Insert(message);
            using (var browser = new WebSession())
            {
                browser.LogIn("admin", "admin").Get("time/track/portal/MailBox.aspx");
                // The mark-read button is found by the end of its control name.
                var button = System.Text.RegularExpressions.Regex.Match(browser.Html, "name=\"([^\"]*ButtonReaded)\"").Groups[1].Value;
                // Fails early if no button was found, since posting an empty target would not
                // raise a click.
                Assert.NotEmpty(button);
                browser.Post(("__EVENTTARGET", button));
            }
            // The click must set the stored `Readed` to 1.
            Assert.Equal(1, logic.Database.GetMailBoxDto(message.IdMailBox).Readed);
        }

        [Fact]
        public void AlertListShowsAndDeletesAnAlert()
        {
            string name = "Alert " + Guid.NewGuid().ToString("N").Substring(0, 6);
            // The alert is stored with a short unique name and today's date, so it appears on the
            // list.
            Portal.NewLogic().Database.AddAlertDto(new AlertDto { IdAlerts = Guid.NewGuid(), Name = name, Date = DateTime.Today, Time = "10:00" });
            using (var browser = Admin())
            {
                browser.Get("Alerts/AlertList.aspx");
                // Captures the index N from "DELETE|N" followed by an HTML-encoded quote, and then
                // scans lazily to the alert's name without passing a `</tr>`. Together these keep
                // the index from the same row as the name. `Singleline` lets `.` cross newlines.
                string row = Regex.Match(browser.Html, "DELETE\\|(\\d+)&#39;(?:(?!</tr>).)*?" + name, RegexOptions.Singleline).Groups[1].Value;
                // An empty index means the name was not found in any row that has a delete
                // command.
                Assert.NotEqual("", row);
                browser.Post(("__EVENTTARGET", "ctl00$MainContent$ASPxGridView1"), ("__EVENTARGUMENT", "DELETE|" + row));
                Assert.Contains("Alert deleted successfully", browser.Html);
                // A new logic instance re-reads the alerts from the database after the delete.
                Assert.DoesNotContain(Portal.NewLogic().Database.GetAllAlertDto(), a => a.Name == name);
            }
        }

        // The panels act on the employees that EmployeesDataAssignment.aspx puts in the session; here each opens for the signed-in user.
        [Theory]
        [InlineData("PanelAiSchedule", "ASPxListBoxSchedule")]
        [InlineData("PanelAutomaticInOut", "listBoxDaysToRepeat")]
        [InlineData("PanelCompetences", "ASPxComboBoxSkill")]
        [InlineData("PanelDepartments", "SelectionTree")]
        [InlineData("PanelDocumentsType", "listBoxDocumentsType")]
        [InlineData("PanelEmployeesTypeExtraHours", "ASPxGridViewEmployeesTypeExtraHours")]
        [InlineData("PanelGender", "ASPxRadioButtonListGender")]
        [InlineData("PanelLeaders", "ASPxListBoxTypeOfLevel")]
        [InlineData("PanelMaritalStatus", "ASPxRadioButtonListMaritalStatus")]
        [InlineData("PanelPackageHours", "packagePos")]
        [InlineData("PanelParameters", "ASPxComboBoxGmtTime")]
        [InlineData("PanelProfessionalCategory", "ASPxComboBoxCareerFunction")]
        [InlineData("PanelProofOfLife", "ASPxDateEditDateNextProofOfLife")]
        [InlineData("PanelScalesService", "ASPxComboBoxScale")]
        [InlineData("PanelSchedules", "ASPxComboBoxSchedule")]
        [InlineData("PanelTasks", "listBoxTasks")]
        [InlineData("PanelTraining", "ASPxTextBoxName")]
        [InlineData("PanelVacations", "ASPxComboBoxYear")]
        [InlineData("PanelVacationsNotAllowed", "ASPxDateEditEndDate")]
        [InlineData("PanelVacationsCreate", "ASPxDateEditEndDate")]
        [InlineData("PanelWorkCity", "ASPxComboBoxWorkCity")]
        [InlineData("PanelZones", "listBoxZones")]
        public void PanelOpens(string page, string control)
        {
            // Each case opens the panel straight after sign-in, without going through the
            // assignment page.
            using (var browser = new WebSession().LogIn("admin", "admin"))
            {
                browser.Get("time/track_portal/EmployeesDataAssignment/" + page + ".aspx");
                // The control id named in the case must be present, showing the panel built its
                // main editor.
                Assert.Contains(control, browser.Html);
                Assert.Contains("ButtonSave", browser.Html);
                // Any exception text in the page fails the case, even if the controls rendered.
                Assert.DoesNotContain("Exception", browser.Html);
            }
        }

        [Fact]
        public void PanelGenderAndPanelMaritalStatusWriteNothingWhenNoneIsChosen()
        {
            var logic = Portal.NewLogic();
            var employee = NewEmployee(logic);
            // Both fields are set to 1 in one chained assignment and then saved, so there is a
            // known value to compare against.
            employee.Gender = employee.MaritalStatus = 1;
            logic.Database.UpdateEmployeeDto(employee);
            // Each panel is confirmed with nothing chosen, in its own session assigned for that
            // action.
            using (var browser = Assign(employee, "Gender"))
                browser.Get("time/track_portal/EmployeesDataAssignment/PanelGender.aspx").Post(("ButtonSave", "Confirm"));
            using (var browser = Assign(employee, "Marital status"))
                browser.Get("time/track_portal/EmployeesDataAssignment/PanelMaritalStatus.aspx").Post(("ButtonSave", "Confirm"));
            var stored = logic.Database.GetEmployeeDto(employee.IdEmployees);
            // Both stored values must still be 1, so confirming with no choice changes nothing.
            Assert.Equal((1, 1), (stored.Gender, stored.MaritalStatus));
        }

        [Fact]
        public void PanelDepartmentsMovesTheSelectedEmployeesToADepartment()
        {
            var logic = Portal.NewLogic();
            var employee = NewEmployee(logic);
            var department = new DepartmentDto { IdDepartment = Guid.NewGuid(), Name = "Dept " + Guid.NewGuid().ToString("N"), IdFather = Oids.idDepartment };
            logic.Database.GenericRepository.Insert(department);
            using (var browser = new WebSession())
            {
                browser.LogIn("admin", "admin").Get("EmployeesDataAssignment.aspx");
                // The Department action's option value is found by its exact text, as `Assign`
                // does.
                string option = Regex.Match(browser.Html, "<option value=\"(\\d+)\">\\s*Department\\s*<").Groups[1].Value;
                browser.Post(("ASPxGridView1$sel", employee.IdEmployees.ToString()), ("ASPxComboBoxAction", option), ("ButtonApply", "Apply"));
                browser.Get("time/track_portal/EmployeesDataAssignment/PanelDepartments.aspx");
                // The panel page must not carry the employee's id as any element's value.
                Assert.DoesNotContain("value=\"" + employee.IdEmployees + "\"", browser.Html);
                // The target department is chosen in the panel's tree, and Confirm moves the
                // session's employees into it.
                browser.Post(("TreeDeps$sel", department.IdDepartment.ToString()), ("ButtonSave", "Confirm"));
                Assert.Contains("Employees departament success", browser.Html);
                // The assignment grid lists the employee under the new department.
                browser.Get("EmployeesDataAssignment.aspx").Post(("TreeDeps$sel", department.IdDepartment.ToString()), ("ASPxButtonConsult", "Consult"));
                Assert.Contains(employee.Name, browser.Html.Substring(browser.Html.IndexOf("ASPxGridView1\"")));
            }
            // The move must also be visible in the database, not only in the grid.
            Assert.Equal(department.IdDepartment, logic.Database.GetEmployeeDto(employee.IdEmployees).IdDepartment);
        }

        /// <summary>
        /// Returns the HTML from the first `id"` occurrence onwards, with `ASPxGridView1` as the
        /// default grid. A missing id gives -1, and `Substring` then throws.
        /// </summary>
        private static string Grid(WebSession browser, string id = "ASPxGridView1") => browser.Html.Substring(browser.Html.IndexOf(id + "\""));

        /// <summary>
        /// Returns the first `title: '…'` found in the page's scripts, which is how these pages
        /// show their message popups; if there is none, the result is the empty string.
        /// </summary>
        private static string Alert(WebSession browser) => Regex.Match(browser.Html, "title: '([^']*)'").Groups[1].Value;

        /// <summary>A vacation request made in April for May: found by request date in April, by occurrence date in May.</summary>
        [Fact]
        public void ConsultTrackingRequestsListsTheEmployeesRequests()
        {
            var logic = Portal.NewLogic();
            // The second and third arguments give the employee's name and number, and the name is
            // what the report rows are matched on.
            var employee = NewEmployee(logic, "Tracked requester", 1101);
            // A vacation from 4 to 8 May 2026, processed today.
            var vacation = new VacationDto { IdVacations = Guid.NewGuid(), IdEmployees = employee.IdEmployees, StartDate = new DateTime(2026, 5, 4), EndDate = new DateTime(2026, 5, 8), DateOfProccess = DateTime.Today };
            logic.Database.GenericRepository.Insert(vacation);
            // The tracking request points at the vacation through `IdGeneral` and is dated 10
            // April 2026.
            logic.Database.AddTrackingRequestDto(new TrackingRequestDto { IdTrackingRequests = Guid.NewGuid(), IdEmployeesRequest = employee.IdEmployees, IdEmployeesWhoMadeTheRequest = employee.IdEmployees, IdGeneral = vacation.IdVacations, TypeOfTracking = "vacations", DateRequest = new DateTime(2026, 4, 10) });
            using (var browser = Admin())
            {
                var id = ("TreeDeps$sel", employee.IdEmployees.ToString());
                // An April range finds the request by its request date. `ASPxButton2` is this
                // page's Consult button.
                browser.Get("ConsultTrackingRequests.aspx").Post(id, ("ASPxDateEdit1", "2026-04-01"), ("ASPxDateEdit2", "2026-04-30"), ("ASPxButton2", "Consult"));
                // With the tags stripped, the row must read the name, "Vacations", the start date
                // 04/05/2026 and then the request date 10/04/2026, in that order and in dd/MM/yyyy
                // form.
                Assert.Matches("Tracked requester.*Vacations.*04/05/2026.*10/04/2026", Regex.Replace(Grid(browser), "<[^>]+>", ""));
                // No cell may show the minimum date, which would mean an empty date was rendered.
                Assert.DoesNotContain("01/01/0001", Grid(browser));
                browser.Post(id, ("ASPxDateEdit1", "2026-05-01"), ("ASPxDateEdit2", "2026-05-31"), ("ASPxButton2", "Consult"));
                // By request date, May holds nothing, so the page answers with the no-data popup.
                Assert.Equal("Dont exist data for selected employees and interval", Alert(browser));
                // Ticking search by occurrence date makes May match through the vacation's own
                // dates.
                browser.Post(id, ("ASPxDateEdit1", "2026-05-01"), ("ASPxDateEdit2", "2026-05-31"), ("ASPxCheckBoxSearchByOccurenceDate", "on"), ("ASPxButton2", "Consult"));
                Assert.Contains("Tracked requester", Grid(browser));
                // A start date after the end date is refused before any search is made.
                browser.Post(id, ("ASPxDateEdit1", "2026-05-31"), ("ASPxDateEdit2", "2026-05-01"), ("ASPxButton2", "Consult"));
                Assert.Equal("The start date is greater than the end date", Alert(browser));
            }
        }

        /// <summary>
        /// Inserts one time movement that is approved both plainly and by a superior.
        /// </summary>
        private static void Clock(Logic logic, Guid idEmployee, DateTime date) =>
            logic.Database.GenericRepository.Insert(new MovementDto { IdMoviments = Guid.NewGuid(), IdEmployee = idEmployee, Date = date, Approved = true, ApprovedBySuperior = true, IsTimeMoviment = true });

        /// <summary>An employee clocked in today is listed as in once the statistics are recalculated.</summary>
        [Fact]
        public void StatisticsListShowsWhoIsInToday()
        {
            var logic = Portal.NewLogic();
            var employee = NewEmployee(logic, "Present today", 1102);
            // One movement one minute after midnight today.
            Clock(logic, employee.IdEmployees, DateTime.Today.AddMinutes(1));
            using (var browser = Admin())
            {
                // Radio option 0 with Recalculate rebuilds the statistics and lists this employee.
                browser.Get("StatisticsList.aspx").Post(("ASPxRadioButtonList", "0"), ("ASPxButtonRecalc", "Recalculate"));
                Assert.Contains("Present today", Grid(browser));
                // After switching the radio to 7 and consulting, the employee is no longer in the
                // grid.
                browser.Post(("ASPxRadioButtonList", "7"), ("ASPxButtonConsult", "Consult"));
                Assert.DoesNotContain("Present today", Grid(browser));
            }
        }

        /// <summary>Two movements put an employee on a break, an approved vacation in the vacations, nothing in the others.</summary>
        [Fact]
        public void CalcStatisticsSortsTheEmployeesOfToday()
        {
            var logic = Portal.NewLogic();
            // Three new employees with distinct numbers: one gets two movements, one a vacation,
            // and one nothing.
            Guid onBreak = NewEmployee(logic, "Break taker", 1103).IdEmployees, away = NewEmployee(logic, "Away on vacation", 1104).IdEmployees, other = NewEmployee(logic, "Other today", 1105).IdEmployees;
            Clock(logic, onBreak, DateTime.Today.AddMinutes(1));
            // A second movement a minute after the first puts the employee on a break rather than
            // in.
            Clock(logic, onBreak, DateTime.Today.AddMinutes(2));
            // A vacation covering only today, approved both plainly and by a superior.
            logic.Database.GenericRepository.Insert(new VacationDto { IdVacations = Guid.NewGuid(), IdEmployees = away, StartDate = DateTime.Today, EndDate = DateTime.Today, DateOfProccess = DateTime.Today, Approved = true, ApprovedBySuperior = true });
            // Computes the statistics directly rather than through the page.
            logic.Core.calcStatistics();
            // The statistic lists hold employee ids, which is why the checks below compare against
            // their string form.
            var statistic = logic.Database.GetStatisticListDtoByDate(DateTime.Today);
            Assert.Contains(onBreak.ToString(), statistic.EmployeesOnBreak);
            Assert.DoesNotContain(onBreak.ToString(), statistic.EmployeesIn);
            Assert.Contains(away.ToString(), statistic.EmployeesVacation);
            Assert.Contains(other.ToString(), statistic.EmployeesOthers);
            Assert.DoesNotContain(away.ToString(), statistic.EmployeesOthers);
            // A date with no computed statistic gives null rather than an empty statistic.
            Assert.Null(logic.Database.GetStatisticListDtoByDate(new DateTime(2001, 1, 1)));
        }

        /// <summary>A monthly-faults alert for one employee: saved with its threshold and link, then shown again for editing.</summary>
        [Fact]
        public void AlertDetailsSavesAnAlertForTheSelectedEmployee()
        {
            var logic = Portal.NewLogic();
            var employee = NewEmployee(logic, "Alerted faults", 1106);
            string name = "Faults " + Guid.NewGuid().ToString("N").Substring(0, 6);
            using (var browser = Admin())
            {
                browser.Get("Alerts/AlertDetails.aspx");
                // The MonthFaults type's option value, matched by the start of its text.
                string type = Regex.Match(browser.Html, "<option value=\"(\\d+)\">\\s*MonthFaults").Groups[1].Value;
                // Posting the combo as the event target runs its change handler on the server,
                // which fills the type's message template.
                browser.Post(("ASPxComboBoxType", type), ("__EVENTTARGET", "ctl00$MainContent$ASPxComboBoxType"));
                Assert.Contains("Atingiu o limite de faltas mensais", browser.Html);
                // A blank name is refused with a popup before anything is stored.
                browser.Post(("ASPxTextBoxName", ""), ("ButtonSave", "Save"));
                Assert.Equal("Please fill out the field of assignment name", Alert(browser));
                // The alert is for the chosen employee, with a threshold of 3 and a run time of
                // 09:30.
                browser.Post(("TreeDeps$sel", employee.IdEmployees.ToString()), ("ASPxTextBoxName", name), ("ASPxSpinProperties", "3"), ("ASPxTimeEditTime", "09:30"), ("ButtonSave", "Save"));
                Assert.Equal("Alert added successfully", Alert(browser));
                var alert = Assert.Single(logic.Database.GetAllAlertDto(), a => a.Name == name);
                // The threshold is stored as the string "3" in `Properties`, next to the time
                // "09:30".
                Assert.Equal(("3", "09:30"), (alert.Properties, alert.Time));
                // Exactly one employee link is stored for the alert, and it is the chosen
                // employee.
                Assert.Equal(employee.IdEmployees, Assert.Single(logic.Database.GetEmployeeAlertListDtoByAlert(alert.IdAlerts)).IdEmployees);
                // Reopening by `idAlerts` fills the name box with the saved name.
                Assert.Contains("value=\"" + name + "\"", browser.Get("Alerts/AlertDetails.aspx?idAlerts=" + alert.IdAlerts).Html);
                // A non-Guid id gets its own popup instead of the form.
                Assert.Equal("The id is not valid", Alert(browser.Get("Alerts/AlertDetails.aspx?idAlerts=x")));
            }
        }

        /// <summary>A month-late alert keeps its limit, and a documents-not-filled alert saved with item 10 alone shows that item alone again.</summary>
        /// <summary>A type chosen fills its own templates; a month-late limit and the documents chosen are kept.</summary>
        [Fact]
        public void AlertDetailsFillsTheTypesTemplatesAndKeepsTheMonthLateLimitAndTheDocumentsChosen()
        {
            var logic = Portal.NewLogic();
            var employee = NewEmployee(logic, "Alerted lates", 1107);
            string name = "Lates " + Guid.NewGuid().ToString("N").Substring(0, 6);
            // A documents-not-filled alert whose `Properties` lists item 10 followed by a
            // semicolon.
            var documents = new AlertDto { Name = "Documents " + name, IdAlertType = Oids.idAlertsTypeDocumentsNotFilled, Properties = "10;", Time = "09:00", DaysToRepeat = "" };
            logic.Database.AddAlertDto(documents);
            using (var browser = Admin())
            {
                browser.Get("Alerts/AlertDetails.aspx");
                // For each type, choosing it must put that type's subject template into an input's
                // value.
                foreach (var (typeName, subject) in new[] { ("MonthExtraHours", "horas extra mensais"), ("LateLimite", "atrasos mensais") })
                {
                    string chosen = Regex.Match(browser.Html, "<option value=\"(\\d+)\">\\s*" + typeName + "\\s*<").Groups[1].Value;
                    Assert.Contains("value=\"Atingiu o limite de " + subject + "\"", browser.Post(("ASPxComboBoxType", chosen), ("__EVENTTARGET", "ctl00$MainContent$ASPxComboBoxType")).Html);
                }
                string type = Regex.Match(browser.Html, "<option value=\"(\\d+)\">\\s*MonthLate").Groups[1].Value;
                browser.Post(("ASPxComboBoxType", type), ("__EVENTTARGET", "ctl00$MainContent$ASPxComboBoxType"));
                // The month-late alert is saved with a limit of 4 for the employee.
                browser.Post(("TreeDeps$sel", employee.IdEmployees.ToString()), ("ASPxTextBoxName", name), ("ASPxSpinProperties", "4"), ("ASPxTimeEditTime", "09:30"), ("ButtonSave", "Save"));
                Assert.Equal("Alert added successfully", Alert(browser));
                var alert = Assert.Single(logic.Database.GetAllAlertDto(), a => a.Name == name);
                Assert.Equal("4", alert.Properties);
                // Reopened, the spin editor shows 4 again.
                Assert.Matches("ASPxSpinProperties\"[^>]*value=\"4\"", browser.Get("Alerts/AlertDetails.aspx?idAlerts=" + alert.IdAlerts).Html);
                // The documents alert saved with item 10 alone shows that one item's text in the
                // drop-down box.
                Assert.Matches("ASPxDropDownEditProperties\" type=\"text\" value=\"Email pessoal; \"", browser.Get("Alerts/AlertDetails.aspx?idAlerts=" + documents.IdAlerts).Html);
                // Both alerts are deleted, so later tests that read every alert do not meet them.
                foreach (var made in new[] { alert, documents })
                    logic.Database.GenericRepository.Delete<AlertDto>(made.IdAlerts);
            }
        }

        /// <summary>Two alerts open in two tabs of one browser: saving the first keeps the employee links of the second.</summary>
        [Fact]
        public void AlertDetailsSavedInOneTabKeepsTheLinksOfTheAlertOpenInAnother()
        {
            var logic = Portal.NewLogic();
            var employees = new[] { NewEmployee(logic, "Alerted first", 1108), NewEmployee(logic, "Alerted second", 1109) };
            var alerts = employees.Select(employee =>
            {
                // Each alert gets a short unique name, the month-faults type, a limit of 3 and a
                // time of 09:00.
                var alert = new AlertDto { Name = "Tab " + Guid.NewGuid().ToString("N").Substring(0, 6), IdAlertType = Oids.idAlertsTypeMonthFaults, Properties = "3", Time = "09:00" };
                logic.Database.AddAlertDto(alert);
                // Each alert is linked to exactly one employee: the first employee to the first
                // alert and the second to the second.
                logic.Database.AddEmployeeAlertDto(new EmployeeAlertDto { IdAlerts = alert.IdAlerts, IdEmployees = employee.IdEmployees, LastProcess = DateTime.Today });
                return alert;
            }).ToList();
            using (var browser = Admin())
            {
                browser.Get("Alerts/AlertDetails.aspx?idAlerts=" + alerts[0].IdAlerts);
                // The second alert is opened in a new tab of the same browser session, after the
                // first one.
                browser.NewTab().Get("Alerts/AlertDetails.aspx?idAlerts=" + alerts[1].IdAlerts);
                // This post goes through `browser`, so it saves the first alert, with the first
                // employee picked in the tree.
                browser.Post(("TreeDeps$sel", employees[0].IdEmployees.ToString()), ("ButtonSave", "Save"));
                Assert.Equal("Alert updated successfully", Alert(browser));
            }
            for (int i = 0; i < 2; i++)
            {
                // Each alert must still have exactly its own employee, so saving the first did not
                // copy or drop the second's link.
                Assert.Equal(employees[i].IdEmployees, Assert.Single(logic.Database.GetEmployeeAlertListDtoByAlert(alerts[i].IdAlerts)).IdEmployees);
                logic.Database.GenericRepository.Delete<AlertDto>(alerts[i].IdAlerts);
            }
        }

        /// <summary>An e-mail an alert sent to an employee is listed for its dates and exported to Excel.</summary>
        [Fact]
        public void AlertExportEmailsListsAndExportsTheSentEmails()
        {
            var logic = Portal.NewLogic();
            var employee = NewEmployee(logic, "Mailed alert", 1107);
            // The link refers to a freshly generated alert id with no alert row stored for it.
            var link = new EmployeeAlertDto { IdEmployeesAlerts = Guid.NewGuid(), IdAlerts = Guid.NewGuid(), IdEmployees = employee.IdEmployees };
            logic.Database.AddEmployeeAlertDto(link);
            // The sent e-mail is written straight into `AlertsEmail`, sent on 10 March 2026 at
            // 09:30.
            logic.Database.GenericRepository.Execute("INSERT INTO AlertsEmail (IdAlertsEmail, IdEmployeesAlerts, IdAlerts, DateSend, EmailsToSend, SubjecToSend, BodyToSend) VALUES (@Id, @Link, @Alert, @Date, 'alerted@example.com', 'Limit reached', 'Body')",
                new { Id = Guid.NewGuid(), Link = link.IdEmployeesAlerts, Alert = link.IdAlerts, Date = new DateTime(2026, 3, 10, 9, 30, 0) });
            using (var browser = Admin())
            {
                // The e-mails button on the alert list leads on to the page that lists sent
                // e-mails.
                browser.Get("Alerts/AlertList.aspx").Post(("ButtonExportAlertsEmails", "E-mails"));
                // One array of inputs is reused. Index 1 is the start date and is changed later.
                var inputs = new[] { ("TreeDeps$sel", employee.IdEmployees.ToString()), ("ASPxDateEditStartDate", "2026-03-01"), ("ASPxDateEditEndDate", "2026-03-31"), ("ASPxButtonConsult", "Consult") };
                // With the tags stripped, the row must show the name, the date 10/03/2026, the
                // recipient and the subject, in that order.
                Assert.Matches("Mailed alert.*10/03/2026.*alerted@example.com.*Limit reached", Regex.Replace(browser.Post(inputs).Html, "<[^>]+>", ""));
                // The Excel response starts with "PK", the zip signature that .xlsx files begin
                // with.
                Assert.StartsWith("PK", browser.Post(("ButtonExcel", "Excel")).Html);
                // A start date of 11 March excludes the e-mail sent on the 10th.
                inputs[1] = ("ASPxDateEditStartDate", "2026-03-11");
                // The session now holds the Excel file rather than the page, so the page is
                // fetched again before posting.
                Assert.DoesNotContain("Limit reached", browser.Get("Alerts/AlertExportEmails.aspx").Post(inputs).Html);
            }
        }

        /// <summary>
        /// A day's treatment: observations, manual extra hours and a corrected entry saved through the grid's edit row;
        /// once the day is validated other changes are refused.
        /// </summary>
        [Fact]
        public void EmployeesTreatmentSavesADaysTreatment()
        {
            var logic = Portal.NewLogic();
            var employee = NewEmployee(logic, "Treated day", 1108);
            // `none` is the minimum date returned by `SharedUtils`, used here as the empty value
            // of the manual fields.
            DateTime day = new DateTime(2026, 3, 2), none = SharedUtils.GetMinimunDate();
            // One work-summary day on 2 March 2026, with movements at 08:00 and 17:00 and no
            // manual values set.
            var resume = new WorkResumeDto { IdWorkResume = Guid.NewGuid(), IdEmployee = employee.IdEmployees, Date = day, StartOfDay = day, EndOfDay = day.GetEndDay(),
                M1 = day.AddHours(8), M2 = day.AddHours(17), ExtraHoursManualValue = none, EfectiveWorkHoursManualValue = none };
            logic.Database.AddWorkResumeDto(resume);
            const string Table = "ctl00$MainContent$gridExceptionList";
            // The employee selection goes with every post, so the grid keeps showing this
            // employee's day.
            var employeeSelected = ("TreeDeps$sel", employee.IdEmployees.ToString());
            using (var browser = Admin())
            {
                browser.Get("EmployeesTreatment.aspx").Post(employeeSelected, ("ASPxDateEdit1", "2026-03-02"), ("ASPxDateEdit2", "2026-03-02"), ("ASPxButtonConsult", "Consult"));
                // The 08:00 movement shows in the exceptions grid.
                Assert.Contains("08:00", Grid(browser, "gridExceptionList"));
                // "EDIT|0" opens the day's row for editing.
                browser.Post(employeeSelected, ("__EVENTTARGET", Table), ("__EVENTARGUMENT", "EDIT|0"));
                // The edit row's `$ed28`, `$ed22` and `$ed6` fields take an observation, manual
                // extra hours of 01:30 and a corrected entry at 08:30.
                browser.Post(employeeSelected, ("__EVENTTARGET", Table), ("__EVENTARGUMENT", "UPDATE"), ("$ed28", "Checked day"), ("$ed22", "01:30"), ("$ed6", "08:30"));
                Assert.Contains("Checked day", Grid(browser, "gridExceptionList"));
                var saved = logic.Database.GetWorkResumeListDto(new List<Guid> { employee.IdEmployees }, day, day.GetEndDay()).Single();
                // Typing an extra-hours value flags that day's extra hours as manual.
                Assert.True(saved.ExtraHoursManual);
                // Worked case: the duration is stored as an offset from the minimum date, so 01:30
                // becomes `none` plus 90 minutes.
                Assert.Equal(none.AddMinutes(90), saved.ExtraHoursManualValue);
                // The corrected entry exists as a movement at 08:30, that is, the day plus 8.5
                // hours.
                Assert.NotNull(logic.Database.GetMovementDtoByEmployeeAndDate(employee.IdEmployees, day.AddHours(8.5), false));

                saved.Closed = true;
                // The day is marked closed straight in the database.
                logic.Database.UpdateWorkResumeDto(saved);
                // Consults again to reload the now-closed day, then opens row 0 for editing.
                browser.Post(employeeSelected, ("ASPxButtonConsult", "Consult")).Post(employeeSelected, ("__EVENTTARGET", Table), ("__EVENTARGUMENT", "EDIT|0"));
                browser.Post(employeeSelected, ("__EVENTTARGET", Table), ("__EVENTARGUMENT", "UPDATE"), ("$ed4", "on"), ("$ed28", "Changed validated"));
                // Saving a closed day is refused with a message.
                Assert.Contains("Validated day it is not possible to make changes", browser.Html);
                // The earlier observation is still the stored one, so nothing from the refused
                // edit was written.
                Assert.Equal("Checked day", logic.Database.GetWorkResumeListDto(new List<Guid> { employee.IdEmployees }, day, day.GetEndDay()).Single().Observations);
            }
        }

        /// <summary>An employee edited on the form is found in the employee list; the required number and name are refused when empty.</summary>
        [Fact]
        public void EmployeeDetailsEditsAnEmployeeFoundInTheList()
        {
            var logic = Portal.NewLogic();
            var employee = NewEmployee(logic, "Edited employee", 1109);
            using (var browser = Admin())
            {
                // Opening by `idEmployee` fills the form with the stored employee.
                browser.Get("EmployeeDetails.aspx?idEmployee=" + employee.IdEmployees);
                Assert.Contains("value=\"Edited employee\"", browser.Html);
                // A name of a single space is refused as a missing name.
                Assert.Equal("Name is required", Alert(browser.Post(("ASPxTextBoxName", " "), ("ButtonSave", "Save"))));
                // An empty number is refused with its own message.
                Assert.Equal("Number employee is required", Alert(browser.Post(("ASPxTextBoxNumber", ""), ("ButtonSave", "Save"))));
                // A valid save with a new number, name and personal e-mail.
                browser.Post(("ASPxTextBoxNumber", "1110"), ("ASPxTextBoxName", "Renamed employee"), ("ASPxTextBoxPersonalEmail", "alerted@example.com"), ("ButtonSave", "Save"));
                Assert.Equal("Data saved successfully", Alert(browser));
                // The employee list shows the new name.
                Assert.Contains("Renamed employee", browser.Get("EmployeeList.aspx").Html);
            }
            var saved = logic.Database.GetEmployeeDto(employee.IdEmployees);
            // The stored number is 1110, and the e-mail read back through `PersonalEmailDecrypt`
            // equals the one typed.
            Assert.Equal((1110, "alerted@example.com"), (saved.Number, saved.PersonalEmailDecrypt));
        }

        /// <summary>
        /// The licence stand-in allows no users, so a new employee is refused on the form; the data-layer call the form makes
        /// after that check adds one that the employee list then shows, and it counts against the limit.
        /// </summary>
        [Fact]
        public void EmployeeDetailsRefusesANewEmployeeOverTheUsersLimit()
        {
            using (var browser = Admin())
            {
                // The form save of a new employee is refused with the employee-limit popup.
                browser.Get("EmployeeDetails.aspx").Post(("ASPxTextBoxNumber", "1111"), ("ASPxTextBoxName", "New over limit"), ("ButtonSave", "Save"));
                Assert.Equal("This license has reached the limit of allowed employees can not add more", Alert(browser));
            }
            var logic = Portal.NewLogic();
            // Counts the employees before the direct insert.
            int count = logic.DbMethods.getEmployeesCount();
            // Adds the employee through the data layer directly, bypassing the form.
            Assert.True(logic.Database.AddEmployeeDto(new EmployeeDto { IdEmployees = Guid.NewGuid(), Number = 1111, Name = "Created employee", Enable = true, IdDepartment = Oids.idDepartment }));
            // The count must rise by exactly one.
            Assert.Equal(count + 1, logic.DbMethods.getEmployeesCount());
            using (var browser = Admin())
                Assert.Contains("Created employee", browser.Get("EmployeeList.aspx").Html);
        }

        // The report document's cells, in order, joined by "|".
        private static string ReportCells(WebSession browser) =>
            string.Join("|", Regex.Matches(browser.Html, "<div>([^<]*)</div>").Cast<Match>().Select(m => m.Groups[1].Value));

        /// <summary>Contracts that end from today to the end date are listed soonest first; one already ended and one ending later are not.</summary>
        [Fact]
        public void ReportEmployeesContractsListsTheContractsEndingByTheEndDate()
        {
            var logic = Portal.NewLogic();
            // A new employee with number 3101 and a unique name, so the report rows can be
            // matched.
            var employee = NewEmployee(logic, "Contracted " + Guid.NewGuid().ToString("N"), 3101);
            var contract = new ContractDto { IdContract = Guid.NewGuid(), Name = "Term " + Guid.NewGuid().ToString("N") };
            logic.Database.AddContractDto(contract);
            // Formats a day relative to today as dd-MM-yyyy, the form the report prints.
            string day(int days) => DateTime.Today.AddDays(days).ToString("dd-MM-yyyy");
            // Contracts ending in 20, 10, 400 and -5 days, each starting 300 days before its end.
            // They are inserted out of order so that the report's sort is tested.
            foreach (int ends in new[] { 20, 10, 400, -5 })
                logic.Database.GenericRepository.Execute("INSERT INTO EmployeesContracts (IdEmployeesContracts, IdEmployee, IdContract, StartDate, EndDate) VALUES (@Id, @Employee, @Contract, @Start, @End)",
                    new { Id = Guid.NewGuid(), Employee = employee.IdEmployees, Contract = contract.IdContract, Start = DateTime.Today.AddDays(ends - 300), End = DateTime.Today.AddDays(ends) });
            using (var browser = Admin())
            {
                // The report's end date is today plus 30 days.
                browser.Get("ReportEmployeesContracts.aspx").Post(("TreeDeps$sel", employee.IdEmployees.ToString()), ("ASPxDateEdit1", DateTime.Today.AddDays(30).ToString("yyyy-MM-dd")), ("ASPxButtonReport", "Generate"));
                string report = ReportCells(browser);
                Assert.Contains("Period: " + DateTime.Today.ToString("dd-MM-yyyy") + " to " + day(30), report);
                // Worked case: the contract ending in 10 days (start -290) comes before the one
                // ending in 20 (start -280). Each row opens with the number, the name,
                // "Department" and the contract name.
                Assert.Matches("3101\\|" + employee.Name + "\\|Department\\|" + contract.Name + "\\|" + day(-290) + "\\|" + day(10) + "\\|3101\\|.*\\|" + day(-280) + "\\|" + day(20), report);
                Assert.DoesNotContain(day(400), report);
                // The contract ending in 400 days is past the end date and the one that ended 5
                // days ago is before today, so neither row appears.
                Assert.DoesNotContain(day(-5), report);
            }
        }

        /// <summary>The end date must be after now (today's date counts as past); employees without a contract ending by then get the no-data alert.</summary>
        [Fact]
        public void ReportEmployeesContractsRefusesAPastEndDateAndSaysWhenNoContractEnds()
        {
            var logic = Portal.NewLogic();
            // The employee selection as a ready-made form pair for the new employee, who has no
            // contracts.
            var employee = ("TreeDeps$sel", NewEmployee(logic, "Uncontracted", 3102).IdEmployees.ToString());
            using (var browser = Admin())
            {
                // Today's date as the end date gets the popup that the end date must be greater
                // than the current date.
                browser.Get("ReportEmployeesContracts.aspx").Post(employee, ("ASPxDateEdit1", DateTime.Today.ToString("yyyy-MM-dd")), ("ASPxButtonReport", "Generate"));
                Assert.Equal("The end date of the time period must be greater than the current date", Alert(browser));
                // A valid end date 30 days out still finds no contract, so the no-data popup is
                // shown.
                browser.Post(employee, ("ASPxDateEdit1", DateTime.Today.AddDays(30).ToString("yyyy-MM-dd")), ("ASPxButtonReport", "Generate"));
                Assert.Equal("There arent data to generate the report", Alert(browser));
            }
        }

        /// <summary>Each employee's salary values dated in the chosen month are added up per salary type; the next month's are not.</summary>
        [Fact]
        public void ReportEmployeeSalaryAddsUpTheMonthsSalaryPerType()
        {
            var logic = Portal.NewLogic();
            var employee = NewEmployee(logic, "Paid " + Guid.NewGuid().ToString("N"), 3103);
            // Base 1000 on 31 March, Bonus 150.5 and 49.5 in March, and a Bonus of 950 on 1 April
            // that falls outside the month.
            foreach (var (type, value, date) in new[] { ("Base", 1000.0, "2025-03-31"), ("Bonus", 150.5, "2025-03-01"), ("Bonus", 49.5, "2025-03-15"), ("Bonus", 950.0, "2025-04-01") })
                logic.Database.GenericRepository.Execute("INSERT INTO EmployeesSalary (IdEmployeesSalary, IdEmployee, SalaryType, Value, Date) VALUES (@Id, @Employee, @Type, @Value, @Date)",
                    new { Id = Guid.NewGuid(), Employee = employee.IdEmployees, Type = type, Value = value, Date = DateTime.Parse(date) });
            using (var browser = Admin())
            {
                // Any day in March (here the 20th) selects the whole month.
                browser.Get("time/track/ReportEmployeeSalary.aspx").Post(("TreeDeps$sel", employee.IdEmployees.ToString()), ("ASPxDateEdit1", "2025-03-20"), ("ASPxButtonReport", "Generate"));
                string report = ReportCells(browser);
                Assert.Contains("Month: 03-2025", report);
                // Worked case: Base is 1000,00 and the March bonuses add up to 150.5 + 49.5 =
                // 200,00. The 950 from April is not included. Values print with a comma as the
                // decimal separator.
                Assert.Contains("3103|" + employee.Name + "|Department|Base|1000,00|3103|" + employee.Name + "|Department|Bonus|200,00|", report);
                browser.Post(("TreeDeps$sel", employee.IdEmployees.ToString()), ("ASPxDateEdit1", "2025-05-20"), ("ASPxButtonReport", "Generate"));
                // May has no salary rows, so the no-data popup is shown.
                Assert.Equal("There arent data to generate the report", Alert(browser));
            }
        }
    }
}
