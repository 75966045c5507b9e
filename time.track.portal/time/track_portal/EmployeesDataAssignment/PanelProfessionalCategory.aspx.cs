/*
 * Assigns one professional category for a date range to every selected employee. Page_Load checks
 * access and sets labels on each request; on the first load it fills the category list and sets
 * both dates to today. ButtonSave_Click validates the inputs, then inserts one new period record
 * for each selected employee id.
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

	public partial class PanelProfessionalCategory : BasePageExtended
	{

		protected void Page_Load(object sender, EventArgs e)
		{
			if (!ValidateUserAccess()) return;
			loadLanguageResources();

			if (!IsCallback && !IsPostBack)
			{
				AddViewPageAudit("DataAtribs", "ProfessionalCategory");

				// Existing items are cleared before binding, so the list holds only the
				// CareerFunctions entries.
				ASPxComboBoxCareerFunction.Items.Clear();
				ASPxComboBoxCareerFunction.DataSource = TimeTrackLogic.Logic.AuxiliarTables.CareerFunctions;
				ASPxComboBoxCareerFunction.DataBind();

				// Both dates default to today, so confirming without edits gives a one-day period.
				ASPxDateEditStartDate.Date = DateTime.Now;
				ASPxDateEditEndDate.Date = DateTime.Now;
			}
		}

		private void loadLanguageResources()
		{
			ASPxLabelCareerFunction.Text = Resources.Localization.Resx.ProfessionalCategory + ":";
			ASPxLabelStartDate.Text = Resources.Localization.Resx.StartDate + ":";
			ASPxLabelEndDate.Text = Resources.Localization.Resx.EndDate + ":";
			ButtonSave.Text = Resources.Localization.Resx.Confirm;
		}

		protected void ButtonSave_Click(object sender, EventArgs e)
		{
			if (ASPxComboBoxCareerFunction.SelectedItem == null)
			{
				ShowAlertBox(Resources.Localization.Resx.SelectProfessionalCategory, "Error", "");
				return;
			}
			// Only a start later than the end is rejected; equal dates pass. For example, start
			// and end both set to today pass and give a single-day period.
			if (ASPxDateEditStartDate.Date > ASPxDateEditEndDate.Date)
			{
				ShowAlertBox(Resources.Localization.Resx.StartingDateMustBePriorToEndDate, "Error", "");
				return;
			}

			// The category id is converted once and shared by every inserted record.
			Guid IdCareerFunction = SharedUtils.GetGuid(ASPxComboBoxCareerFunction.Value);

			// Each save inserts a new record per employee; this handler neither reads nor replaces
			// existing category periods.
			foreach (var idEmployee in EmployeesDataAssignmentIdsSelected)
			{
				// The start is cut to midnight with .Date, dropping the editor's time part; the
				// end is converted by SharedUtils.GetEndDay.
				Database.AddEmployeeCareerFunctionDto(new EmployeeCareerFunctionDto()
				{
					IdEmployee = idEmployee,
					StartDate = ASPxDateEditStartDate.Date.Date,
					EndDate = SharedUtils.GetEndDay(ASPxDateEditEndDate.Date),
					IdCareerFunction = IdCareerFunction
				});
			}

			ShowAlertBox(Resources.Localization.Resx.ProfessionalCategorySuccess, "Success", "");
		}
	}
}
