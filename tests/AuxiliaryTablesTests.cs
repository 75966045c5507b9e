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

        [Fact] public void AptitudeExamsAddsARow() => AddsARow("AuxiliaryTables/AptitudeExams.aspx", "Exam P7");

        [Fact] public void CitiesAddsARow() => AddsARow("AuxiliaryTables/Cities.aspx", "City P7");

        [Fact] public void MovimentsReasonsAddsARow() => AddsARow("AuxiliaryTables/MovimentsReasons.aspx", "Reason P7");

        [Fact] public void NationalitiesAddsARow() => AddsARow("AuxiliaryTables/Nationalities.aspx", "Nationality P7");

        [Fact] public void OperationalRequirementsAddsARow() => AddsARow("AuxiliaryTables/OperationalRequirements.aspx", "Requirement P7");

        [Fact] public void ProfessionalCategoryAddsARow() => AddsARow("AuxiliaryTables/ProfessionalCategory.aspx", "Category P7");
    }
}
