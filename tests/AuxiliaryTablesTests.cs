/*
 * End-to-end tests that drive the portal's auxiliary-table, zone, profile, extra-hour-type and
 * configuration pages over HTTP as the admin user, then check both the returned HTML and the
 * stored rows read back through Portal.NewLogic(). Grid pages are driven the way a user would
 * drive them, by posting __EVENTTARGET and __EVENTARGUMENT pairs in order: NEW opens a row, UPDATE
 * submits its editor fields, and EDIT|n, DELETE|n and PAGE|n act on rows and pages. The Row and
 * Target helpers pull row indexes and postback targets out of the current HTML, so each command
 * addresses the row that shows the test's own data. Most tests put a Guid fragment into names so
 * the rows they look up are unique. A few tests delete what they inserted at the end.
 */
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;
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
    /// xUnit does not run tests in parallel with one another when they share the "portal"
    /// collection, so these tests run one at a time against the same portal and database.
    /// </summary>
    [Collection("portal")]
    public class AuxiliaryTablesTests
    {
        /// <summary>
        /// The full postback name of the page's main grid; posting it as __EVENTTARGET sends a grid
        /// command such as NEW, UPDATE, EDIT|n, DELETE|n or PAGE|n.
        /// </summary>
        const string Grid = "ctl00$MainContent$ASPxGridView1";

        [Fact]
        public void DepartmentDetailsSavesANewDepartment()
        {
            // With no idDepartment in the query, saving creates a department, and the test checks
            // both the success message and a stored row with that name and code.
            using (var browser = Admin())
            {
                browser.Get("Configurations/DepartmentDetails.aspx").Post(("ASPxTextBoxName", "Dept saved"), ("ASPxTextBoxCode", "DS"), ("ButtonSave", "Save"));
                Assert.Contains("Data saved successfully", browser.Html);
                Assert.Contains(Portal.NewLogic().Database.GetAllDepartmentDto(), d => d.Name == "Dept saved" && d.Code == "DS");
            }
        }

        [Fact]
        public void DepartmentDetailsRefusesToSaveADepartmentItCannotFind()
        {
            using (var browser = Admin())
            {
                // A fresh Guid matches no department, so the page must answer with the invalid-id
                // message instead of creating or updating anything.
                browser.Get("Configurations/DepartmentDetails.aspx?idDepartment=" + Guid.NewGuid()).Post(("ASPxTextBoxName", "Dept gone"), ("ButtonSave", "Save"));
                Assert.Contains("The id is not valid", browser.Html);
            }
        }

        [Fact]
        public void ReasonDetailsCreatesAReason()
        {
            using (var browser = Admin())
            {
                // The abbreviation is posted as well as the name, and the stored reason is then
                // looked up by its name.
                browser.Get("Configurations/ReasonDetails.aspx").Post(("ASPxTextBoxName", "Reason created"), ("ASPxTextBoxabbreviation", "RC"), ("ButtonSave", "Save"));
                Assert.Contains("Reason created successfully", browser.Html);
                Assert.Contains(Portal.NewLogic().Database.GenericRepository.GetAll<ReasonDto>(), r => r.Name == "Reason created");
            }
        }

        /// <summary>
        /// Runs once per page; both grids take the name in editor ed1 and a time in ed3, for
        /// example "00:30" for the break type.
        /// </summary>
        [Theory]
        [InlineData("Configurations/BreakTypeList.aspx", "Lunch break", "00:30")]
        [InlineData("Zones/ZoneList.aspx", "Zone added", "08:00")]
        public void GridListAddsARow(string url, string name, string time)
        {
            using (var browser = Admin())
            {
                // NEW comes first so the grid has a new row open; the UPDATE postback that follows
                // carries that row's editor values.
                browser.Get(url).Post(("__EVENTTARGET", Grid), ("__EVENTARGUMENT", "NEW"));
                browser.Post(("__EVENTTARGET", Grid), ("__EVENTARGUMENT", "UPDATE"), ("ASPxGridView1$ed1", name), ("ASPxGridView1$ed3", time));
                // A fresh Get reloads the list, so the name has to come from stored data and not
                // from the postback response.
                Assert.Contains(name, browser.Get(url).Html);
            }
        }

        [Fact]
        public void BreakTypeListDeletesTheSelectedType()
        {
            // Guid format "N" gives 32 hex digits with no hyphens, so the name is unique and
            // cannot match another row.
            var type = new BreakTypeDto { Name = "Tea " + Guid.NewGuid().ToString("N") };
            Portal.NewLogic().Database.AddBreakTypeDto(type);
            using (var browser = Admin())
            {
                // Selects the row by posting the type's id as the grid selection, then presses the
                // page's Delete button. The same response must no longer show the name.
                browser.Get("Configurations/BreakTypeList.aspx").Post(("ASPxGridView1$sel", type.IdBreakType.ToString()), ("ASPxButtonDelete", "Delete"));
                Assert.DoesNotContain(type.Name, browser.Html);
            }
            // Checked after the session is closed: the type must be gone from storage as well as
            // from the page.
            Assert.DoesNotContain(Portal.NewLogic().Database.GenericRepository.GetAll<BreakTypeDto>(), t => t.IdBreakType == type.IdBreakType);
        }

        [Fact]
        public void BreakTypeListRowDeleteKeepsTheBuiltInLunchType()
        {
            using (var browser = Admin())
            {
                browser.Get("Configurations/BreakTypeList.aspx");
                // The ">Lunch<" pattern matches only a cell whose whole text is Lunch. Its DELETE
                // index is posted, and the built-in lunch type must still be stored afterwards.
                browser.Post(("__EVENTTARGET", Grid), ("__EVENTARGUMENT", "DELETE|" + Row(browser.Html, "DELETE", ">Lunch<")));
            }
            Assert.Contains(Portal.NewLogic().Database.GenericRepository.GetAll<BreakTypeDto>(), t => t.IdBreakType == Oids.idBreakTypeLunch);
        }

        [Fact]
        public void ProfileDetailsAddsAProfileShownInTheList()
        {
            // The first six hex digits of a Guid give a short name such as "Prof 1a2b3c".
            string name = "Prof " + Guid.NewGuid().ToString("N").Substring(0, 6);
            using (var browser = Admin())
            {
                browser.Get("Users/ProfileList.aspx").Post(("ButtonNew", "New"));
                // Ticks the tree's node "0" along with the name, so the new profile gets exactly
                // one permission, which Assert.Single checks against the function-role rows.
                browser.Post(("TextBoxName", name), ("ASPxTreeView1", "0"), ("ButtonAdd", "Save"));
                Assert.Contains("Permissions added with success", browser.Html);
                // Single throws if no role, or more than one role, has this name.
                var role = Portal.NewLogic().Database.GenericRepository.GetAll<RoleDto>().Single(r => r.Name == name);
                Assert.Single(Portal.NewLogic().Database.GetAllFunctionRoleDto(), f => f.IdRoles == role.IdRoles);
                Assert.Contains(name, browser.Get("Users/ProfileList.aspx").Html);
            }
        }

        /// <summary>Opens an auxiliary table, adds a row through the grid's new row and reads it back.</summary>
        private static void AddsARow(string url, string name)
        {
            // Opens its own admin session. Only editor ed1 is filled, so each of these tables must
            // save a row from the name alone.
            using (var browser = new WebSession())
            {
                browser.LogIn("admin", "admin").Get(url);
                browser.Post(("__EVENTTARGET", Grid), ("__EVENTARGUMENT", "NEW"));
                browser.Post(("__EVENTTARGET", Grid), ("__EVENTARGUMENT", "UPDATE"), ("ASPxGridView1$ed1", name));
                Assert.Contains(name, browser.Get(url).Html);
            }
        }

        /// <summary>
        /// Each one-line test runs AddsARow on another auxiliary page with its own fixed name.
        /// </summary>
        [Fact] public void ContractsAddsARow() => AddsARow("AuxiliaryTables/Contracts.aspx", "Contract added");

        [Fact] public void CountriesAddsARow() => AddsARow("AuxiliaryTables/Countries.aspx", "Country added");

        [Fact] public void SkillsAddsARow() => AddsARow("AuxiliaryTables/Skills.aspx", "Skill added");

        [Fact] public void QualificationsAddsARow() => AddsARow("AuxiliaryTables/Qualifications.aspx", "Degree added");

        [Fact] public void DocumentsTypeListAddsARow() => AddsARow("AuxiliaryTables/DocumentsTypeList.aspx", "Document added");

        [Fact] public void MaterialRequestOptionsListAddsARow() => AddsARow("AuxiliaryTables/MaterialRequestOptionsList.aspx", "Option added");

        [Fact]
        public void ContingentsAddsARow()
        {
            using (var browser = new WebSession())
            {
                browser.LogIn("admin", "admin").Get("AuxiliaryTables/Contingents.aspx");
                browser.Post(("__EVENTTARGET", Grid), ("__EVENTARGUMENT", "NEW"));
                // This grid's editors are posted by their short names: ed1 takes the code "CT7",
                // ed2 the name, and ed4 to ed7 take the numbers posted here.
                browser.Post(("__EVENTTARGET", Grid), ("__EVENTARGUMENT", "UPDATE"), ("$ed1", "CT7"), ("$ed2", "Contingent added"), ("$ed4", "0"), ("$ed5", "1"), ("$ed6", "1"), ("$ed7", "5"));
                Assert.Contains("Contingent added", browser.Get("AuxiliaryTables/Contingents.aspx").Html);
            }
        }

        [Fact]
        public void CostCenterDetailsSavesACostCenter()
        {
            using (var browser = new WebSession())
            {
                browser.LogIn("admin", "admin").Get("AuxiliaryTables/CostCenterDetails.aspx");
                // Saving on the details page is checked through the list page, which must show the
                // new cost center's name.
                browser.Post(("ASPxTextBoxName", "Cost center added"), ("ASPxTextBoxCode", "CC7"), ("ButtonSave", "Save"));
                Assert.Contains("Cost center added", browser.Get("AuxiliaryTables/CostCenterList.aspx").Html);
            }
        }

        [Fact]
        public void CostCenterDetailsStoresTheChosenParentCostCenter()
        {
            var logic = Portal.NewLogic();
            // The parent is stored directly under Oids.idCostCenter, so the details page's tree
            // can offer it as a choice.
            var parent = new CostCenterDto { Name = "CC " + Guid.NewGuid().ToString("N"), IdParent = Oids.idCostCenter };
            logic.Database.AddCostCenterDto(parent);
            string name = "CC child " + Guid.NewGuid().ToString("N");
            using (var browser = new WebSession())
            {
                browser.LogIn("admin", "admin").Get("AuxiliaryTables/CostCenterDetails.aspx");
                // The tree on the details page must not offer the department id as an option
                // value.
                Assert.DoesNotContain("value=\"" + Oids.idDepartment + "\"", browser.Html);
                // Picks the parent by posting its id as the tree selection, then saves a child
                // with a unique name.
                browser.Post(("ASPxTextBoxName", name), ("TreeDeps$sel", parent.IdCostCenter.ToString()), ("ButtonSave", "Save"));
            }
            // The child is found by its unique name, and its stored IdParent must be the chosen
            // parent's id.
            Assert.Equal(parent.IdCostCenter, logic.Database.GetAllCostCenterDto().Single(c => c.Name == name).IdParent);
        }

        [Fact]
        public void CostCenterDetailsKeepsTheListedNameWhenTheNewOneIsTaken()
        {
            var logic = Portal.NewLogic();
            var costCenter = new CostCenterDto { Name = "CC " + Guid.NewGuid().ToString("N"), IdParent = Oids.idCostCenter };
            logic.Database.AddCostCenterDto(costCenter);
            using (var browser = Admin())
            {
                // Renames an existing cost center to "CostCenter", a name this test expects is
                // already taken, so the save must be refused with the duplicate-name message.
                browser.Get("AuxiliaryTables/CostCenterDetails.aspx?idCostCenter=" + costCenter.IdCostCenter).Post(("ASPxTextBoxName", "CostCenter"), ("ButtonSave", "Save"));
                Assert.Contains("The name for this cost center already exists", browser.Html);
                // The list is requested with PAGE|-1 before the name is searched, so the row can
                // be found even if it is not on the first page.
                browser.Get("AuxiliaryTables/CostCenterList.aspx").Post(("__EVENTTARGET", Grid), ("__EVENTARGUMENT", "PAGE|-1"));
                // The listed name must still be the original one, because the refused rename
                // changed nothing.
                Assert.Contains(costCenter.Name, browser.Html);
            }
            // Removes the inserted cost center so it does not stay in the shared database.
            logic.Database.DeleteCostCenterDto(costCenter.IdCostCenter);
        }

        [Fact] public void AptitudeExamsAddsARow() => AddsARow("AuxiliaryTables/AptitudeExams.aspx", "Exam added");

        [Fact] public void CitiesAddsARow() => AddsARow("AuxiliaryTables/Cities.aspx", "City added");

        [Fact] public void MovimentsReasonsAddsARow() => AddsARow("AuxiliaryTables/MovimentsReasons.aspx", "Reason added");

        [Fact] public void NationalitiesAddsARow() => AddsARow("AuxiliaryTables/Nationalities.aspx", "Nationality added");

        [Fact] public void OperationalRequirementsAddsARow() => AddsARow("AuxiliaryTables/OperationalRequirements.aspx", "Requirement added");

        [Fact] public void ProfessionalCategoryAddsARow() => AddsARow("AuxiliaryTables/ProfessionalCategory.aspx", "Category added");

        // The grid row index that a command link (EDIT, DELETE) of the row showing text carries.
        static string Row(string html, string command, string text) =>
            Regex.Match(html, command + "\\|(\\d+)&#39;(?:(?!</tr>).)*?" + text, RegexOptions.Singleline).Groups[1].Value;

        [Fact]
        public void DepartmentListShowsTheDepartmentsDepartmentDetailsReturnsTo()
        {
            string name = "Listed dept " + Guid.NewGuid().ToString("N");
            using (var browser = Admin())
            {
                // Saves a department by name only, then presses Return; the session's Address must
                // then end on the department list page.
                browser.Get("Configurations/DepartmentDetails.aspx").Post(("ASPxTextBoxName", name), ("ButtonSave", "Save"));
                browser.Post(("ButtonBack", "Return"));
                Assert.EndsWith("/Configurations/DepartmentList.aspx", browser.Address.AbsolutePath);
                var department = Portal.NewLogic().Database.GetAllDepartmentDto().Single(d => d.Name == name);
                // The list must link each name to its details page with the department's id in the
                // query, in exactly this single-quoted href form.
                Assert.Contains("DepartmentDetails.aspx?idDepartment=" + department.IdDepartment + "'>" + name + "</a>", browser.Html);
            }
        }

        [Fact]
        public void ReasonListShowsTheReasonsReasonDetailsReturnsTo()
        {
            string name = "Listed reason " + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (var browser = Admin())
            {
                browser.Get("Configurations/ReasonDetails.aspx").Post(("ASPxTextBoxName", name), ("ASPxTextBoxabbreviation", "LR"), ("ButtonSave", "Save"));
                // After saving, the page answers with a script that changes window.location, not
                // with a server redirect, so the test loads the list itself.
                Assert.Contains("window.location = 'ReasonList.aspx'", browser.Html);
                browser.Get("Configurations/ReasonList.aspx");
                var reason = Portal.NewLogic().Database.GenericRepository.GetAll<ReasonDto>().Single(r => r.Name == name);
                Assert.Contains("ReasonDetails.aspx?idReasons=" + reason.IdReasons + "'>" + name + "</a>", browser.Html);
            }
        }

        [Fact]
        public void ZoneDetailsSavesANewZoneZoneListShows()
        {
            string name = "Listed zone " + Guid.NewGuid().ToString("N");
            using (var browser = Admin())
            {
                browser.Get("Zones/ZoneList.aspx").Post(("ButtonNew", "New"));
                // The check box posts "on" when it is ticked; the stored zone must then be active
                // and end at 17:30, which is TimeSpan(17, 30, 0) as a time of day.
                browser.Post(("ASPxTextBoxName", name), ("ASPxTimeEditStartHour", "08:00"), ("ASPxTimeEditEndHour", "17:30"), ("ASPxCheckBoxActive", "on"), ("ButtonSave", "Save"));
                Assert.Contains("window.location = 'ZoneList.aspx'", browser.Html);
                Assert.Contains(name, browser.Get("Zones/ZoneList.aspx").Html);
            }
            var zone = Portal.NewLogic().Database.GetAllZoneDto().Single(z => z.Name == name);
            Assert.Equal(new TimeSpan(17, 30, 0), zone.EndHour.TimeOfDay);
            Assert.True(zone.Active);
        }

        [Fact]
        public void ZoneDetailsRefusesAZoneItCannotFindOrWithoutName()
        {
            using (var browser = Admin())
            {
                // An unknown idZones is refused as soon as the page loads, and a save with no name
                // is refused with the name message.
                Assert.Contains("The id is not valid", browser.Get("Zones/ZoneDetails.aspx?idZones=" + Guid.NewGuid()).Html);
                Assert.Contains("Please fill out the field of assignment name", browser.Get("Zones/ZoneDetails.aspx").Post(("ButtonSave", "Save")).Html);
            }
        }

        [Fact]
        public void QualificationsDetailsSavesAQualificationTheListShows()
        {
            string name = "Listed degree " + Guid.NewGuid().ToString("N");
            using (var browser = Admin())
            {
                browser.Get("AuxiliaryTables/Qualifications.aspx").Post(("ButtonNew", "New"));
                // The details page is opened from the list's New button, and after saving it sends
                // the browser back to Qualifications.aspx by script.
                browser.Post(("ASPxTextBoxName", name), ("ASPxTextBoxDescription", "Listed"), ("ButtonSave", "Save"));
                Assert.Contains("window.location = 'Qualifications.aspx'", browser.Html);
                Assert.Contains(name, browser.Get("AuxiliaryTables/Qualifications.aspx").Html);
            }
        }

        [Fact]
        public void ProfileListNoLongerListsADeletedProfile()
        {
            // The role is inserted with an explicit id, so it can be deleted through the list
            // without ever being created on a page.
            var role = new RoleDto { IdRoles = Guid.NewGuid(), Name = "Deleted role " + Guid.NewGuid().ToString("N") };
            Portal.NewLogic().Database.GenericRepository.Insert(role);
            // Get returns the same session, so the using block still disposes it.
            using (var browser = Admin().Get("Users/ProfileList.aspx"))
            {
                // Deletes through the grid's own DELETE|n command. The index is the one carried by
                // the DELETE link in the row that shows the role name.
                browser.Post(("__EVENTTARGET", Grid), ("__EVENTARGUMENT", "DELETE|" + Row(browser.Html, "DELETE", role.Name)));
                Assert.DoesNotContain(role.Name, browser.Get("Users/ProfileList.aspx").Html);
            }
        }

        [Fact]
        public void CostCenterListInlineEditSavesTheCode()
        {
            var logic = Portal.NewLogic();
            var costCenter = new CostCenterDto { IdCostCenter = Guid.NewGuid(), Name = "Edited cc " + Guid.NewGuid().ToString("N"), Code = "OLD", IdParent = Oids.idCostCenter };
            logic.Database.GenericRepository.Insert(costCenter);
            using (var browser = Admin().Get("AuxiliaryTables/CostCenterList.aspx"))
            {
                // EDIT|n opens inline editing on the row that shows the cost center. The UPDATE
                // posts ed1 as the new code and keeps the name in ed2.
                browser.Post(("__EVENTTARGET", Grid), ("__EVENTARGUMENT", "EDIT|" + Row(browser.Html, "EDIT", costCenter.Name)));
                browser.Post(("__EVENTTARGET", Grid), ("__EVENTARGUMENT", "UPDATE"), ("$ed1", "NEW"), ("$ed2", costCenter.Name));
            }
            // The stored Code must change from "OLD" to "NEW" for this id.
            Assert.Equal("NEW", logic.Database.GetAllCostCenterDto().Single(c => c.IdCostCenter == costCenter.IdCostCenter).Code);
        }

        /// <summary>
        /// Logs in as admin on a new session. LogIn returns the session, so calls such as Get and
        /// Post can follow it directly.
        /// </summary>
        private static WebSession Admin() => new WebSession().LogIn("admin", "admin");

        [Fact]
        public void TypeExtraHourDetailsAddsATypeThatIsListedAndSavesItsEditOfTheSameVisit()
        {
            // An eight-hex-digit code keeps the type's code and its "Overtime ..." description
            // unique.
            string code = Guid.NewGuid().ToString("N").Substring(0, 8);
            using (var browser = Admin())
            {
                browser.Get("TypeExtraHourDetails.aspx").Post(("__EVENTTARGET", Grid), ("__EVENTARGUMENT", "NEW"));
                // Editors ed1, ed2, ed3, ed6 and ed7 take the code, the description, the factor
                // 1.5, and start and end times of 20:00 and 23:00.
                browser.Post(("__EVENTTARGET", Grid), ("__EVENTARGUMENT", "UPDATE"), ("$ed1", code), ("$ed2", "Overtime " + code), ("$ed3", "1.5"), ("$ed6", "20:00"), ("$ed7", "23:00"));
                browser.Post(("__EVENTTARGET", Grid), ("__EVENTARGUMENT", "PAGE|-1"));
                // The new row is edited in the same visit, and only the factor ed3 is changed, to
                // 1.75.
                browser.Post(("__EVENTTARGET", Grid), ("__EVENTARGUMENT", "EDIT|" + Row(browser.Html, "EDIT", "Overtime " + code)));
                browser.Post(("__EVENTTARGET", Grid), ("__EVENTARGUMENT", "UPDATE"), ("$ed3", "1.75"));
                // The grid changes are kept only once the page's Save button is pressed; its
                // response must report success.
                Assert.Contains("Data saved successfully", browser.Post(("ASPxButtonSave", "Save")).Html);
                browser.Get("TypeExtraHourDetails.aspx");
                // Reads the highest n among the pager's PAGE|n links; for example, links 0, 1 and
                // 2 give last = 2. If the page shows no PAGE link, Max on the empty sequence
                // throws.
                int last = Regex.Matches(browser.Html, "PAGE\\|(\\d+)").Cast<Match>().Max(m => int.Parse(m.Groups[1].Value));
                // Opens that last page, which must list the new type.
                Assert.Contains("Overtime " + code, browser.Post(("__EVENTTARGET", Grid), ("__EVENTARGUMENT", "PAGE|" + last)).Html);
                var saved = Portal.NewLogic().AuxiliarTables.TypeExtraHours.Single(t => t.Code == code);
                // The edited factor 1.75 and the first start time, 20:00, must both be stored.
                Assert.Equal(1.75m, saved.Factor);
                Assert.Equal(new TimeSpan(20, 0, 0), saved.StartTime.TimeOfDay);
            }
        }

        [Fact]
        public void TypeExtraHourDetailsSavesTheByPeriodFlagChangedAlone()
        {
            // Inserted with a unique code and description, a factor of 1.5, and start and end
            // times that are both the same midnight value.
            var type = new TypeExtraHourDto { IdTypeExtraHours = Guid.NewGuid(), Code = Guid.NewGuid().ToString("N").Substring(0, 8), Description = "Period " + Guid.NewGuid().ToString("N"), Factor = 1.5m, StartTime = new DateTime(2000, 1, 1), EndTime = new DateTime(2000, 1, 1) };
            Portal.NewLogic().Database.GenericRepository.Insert(type);
            using (var browser = Admin())
            {
                browser.Get("TypeExtraHourDetails.aspx").Post(("__EVENTTARGET", Grid), ("__EVENTARGUMENT", "PAGE|-1"));
                browser.Post(("__EVENTTARGET", Grid), ("__EVENTARGUMENT", "EDIT|" + Row(browser.Html, "EDIT", type.Description)));
                // Only ed5 is posted, as "on", so the test checks that a change to the by-period
                // flag alone is saved.
                browser.Post(("__EVENTTARGET", Grid), ("__EVENTARGUMENT", "UPDATE"), ("$ed5", "on"));
                Assert.Contains("Data saved successfully", browser.Post(("ASPxButtonSave", "Save")).Html);
            }
            Assert.True(Portal.NewLogic().AuxiliarTables.TypeExtraHours.Single(t => t.IdTypeExtraHours == type.IdTypeExtraHours).IsByPeriod);
            // Removes the inserted type after the check.
            Portal.NewLogic().Database.GenericRepository.Delete<TypeExtraHourDto>(type.IdTypeExtraHours);
        }

        [Fact]
        public void TypeExtraHourDetailsKeepsACountrysOwnTypesUntilDeleted()
        {
            var country = new CountryDto { IdCountry = Guid.NewGuid(), Name = "Country " + Guid.NewGuid().ToString("N") };
            Portal.NewLogic().Database.GenericRepository.Insert(country);
            using (var browser = Admin())
            {
                browser.Get("TypeExtraHourDetails.aspx");
                // Finds the combo box option whose text is the new country's name and takes its
                // numeric value as the index to post.
                string index = Regex.Match(browser.Html, "value=\"(\\d+)\">\\s*" + country.Name).Groups[1].Value;
                // Choosing the country and saving gives the country its own list of extra-hour
                // types, which must include the Sundays type with its description.
                browser.Post(("ASPxComboBoxCountry", index)).Post(("ASPxButtonSave", "Save"));
                Assert.Contains("Data saved successfully", browser.Html);
                var own = Portal.NewLogic().Database.GetTypeExtraHourByCountryListDto(country.IdCountry);
                Assert.Contains(own, t => t.IdTypeExtraHours == Oids.idTypeExtraHoursSundays && t.Description == "Sundays");

                string code = Guid.NewGuid().ToString("N").Substring(0, 8);
                // Each step posts the country index first, then sends the grid command on that
                // response, so it acts on this country's list.
                browser.Post(("ASPxComboBoxCountry", index)).Post(("__EVENTTARGET", Grid), ("__EVENTARGUMENT", "NEW"));
                browser.Post(("__EVENTTARGET", Grid), ("__EVENTARGUMENT", "UPDATE"), ("$ed1", code), ("$ed2", "Country overtime"), ("$ed3", "1.5"), ("$ed6", "20:00"), ("$ed7", "23:00"));
                Assert.Contains(Portal.NewLogic().Database.GetTypeExtraHourByCountryListDto(country.IdCountry), t => t.Code == code);

                browser.Post(("ASPxComboBoxCountry", index)).Post(("__EVENTTARGET", Grid), ("__EVENTARGUMENT", "PAGE|-1"));
                // Deletes the Sundays row from the country's list; the global TypeExtraHours must
                // still hold it, so the delete only removes the country's copy.
                browser.Post(("__EVENTTARGET", Grid), ("__EVENTARGUMENT", "DELETE|" + Row(browser.Html, "DELETE", ">Sundays<")));
                Assert.DoesNotContain(Portal.NewLogic().Database.GetTypeExtraHourByCountryListDto(country.IdCountry), t => t.IdTypeExtraHours == Oids.idTypeExtraHoursSundays);
                Assert.Contains(Portal.NewLogic().AuxiliarTables.TypeExtraHours, t => t.IdTypeExtraHours == Oids.idTypeExtraHoursSundays);

                // With the country chosen, the Delete button removes all of the country's types,
                // so its list ends up empty.
                browser.Post(("ASPxComboBoxCountry", index)).Post(("ASPxButtonDelete", "Delete"));
                Assert.Contains("Data successfully deleted", browser.Html);
                Assert.Empty(Portal.NewLogic().Database.GetTypeExtraHourByCountryListDto(country.IdCountry));
            }
        }

        [Fact]
        public void TypeExtraHourDetailsAsksForTheDescription()
        {
            using (var browser = Admin())
            {
                browser.Get("TypeExtraHourDetails.aspx").Post(("__EVENTTARGET", Grid), ("__EVENTARGUMENT", "NEW"));
                // Code and factor are posted with no description (ed2), so nothing with code
                // "OT11" may be stored, and the required-field message must appear.
                browser.Post(("__EVENTTARGET", Grid), ("__EVENTARGUMENT", "UPDATE"), ("$ed1", "OT11"), ("$ed3", "2"));
                Assert.DoesNotContain(Portal.NewLogic().AuxiliarTables.TypeExtraHours, t => t.Code == "OT11");
                Assert.Contains("The Description field is required", browser.Html);
            }
        }
        /// <summary>The postback target of a grid of the page (the grids of Configuration sit inside its tabs).</summary>
        private static string Target(WebSession browser, string grid) =>
            Regex.Match(browser.Html, "__doPostBack\\(&#39;([^&]*\\$" + grid + ")&#39;,&#39;NEW").Groups[1].Value;

        /// <summary>The visible index of the grid's row that shows the text.</summary>
        private static string Row(WebSession browser, string grid, string text) =>
            Regex.Match(browser.Html, grid + "&#39;,&#39;EDIT\\|(\\d+)&#39;(?:(?!</tr>).)*?" + text, RegexOptions.Singleline).Groups[1].Value;

        /// <summary>
        /// Stores an enabled employee in Oids.idDepartment with the given join date. The vacation
        /// tests use it as the person whose yearly total is worked out.
        /// </summary>
        private static EmployeeDto NewEmployee(Logic logic, DateTime joinDate)
        {
            var employee = new EmployeeDto { IdEmployees = Guid.NewGuid(), Name = "Employee joined", Number = 1010, Enable = true, IdDepartment = Oids.idDepartment, JoinDateDecrypt = joinDate };
            logic.Database.GenericRepository.Insert(employee);
            return employee;
        }

        [Fact]
        public void ConfigurationSavesSettingsThatTheVacationRuleReads()
        {
            using (var browser = Admin())
            {
                // Sets 25 vacation days, a 15-minute extra-time step and rounding up of extra
                // hours, then saves.
                browser.Get("Configuration.aspx").Post(("ASPxSpinEditNumberDays", "25"), ("ASPxSpinEditMinTimeForExtraHours", "15"), ("ASPxCheckBoxroundExtraHoursUp", "on"), ("ButtonSave", "Save"));
                Assert.Contains("Data saved successfully", browser.Html);
                browser.Get("Configuration.aspx");
                // These checks use Assert.Matches, so the expected text is read as a regular
                // expression; it has no special characters apart from the escaped quotes.
                Assert.Matches("ASPxSpinEditNumberDays\" type=\"number\" value=\"25\"", browser.Html);
                Assert.Matches("ASPxCheckBoxroundExtraHoursUp\" type=\"checkbox\" value=\"on\" checked", browser.Html);
            }
            var logic = Portal.NewLogic();
            Assert.True(logic.Parameters.ParametersDto.RoundExtraHoursUp);
            Assert.Equal(15, logic.Parameters.ParametersDto.MinTimeForExtraHours);
            // For an employee who joined three years ago, the current year's vacation total must
            // equal the 25 days just saved.
            Assert.Equal(25, logic.Core.CalcVacationsResume(NewEmployee(logic, DateTime.Today.AddYears(-3)).IdEmployees, DateTime.Today.Year).Total);
        }

        [Fact]
        public void ConfigurationKeepsTheTickedDaysOfThePackageHours()
        {
            // The posted names of three list boxes, given by their trailing parts only.
            string[] boxes = { "$listBox", "$listBoxDaysToUsePackageHoursNegative", "$listBoxHourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours" };
            using (var browser = Admin())
            {
                // Ticks item 0, 2 and 4, one in each list box. The extra-time step of 15 is posted
                // as well, so the save is not refused for that field.
                browser.Get("Configuration.aspx").Post((boxes[0], "0"), (boxes[1], "2"), (boxes[2], "4"), ("ASPxSpinEditMinTimeForExtraHours", "15"), ("ButtonSave", "Save"));
                Assert.Contains("Data saved successfully", browser.Html);
                browser.Get("Configuration.aspx");
                // Joins the digit values of the checked inputs whose name ends with the box's
                // suffix. Regex.Escape is needed because the suffix starts with "$".
                string ticked(string box) => string.Join(",", Regex.Matches(browser.Html, "name=\"[^\"]*" + Regex.Escape(box) + "\" value=\"(\\d)\" checked").Cast<Match>().Select(m => m.Groups[1].Value));
                Assert.Equal(new[] { "0", "2", "4" }, boxes.Select(ticked));
            }
            var settings = Portal.NewLogic().Parameters.ParametersDto;
            // Each ticked index is stored as index plus one followed by a semicolon, so 0, 2 and 4
            // become "1;", "3;" and "5;".
            Assert.Equal(("1;", "3;", "5;"), (settings.HourPackageDayToUse, settings.HourPackageDayToUseNegative, settings.HourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours));
        }

        [Fact]
        public void ConfigurationPackageHoursFirstZeroesTheOtherHourBankOptions()
        {
            using (var browser = Admin())
            {
                browser.Get("Configuration.aspx").Post(("ASPxSpinEditHoursPackagePercent", "20"));
                // Nothing is saved here: after two postbacks, the rendered form must show 30 in
                // the package-hours-first field and 0 in the percent field that was set to 20.
                browser.Post(("ASPxSpinEditHourPackageFirstToPackageHours", "30"));
                Assert.Matches("ASPxSpinEditHourPackageFirstToPackageHours\" type=\"number\" value=\"30\"", browser.Html);
                Assert.Matches("ASPxSpinEditHoursPackagePercent\" type=\"number\" value=\"0\"", browser.Html);
            }
        }

        [Fact]
        public void ConfigurationChecksTheExtraTimeStepAndTheRequiredFields()
        {
            using (var browser = Admin())
            {
                // A step of 7 minutes is refused with the multiple-and-under-60 message, and the
                // stored step must read 1.
                browser.Get("Configuration.aspx").Post(("ASPxSpinEditMinTimeForExtraHours", "7"), ("ButtonSave", "Save"));
                Assert.Contains("Error saving extra time the value must be multiple and less than 60", browser.Html);
                Assert.Equal(1, Portal.NewLogic().Parameters.ParametersDto.MinTimeForExtraHours);

                // Clearing a required field must block the whole save, so the 31 vacation days
                // posted with it must not be stored.
                browser.Get("Configuration.aspx").Post(("ASPxSpinEditHourPackageMaxDayMinutes", ""), ("ASPxSpinEditNumberDays", "31"), ("ButtonSave", "Save"));
                Assert.Contains("Required fields", browser.Html);
                Assert.NotEqual(31, Portal.NewLogic().Parameters.ParametersDto.VacationsDays);
            }
        }

        [Fact]
        public void ConfigurationVacationGridAddsEditsAndDeletesASeniorityRule()
        {
            const string grid = "ASPxGridView1";
            var logic = Portal.NewLogic();
            // An employee who joined one month ago is used to see the seniority rule from the grid
            // take effect.
            var employee = NewEmployee(logic, DateTime.Today.AddMonths(-1));
            using (var browser = Admin())
            {
                // Target is looked up again before each post, reading the grid's postback name
                // from the latest response.
                browser.Get("Configuration.aspx").Post(("__EVENTTARGET", Target(browser, grid)), ("__EVENTARGUMENT", "NEW"));
                browser.Post(("__EVENTTARGET", Target(browser, grid)), ("__EVENTARGUMENT", "UPDATE"), (grid + "$ed1", "0"), (grid + "$ed2", "1"), (grid + "$ed3", "2"));
                // The new rule (0, 1, 2) must add 2 days to the employee's yearly total on top of
                // the configured days.
                Assert.Equal(logic.Parameters.ParametersDto.VacationsDays + 2, logic.Core.CalcVacationsResume(employee.IdEmployees, DateTime.Today.Year).Total);

                // Edits the row that shows a cell of exactly 2, then changes ed3 to 5; the stored
                // rule must have LastYear 1 and NumberDaysToAdd 5.
                browser.Post(("__EVENTTARGET", Target(browser, grid)), ("__EVENTARGUMENT", "EDIT|" + Row(browser, grid, "<td>2</td>")));
                browser.Post(("__EVENTTARGET", Target(browser, grid)), ("__EVENTARGUMENT", "UPDATE"), (grid + "$ed3", "5"));
                Assert.Contains(logic.Database.GetAllVacationConfigurationDto(), c => c.LastYear == 1 && c.NumberDaysToAdd == 5);

                // Deletes the row that now shows 5, after which no rule with LastYear 1 may
                // remain.
                browser.Post(("__EVENTTARGET", Target(browser, grid)), ("__EVENTARGUMENT", "DELETE|" + Row(browser, grid, "<td>5</td>")));
                Assert.DoesNotContain(logic.Database.GetAllVacationConfigurationDto(), c => c.LastYear == 1);
            }
        }

        /// <summary>
        /// Runs once for each of two grids in Configuration. Each case gives the first field's
        /// value, one extra editor and its value, and the button that deletes the selected rows.
        /// </summary>
        [Theory]
        [InlineData("ASPxGridViewVacationsnhancementRule", "9.5", "$ed3", "on", "ASPxButtonVacationsnhancementRule")]
        [InlineData("ASPxGridViewReasons", "1", "$ed1", "1", "ASPxButtonReasonsDelete")]
        public void ConfigurationGridAddsEditsAndDeletesSelectedRows(string grid, string first, string other, string otherValue, string deleteButton)
        {
            using (var browser = Admin())
            {
                browser.Get("Configuration.aspx").Post(("__EVENTTARGET", Target(browser, grid)), ("__EVENTARGUMENT", "NEW"));
                // The row gets 906 in ed2, and then its EDIT and UPDATE change it to 908. ed2 is
                // found again by the row text ">906<".
                browser.Post(("__EVENTTARGET", Target(browser, grid)), ("__EVENTARGUMENT", "UPDATE"), (grid + "$ed1", first), (grid + "$ed2", "906"), (grid + other, otherValue));
                browser.Post(("__EVENTTARGET", Target(browser, grid)), ("__EVENTARGUMENT", "EDIT|" + Row(browser, grid, ">906<")));
                browser.Post(("__EVENTTARGET", Target(browser, grid)), ("__EVENTARGUMENT", "UPDATE"), (grid + "$ed2", "908"));
                var database = Portal.NewLogic().Database;
                // Both tables' columns are joined into one sequence, so the same assertion finds
                // 908 whichever grid the case uses.
                Assert.Contains(database.GetAllVacationEnhancementRuleDto().Select(r => r.NumberDaysToAdd).Concat(database.GetAllHourPackageReasonConfigurationDto().Select(r => r.NumberMinutes)), n => n == 908);

                // Takes the value of the grid's selection input in the same table row as ">908<".
                // The lookahead stops the match at the end of that row.
                string key = Regex.Match(browser.Html, grid + "\\$sel\" value=\"([^\"]+)\"(?:(?!</tr>).)*?>908<", RegexOptions.Singleline).Groups[1].Value;
                // Posts that key as the selection and presses the grid's delete button; afterwards
                // 908 must be gone from both tables.
                browser.Post((grid + "$sel", key), (deleteButton, "Delete"));
                Assert.Contains("Successfully deleted", browser.Html);
                Assert.DoesNotContain(database.GetAllVacationEnhancementRuleDto().Select(r => r.NumberDaysToAdd).Concat(database.GetAllHourPackageReasonConfigurationDto().Select(r => r.NumberMinutes)), n => n == 908);
            }
        }

        /// <summary>The logo is kept under a name of its own: an employee's photo of the uploaded file's name, in the same pictures folder, stays.</summary>
        [Fact]
        public void ConfigurationKeepsTheUploadedCompanyLogo()
        {
            string name = "logo" + Guid.NewGuid().ToString("N").Substring(0, 6) + ".png";
            // Creates the public pictures folder if it is not there and writes a 5 by 5 image into
            // it, named like the logo that will be uploaded.
            string photo = Path.Combine(Directory.CreateDirectory(Path.Combine(Portal.Web, "Content", "Public", "Images", "Pictures")).FullName, name);
            byte[] photoBytes = Utils.Bitmap2Bytes(new System.Drawing.Bitmap(5, 5));
            File.WriteAllBytes(photo, photoBytes);
            using (var browser = Admin())
            {
                // Uploads a 30 by 10 image under that same file name, then saves with a valid
                // extra-time step.
                browser.Get("Configuration.aspx").PostFile("UploadControl", name, Utils.Bitmap2Bytes(new System.Drawing.Bitmap(30, 10)));
                string saved = browser.Post(("ASPxSpinEditMinTimeForExtraHours", "15"), ("ButtonSave", "Save")).Html;
                Assert.Contains("Data saved successfully", saved);
                var settings = Portal.NewLogic().Parameters.ParametersDto;
                // The stored logo name must differ from the uploaded one. Both the save response
                // and a fresh load must refer to it under Pictures/, and its stored width must be
                // 30.
                Assert.NotEqual(name, settings.CompanyLogo);
                Assert.Contains("Pictures/" + settings.CompanyLogo, saved);
                Assert.Contains("Pictures/" + settings.CompanyLogo, browser.Get("Configuration.aspx").Html);
                Assert.Equal(30, settings.CompanyLogoImage.Width);
            }
            // The photo that already had the uploaded name must keep its original bytes.
            Assert.Equal(photoBytes, File.ReadAllBytes(photo));
        }

        [Fact]
        public void ConfigurationTestEmailReachesTheMailServer()
        {
            // The address is unique and uses the reserved example.com domain.
            string to = Guid.NewGuid().ToString("N") + "@example.com";
            using (var browser = Admin())
            {
                browser.Get("Configuration.aspx").Post(("ASPxTextBoxSendServerEmails", "127.0.0.1"), ("ASPxSpinEditPortSend", Environment.GetEnvironmentVariable("SMTP_PORT") ?? "2525"), ("ButtonSave", "Save"));
                browser.Post(("ASPxTextBoxEmailTest", to), ("ASPxButtonTestSendEmail", "Test"));
                Assert.Contains("Email successfully sent", browser.Html);
                // The sent mail must appear as a file under run/mail in Portal.Root with a
                // matching To header.
                Assert.Contains(Directory.GetFiles(Path.Combine(Portal.Root, "run", "mail")), f => File.ReadAllText(f).Contains("To: " + to));

                // An empty test address is refused with the complete-all-data message.
                browser.Post(("ASPxTextBoxEmailTest", ""), ("ASPxButtonTestSendEmail", "Test"));
                Assert.Contains("You must complete all the data", browser.Html);
            }
        }
    }
}
