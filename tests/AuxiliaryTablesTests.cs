using System;
using System.Linq;
using System.Text.RegularExpressions;
using time.track.logic;
using time.track.logic.Dtos;
using Xunit;
using static time.track.tests.Portal;

namespace time.track.tests
{
    [Collection("portal")]
    public class AuxiliaryTablesTests
    {
        const string Grid = "ctl00$MainContent$ASPxGridView1";

        [Fact]
        public void DepartmentDetailsSavesANewDepartment()
        {
            using (var browser = Admin())
            {
                browser.Get("Configurations/DepartmentDetails.aspx").Post(("ASPxTextBoxName", "Dept P5"), ("ASPxTextBoxCode", "P5"), ("ButtonSave", "Save"));
                Assert.Contains("Data saved successfully", browser.Html);
                Assert.Contains(Portal.NewLogic().Database.GetAllDepartmentDto(), d => d.Name == "Dept P5" && d.Code == "P5");
            }
        }

        [Fact]
        public void ReasonDetailsCreatesAReason()
        {
            using (var browser = Admin())
            {
                browser.Get("Configurations/ReasonDetails.aspx").Post(("ASPxTextBoxName", "Reason P5"), ("ASPxTextBoxabbreviation", "RP5"), ("ButtonSave", "Save"));
                Assert.Contains("Reason created successfully", browser.Html);
                Assert.Contains(Portal.NewLogic().Database.GenericRepository.GetAll<ReasonDto>(), r => r.Name == "Reason P5");
            }
        }

        [Theory]
        [InlineData("Configurations/BreakTypeList.aspx", "Lunch P5", "00:30")]
        [InlineData("Zones/ZoneList.aspx", "Zone P5", "08:00")]
        public void GridListAddsARow(string url, string name, string time)
        {
            using (var browser = Admin())
            {
                browser.Get(url).Post(("__EVENTTARGET", Grid), ("__EVENTARGUMENT", "NEW"));
                browser.Post(("__EVENTTARGET", Grid), ("__EVENTARGUMENT", "UPDATE"), ("ASPxGridView1$ed1", name), ("ASPxGridView1$ed3", time));
                Assert.Contains(name, browser.Get(url).Html);
            }
        }

        [Fact]
        public void BreakTypeListDeletesTheSelectedType()
        {
            var type = new BreakTypeDto { Name = "Tea " + Guid.NewGuid().ToString("N") };
            Portal.NewLogic().Database.AddBreakTypeDto(type);
            using (var browser = Admin())
            {
                browser.Get("Configurations/BreakTypeList.aspx").Post(("ASPxGridView1$sel", type.IdBreakType.ToString()), ("ASPxButtonDelete", "Delete"));
                Assert.DoesNotContain(type.Name, browser.Html);
            }
            Assert.DoesNotContain(Portal.NewLogic().Database.GenericRepository.GetAll<BreakTypeDto>(), t => t.IdBreakType == type.IdBreakType);
        }

        [Fact]
        public void ProfileDetailsAddsAProfileShownInTheList()
        {
            string name = "Prof " + Guid.NewGuid().ToString("N").Substring(0, 6);
            using (var browser = Admin())
            {
                browser.Get("Users/ProfileList.aspx").Post(("ButtonNew", "New"));
                browser.Post(("TextBoxName", name), ("ASPxTreeView1", "0"), ("ButtonAdd", "Save"));
                Assert.Contains("Permissions added with success", browser.Html);
                var role = Portal.NewLogic().Database.GenericRepository.GetAll<RoleDto>().Single(r => r.Name == name);
                Assert.Single(Portal.NewLogic().Database.GetAllFunctionRoleDto(), f => f.IdRoles == role.IdRoles);
                Assert.Contains(name, browser.Get("Users/ProfileList.aspx").Html);
            }
        }

        /// <summary>Opens an auxiliary table, adds a row through the grid's new row and reads it back.</summary>
        private static void AddsARow(string url, string name)
        {
            using (var browser = new WebSession())
            {
                browser.LogIn("admin", "admin").Get(url);
                browser.Post(("__EVENTTARGET", Grid), ("__EVENTARGUMENT", "NEW"));
                browser.Post(("__EVENTTARGET", Grid), ("__EVENTARGUMENT", "UPDATE"), ("ASPxGridView1$ed1", name));
                Assert.Contains(name, browser.Get(url).Html);
            }
        }

        [Fact] public void ContractsAddsARow() => AddsARow("AuxiliaryTables/Contracts.aspx", "Contract P7");

        [Fact] public void CountriesAddsARow() => AddsARow("AuxiliaryTables/Countries.aspx", "Country P7");

        [Fact] public void SkillsAddsARow() => AddsARow("AuxiliaryTables/Skills.aspx", "Skill P7");

        [Fact] public void QualificationsAddsARow() => AddsARow("AuxiliaryTables/Qualifications.aspx", "Degree P7");

        [Fact] public void DocumentsTypeListAddsARow() => AddsARow("AuxiliaryTables/DocumentsTypeList.aspx", "Document P7");

        [Fact] public void MaterialRequestOptionsListAddsARow() => AddsARow("AuxiliaryTables/MaterialRequestOptionsList.aspx", "Option P7");

        [Fact]
        public void ContingentsAddsARow()
        {
            using (var browser = new WebSession())
            {
                browser.LogIn("admin", "admin").Get("AuxiliaryTables/Contingents.aspx");
                browser.Post(("__EVENTTARGET", Grid), ("__EVENTARGUMENT", "NEW"));
                browser.Post(("__EVENTTARGET", Grid), ("__EVENTARGUMENT", "UPDATE"), ("$ed1", "CT7"), ("$ed2", "Contingent P7"), ("$ed4", "0"), ("$ed5", "1"), ("$ed6", "1"), ("$ed7", "5"));
                Assert.Contains("Contingent P7", browser.Get("AuxiliaryTables/Contingents.aspx").Html);
            }
        }

        [Fact]
        public void CostCenterDetailsSavesACostCenter()
        {
            using (var browser = new WebSession())
            {
                browser.LogIn("admin", "admin").Get("AuxiliaryTables/CostCenterDetails.aspx");
                browser.Post(("ASPxTextBoxName", "Cost center P7"), ("ASPxTextBoxCode", "CC7"), ("ButtonSave", "Save"));
                Assert.Contains("Cost center P7", browser.Get("AuxiliaryTables/CostCenterList.aspx").Html);
            }
        }

        [Fact]
        public void CostCenterDetailsStoresTheChosenParentCostCenter()
        {
            var logic = Portal.NewLogic();
            var parent = new CostCenterDto { Name = "CC " + Guid.NewGuid().ToString("N"), IdParent = Oids.idCostCenter };
            logic.Database.AddCostCenterDto(parent);
            string name = "CC child " + Guid.NewGuid().ToString("N");
            using (var browser = new WebSession())
            {
                browser.LogIn("admin", "admin").Get("AuxiliaryTables/CostCenterDetails.aspx");
                Assert.DoesNotContain("value=\"" + Oids.idDepartment + "\"", browser.Html);
                browser.Post(("ASPxTextBoxName", name), ("TreeDeps$sel", parent.IdCostCenter.ToString()), ("ButtonSave", "Save"));
            }
            Assert.Equal(parent.IdCostCenter, logic.Database.GetAllCostCenterDto().Single(c => c.Name == name).IdParent);
        }

        [Fact] public void AptitudeExamsAddsARow() => AddsARow("AuxiliaryTables/AptitudeExams.aspx", "Exam P7");

        [Fact] public void CitiesAddsARow() => AddsARow("AuxiliaryTables/Cities.aspx", "City P7");

        [Fact] public void MovimentsReasonsAddsARow() => AddsARow("AuxiliaryTables/MovimentsReasons.aspx", "Reason P7");

        [Fact] public void NationalitiesAddsARow() => AddsARow("AuxiliaryTables/Nationalities.aspx", "Nationality P7");

        [Fact] public void OperationalRequirementsAddsARow() => AddsARow("AuxiliaryTables/OperationalRequirements.aspx", "Requirement P7");

        [Fact] public void ProfessionalCategoryAddsARow() => AddsARow("AuxiliaryTables/ProfessionalCategory.aspx", "Category P7");

        // The grid row index that a command link (EDIT, DELETE) of the row showing text carries.
        static string Row(string html, string command, string text) =>
            Regex.Match(html, command + "\\|(\\d+)&#39;(?:(?!</tr>).)*?" + text, RegexOptions.Singleline).Groups[1].Value;

        [Fact]
        public void DepartmentListShowsTheDepartmentsDepartmentDetailsReturnsTo()
        {
            string name = "W22 dept " + Guid.NewGuid().ToString("N");
            using (var browser = Admin())
            {
                browser.Get("Configurations/DepartmentDetails.aspx").Post(("ASPxTextBoxName", name), ("ButtonSave", "Save"));
                browser.Post(("ButtonBack", "Return"));
                Assert.EndsWith("/Configurations/DepartmentList.aspx", browser.Address.AbsolutePath);
                var department = Portal.NewLogic().Database.GetAllDepartmentDto().Single(d => d.Name == name);
                Assert.Contains("DepartmentDetails.aspx?idDepartment=" + department.IdDepartment + "'>" + name + "</a>", browser.Html);
            }
        }

        [Fact]
        public void ReasonListShowsTheReasonsReasonDetailsReturnsTo()
        {
            string name = "W22 reason " + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (var browser = Admin())
            {
                browser.Get("Configurations/ReasonDetails.aspx").Post(("ASPxTextBoxName", name), ("ASPxTextBoxabbreviation", "W22"), ("ButtonSave", "Save"));
                Assert.Contains("window.location = 'ReasonList.aspx'", browser.Html);
                browser.Get("Configurations/ReasonList.aspx");
                var reason = Portal.NewLogic().Database.GenericRepository.GetAll<ReasonDto>().Single(r => r.Name == name);
                Assert.Contains("ReasonDetails.aspx?idReasons=" + reason.IdReasons + "'>" + name + "</a>", browser.Html);
            }
        }

        [Fact]
        public void ZoneDetailsSavesANewZoneZoneListShows()
        {
            string name = "W22 zone " + Guid.NewGuid().ToString("N");
            using (var browser = Admin())
            {
                browser.Get("Zones/ZoneList.aspx").Post(("ButtonNew", "New"));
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
                Assert.Contains("The id is not valid", browser.Get("Zones/ZoneDetails.aspx?idZones=" + Guid.NewGuid()).Html);
                Assert.Contains("Please fill out the field of assignment name", browser.Get("Zones/ZoneDetails.aspx").Post(("ButtonSave", "Save")).Html);
            }
        }

        [Fact]
        public void QualificationsDetailsSavesAQualificationTheListShows()
        {
            string name = "W22 degree " + Guid.NewGuid().ToString("N");
            using (var browser = Admin())
            {
                browser.Get("AuxiliaryTables/Qualifications.aspx").Post(("ButtonNew", "New"));
                browser.Post(("ASPxTextBoxName", name), ("ASPxTextBoxDescription", "W22"), ("ButtonSave", "Save"));
                Assert.Contains("window.location = 'Qualifications.aspx'", browser.Html);
                Assert.Contains(name, browser.Get("AuxiliaryTables/Qualifications.aspx").Html);
            }
        }

        [Fact]
        public void ProfileListNoLongerListsADeletedProfile()
        {
            var role = new RoleDto { IdRoles = Guid.NewGuid(), Name = "W22 role " + Guid.NewGuid().ToString("N") };
            Portal.NewLogic().Database.GenericRepository.Insert(role);
            using (var browser = Admin().Get("Users/ProfileList.aspx"))
            {
                browser.Post(("__EVENTTARGET", Grid), ("__EVENTARGUMENT", "DELETE|" + Row(browser.Html, "DELETE", role.Name)));
                Assert.DoesNotContain(role.Name, browser.Get("Users/ProfileList.aspx").Html);
            }
        }

        [Fact]
        public void CostCenterListInlineEditSavesTheCode()
        {
            var logic = Portal.NewLogic();
            var costCenter = new CostCenterDto { IdCostCenter = Guid.NewGuid(), Name = "W22 cc " + Guid.NewGuid().ToString("N"), Code = "OLD", IdParent = Oids.idCostCenter };
            logic.Database.GenericRepository.Insert(costCenter);
            using (var browser = Admin().Get("AuxiliaryTables/CostCenterList.aspx"))
            {
                browser.Post(("__EVENTTARGET", Grid), ("__EVENTARGUMENT", "EDIT|" + Row(browser.Html, "EDIT", costCenter.Name)));
                browser.Post(("__EVENTTARGET", Grid), ("__EVENTARGUMENT", "UPDATE"), ("$ed1", "W22"), ("$ed2", costCenter.Name));
            }
            Assert.Equal("W22", logic.Database.GetAllCostCenterDto().Single(c => c.IdCostCenter == costCenter.IdCostCenter).Code);
        }
    }
}
