using System;
using System.Linq;
using System.Text.RegularExpressions;
using time.track.logic;
using time.track.logic.Dtos;
using Xunit;

namespace time.track.tests
{
    [Collection("portal")]
    public class AuxiliaryTablesTests
    {
        private const string Grid = "ctl00$MainContent$ASPxGridView1";

        private static WebSession Admin() => new WebSession().LogIn("admin", "admin");

        [Fact]
        public void TypeExtraHourDetailsAddsATypeThatIsListed()
        {
            string code = Guid.NewGuid().ToString("N").Substring(0, 8);
            using (var browser = Admin())
            {
                browser.Get("TypeExtraHourDetails.aspx").Post(("__EVENTTARGET", Grid), ("__EVENTARGUMENT", "NEW"));
                browser.Post(("__EVENTTARGET", Grid), ("__EVENTARGUMENT", "UPDATE"), ("$ed1", code), ("$ed2", "Overtime " + code), ("$ed3", "1.75"), ("$ed6", "20:00"), ("$ed7", "23:00"));
                browser.Get("TypeExtraHourDetails.aspx");
                int last = Regex.Matches(browser.Html, "PAGE\\|(\\d+)").Cast<Match>().Max(m => int.Parse(m.Groups[1].Value));
                Assert.Contains("Overtime " + code, browser.Post(("__EVENTTARGET", Grid), ("__EVENTARGUMENT", "PAGE|" + last)).Html);
                var saved = Portal.NewLogic().AuxiliarTables.TypeExtraHours.Single(t => t.Code == code);
                Assert.Equal(1.75m, saved.Factor);
                Assert.Equal(new TimeSpan(20, 0, 0), saved.StartTime.TimeOfDay);
            }
        }

        [Fact]
        public void TypeExtraHourDetailsKeepsACountrysOwnTypesUntilDeleted()
        {
            var country = new CountryDto { IdCountry = Guid.NewGuid(), Name = "Country " + Guid.NewGuid().ToString("N") };
            Portal.NewLogic().Database.GenericRepository.Insert(country);
            using (var browser = Admin())
            {
                browser.Get("TypeExtraHourDetails.aspx");
                string index = Regex.Match(browser.Html, "value=\"(\\d+)\">\\s*" + country.Name).Groups[1].Value;
                browser.Post(("ASPxComboBoxCountry", index)).Post(("ASPxButtonSave", "Save"));
                Assert.Contains("Data saved successfully", browser.Html);
                var own = Portal.NewLogic().Database.GetTypeExtraHourByCountryListDto(country.IdCountry);
                Assert.Contains(own, t => t.IdTypeExtraHours == Oids.idTypeExtraHoursSundays && t.Description == "Sundays");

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
                browser.Post(("__EVENTTARGET", Grid), ("__EVENTARGUMENT", "UPDATE"), ("$ed1", "OT11"), ("$ed3", "2"));
                Assert.DoesNotContain(Portal.NewLogic().AuxiliarTables.TypeExtraHours, t => t.Code == "OT11");
                Assert.Contains("The Description field is required", browser.Html);
            }
        }
    }
}
