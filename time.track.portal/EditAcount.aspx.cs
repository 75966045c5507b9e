/*
 * Lets the signed-in user change their own password. The first GET records an audit entry and sets
 * localized labels. When the user is flagged to change password on next login, it also shows an
 * info prompt. ButtonSave_Click validates in this order: all three fields filled, old password
 * accepted by a username/password user lookup, confirmation equal, and new password matching the
 * configured regex. It then stores the SharedUtils.GetMd5Hash value, clears the flag and saves.
 */
using System;
using SharedUtils = time.track.logic.SharedUtils;
using System.Text.RegularExpressions;
using System.Web.UI;
using DevExpress.Web;
using time.track.logic.Dtos;
using resx = time.track.resources.Resources.Localization.Resx;

public class Common_EditAcount : BasePageExtended
{
	protected UpdatePanel UpdatePanel1;

	protected ASPxImage PageHeaderImage;

	protected ASPxLabel PageHeaderLabel;

	protected ASPxButton ASPxButtonSave;

	protected ASPxLabel LabelOldPass;

	protected ASPxTextBox txtOldPass;

	protected ASPxLabel LabelPassword;

	protected ASPxTextBox txtNewPassword1;

	protected ASPxLabel Label1;

	protected ASPxTextBox txtNewPassword2;

	protected ASPxLabel lblErrMsg;

	protected void Page_Load(object sender, EventArgs e)
	{
		if (!ValidateUserAccess())
		{
			return;
		}
		if (!IsCallback && !IsPostBack)
		{
			AddViewPageAudit("ChangePassword");
			LoadLanguageResources();
			// The flag is set when the account must replace its default password; the prompt only
			// appears on the first GET.
			if (TimeTrackLogic.Logic.EmployeeDetails.User.ChangePasswordNextLogin)
			{
				ShowAlertBox(resx.OnFirstUseYouHaveToChangeTheDefaultPasswordEnterTheRequestedData, "Info");
			}
		}
	}

	private void LoadLanguageResources()
	{
		UpdateBreadcrumbText(resx.Settings, resx.ChangePassword);
		SetActiveMenuItems("ParentSettings", "ChangePassword");
		PageHeaderLabel.Text = resx.ChangePassword;
		LabelOldPass.Text = resx.OldPassword + ":";
		LabelPassword.Text = resx.NewPassword + ":";
		Label1.Text = resx.ConfirmationOfTheNewPassword + ":";
		ASPxButtonSave.Text = resx.Save;
	}

	/// <summary>
	/// Each check shows a warning and stops, so the first failing check wins: with both the old and
	/// new fields empty, only the old field is reported.
	/// </summary>
	protected void ButtonSave_Click(object sender, EventArgs e)
	{
		UserDto userDto = null;
		if (txtOldPass.Text == "")
		{
			ShowAlertBox(resx.YouHaveToFillInTheOldPasswordField, "Warning");
		}
		else if (txtNewPassword1.Text == "")
		{
			ShowAlertBox(resx.YouHaveToFillInTheNewPasswordField, "Warning");
		}
		else if (txtNewPassword2.Text == "")
		{
			ShowAlertBox(resx.YouHaveToFillInTheFieldOfTheNewPasswordConfirmation, "Warning");
		}
		else if ((userDto = Database.GetUserDto(null, EmployeeDetails.User.Username, txtOldPass.Text)) == null)
		{
			ShowAlertBox(resx.TheOldPasswordEnteredIsWrong, "Warning");
		}
		else if (userDto == null)
		{
			ShowAlertBox(resx.TheOldPasswordEnteredIsWrong, "Warning");
		}
		else if (txtNewPassword1.Text != txtNewPassword2.Text)
		{
			ShowAlertBox(resx.ConfirmationOfTheNewPassordIsNotCorrect, "Warning");
		}
		else
		{
			// The pattern comes from portal parameters; IsMatch succeeds on a match anywhere in
			// the text unless the pattern anchors itself.
			if (!new Regex(TimeTrackLogic.Logic.Parameters.ParametersDto.PortalPasswordRegex).IsMatch(txtNewPassword1.Text))
			{
				ShowAlertBox(resx.ThePasswordDoesNotMeetTheMinimumSecurityRequirements, "Warning");
				return;
			}
			userDto.Password = SharedUtils.GetMd5Hash(txtNewPassword1.Text);
			// Clearing the flag stops the first-use prompt on later visits.
			userDto.ChangePasswordNextLogin = false;
			if (!Database.UpdateUserDto(userDto))
			{
				ShowAlertBox(resx.ThereWasAnErrorChangingThePassword, "Error");
			}
			else
			{
				// The success alert carries the employee's home URL as its third argument.
				ShowAlertBox(resx.PasswordChangedSuccessfully, "Success", TimeTrackLogic.Logic.EmployeeDetails.HomeUrl);
			}
		}
	}
}
