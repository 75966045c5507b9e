/*
 * Event handlers for a configuration page. They cover a photo upload, several groups of dependent
 * settings controls, the vacation configuration grid, and a test email. An uploaded image is
 * decoded, written as a PNG under TimeTrackLogic.PicturesPath and reloaded. Its URL goes into
 * sessionPhotoPath, which the callback panel later shows, so the upload must finish before the
 * panel callback runs. Vacation rows are written to the database and mirrored in
 * VacationConfigurationList, then the grid is rebound. The hours-package, approval and two-factor
 * handlers only toggle Enabled and Checked on related controls.
 */
using DevExpress.Web;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using time.track.logic;
using time.track.logic.Dtos;
using time.track.resources.Resources.Localization;
using static time.track.utils.Shared;

public partial class Configuration : BasePageExtended
{
    protected void ButtonBack_Click(object sender, EventArgs e)
    {
        // The single-argument Response.Redirect ends the current response, so nothing runs after
        // this line.
        Response.Redirect("~/Common/DashboardStack.aspx");
    }

    protected void UploadControl_FileUploadComplete(object sender, FileUploadCompleteEventArgs e)
    {
        // The returned URL goes back to the client as callback data. For an invalid upload this is
        // an empty string.
        e.CallbackData = SavePostedFile(e.UploadedFile);
    }

    protected void ASPxCallbackPanel1_Callback(object sender, CallbackEventArgsBase e)
    {
        // The image control is looked up inside the panel that raised the callback. If it is
        // missing, the cast yields null and the next line throws.
        ASPxImage imagePhoto = (ASPxImage)((ASPxCallbackPanel)sender).FindControl("ASPxImagePhoto");
        // Shows whatever URL the last successful upload stored in sessionPhotoPath.
        imagePhoto.ImageUrl = sessionPhotoPath;
    }

    /// <summary>
    /// Returns the public URL of the stored image, or an empty string when the upload control marks
    /// the file invalid. The file name is a GUID in "N" format (32 hex digits, no dashes) plus
    /// ".png", so each upload gets a new file.
    /// </summary>
    string SavePostedFile(UploadedFile uploadedFile)
    {
        if (!uploadedFile.IsValid)
            return string.Empty;

        string fileName = Guid.NewGuid().ToString("N") + ".png";
        string fullPath = Path.Combine(TimeTrackLogic.PicturesPath, fileName);

        // Decodes the upload whatever its source format and re-encodes it as PNG. A stream that is
        // not an image makes FromStream throw, and nothing in this method catches it.
        System.Drawing.Image img = System.Drawing.Image.FromStream(uploadedFile.FileContent);
        img.Save(fullPath, System.Drawing.Imaging.ImageFormat.Png);

        // Must be set before LoadImage, which builds both the save path and the URL from
        // photoFileName rather than from its argument.
        photoFileName = fileName;

        // Passes the full path despite the parameter's name. Since photoFileName equals fileName,
        // LoadImage writes back to the same file just saved.
        LoadImage(fullPath);
        // LoadImage has just set sessionPhotoPath. If LoadImage failed before that assignment,
        // this returns the previous value.
        return sessionPhotoPath;

    }

    /// <summary>
    /// Two nested try blocks split the failures. A failure while loading shows the user an alert. A
    /// failure while saving or binding is only logged.
    /// </summary>
    private void LoadImage(string fileName)
    {
        try
        {
            // If the helper's result is not a Bitmap, companyPhoto becomes null, and the Save
            // below throws into the inner catch.
            companyPhoto = ImageHelper.LoadImageFromFileEx(fileName) as Bitmap;


            try
            {
                string savePath = Path.Combine(TimeTrackLogic.PicturesPath, photoFileName);
                // The URL is a plain concatenation, so PicturesUrl must already end with a
                // separator. sessionPhotoPath is updated before the save, so it changes even if
                // the save fails.
                sessionPhotoPath = TimeTrackLogic.PicturesUrl + photoFileName;
                // Overwrites the PNG written by SavePostedFile, because savePath resolves to the
                // same file.
                companyPhoto.Save(savePath);

                ASPxImagePhoto.ImageUrl = sessionPhotoPath;

                // DataBind is needed so the new ImageUrl takes effect on the page's image control.
                ASPxImagePhoto.DataBind();
            }

            catch (Exception ex)
            {
                Log.Error("Error creating pictures directory or save file!", ex);
            }

        }
        catch (Exception)
        {
            ShowAlertBox(Resx.ErrorSelectTheImage, "Error");
        }
    }

    #region Utils
    /// <summary>
    /// Same rules as ASPxCheckBoxNeedTwoFactors_CheckedChanged, callable without an event. With
    /// two-factor on, the SMS box is enabled only when the licence has the SMS module; otherwise
    /// its Enabled state is left as it was.
    /// </summary>
    protected void EnableDisable2FA()
    {
        if (ASPxCheckBoxNeedTwoFactors.Checked)
        {
            ASPxSpinEditMaxMinutes.Enabled = true;
            ASPxCheckBoxCodeAuth.Enabled = true;

            if (TimeTrackLogic.fLicence.ModuleSMS)
                ASPxCheckBoxCodeAuthSms.Enabled = true;
        }
        else
        {
            ASPxSpinEditMaxMinutes.Enabled = false;
            ASPxCheckBoxCodeAuth.Enabled = false;
            ASPxCheckBoxCodeAuthSms.Enabled = false;
        }
    }
    /// <summary>
    /// Turning two-factor off disables all three dependent controls but keeps their Checked values.
    /// </summary>
    protected void ASPxCheckBoxNeedTwoFactors_CheckedChanged(object sender, EventArgs e)
    {
        if (ASPxCheckBoxNeedTwoFactors.Checked)
        {
            ASPxSpinEditMaxMinutes.Enabled = true;
            ASPxCheckBoxCodeAuth.Enabled = true;

            if (TimeTrackLogic.fLicence.ModuleSMS)
                ASPxCheckBoxCodeAuthSms.Enabled = true;
        }
        else
        {
            ASPxSpinEditMaxMinutes.Enabled = false;
            ASPxCheckBoxCodeAuth.Enabled = false;
            ASPxCheckBoxCodeAuthSms.Enabled = false;
        }

    }


    protected void ASPxCheckBoxApprovalByLevels_CheckedChanged(object sender, EventArgs e)
    {
        UpdateCheckBoxsState();
    }

    private void UpdateCheckBoxsState()
    {
        ASPxCheckBoxApprovalLevelUp.Enabled = ASPxCheckBoxApprovalByLevels.Checked;
        ASPxCheckBoxApprovalByLevelsVacations.Enabled = ASPxCheckBoxApprovalByLevels.Checked;
        ASPxCheckBoxApprovalByLevelsAbsences.Enabled = ASPxCheckBoxApprovalByLevels.Checked;
        ASPxCheckBoxApprovalByLevelsMoviments.Enabled = ASPxCheckBoxApprovalByLevels.Checked;
        ASPxCheckBoxApprovalByLevelsExtraHours.Enabled = ASPxCheckBoxApprovalByLevels.Checked;

        if (ASPxCheckBoxApprovalByLevels.Checked)
        {
            // With levels checked this always assigns false.
            ASPxCheckBoxRequiredNumberOfApprovals.Checked = !ASPxCheckBoxApprovalByLevels.Checked;
        }
        else
        {
            // Turning levels off clears the four per-type boxes. The level-up box is only
            // disabled, and its Checked value is kept.
            ASPxCheckBoxApprovalByLevelsVacations.Checked = false;
            ASPxCheckBoxApprovalByLevelsAbsences.Checked = false;
            ASPxCheckBoxApprovalByLevelsMoviments.Checked = false;
            ASPxCheckBoxApprovalByLevelsExtraHours.Checked = false;
        }

        // Follows ApprovalLevelUp.Checked even when that box is disabled, so the days spin edit
        // can stay enabled after levels are turned off.
        ASPxSpinEditNumberDaysToLevelUpApproval.Enabled = ASPxCheckBoxApprovalLevelUp.Checked;

        ASPxSpinEditNumberRequiredApprovals.Enabled = ASPxCheckBoxRequiredNumberOfApprovals.Checked;

        if (ASPxCheckBoxRequiredNumberOfApprovals.Checked)
        {
            ASPxCheckBoxApprovalByLevels.Checked = !ASPxCheckBoxRequiredNumberOfApprovals.Checked;
        }
    }
    protected void ASPxCheckBoxApprovalLevelUp_CheckedChanged(object sender, EventArgs e)
    {
        UpdateCheckBoxsState();
    }
    protected void ASPxCheckBoxRequiredNumberOfApprovals_CheckedChanged(object sender, EventArgs e)
    {
        UpdateCheckBoxsState();
    }
    #endregion
    /// <summary>
    /// Only an exactly empty address is rejected; whitespace passes. The alert kind depends only on
    /// the bool returned by Utils.SendEmail.
    /// </summary>
    protected void ASPxButtonTestSendEmail_Click(object sender, EventArgs e)
    {
        if (ASPxTextBoxEmailTest.Text != "")
        {
            if (Utils.SendEmail(TimeTrackLogic.Logic, Resx.SendingTest, Resx.EmailSentToTestSmtpSettings, ASPxTextBoxEmailTest.Text, ""))
                ShowAlertBox(Resx.EmailSuccessfullySent, "Success");
            else
                ShowAlertBox(Resx.ErrorSendingEmailCheckTheDataEntered, "Error");
        }
        else
            ShowAlertBox(Resx.YouMustCompleteAllTheData, "Info");
    }

    #region VACATION_CONFIGURATION


    /// <summary>
    /// Builds the DTO from the grid's new values, saves it, and adds it to the cached list. A null
    /// value would throw on ToString. Convert.ToBoolean accepts only "True" or "False" (any case)
    /// and throws FormatException otherwise.
    /// </summary>
    protected void ASPxGridView1_RowInserting(object sender, DevExpress.Web.Data.ASPxDataInsertingEventArgs e)
    {
        var newVacationConfiguration = new VacationConfigurationDto
        {
            FirstYear = Convert.ToInt32(e.NewValues["FirstYear"].ToString()),
            LastYear = Convert.ToInt32(e.NewValues["LastYear"].ToString()),
            NumberDaysToAdd = Convert.ToInt32(e.NewValues["NumberDaysToAdd"].ToString()),
            TwoDayForEachMonthOfWork = Convert.ToBoolean(e.NewValues["TwoDayForEachMonthOfWork"].ToString()),
            OneDayForEachMonthOfWork = Convert.ToBoolean(e.NewValues["OneDayForEachMonthOfWork"].ToString())

        };
        // The database write comes first. If it throws, the list is not changed.
        TimeTrackLogic.Logic.Database.AddVacationConfigurationDto(newVacationConfiguration);
        VacationConfigurationList.Add(newVacationConfiguration);

        e.Cancel = true; // Cancela edição pois o modelo já foi atualizado
        // Closes the insert form, which would otherwise stay open because the grid's own insert
        // was cancelled.
        ASPxGridView1.CancelEdit();
        BindGridView();
    }

    /// <summary>
    /// The key must be a boxed Guid or the cast throws. An id not found in the cached list is
    /// ignored, and the database is not touched.
    /// </summary>
    protected void ASPxGridView1_RowDeleting(object sender, DevExpress.Web.Data.ASPxDataDeletingEventArgs e)
    {
        var id = (Guid)e.Keys["IdVacationsConfiguration"];
        var deletedItem = VacationConfigurationList.FirstOrDefault(x => x.IdVacationsConfiguration == id);
        if (deletedItem != null)
        {
            TimeTrackLogic.Logic.Database.DeleteVacationConfigurationDto(id);
            VacationConfigurationList.Remove(deletedItem);
        }

        // No CancelEdit here, since a delete opens no edit form.
        e.Cancel = true; // Cancela edição pois o modelo já foi atualizado
        BindGridView();
    }

    /// <summary>
    /// Changes the cached object in place and then persists that same instance, so the list and the
    /// database get identical values.
    /// </summary>
    protected void ASPxGridView1_RowUpdating(object sender, DevExpress.Web.Data.ASPxDataUpdatingEventArgs e)
    {

        var id = (Guid)e.Keys["IdVacationsConfiguration"];
        var updatedItem = VacationConfigurationList.FirstOrDefault(x => x.IdVacationsConfiguration == id);
        if (updatedItem != null)
        {
            updatedItem.FirstYear = Convert.ToInt32(e.NewValues["FirstYear"].ToString());
            updatedItem.LastYear = Convert.ToInt32(e.NewValues["LastYear"].ToString());
            updatedItem.NumberDaysToAdd = Convert.ToInt32(e.NewValues["NumberDaysToAdd"].ToString());
            updatedItem.TwoDayForEachMonthOfWork = Convert.ToBoolean(e.NewValues["TwoDayForEachMonthOfWork"].ToString());
            updatedItem.OneDayForEachMonthOfWork = Convert.ToBoolean(e.NewValues["OneDayForEachMonthOfWork"].ToString());
            // Only runs when the row is in the cached list. Otherwise the edit is dropped without
            // an error.
            TimeTrackLogic.Logic.Database.UpdateVacationConfigurationDto(updatedItem);
        }
        e.Cancel = true; // Cancela edição pois o modelo já foi atualizado
        ASPxGridView1.CancelEdit();
        BindGridView();
    }


    protected void ASPxGridView1_RowValidating(object sender, DevExpress.Web.Data.ASPxDataValidationEventArgs e)
    {
        // All five fields are required, and the same literal message is used for each missing one.
        ValidateRequiredFields((ASPxGridView)sender, e, new[] { "FirstYear", "LastYear", "NumberDaysToAdd", "TwoDayForEachMonthOfWork", "OneDayForEachMonthOfWork" }, "Campo obrigatório");
    }

    /// <summary>
    /// Deletes every selected row, matching by the IdVacationsConfiguration field values. Ids are
    /// compared through their string form parsed back into a Guid.
    /// </summary>
    protected void ASPxButtonDeleteVacations_Click(object sender, EventArgs e)
    {
        try
        {
            var selectedItems = ASPxGridView1.GetSelectedFieldValues("IdVacationsConfiguration");

            // An empty selection only warns and returns, without rebinding.
            if (selectedItems.Count == 0)
            {
                ShowAlertBox(Resx.YouHaveToChooseALineToDelete, "Warning");
                return;
            }

            foreach (var item in selectedItems)
            {
                var idToDelete = Guid.Parse(item.ToString());
                var deletedItem = VacationConfigurationList.FirstOrDefault(x => x.IdVacationsConfiguration == idToDelete);
                if (deletedItem != null)
                {
                    TimeTrackLogic.Logic.Database.DeleteVacationConfigurationDto(idToDelete);
                    VacationConfigurationList.Remove(deletedItem);
                }
            }

            // Reports success even when no selected id matched the cached list.
            ShowAlertBox(Resx.SuccessfullyDeleted, "Success");
            BindGridView();
        }
        catch (Exception ex)
        {
            // A failure part-way leaves earlier deletions done and skips the rebind. The user gets
            // no alert, only a log entry.
            Log.Error("Error delete! ", ex);
        }
    }
    #endregion

    #region HOURS PACKAGE


    /// <summary>
    /// Fills the round-minutes combo with 15, 30 and 60, each stored as string id and name. It then
    /// fills each of the three day dropdowns with the same day-with-holiday list and selects every
    /// item.
    /// </summary>
    private void buildListBox()
    {
        dtRoundMinutes = new DataTable();
        dtRoundMinutes.Columns.Add("id", typeof(string));
        dtRoundMinutes.Columns.Add("name", typeof(string));
        dtRoundMinutes.Rows.Add("15", "15");
        dtRoundMinutes.Rows.Add("30", "30");
        dtRoundMinutes.Rows.Add("60", "60");
        ASPxComboBoxRoundMinutes.ValueField = "id";
        ASPxComboBoxRoundMinutes.TextField = "name";
        ASPxComboBoxRoundMinutes.DataSource = dtRoundMinutes;
        ASPxComboBoxRoundMinutes.DataBind();
        ASPxListBox listBox = (ASPxListBox)ASPxDropDownEdit1.FindControl("listBox");
        // A dropdown whose list box is not found is skipped, but its text is still set below.
        if (listBox != null)
        {
            listBox.Items.Clear();
            listBox.DataSource = WeekDayDto.GetDataWithHoliday();
            listBox.DataBind();

            listBox.SelectAll();
        }
        ASPxListBox listBoxDaysToUsePackageHoursNegative = (ASPxListBox)ASPxDropDownEditDaysToUsePackageHoursNegative.FindControl("listBoxDaysToUsePackageHoursNegative");
        if (listBoxDaysToUsePackageHoursNegative != null)
        {
            listBoxDaysToUsePackageHoursNegative.Items.Clear();
            listBoxDaysToUsePackageHoursNegative.DataSource = WeekDayDto.GetDataWithHoliday();
            listBoxDaysToUsePackageHoursNegative.DataBind();

            listBoxDaysToUsePackageHoursNegative.SelectAll();
        }

        ASPxListBox listBoxHourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours = (ASPxListBox)ASPxDropDownEditHourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours.FindControl("listBoxHourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours");
        if (listBoxHourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours != null)
        {
            listBoxHourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours.Items.Clear();
            listBoxHourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours.DataSource = WeekDayDto.GetDataWithHoliday();
            listBoxHourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours.DataBind();

            listBoxHourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours.SelectAll();
        }

        // The text lists all eight entries, each followed by ";". That matches the all-selected
        // state set above, so the text and the selection agree right after building.
        ASPxDropDownEdit1.Text = Resx.Sunday + ";" + Resx.Monday + ";" + Resx.Tuesday + ";" + Resx.Wednesday + ";" + Resx.Thursday + ";" +
            Resx.Friday + ";" + Resx.Saturday + ";" + Resx.Holiday + ";";
        ASPxDropDownEditDaysToUsePackageHoursNegative.Text = Resx.Sunday + ";" + Resx.Monday + ";" + Resx.Tuesday + ";" + Resx.Wednesday + ";" + Resx.Thursday + ";" +
            Resx.Friday + ";" + Resx.Saturday + ";" + Resx.Holiday + ";";

        ASPxDropDownEditHourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours.Text = Resx.Sunday + ";" + Resx.Monday + ";" + Resx.Tuesday + ";" + Resx.Wednesday + ";" + Resx.Thursday + ";" +
            Resx.Friday + ";" + Resx.Saturday + ";" + Resx.Holiday + ";";
    }
    /// <summary>
    /// Only Enabled values change here, never Checked, so turning the package off keeps the stored
    /// choices. Any exception is logged with an empty message and leaves the controls partly
    /// updated.
    /// </summary>
    private void updateFields()
    {
        try
        {
            if (ASPxCheckBoxUsePackageHours.Checked)
            {
                ASPxCheckBoxAutomaticallyUsePackageHoursDelays.Enabled = true;
                ASPxCheckBoxAutomaticallyUsePackageHoursAbsences.Enabled = true;
                ASPxCheckBoxShowExtraHours.Enabled = true;
                ASPxCheckBoxPermitDiscountFullDayOfAbsence.Enabled = true;
                ASPxDropDownEdit1.Enabled = true;
                ASPxCheckBoxAutomaticallyUsePackageHoursAbsences.Enabled = true;
                ASPxCheckBoxSundayDiferent.Enabled = true;
                ASPxCheckBoxHourPackagePermitDiscountEffectiveWorkLessThanExpectedWork.Enabled = true;
                ASPxCheckBoxUseRoundValues.Enabled = true;
                ASPxCheckBoxAutomaticallyApproved.Enabled = true;
                ASPxCheckBoxNegativeValues.Enabled = true;
                ASPxSpinEditHourPackageMinDayMinutes.Enabled = true;
                ASPxSpinEditHourPackageMaxDayMinutes.Enabled = true;
                ASPxSpinEditHourPackageMaxMonthMinutes.Enabled = true;
                ASPxSpinEditHourPackageMaxMonthPass.Enabled = true;
                ASPxSpinEditHourPackageMaxQuarterPass.Enabled = true;
                ASPxCheckBoxHolidayFullDay.Enabled = true;
                ASPxCheckBoxHourPackageNotCountNightWork.Enabled = true;
                ASPxSpinEditHourPackageFirstToExtraHours.Enabled = true;
                ASPxSpinEditHourPackageFirstToPackageHours.Enabled = true;
                ASPxSpinEditHoursPackagePercent.Enabled = true;
                ASPxSpinEditHourPackageNumberOfMinutesToAccumulateForEachExtraHours.Enabled = true;
                ASPxCheckBoxHourPackageOnlyUnroundedTimeOfExtraHoursCounts.Enabled = true;
                ASPxSpinEditHourPackageMaxDayMinutesNegative.Enabled = true;
                ASPxSpinEditHourPackageMaxMonthMinutesNegative.Enabled = true;
                ASPxSpinEditHourPackageFirstHourPercentage.Enabled = true;
                ASPxSpinEditHourPackageSecondHourPercentage.Enabled = true;
                ASPxSpinEditHourPackageThirdHourPercentage.Enabled = true;
                ASPxSpinEditHourPackageSaturdayPercentage.Enabled = true;
                ASPxSpinEditHourPackageSundayPercentage.Enabled = true;
                ASPxSpinEditHourPackageHolidayPercentage.Enabled = true;
                ASPxCheckBoxHourPackageNeedEmployeeJustification.Enabled = true;
                ASPxSpinEditHourPackageHolidayFixedValue.Enabled = true;
                ASPxSpinEditHourPackageHolidayMinTimeToUseFixedValue.Enabled = true;
                // Sunday options need both the package and "Sunday different". The fixed-value
                // spin edit also needs its own checkbox. For example, package on, Sunday different
                // on, fixed value off leaves only the three Sunday checkboxes enabled.
                if (ASPxCheckBoxSundayDiferent.Checked)
                {
                    ASPxCheckBoxSundayFullDay.Enabled = true;
                    ASPxCheckBoxSundayHalfDay.Enabled = true;
                    ASPxCheckBoxSundayFixedValue.Enabled = true;

                    if (ASPxCheckBoxSundayFixedValue.Checked)
                    {
                        ASPxSpinEditSundayFixedValue.Enabled = true;
                    }
                    else
                    {
                        ASPxSpinEditSundayFixedValue.Enabled = false;
                    }
                }
                else
                {
                    ASPxCheckBoxSundayFullDay.Enabled = false;
                    ASPxCheckBoxSundayHalfDay.Enabled = false;
                    ASPxCheckBoxSundayFixedValue.Enabled = false;
                    ASPxSpinEditSundayFixedValue.Enabled = false;
                }


                // The rounding checkboxes and the minutes combo follow UseRoundValues, and only
                // while the package is on.
                if (ASPxCheckBoxUseRoundValues.Checked)
                {
                    ASPxCheckBoxRoundLower.Enabled = true;
                    ASPxCheckBoxRoundHigher.Enabled = true;
                    ASPxCheckBoxhourPackageRoundUp.Enabled = true;
                    ASPxComboBoxRoundMinutes.Enabled = true;
                }
                else
                {
                    ASPxCheckBoxRoundLower.Enabled = false;
                    ASPxCheckBoxRoundHigher.Enabled = false;
                    ASPxCheckBoxhourPackageRoundUp.Enabled = false;
                    ASPxComboBoxRoundMinutes.Enabled = false;
                }
            }
            else
            {
                // The package off disables every control that the on-branch enables, plus the
                // Sunday and rounding sub-options.
                ASPxDropDownEdit1.Enabled = false;
                ASPxCheckBoxAutomaticallyUsePackageHoursAbsences.Enabled = false;
                ASPxCheckBoxSundayDiferent.Enabled = false;
                ASPxCheckBoxSundayFullDay.Enabled = false;
                ASPxCheckBoxSundayHalfDay.Enabled = false;
                ASPxCheckBoxSundayFixedValue.Enabled = false;
                ASPxCheckBoxUseRoundValues.Enabled = false;
                ASPxCheckBoxHourPackagePermitDiscountEffectiveWorkLessThanExpectedWork.Enabled = false;
                ASPxCheckBoxPermitDiscountFullDayOfAbsence.Enabled = false;
                ASPxCheckBoxAutomaticallyApproved.Enabled = false;
                ASPxCheckBoxNegativeValues.Enabled = false;
                ASPxCheckBoxRoundLower.Enabled = false;
                ASPxCheckBoxRoundHigher.Enabled = false;
                ASPxCheckBoxhourPackageRoundUp.Enabled = false;
                ASPxSpinEditSundayFixedValue.Enabled = false;
                ASPxSpinEditHourPackageMinDayMinutes.Enabled = false;
                ASPxSpinEditHourPackageMaxDayMinutes.Enabled = false;
                ASPxSpinEditHourPackageMaxMonthMinutes.Enabled = false;
                ASPxSpinEditHourPackageMaxMonthPass.Enabled = false;
                ASPxSpinEditHourPackageMaxQuarterPass.Enabled = false;
                ASPxComboBoxRoundMinutes.Enabled = false;
                ASPxCheckBoxAutomaticallyUsePackageHoursDelays.Enabled = false;
                ASPxCheckBoxAutomaticallyUsePackageHoursAbsences.Enabled = false;
                ASPxCheckBoxShowExtraHours.Enabled = false;
                ASPxCheckBoxHolidayFullDay.Enabled = false;
                ASPxCheckBoxHourPackageNotCountNightWork.Enabled = false;
                ASPxSpinEditHourPackageFirstToExtraHours.Enabled = false;
                ASPxSpinEditHourPackageFirstToPackageHours.Enabled = false;
                ASPxSpinEditHoursPackagePercent.Enabled = false;
                ASPxSpinEditHourPackageNumberOfMinutesToAccumulateForEachExtraHours.Enabled = false;
                ASPxCheckBoxHourPackageOnlyUnroundedTimeOfExtraHoursCounts.Enabled = false;
                ASPxSpinEditHourPackageMaxDayMinutesNegative.Enabled = false;
                ASPxSpinEditHourPackageMaxMonthMinutesNegative.Enabled = false;
                ASPxSpinEditHourPackageFirstHourPercentage.Enabled = false;
                ASPxSpinEditHourPackageSecondHourPercentage.Enabled = false;
                ASPxSpinEditHourPackageThirdHourPercentage.Enabled = false;
                ASPxSpinEditHourPackageSaturdayPercentage.Enabled = false;
                ASPxSpinEditHourPackageSundayPercentage.Enabled = false;
                ASPxSpinEditHourPackageHolidayPercentage.Enabled = false;
                ASPxCheckBoxHourPackageNeedEmployeeJustification.Enabled = false;
                ASPxSpinEditHourPackageHolidayFixedValue.Enabled = false;
                ASPxSpinEditHourPackageHolidayMinTimeToUseFixedValue.Enabled = false;
            }
        }
        catch (Exception ex)
        {
            Log.Error("", ex);
        }
    }

    /// <summary>
    /// updateFields runs first to set Enabled. Rebuilding the lists whenever the package is turned
    /// on resets all three day dropdowns to every day selected and replaces earlier selections.
    /// </summary>
    protected void ASPxCheckBoxUsePackageHours_CheckedChanged(object sender, EventArgs e)
    {

        updateFields();

        if (ASPxCheckBoxUsePackageHours.Checked)
        {
            buildListBox();
        }
    }
    protected void ASPxCheckBoxSundayDiferent_CheckedChanged(object sender, EventArgs e)
    {
        updateFields();
    }
    /// <summary>
    /// Full day, half day and fixed value act as radio buttons. Checking one clears the other two.
    /// Unchecking one changes nothing, so none may end up checked.
    /// </summary>
    protected void ASPxCheckBoxSundayFullDay_CheckedChanged(object sender, EventArgs e)
    {
        if (ASPxCheckBoxSundayFullDay.Checked)
        {
            ASPxCheckBoxSundayHalfDay.Checked = false;
            ASPxCheckBoxSundayFixedValue.Checked = false;
            // Refreshes Enabled so the fixed-value spin edit follows the now-cleared fixed-value
            // box.
            updateFields();
        }
    }
    /// <summary>
    /// Checking fixed value clears the other two Sunday modes, and the updateFields call enables
    /// the fixed-value spin edit.
    /// </summary>
    protected void ASPxCheckBoxSundayFixedValue_CheckedChanged(object sender, EventArgs e)
    {
        if (ASPxCheckBoxSundayFixedValue.Checked)
        {
            ASPxCheckBoxSundayFullDay.Checked = false;
            ASPxCheckBoxSundayHalfDay.Checked = false;
            updateFields();
        }
    }
    /// <summary>
    /// Same exclusion rule as the other two Sunday handlers, seen from the half-day box.
    /// </summary>
    protected void ASPxCheckBoxSundayHalfDay_CheckedChanged(object sender, EventArgs e)
    {
        if (ASPxCheckBoxSundayHalfDay.Checked)
        {
            ASPxCheckBoxSundayFullDay.Checked = false;
            ASPxCheckBoxSundayFixedValue.Checked = false;
            updateFields();
        }
    }
    /// <summary>
    /// The rounding sub-controls follow this box through updateFields.
    /// </summary>
    protected void ASPxCheckBoxUseRoundValues_CheckedChanged(object sender, EventArgs e)
    {
        updateFields();
    }
    /// <summary>
    /// Checking "round lower" clears "round higher" and "round up". Unchecking it leaves the others
    /// as they are, and Enabled values are not refreshed here.
    /// </summary>
    protected void ASPxCheckBoxRoundLower_CheckedChanged(object sender, EventArgs e)
    {
        if (ASPxCheckBoxRoundLower.Checked)
        {
            ASPxCheckBoxRoundHigher.Checked = false;
            ASPxCheckBoxhourPackageRoundUp.Checked = false;
        }
    }
    #endregion
}
