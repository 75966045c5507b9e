/*
 * Assigns one service scale for a date range to every selected employee. Page_Load checks access
 * and sets labels on each request; on the first load it binds the scale list and sets both dates
 * to today. ButtonSave_Click requires a selection and a start not after the end, then inserts one
 * EmployeeScaleServiceDto for each selected id.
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

	public partial class PanelScalesServices : BasePageExtended
	{

		protected void Page_Load(object sender, EventArgs e)
		{
			if (!ValidateUserAccess()) return;
			loadLanguageResources();

			if (!IsCallback && !IsPostBack)
			{
				AddViewPageAudit("DataAtribs", "ServiceScales");

				ASPxComboBoxScale.DataSource = EmployeeDetails.ScaleServiceList;
				ASPxComboBoxScale.DataBind();

				// Both dates default to today, so confirming without edits gives a one-day period.
				ASPxDateEditStartDate.Date = DateTime.Now;
				ASPxDateEditEndDate.Date = DateTime.Now;
			}
		}

		private void loadLanguageResources()
		{
			ASPxLabelScale.Text = Resources.Localization.Resx.ServiceScales + ":";
			ASPxLabelStartDate.Text = Resources.Localization.Resx.StartDate + ":";
			ASPxLabelEndDate.Text = Resources.Localization.Resx.EndDate + ":";
			ButtonSave.Text = Resources.Localization.Resx.Confirm;
		}

		protected void ButtonSave_Click(object sender, EventArgs e)
		{
			if (ASPxComboBoxScale.SelectedItem == null)
			{
				ShowAlertBox(Resources.Localization.Resx.PleaseSelectASchedule, "Error", "");
				return;
			}
			// Only a start later than the end is rejected; equal dates are accepted and give a
			// single-day period.
			if (ASPxDateEditStartDate.Date > ASPxDateEditEndDate.Date)
			{
				ShowAlertBox(Resources.Localization.Resx.StartingDateMustBePriorToEndDate, "Error", "");
				return;
			}

			// Despite its name, IdProfile holds the selected scale's id; it is converted once and
			// reused for every employee.
			Guid IdProfile = SharedUtils.GetGuid(ASPxComboBoxScale.Value);

			// Each save adds a new record per employee; existing scale periods are neither read
			// nor closed here.
			foreach (var idEmployee in EmployeesDataAssignmentIdsSelected)
			{
				// The start is cut to midnight with .Date, and the end goes through
				// SharedUtils.GetEndDay before the record is stored.
				Database.AddEmployeeScaleServiceDto(new EmployeeScaleServiceDto()
				{
					IdEmployees = idEmployee,
					StartDate = ASPxDateEditStartDate.Date.Date,
					EndDate = SharedUtils.GetEndDay(ASPxDateEditEndDate.Date),
					Id_ScalesServices = IdProfile
				});
			}

			ShowAlertBox(Resources.Localization.Resx.SchedulesSavedSuccessfully, "Success", "");
		}
	}
}
