/*
 * Applies one set of attendance and mobile-app parameters to every employee id in
 * EmployeesDataAssignmentIdsSelected. Page_Load checks access and sets control texts on every
 * request, and only on the first load copies the global night-shift times and three movement
 * options into their editors. ButtonSave_Click looks up each selected employee and writes only the
 * inputs the user actually set: a check box left Indeterminate, or an empty combo, spin or time
 * edit, keeps each employee's stored value. Values land either on the employee record or on a
 * separate parameters object, and both are saved for each employee.
 */
using System;
using System.Linq;
using DevExpress.Web;
using time.track.resources.Resources;
using time.track.resources.Resources.Localization;
using time.track.logic.Dtos;
using time.track.utils;
using SharedUtils = time.track.logic.SharedUtils;

namespace time.track_portal.EmployeesDataAssignment
{
	using Resources = time.track.resources.Resources;

	public partial class PanelParameters : BasePageExtended
	{

		protected void Page_Load(object sender, EventArgs e)
		{
			// When the access check returns false, the handler stops before any text, binding or
			// default is applied.
			if (!ValidateUserAccess()) return;
			// Runs on every request, postbacks included, so labels, tooltips and the time-zone
			// list are rebuilt each time rather than relying on view state.
			loadLanguageResources();

			// Defaults are applied only on the first load; on a postback this would overwrite the
			// user's edits before ButtonSave_Click reads them.
			if (!IsCallback && !IsPostBack)
			{
				AddViewPageAudit("DataAtribs", "EmployeeParameters");

				// These editors are filled from the global ParametersDto, so they are never empty
				// on first display, and ButtonSave_Click writes any non-empty time; leaving them
				// untouched therefore copies the global times onto every selected employee.
				ASPxTimeEditStartNightWork.DateTime = TimeTrackLogic.Logic.Parameters.ParametersDto.ExtraHourNightShift;
				ASPxTimeEditEndNightWork.DateTime = TimeTrackLogic.Logic.Parameters.ParametersDto.ExtraHourNightShiftEnd;
				ASPxCheckBoxRequiredApprovalMovementsOutsideSchedule.Checked = TimeTrackLogic.Logic.Parameters.ParametersDto.RequiredApprovalMovementsOutsideSchedule;
				ASPxCheckBoxRejectedMovementsOutsideScheduleCreateMovementOnSchedule.Checked = TimeTrackLogic.Logic.Parameters.ParametersDto.RejectedMovementsOutsideScheduleCreateMovementOnSchedule;
				ASPxCheckBoxNeedToBeInZoneForMovimentsBeAccepted.Checked = TimeTrackLogic.Logic.Parameters.ParametersDto.NeedToBeInZoneForMovimentsBeAccepted;
			}
		}


		/// <summary>
		/// Sets localized captions and tooltips for the page's controls and also binds the
		/// time-zone combo, which is why it runs on every request.
		/// </summary>
		private void loadLanguageResources()
		{
			ASPxCheckBoxRemovePause.Text = Resources.Localization.Resx.RemovePauseHours;
			ASPxCheckBoxRemovePauseNoMoves.Text = Resources.Localization.Resx.RemoveBreakTimesIfThereAreNoMovements;
			ASPxCheckBoxHolidaysIgnored.Text = Resources.Localization.Resx.TheHolidaysAreIgnored;
			ASPxCheckBoxIgnoreExtraHours.Text = Resources.Localization.Resx.IgnoreExtraHours;
			ASPxCheckBoxDifferentConfigs.Text = Resources.Localization.Resx.difParameters;
			ASPxCheckBoxNotAllowRemoveSendPosition.Text = Resources.Localization.Resx.NotAllowRemoveSendPosition;
			ASPxCheckBoxNeedToSendDetails.Text = Resources.Localization.Resx.RequiredSendDetailsMobile;
			ASPxCheckBoxAllowOfflineMovements.Text = Resources.Localization.Resx.AllowOfflineAppointmentsMobileApp;

			ASPxLabelStartNightWork.Text = Resources.Localization.Resx.ExtraNightStart + ":";
			ASPxLabelEndNightWork.Text = Resources.Localization.Resx.ExtraNightEnd + ":";
			ASPxLabelMinExtraHoursToExport.Text = Resources.Localization.Resx.NotExportExtraHours + ":";

			ButtonSave.Text = Resources.Localization.Resx.Confirm;

			ASPxCheckBoxAllowMobileMovement.Text = Resources.Localization.Resx.AllowMobileMovement;
			ASPxCheckBoxAllowPortalMovement.Text = Resources.Localization.Resx.AllowPortalMovement;
			ASPxCheckBoxAllowTeleworkMovement.Text = Resources.Localization.Resx.AllowTeleworkMovement;

			ASPxCheckBoxAllowDrag.Text = Resources.Localization.Resx.AllowDrag;

			ASPxLabelGmtTime.Text = Resources.Localization.Resx.TimeZone + ":";

			// Bound here rather than inside the first-load block, so the combo has its items on
			// every request, including the postback that runs ButtonSave_Click.
			ASPxComboBoxGmtTime.DataSource = GmtTimeDto.GetData();
			ASPxComboBoxGmtTime.DataBind();

			ASPxCheckBoxusePackageHours.Text = Resources.Localization.Resx.UsePackageHours;

			ASPxCheckBoxRequiredApprovalMovementsOutsideSchedule.Text = Resources.Localization.Resx.RequiredApprovalOfMovementsOutsideWorkingHours;
			ASPxCheckBoxRejectedMovementsOutsideScheduleCreateMovementOnSchedule.Text = Resources.Localization.Resx.RejectedMovementsOutsideWorkingHoursKeepTheTimeOfDay;
			ASPxCheckBoxRejectedMovementsOutsideScheduleCreateMovementOnSchedule.ToolTip = Resources.Localization.Resx.RejectedMovementsOutsideWorkingHoursKeepTheTimeOfDayInfo;
			ASPxCheckBoxNeedToBeInZoneForMovimentsBeAccepted.Text = Resources.Localization.Resx.NeedToBeInZoneForMovimentsBeAccepted;
			ASPxCheckBoxNeedToBeInZoneForMovimentsBeAccepted.ToolTip = Resources.Localization.Resx.NeedToBeInZoneForMovimentsBeAcceptedInfo;

			ASPxCheckBoxoneMoveADay.Text = Resources.Localization.Resx.OneMoveADay;
			ASPxCheckBoxoneMoveADay.ToolTip = Resources.Localization.Resx.OneMoveADayInfo;
			ASPxCheckBoxtwoMovesADay.Text = Resources.Localization.Resx.TwoMovesADay;
			ASPxCheckBoxtwoMovesADay.ToolTip = Resources.Localization.Resx.TwoMovesADayInfo;
			ASPxCheckBoxfourMovesADay.Text = Resources.Localization.Resx.FourMovesADay;
			ASPxCheckBoxfourMovesADay.ToolTip = Resources.Localization.Resx.FourMovesADayInfo;
		}

		/// <summary>
		/// Loops over the selected ids, applies each control that holds a definite value, then
		/// saves the employee record and its parameters object. The success alert follows the loop.
		/// </summary>
		protected void ButtonSave_Click(object sender, EventArgs e)
		{
			// Each id is handled on its own; an id with no match in AuxiliarTables.Employees is
			// skipped without any message.
			foreach (var idEmployee in EmployeesDataAssignmentIdsSelected)
			{
				var employee = AuxiliarTables.Employees.FirstOrDefault(x => x.IdEmployees == idEmployee);
				if (employee != null)
				{
					// The parameters object is read from the employee before any change. Some
					// settings below go on the employee and others on this object, and both are
					// saved at the end of the iteration.
					var employeeParameters = Core.GetEmployeeParametersDto(employee);

					// Indeterminate means "leave as is": if three selected employees have
					// different RemoveLunchHour values and the box stays Indeterminate, each keeps
					// its own value. Every check box below follows the same rule.
					if (ASPxCheckBoxRemovePause.CheckState != CheckState.Indeterminate)
					{
						// RemoveLunchHour is stored as an int, so Checked true gives 1 and false
						// gives 0. RemoveLunchHourWithoutMoviments, HoursPackage and
						// DifferentParameters use the same encoding, while IgnoreHolidays and
						// IgnoreExtraHours take the bool directly.
						employee.RemoveLunchHour = (ASPxCheckBoxRemovePause.Checked == true) ? 1 : 0;
					}
					if (ASPxCheckBoxRemovePauseNoMoves.CheckState != CheckState.Indeterminate)
					{
						employee.RemoveLunchHourWithoutMoviments = (ASPxCheckBoxRemovePauseNoMoves.Checked == true) ? 1 : 0;
					}
					if (ASPxCheckBoxHolidaysIgnored.CheckState != CheckState.Indeterminate)
					{
						employee.IgnoreHolidays = ASPxCheckBoxHolidaysIgnored.Checked;
					}
					if (ASPxCheckBoxIgnoreExtraHours.CheckState != CheckState.Indeterminate)
					{
						employee.IgnoreExtraHours = ASPxCheckBoxIgnoreExtraHours.Checked;
					}
					if (ASPxCheckBoxusePackageHours.CheckState != CheckState.Indeterminate)
					{
						employee.HoursPackage = ASPxCheckBoxusePackageHours.Checked == true ? 1 : 0;
					}


					if (ASPxCheckBoxAllowPortalMovement.CheckState != CheckState.Indeterminate)
					{
						employeeParameters.AllowPortalMovement = ASPxCheckBoxAllowPortalMovement.Checked;
					}
					if (ASPxCheckBoxAllowMobileMovement.CheckState != CheckState.Indeterminate)
					{
						employeeParameters.AllowMobileMovement = ASPxCheckBoxAllowMobileMovement.Checked;
					}
					if (ASPxCheckBoxAllowTeleworkMovement.CheckState != CheckState.Indeterminate)
					{
						employeeParameters.AllowTeleworkMovement = ASPxCheckBoxAllowTeleworkMovement.Checked;
					}
					if (ASPxCheckBoxAllowDrag.CheckState != CheckState.Indeterminate)
					{
						employeeParameters.AllowDrag = ASPxCheckBoxAllowDrag.Checked;
					}

					if (ASPxCheckBoxNotAllowRemoveSendPosition.CheckState != CheckState.Indeterminate)
					{
						employeeParameters.NotAllowRemoveSendPosition = ASPxCheckBoxNotAllowRemoveSendPosition.Checked;
					}
					// With no item selected, each employee keeps its current GmtTime; otherwise
					// the item's Value is stored as its string form.
					if (ASPxComboBoxGmtTime.SelectedItem != null)
					{
						employeeParameters.GmtTime = ASPxComboBoxGmtTime.SelectedItem.Value.ToString();
					}
					if (ASPxCheckBoxmandatoryToMake2Movements.CheckState != CheckState.Indeterminate)
					{
						employeeParameters.MandatoryToMake2Movements = ASPxCheckBoxmandatoryToMake2Movements.Checked;
					}
					if (ASPxCheckBoxmandatoryToMake4Movements.CheckState != CheckState.Indeterminate)
					{
						employeeParameters.MandatoryToMake4Movements = ASPxCheckBoxmandatoryToMake4Movements.Checked;
					}
					// An empty spin edit leaves MinExtraHoursToExport unchanged; any value is
					// converted through SharedUtils.GetInt before it is stored.
					if (ASPxSpinEditMinExtraHoursToExport.Value != null)
					{
						employeeParameters.MinExtraHoursToExport = SharedUtils.GetInt(ASPxSpinEditMinExtraHoursToExport.Value);
					}
					if (ASPxCheckBoxoneMoveADay.CheckState != CheckState.Indeterminate)
					{
						employeeParameters.OneMoveADay = ASPxCheckBoxoneMoveADay.Checked;
					}
					if (ASPxCheckBoxtwoMovesADay.CheckState != CheckState.Indeterminate)
					{
						employeeParameters.TwoMovesADay = ASPxCheckBoxtwoMovesADay.Checked;
					}
					if (ASPxCheckBoxfourMovesADay.CheckState != CheckState.Indeterminate)
					{
						employeeParameters.FourMovesADay = ASPxCheckBoxfourMovesADay.Checked;
					}
					if (ASPxCheckBoxNotShowMap.CheckState != CheckState.Indeterminate)
					{
						employeeParameters.NotShowMap = ASPxCheckBoxNotShowMap.Checked;
					}
					if (ASPxCheckBoxAllowOfflineMovements.CheckState != CheckState.Indeterminate)
					{
						employeeParameters.AllowOfflineMovements = ASPxCheckBoxAllowOfflineMovements.Checked;
					}
					if (ASPxCheckBoxsendDriveStatus.CheckState != CheckState.Indeterminate)
					{
						employeeParameters.SendDriveStatus = ASPxCheckBoxsendDriveStatus.Checked;
					}
					if (ASPxCheckBoxmandatoryChooseTask.CheckState != CheckState.Indeterminate)
					{
						employeeParameters.MandatoryChooseTask = ASPxCheckBoxmandatoryChooseTask.Checked;
					}
					if (ASPxCheckBoxNeedToSendDetails.CheckState != CheckState.Indeterminate)
					{
						employeeParameters.NeedToSendDetails = ASPxCheckBoxNeedToSendDetails.Checked;
					}
					// DifferentParameters sits on the employee record, not on the parameters
					// object, even though the controls it enables are saved to the parameters
					// object.
					if (ASPxCheckBoxDifferentConfigs.CheckState != CheckState.Indeterminate)
					{
						employee.DifferentParameters = (ASPxCheckBoxDifferentConfigs.Checked == true) ? 1 : 0;
					}

					if (ASPxCheckBoxRequiredApprovalMovementsOutsideSchedule.CheckState != CheckState.Indeterminate)
					{
						employeeParameters.RequiredApprovalMovementsOutsideSchedule = ASPxCheckBoxRequiredApprovalMovementsOutsideSchedule.Checked;
					}
					if (ASPxCheckBoxRejectedMovementsOutsideScheduleCreateMovementOnSchedule.CheckState != CheckState.Indeterminate)
					{
						employeeParameters.RejectedMovementsOutsideScheduleCreateMovementOnSchedule = ASPxCheckBoxRejectedMovementsOutsideScheduleCreateMovementOnSchedule.Checked;
					}
					if (ASPxCheckBoxNeedToBeInZoneForMovimentsBeAccepted.CheckState != CheckState.Indeterminate)
					{
						employeeParameters.NeedToBeInZoneForMovimentsBeAccepted = ASPxCheckBoxNeedToBeInZoneForMovimentsBeAccepted.Checked;
					}
					// The times are written whenever the editors hold a value, whether or not the
					// user changed them. Only the editor's DateTime is assigned, so its date part
					// goes along with the time.
					if (ASPxTimeEditStartNightWork.Value != null)
					{
						employeeParameters.ExtraHourNightShift = ASPxTimeEditStartNightWork.DateTime;
					}
					if (ASPxTimeEditEndNightWork.Value != null)
					{
						employeeParameters.ExtraHourNightShiftEnd = ASPxTimeEditEndNightWork.DateTime;
					}

					// The employee record is updated first, and the same employee is then passed
					// along with its parameters to the second save.
					Database.UpdateEmployeeDto(employee);
					Core.SaveEmployeeParametersDto(employeeParameters, employee);
				}
			}

			// Shown once after the loop, whatever the number of employees actually updated,
			// including none.
			ShowAlertBox(Resources.Localization.Resx.ParametersUpdated, "Success", "");
		}
		/// <summary>
		/// Keeps the two pause options mutually exclusive: checking RemovePause clears
		/// RemovePauseNoMoves. Unchecking it changes nothing.
		/// </summary>
		protected void ASPxCheckBoxSchedule_CheckedChanged(object sender, EventArgs e)
		{
			if (ASPxCheckBoxRemovePause.Checked)
				ASPxCheckBoxRemovePauseNoMoves.Checked = false;
		}

		/// <summary>
		/// The mirror of the handler above: checking RemovePauseNoMoves clears RemovePause.
		/// </summary>
		protected void ASPxCheckBoxRemovePauseNoMoves_CheckedChanged(object sender, EventArgs e)
		{
			if (ASPxCheckBoxRemovePauseNoMoves.Checked)
				ASPxCheckBoxRemovePause.Checked = false;
		}

		/// <summary>
		/// The three movement options and both night-shift time editors are enabled only while
		/// DifferentConfigs is checked. ButtonSave_Click reads these controls without looking at
		/// Enabled.
		/// </summary>
		protected void ASPxCheckBoxDifferentConfigs_CheckedChanged(object sender, EventArgs e)
		{
			ASPxCheckBoxRequiredApprovalMovementsOutsideSchedule.Enabled = ASPxCheckBoxDifferentConfigs.Checked;
			ASPxCheckBoxRejectedMovementsOutsideScheduleCreateMovementOnSchedule.Enabled = ASPxCheckBoxDifferentConfigs.Checked;
			ASPxCheckBoxNeedToBeInZoneForMovimentsBeAccepted.Enabled = ASPxCheckBoxDifferentConfigs.Checked;

			ASPxTimeEditStartNightWork.Enabled = ASPxCheckBoxDifferentConfigs.Checked;
			ASPxTimeEditEndNightWork.Enabled = ASPxCheckBoxDifferentConfigs.Checked;
		}
	}
}
