/*
 * Assigns one enabled schedule profile for a date range to every selected employee. Page_Load
 * checks access and sets labels on each request; on the first load it binds the profile list,
 * clears the selection and sets both dates to today. ButtonSave_Click rejects an empty selection
 * or a start after the end, then inserts one EmployeeProfileDto per selected id.
 */
using System;
using DevExpress.Web;
using time.track.resources.Resources;
using time.track.logic.Dtos;
using time.track.resources.Resources.Localization;
using time.track.utils;
using SharedUtils = time.track.logic.SharedUtils;

namespace time.track_portal.EmployeesDataAssignment
{
	using Resources = time.track.resources.Resources;

    public partial class PanelSchedules : BasePageExtended
	{

		protected void Page_Load(object sender, EventArgs e)
		{
			if (!ValidateUserAccess()) return;
			loadLanguageResources();

			if (!IsCallback && !IsPostBack)
			{
				AddViewPageAudit("DataAtribs", "Schedules");

				ASPxComboBoxSchedule.DataSource = TimeTrackLogic.Logic.EmployeeDetails.ProfileEnabledList;
				ASPxComboBoxSchedule.DataBind();
				// After binding, the value is cleared so nothing is preselected; the save is
				// rejected until the user picks a schedule explicitly.
				ASPxComboBoxSchedule.Value = null;

				ASPxDateEditStartDate.Date = DateTime.Now;
				ASPxDateEditEndDate.Date = DateTime.Now;
            }
		}

		private void loadLanguageResources()
		{
			ASPxLabelSchedule.Text = Resources.Localization.Resx.Schedule + ":";
			ASPxLabelStartDate.Text = Resources.Localization.Resx.StartDate + ":";
			ASPxLabelEndDate.Text = Resources.Localization.Resx.EndDate + ":";
			ButtonSave.Text = Resources.Localization.Resx.Confirm;
		}

		protected void ButtonSave_Click(object sender, EventArgs e)
		{
			if (ASPxComboBoxSchedule.SelectedItem == null)
			{
				ShowAlertBox(Resources.Localization.Resx.PleaseSelectASchedule, "Error", "");
				return;
			}
			// Equal start and end dates pass, so the default of today for both gives a one-day
			// assignment.
			if (ASPxDateEditStartDate.Date > ASPxDateEditEndDate.Date)
			{
				ShowAlertBox(Resources.Localization.Resx.StartingDateMustBePriorToEndDate, "Error", "");
				return;
			}

			// The profile id is converted once and shared by all inserted records.
			Guid IdProfile = SharedUtils.GetGuid(ASPxComboBoxSchedule.Value);

			// Each save inserts a new profile period per employee; overlapping periods are neither
			// read nor changed by this handler.
			foreach (var idEmployee in EmployeesDataAssignmentIdsSelected)
			{
				// DataInit is cut to midnight with .Date, while DataEnd comes from
				// SharedUtils.GetEndDay applied to the chosen end date.
				Database.AddEmployeeProfileDto(new EmployeeProfileDto()
				{
					IdEmployee = idEmployee,
					DataInit = ASPxDateEditStartDate.Date.Date,
					DataEnd = SharedUtils.GetEndDay(ASPxDateEditEndDate.Date),
					IdProfile = IdProfile
				});
			}

			ShowAlertBox(Resources.Localization.Resx.SchedulesSavedSuccessfully, "Success", "");
		}
	}
}
