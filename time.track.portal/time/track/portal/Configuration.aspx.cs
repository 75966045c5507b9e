/*
 * Saves the company-wide parameter settings edited on this configuration page. ButtonSave_Click
 * turns three multi-select day lists into semicolon-separated strings, then checks that nine
 * hour-package spin edits are not blank; if any is blank it shows one alert naming the blank ones
 * and stops before anything is changed. If validation passes, it adjusts the extra-time step to a
 * divisor of 60 and deep-copies the current ParameterSettings. It may store the company photo,
 * then copies every form control into that copy. Finally it passes the current and edited objects
 * to SaveParameters and reloads the parameters, so later reads see the saved values.
 */
using System;
using DevExpress.Web;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using System.Web.Security;
using DevExpress.DashboardWeb;
using DevExpress.XtraReports.Web;
using DevExpress.XtraReports.Web.WebDocumentViewer;
using System.IO;
using DevExpress.Web;
using DevExpress.DashboardWeb;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using log4net;
using System.Configuration;
using DevExpress.XtraReports.UI;
using time.track.logic;
using time.track.logic.Dtos;
using System.Security.Cryptography;
using System.Drawing.Imaging;
using DevExpress.Web;
using DevExpress.XtraReports.UI;
using DevExpress.Utils;
using DevExpress.Web;
using ExcelDataReader;
    public partial class Configuration : BasePageExtended
    {

        /// <summary>
        /// Runs the whole save in a fixed order: collect the day lists, check the required fields,
        /// normalise the extra-time step, copy the live settings, store the photo, fill the copy
        /// from the controls, then persist and reload. The early return on missing fields comes
        /// before the copy and the photo step, so a rejected save leaves both the stored parameters
        /// and the stored picture untouched.
        /// </summary>
        protected void ButtonSave_Click(object sender, EventArgs e)
        {
            // Builds the package-hours day list as each selected item's value followed by a
            // semicolon. For example, selected values 1 and 3 give "1;3;".
            String PackageHoursDays = String.Empty;
            // The list box sits inside the drop-down edit's template, so it is found by id with
            // FindControl rather than through a field. A null result (control not found) skips the
            // loop, which leaves the string empty so that it becomes "0" below.
            DevExpress.Web.ASPxListBox lb = (DevExpress.Web.ASPxListBox)ASPxDropDownEdit1.FindControl("listBox");
            if (lb != null)
            {
                // Items are appended in the order SelectedItems returns them, and every value
                // keeps a trailing semicolon, including the last one.
                foreach (ListEditItem item in lb.SelectedItems)
                    PackageHoursDays += item.Value + ";";
            }
            // An empty selection is stored as "0", so the saved setting is never an empty string.
            // The two lists that follow use the same fallback.
            if (string.IsNullOrEmpty(PackageHoursDays))
                PackageHoursDays = "0";

            // Days on which negative package hours may be used, built the same way as the list
            // above and sent to HourPackageDayToUseNegative.
            String PackageNegativeDays = String.Empty;
            // Found by id inside its drop-down template. If it is not found, the value becomes
            // "0", just as for an empty selection.
            DevExpress.Web.ASPxListBox lbPackageNegativeDays = (DevExpress.Web.ASPxListBox)ASPxDropDownEditDaysToUsePackageHoursNegative.FindControl("listBoxDaysToUsePackageHoursNegative");
            if (lbPackageNegativeDays != null)
            {
                foreach (ListEditItem item in lbPackageNegativeDays.SelectedItems)
                    PackageNegativeDays += item.Value + ";";
            }
            if (string.IsNullOrEmpty(PackageNegativeDays))
                PackageNegativeDays = "0";
            
            // Same encoding as the other day lists.
            String CountMinutesForExtraHoursDays = String.Empty;
            // The nested list box is found by its own id. Its selected values end up in
            // HourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours.
            DevExpress.Web.ASPxListBox lbEXtraHoursDays = (DevExpress.Web.ASPxListBox)ASPxDropDownEditHourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours.FindControl("listBoxHourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours");
            if (lbEXtraHoursDays != null)
            {
                foreach (ListEditItem item in lbEXtraHoursDays.SelectedItems)
                    CountMinutesForExtraHoursDays += item.Value + ";";
            }
            // No selected day, or a missing list box, stores "0" here as well.
            if (string.IsNullOrEmpty(CountMinutesForExtraHoursDays))
                CountMinutesForExtraHoursDays = "0";
            
            // Gathers one "</br> - " line per blank required field, so the alert lists them on
            // separate lines when rendered as HTML.
            string ErrorFields = "";
            
            // Each required spin edit below follows the same pattern: clear its highlight class,
            // test its Text, and on a blank value add its localized label to ErrorFields, set the
            // highlight and raise a flag.
            bool generalTimeError = false;
            // Clears the highlight first, so a field flagged on an earlier postback loses its
            // border once the user fills it in.
            ASPxSpinEditHourPackageMaxDayMinutes.CssClass = "";
            // The test is on Text, not Value, so only a cleared box counts as missing. A zero
            // still counts as filled.
            if (string.IsNullOrEmpty(ASPxSpinEditHourPackageMaxDayMinutes.Text))
            {
                // The label comes from the localized resource class, so the alert follows the UI
                // culture.
                ErrorFields += "</br> - " + time.track.resources.Resources.Localization.Resx.MaximumTimeToCountPerDayMinutes;
                // The "fieldBorderStyle" CSS class is the visual marker that tells the user which
                // box to fix.
                ASPxSpinEditHourPackageMaxDayMinutes.CssClass = "fieldBorderStyle";
                generalTimeError = true;
            }

            bool generalTimeError2 = false;
            ASPxSpinEditHourPackageMaxMonthMinutes.CssClass = "";
            // Monthly maximum for the hour package, checked the same way as the daily maximum
            // above.
            if (string.IsNullOrEmpty(ASPxSpinEditHourPackageMaxMonthMinutes.Text))
            {
                ErrorFields += "</br> - " + time.track.resources.Resources.Localization.Resx.MaximumAmountPerMonthMinutes;
                ASPxSpinEditHourPackageMaxMonthMinutes.CssClass = "fieldBorderStyle";
                generalTimeError2 = true;
            }

            bool generalTimeError3 = false;
            ASPxSpinEditHourPackageMaxMonthPass.CssClass = "";
            // Minutes carried into the next month, required the same way.
            if (string.IsNullOrEmpty(ASPxSpinEditHourPackageMaxMonthPass.Text))
            {
                ErrorFields += "</br> - " + time.track.resources.Resources.Localization.Resx.MinutesThatGoToNextMonth;
                ASPxSpinEditHourPackageMaxMonthPass.CssClass = "fieldBorderStyle";
                generalTimeError3 = true;
            }

            bool generalTimeError4 = false;
            ASPxSpinEditSundayFixedValue.CssClass = "";
            // Fixed Sunday amount in minutes. It is required even when the Sunday fixed-value
            // check box is off, because this test does not look at that check box.
            if (string.IsNullOrEmpty(ASPxSpinEditSundayFixedValue.Text))
            {
                ErrorFields += "</br> - " + time.track.resources.Resources.Localization.Resx.FixedAmountToUseOnSundayMinutes;
                ASPxSpinEditSundayFixedValue.CssClass = "fieldBorderStyle";
                generalTimeError4 = true;
            }

            bool generalTimeError5 = false;
            ASPxSpinEditHourPackageMinDayMinutes.CssClass = "";
            // Daily minimum for the hour package, required the same way.
            if (string.IsNullOrEmpty(ASPxSpinEditHourPackageMinDayMinutes.Text))
            {
                ErrorFields += "</br> - " + time.track.resources.Resources.Localization.Resx.TimeMinToCountPerDayMinutes;
                ASPxSpinEditHourPackageMinDayMinutes.CssClass = "fieldBorderStyle";
                generalTimeError4 = true;
            }

            bool generalTimeError6 = false;
            ASPxSpinEditHourPackageFirstToExtraHours.CssClass = "";
            // The two "first to" spin edits, this one and the next, are both required before
            // saving.
            if (string.IsNullOrEmpty(ASPxSpinEditHourPackageFirstToExtraHours.Text))
            {
                ErrorFields += "</br> - " + time.track.resources.Resources.Localization.Resx.HourPackageFirstToExtraHours;
                ASPxSpinEditHourPackageFirstToExtraHours.CssClass = "fieldBorderStyle";
                generalTimeError6 = true;
            }

            bool generalTimeError7 = false;
            ASPxSpinEditHourPackageFirstToPackageHours.CssClass = "";
            if (string.IsNullOrEmpty(ASPxSpinEditHourPackageFirstToPackageHours.Text))
            {
                ErrorFields += "</br> - " + time.track.resources.Resources.Localization.Resx.HourPackageFirstToPackageHours;
                ASPxSpinEditHourPackageFirstToPackageHours.CssClass = "fieldBorderStyle";
                generalTimeError7 = true;
            }

            bool generalTimeError8 = false;
            ASPxSpinEditHoursPackagePercent.CssClass = "";
            // The hour-package percentage must be present. A blank here blocks the save just like
            // the minute fields.
            if (string.IsNullOrEmpty(ASPxSpinEditHoursPackagePercent.Text))
            {
                ErrorFields += "</br> - " + time.track.resources.Resources.Localization.Resx.HoursPackagePercent;
                ASPxSpinEditHoursPackagePercent.CssClass = "fieldBorderStyle";
                generalTimeError8 = true;
            }

            bool generalTimeError9 = false;
            ASPxSpinEditHourPackageMaxQuarterPass.CssClass = "";
            // Maximum carried per quarter, the last required field in the list.
            if (string.IsNullOrEmpty(ASPxSpinEditHourPackageMaxQuarterPass.Text))
            {
                ErrorFields += "</br> - " + time.track.resources.Resources.Localization.Resx.HourPackageMaxQuarterPass;
                ASPxSpinEditHourPackageMaxQuarterPass.CssClass = "fieldBorderStyle";
                generalTimeError9 = true;
            }

            // If any flag is set, the save is abandoned. Each flag is reset to false at the top of
            // this handler, so the result depends only on this postback.
            if (generalTimeError || generalTimeError2 || generalTimeError3 || generalTimeError4 || generalTimeError5 ||
                generalTimeError6 || generalTimeError7 || generalTimeError8 || generalTimeError9)
            {
                // The alert text is the localized "required fields" title, a colon, then the
                // gathered lines. With two blank fields it reads title + ":" + "</br> - A</br> -
                // B".
                ShowAlertBox(time.track.resources.Resources.Localization.Resx.RequiredFields + ":" + ErrorFields,
                    "warning", "");
                // Returning here skips the settings copy, the photo write and SaveParameters, so
                // nothing is persisted.
                return;
            }
            
            // Convert.ToInt32 turns a null spin-edit Value into 0, so a cleared box falls into the
            // non-positive branch below.
            int step = Convert.ToInt32(ASPxSpinEditMinTimeForExtraHours.Value);
            // A zero or negative step shows an error alert and is replaced by 1. Saving still
            // continues afterwards.
            if (step <= 0)
            {
                ShowAlertBox(time.track.resources.Resources.Localization.Resx.TheNumberOfMinutesOfExtraTimeMustBeGreaterThan0, "Error", "");
                step = 1;
            }

            int value;
            // Only divisors of 60 are kept. For example, step 15 gives 60 % 15 = 0, so value = 15.
            // Step 25 gives 60 % 25 = 10, so value becomes 1 and an alert is shown. Step 90 gives
            // 60 % 90 = 60, which also leads to 1.
            if (60 % step == 0 && step <= 60)
                value = step;
            else
            {
                // The fallback of 1 minute is what gets saved into MinTimeForExtraHours when the
                // entered step is rejected.
                value = 1;
                ShowAlertBox(time.track.resources.Resources.Localization.Resx.ErrorSavingExtraTimeTheValueMustBeMultipleAndLessThan60, "Error", "");
            }

            // Edits go into a deep copy, so the live Logic.Parameters.ParametersDto stays
            // unchanged until SaveParameters receives both the current and the edited objects.
            ParameterSettings dto = SharedUtils.DeepCopy<ParameterSettings>(Logic.Parameters.ParametersDto);

            // The picture step runs only when companyPhoto holds an image. Otherwise CompanyLogo
            // keeps the value copied from the current settings.
            if (companyPhoto != null)
            {
                // Only the file-name part of sessionPhotoPath is stored as the logo name. For
                // example, a path ending in "/img/logo.png" stores "logo.png".
                dto.CompanyLogo = Path.GetFileName(sessionPhotoPath);

                // The company picture is kept in the employee-picture store under the fixed key
                // Oids.DefaultCompanyPhoto, so there is at most one lookup target for it.
                EmployeePictureDto photo = Database.GetEmployeePictureDtoByEmployee(Oids.DefaultCompanyPhoto);
                if (photo == null)
                {
                    // No row exists yet under that key, so a new one is added with the bitmap
                    // converted to bytes and the same name stored in CompanyLogo.
                    Database.AddEmployeePictureDto(new EmployeePictureDto()
                    {
                        IdEmployee = Oids.DefaultCompanyPhoto,
                        ImageBytes = time.track.logic.Utils.Bitmap2Bytes(companyPhoto),
                        ImageName = dto.CompanyLogo
                    });
                }
                else
                {
                    // An existing row is overwritten in place, both bytes and name, and then
                    // written back through UpdateEmployeePictureDto.
                    photo.ImageBytes = time.track.logic.Utils.Bitmap2Bytes(companyPhoto);
                    photo.ImageName = dto.CompanyLogo;
                    Database.UpdateEmployeePictureDto(photo);
                }

                // Points the preview image at the session path and rebinds it, so the page shows
                // the picture that was just stored.
                ASPxImagePhoto.ImageUrl = sessionPhotoPath;
                ASPxImagePhoto.DataBind();
            }

            // From here on, each setting is overwritten from its control. Text boxes are copied as
            // typed, including empty strings.
            dto.CompanyName = ASPxTextBoxCompanyName.Text;
            dto.CompanyNIF = ASPxTextBoxNIF.Text;
            dto.CompanyAddress = ASPxTextBoxAddress.Text;
            dto.CompanyZipCode = ASPxTextBoxPostalCode.Text;
            dto.CompanyCity = ASPxTextBoxCity.Text;
            dto.CompanyPhone = ASPxTextBoxPhone.Text;
            dto.CompanyFax = ASPxTextBoxFax.Text;
            dto.CompanyCountry = ASPxTextBoxCountry.Text;
            dto.CompanyEmail = ASPxTextBoxEmail.Text;
            // Check boxes map directly to their Checked state, so an unchecked box always saves
            // false.
            dto.IgnoreHolidays = ASPxCheckBoxIgnoreHolidays.Checked;
            dto.AutomaticOutOnDayEnd = ASPxCheckBoxAutomaticOutOnDayEnd.Checked;
            dto.HiddeExtraHoursOnDayWithSchedule = ASPxCheckBoxHiddeExtraHours.Checked;
            // Spin edits read through Value and Convert.ToInt32 save 0 when the box is empty. A
            // decimal value is rounded to the nearest integer, with halves rounded to the even
            // neighbour.
            dto.TimeBetweenMovs = Convert.ToInt32(ASPxSpinEditTimeBetweenMovs.Value);
            // Uses the step as adjusted above, not the raw spin-edit value.
            dto.MinTimeForExtraHours = value;
            dto.AlwaysDiscountLateTime = ASPxCheckBoxAlwaysDiscountLateTime.Checked;
            // Time edits supply a full DateTime. Only the time part is meaningful for these
            // night-shift bounds, but the whole value is stored.
            dto.ExtraHourNightShift = ASPxTimeEditStartNightExtraHours.DateTime;
            dto.ExtraHourNightShiftEnd = ASPxTimeEditEndNightExtraHours.DateTime;
            // This and the other fields parsed from Text go through Convert.ToInt32(string). An
            // empty string throws FormatException instead of giving 0, unlike the Value-based
            // reads.
            dto.TimeToCheckOnStart = Convert.ToInt32(ASPxSpinEditTimeToCheckOnStart.Text);
            dto.RoundParamExtraHours = ASPxCheckBoxRoundParamExtraHours.Checked;
            dto.IpServer = ASPxTextBoxIpServer.Text;
            // The server port is read through SharedUtils.GetInt with 0 as its second argument,
            // instead of the Convert.ToInt32 used by the neighbouring fields.
            dto.ServerPort = SharedUtils.GetInt(ASPxSpinEditServerPort.Value, 0);
            dto.AutomaticAnalyseMovs = ASPxCheckBoxAutoAnaliseMovs.Checked;
            dto.RoundExtraHours = ASPxCheckBoxExtraTime3030.Checked;
            dto.CheckMovsOnInit = ASPxCheckBoxMovsOnInit.Checked;
            dto.AutomaticRecalcData = ASPxCheckBoxAutomaticRecalc.Checked;
            dto.ExtraHoursDiscountTolerancePeriod = ASPxCheckBoxExtraHoursDiscountTolerancePeriod.Checked;
            dto.AbsenceInNotFullWork = ASPxCheckBoxAbsenceInNotFullWork.Checked;
            dto.IgnoreExtraHours = ASPxCheckBoxIgnoreExtraHours.Checked;
            dto.FaultInCaseOfLateEntryOrEarlyExit = ASPxCheckBoxFaultInCaseOfLateEntryOrEarlyExit.Checked;
            dto.FaultInCaseOfLateEntryOrEarlyExitBreaks = ASPxCheckBoxFaultInCaseOfLateEntryOrEarlyExitBreaks.Checked;
            dto.ToleranceCountToLateEntry = ASPxCheckBoxToleranceCountToLateEntry.Checked;
            dto.ToleranceCountToEarlyExit = ASPxCheckBoxtoleranceCountToEarlyExit.Checked;
            dto.BreakCountToLateTime = ASPxCheckBoxBreakCountToLateTime.Checked;
            dto.AllDaysInReports = ASPxCheckBoxAllDaysInReports.Checked;
            dto.DiscountOneHourDinnerAfter20h = ASPxCheckBoxDiscountOneHourDinnerAfter20h.Checked;
            dto.DiscountAbsencesFromExpectedHours = ASPxCheckBoxDiscountAbsencesFromExpectedHours.Checked;
            dto.MaxLateMonth = Convert.ToInt32(ASPxSpinEditMaxLate.Value);
            dto.ShowAbsencesColor = ASPxCheckBoxShowAbsencesColor.Checked;
            dto.ShowBlankSpacesInOddMovements = ASPxCheckBoxshowBlankSpacesInOddMovements.Checked;
            dto.NeedApprovedBySuperior = ASPxCheckBoxNeedApprovedBySuperior.Checked;
            dto.FaultInCaseOfMissingFixedSchedule = ASPxCheckBoxFaultInCaseOfMissingFixedSchedule.Checked;
            dto.MaxExtraHoursWorkDays = Convert.ToInt32(ASPxSpinEditMaxExtraHoursWorkDays.Value);
            dto.MinExtraHoursWorkDays = Convert.ToInt32(ASPxSpinEditMinExtraHoursWorkDays.Value);
            dto.MaxExtraHoursNotWorkDays = Convert.ToInt32(ASPxSpinEditMaxExtraHoursNotWorkDays.Value);
            dto.MaxExtraHoursWeek = Convert.ToInt32(ASPxSpinEditMaxExtraHoursWeek.Value);
            dto.MaxExtraHoursMonth = Convert.ToInt32(ASPxSpinEditMaxExtraHoursMonth.Value);
            dto.MaxExtraHoursYear = Convert.ToInt32(ASPxSpinEditMaxExtraHoursYear.Value);
            dto.DoNotCountExtraHoursBefore = ASPxTimeEditDoNotCountExtraHoursBefore.DateTime;
            dto.ExtraHoursSundayFullTime = ASPxCheckBoxExtraHoursSundayFullTime.Checked;
            dto.ApprovalByLevels = ASPxCheckBoxApprovalByLevels.Checked;
            // Parsed from Text, so a blank box here throws rather than saving 0. The same holds
            // for the required-approvals count two lines below.
            dto.NumberDaysRaiseApprovalLevel = Convert.ToInt32(ASPxSpinEditNumberDaysToLevelUpApproval.Text);
            dto.RequiredNumberOfApprovals = ASPxCheckBoxRequiredNumberOfApprovals.Checked;
            dto.NumberOfApprovals = Convert.ToInt32(ASPxSpinEditNumberRequiredApprovals.Text);
            dto.ApprovalVacationsRequired = ASPxCheckBoxApprovalVacationsRequired.Checked;
            dto.ApprovalAbsencesRequired = ASPxCheckBoxApprovalAbsencesRequired.Checked;
            dto.ApprovalMovimentsRequired = ASPxCheckBoxApprovalMovimentsRequired.Checked;
            dto.ApprovalExtraHoursRequired = ASPxCheckBoxApprovalExtraHoursRequired.Checked;
            dto.ApprovalNewEmployeesRequired = ASPxCheckBoxApprovalNewEmployeesRequired.Checked;
            dto.ApprovalEditEmployeesRequired = ASPxCheckBoxApprovalEditEmployeesRequired.Checked;
            dto.ApprovalDeleteEmployeesRequired = ASPxCheckBoxApprovalDeleteEmployeesRequired.Checked;
            dto.TimeBetweenAccessMovs = Convert.ToInt32(ASPxSpinEditTimeBetweenAccessMovs.Text);
            dto.AutomaticApproveSystemFaults = ASPxCheckBoxAutomaticApproveSystemFaults.Checked;
            dto.WorkHoursOnlyInScheduleTime = ASPxCheckBoxWorkHoursOnlyInScheduleTime.Checked;
            dto.ApprovalLevelUp = ASPxCheckBoxApprovalLevelUp.Checked;
            dto.AbsenceInNotApprove = ASPxCheckBoxAbsenceInNotApprove.Checked;
            dto.AccessTimeMovimentWithWorkCode = ASPxCheckBoxAccessTimeMovimentWithWorkCode.Checked;
            dto.TimeIgnoreTaskMovs = Convert.ToInt32(ASPxSpinEditTimeIgnoreTaskMovs.Text);
            dto.AutomaticCloseTask = ASPxCheckBoxAutomaticCloseTask.Checked;
            dto.FullEffectiveHours = ASPxCheckBoxFullEffectiveHours.Checked;
            dto.IgnoreMovimentsDateGreaterThanToday = ASPxCheckBoxIgnoreMovimentsDateGreaterThanToday.Checked;
            // When no schedule is selected, the default schedule is saved as an empty string.
            // Otherwise the selected item's Value is stored as text.
            dto.DefaultSchedule = ASPxComboBoxDefaultSchedule.SelectedItem != null ? ASPxComboBoxDefaultSchedule.SelectedItem.Value.ToString() : "";

            // Without a selection, "GMT Standard Time" is stored. That is a Windows time-zone id,
            // so the saved value is always a zone id string.
            dto.GmtTime = ASPxComboBoxGmtTime.SelectedItem != null ? ASPxComboBoxGmtTime.SelectedItem.Value.ToString() : "GMT Standard Time";
            dto.IgnoreSecondsOfMovements = ASPxCheckBoxIgnoreSecondsOfMovements.Checked;
            dto.NeedToBeInZoneForMovimentsBeAccepted = ASPxCheckBoxNeedToBeInZoneForMovimentsBeAccepted.Checked;
            dto.LoginAD = ASPxCheckBoxLoginAD.Checked;
            dto.SendToCloud = ASPxCheckBoxSendToCloud.Checked;
            dto.UseMonitor = ASPxCheckBoxUseMonitor.Checked;

            dto.ApprovalByLevelsVacations = ASPxCheckBoxApprovalByLevelsVacations.Checked;
            dto.ApprovalByLevelsAbsences = ASPxCheckBoxApprovalByLevelsAbsences.Checked;
            dto.ApprovalByLevelsMoviments = ASPxCheckBoxApprovalByLevelsMoviments.Checked;
            dto.TypologyExtraHoursOnlyOnDaysWithoutSchedule = ASPxCheckBoxTypologyExtraHoursOnlyOnDaysWithoutSchedule.Checked;
            dto.AddMonthlyAbsence = ASPxCheckBoxAddMonthlyAbsence.Checked;
            dto.MaxAbsencesWorkDays = Convert.ToInt32(ASPxSpinEditToleranceAddAbsence.Value);
            dto.TimeMovementsClassifiedWithWorkCode = ASPxCheckBoxMovimentsAssiduity.Checked;
            dto.DescriptionToAppearInDaysWithoutSchedule = ASPxTextBoxDescription.Text;

            dto.MovimentsDashboardShowOnlyLastMov = ASPxCheckBoxMovimentApplication.Checked;
            dto.MovimentsDashBoardNumberDays = Convert.ToInt32(ASPxSpinEditDaysMov.Value);

            dto.StartDayOfPeriod = Convert.ToInt32(ASPxSpinEditFirstDay.Value);
            dto.NumberOfDaysToChangePeriod = Convert.ToInt32(ASPxSpinEditNumberDaysToPass.Value);

            dto.SmtpServer = ASPxTextBoxSendServerEmails.Text;
            dto.SmtpPort = Convert.ToInt32(ASPxSpinEditPortSend.Value);
            dto.SmtpRelay = ASPxCheckBoxUseSmtp.Checked;
            dto.SendEmailsInHtml = ASPxCheckBoxSendEmailsHtml.Checked;
            dto.SmtpSsl = ASPxCheckBoxSslSend.Checked;
            dto.SmtpUseCredentials = ASPxCheckBoxSendCredentials.Checked;
            dto.SmtpLogin = ASPxTextBoxLoginSend.Text;
            // A blank password box keeps the stored SMTP password, so saving the page without
            // retyping it does not erase the password.
            dto.SmtpPassword = ASPxTextBoxPassword.Text == ""? dto.SmtpPassword: ASPxTextBoxPassword.Text;
            dto.SmtpTimeout = Convert.ToInt32(ASPxSpinEditTimeSend.Value);
            dto.SmtpEmail = ASPxTextBoxEmailSend.Text;
            dto.SmtpName = ASPxTextBoxNameSend.Text;

            dto.Need2FA = ASPxCheckBoxNeedTwoFactors.Checked;
            // The two-factor validity period in minutes is read from Value, so a cleared box saves
            // 0.
            dto.NumberMinutes2FA = Convert.ToInt32(ASPxSpinEditMaxMinutes.Value);
            dto.Send2FAByEmail = ASPxCheckBoxCodeAuth.Checked;
            dto.Send2FABySMS = ASPxCheckBoxCodeAuthSms.Checked;

            dto.LimitDepartmentVacations = Convert.ToInt32(ASPxSpinEditNumFuncMax.Value);

            // Colours are read from each combo box's BackColor and stored as HTML strings.
            // ColorTranslator.ToHtml gives a name for known colours (for example "Red") and
            // "#RRGGBB" for others.
            dto.WeekendsBackColor = System.Drawing.ColorTranslator.ToHtml(ASPxComboBoxColor.BackColor);
            dto.WeekendsTextColor = System.Drawing.ColorTranslator.ToHtml(ASPxComboBoxTextColor.BackColor);
            dto.HolidaysBackColor = System.Drawing.ColorTranslator.ToHtml(ASPxComboBoxCorFeriados.BackColor);
            dto.HolidaysTextColor = System.Drawing.ColorTranslator.ToHtml(ASPxComboBoxTextoFeriados.BackColor);

            // The password pattern is stored as typed. Nothing on this page checks that it is a
            // valid regular expression.
            dto.PortalPasswordRegex = ASPxTextBoxRegular.Text;
            dto.PortalUseDemo = ASPxCheckBoxPortalDemo.Checked;
            dto.PortalHideExtraHours = ASPxCheckBoxExtraHoursAssiduity.Checked;
            dto.PortalHalfDayVacations = ASPxCheckBoxOptionHalfDay.Checked;
            dto.PortalUnmarkVacations = ASPxCheckBoxDismarkVacations.Checked;
            dto.PortalShowBirthdays = ASPxCheckBoxBirthdayDash.Checked;
            dto.PortalShow3NamesBirthday = ASPxCheckBoxThreeBirthday.Checked;
            dto.PortalOnlyViewPersonalData = ASPxCheckBoxNoEditNone.Checked;

            // Each check box in this block chooses whether an employee's change to that
            // personal-data field is approved automatically.
            dto.PortalDateBirthAutomaticApprove = ASPxCheckBoxDataNasc.Checked;
            dto.PortalGenderAutomaticApprove = ASPxCheckDataGenre.Checked;
            dto.PortalMaritalStatusAutomaticApprove = ASPxCheckBoxDataCivil.Checked;
            dto.PortalIdentityTicketAutomaticApprove = ASPxCheckBoxDataIdentification.Checked;
            dto.PortalIdentityTicketDateAutomaticApprove = ASPxCheckBoxDataDataIdentification.Checked;
            dto.PortalIdentityTicketCityAutomaticApprove = ASPxCheckBoxCityIdentification.Checked;
            dto.PortalFiscalNumberAutomaticApprove = ASPxCheckBoxNif.Checked;
            dto.PortalSocialSecurityAutomaticApprove = ASPxCheckBoxSecurity.Checked;
            dto.PortalPassportNumberAutomaticApprove = ASPxCheckBoxPassport.Checked;
            dto.PortalDependenceNumberAutomaticApprove = ASPxCheckBoxNumDependentes.Checked;
            dto.PortalNumberOfChildsAutomaticApprove = ASPxCheckBoxNumChilds.Checked;
            dto.PortalNationalityAutomaticApprove = ASPxCheckBoxNationality.Checked;
            dto.PortalAcademicDegreeAutomaticApprove = ASPxCheckBoxHabilitations.Checked;
            dto.PortalNibAutomaticApprove = ASPxCheckBoxNib.Checked;
            dto.PortalAddressAutomaticApprove = ASPxCheckBoxAddress.Checked;
            dto.PortalPostalCodeAutomaticApprove = ASPxCheckBoxPostalCode.Checked;
            dto.PortalCityAutomaticApprove = ASPxCheckBoxCity.Checked;
            dto.PortalPersonalHousePhoneAutomaticApprove = ASPxCheckBoxPersonalPhone.Checked;
            dto.PortalPersonalMobilePhoneAutomaticApprove = ASPxCheckBoxMobilePhone.Checked;
            dto.PortalPersonalEmailAutomaticApprove = ASPxCheckBoxPersonalEmail.Checked;
            dto.PortalEmergencyName1AutomaticApprove = ASPxCheckBoxEmergencyName.Checked;
            dto.PortalEmergencyPhone1AutomaticApprove = ASPxCheckBoxEmergencyContact.Checked;
            dto.PortalEmergencyName2AutomaticApprove = ASPxCheckBoxSecondNameContact.Checked;
            dto.PortalEmergencyPhone2AutomaticApprove = ASPxCheckBoxSecondEmergencyContact.Checked;
            dto.PortalShowInfoHumanResources = ASPxCheckBoxShowBallon.Checked;

            // Widget switches are copied one to one. Each saved flag reflects only its own check
            // box.
            dto.PortalShowWidgetAlerts = ASPxCheckBoxPortalShowWidgetAlerts.Checked;
            dto.PortalShowWidgetNews = ASPxCheckBoxPortalShowWidgetNews.Checked;
            dto.PortalShowWidgetMoviments = ASPxCheckBoxPortalShowWidgetMoviments.Checked;
            dto.PortalShowWidgetOccupation = ASPxCheckBoxPortalShowWidgetOccupation.Checked;
            dto.PortalShowWidgetContingents = ASPxCheckBoxPortalShowWidgetContingents.Checked;
            dto.PortalShowWidgetDevices = ASPxCheckBoxPortalShowWidgetDevices.Checked;
            dto.PortalShowWidgetMail = ASPxCheckBoxPortalShowWidgetMail.Checked;
            dto.PortalShowWidgetAudit = ASPxCheckBoxPortalShowWidgetAudit.Checked;
            dto.PortalShowWidgetComms = ASPxCheckBoxPortalShowWidgetComms.Checked;
            dto.PortalShowWidgetOccupationDevice = ASPxCheckBoxPortalShowWidgetOccupationDevice.Checked;
            dto.PortalShowWidgetExceptions = ASPxCheckBoxPortalShowWidgetExceptions.Checked;
            dto.PortalShowWidgetOccupationZones = ASPxCheckBoxPortalShowWidgetOccupationZones.Checked;
            dto.PortalShowWidgetMonthResume = ASPxCheckBoxPortalShowWidgetMonthResume.Checked;
            dto.PortalShowWidgetVacations = ASPxCheckBoxPortalShowWidgetVacations.Checked;
            dto.PortalShowWidgetWeekSchedule = ASPxCheckBoxPortalShowWidgetWeekSchedule.Checked;
            dto.PortalShowWidgetPerformance = ASPxCheckBoxPortalShowWidgetPerformance.Checked;
            dto.PortalShowWidgetBirthdays = ASPxCheckBoxPortalShowWidgetBirthdays.Checked;

            dto.ApprovalOlderVacationsRequired = ASPxCheckBoxApprovalOlderVacationsRequired.Checked;
            dto.AutomaticStartAssiduity = ASPxCheckBoxAutomaticStartAssiduity.Checked;
            dto.ExtraHoursOnSundayGoesNormal = ASPxCheckBoxExtraHoursOnSundayGoesNormal.Checked;
            // Exception and approval colours are converted the same way as the weekend and holiday
            // colours above.
            dto.ExceptionsBackColor = System.Drawing.ColorTranslator.ToHtml(ASPxComboBoxExceptionsBackColor.BackColor);
            dto.ExceptionsTextColor = System.Drawing.ColorTranslator.ToHtml(ASPxComboBoxExceptionsTextColor.BackColor);
            dto.ExtraHoursOnSaturdayGoesNormal = ASPxCheckBoxExtraHoursOnSaturdayGoesNormal.Checked;
            dto.ExtraHoursOnHolidaysGoesNormal = ASPxCheckBoxExtraHoursOnHolidaysGoesNormal.Checked;
            dto.ApprovalsBackColor = System.Drawing.ColorTranslator.ToHtml(ASPxComboBoxApprovalsBackColor.BackColor);
            dto.ApprovalsTextColor = System.Drawing.ColorTranslator.ToHtml(ASPxComboBoxApprovalsTextColor.BackColor);
            dto.UseLocalTime = ASPxCheckBoxUseLocalTime.Checked;
            dto.AllowTaskMode = ASPxCheckBoxAllowTaskMode.Checked;
            dto.AllowMultiSelect = ASPxCheckBoxAllowMultiSelect.Checked;
            dto.CompensatoryBreakCalculatedThroughRestHoursBetweenShifts = ASPxCheckBoxCompensatoryBreakCalculatedThroughRestHoursBetweenShifts.Checked;
            dto.ValueToDiscountFromExtraHours = Convert.ToInt32(ASPxSpinEditValueToDiscountFromExtraHours.Value);
            dto.IgnoreCoordinates = ASPxCheckBoxIgnoreCoordinates.Checked;
            dto.RequiredApprovalMovementsOutsideSchedule = ASPxCheckBoxRequiredApprovalMovementsOutsideSchedule.Checked;
            dto.ApprovalByLevelsExtraHours = ASPxCheckBoxApprovalByLevelsExtraHours.Checked;
            dto.RejectedMovementsOutsideScheduleCreateMovementOnSchedule = ASPxCheckBoxRejectedMovementsOutsideScheduleCreateMovementOnSchedule.Checked;
            dto.AllWorkingTimeOutsideTheSchedulePeriodIsConsideredExtraHours = ASPxCheckBoxAllWorkingTimeOutsideTheSchedulePeriodIsConsideredExtraHours.Checked;
            dto.ToleranceNightWork = Convert.ToInt32(ASPxSpinEditToleranceNightWork.Value);
            dto.TimeToRemoveOnDayWithoutSchedule = Convert.ToInt32(ASPxSpinEditTimeToRemoveOnDayWithoutSchedule.Value);
            dto.MinWorkTimeOnDayWithoutScheduleToRemoveTime = Convert.ToInt32(ASPxSpinEditMinWorkTimeOnDayWithoutScheduleToRemoveTime.Value);
            dto.MachinesSelectedInSectorsMovements = ASPxCheckBoxMachinesSelectedInSectorsMovements.Checked;
            dto.RoundExtraHoursUp = ASPxCheckBoxroundExtraHoursUp.Checked;
            dto.HolidayAsNormalDayIfEmployeeHasSchedule = ASPxCheckBoxholidayAsNormalDayIfEmployeeHasSchedule.Checked;
            dto.OnlyShowToRolesOnlyIsDataDaysWithErrors = ASPxCheckBoxonlyShowToRolesOnlyIsDataDaysWithErrors.Checked;
            dto.NeedTaskManagementSectorsMovementsApproval = ASPxCheckBoxNeedTaskManagementSectorsMovementsApproval.Checked;
            dto.NeedMobileTaskManagementMovementsApproval = ASPxCheckBoxneedMobileTaskManagementMovementsApproval.Checked;
            // Day counts like this one use Value, so an empty box saves 0 days.
            dto.AutomaticallyApproveTaskManagementMovementsAfterXDays = Convert.ToInt32(ASPxSpinEditautomaticallyApproveTaskManagementMovementsAfterXDays.Value);
            dto.TimeBeforeOrAfterScheduleAsDayOff = ASPxCheckBoxTimeBeforeOrAfterScheduleAsDayOff.Checked;
            dto.RequiredObservationOnMobile = ASPxCheckBoxrequiredObservationOnMobile.Checked;
            dto.AllowCanteenMode = ASPxCheckBoxallowCanteenMode.Checked;
            dto.AddAbsenceIfNoBreakMovements = ASPxCheckBoxaddAbsenceIfNoBreakMovements.Checked;
            dto.AutomaticMovements = ASPxCheckBoxautomaticMovements.Checked;
            dto.AutomaticMovementsInBackGround = ASPxCheckBoxautomaticMovementsInBackGround.Checked;
            dto.MinimumDistanceCheckAutomaticMovements = Convert.ToInt32(ASPxSpinEditminimumDistanceCheckAutomaticMovements.Value);
            dto.MinimumTimeCheckAutomaticMovements = Convert.ToInt32(ASPxSpinEditminimumTimeCheckAutomaticMovements.Value);
            dto.MinimumWokTimeToCountMeal = Convert.ToInt32(ASPxSpinEditminimumWokTimeToCountMeal.Value);
            dto.MinimumWokTimeOnDayOffToCountMeal = Convert.ToInt32(ASPxSpinEditminimumWokTimeOnDayOffToCountMeal.Value);
            dto.AddAbsenceIfBreakLongerThanDuration = ASPxCheckBoxaddAbsenceIfBreakLongerThanDuration.Checked;
            // The report header text comes from a memo control and may contain line breaks, which
            // are stored as entered.
            dto.CustomReportHeaderText = ASPxMemocustomReportHeaderText.Text;
            dto.AutomaticTaskMovements = ASPxCheckBoxAutomaticTaskMovements.Checked;
            dto.MovementsInToleranceCountToWork = ASPxCheckBoxmovementsInToleranceCountToWork.Checked;
            dto.ShowExpectedHoursInAllReportDays = ASPxCheckBoxShowExpectedHoursInAllReportDays.Checked;
            dto.MovementsInBreakToleranceCountToWork = ASPxCheckBoxmovementsInBreakToleranceCountToWork.Checked;
            dto.AllowSelectAllEmployeesInMobileMultipleMovements = ASPxCheckBoxAllowSelectAllEmployeesInMobileMultipleMovements.Checked;
            dto.AddAbsencesAndExtraHoursInExemptSchedules = ASPxCheckBoxaddAbsencesAndExtraHoursInExemptSchedules.Checked;
            dto.NumberOfMonthsToKeepInEticadataTasksIntegration = Convert.ToInt32(ASPxSpinEditnumberOfMonthsToKeepInEticadataTasksIntegration.Value);
            dto.IgnoreAllMovimentsBetweenSeconds = Convert.ToInt32(ASPxSpinEditignoreAllMovimentsBetweenSeconds.Value);
            dto.ShowDetailedInformationInOutMobileMovements = ASPxCheckBoxshowDetailedInformationInOutMobileMovements.Checked;
            dto.UseScheduleTimeIfMovementsInTolerancePeriod = ASPxCheckBoxuseScheduleTimeIfMovementsInTolerancePeriod.Checked;
            dto.RemoveToleranceTimeFromExtraHours = ASPxCheckBoxremoveToleranceTimeFromExtraHours.Checked;
            dto.RoundEffectiveWork = ASPxCheckBoxroundEffectiveWork.Checked;
            dto.RoundEffectiveWorkUp = ASPxCheckBoxroundEffectiveWorkUp.Checked;
            dto.RoundEffectiveWorkTime = Convert.ToInt32(ASPxSpinEditroundEffectiveWorkTime.Value);
            dto.RoundTaskWork = ASPxCheckBoxroundTaskWork.Checked;
            dto.RoundTaskWorkUp = ASPxCheckBoxroundTaskWorkUp.Checked;
            dto.RoundTaskWorkTime = Convert.ToInt32(ASPxSpinEditroundTaskWorkTime.Value);
            dto.AllowToSendWarningsToAll = ASPxCheckBoxallowToSendWarningsToAll.Checked;
            dto.ShowActiveDirectoryLoginPage = ASPxCheckBoxshowActiveDirectoryLoginPage.Checked;
            // The Date of the date edit is stored as is.
            dto.DateOfNextProofOfLife = ASPxDateEditdateOfNextProofOfLife.Date;
            dto.ShowRhNumberInsteadNumberOnReports = ASPxCheckBoxshowRhNumberInsteadNumberOnReports.Checked;
            dto.EmployeesOnlyEditWarningsCreatedByThem = ASPxCheckBoxemployeesOnlyEditWarningsCreatedByThem.Checked;
            dto.OnlyAppearWarningsCreatedAndSentToEmployee = ASPxCheckBoxonlyAppearWarningsCreatedAndSentToEmployee.Checked;
            dto.DefaultDomainName = ASPxTextBoxdefaultDomainName.Text;
            dto.ToleranceTimeDoesNotCountToEffectiveHours = ASPxCheckBoxtoleranceTimeDoesNotCountToEffectiveHours.Checked;
            dto.ShowBirthdayInformation = ASPxCheckBoxShowBirthdayInformation.Checked;
            dto.ShowEmployeesDepartmentInAllReports = ASPxCheckBoxshowEmployeesDepartmentInAllReports.Checked;
            dto.AllowMultipleTasksSimultaneously = ASPxCheckBoxallowMultipleTasksSimultaneously.Checked;
            dto.RequiredMaterialRequestOptions = ASPxCheckBoxrequiredMaterialRequestOptions.Checked;
            dto.DefaultShowPopupsVacations = ASPxCheckBoxdefaultShowPopupsVacations.Checked;
            dto.NumberDaysToJustifyAbsences = Convert.ToInt32(ASPxSpinEditnumberDaysToJustifyAbsences.Value);
            // Read from Value, so a cleared box saves 0.
            dto.FirstDayOfProcessingExtraHoursUntilAndAfterLimit = Convert.ToInt32(ASPxSpinEditfirstDayOfProcessingExtraHoursUntilAndAfterLimit.Value);
            dto.HoursOnSaturdayCountDouble = ASPxCheckBoxhoursOnSaturdayCountDouble.Checked;            
            dto.ShowEmployeeNameOnWarningsOfDashboard = ASPxCheckBoxshowEmployeeNameOnWarningsOfDashboard.Checked;

            // Vacation settings start here. The day count uses Value, so a cleared box saves 0.
            dto.VacationsDays = Convert.ToInt32(ASPxSpinEditNumberDays.Value);
            dto.DiscountVacationsIfWork = ASPxCheckBoxDeleteDay.Checked;
            dto.VacationsWithoutSchedule = ASPxCheckBoxMarkVacations.Checked;
            dto.VacationsTextColor = System.Drawing.ColorTranslator.ToHtml(ASPxComboBoxTextColorVacations.BackColor);
            dto.VacationsBackColor = System.Drawing.ColorTranslator.ToHtml(ASPxComboBoxColorVacations.BackColor);
            // VacationsCode is taken from the control named ASPxTextBoxBreakStart.
            dto.VacationsCode = ASPxTextBoxBreakStart.Text;
            dto.AllowEmployeesChangeBackVacations = ASPxCheckBoxAllowEmployeesMark.Checked;
            dto.VacationsDifferentColorsWhenMovements = ASPxCheckBoxDifferentColorsWhenMovements.Checked;
            dto.VacationsAlertsWhenMovements = ASPxCheckBoxAlertsWhenMovements.Checked;
            dto.VacationsTextColorWhenMovements = System.Drawing.ColorTranslator.ToHtml(ASPxComboBoxTextColorVacationsWhenMovements.BackColor);
            dto.VacationsBackColorWhenMovements = System.Drawing.ColorTranslator.ToHtml(ASPxComboBoxColorVacationsWhenMovements.BackColor);
            dto.DontAllowCancelApprovedVacations = ASPxCheckBoxDontAllowCancelApprovedVacations.Checked;

            dto.UseHourPackage = ASPxCheckBoxUsePackageHours.Checked;
            // The required-field check above has already rejected blank text. The fallbacks of 60,
            // 120 and 420 minutes in these three lines apply only when the text is empty at this
            // point.
            dto.HourPackageMaxDayMinutes = String.IsNullOrEmpty(ASPxSpinEditHourPackageMaxDayMinutes.Text) ? 60 : Convert.ToInt32(ASPxSpinEditHourPackageMaxDayMinutes.Text);
            dto.HourPackageMaxMonthMinutes = String.IsNullOrEmpty(ASPxSpinEditHourPackageMaxMonthMinutes.Text) ? 120 : Convert.ToInt32(ASPxSpinEditHourPackageMaxMonthMinutes.Text);
            dto.HourPackageMaxMonthPass = String.IsNullOrEmpty(ASPxSpinEditHourPackageMaxMonthPass.Text) ? 420 : Convert.ToInt32(ASPxSpinEditHourPackageMaxMonthPass.Text);
            dto.HourPackageUseAutomaticallyAbsences = ASPxCheckBoxAutomaticallyUsePackageHoursAbsences.Checked;
            dto.HourPackageUseAutomaticallyDelays = ASPxCheckBoxAutomaticallyUsePackageHoursDelays.Checked;
            dto.HourPackageDifferentValueSunday = ASPxCheckBoxSundayDiferent.Checked;
            dto.HourPackageFullDaySunday = ASPxCheckBoxSundayFullDay.Checked;
            dto.HourPackageHalfDaySunday = ASPxCheckBoxSundayHalfDay.Checked;
            dto.HourPackageFixedValueSunday = ASPxCheckBoxSundayFixedValue.Checked;
            // The Sunday fixed minutes are saved even when the fixed-value check box is off, with
            // 0 as the blank fallback.
            dto.HourPackageFixedValueSundayMinutes = String.IsNullOrEmpty(ASPxSpinEditSundayFixedValue.Text) ? 0 : Convert.ToInt32(ASPxSpinEditSundayFixedValue.Text);
            dto.HourPackageMinDayMinutes = String.IsNullOrEmpty(ASPxSpinEditHourPackageMinDayMinutes.Text) ? 0 : Convert.ToInt32(ASPxSpinEditHourPackageMinDayMinutes.Text);
            dto.HourPackageRoundValues = ASPxCheckBoxUseRoundValues.Checked;
            // The rounding block is parsed from the combo box's displayed Text. A blank or
            // non-numeric text throws FormatException.
            dto.HourPackageRoundValuesBlock = Convert.ToInt32(ASPxComboBoxRoundMinutes.Text);
            dto.HourPackageRoundLower = ASPxCheckBoxRoundLower.Checked;
            dto.HourPackageRoundHigher = ASPxCheckBoxRoundHigher.Checked;
            dto.HourPackagePermitDiscountFullDayOfAbsence = ASPxCheckBoxPermitDiscountFullDayOfAbsence.Checked;
            // The three semicolon strings built at the start are stored here, or "0" when no day
            // was chosen.
            dto.HourPackageDayToUse = PackageHoursDays;
            dto.HourPackageDayToUseNegative = PackageNegativeDays;
            dto.HourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours = CountMinutesForExtraHoursDays;
            dto.HoursPackageAutomaticallyApproved = ASPxCheckBoxAutomaticallyApproved.Checked;
            dto.HourPackageShowExtraHours = ASPxCheckBoxShowExtraHours.Checked;
            dto.HoursPackageNegativeValues = ASPxCheckBoxNegativeValues.Checked;
            dto.HourPackageFullDayHoliday = ASPxCheckBoxHolidayFullDay.Checked;
            dto.HourPackagePermitDiscountEffectiveWorkLessThanExpectedWork = ASPxCheckBoxHourPackagePermitDiscountEffectiveWorkLessThanExpectedWork.Checked;
            dto.HourPackageNotCountNightWork = ASPxCheckBoxHourPackageNotCountNightWork.Checked;
            // The remaining hour-package numbers all use the same rule: blank text saves 0, and
            // anything else must parse as an integer.
            dto.HourPackageFirstToExtraHours = String.IsNullOrEmpty(ASPxSpinEditHourPackageFirstToExtraHours.Text) ? 0 : Convert.ToInt32(ASPxSpinEditHourPackageFirstToExtraHours.Text);
            dto.HourPackageFirstToPackageHours = String.IsNullOrEmpty(ASPxSpinEditHourPackageFirstToPackageHours.Text) ? 0 : Convert.ToInt32(ASPxSpinEditHourPackageFirstToPackageHours.Text);
            dto.HoursPackagePercent = String.IsNullOrEmpty(ASPxSpinEditHoursPackagePercent.Text) ? 0 : Convert.ToInt32(ASPxSpinEditHoursPackagePercent.Text);
            dto.HourPackageMaxQuarterPass = String.IsNullOrEmpty(ASPxSpinEditHourPackageMaxQuarterPass.Text) ? 0 : Convert.ToInt32(ASPxSpinEditHourPackageMaxQuarterPass.Text);
            dto.HourPackageNumberOfMinutesToAccumulateForEachExtraHours = String.IsNullOrEmpty(ASPxSpinEditHourPackageNumberOfMinutesToAccumulateForEachExtraHours.Text) ? 0 : Convert.ToInt32(ASPxSpinEditHourPackageNumberOfMinutesToAccumulateForEachExtraHours.Text);
            dto.HourPackageMaxDayMinutesNegative = String.IsNullOrEmpty(ASPxSpinEditHourPackageMaxDayMinutesNegative.Text) ? 0 : Convert.ToInt32(ASPxSpinEditHourPackageMaxDayMinutesNegative.Text);
            dto.HourPackageMaxMonthMinutesNegative = String.IsNullOrEmpty(ASPxSpinEditHourPackageMaxMonthMinutesNegative.Text) ? 0 : Convert.ToInt32(ASPxSpinEditHourPackageMaxMonthMinutesNegative.Text);
            // The first, second and third hour percentages are independent integers. Nothing here
            // checks their range or order.
            dto.HourPackageFirstHourPercentage = String.IsNullOrEmpty(ASPxSpinEditHourPackageFirstHourPercentage.Text) ? 0 : Convert.ToInt32(ASPxSpinEditHourPackageFirstHourPercentage.Text);
            dto.HourPackageSecondHourPercentage = String.IsNullOrEmpty(ASPxSpinEditHourPackageSecondHourPercentage.Text) ? 0 : Convert.ToInt32(ASPxSpinEditHourPackageSecondHourPercentage.Text);
            dto.HourPackageThirdHourPercentage = String.IsNullOrEmpty(ASPxSpinEditHourPackageThirdHourPercentage.Text) ? 0 : Convert.ToInt32(ASPxSpinEditHourPackageThirdHourPercentage.Text);
            dto.HourPackageSaturdayPercentage = String.IsNullOrEmpty(ASPxSpinEditHourPackageSaturdayPercentage.Text) ? 0 : Convert.ToInt32(ASPxSpinEditHourPackageSaturdayPercentage.Text);
            dto.HourPackageSundayPercentage = String.IsNullOrEmpty(ASPxSpinEditHourPackageSundayPercentage.Text) ? 0 : Convert.ToInt32(ASPxSpinEditHourPackageSundayPercentage.Text);
            dto.HourPackageHolidayPercentage = String.IsNullOrEmpty(ASPxSpinEditHourPackageHolidayPercentage.Text) ? 0 : Convert.ToInt32(ASPxSpinEditHourPackageHolidayPercentage.Text);
            dto.HourPackageNeedEmployeeJustification = ASPxCheckBoxHourPackageNeedEmployeeJustification.Checked;
            // The holiday fixed value and its minimum time are stored independently. A blank box
            // saves 0 for either.
            dto.HourPackageHolidayFixedValue = String.IsNullOrEmpty(ASPxSpinEditHourPackageHolidayFixedValue.Text) ? 0 : Convert.ToInt32(ASPxSpinEditHourPackageHolidayFixedValue.Text);
            dto.HourPackageHolidayMinTimeToUseFixedValue = String.IsNullOrEmpty(ASPxSpinEditHourPackageHolidayMinTimeToUseFixedValue.Text) ? 0 : Convert.ToInt32(ASPxSpinEditHourPackageHolidayMinTimeToUseFixedValue.Text);
            dto.HourPackageRoundUp = ASPxCheckBoxhourPackageRoundUp.Checked;
            
            // When no visitor group is selected, the default visitor group is saved as an empty
            // string.
            dto.DefaultVisitorGroups = ASPxComboBoxDefaultVisitorGroups.SelectedItem != null ? ASPxComboBoxDefaultVisitorGroups.SelectedItem.Value.ToString() : "";
            dto.AllowAccessOnAbsences = ASPxCheckBoxAllowAccessOnAbsences.Checked;
            dto.AllowAccessOnHolidays = ASPxCheckBoxAllowAccessOnHolidays.Checked;
            dto.AllowAccessOnVacations = ASPxCheckBoxAllowAccessOnVacations.Checked;
            // The anti-passback flags are stored separately: employees, general and reset each
            // come from their own check box.
            dto.AntiPassbackEmployees = ASPxCheckBoxAntiPassbackEmployees.Checked;
            dto.AntiPassback = ASPxCheckBoxIsAntiPassback.Checked;
            dto.AntiPassbackReset = ASPxCheckBoxIsAntiPassbackReset.Checked;
            dto.OpenButtonsVisible = ASPxCheckBoxIsOpenButtonsVisible.Checked;
            dto.ShowNameInDashboardEmployees = ASPxCheckBoxShowNameInDashboardEmployees.Checked;
            dto.DoNotDiscountInSameSchedule = ASPxCheckBoxDoNotDiscountInSameSchedule.Checked;
            // Visitor interval bounds come from separate spin edits. Nothing here ensures the
            // minimum is below the maximum.
            dto.NumberOfDaysToCalcCapacity = Convert.ToInt32(ASPxSpinEditNumberOfDaysToCalcCapacity.Value);
            dto.MinIntervalVisitors = Convert.ToInt32(ASPxSpinEditMinIntervalVisitors.Value);
            dto.MaxIntervalVisitors = Convert.ToInt32(ASPxSpinEditMaxIntervalVisitors.Value);
            dto.TimeToAllowVisitorAccessMovements = Convert.ToInt32(ASPxSpinEditTimeToAllowVisitorAccessMovements.Value);
            dto.TimeInSecondsToRefreshCountPeopleDashboard = Convert.ToInt32(ASPxSpinEditTimeInSecondsToRefreshCountPeopleDashboard.Value);
            // Anti-passback time and the entry and exit tolerances are stored as full DateTime
            // values taken from time edits.
            dto.AntiPassbackTime = ASPxTimeEditAntiPassbackTime.DateTime;
            dto.ToleranceEntry = ASPxTimeEditToleranceEntry.DateTime;
            dto.ToleranceOut = ASPxTimeEditToleranceOut.DateTime;

            // The employee validation switches are the last values copied before the settings are
            // persisted.
            dto.ValidateEmployeeEnable = ASPxCheckBoxValidateEmployeeEnable.Checked;
            dto.ValidateEmployeeIdentityTicketDate = ASPxCheckBoxValidateEmployeeIdentityTicketDate.Checked;
            dto.ValidateEmployeeAptitudeExams = ASPxCheckBoxValidateEmployeeAptitudeExams.Checked;
            dto.ValidateEmployeeA1 = ASPxCheckBoxValidateEmployeeA1.Checked;

            // Receives the live object and the edited copy together. This is the only point where
            // the changes collected above are written.
            Logic.Parameters.SaveParameters(Logic.Parameters.ParametersDto, dto);
            // Reloads the parameters from storage with the pictures path, so
            // Logic.Parameters.ParametersDto reflects what was just saved.
            Logic.LoadParameters(PicturesPath);
            // Runs after the reload, so it reads SendToCloud from the freshly loaded parameters
            // rather than from the local copy.
            Logic.DbMethods.SetSendToCloud(Logic.Parameters.ParametersDto.SendToCloud);

            // The success alert is shown whenever execution gets this far, even if a step alert
            // was raised earlier in the same click.
            ShowAlertBox(time.track.resources.Resources.Localization.Resx.DataSavedSuccessfully, "Success", "");
        }
    }
