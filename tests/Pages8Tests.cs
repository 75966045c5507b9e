using Xunit;

namespace time.track.tests
{
    [Collection("portal")]
    public class Pages8Tests
    {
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
        [InlineData("PanelWorkCity", "ASPxComboBoxWorkCity")]
        [InlineData("PanelZones", "listBoxZones")]
        public void PanelOpens(string page, string control)
        {
            using (var browser = new WebSession().LogIn("admin", "admin"))
            {
                browser.Get("time/track_portal/EmployeesDataAssignment/" + page + ".aspx");
                Assert.Contains(control, browser.Html);
                Assert.Contains("ButtonSave", browser.Html);
                Assert.DoesNotContain("Exception", browser.Html);
            }
        }
    }
}
