/*
 * Records a period in which vacation is not allowed, for each employee selected on the assignment
 * page. The save handler turns the two dates into whole days and rejects a reversed range. It
 * writes one EmployeeNotAllowVacationDto per selected id, then confirms once.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using DevExpress.Web;
using time.track.resources.Resources.Localization;
using time.track.logic;
using time.track.logic.Dtos;

namespace time.track_portal.EmployeesDataAssignment
{
    public partial class PanelVacationsNotAllowed : BasePageExtended
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!ValidateUserAccess())
                return;

            loadLanguageResources();
            if (IsCallback == false && IsPostBack == false)
            {
                AddViewPageAudit("DataAtribs", "HolidaysNotAllowed");

                this.ASPxDateEditStartDate.Date = DateTime.Now;
                this.ASPxDateEditEndDate.Date = DateTime.Now;
            }
        }

        private void loadLanguageResources()
        {
            ASPxLabelStartDate.Text = Resx.StartDate + ":";
            ASPxLabelEndDate.Text = Resx.EndDate + ":";
            ButtonSave.Text = Resx.Confirm;
        }

        protected void ButtonSave_Click(object sender, EventArgs e)
        {
            // The start is truncated to midnight and the end goes through GetEndDay, so equal
            // dates still describe one full day.
            DateTime startDate = this.ASPxDateEditStartDate.Date.Date;
            DateTime endDate = SharedUtils.GetEndDay(this.ASPxDateEditEndDate.Date);

            if (startDate > endDate)
            {
                ShowAlertBox(Resx.StartingDateMustBePriorToEndDate, "Error");
                return;
            }

            foreach (Guid idEmployee in EmployeesDataAssignmentIdsSelected)
            {
                // One record is written per selected id. With no id selected, nothing is written,
                // yet the success alert below still shows.
                TimeTrackLogic.Logic.Database.AddEmployeeNotAllowVacationDto(new EmployeeNotAllowVacationDto { IdEmployees = idEmployee,  StartDate = startDate, EndDate = endDate });
            }

            ShowAlertBox(Resx.SuccessfullyAdded, "Success");
        }
    }
}
