/*
 * Fills the Configuration page's DevExpress editors from the stored system parameters in
 * ParametersDto, mostly one editor per setting. The single method reads each value and binds the
 * lookup list a combo needs before it selects the stored value. It turns the company logo into an
 * image URL, writing the stored bitmap to disk when no file with that name exists yet. It turns
 * stored colour names into both a combo value and a swatch back colour, and spreads day-code
 * values across multi-select list boxes. It reloads three configuration lists from Database, calls
 * EnableDisable2FA partway through, and ends with UpdateCheckBoxsState and BindGridView, so those
 * run once the editors hold their stored values.
 */
using System;
using System.Linq;
using System.Web.UI;
using DevExpress.Web;
using time.track.logic.Dtos;
using time.track.utils;
using static time.track.utils.Shared;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows;
using System.Configuration;
using DevExpress.Utils;
using System.Security.AccessControl;
using System.Data.OleDb;
using System.Data;
using System.Linq.Expressions;
using time.track.framework;
using System.Data.SqlClient;
using System.Drawing;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.WebControls;

public partial class Configuration : BasePageExtended {

    /// <summary>
    /// Copies persisted parameters into editors and saves nothing; it only sets control state. Only
    /// the logo section is wrapped in try blocks. An exception from any other step, such as an
    /// unparsable colour name or a list box with too few items, propagates out and leaves every
    /// later editor unfilled. Where a new setting is placed therefore decides which editors stay
    /// empty if it throws.
    /// </summary>
    private void loadData() {

        // Binding comes first so the items exist when the stored GmtTime is matched against them
        // in the Value assignment two lines down.
        ASPxComboBoxGmtTime.DataSource = GmtTimeDto.GetData();
        ASPxComboBoxGmtTime.DataBind();
        // Value selects the bound item whose value equals ParametersDto.GmtTime; the assignment
        // cannot match anything before DataBind has produced the items.
        ASPxComboBoxGmtTime.Value = ParametersDto.GmtTime;

        // The whole logo block is guarded separately from the rest of the method, so a failure
        // here is logged and the remaining editors are still filled.
        try {
            // Either of the two bundled logo names, or no bitmap at all, means there is no custom
            // logo to render, so the page falls back to the bundled report logo. Example:
            // CompanyLogo "logo_timetrack.png" with a loaded bitmap still takes this branch and
            // shows report_logo.jpg.
            if (ParametersDto.CompanyLogo == "logo_timetrack.png" || ParametersDto.CompanyLogo == "report_logo.jpg" || ParametersDto.CompanyLogoBitmap == null) {
                // A relative URL into the site's Content folder. photoFileName and
                // sessionPhotoPath are page fields, not locals, so both stay set after this method
                // returns.
                sessionPhotoPath = "../Content/Images/report_logo.jpg";
                photoFileName = "report_logo.jpg";
                ASPxImagePhoto.ImageUrl = sessionPhotoPath;
            } else {
                // Custom logo: the stored file name is used both for the path on disk under
                // PicturesPath and for the URL under PicturesUrl, so the two stay in step.
                photoFileName = ParametersDto.CompanyLogo;

                // Render Photo
                string filePath = Path.Combine(TimeTrackLogic.PicturesPath, photoFileName);
                // Plain concatenation, not Path.Combine, so PicturesUrl must already end with a
                // separator. For example, "X/" + "logo.png" gives "X/logo.png", while "X" +
                // "logo.png" gives "Xlogo.png".
                sessionPhotoPath = TimeTrackLogic.PicturesUrl + photoFileName;

                // The inner try keeps a failed disk write from reaching the outer handler, so the
                // ImageUrl assignment below still runs.
                try {
                    // The bitmap is written only when no file with that name exists. An existing
                    // file is reused as it is and never overwritten, even if its content differs
                    // from the stored bitmap.
                    if (!File.Exists(filePath)) {
                        // Writes the in-memory logo to the pictures folder so that the URL built
                        // above can be served from disk.
                        ParametersDto.CompanyLogoBitmap.Save(filePath);
                    }
                } catch (ExternalException ex) {
                    // ExternalException is the exception type GDI+ image writes raise. It is
                    // caught before the general handler so the log names it as a GDI+ failure
                    // together with the target path.
                    Log.Error("Error saving image file (GDI+): " + filePath, ex);
                } catch (Exception ex) {
                    // Any other failure during the save is logged too. Neither handler rethrows,
                    // so control continues to the ImageUrl assignment.
                    Log.Error("Unexpected error while saving image file.", ex);
                }

                // Assigned whether or not the save succeeded, so the image always gets the
                // expected URL, even when the file could not be written.
                ASPxImagePhoto.ImageUrl = sessionPhotoPath;
            }
        } catch (Exception ex) {
            // Catches failures outside the save, such as Path.Combine throwing on a null
            // PicturesPath or a null file name. In that case ImageUrl is left as it was and the
            // method carries on.
            Log.Error("Error getting company photo", ex);
        }



        // Company identity fields are copied as plain strings; each text box shows exactly what is
        // stored, with no trimming or formatting.
        ASPxTextBoxCompanyName.Text = ParametersDto.CompanyName;
        ASPxTextBoxNIF.Text = ParametersDto.CompanyNIF;
        ASPxTextBoxAddress.Text = ParametersDto.CompanyAddress;
        ASPxTextBoxPostalCode.Text = ParametersDto.CompanyZipCode;
        ASPxTextBoxCity.Text = ParametersDto.CompanyCity;
        ASPxTextBoxCountry.Text = ParametersDto.CompanyCountry;
        ASPxTextBoxEmail.Text = ParametersDto.CompanyEmail;
        ASPxTextBoxPhone.Text = ParametersDto.CompanyPhone;
        ASPxTextBoxFax.Text = ParametersDto.CompanyFax;

        // ValueField and TextField are set before DataBind so that each item takes its value from
        // IdProfile and its caption from Name.
        ASPxComboBoxDefaultSchedule.ValueField = "IdProfile";
        ASPxComboBoxDefaultSchedule.TextField = "Name";
        // The items come from EmployeeDetails.ProfileEnabledList. A DefaultSchedule whose id is
        // not among them matches no entry, and the combo shows no selection.
        ASPxComboBoxDefaultSchedule.DataSource = EmployeeDetails.ProfileEnabledList;
        ASPxComboBoxDefaultSchedule.DataBind();
        // Selects the profile whose IdProfile equals the stored DefaultSchedule; this relies on
        // the bind above having already run.
        ASPxComboBoxDefaultSchedule.Value = ParametersDto.DefaultSchedule;

        // Same pattern as the schedule combo: groups are keyed by IdGroups and captioned by Name.
        ASPxComboBoxDefaultVisitorGroups.ValueField = "IdGroups";
        ASPxComboBoxDefaultVisitorGroups.TextField = "Name";
        ASPxComboBoxDefaultVisitorGroups.DataSource = TimeTrackLogic.Logic.AuxiliarTables.Groups;
        ASPxComboBoxDefaultVisitorGroups.DataBind();
        // The stored DefaultVisitorGroups id selects the matching group; an id absent from
        // AuxiliarTables.Groups matches nothing.
        ASPxComboBoxDefaultVisitorGroups.Value = ParametersDto.DefaultVisitorGroups;

        // From here most settings are direct copies: each checkbox takes a stored boolean, each
        // spin editor a stored number and each time editor a DateTime.
        ASPxCheckBoxAutomaticOutOnDayEnd.Checked = ParametersDto.AutomaticOutOnDayEnd;
        ASPxCheckBoxIgnoreHolidays.Checked = ParametersDto.IgnoreHolidays;
        ASPxCheckBoxHiddeExtraHours.Checked = ParametersDto.HiddeExtraHoursOnDayWithSchedule;
        // Spin editors filled through Value take the stored number as is, so no string conversion
        // or culture is involved.
        ASPxSpinEditTimeBetweenMovs.Value = ParametersDto.TimeBetweenMovs;
        ASPxSpinEditMinTimeForExtraHours.Value = ParametersDto.MinTimeForExtraHours;
        ASPxCheckBoxAlwaysDiscountLateTime.Checked = ParametersDto.AlwaysDiscountLateTime;
        // The night extra-hour window is set as two DateTime values, a start and an end; a time
        // editor displays the time-of-day part of the DateTime it receives.
        ASPxTimeEditStartNightExtraHours.DateTime = ParametersDto.ExtraHourNightShift;
        ASPxTimeEditEndNightExtraHours.DateTime = ParametersDto.ExtraHourNightShiftEnd;
        // Some spin editors are filled through Text with ToString() rather than Value. ToString()
        // uses the current culture, so a fractional value would be written with that culture's
        // decimal separator, and the editor then parses that string.
        ASPxSpinEditTimeToCheckOnStart.Text = ParametersDto.TimeToCheckOnStart.ToString();
        ASPxCheckBoxRoundParamExtraHours.Checked = ParametersDto.RoundParamExtraHours;

        // Server address as text and port as a number.
        ASPxTextBoxIpServer.Text = ParametersDto.IpServer;
        ASPxSpinEditServerPort.Value = ParametersDto.ServerPort;

        // Movement analysis and recalculation flags; each checkbox maps to the parameter on its
        // own line, and several editor names differ from their parameter names.
        ASPxCheckBoxAutoAnaliseMovs.Checked = ParametersDto.AutomaticAnalyseMovs;
        // The ExtraTime3030 checkbox carries RoundExtraHours; this assignment is the only link
        // between the two names.
        ASPxCheckBoxExtraTime3030.Checked = ParametersDto.RoundExtraHours;
        ASPxCheckBoxMovsOnInit.Checked = ParametersDto.CheckMovsOnInit;
        ASPxCheckBoxAutomaticRecalc.Checked = ParametersDto.AutomaticRecalcData;
        ASPxCheckBoxExtraHoursDiscountTolerancePeriod.Checked = ParametersDto.ExtraHoursDiscountTolerancePeriod;
        ASPxCheckBoxAbsenceInNotFullWork.Checked = ParametersDto.AbsenceInNotFullWork;
        ASPxCheckBoxIgnoreExtraHours.Checked = ParametersDto.IgnoreExtraHours;
        ASPxCheckBoxFaultInCaseOfLateEntryOrEarlyExit.Checked = ParametersDto.FaultInCaseOfLateEntryOrEarlyExit;
        ASPxCheckBoxFaultInCaseOfLateEntryOrEarlyExitBreaks.Checked = ParametersDto.FaultInCaseOfLateEntryOrEarlyExitBreaks;
        ASPxCheckBoxToleranceCountToLateEntry.Checked = ParametersDto.ToleranceCountToLateEntry;
        ASPxCheckBoxtoleranceCountToEarlyExit.Checked = ParametersDto.ToleranceCountToEarlyExit;
        ASPxCheckBoxBreakCountToLateTime.Checked = ParametersDto.BreakCountToLateTime;
        ASPxCheckBoxAllDaysInReports.Checked = ParametersDto.AllDaysInReports;
        ASPxCheckBoxDiscountOneHourDinnerAfter20h.Checked = ParametersDto.DiscountOneHourDinnerAfter20h;
        ASPxCheckBoxDiscountAbsencesFromExpectedHours.Checked = ParametersDto.DiscountAbsencesFromExpectedHours;
        // MaxLateMonth goes in through Text, like the other spin editors filled with ToString().
        ASPxSpinEditMaxLate.Text = ParametersDto.MaxLateMonth.ToString();
        ASPxCheckBoxShowAbsencesColor.Checked = ParametersDto.ShowAbsencesColor;
        ASPxCheckBoxshowBlankSpacesInOddMovements.Checked = ParametersDto.ShowBlankSpacesInOddMovements;
        // The NeedApprovedBySuperior flag sits among the tolerance and report flags; its place
        // here does not depend on them.
        ASPxCheckBoxNeedApprovedBySuperior.Checked = ParametersDto.NeedApprovedBySuperior;
        ASPxCheckBoxFaultInCaseOfMissingFixedSchedule.Checked = ParametersDto.FaultInCaseOfMissingFixedSchedule;

        // Extra-hour limits per work day, per non-work day, per week, per month and per year, each
        // copied straight into its own spin editor.
        ASPxSpinEditMaxExtraHoursWorkDays.Value = ParametersDto.MaxExtraHoursWorkDays;
        ASPxSpinEditMinExtraHoursWorkDays.Value = ParametersDto.MinExtraHoursWorkDays;
        ASPxSpinEditMaxExtraHoursNotWorkDays.Value = ParametersDto.MaxExtraHoursNotWorkDays;
        ASPxSpinEditMaxExtraHoursWeek.Value = ParametersDto.MaxExtraHoursWeek;
        ASPxSpinEditMaxExtraHoursMonth.Value = ParametersDto.MaxExtraHoursMonth;
        ASPxSpinEditMaxExtraHoursYear.Value = ParametersDto.MaxExtraHoursYear;
        // DoNotCountExtraHoursBefore is set on a time editor, which displays the time-of-day part
        // of the DateTime.
        ASPxTimeEditDoNotCountExtraHoursBefore.DateTime = ParametersDto.DoNotCountExtraHoursBefore;
        ASPxCheckBoxExtraHoursSundayFullTime.Checked = ParametersDto.ExtraHoursSundayFullTime;

        // Approval by levels: a general flag followed by one flag each for vacations, absences and
        // movements.
        ASPxCheckBoxApprovalByLevels.Checked = ParametersDto.ApprovalByLevels;
        ASPxCheckBoxApprovalByLevelsVacations.Checked = ParametersDto.ApprovalByLevelsVacations;
        ASPxCheckBoxApprovalByLevelsAbsences.Checked = ParametersDto.ApprovalByLevelsAbsences;
        ASPxCheckBoxApprovalByLevelsMoviments.Checked = ParametersDto.ApprovalByLevelsMoviments;
        // The editor named DaysToLevelUpApproval holds NumberDaysRaiseApprovalLevel; the two names
        // differ, and this line is what pairs them.
        ASPxSpinEditNumberDaysToLevelUpApproval.Text = ParametersDto.NumberDaysRaiseApprovalLevel.ToString();
        ASPxCheckBoxRequiredNumberOfApprovals.Checked = ParametersDto.RequiredNumberOfApprovals;
        // NumberOfApprovals is written as text next to the RequiredNumberOfApprovals flag that
        // goes with it.
        ASPxSpinEditNumberRequiredApprovals.Text = ParametersDto.NumberOfApprovals.ToString();
        // Required-approval flags, one per request type: vacations, absences, movements, extra
        // hours, and new, edited and deleted employees.
        ASPxCheckBoxApprovalVacationsRequired.Checked = ParametersDto.ApprovalVacationsRequired;
        ASPxCheckBoxApprovalAbsencesRequired.Checked = ParametersDto.ApprovalAbsencesRequired;
        ASPxCheckBoxApprovalMovimentsRequired.Checked = ParametersDto.ApprovalMovimentsRequired;
        ASPxCheckBoxApprovalExtraHoursRequired.Checked = ParametersDto.ApprovalExtraHoursRequired;
        ASPxCheckBoxApprovalNewEmployeesRequired.Checked = ParametersDto.ApprovalNewEmployeesRequired;
        ASPxCheckBoxApprovalEditEmployeesRequired.Checked = ParametersDto.ApprovalEditEmployeesRequired;
        ASPxCheckBoxApprovalDeleteEmployeesRequired.Checked = ParametersDto.ApprovalDeleteEmployeesRequired;

        // Interval between access movements, written as text like the other ToString()-filled spin
        // editors.
        ASPxSpinEditTimeBetweenAccessMovs.Text = ParametersDto.TimeBetweenAccessMovs.ToString();
        ASPxCheckBoxAutomaticApproveSystemFaults.Checked = ParametersDto.AutomaticApproveSystemFaults;
        ASPxCheckBoxWorkHoursOnlyInScheduleTime.Checked = ParametersDto.WorkHoursOnlyInScheduleTime;
        ASPxCheckBoxApprovalLevelUp.Checked = ParametersDto.ApprovalLevelUp;
        ASPxCheckBoxAbsenceInNotApprove.Checked = ParametersDto.AbsenceInNotApprove;
        ASPxCheckBoxAccessTimeMovimentWithWorkCode.Checked = ParametersDto.AccessTimeMovimentWithWorkCode;
        // TimeIgnoreTaskMovs is likewise written as text.
        ASPxSpinEditTimeIgnoreTaskMovs.Text = ParametersDto.TimeIgnoreTaskMovs.ToString();
        ASPxCheckBoxAutomaticCloseTask.Checked = ParametersDto.AutomaticCloseTask;
        ASPxCheckBoxFullEffectiveHours.Checked = ParametersDto.FullEffectiveHours;
        ASPxCheckBoxIgnoreMovimentsDateGreaterThanToday.Checked = ParametersDto.IgnoreMovimentsDateGreaterThanToday;
        ASPxCheckBoxIgnoreSecondsOfMovements.Checked = ParametersDto.IgnoreSecondsOfMovements;
        ASPxCheckBoxNeedToBeInZoneForMovimentsBeAccepted.Checked = ParametersDto.NeedToBeInZoneForMovimentsBeAccepted;
        // The Active Directory login flag is loaded here. ShowActiveDirectoryLoginPage and
        // DefaultDomainName are loaded further down in separate editors.
        ASPxCheckBoxLoginAD.Checked = ParametersDto.LoginAD;
        ASPxCheckBoxSendToCloud.Checked = ParametersDto.SendToCloud;
        ASPxCheckBoxUseMonitor.Checked = ParametersDto.UseMonitor;
        ASPxCheckBoxTypologyExtraHoursOnlyOnDaysWithoutSchedule.Checked = ParametersDto.TypologyExtraHoursOnlyOnDaysWithoutSchedule;
        ASPxCheckBoxAddMonthlyAbsence.Checked = ParametersDto.AddMonthlyAbsence;
        // The MovimentsAssiduity checkbox carries TimeMovementsClassifiedWithWorkCode; the pairing
        // exists only through this assignment.
        ASPxCheckBoxMovimentsAssiduity.Checked = ParametersDto.TimeMovementsClassifiedWithWorkCode;

        // The ToleranceAddAbsence editor holds MaxAbsencesWorkDays. The names do not match, so
        // changing either side means changing this line.
        ASPxSpinEditToleranceAddAbsence.Value = ParametersDto.MaxAbsencesWorkDays;
        // Stored text shown on days without a schedule, copied unchanged.
        ASPxTextBoxDescription.Text = ParametersDto.DescriptionToAppearInDaysWithoutSchedule;

        // The MovimentApplication checkbox holds MovimentsDashboardShowOnlyLastMov. Next come the
        // number of dashboard days and the period start day and switch-over day count.
        ASPxCheckBoxMovimentApplication.Checked = ParametersDto.MovimentsDashboardShowOnlyLastMov;
        ASPxSpinEditDaysMov.Value = ParametersDto.MovimentsDashBoardNumberDays;
        ASPxSpinEditFirstDay.Value = ParametersDto.StartDayOfPeriod;
        ASPxSpinEditNumberDaysToPass.Value = ParametersDto.NumberOfDaysToChangePeriod;

        // Outgoing mail settings. SmtpServer lands in the SendServerEmails box and SmtpRelay in
        // the UseSmtp checkbox; editor names do not echo parameter names here.
        ASPxTextBoxSendServerEmails.Text = ParametersDto.SmtpServer;
        ASPxSpinEditPortSend.Value = ParametersDto.SmtpPort;
        ASPxCheckBoxUseSmtp.Checked = ParametersDto.SmtpRelay;
        ASPxCheckBoxSendEmailsHtml.Checked = ParametersDto.SendEmailsInHtml;
        ASPxCheckBoxSslSend.Checked = ParametersDto.SmtpSsl;
        ASPxCheckBoxSendCredentials.Checked = ParametersDto.SmtpUseCredentials;

        ASPxTextBoxLoginSend.Text = ParametersDto.SmtpLogin;
        ASPxTextBoxPassword.Text = ParametersDto.SmtpPassword;

        // SMTP timeout is set as a number, followed by the sender address and display name as
        // text.
        ASPxSpinEditTimeSend.Value = ParametersDto.SmtpTimeout;
        ASPxTextBoxEmailSend.Text = ParametersDto.SmtpEmail;
        ASPxTextBoxNameSend.Text = ParametersDto.SmtpName;

        // Two-factor settings. These checkboxes and the minutes spin editor are filled before
        // EnableDisable2FA is called further down, so whatever that method reads from them
        // reflects the stored values.
        ASPxCheckBoxNeedTwoFactors.Checked = ParametersDto.Need2FA;
        ASPxSpinEditMaxMinutes.Value = ParametersDto.NumberMinutes2FA;
        ASPxCheckBoxCodeAuth.Checked = ParametersDto.Send2FAByEmail;
        ASPxCheckBoxCodeAuthSms.Checked = ParametersDto.Send2FABySMS;

        // LimitDepartmentVacations goes to the NumFuncMax spin editor, and PortalPasswordRegex
        // goes to ASPxTextBoxRegular as plain text, with no pattern check at this point.
        ASPxSpinEditNumFuncMax.Value = ParametersDto.LimitDepartmentVacations;
        ASPxTextBoxRegular.Text = ParametersDto.PortalPasswordRegex;
        // Portal options: demo mode, hiding extra hours, half-day vacations and unmarking
        // vacations.
        ASPxCheckBoxPortalDemo.Checked = ParametersDto.PortalUseDemo;
        ASPxCheckBoxExtraHoursAssiduity.Checked = ParametersDto.PortalHideExtraHours;
        ASPxCheckBoxOptionHalfDay.Checked = ParametersDto.PortalHalfDayVacations;
        ASPxCheckBoxDismarkVacations.Checked = ParametersDto.PortalUnmarkVacations;

        // Birthday display flags, then the flag that limits the portal to viewing personal data.
        ASPxCheckBoxBirthdayDash.Checked = ParametersDto.PortalShowBirthdays;
        ASPxCheckBoxThreeBirthday.Checked = ParametersDto.PortalShow3NamesBirthday;
        ASPxCheckBoxNoEditNone.Checked = ParametersDto.PortalOnlyViewPersonalData;
        // Per-field auto-approval flags for personal data edited through the portal, one checkbox
        // per field, each tied to its own parameter ending in AutomaticApprove.
        ASPxCheckBoxDataNasc.Checked = ParametersDto.PortalDateBirthAutomaticApprove;
        ASPxCheckDataGenre.Checked = ParametersDto.PortalGenderAutomaticApprove;
        ASPxCheckBoxDataCivil.Checked = ParametersDto.PortalMaritalStatusAutomaticApprove;
        ASPxCheckBoxDataIdentification.Checked = ParametersDto.PortalIdentityTicketAutomaticApprove;
        ASPxCheckBoxDataDataIdentification.Checked = ParametersDto.PortalIdentityTicketDateAutomaticApprove;
        ASPxCheckBoxCityIdentification.Checked = ParametersDto.PortalIdentityTicketCityAutomaticApprove;
        ASPxCheckBoxNif.Checked = ParametersDto.PortalFiscalNumberAutomaticApprove;
        ASPxCheckBoxSecurity.Checked = ParametersDto.PortalSocialSecurityAutomaticApprove;
        ASPxCheckBoxPassport.Checked = ParametersDto.PortalPassportNumberAutomaticApprove;
        ASPxCheckBoxNumDependentes.Checked = ParametersDto.PortalDependenceNumberAutomaticApprove;
        ASPxCheckBoxNumChilds.Checked = ParametersDto.PortalNumberOfChildsAutomaticApprove;
        ASPxCheckBoxNationality.Checked = ParametersDto.PortalNationalityAutomaticApprove;
        ASPxCheckBoxHabilitations.Checked = ParametersDto.PortalAcademicDegreeAutomaticApprove;
        ASPxCheckBoxNib.Checked = ParametersDto.PortalNibAutomaticApprove;
        ASPxCheckBoxAddress.Checked = ParametersDto.PortalAddressAutomaticApprove;
        ASPxCheckBoxPostalCode.Checked = ParametersDto.PortalPostalCodeAutomaticApprove;
        ASPxCheckBoxCity.Checked = ParametersDto.PortalCityAutomaticApprove;
        ASPxCheckBoxPersonalPhone.Checked = ParametersDto.PortalPersonalHousePhoneAutomaticApprove;
        ASPxCheckBoxMobilePhone.Checked = ParametersDto.PortalPersonalMobilePhoneAutomaticApprove;
        ASPxCheckBoxPersonalEmail.Checked = ParametersDto.PortalPersonalEmailAutomaticApprove;
        ASPxCheckBoxEmergencyName.Checked = ParametersDto.PortalEmergencyName1AutomaticApprove;
        ASPxCheckBoxEmergencyContact.Checked = ParametersDto.PortalEmergencyPhone1AutomaticApprove;
        // The second emergency phone is assigned before the second emergency name; the order has
        // no effect because each line touches only its own editor.
        ASPxCheckBoxSecondEmergencyContact.Checked = ParametersDto.PortalEmergencyPhone2AutomaticApprove;
        ASPxCheckBoxSecondNameContact.Checked = ParametersDto.PortalEmergencyName2AutomaticApprove;

        // The ShowBallon checkbox holds PortalShowInfoHumanResources.
        ASPxCheckBoxShowBallon.Checked = ParametersDto.PortalShowInfoHumanResources;

        // Dashboard widget visibility, one checkbox per widget, copied in the same order as the
        // parameters.
        ASPxCheckBoxPortalShowWidgetAlerts.Checked = ParametersDto.PortalShowWidgetAlerts;
        ASPxCheckBoxPortalShowWidgetNews.Checked = ParametersDto.PortalShowWidgetNews;
        ASPxCheckBoxPortalShowWidgetMoviments.Checked = ParametersDto.PortalShowWidgetMoviments;
        ASPxCheckBoxPortalShowWidgetOccupation.Checked = ParametersDto.PortalShowWidgetOccupation;
        ASPxCheckBoxPortalShowWidgetContingents.Checked = ParametersDto.PortalShowWidgetContingents;
        ASPxCheckBoxPortalShowWidgetDevices.Checked = ParametersDto.PortalShowWidgetDevices;
        ASPxCheckBoxPortalShowWidgetMail.Checked = ParametersDto.PortalShowWidgetMail;
        ASPxCheckBoxPortalShowWidgetAudit.Checked = ParametersDto.PortalShowWidgetAudit;
        ASPxCheckBoxPortalShowWidgetComms.Checked = ParametersDto.PortalShowWidgetComms;
        ASPxCheckBoxPortalShowWidgetOccupationDevice.Checked = ParametersDto.PortalShowWidgetOccupationDevice;
        ASPxCheckBoxPortalShowWidgetExceptions.Checked = ParametersDto.PortalShowWidgetExceptions;
        ASPxCheckBoxPortalShowWidgetOccupationZones.Checked = ParametersDto.PortalShowWidgetOccupationZones;
        ASPxCheckBoxPortalShowWidgetMonthResume.Checked = ParametersDto.PortalShowWidgetMonthResume;
        ASPxCheckBoxPortalShowWidgetVacations.Checked = ParametersDto.PortalShowWidgetVacations;
        ASPxCheckBoxPortalShowWidgetWeekSchedule.Checked = ParametersDto.PortalShowWidgetWeekSchedule;
        ASPxCheckBoxPortalShowWidgetPerformance.Checked = ParametersDto.PortalShowWidgetPerformance;
        ASPxCheckBoxPortalShowWidgetBirthdays.Checked = ParametersDto.PortalShowWidgetBirthdays;

        // Approval flags for older vacations and for movements outside the schedule.
        ASPxCheckBoxApprovalOlderVacationsRequired.Checked = ParametersDto.ApprovalOlderVacationsRequired;
        ASPxCheckBoxRequiredApprovalMovementsOutsideSchedule.Checked = ParametersDto.RequiredApprovalMovementsOutsideSchedule;

        ASPxCheckBoxAutomaticStartAssiduity.Checked = ParametersDto.AutomaticStartAssiduity;
        // Flags for extra hours on Sunday, Saturday and holidays, each checked or unchecked
        // independently.
        ASPxCheckBoxExtraHoursOnSundayGoesNormal.Checked = ParametersDto.ExtraHoursOnSundayGoesNormal;
        ASPxCheckBoxExtraHoursOnSaturdayGoesNormal.Checked = ParametersDto.ExtraHoursOnSaturdayGoesNormal;
        ASPxCheckBoxExtraHoursOnHolidaysGoesNormal.Checked = ParametersDto.ExtraHoursOnHolidaysGoesNormal;

        // Every colour combo is bound to the same EmployeeDetails.ColorsList before any stored
        // colour is assigned, so the Value assignments below have items to match.
        ASPxComboBoxColor.DataSource = EmployeeDetails.ColorsList;
        ASPxComboBoxColor.DataBind();
        ASPxComboBoxTextColor.DataSource = EmployeeDetails.ColorsList;
        ASPxComboBoxTextColor.DataBind();

        // Holiday, exception and approval colour combos share that list, each bound separately.
        ASPxComboBoxCorFeriados.DataSource = EmployeeDetails.ColorsList;
        ASPxComboBoxCorFeriados.DataBind();
        ASPxComboBoxTextoFeriados.DataSource = EmployeeDetails.ColorsList;
        ASPxComboBoxTextoFeriados.DataBind();
        ASPxComboBoxExceptionsBackColor.DataSource = EmployeeDetails.ColorsList;
        ASPxComboBoxExceptionsBackColor.DataBind();
        ASPxComboBoxExceptionsTextColor.DataSource = EmployeeDetails.ColorsList;
        ASPxComboBoxExceptionsTextColor.DataBind();
        ASPxComboBoxApprovalsBackColor.DataSource = EmployeeDetails.ColorsList;
        ASPxComboBoxApprovalsBackColor.DataBind();
        ASPxComboBoxApprovalsTextColor.DataSource = EmployeeDetails.ColorsList;
        ASPxComboBoxApprovalsTextColor.DataBind();

        // The vacation colour combos are bound here, but their values are set later, in the
        // vacations section.
        ASPxComboBoxColorVacations.DataSource = EmployeeDetails.ColorsList;
        ASPxComboBoxColorVacations.DataBind();
        ASPxComboBoxTextColor.DataSource = EmployeeDetails.ColorsList;
        ASPxComboBoxTextColor.DataBind();
        ASPxComboBoxColorVacationsWhenMovements.DataSource = EmployeeDetails.ColorsList;
        ASPxComboBoxColorVacationsWhenMovements.DataBind();
        ASPxComboBoxTextColorVacations.DataSource = EmployeeDetails.ColorsList;
        ASPxComboBoxTextColorVacations.DataBind();
        ASPxComboBoxTextColorVacationsWhenMovements.DataSource = EmployeeDetails.ColorsList;
        ASPxComboBoxTextColorVacationsWhenMovements.DataBind();

        // Convert.IsDBNull is true only for DBNull.Value, so the fallback name (DarkGray here)
        // applies only to a database null. Any other value goes through Convert.ToString and is
        // used as given.
        string strCor = Convert.IsDBNull(ParametersDto.WeekendsBackColor) ? "DarkGray" : Convert.ToString(ParametersDto.WeekendsBackColor);
        // ColorTranslator.FromHtml accepts #RRGGBB hex and known colour names, and the parsed
        // colour paints the combo background as a swatch. A string it cannot parse throws, and
        // nothing here catches it, so the rest of loadData would not run.
        System.Drawing.Color Acor = System.Drawing.ColorTranslator.FromHtml(strCor);
        ASPxComboBoxColor.BackColor = Acor;
        // Only the Value is normalised: a stored "LightGrey" becomes "LightGray", while the swatch
        // above was built from the original string. A hex value such as "#C0C0C0" passes through
        // unchanged.
        ASPxComboBoxColor.Value = strCor.Replace("LightGrey", "LightGray");

        // Each remaining colour repeats the same three steps: fallback on DBNull, swatch from
        // FromHtml, normalised Value. Text colours fall back to Black, holidays to LightGray, and
        // exception and approval backgrounds to Red.
        strCor = Convert.IsDBNull(ParametersDto.WeekendsTextColor) ? "Black" : Convert.ToString(ParametersDto.WeekendsTextColor);
        Acor = System.Drawing.ColorTranslator.FromHtml(strCor);
        ASPxComboBoxTextColor.BackColor = Acor;
        ASPxComboBoxTextColor.Value = strCor.Replace("LightGrey", "LightGray");

        strCor = Convert.IsDBNull(ParametersDto.HolidaysBackColor) ? "LightGray" : Convert.ToString(ParametersDto.HolidaysBackColor);
        Acor = System.Drawing.ColorTranslator.FromHtml(strCor);
        ASPxComboBoxCorFeriados.BackColor = Acor;
        ASPxComboBoxCorFeriados.Value = strCor.Replace("LightGrey", "LightGray");

        strCor = Convert.IsDBNull(ParametersDto.HolidaysTextColor) ? "Black" : Convert.ToString(ParametersDto.HolidaysTextColor);
        Acor = System.Drawing.ColorTranslator.FromHtml(strCor);
        ASPxComboBoxTextoFeriados.BackColor = Acor;
        ASPxComboBoxTextoFeriados.Value = strCor.Replace("LightGrey", "LightGray");

        // Exception colours use Red as their DBNull fallback.
        strCor = Convert.IsDBNull(ParametersDto.ExceptionsBackColor) ? "Red" : Convert.ToString(ParametersDto.ExceptionsBackColor);
        Acor = System.Drawing.ColorTranslator.FromHtml(strCor);
        ASPxComboBoxExceptionsBackColor.BackColor = Acor;
        ASPxComboBoxExceptionsBackColor.Value = strCor.Replace("LightGrey", "LightGray");

        strCor = Convert.IsDBNull(ParametersDto.ExceptionsTextColor) ? "Black" : Convert.ToString(ParametersDto.ExceptionsTextColor);
        Acor = System.Drawing.ColorTranslator.FromHtml(strCor);
        ASPxComboBoxExceptionsTextColor.BackColor = Acor;
        ASPxComboBoxExceptionsTextColor.Value = strCor.Replace("LightGrey", "LightGray");

        // Approval colours mirror the exception pair, with the same fallbacks.
        strCor = Convert.IsDBNull(ParametersDto.ApprovalsBackColor) ? "Red" : Convert.ToString(ParametersDto.ApprovalsBackColor);
        Acor = System.Drawing.ColorTranslator.FromHtml(strCor);
        ASPxComboBoxApprovalsBackColor.BackColor = Acor;
        ASPxComboBoxApprovalsBackColor.Value = strCor.Replace("LightGrey", "LightGray");

        strCor = Convert.IsDBNull(ParametersDto.ApprovalsTextColor) ? "Black" : Convert.ToString(ParametersDto.ApprovalsTextColor);
        Acor = System.Drawing.ColorTranslator.FromHtml(strCor);
        ASPxComboBoxApprovalsTextColor.BackColor = Acor;
        ASPxComboBoxApprovalsTextColor.Value = strCor.Replace("LightGrey", "LightGray");

        // Local time and the task, canteen and multi-select modes.
        ASPxCheckBoxUseLocalTime.Checked = ParametersDto.UseLocalTime;
        ASPxCheckBoxAllowTaskMode.Checked = ParametersDto.AllowTaskMode;
        ASPxCheckBoxallowCanteenMode.Checked = ParametersDto.AllowCanteenMode;
        ASPxCheckBoxAllowMultiSelect.Checked = ParametersDto.AllowMultiSelect;

        // The compensatory-break flag and the value discounted from extra hours are loaded next to
        // each other.
        ASPxCheckBoxCompensatoryBreakCalculatedThroughRestHoursBetweenShifts.Checked = ParametersDto.CompensatoryBreakCalculatedThroughRestHoursBetweenShifts;
        ASPxSpinEditValueToDiscountFromExtraHours.Value = ParametersDto.ValueToDiscountFromExtraHours;

        ASPxCheckBoxIgnoreCoordinates.Checked = ParametersDto.IgnoreCoordinates;

        ASPxCheckBoxApprovalByLevelsExtraHours.Checked = ParametersDto.ApprovalByLevelsExtraHours;

        ASPxCheckBoxRejectedMovementsOutsideScheduleCreateMovementOnSchedule.Checked = ParametersDto.RejectedMovementsOutsideScheduleCreateMovementOnSchedule;
        ASPxCheckBoxAllWorkingTimeOutsideTheSchedulePeriodIsConsideredExtraHours.Checked = ParametersDto.AllWorkingTimeOutsideTheSchedulePeriodIsConsideredExtraHours;
        // ToleranceNightWork is copied as a raw number; no unit conversion happens here.
        ASPxSpinEditToleranceNightWork.Value = ParametersDto.ToleranceNightWork;

        // Two numbers apply to days without a schedule: the time to remove and the minimum work
        // time that triggers the removal.
        ASPxSpinEditTimeToRemoveOnDayWithoutSchedule.Value = ParametersDto.TimeToRemoveOnDayWithoutSchedule;
        ASPxSpinEditMinWorkTimeOnDayWithoutScheduleToRemoveTime.Value = ParametersDto.MinWorkTimeOnDayWithoutScheduleToRemoveTime;

        ASPxCheckBoxMachinesSelectedInSectorsMovements.Checked = ParametersDto.MachinesSelectedInSectorsMovements;

        ASPxCheckBoxroundExtraHoursUp.Checked = ParametersDto.RoundExtraHoursUp;

        ASPxCheckBoxholidayAsNormalDayIfEmployeeHasSchedule.Checked = ParametersDto.HolidayAsNormalDayIfEmployeeHasSchedule;

        ASPxCheckBoxonlyShowToRolesOnlyIsDataDaysWithErrors.Checked = ParametersDto.OnlyShowToRolesOnlyIsDataDaysWithErrors;

        // Task-management approval flags for sector and mobile movements, then the number of days
        // after which such movements are approved automatically.
        ASPxCheckBoxNeedTaskManagementSectorsMovementsApproval.Checked = ParametersDto.NeedTaskManagementSectorsMovementsApproval;
        ASPxCheckBoxneedMobileTaskManagementMovementsApproval.Checked = ParametersDto.NeedMobileTaskManagementMovementsApproval;
        ASPxSpinEditautomaticallyApproveTaskManagementMovementsAfterXDays.Value = ParametersDto.AutomaticallyApproveTaskManagementMovementsAfterXDays;

        ASPxCheckBoxTimeBeforeOrAfterScheduleAsDayOff.Checked = ParametersDto.TimeBeforeOrAfterScheduleAsDayOff;

        ASPxCheckBoxrequiredObservationOnMobile.Checked = ParametersDto.RequiredObservationOnMobile;

        ASPxCheckBoxaddAbsenceIfNoBreakMovements.Checked = ParametersDto.AddAbsenceIfNoBreakMovements;

        // Automatic movement settings: three flags and then numeric thresholds for distance, time
        // and meal counting, each copied as stored.
        ASPxCheckBoxautomaticMovements.Checked = ParametersDto.AutomaticMovements;
        ASPxCheckBoxAutomaticTaskMovements.Checked = ParametersDto.AutomaticTaskMovements;
        ASPxCheckBoxautomaticMovementsInBackGround.Checked = ParametersDto.AutomaticMovementsInBackGround;
        ASPxSpinEditminimumDistanceCheckAutomaticMovements.Value = ParametersDto.MinimumDistanceCheckAutomaticMovements;
        ASPxSpinEditminimumTimeCheckAutomaticMovements.Value = ParametersDto.MinimumTimeCheckAutomaticMovements;
        ASPxSpinEditminimumWokTimeToCountMeal.Value = ParametersDto.MinimumWokTimeToCountMeal;
        ASPxSpinEditminimumWokTimeOnDayOffToCountMeal.Value = ParametersDto.MinimumWokTimeOnDayOffToCountMeal;
        ASPxCheckBoxaddAbsenceIfBreakLongerThanDuration.Checked = ParametersDto.AddAbsenceIfBreakLongerThanDuration;

        // The custom report header goes into a memo editor, so multi-line text is kept as stored.
        ASPxMemocustomReportHeaderText.Text = ParametersDto.CustomReportHeaderText;
        ASPxCheckBoxmovementsInToleranceCountToWork.Checked = ParametersDto.MovementsInToleranceCountToWork;

        // Report and tolerance flags; each maps to the parameter on its own line.
        ASPxCheckBoxShowExpectedHoursInAllReportDays.Checked = ParametersDto.ShowExpectedHoursInAllReportDays;
        ASPxCheckBoxmovementsInBreakToleranceCountToWork.Checked = ParametersDto.MovementsInBreakToleranceCountToWork;
        ASPxCheckBoxAllowSelectAllEmployeesInMobileMultipleMovements.Checked = ParametersDto.AllowSelectAllEmployeesInMobileMultipleMovements;

        ASPxCheckBoxaddAbsencesAndExtraHoursInExemptSchedules.Checked = ParametersDto.AddAbsencesAndExtraHoursInExemptSchedules;

        // Two numbers loaded as stored: the number of months to keep for a task integration, and
        // the number of seconds within which movements are ignored.
        ASPxSpinEditnumberOfMonthsToKeepInEticadataTasksIntegration.Value = ParametersDto.NumberOfMonthsToKeepInEticadataTasksIntegration;
        ASPxSpinEditignoreAllMovimentsBetweenSeconds.Value = ParametersDto.IgnoreAllMovimentsBetweenSeconds;

        ASPxCheckBoxshowDetailedInformationInOutMobileMovements.Checked = ParametersDto.ShowDetailedInformationInOutMobileMovements;
        ASPxCheckBoxuseScheduleTimeIfMovementsInTolerancePeriod.Checked = ParametersDto.UseScheduleTimeIfMovementsInTolerancePeriod;

        ASPxCheckBoxremoveToleranceTimeFromExtraHours.Checked = ParametersDto.RemoveToleranceTimeFromExtraHours;

        // Effective-work rounding uses three settings: enable flag, round-up flag and block size.
        // Task-work rounding below uses the same trio.
        ASPxCheckBoxroundEffectiveWork.Checked = ParametersDto.RoundEffectiveWork;
        ASPxCheckBoxroundEffectiveWorkUp.Checked = ParametersDto.RoundEffectiveWorkUp;
        ASPxSpinEditroundEffectiveWorkTime.Value = ParametersDto.RoundEffectiveWorkTime;

        ASPxCheckBoxroundTaskWork.Checked = ParametersDto.RoundTaskWork;
        ASPxCheckBoxroundTaskWorkUp.Checked = ParametersDto.RoundTaskWorkUp;
        ASPxSpinEditroundTaskWorkTime.Value = ParametersDto.RoundTaskWorkTime;

        // Warning and login-page options, plus the flag that shows the RH number instead of the
        // number on reports.
        ASPxCheckBoxallowToSendWarningsToAll.Checked = ParametersDto.AllowToSendWarningsToAll;
        ASPxCheckBoxshowActiveDirectoryLoginPage.Checked = ParametersDto.ShowActiveDirectoryLoginPage;
        ASPxCheckBoxshowRhNumberInsteadNumberOnReports.Checked = ParametersDto.ShowRhNumberInsteadNumberOnReports;
        ASPxCheckBoxemployeesOnlyEditWarningsCreatedByThem.Checked = ParametersDto.EmployeesOnlyEditWarningsCreatedByThem;
        ASPxCheckBoxonlyAppearWarningsCreatedAndSentToEmployee.Checked = ParametersDto.OnlyAppearWarningsCreatedAndSentToEmployee;

        ASPxCheckBoxtoleranceTimeDoesNotCountToEffectiveHours.Checked = ParametersDto.ToleranceTimeDoesNotCountToEffectiveHours;
        // DateOfNextProofOfLife is set through the date editor's Date property, unlike the time
        // editors above, which use DateTime.
        ASPxDateEditdateOfNextProofOfLife.Date = ParametersDto.DateOfNextProofOfLife;
        // The default domain name is shown as plain text.
        ASPxTextBoxdefaultDomainName.Text = ParametersDto.DefaultDomainName;

        ASPxCheckBoxShowBirthdayInformation.Checked = ParametersDto.ShowBirthdayInformation;

        ASPxCheckBoxshowEmployeesDepartmentInAllReports.Checked = ParametersDto.ShowEmployeesDepartmentInAllReports;
        ASPxCheckBoxallowMultipleTasksSimultaneously.Checked = ParametersDto.AllowMultipleTasksSimultaneously;

        // Single flags for material request options, vacation popups and related options, each on
        // its own line.
        ASPxCheckBoxrequiredMaterialRequestOptions.Checked = ParametersDto.RequiredMaterialRequestOptions;

        ASPxCheckBoxdefaultShowPopupsVacations.Checked = ParametersDto.DefaultShowPopupsVacations;

        // Day limit for justifying absences, copied as a number.
        ASPxSpinEditnumberDaysToJustifyAbsences.Value = ParametersDto.NumberDaysToJustifyAbsences;

        // FirstDayOfProcessingExtraHoursUntilAndAfterLimit is copied into its spin editor
        // unchanged.
        ASPxSpinEditfirstDayOfProcessingExtraHoursUntilAndAfterLimit.Value = ParametersDto.FirstDayOfProcessingExtraHoursUntilAndAfterLimit;

        ASPxCheckBoxhoursOnSaturdayCountDouble.Checked = ParametersDto.HoursOnSaturdayCountDouble;

        ASPxCheckBoxshowEmployeeNameOnWarningsOfDashboard.Checked = ParametersDto.ShowEmployeeNameOnWarningsOfDashboard;

        // Vacations
        ASPxSpinEditNumberDays.Value = ParametersDto.VacationsDays.ToString();
        // VacationsCode is shown in the editor named BreakStart. The line above passes
        // VacationsDays to a spin editor's Value as a string rather than as a number.
        ASPxTextBoxBreakStart.Text = ParametersDto.VacationsCode;
        ASPxCheckBoxDeleteDay.Checked = ParametersDto.DiscountVacationsIfWork;
        // The MarkVacations checkbox holds VacationsWithoutSchedule, and DeleteDay above holds
        // DiscountVacationsIfWork.
        ASPxCheckBoxMarkVacations.Checked = ParametersDto.VacationsWithoutSchedule;
        ASPxCheckBoxAllowEmployeesMark.Checked = ParametersDto.AllowEmployeesChangeBackVacations;
        ASPxCheckBoxDontAllowCancelApprovedVacations.Checked = ParametersDto.DontAllowCancelApprovedVacations;
        ASPxCheckBoxDifferentColorsWhenMovements.Checked = ParametersDto.VacationsDifferentColorsWhenMovements;
        ASPxCheckBoxAlertsWhenMovements.Checked = ParametersDto.VacationsAlertsWhenMovements;
        // Vacation colours use the same DBNull fallback and FromHtml swatch but skip the LightGrey
        // normalisation, so the Value is the stored string unchanged. Backgrounds fall back to
        // White and text to Yellow.
        strCor = Convert.IsDBNull(ParametersDto.VacationsBackColor) ? "White" : Convert.ToString(ParametersDto.VacationsBackColor);
        Acor = System.Drawing.ColorTranslator.FromHtml(strCor);
        ASPxComboBoxColorVacations.Value = strCor;
        ASPxComboBoxColorVacations.BackColor = Acor;
        strCor = Convert.IsDBNull(ParametersDto.VacationsTextColor) ? "Yellow" : Convert.ToString(ParametersDto.VacationsTextColor);
        Acor = System.Drawing.ColorTranslator.FromHtml(strCor);
        ASPxComboBoxTextColorVacations.BackColor = Acor;
        ASPxComboBoxTextColorVacations.Value = strCor;

        // A second colour pair applies to vacation days that have movements; it uses the same
        // fallbacks as the plain vacation colours.
        strCor = Convert.IsDBNull(ParametersDto.VacationsBackColorWhenMovements) ? "White" : Convert.ToString(ParametersDto.VacationsBackColorWhenMovements);
        Acor = System.Drawing.ColorTranslator.FromHtml(strCor);
        ASPxComboBoxColorVacationsWhenMovements.BackColor = Acor;
        ASPxComboBoxColorVacationsWhenMovements.Value = strCor;
        strCor = Convert.IsDBNull(ParametersDto.VacationsTextColorWhenMovements) ? "Yellow" : Convert.ToString(ParametersDto.VacationsTextColorWhenMovements);
        Acor = System.Drawing.ColorTranslator.FromHtml(strCor);
        ASPxComboBoxTextColorVacationsWhenMovements.BackColor = Acor;
        ASPxComboBoxTextColorVacationsWhenMovements.Value = strCor;

        // Called after the two-factor checkboxes and minutes editor have their stored values.
        EnableDisable2FA();

        // Three configuration lists are read from the database on every call and stored in page
        // properties. They are loaded before BindGridView at the end, so any grid bound there from
        // these properties uses the lists read during this call.
        VacationConfigurationList = Database.GetAllVacationConfigurationDto();

        VacationEnhancementRuleList = Database.GetAllVacationEnhancementRuleDto();

        HourPackageReasonConfigurationList = Database.GetAllHourPackageReasonConfigurationDto();

        // Start of the hour package section: the enable flag, then the days on which package hours
        // may be used.
        ASPxCheckBoxUsePackageHours.Checked = ParametersDto.UseHourPackage;

        // The stored value is tested with Contains for the codes "1" to "8", and code n
        // corresponds to list item n−1.
        var HourPackageDayToUse = ParametersDto.HourPackageDayToUse;

        // Cleared first because the checks below append to Text; without this, a second call would
        // repeat the captions.
        ASPxDropDownEdit1.Text = "";
        // The list box is inside the drop-down's template and is found by its ID.
        ASPxListBox listBox = (ASPxListBox)(ASPxDropDownEdit1.FindControl("listBox"));
        // If FindControl returns null, the whole selection step is skipped and the drop-down keeps
        // an empty text.
        if (listBox != null) {

            // Each check either selects an item and appends its caption plus ";" or clears the
            // item, so the text follows item order, not the order of codes in the stored value.
            // Example: a value containing "3" and "1" selects items 0 and 2 and gives
            // "caption0;caption2;".
            if (HourPackageDayToUse.Contains("1")) {
                // Items are addressed by position, so the list box must hold at least eight items;
                // fewer would throw at the first missing index.
                listBox.Items[0].Selected = true;
                ASPxDropDownEdit1.Text += listBox.Items[0].Text + ";";
            }
            else
                listBox.Items[0].Selected = false;

            if (HourPackageDayToUse.Contains("2")) {
                listBox.Items[1].Selected = true;
                ASPxDropDownEdit1.Text += listBox.Items[1].Text + ";";
            }
            else
                listBox.Items[1].Selected = false;

            if (HourPackageDayToUse.Contains("3")) {
                listBox.Items[2].Selected = true;
                ASPxDropDownEdit1.Text += listBox.Items[2].Text + ";";
            }
            else
                listBox.Items[2].Selected = false;

            if (HourPackageDayToUse.Contains("4")) {
                listBox.Items[3].Selected = true;
                ASPxDropDownEdit1.Text += listBox.Items[3].Text + ";";
            }
            else
                listBox.Items[3].Selected = false;

            if (HourPackageDayToUse.Contains("5")) {
                listBox.Items[4].Selected = true;
                ASPxDropDownEdit1.Text += listBox.Items[4].Text + ";";
            }
            else
                listBox.Items[4].Selected = false;

            if (HourPackageDayToUse.Contains("6")) {
                listBox.Items[5].Selected = true;
                ASPxDropDownEdit1.Text += listBox.Items[5].Text + ";";
            }
            else
                listBox.Items[5].Selected = false;

            if (HourPackageDayToUse.Contains("7")) {
                listBox.Items[6].Selected = true;
                ASPxDropDownEdit1.Text += listBox.Items[6].Text + ";";
            }
            else
                listBox.Items[6].Selected = false;

            // Code "8" is the last one checked, so no other code in the stored value selects
            // anything. If the value is a string, Contains matches substrings, so "18" selects
            // both item 0 and item 7.
            if (HourPackageDayToUse.Contains("8")) {
                listBox.Items[7].Selected = true;
                ASPxDropDownEdit1.Text += listBox.Items[7].Text + ";";
            }
            else
                listBox.Items[7].Selected = false;


        }

        // Negative-package days use the same scheme with their own drop-down, list box and stored
        // value. The text is cleared before the lookup, so it stays empty if the list box is not
        // found.
        ASPxDropDownEditDaysToUsePackageHoursNegative.Text = "";

        var HourPackageDayToUseNegative = ParametersDto.HourPackageDayToUseNegative;

        ASPxListBox listBoxDaysToUsePackageHoursNegative = (ASPxListBox)(ASPxDropDownEditDaysToUsePackageHoursNegative.FindControl("listBoxDaysToUsePackageHoursNegative"));
        if (listBoxDaysToUsePackageHoursNegative != null) {

            // Same mapping as before: code "1" selects item 0, up to code "8" for item 7, each
            // appending its caption with ";".
            if (HourPackageDayToUseNegative.Contains("1")) {
                listBoxDaysToUsePackageHoursNegative.Items[0].Selected = true;
                ASPxDropDownEditDaysToUsePackageHoursNegative.Text += listBoxDaysToUsePackageHoursNegative.Items[0].Text + ";";
            }
            else
                listBoxDaysToUsePackageHoursNegative.Items[0].Selected = false;

            if (HourPackageDayToUseNegative.Contains("2")) {
                listBoxDaysToUsePackageHoursNegative.Items[1].Selected = true;
                ASPxDropDownEditDaysToUsePackageHoursNegative.Text += listBoxDaysToUsePackageHoursNegative.Items[1].Text + ";";
            }
            else
                listBoxDaysToUsePackageHoursNegative.Items[1].Selected = false;

            if (HourPackageDayToUseNegative.Contains("3")) {
                listBoxDaysToUsePackageHoursNegative.Items[2].Selected = true;
                ASPxDropDownEditDaysToUsePackageHoursNegative.Text += listBoxDaysToUsePackageHoursNegative.Items[2].Text + ";";
            }
            else
                listBoxDaysToUsePackageHoursNegative.Items[2].Selected = false;

            if (HourPackageDayToUseNegative.Contains("4")) {
                listBoxDaysToUsePackageHoursNegative.Items[3].Selected = true;
                ASPxDropDownEditDaysToUsePackageHoursNegative.Text += listBoxDaysToUsePackageHoursNegative.Items[3].Text + ";";
            }
            else
                listBoxDaysToUsePackageHoursNegative.Items[3].Selected = false;

            if (HourPackageDayToUseNegative.Contains("5")) {
                listBoxDaysToUsePackageHoursNegative.Items[4].Selected = true;
                ASPxDropDownEditDaysToUsePackageHoursNegative.Text += listBoxDaysToUsePackageHoursNegative.Items[4].Text + ";";
            }
            else
                listBoxDaysToUsePackageHoursNegative.Items[4].Selected = false;

            if (HourPackageDayToUseNegative.Contains("6")) {
                listBoxDaysToUsePackageHoursNegative.Items[5].Selected = true;
                ASPxDropDownEditDaysToUsePackageHoursNegative.Text += listBoxDaysToUsePackageHoursNegative.Items[5].Text + ";";
            }
            else
                listBoxDaysToUsePackageHoursNegative.Items[5].Selected = false;

            if (HourPackageDayToUseNegative.Contains("7")) {
                listBoxDaysToUsePackageHoursNegative.Items[6].Selected = true;
                ASPxDropDownEditDaysToUsePackageHoursNegative.Text += listBoxDaysToUsePackageHoursNegative.Items[6].Text + ";";
            }
            else
                listBoxDaysToUsePackageHoursNegative.Items[6].Selected = false;

            if (HourPackageDayToUseNegative.Contains("8")) {
                listBoxDaysToUsePackageHoursNegative.Items[7].Selected = true;
                ASPxDropDownEditDaysToUsePackageHoursNegative.Text += listBoxDaysToUsePackageHoursNegative.Items[7].Text + ";";
            }
            else
                listBoxDaysToUsePackageHoursNegative.Items[7].Selected = false;


        }

        // Automatic use of package hours for absences and delays, then the Sunday options:
        // different value, full day, half day and fixed value.
        ASPxCheckBoxAutomaticallyUsePackageHoursAbsences.Checked = ParametersDto.HourPackageUseAutomaticallyAbsences;
        ASPxCheckBoxAutomaticallyUsePackageHoursDelays.Checked = ParametersDto.HourPackageUseAutomaticallyDelays;
        ASPxCheckBoxSundayDiferent.Checked = ParametersDto.HourPackageDifferentValueSunday;
        ASPxCheckBoxSundayFullDay.Checked = ParametersDto.HourPackageFullDaySunday;
        ASPxCheckBoxSundayHalfDay.Checked = ParametersDto.HourPackageHalfDaySunday;
        ASPxCheckBoxSundayFixedValue.Checked = ParametersDto.HourPackageFixedValueSunday;

        // Minute-based package limits, carry-over limits and the first-to-extra and
        // first-to-package values are written through Text using ToString().
        ASPxSpinEditSundayFixedValue.Text = ParametersDto.HourPackageFixedValueSundayMinutes.ToString();
        ASPxSpinEditHourPackageMinDayMinutes.Text = ParametersDto.HourPackageMinDayMinutes.ToString();
        ASPxSpinEditHourPackageMaxDayMinutes.Text = ParametersDto.HourPackageMaxDayMinutes.ToString();
        ASPxSpinEditHourPackageMaxMonthMinutes.Text = ParametersDto.HourPackageMaxMonthMinutes.ToString();
        ASPxSpinEditHourPackageMaxMonthPass.Text = ParametersDto.HourPackageMaxMonthPass.ToString();
        ASPxSpinEditHourPackageMaxQuarterPass.Text = ParametersDto.HourPackageMaxQuarterPass.ToString();
        ASPxCheckBoxHourPackageNotCountNightWork.Checked = ParametersDto.HourPackageNotCountNightWork;
        ASPxSpinEditHourPackageFirstToExtraHours.Text = ParametersDto.HourPackageFirstToExtraHours.ToString();
        ASPxSpinEditHourPackageFirstToPackageHours.Text = ParametersDto.HourPackageFirstToPackageHours.ToString();
        // HoursPackagePercent is also written as text.
        ASPxSpinEditHoursPackagePercent.Text = ParametersDto.HoursPackagePercent.ToString();

        // The rounding flag; the block size it uses is loaded just below.
        ASPxCheckBoxUseRoundValues.Checked = ParametersDto.HourPackageRoundValues;

        var roundMin = ParametersDto.HourPackageRoundValuesBlock;

        // Maps the stored rounding block in minutes to a combo position: 15 to 0, 30 to 1, 60 to
        // 2. Any other value, such as 45 or 0, matches no case and leaves SelectedIndex as it was.
        switch (roundMin) {
            case 15:
                ASPxComboBoxRoundMinutes.SelectedIndex = 0;
                break;
            case 30:
                ASPxComboBoxRoundMinutes.SelectedIndex = 1;
                break;
            case 60:
                ASPxComboBoxRoundMinutes.SelectedIndex = 2;
                break;
        }

        ASPxCheckBoxRoundLower.Checked = ParametersDto.HourPackageRoundLower;

        // Package flags for negative values, full-day holidays, automatic approval, rounding up,
        // discounting full-day absences, short effective work and showing extra hours.
        ASPxCheckBoxNegativeValues.Checked = ParametersDto.HoursPackageNegativeValues;
        ASPxCheckBoxHolidayFullDay.Checked = ParametersDto.HourPackageFullDayHoliday;
        ASPxCheckBoxAutomaticallyApproved.Checked = ParametersDto.HoursPackageAutomaticallyApproved;
        ASPxCheckBoxRoundHigher.Checked = ParametersDto.HourPackageRoundHigher;
        ASPxCheckBoxPermitDiscountFullDayOfAbsence.Checked = ParametersDto.HourPackagePermitDiscountFullDayOfAbsence;
        ASPxCheckBoxHourPackagePermitDiscountEffectiveWorkLessThanExpectedWork.Checked = ParametersDto.HourPackagePermitDiscountEffectiveWorkLessThanExpectedWork;
        ASPxCheckBoxShowExtraHours.Checked = ParametersDto.HourPackageShowExtraHours;

        // Negative-package limits come first, then the percentages for the first, second and third
        // hour and for Saturday, Sunday and holidays, all written as text.
        ASPxSpinEditHourPackageMaxDayMinutesNegative.Text = ParametersDto.HourPackageMaxDayMinutesNegative.ToString();
        ASPxSpinEditHourPackageMaxMonthMinutesNegative.Text = ParametersDto.HourPackageMaxMonthMinutesNegative.ToString();
        ASPxSpinEditHourPackageFirstHourPercentage.Text = ParametersDto.HourPackageFirstHourPercentage.ToString();
        ASPxSpinEditHourPackageSecondHourPercentage.Text = ParametersDto.HourPackageSecondHourPercentage.ToString();
        ASPxSpinEditHourPackageThirdHourPercentage.Text = ParametersDto.HourPackageThirdHourPercentage.ToString();
        ASPxSpinEditHourPackageSaturdayPercentage.Text = ParametersDto.HourPackageSaturdayPercentage.ToString();
        ASPxSpinEditHourPackageSundayPercentage.Text = ParametersDto.HourPackageSundayPercentage.ToString();
        ASPxSpinEditHourPackageHolidayPercentage.Text = ParametersDto.HourPackageHolidayPercentage.ToString();

        ASPxCheckBoxHourPackageOnlyUnroundedTimeOfExtraHoursCounts.Checked = ParametersDto.HourPackageOnlyUnroundedTimeOfExtraHoursCounts;

        // The minutes to accumulate for each extra hour, written as text. The day codes it applies
        // to are loaded just below.
        ASPxSpinEditHourPackageNumberOfMinutesToAccumulateForEachExtraHours.Text = ParametersDto.HourPackageNumberOfMinutesToAccumulateForEachExtraHours.ToString();

        // A third day-code drop-down with the same scheme: cleared first, codes "1" to "8" mapped
        // to items 0 to 7, skipped when its list box is not found.
        ASPxDropDownEditHourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours.Text = "";

        var HourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours = ParametersDto.HourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours;

        ASPxListBox listBoxHourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours = (ASPxListBox)(ASPxDropDownEditHourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours.FindControl("listBoxHourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours"));
        if (listBoxHourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours != null) {

            // Each code both sets the item's selection and, when present, appends the item's
            // caption with ";", as in the two drop-downs above.
            if (HourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours.Contains("1")) {
                listBoxHourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours.Items[0].Selected = true;
                ASPxDropDownEditHourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours.Text += listBoxHourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours.Items[0].Text + ";";
            }
            else
                listBoxHourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours.Items[0].Selected = false;

            if (HourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours.Contains("2")) {
                listBoxHourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours.Items[1].Selected = true;
                ASPxDropDownEditHourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours.Text += listBoxHourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours.Items[1].Text + ";";
            }
            else
                listBoxHourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours.Items[1].Selected = false;

            if (HourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours.Contains("3")) {
                listBoxHourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours.Items[2].Selected = true;
                ASPxDropDownEditHourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours.Text += listBoxHourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours.Items[2].Text + ";";
            }
            else
                listBoxHourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours.Items[2].Selected = false;

            if (HourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours.Contains("4")) {
                listBoxHourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours.Items[3].Selected = true;
                ASPxDropDownEditHourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours.Text += listBoxHourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours.Items[3].Text + ";";
            }
            else
                listBoxHourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours.Items[3].Selected = false;

            if (HourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours.Contains("5")) {
                listBoxHourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours.Items[4].Selected = true;
                ASPxDropDownEditHourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours.Text += listBoxHourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours.Items[4].Text + ";";
            }
            else
                listBoxHourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours.Items[4].Selected = false;

            if (HourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours.Contains("6")) {
                listBoxHourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours.Items[5].Selected = true;
                ASPxDropDownEditHourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours.Text += listBoxHourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours.Items[5].Text + ";";
            }
            else
                listBoxHourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours.Items[5].Selected = false;

            if (HourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours.Contains("7")) {
                listBoxHourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours.Items[6].Selected = true;
                ASPxDropDownEditHourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours.Text += listBoxHourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours.Items[6].Text + ";";
            }
            else
                listBoxHourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours.Items[6].Selected = false;

            if (HourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours.Contains("8")) {
                listBoxHourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours.Items[7].Selected = true;
                ASPxDropDownEditHourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours.Text += listBoxHourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours.Items[7].Text + ";";
            }
            else
                listBoxHourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours.Items[7].Selected = false;


        }

        // The employee justification flag, then the holiday fixed value and its minimum time
        // threshold, written as text.
        ASPxCheckBoxHourPackageNeedEmployeeJustification.Checked = ParametersDto.HourPackageNeedEmployeeJustification;
        ASPxSpinEditHourPackageHolidayFixedValue.Text = ParametersDto.HourPackageHolidayFixedValue.ToString();
        ASPxSpinEditHourPackageHolidayMinTimeToUseFixedValue.Text = ParametersDto.HourPackageHolidayMinTimeToUseFixedValue.ToString();

        ASPxCheckBoxhourPackageRoundUp.Checked = ParametersDto.HourPackageRoundUp;



        // Access-control settings: the day types that still allow access, the anti-passback flags,
        // and the flags for open buttons and names on the dashboard.
        ASPxCheckBoxAllowAccessOnAbsences.Checked = ParametersDto.AllowAccessOnAbsences;
        ASPxCheckBoxAllowAccessOnHolidays.Checked = ParametersDto.AllowAccessOnHolidays;
        ASPxCheckBoxAllowAccessOnVacations.Checked = ParametersDto.AllowAccessOnVacations;
        ASPxCheckBoxAntiPassbackEmployees.Checked = ParametersDto.AntiPassbackEmployees;
        ASPxCheckBoxIsAntiPassback.Checked = ParametersDto.AntiPassback;
        ASPxCheckBoxIsAntiPassbackReset.Checked = ParametersDto.AntiPassbackReset;
        ASPxCheckBoxIsOpenButtonsVisible.Checked = ParametersDto.OpenButtonsVisible;
        ASPxCheckBoxShowNameInDashboardEmployees.Checked = ParametersDto.ShowNameInDashboardEmployees;
        ASPxCheckBoxDoNotDiscountInSameSchedule.Checked = ParametersDto.DoNotDiscountInSameSchedule;
        // Numeric access settings: the capacity calculation window, the visitor intervals, visitor
        // access time and the dashboard people-count refresh in seconds.
        ASPxSpinEditNumberOfDaysToCalcCapacity.Value = ParametersDto.NumberOfDaysToCalcCapacity;
        ASPxSpinEditMinIntervalVisitors.Value = ParametersDto.MinIntervalVisitors;
        ASPxSpinEditMaxIntervalVisitors.Value = ParametersDto.MaxIntervalVisitors;
        ASPxSpinEditTimeToAllowVisitorAccessMovements.Value = ParametersDto.TimeToAllowVisitorAccessMovements;
        ASPxSpinEditTimeInSecondsToRefreshCountPeopleDashboard.Value = ParametersDto.TimeInSecondsToRefreshCountPeopleDashboard;
        // AntiPassbackTime and the entry and exit tolerances go into time editors as DateTime
        // values.
        ASPxTimeEditAntiPassbackTime.DateTime = ParametersDto.AntiPassbackTime;
        ASPxTimeEditToleranceEntry.DateTime = ParametersDto.ToleranceEntry;
        ASPxTimeEditToleranceOut.DateTime = ParametersDto.ToleranceOut;
        // Employee validation flags: enabled state, identity document date, aptitude exams and A1.
        ASPxCheckBoxValidateEmployeeEnable.Checked = ParametersDto.ValidateEmployeeEnable;
        ASPxCheckBoxValidateEmployeeIdentityTicketDate.Checked = ParametersDto.ValidateEmployeeIdentityTicketDate;
        ASPxCheckBoxValidateEmployeeAptitudeExams.Checked = ParametersDto.ValidateEmployeeAptitudeExams;
        ASPxCheckBoxValidateEmployeeA1.Checked = ParametersDto.ValidateEmployeeA1;


        // Runs after every checkbox has its stored value, so whatever it derives from the
        // checkboxes reflects the loaded settings.
        UpdateCheckBoxsState();
        // The last step, run after the three lists were loaded from Database above.
        BindGridView();
    }

}
