/*
 * Sets the display text of the parameters settings page: breadcrumb, active menu entries, two
 * grids, buttons, page header, eleven tab captions and the labels, checkboxes and editors on each
 * tab. Nearly every string comes from a Resources.Localization.Resx property, so the page shows
 * whatever those properties yield when the method runs. A few captions are fixed literals or
 * literals joined to a resource string, and those parts read the same in every culture. The
 * method's own statements assign only Text and ToolTip, plus three helper calls, so they never
 * change a checkbox state or an editor value. The regions run in source order with no branching.
 */
using DataLayer;
using DevExpress.Web;
using DevExpress.Web.Data;
using System;
using System.Data.SqlClient;
using System.Net.Mail;
using System.Web;
using time.track.logic;
using time.track.utils;
using Resources = time.track.resources.Resources;



public partial class Configuration : BasePageExtended
{
    /// <summary>
    /// Runs straight through with no conditions or early return. A failure on one assignment stops
    /// the method there, and every later caption keeps the text it had before the call. Nothing is
    /// returned or stored apart from the control properties it sets, so calling it twice gives the
    /// same captions, as long as the resource strings have not changed between the calls.
    /// </summary>
    private void loadLanguageResources() {


        #region Breadcrumb Text
        // The two resource strings are passed in the same Settings-then-Parameters order as the
        // menu keys below. The page header further down reads the same Parameters property, so
        // both show the same text.
        UpdateBreadcrumbText(Resources.Localization.Resx.Settings, Resources.Localization.Resx.Parameters);
        #endregion

        #region Active Menu Items
        // These two arguments are plain literals, not resource strings, so they are identical in
        // every culture and are not affected by the localization that the rest of this method
        // applies.
        SetActiveMenuItems("ParentSettings", "Parameters");
        #endregion

        #region Grid Configuration
        // Both grids go through the same helper, so their grid texts are set in one shared way. A
        // grid added to the page gets no grid texts from this method unless it is also passed
        // here.
        ConfigureGridResources(ASPxGridView1);
        ConfigureGridResources(ASPxGridViewReasons);
        #endregion

        #region Buttons
        // Buttons are captioned in three places in this method: ButtonSave here, ButtonBack in the
        // data analysis block and ASPxButtonTestSendEmail in the mobile block. Check all three
        // when changing button wording.
        ButtonSave.Text = Resources.Localization.Resx.Save;
        #endregion

        #region Page Header
        // Reads the same Parameters resource as the second breadcrumb argument, so the heading and
        // the breadcrumb change together when that string changes.
        PageHeaderLabel.Text = Resources.Localization.Resx.Parameters;
        #endregion

        #region Tab Pages
        // Tab captions are assigned by index, not by tab name. Pages 0 through 10 must exist in
        // this order on ASPxPageControl1. If a tab is inserted or moved, every caption from that
        // position onward lands on a different tab.
        ASPxPageControl1.TabPages[0].Text = Resources.Localization.Resx.CompanyData;
        ASPxPageControl1.TabPages[1].Text = Resources.Localization.Resx.DataAnalysis;
        ASPxPageControl1.TabPages[2].Text = Resources.Localization.Resx.ExtraHours;
        ASPxPageControl1.TabPages[3].Text = Resources.Localization.Resx.PackageHours;
        ASPxPageControl1.TabPages[4].Text = Resources.Localization.Resx.AbsencesDelays;
        ASPxPageControl1.TabPages[5].Text = Resources.Localization.Resx.Vacations;
        ASPxPageControl1.TabPages[6].Text = Resources.Localization.Resx.EmailConfig;
        // Only the first part is localized and the suffix is a fixed literal. With Mobile reading
        // "Mobile", the tab shows "Mobile / App Mobile". With another culture, only the part
        // before the slash changes.
        ASPxPageControl1.TabPages[7].Text = Resources.Localization.Resx.Mobile + " / App Mobile";
        ASPxPageControl1.TabPages[8].Text = Resources.Localization.Resx.Approvals;
        ASPxPageControl1.TabPages[9].Text = Resources.Localization.Resx.OthersM;
        // A literal, so this tab caption does not vary with culture, unlike tabs 0 through 9
        // above, which all read resource properties.
        ASPxPageControl1.TabPages[10].Text = "Portal";
        #endregion

        #region Company Data Tab
        // Every company data label gets its colon from the code, not from the resource string. The
        // colon therefore appears in every culture. If a resource property yielded null, C# string
        // concatenation would treat it as empty and the label would show just ":".
        ASPxLabelCompanyName.Text = Resources.Localization.Resx.CompanyName + ":";
        ASPxLabelPostalCode.Text = Resources.Localization.Resx.PostalCode + ":";
        ASPxLabelEmail.Text = Resources.Localization.Resx.CompanyEmail + ":";
        // The label named for NIF takes its text from the Tin resource, so search by the control
        // name, not the resource key, when tracing this caption.
        ASPxLabelNIF.Text = Resources.Localization.Resx.Tin + ":";
        ASPxLabelCity.Text = Resources.Localization.Resx.City + ":";
        ASPxLabelPhone.Text = Resources.Localization.Resx.Phone + ":";
        ASPxLabelAddress.Text = Resources.Localization.Resx.Address + ":";
        ASPxLabelCountry.Text = Resources.Localization.Resx.Country + ":";
        ASPxLabelFax.Text = Resources.Localization.Resx.Fax + ":";
        #endregion

        #region Data Analysis Tab
        // The back button is captioned in this block, next to the logo label, and not in the
        // Buttons region above.
        ButtonBack.Text = Resources.Localization.Resx.Return;
        // Concatenates two resource strings with a space, then a literal size hint and a colon.
        // With Logo as "Logo" and Resolution as "Resolution", the result is "Logo Resolution(225px
        // x 75px):". There is no space before the parenthesis, and the pixel sizes do not change
        // with culture.
        ASPxLabelLogo.Text = Resources.Localization.Resx.Logo + " " + Resources.Localization.Resx.Resolution + "(225px x 75px):";

        // Checkbox configurations
        ASPxCheckBoxAutomaticOutOnDayEnd.Text = Resources.Localization.Resx.CheckOutAutomatically;
        // Each option checkbox here takes its caption from one key and its tooltip from the same
        // key with "Info" appended. Most of this method follows that pattern, so a new option of
        // this kind normally needs two resource entries.
        ASPxCheckBoxAutomaticOutOnDayEnd.ToolTip = Resources.Localization.Resx.CheckOutAutomaticallyInfo;
        ASPxCheckBoxAutoAnaliseMovs.Text = Resources.Localization.Resx.AutomaticAnalysisOfMovements;
        ASPxCheckBoxAutoAnaliseMovs.ToolTip = Resources.Localization.Resx.AutomaticAnalysisOfMovementsInfo;
        ASPxCheckBoxAutomaticRecalc.Text = Resources.Localization.Resx.AutomaticRecalculationOfTheData;
        ASPxCheckBoxAutomaticRecalc.ToolTip = Resources.Localization.Resx.AutomaticRecalculationOfTheDataInfo;
        ASPxCheckBoxMovsOnInit.Text = Resources.Localization.Resx.CheckingMovementsInStart;
        ASPxCheckBoxMovsOnInit.ToolTip = Resources.Localization.Resx.CheckingMovementsInStartInfo;

        // Label and input configurations
        ASPxLabelTimeToCheckOnStart.Text = Resources.Localization.Resx.CheckAtStartDays + ":";
        // For numeric inputs the caption goes on the label, which gets a colon, and the help text
        // goes on the matching spin edit. The tooltip therefore appears when hovering the editor,
        // not its caption.
        ASPxSpinEditTimeToCheckOnStart.ToolTip = Resources.Localization.Resx.CheckAtStartDaysInfo;
        ASPxLabelTimeBetweenMovs.Text = Resources.Localization.Resx.MovementsMinimalTimeMinutes + ":";
        ASPxSpinEditTimeBetweenMovs.ToolTip = Resources.Localization.Resx.MovementsMinimalTimeMinutesInfo;
        // Same label-and-editor split as the line above. The label reads the
        // TimeForAccessMovimentsClassification key and its spin edit reads the Info variant of
        // that key.
        ASPxLabelTimeBetweenAccessMovs.Text = Resources.Localization.Resx.TimeForAccessMovimentsClassification + ":";
        ASPxSpinEditTimeBetweenAccessMovs.ToolTip = Resources.Localization.Resx.TimeForAccessMovimentsClassificationInfo;
        ASPxLabelTimeIgnoreTaskMovs.Text = Resources.Localization.Resx.TimeSkipTasksMovements + ":";
        ASPxSpinEditTimeIgnoreTaskMovs.ToolTip = Resources.Localization.Resx.TimeSkipTasksMovementsInfo;
        // Four more option checkboxes follow, each with the Text-plus-Info key pair, covering
        // access movements, task closing, future-dated movements and movement seconds.
        ASPxCheckBoxAccessTimeMovimentWithWorkCode.Text = Resources.Localization.Resx.AccessMovementsAttendanceClassifiedAccordingLaborCodes;
        ASPxCheckBoxAccessTimeMovimentWithWorkCode.ToolTip = Resources.Localization.Resx.AccessMovementsAttendanceClassifiedAccordingLaborCodesInfo;
        ASPxCheckBoxAutomaticCloseTask.Text = Resources.Localization.Resx.FinishTasksWithAttendanceMovements;
        ASPxCheckBoxAutomaticCloseTask.ToolTip = Resources.Localization.Resx.FinishTasksWithAttendanceMovementsInfo;
        ASPxCheckBoxIgnoreMovimentsDateGreaterThanToday.Text = Resources.Localization.Resx.IgnoreTerminalsMovementsWithDateHigherThanToday;
        ASPxCheckBoxIgnoreMovimentsDateGreaterThanToday.ToolTip = Resources.Localization.Resx.IgnoreTerminalsMovementsWithDateHigherThanTodayInfo;
        ASPxCheckBoxIgnoreSecondsOfMovements.Text = Resources.Localization.Resx.IgnoreSecondsOfMovements;
        ASPxCheckBoxIgnoreSecondsOfMovements.ToolTip = Resources.Localization.Resx.IgnoreSecondsOfMovementsInfo;
        #endregion

        #region Extra Hours Tab
        // Every option in the extra hours block uses the Text-plus-Info key pair. The numeric
        // limits further down split caption and tooltip between a label and an editor.
        ASPxCheckBoxWorkHoursOnlyInScheduleTime.Text = Resources.Localization.Resx.WorkHoursOvertimeRecordedInPeriodTime;
        ASPxCheckBoxWorkHoursOnlyInScheduleTime.ToolTip = Resources.Localization.Resx.WorkHoursOvertimeRecordedInPeriodTimeInfo;
        ASPxCheckBoxExtraHoursDiscountTolerancePeriod.Text = Resources.Localization.Resx.DefinedPeriodInTimeOfToleranceDoesNotAccountForOvertime;
        ASPxCheckBoxExtraHoursDiscountTolerancePeriod.ToolTip = Resources.Localization.Resx.DefinedPeriodInTimeOfToleranceDoesNotAccountForOvertimeInfo;
        ASPxCheckBoxIgnoreExtraHours.Text = Resources.Localization.Resx.IgnoreExtraHours;
        ASPxCheckBoxIgnoreExtraHours.ToolTip = Resources.Localization.Resx.IgnoreExtraHoursInfo;
        ASPxCheckBoxHiddeExtraHours.Text = Resources.Localization.Resx.HideExtraHoursOnDaysWithDefinedScale;
        ASPxCheckBoxHiddeExtraHours.ToolTip = Resources.Localization.Resx.HideExtraHoursOnDaysWithDefinedScaleInfo;
        ASPxCheckBoxExtraTime3030.Text = Resources.Localization.Resx.OvertimeWithFixedValueSetValueBelow;
        ASPxCheckBoxExtraTime3030.ToolTip = Resources.Localization.Resx.OvertimeWithFixedValueSetValueBelowInfo;
        ASPxCheckBoxRoundParamExtraHours.Text = Resources.Localization.Resx.RoundParameterizedOvertime;
        ASPxCheckBoxRoundParamExtraHours.ToolTip = Resources.Localization.Resx.RoundParameterizedOvertimeInfo;
        // The minimum-time caption goes on the label and its tooltip on
        // ASPxSpinEditMinTimeForExtraHours, following the label-and-editor split.
        ASPxLabelMinTimeForExtraHours.Text = Resources.Localization.Resx.TimeExtraTime + ":";
        ASPxSpinEditMinTimeForExtraHours.ToolTip = Resources.Localization.Resx.TimeExtraTimeInfo;
        ASPxCheckBoxDiscountOneHourDinnerAfter20h.Text = Resources.Localization.Resx.DiscountingOneHourDinner;
        ASPxCheckBoxDiscountOneHourDinnerAfter20h.ToolTip = Resources.Localization.Resx.DiscountingOneHourDinnerInfo;
        // The night overtime start and end labels get captions only. No tooltip is set for their
        // editors here, unlike the limit labels that follow.
        ASPxLabelStartNightExtraHours.Text = Resources.Localization.Resx.StartOfNightOvertime + ":";
        ASPxLabelEndNightExtraHours.Text = Resources.Localization.Resx.EndOfNightOvertime + ":";
        // Five label-and-editor pairs follow: working days, non-working days, week, month and
        // year. Each label gets a colon, and each spin edit gets the Info tooltip of the same key.
        ASPxLabelMaxExtraHoursWorkDays.Text = Resources.Localization.Resx.MaximumExtraHoursWorkingDays + ":";
        ASPxSpinEditMaxExtraHoursWorkDays.ToolTip = Resources.Localization.Resx.MaximumExtraHoursWorkingDaysInfo;
        ASPxLabelMaxExtraHoursNotWorkDays.Text = Resources.Localization.Resx.MaximumExtraHoursNotWorkingDays + ":";
        ASPxSpinEditMaxExtraHoursNotWorkDays.ToolTip = Resources.Localization.Resx.MaximumExtraHoursNotWorkingDaysInfo;
        ASPxLabelMaxExtraHoursWeek.Text = Resources.Localization.Resx.MaximumExtraHoursPerWeek + ":";
        ASPxSpinEditMaxExtraHoursWeek.ToolTip = Resources.Localization.Resx.MaximumExtraHoursPerWeekInfo;
        ASPxLabelMaxExtraHoursMonth.Text = Resources.Localization.Resx.MaximumExtraHoursPerMonth + ":";
        ASPxSpinEditMaxExtraHoursMonth.ToolTip = Resources.Localization.Resx.MaximumExtraHoursPerMonthInfo;
        ASPxLabelMaxExtraHoursYear.Text = Resources.Localization.Resx.MaximumExtraHoursPerYear + ":";
        ASPxSpinEditMaxExtraHoursYear.ToolTip = Resources.Localization.Resx.MaximumExtraHoursPerYearInfo;
        ASPxLabelDoNotCountExtraHoursBefore.Text = Resources.Localization.Resx.NotCountingExtraHoursBefore + ":";
        // This tooltip goes on a time editor rather than a spin edit, so the before-time limit
        // uses a different editor from the other extra hours limits.
        ASPxTimeEditDoNotCountExtraHoursBefore.ToolTip = Resources.Localization.Resx.NotCountingExtraHoursBeforeInfo;
        // The Sunday full-time rule closes the extra hours block with another Text-plus-Info
        // checkbox pair.
        ASPxCheckBoxExtraHoursSundayFullTime.Text = Resources.Localization.Resx.SundayWorkGoesAllForExtraHoursEvenWithSchedule;
        ASPxCheckBoxExtraHoursSundayFullTime.ToolTip = Resources.Localization.Resx.SundayWorkGoesAllForExtraHoursEvenWithScheduleInfo;
        #endregion

        #region Package Hours Tab
        // This block sets a single option. Most package hours captions are set in the Package
        // Hours Configuration region near the end of the method.
        ASPxCheckBoxDiscountAbsencesFromExpectedHours.Text = Resources.Localization.Resx.DiscountingAbsentFromExpectedHours;
        ASPxCheckBoxDiscountAbsencesFromExpectedHours.ToolTip = Resources.Localization.Resx.DiscountingAbsentFromExpectedHoursInfo;
        #endregion

        #region Absences Delays Tab
        // Four checkboxes in a row control when an absence is added: incomplete work, late entry
        // or early exit, breaks and a missed fixed schedule. Each uses the Text-plus-Info pair.
        ASPxCheckBoxAbsenceInNotFullWork.Text = Resources.Localization.Resx.AddAbsenceIfEmployeeDoesNotWorkFullTime;
        ASPxCheckBoxAbsenceInNotFullWork.ToolTip = Resources.Localization.Resx.AddAbsenceIfEmployeeDoesNotWorkFullTimeInfo;
        ASPxCheckBoxFaultInCaseOfLateEntryOrEarlyExit.Text = Resources.Localization.Resx.AddAbsenceInCaseOfDelayOrEarlyDeparture;
        ASPxCheckBoxFaultInCaseOfLateEntryOrEarlyExit.ToolTip = Resources.Localization.Resx.AddAbsenceInCaseOfDelayOrEarlyDepartureInfo;
        ASPxCheckBoxFaultInCaseOfLateEntryOrEarlyExitBreaks.Text = Resources.Localization.Resx.AddAbsenceInCaseOfDelayOrEarlyExitInBreaks;
        ASPxCheckBoxFaultInCaseOfLateEntryOrEarlyExitBreaks.ToolTip = Resources.Localization.Resx.AddAbsenceInCaseOfDelayOrEarlyExitInBreaksInfo;
        ASPxCheckBoxFaultInCaseOfMissingFixedSchedule.Text = Resources.Localization.Resx.AddAbsenceIfEmployeeDoesNotMeetFixedSchedule;
        ASPxCheckBoxFaultInCaseOfMissingFixedSchedule.ToolTip = Resources.Localization.Resx.AddAbsenceIfEmployeeDoesNotMeetFixedScheduleInfo;
        // Late-time handling: always discounting lateness, counting tolerance toward delays and
        // counting break time toward delays. Each option has a caption and a tooltip.
        ASPxCheckBoxAlwaysDiscountLateTime.Text = Resources.Localization.Resx.AlwaysRemoveTheBackwardnessOfTheWorkingHours;
        ASPxCheckBoxAlwaysDiscountLateTime.ToolTip = Resources.Localization.Resx.AlwaysRemoveTheBackwardnessOfTheWorkingHoursInfo;
        ASPxCheckBoxToleranceCountToLateEntry.Text = Resources.Localization.Resx.CountToleranceInTheAbsenceOfDelay;
        ASPxCheckBoxToleranceCountToLateEntry.ToolTip = Resources.Localization.Resx.CountToleranceInTheAbsenceOfDelayInfo;
        ASPxCheckBoxBreakCountToLateTime.Text = Resources.Localization.Resx.CountBreakTimesInDelays;
        ASPxCheckBoxBreakCountToLateTime.ToolTip = Resources.Localization.Resx.CountBreakTimesInDelaysInfo;
        // The monthly delay limit follows the label-and-editor split. The colon goes on
        // ASPxLabelMaxLate and the tooltip on ASPxSpinEditMaxLate.
        ASPxLabelMaxLate.Text = Resources.Localization.Resx.DelayLimitPerMonthMin + ":";
        ASPxSpinEditMaxLate.ToolTip = Resources.Localization.Resx.DelayLimitPerMonthMinInfo;
        ASPxCheckBoxAbsenceInNotApprove.Text = Resources.Localization.Resx.AddAbsenceIfUnapprovedAbsences;
        ASPxCheckBoxAbsenceInNotApprove.ToolTip = Resources.Localization.Resx.AddAbsenceIfUnapprovedAbsencesInfo;
        #endregion

        #region Data Configuration
        // IP Server Configuration
        ASPxLabelIpServer.Text = Resources.Localization.Resx.IpServer + ":";
        // The port label gets a caption only. The server address help is attached to the IP text
        // box below, and the port editor gets no tooltip from this method.
        ASPxLabelServerPort.Text = Resources.Localization.Resx.PortServer + ":";
        ASPxTextBoxIpServer.ToolTip = Resources.Localization.Resx.IpServerInfo;

        // Display Options
        ASPxCheckBoxAllDaysInReports.Text = Resources.Localization.Resx.PresentEveryDayInReports;
        ASPxCheckBoxAllDaysInReports.ToolTip = Resources.Localization.Resx.PresentEveryDayInReportsInfo;
        ASPxCheckBoxShowAbsencesColor.Text = Resources.Localization.Resx.PresentReportsWithColorsOfAbsences;
        ASPxCheckBoxShowAbsencesColor.ToolTip = Resources.Localization.Resx.PresentReportsWithColorsOfAbsencesInfo;
        // Some control names here and below start with a lowercase letter after the ASPxCheckBox
        // prefix. C# identifiers are case-sensitive, so these names must be written exactly as
        // they are.
        ASPxCheckBoxshowBlankSpacesInOddMovements.Text = Resources.Localization.Resx.ShowBlankSpacesInOddMovements;
        ASPxCheckBoxshowBlankSpacesInOddMovements.ToolTip = Resources.Localization.Resx.ShowBlankSpacesInOddMovementsInfo;
        ASPxCheckBoxIgnoreHolidays.Text = Resources.Localization.Resx.TheHolidaysAreIgnored;
        ASPxCheckBoxIgnoreHolidays.ToolTip = Resources.Localization.Resx.TheHolidaysAreIgnoredInfo;
        // The last of five display options, all with the Text-plus-Info pair, that affect what
        // reports and screens present.
        ASPxCheckBoxFullEffectiveHours.Text = Resources.Localization.Resx.ShowInEffectiveHoursAllWorkTime;
        ASPxCheckBoxFullEffectiveHours.ToolTip = Resources.Localization.Resx.ShowInEffectiveHoursAllWorkTimeInfo;

        // Time and Schedule Configuration
        ASPxLabelGmtTime.Text = Resources.Localization.Resx.TimeZone + ":";
        // The time zone help goes on the combo box, not on its label, following the same split as
        // the spin edits.
        ASPxComboBoxGmtTime.ToolTip = Resources.Localization.Resx.TimeZoneInfo;
        ASPxLabelDefaultSchedule.Text = Resources.Localization.Resx.DefaultScale + ":";
        // The default schedule combo box reads the DefaultScale resources, so the resource key and
        // the control name use different wording.
        ASPxComboBoxDefaultSchedule.ToolTip = Resources.Localization.Resx.DefaultScaleInfo;
        // The zone requirement for accepting movements is captioned in this block, next to the
        // time zone and default schedule controls.
        ASPxCheckBoxNeedToBeInZoneForMovimentsBeAccepted.Text = Resources.Localization.Resx.NeedToBeInZoneForMovimentsBeAccepted;
        ASPxCheckBoxNeedToBeInZoneForMovimentsBeAccepted.ToolTip = Resources.Localization.Resx.NeedToBeInZoneForMovimentsBeAcceptedInfo;
        #endregion

        #region Approvals Tab
        // Level-based Approvals
        ASPxCheckBoxApprovalByLevels.Text = Resources.Localization.Resx.ApprovalLevels;
        // Level-based approval has one general toggle and three per-type toggles here, for
        // vacations, absences and movements. The extra hours level toggle is captioned separately
        // in the additional options block.
        ASPxCheckBoxApprovalByLevels.ToolTip = Resources.Localization.Resx.ApprovalLevelsInfo;
        ASPxCheckBoxApprovalByLevelsVacations.Text = Resources.Localization.Resx.ApprovalLevelsVacations;
        ASPxCheckBoxApprovalByLevelsVacations.ToolTip = Resources.Localization.Resx.ApprovalLevelsVacationsInfo;
        ASPxCheckBoxApprovalByLevelsAbsences.Text = Resources.Localization.Resx.ApprovalLevelsAbsences;
        ASPxCheckBoxApprovalByLevelsAbsences.ToolTip = Resources.Localization.Resx.ApprovalLevelsAbsencesInfo;
        ASPxCheckBoxApprovalByLevelsMoviments.Text = Resources.Localization.Resx.ApprovalLevelsMoviments;
        ASPxCheckBoxApprovalByLevelsMoviments.ToolTip = Resources.Localization.Resx.ApprovalLevelsMovimentsInfo;

        // Level Approval Settings
        ASPxCheckBoxApprovalLevelUp.Text = Resources.Localization.Resx.ApprovalLevelsIfNoChange;
        ASPxCheckBoxApprovalLevelUp.ToolTip = Resources.Localization.Resx.ApprovalLevelsIfNoChangeInfo;
        ASPxLabelNumberDaysToLevelUpApproval.Text = Resources.Localization.Resx.NumberDaysToLevelUpApproval + ":";
        // The required-number checkbox has a tooltip, while the count label that follows gets a
        // caption only.
        ASPxCheckBoxRequiredNumberOfApprovals.Text = Resources.Localization.Resx.RequiredNumberOfUpperApprovals;
        ASPxCheckBoxRequiredNumberOfApprovals.ToolTip = Resources.Localization.Resx.RequiredNumberOfUpperApprovalsInfo;
        ASPxLabelNumberRequiredApprovals.Text = Resources.Localization.Resx.NumerRequiredApprovals + ":";

        // Required Approval Settings
        ASPxCheckBoxApprovalVacationsRequired.Text = Resources.Localization.Resx.RequiredApprovalVacation;
        ASPxCheckBoxApprovalVacationsRequired.ToolTip = Resources.Localization.Resx.RequiredApprovalVacationInfo;
        ASPxCheckBoxApprovalAbsencesRequired.Text = Resources.Localization.Resx.RequiredApprovalOfAbsences;
        ASPxCheckBoxApprovalAbsencesRequired.ToolTip = Resources.Localization.Resx.RequiredApprovalOfAbsencesInfo;
        ASPxCheckBoxApprovalMovimentsRequired.Text = Resources.Localization.Resx.RequiredApprovalMovements;
        ASPxCheckBoxApprovalMovimentsRequired.ToolTip = Resources.Localization.Resx.RequiredApprovalMovementsInfo;
        ASPxCheckBoxApprovalExtraHoursRequired.Text = Resources.Localization.Resx.RequiredApprovalExtraHours;
        ASPxCheckBoxApprovalExtraHoursRequired.ToolTip = Resources.Localization.Resx.RequiredApprovalExtraHoursInfo;
        ASPxCheckBoxApprovalNewEmployeesRequired.Text = Resources.Localization.Resx.RequiredApprovalForCreationOfNewEmployees;
        ASPxCheckBoxApprovalNewEmployeesRequired.ToolTip = Resources.Localization.Resx.RequiredApprovalForCreationOfNewEmployeesInfo;
        ASPxCheckBoxApprovalEditEmployeesRequired.Text = Resources.Localization.Resx.RequiredApprovalForEditionOfEmployees;
        ASPxCheckBoxApprovalEditEmployeesRequired.ToolTip = Resources.Localization.Resx.RequiredApprovalForEditionOfEmployeesInfo;
        ASPxCheckBoxApprovalDeleteEmployeesRequired.Text = Resources.Localization.Resx.RequiredApprovalForDisposalOfEmployees;
        ASPxCheckBoxApprovalDeleteEmployeesRequired.ToolTip = Resources.Localization.Resx.RequiredApprovalForDisposalOfEmployeesInfo;
        // Three more approval options follow, again with caption and tooltip pairs: administrator
        // approval, automatic approval of application faults and classification of time movements
        // by work code.
        ASPxCheckBoxNeedApprovedBySuperior.Text = Resources.Localization.Resx.AlwaysNeededApprovalFromAdministrators;
        ASPxCheckBoxNeedApprovedBySuperior.ToolTip = Resources.Localization.Resx.AlwaysNeededApprovalFromAdministratorsInfo;
        ASPxCheckBoxAutomaticApproveSystemFaults.Text = Resources.Localization.Resx.ApplicationFaultsAutomaticallyApproved;
        ASPxCheckBoxAutomaticApproveSystemFaults.ToolTip = Resources.Localization.Resx.ApplicationFaultsAutomaticallyApprovedInfo;
        ASPxCheckBoxMovimentsAssiduity.Text = Resources.Localization.Resx.TimeMovementsClassifiedWithWorkCode;
        ASPxCheckBoxMovimentsAssiduity.ToolTip = Resources.Localization.Resx.TimeMovementsClassifiedWithWorkCodeInfo;
        #endregion

        #region Vacations Tab
        // Description and Vacation Settings
        ASPxLabelDescription.Text = Resources.Localization.Resx.DescriptionToAppearInDaysWithoutSchedule + ":";
        ASPxCheckBoxApprovalOlderVacationsRequired.Text = Resources.Localization.Resx.ApprovalOlderVacationsRequired;
        ASPxCheckBoxApprovalOlderVacationsRequired.ToolTip = Resources.Localization.Resx.ApprovalOlderVacationsRequiredInfo;
        ASPxCheckBoxRequiredApprovalMovementsOutsideSchedule.Text = Resources.Localization.Resx.RequiredApprovalOfMovementsOutsideWorkingHours;
        // This tooltip does not follow the Text-plus-Info key pattern and reads a separate,
        // sentence-length resource key. Changing the caption key alone leaves this tooltip
        // unchanged.
        ASPxCheckBoxRequiredApprovalMovementsOutsideSchedule.ToolTip = Resources.Localization.Resx.WithThisOptionActiveAllMovementsMadeOutsideTheWorkingPeriodWillHaveToBeApproved;
        #endregion

        #region General Configuration Tab
        // General Settings
        ASPxCheckBoxLoginAD.Text = Resources.Localization.Resx.loginAD;
        // Three general toggles, for directory login, cloud sending and monitor use, each set from
        // a caption key and its Info tooltip key.
        ASPxCheckBoxLoginAD.ToolTip = Resources.Localization.Resx.loginADInfo;
        ASPxCheckBoxSendToCloud.Text = Resources.Localization.Resx.sendToCloud;
        ASPxCheckBoxSendToCloud.ToolTip = Resources.Localization.Resx.sendToCloudInfo;
        ASPxCheckBoxUseMonitor.Text = Resources.Localization.Resx.useMonitor;
        ASPxCheckBoxUseMonitor.ToolTip = Resources.Localization.Resx.useMonitorInfo;

        // Movement Settings
        ASPxCheckBoxMovimentApplication.Text = Resources.Localization.Resx.MovimentsDashboardShowOnlyLastMov;
        ASPxCheckBoxMovimentApplication.ToolTip = Resources.Localization.Resx.MovimentsDashboardShowOnlyLastMovInfo;
        // Dashboard and period settings use the label-and-editor split. Each of the three labels
        // gets a colon and its spin edit gets the Info tooltip.
        ASPxLabelDaysMov.Text = Resources.Localization.Resx.MovimentsDashBoardNumberDays + ":";
        ASPxSpinEditDaysMov.ToolTip = Resources.Localization.Resx.MovimentsDashBoardNumberDaysInfo;
        ASPxLabelFirstDay.Text = Resources.Localization.Resx.StartDayOfPeriod + ":";
        ASPxSpinEditFirstDay.ToolTip = Resources.Localization.Resx.StartDayOfPeriodInfo;
        ASPxLabelNumberDaysToPass.Text = Resources.Localization.Resx.NumberOfDaysToChangePeriod + ":";
        ASPxSpinEditNumberDaysToPass.ToolTip = Resources.Localization.Resx.NumberOfDaysToChangePeriodInfo;

        // Email Server Configuration
        ASPxLabelSendServerEmails.Text = Resources.Localization.Resx.SmtpServer + ":";
        ASPxLabelPortSend.Text = Resources.Localization.Resx.SmtpPort + ":";
        ASPxCheckBoxUseSmtp.Text = Resources.Localization.Resx.UseReplay;
        ASPxCheckBoxUseSmtp.ToolTip = Resources.Localization.Resx.UseReplayInfo;
        ASPxCheckBoxSendEmailsHtml.Text = Resources.Localization.Resx.SendEmailsHtml;
        ASPxCheckBoxSendEmailsHtml.ToolTip = Resources.Localization.Resx.SendEmailsHtmlInfo;
        // The SSL checkbox gets a caption only. It is the one SMTP checkbox in this block without
        // a tooltip.
        ASPxCheckBoxSslSend.Text = Resources.Localization.Resx.SmtpSsl;
        ASPxCheckBoxSendCredentials.Text = Resources.Localization.Resx.SmtpUseCredentials;
        ASPxCheckBoxSendCredentials.ToolTip = Resources.Localization.Resx.SmtpUseCredentialsInfo;
        // Login, password, timeout, sender address and sender name are caption-only labels with
        // colons. Their editors get no tooltip from this method.
        ASPxLabelLoginSend.Text = Resources.Localization.Resx.SmtpLogin + ":";
        ASPxLabelPassword.Text = Resources.Localization.Resx.SmtpPassword + ":";
        ASPxLabelTimeSend.Text = Resources.Localization.Resx.SmtpTimeout + ":";
        ASPxLabelEmailSend.Text = Resources.Localization.Resx.SmtpEmail + ":";
        ASPxLabelNameSend.Text = Resources.Localization.Resx.SmtpName + ":";

        // Two-Factor Authentication
        ASPxCheckBoxNeedTwoFactors.Text = Resources.Localization.Resx.NeedTwoFactorAuth;
        ASPxCheckBoxNeedTwoFactors.ToolTip = Resources.Localization.Resx.NeedTwoFactorAuthInfo;
        // Here the tooltip is set on the label itself rather than on an editor, so the help shows
        // when hovering the caption text.
        ASPxLabelMaxMinutes.Text = Resources.Localization.Resx.MaxMinutesAuth + ":";
        ASPxLabelMaxMinutes.ToolTip = Resources.Localization.Resx.MaxMinutesAuthInfo;
        // The e-mail and SMS code options are two separate checkboxes with their own
        // Text-plus-Info pairs.
        ASPxCheckBoxCodeAuth.Text = Resources.Localization.Resx.AuthCodeEmail;
        ASPxCheckBoxCodeAuth.ToolTip = Resources.Localization.Resx.AuthCodeEmailInfo;
        ASPxCheckBoxCodeAuthSms.Text = Resources.Localization.Resx.AuthCodeSms;
        ASPxCheckBoxCodeAuthSms.ToolTip = Resources.Localization.Resx.AuthCodeSmsInfo;

        // System Configuration
        ASPxLabelNumFuncMax.Text = Resources.Localization.Resx.LimitDepartmentVacations + ":";
        ASPxSpinEditNumFuncMax.ToolTip = Resources.Localization.Resx.LimitDepartmentVacationsInfo;
        // The four weekend and holiday colour labels carry their tooltips on the labels. The
        // exception and approval colour labels below get captions only.
        ASPxLabelBackColor.Text = Resources.Localization.Resx.WeekendsBackColor + ":";
        ASPxLabelBackColor.ToolTip = Resources.Localization.Resx.WeekendsBackColorInfo;
        ASPxLabelTextColor.Text = Resources.Localization.Resx.WeekendsTextColor + ":";
        ASPxLabelTextColor.ToolTip = Resources.Localization.Resx.WeekendsTextColorInfo;
        ASPxLabelCorFeriados.Text = Resources.Localization.Resx.HolidaysBackColor + ":";
        ASPxLabelCorFeriados.ToolTip = Resources.Localization.Resx.HolidaysBackColorInfo;
        ASPxLabelTextoFeriados.Text = Resources.Localization.Resx.HolidaysTextColor + ":";
        ASPxLabelTextoFeriados.ToolTip = Resources.Localization.Resx.HolidaysTextColorInfo;
        ASPxLabelExceptionsBackColor.Text = Resources.Localization.Resx.ExceptionsBackColor + ":";
        ASPxLabelExceptionsTextColor.Text = Resources.Localization.Resx.ExceptionsTextColor + ":";
        ASPxLabelApprovalsBackColor.Text = Resources.Localization.Resx.ApprovalsBackColor + ":";
        ASPxLabelApprovalsTextColor.Text = Resources.Localization.Resx.ApprovalsTextColor + ":";
        // RegularPass gets a caption with a colon, and no tooltip is set for its editor.
        ASPxLabelRegular.Text = Resources.Localization.Resx.RegularPass + ":";
        // Six caption-only checkboxes follow with no tooltips, so they show no help text when
        // hovered.
        ASPxCheckBoxPortalDemo.Text = Resources.Localization.Resx.PortalDemo;
        ASPxCheckBoxExtraHoursAssiduity.Text = Resources.Localization.Resx.ExtraHoursAssiduity;
        ASPxCheckBoxOptionHalfDay.Text = Resources.Localization.Resx.OptionHalfDay;
        ASPxCheckBoxDismarkVacations.Text = Resources.Localization.Resx.DismarkVacations;
        ASPxCheckBoxBirthdayDash.Text = Resources.Localization.Resx.BirthdayDash;
        ASPxCheckBoxThreeBirthday.Text = Resources.Localization.Resx.ThreeBirthday;
        #endregion

        #region Employee Data Editing Tab
        // Edit Data Options
        ASPxCheckBoxNoEditNone.Text = Resources.Localization.Resx.NoEditNone;
        ASPxCheckBoxDataNasc.Text = Resources.Localization.Resx.EditDataNasc;
        // This control name reads ASPxCheckDataGenre, without the Box that the neighbouring
        // checkbox names include, so it must be referenced exactly as written.
        ASPxCheckDataGenre.Text = Resources.Localization.Resx.EditDataGenre;
        ASPxCheckBoxDataCivil.Text = Resources.Localization.Resx.EditDataCivil;
        ASPxCheckBoxDataIdentification.Text = Resources.Localization.Resx.EditDataIdentification;
        ASPxCheckBoxDataDataIdentification.Text = Resources.Localization.Resx.EditDataDataIdentification;
        ASPxCheckBoxCityIdentification.Text = Resources.Localization.Resx.EditDataCityIdentification;

        // Personal Information
        ASPxCheckBoxNif.Text = Resources.Localization.Resx.EditDataNif;
        ASPxCheckBoxSecurity.Text = Resources.Localization.Resx.EditDataSecurity;
        ASPxCheckBoxPassport.Text = Resources.Localization.Resx.EditDataPassport;
        ASPxCheckBoxNumDependentes.Text = Resources.Localization.Resx.EditDataNumDependentes;
        ASPxCheckBoxNumChilds.Text = Resources.Localization.Resx.EditDataNumChilds;
        ASPxCheckBoxNationality.Text = Resources.Localization.Resx.EditDataNationality;
        ASPxCheckBoxHabilitations.Text = Resources.Localization.Resx.EditDataHabilitations;
        ASPxCheckBoxNib.Text = Resources.Localization.Resx.EditDataNib;

        // Contact Information
        ASPxCheckBoxAddress.Text = Resources.Localization.Resx.EditDataAddress;
        ASPxCheckBoxPostalCode.Text = Resources.Localization.Resx.EditDataPostalCode;
        ASPxCheckBoxCity.Text = Resources.Localization.Resx.EditDataCity;
        ASPxCheckBoxPersonalPhone.Text = Resources.Localization.Resx.EditDataPersonalPhone;
        ASPxCheckBoxMobilePhone.Text = Resources.Localization.Resx.EditDataMobilePhone;
        ASPxCheckBoxPersonalEmail.Text = Resources.Localization.Resx.EditDataPersonalEmail;

        // Emergency Contacts
        ASPxCheckBoxEmergencyName.Text = Resources.Localization.Resx.EditDataEmergencyName;
        ASPxCheckBoxEmergencyContact.Text = Resources.Localization.Resx.EditDataEmergencyContact;
        ASPxCheckBoxSecondEmergencyContact.Text = Resources.Localization.Resx.EditDataSecondEmergencyContact;
        ASPxCheckBoxSecondNameContact.Text = Resources.Localization.Resx.EditDataSecondNameContact;

        // Other Options
        ASPxCheckBoxShowBallon.Text = Resources.Localization.Resx.ShowBallonEditData;
        ASPxCheckBoxTypologyExtraHoursOnlyOnDaysWithoutSchedule.Text = Resources.Localization.Resx.TypologyExtraHoursOnlyOnDaysWithoutSchedule;
        ASPxCheckBoxTypologyExtraHoursOnlyOnDaysWithoutSchedule.ToolTip = Resources.Localization.Resx.TypologyExtraHoursOnlyOnDaysWithoutScheduleInfo;
        #endregion

        #region Absence Configuration Tab
        // The monthly absence toggle has a Text-plus-Info pair. The tolerance label below carries
        // both a colon caption and its own tooltip on the label.
        ASPxCheckBoxAddMonthlyAbsence.Text = Resources.Localization.Resx.AddMonthlyAbsence;
        ASPxCheckBoxAddMonthlyAbsence.ToolTip = Resources.Localization.Resx.AddMonthlyAbsenceInfo;
        ASPxLabelToleranceAddAbsence.Text = Resources.Localization.Resx.MaxAbsencesWorkDays + ":";
        ASPxLabelToleranceAddAbsence.ToolTip = Resources.Localization.Resx.MaxAbsencesWorkDaysInfo;
        #endregion

        #region Assiduity Configuration Tab
        // The automatic start option and the three weekday-type rules below all use the
        // Text-plus-Info pattern.
        ASPxCheckBoxAutomaticStartAssiduity.Text = Resources.Localization.Resx.AutomaticStartAssiduity;
        ASPxCheckBoxAutomaticStartAssiduity.ToolTip = Resources.Localization.Resx.AutomaticStartAssiduityInfo;

        // Extra Hours Rules
        ASPxCheckBoxExtraHoursOnSundayGoesNormal.Text = Resources.Localization.Resx.ExtraHoursOnSundayGoesNormal;
        ASPxCheckBoxExtraHoursOnSundayGoesNormal.ToolTip = Resources.Localization.Resx.ExtraHoursOnSundayGoesNormalInfo;
        ASPxCheckBoxExtraHoursOnSaturdayGoesNormal.Text = Resources.Localization.Resx.ExtraHoursOnSaturdayGoesNormal;
        ASPxCheckBoxExtraHoursOnSaturdayGoesNormal.ToolTip = Resources.Localization.Resx.ExtraHoursOnSaturdayGoesNormalInfo;
        ASPxCheckBoxExtraHoursOnHolidaysGoesNormal.Text = Resources.Localization.Resx.ExtraHoursOnHolidaysGoesNormal;
        ASPxCheckBoxExtraHoursOnHolidaysGoesNormal.ToolTip = Resources.Localization.Resx.ExtraHoursOnHolidaysGoesNormalInfo;
        #endregion

        #region Portal Widget Configuration
        // Widget Display Options
        ASPxCheckBoxPortalShowWidgetAlerts.Text = Resources.Localization.Resx.ShowAlertWidget;
        ASPxCheckBoxPortalShowWidgetNews.Text = Resources.Localization.Resx.ShowNewsWidget;
        ASPxCheckBoxPortalShowWidgetMoviments.Text = Resources.Localization.Resx.ShowMovimentWidget;
        ASPxCheckBoxPortalShowWidgetOccupation.Text = Resources.Localization.Resx.ShowOcupationWidget;
        ASPxCheckBoxPortalShowWidgetContingents.Text = Resources.Localization.Resx.ShowContingentWidget;
        ASPxCheckBoxPortalShowWidgetDevices.Text = Resources.Localization.Resx.PortalShowWidgetDevices;
        ASPxCheckBoxPortalShowWidgetMail.Text = Resources.Localization.Resx.PortalShowWidgetMail;
        ASPxCheckBoxPortalShowWidgetAudit.Text = Resources.Localization.Resx.PortalShowWidgetAudit;
        ASPxCheckBoxPortalShowWidgetComms.Text = Resources.Localization.Resx.PortalShowWidgetComms;
        // The occupation-by-device checkbox reads a key worded unlike its neighbours, so searching
        // for a PortalShowWidget key will not find it.
        ASPxCheckBoxPortalShowWidgetOccupationDevice.Text = Resources.Localization.Resx.ByDefaultDisplayTheOccupancyWidgetByTerminal;
        ASPxCheckBoxPortalShowWidgetExceptions.Text = Resources.Localization.Resx.PortalShowWidgetExceptions;
        ASPxCheckBoxPortalShowWidgetOccupationZones.Text = Resources.Localization.Resx.PortalShowWidgetOccupationZones;
        ASPxCheckBoxPortalShowWidgetMonthResume.Text = Resources.Localization.Resx.PortalShowWidgetMonthResume;
        ASPxCheckBoxPortalShowWidgetVacations.Text = Resources.Localization.Resx.PortalShowWidgetVacations;
        ASPxCheckBoxPortalShowWidgetWeekSchedule.Text = Resources.Localization.Resx.PortalShowWidgetWeekSchedule;
        ASPxCheckBoxPortalShowWidgetPerformance.Text = Resources.Localization.Resx.PortalShowWidgetPerformance;
        ASPxCheckBoxPortalShowWidgetBirthdays.Text = Resources.Localization.Resx.PortalShowWidgetBirthdays;
        #endregion

        #region Mobile Configuration Tab
        // Three mobile options, each with a caption and no tooltip.
        ASPxCheckBoxUseLocalTime.Text = Resources.Localization.Resx.UseLocalTime;
        ASPxCheckBoxAllowTaskMode.Text = Resources.Localization.Resx.AllowTaskMode;
        ASPxCheckBoxAllowMultiSelect.Text = Resources.Localization.Resx.AllowViewingMultipleSelectionPageMobileApplication;
        // The test-send label and button are set here as well, with a colon on the label only.
        ASPxLabelEmailTest.Text = Resources.Localization.Resx.SendingEmail + ":";
        ASPxButtonTestSendEmail.Text = Resources.Localization.Resx.TestSendEmails;
        #endregion

        #region Additional Configuration Options
        // Compensatory Break Settings
        ASPxCheckBoxCompensatoryBreakCalculatedThroughRestHoursBetweenShifts.Text = Resources.Localization.Resx.CompensatoryBreakCalculatedThroughRestHoursBetweenShifts;
        // The tooltip key here is the full help sentence rather than the caption key plus Info, so
        // it has to be looked up on its own in the resources.
        ASPxCheckBoxCompensatoryBreakCalculatedThroughRestHoursBetweenShifts.ToolTip = Resources.Localization.Resx.WithThisOptionActiveTheCompensatoryRestIsCalculatedThroughTheRestHoursBetweenShiftsIfItIsLessThan11HTheDifferenceWillBeAddedToTheCompensatoryBreak;

        // Extra Hours Configuration
        ASPxLabelValueToDiscountFromExtraHours.Text = Resources.Localization.Resx.AmountToBeDiscountedForOvertimeMinutes + ":";
        ASPxSpinEditValueToDiscountFromExtraHours.ToolTip = Resources.Localization.Resx.AmountToBeDiscountedForOvertimeMinutesInfo;
        ASPxCheckBoxIgnoreCoordinates.Text = Resources.Localization.Resx.IgnoreMovementCoordinates;
        // Another tooltip read from a sentence-length key instead of an Info key.
        ASPxCheckBoxIgnoreCoordinates.ToolTip = Resources.Localization.Resx.WithThisOptionActiveAllMovementCoordinatesWillBeIgnored;
        // Caption-only toggle that completes the per-type level approval options set in the
        // approvals block above, which cover vacations, absences and movements.
        ASPxCheckBoxApprovalByLevelsExtraHours.Text = Resources.Localization.Resx.ApprovalOfExtraHoursByLevels;

        // Movement Outside Schedule Settings
        ASPxCheckBoxRejectedMovementsOutsideScheduleCreateMovementOnSchedule.Text = Resources.Localization.Resx.RejectedMovementsOutsideWorkingHoursKeepTheTimeOfDay;
        ASPxCheckBoxRejectedMovementsOutsideScheduleCreateMovementOnSchedule.ToolTip = Resources.Localization.Resx.RejectedMovementsOutsideWorkingHoursKeepTheTimeOfDayInfo;
        ASPxCheckBoxAllWorkingTimeOutsideTheSchedulePeriodIsConsideredExtraHours.Text = Resources.Localization.Resx.AllWorkingTimeOutsideTheSchedulePeriodIsConsideredExtraHours;
        ASPxCheckBoxAllWorkingTimeOutsideTheSchedulePeriodIsConsideredExtraHours.ToolTip = Resources.Localization.Resx.AllWorkingTimeOutsideTheSchedulePeriodIsConsideredExtraHoursInfo;

        // Night Work Configuration
        ASPxLabelToleranceNightWork.Text = Resources.Localization.Resx.ToleranceForNightWorkMinutes + ":";
        ASPxSpinEditToleranceNightWork.ToolTip = Resources.Localization.Resx.ToleranceForNightWorkMinutesInfo;

        // Work Day Settings
        ASPxLabelTimeToRemoveOnDayWithoutSchedule.Text = Resources.Localization.Resx.BreakTimeToBeRemovedOnDaysWithoutTimeMinutes + ":";
        ASPxSpinEditTimeToRemoveOnDayWithoutSchedule.ToolTip = Resources.Localization.Resx.BreakTimeToBeRemovedOnDaysWithoutTimeMinutesInfo;
        ASPxLabelMinWorkTimeOnDayWithoutScheduleToRemoveTime.Text = Resources.Localization.Resx.MinimumWorkTimeToRemoveBreaksOnDaysWithoutTimeMinutes + ":";
        ASPxSpinEditMinWorkTimeOnDayWithoutScheduleToRemoveTime.ToolTip = Resources.Localization.Resx.MinimumWorkTimeToRemoveBreaksOnDaysWithoutTimeMinutesInfo;
        // Caption only. The three checkboxes after it have Text-plus-Info pairs.
        ASPxCheckBoxMachinesSelectedInSectorsMovements.Text = Resources.Localization.Resx.MachinesSelectedInSectorsMovements;
        ASPxCheckBoxroundExtraHoursUp.Text = Resources.Localization.Resx.RoundExtraHoursUp;
        ASPxCheckBoxroundExtraHoursUp.ToolTip = Resources.Localization.Resx.RoundExtraHoursUpInfo;
        ASPxCheckBoxholidayAsNormalDayIfEmployeeHasSchedule.Text = Resources.Localization.Resx.HolidayAsNormalDayIfEmployeeHasSchedule;
        ASPxCheckBoxholidayAsNormalDayIfEmployeeHasSchedule.ToolTip = Resources.Localization.Resx.HolidayAsNormalDayIfEmployeeHasScheduleInfo;
        ASPxCheckBoxonlyShowToRolesOnlyIsDataDaysWithErrors.Text = Resources.Localization.Resx.OnlyShowToRolesOnlyIsDataDaysWithErrors;
        ASPxCheckBoxonlyShowToRolesOnlyIsDataDaysWithErrors.ToolTip = Resources.Localization.Resx.OnlyShowToRolesOnlyIsDataDaysWithErrorsInfo;

        // Time Settings
        ASPxCheckBoxTimeBeforeOrAfterScheduleAsDayOff.Text = Resources.Localization.Resx.TimeBeforeOrAfterScheduleAsDayOff;
        // The next statement assigns ToolTip again on the same checkbox. The later value is the
        // one that remains, so this checkbox shows that fixed literal rather than the Info
        // resource in every culture.
        ASPxCheckBoxTimeBeforeOrAfterScheduleAsDayOff.ToolTip = Resources.Localization.Resx.TimeBeforeOrAfterScheduleAsDayOffInfo;
        ASPxCheckBoxTimeBeforeOrAfterScheduleAsDayOff.ToolTip = "Com esta opção ativa, caso o funcionário não faça as marcações de pausa, é adicionada uma ausência injustificada nesse período";
        // The tolerance-related options each get a caption and a tooltip. The break tolerance
        // variant below uses its own separate key pair.
        ASPxCheckBoxmovementsInToleranceCountToWork.Text = Resources.Localization.Resx.MovementsInToleranceCountToWork;
        ASPxCheckBoxmovementsInToleranceCountToWork.ToolTip = Resources.Localization.Resx.MovementsInToleranceCountToWorkInfo;
        ASPxCheckBoxShowExpectedHoursInAllReportDays.Text = Resources.Localization.Resx.ShowExpectedHoursInAllReportDays;
        ASPxCheckBoxShowExpectedHoursInAllReportDays.ToolTip = Resources.Localization.Resx.ShowExpectedHoursInAllReportDaysInfo;
        ASPxCheckBoxmovementsInBreakToleranceCountToWork.Text = Resources.Localization.Resx.MovementsInBreakToleranceCountToWork;
        ASPxCheckBoxmovementsInBreakToleranceCountToWork.ToolTip = Resources.Localization.Resx.MovementsInBreakToleranceCountToWorkInfo;
        // The select-all-employees option for mobile multiple movements is set in this block, not
        // in the mobile block above.
        ASPxCheckBoxAllowSelectAllEmployeesInMobileMultipleMovements.Text = Resources.Localization.Resx.AllowSelectAllEmployeesInMobileMultipleMovements;
        ASPxCheckBoxAllowSelectAllEmployeesInMobileMultipleMovements.ToolTip = Resources.Localization.Resx.AllowSelectAllEmployeesInMobileMultipleMovementsInfo;

        // Exemption and Integration Settings
        ASPxCheckBoxaddAbsencesAndExtraHoursInExemptSchedules.Text = Resources.Localization.Resx.AddAbsencesAndExtraHoursInExemptSchedules;
        ASPxCheckBoxaddAbsencesAndExtraHoursInExemptSchedules.ToolTip = Resources.Localization.Resx.AddAbsencesAndExtraHoursInExemptSchedulesInfo;
        // The months-to-keep label gets a caption with a colon and no editor tooltip. The seconds
        // label below has its tooltip on the matching spin edit.
        ASPxLabelnumberOfMonthsToKeepInEticadataTasksIntegration.Text = Resources.Localization.Resx.NumberOfMonthsToKeepInEticadataTasksIntegration + ":";
        ASPxLabelignoreAllMovimentsBetweenSeconds.Text = Resources.Localization.Resx.IgnoreAllMovimentsBetweenSeconds + ":";
        ASPxSpinEditignoreAllMovimentsBetweenSeconds.ToolTip = Resources.Localization.Resx.IgnoreAllMovimentsBetweenSecondsInfo;

        // Additional Options
        ASPxCheckBoxshowDetailedInformationInOutMobileMovements.Text = Resources.Localization.Resx.ShowDetailedInformationInOutMobileMovements;
        ASPxCheckBoxuseScheduleTimeIfMovementsInTolerancePeriod.Text = Resources.Localization.Resx.UseScheduleTimeIfMovementsInTolerancePeriod;
        ASPxCheckBoxremoveToleranceTimeFromExtraHours.Text = Resources.Localization.Resx.RemoveToleranceTimeFromExtraHours;
        ASPxCheckBoxremoveToleranceTimeFromExtraHours.ToolTip = Resources.Localization.Resx.RemoveToleranceTimeFromExtraHoursInfo;

        // Rounding Configuration
        ASPxCheckBoxroundEffectiveWork.Text = Resources.Localization.Resx.RoundingHoursOfWork;
        ASPxCheckBoxroundEffectiveWorkUp.Text = Resources.Localization.Resx.RoundingHoursOfWorkUp;
        ASPxLabelroundEffectiveWorkTime.Text = Resources.Localization.Resx.ValueToRoundEffectiveHoursOfWorkMinutes + ":";
        ASPxCheckBoxroundTaskWork.Text = Resources.Localization.Resx.RoundingHoursOfTasks;
        ASPxCheckBoxroundTaskWorkUp.Text = Resources.Localization.Resx.RoundHoursOfTasksUp;
        ASPxLabelroundTaskWorkTime.Text = Resources.Localization.Resx.ValueToRoundHoursOfTaskMinutes + ":";
        // Several caption-only checkboxes are interleaved with a few Text-plus-Info pairs. Check
        // each control individually rather than assuming the pair pattern.
        ASPxCheckBoxallowToSendWarningsToAll.Text = Resources.Localization.Resx.AllowToSendNoticesToAllEmployees;
        ASPxCheckBoxshowActiveDirectoryLoginPage.Text = Resources.Localization.Resx.ShowActiveDirectoryLoginPage;
        ASPxCheckBoxshowActiveDirectoryLoginPage.ToolTip = Resources.Localization.Resx.ShowActiveDirectoryLoginPageInfo;
        // Date label with a colon, and no tooltip on its editor.
        ASPxLabeldateOfNextProofOfLife.Text = Resources.Localization.Resx.DateOfProofOfLife + ":";
        ASPxCheckBoxshowRhNumberInsteadNumberOnReports.Text = Resources.Localization.Resx.ShowRhNumberInsteadNumberOnReports;
        ASPxCheckBoxshowRhNumberInsteadNumberOnReports.ToolTip = Resources.Localization.Resx.ShowRhNumberInsteadNumberOnReportsInfo;
        ASPxCheckBoxemployeesOnlyEditWarningsCreatedByThem.Text = Resources.Localization.Resx.EmployeesOnlyEditWarningsCreatedByThem;
        ASPxCheckBoxonlyAppearWarningsCreatedAndSentToEmployee.Text = Resources.Localization.Resx.OnlyAppearWarningsCreatedAndSentToEmployee;
        // This label is set from its resource with no colon appended, unlike most labels in the
        // method.
        ASPxLabeldefaultDomainName.Text = Resources.Localization.Resx.DefaultDomainName;
        ASPxCheckBoxtoleranceTimeDoesNotCountToEffectiveHours.Text = Resources.Localization.Resx.ToleranceTimeDoesNotCountToEffectiveHours;
        ASPxCheckBoxtoleranceTimeDoesNotCountToEffectiveHours.ToolTip = Resources.Localization.Resx.ToleranceTimeDoesNotCountToEffectiveHoursInfo;
        // Four trailing caption-only checkboxes close this region, covering report presentation,
        // multiple simultaneous tasks and material requisitions.
        ASPxCheckBoxShowBirthdayInformation.Text = Resources.Localization.Resx.PresentBirthdayInformationDateOfBirthAndAge;
        ASPxCheckBoxshowEmployeesDepartmentInAllReports.Text = Resources.Localization.Resx.PresentTheDepartmentOfEmployeesInAllReports;
        ASPxCheckBoxallowMultipleTasksSimultaneously.Text = Resources.Localization.Resx.AllowToMakeMovementsOfMultipleTasksSimultaneously;
        ASPxCheckBoxrequiredMaterialRequestOptions.Text = Resources.Localization.Resx.ItIsMandatoryForTheEmployeeToChooseTheTypeAndQuantityInTheRequisitionOfMaterial;
        #endregion

        #region Package Hours Configuration
        // General Package Hours Options
        ASPxCheckBoxUsePackageHours.Text = Resources.Localization.Resx.UsePackageHours;
        ASPxCheckBoxUsePackageHours.ToolTip = Resources.Localization.Resx.UsePackageHoursInfo;
        ASPxCheckBoxAutomaticallyApproved.Text = Resources.Localization.Resx.ApprovePackageHoursAutomatically;
        ASPxCheckBoxAutomaticallyApproved.ToolTip = Resources.Localization.Resx.ApprovePackageHoursAutomaticallyInfo;
        ASPxCheckBoxNegativeValues.Text = Resources.Localization.Resx.AllowNegativeTotalValues;
        ASPxCheckBoxNegativeValues.ToolTip = Resources.Localization.Resx.AllowNegativeTotalValuesInfo;
        ASPxLabelDaysToUsePackageHours.Text = Resources.Localization.Resx.DaysUsingPackageHoursPositive + ":";
        // The positive-days help goes on ASPxDropDownEdit1, while the negative-days help below
        // goes on a descriptively named drop-down. The pairing here is known only from this
        // assignment.
        ASPxDropDownEdit1.ToolTip = Resources.Localization.Resx.DaysUsingPackageHoursPositiveInfo;
        ASPxLabelDaysToUsePackageHoursNegative.Text = Resources.Localization.Resx.DaysUsingPackageHoursNegative + ":";
        ASPxDropDownEditDaysToUsePackageHoursNegative.ToolTip = Resources.Localization.Resx.DaysUsingPackageHoursNegativeInfo;

        // Discount Settings
        ASPxCheckBoxHourPackagePermitDiscountEffectiveWorkLessThanExpectedWork.Text = Resources.Localization.Resx.DiscountPackageHoursIfEffectiveWorkLessExpected;
        ASPxCheckBoxHourPackagePermitDiscountEffectiveWorkLessThanExpectedWork.ToolTip = Resources.Localization.Resx.DiscountPackageHoursIfEffectiveWorkLessExpectedInfo;
        ASPxCheckBoxAutomaticallyUsePackageHoursAbsences.Text = Resources.Localization.Resx.AutomaticallyDeductPackageHoursInFaults;
        ASPxCheckBoxAutomaticallyUsePackageHoursAbsences.ToolTip = Resources.Localization.Resx.AutomaticallyDeductPackageHoursInFaultsInfo;
        ASPxCheckBoxAutomaticallyUsePackageHoursDelays.Text = Resources.Localization.Resx.AutomaticallyDeductPackageHoursInDelays;
        ASPxCheckBoxAutomaticallyUsePackageHoursDelays.ToolTip = Resources.Localization.Resx.AutomaticallyDeductPackageHoursInDelaysInfo;
        ASPxCheckBoxPermitDiscountFullDayOfAbsence.Text = Resources.Localization.Resx.AllowDiscountIfTheEmployeeLacksAFullDay;
        ASPxCheckBoxPermitDiscountFullDayOfAbsence.ToolTip = Resources.Localization.Resx.AllowDiscountIfTheEmployeeLacksAFullDayInfo;
        ASPxCheckBoxShowExtraHours.Text = Resources.Localization.Resx.ShowValueInExtraHours;
        ASPxCheckBoxShowExtraHours.ToolTip = Resources.Localization.Resx.ShowValueInExtraHoursInfo;

        // Holiday and Sunday Settings
        ASPxCheckBoxHolidayFullDay.Text = Resources.Localization.Resx.WorkOnHolidaysFullDayWorkAccountForPackageHours;
        ASPxCheckBoxHolidayFullDay.ToolTip = Resources.Localization.Resx.WorkOnHolidaysFullDayWorkAccountForPackageHoursInfo;
        ASPxCheckBoxSundayDiferent.Text = Resources.Localization.Resx.PackageHoursWithDifferentValuesOnSunday;
        ASPxCheckBoxSundayDiferent.ToolTip = Resources.Localization.Resx.PackageHoursWithDifferentValuesOnSundayInfo;
        ASPxCheckBoxSundayFullDay.Text = Resources.Localization.Resx.SundayWorkAccountFullWorkdayForPackageHours;
        ASPxCheckBoxSundayFullDay.ToolTip = Resources.Localization.Resx.SundayWorkAccountFullWorkdayForPackageHoursInfo;
        ASPxCheckBoxSundayHalfDay.Text = Resources.Localization.Resx.WorkOnSundaysHasHalfAWorkdayForPackageHours;
        ASPxCheckBoxSundayHalfDay.ToolTip = Resources.Localization.Resx.WorkOnSundaysHasHalfAWorkdayForPackageHoursInfo;
        ASPxCheckBoxSundayFixedValue.Text = Resources.Localization.Resx.SundayWorkAccountFixedAmountForPackageHours;
        ASPxCheckBoxSundayFixedValue.ToolTip = Resources.Localization.Resx.SundayWorkAccountFixedAmountForPackageHoursInfo;
        // The fixed Sunday amount label gets a colon and no tooltip, unlike the checkboxes just
        // above.
        ASPxLabelSundayFixedValue.Text = Resources.Localization.Resx.FixedAmountToUseOnSundayMinutes + ":";

        // Limits
        ASPxLabelHourPackageMinDayMinutes.Text = Resources.Localization.Resx.TimeMinToCountPerDayMinutes + ":";
        ASPxSpinEditHourPackageMinDayMinutes.ToolTip = Resources.Localization.Resx.TimeMinToCountPerDayMinutesInfo;
        ASPxLabelHourPackageMaxDayMinutes.Text = Resources.Localization.Resx.MaximumTimeToCountPerDayMinutes + ":";
        ASPxSpinEditHourPackageMaxDayMinutes.ToolTip = Resources.Localization.Resx.MaximumTimeToCountPerDayMinutesInfo;
        ASPxLabelHourPackageMaxMonthMinutes.Text = Resources.Localization.Resx.MaximumAmountPerMonthMinutes + ":";
        ASPxSpinEditHourPackageMaxMonthMinutes.ToolTip = Resources.Localization.Resx.MaximumAmountPerMonthMinutesInfo;
        ASPxLabelHourPackageMaxMonthPass.Text = Resources.Localization.Resx.MinutesThatGoToNextMonth + ":";
        ASPxSpinEditHourPackageMaxMonthPass.ToolTip = Resources.Localization.Resx.MinutesThatGoToNextMonthInfo;
        ASPxLabelHourPackageMaxQuarterPass.Text = Resources.Localization.Resx.HourPackageMaxQuarterPass + ":";
        ASPxSpinEditHourPackageMaxQuarterPass.ToolTip = Resources.Localization.Resx.HourPackageMaxQuarterPassInfo;

        // Rounding
        ASPxCheckBoxUseRoundValues.Text = Resources.Localization.Resx.UseRoundedFigures;
        ASPxCheckBoxUseRoundValues.ToolTip = Resources.Localization.Resx.UseRoundedFiguresInfo;
        ASPxLabelRoundMinutes.Text = Resources.Localization.Resx.RoundingBlocksMinutes + ":";
        ASPxComboBoxRoundMinutes.ToolTip = Resources.Localization.Resx.RoundingBlocksMinutesInfo;
        ASPxCheckBoxRoundLower.Text = Resources.Localization.Resx.RoundDown;
        ASPxCheckBoxRoundLower.ToolTip = Resources.Localization.Resx.RoundDownInfo;
        ASPxCheckBoxRoundHigher.Text = Resources.Localization.Resx.RoundUp;
        ASPxCheckBoxRoundHigher.ToolTip = Resources.Localization.Resx.RoundUpInfo;

        // Distribution Between Extra Hours and Package Hours
        ASPxLabelHourPackageFirstToExtraHours.Text = Resources.Localization.Resx.HourPackageFirstToExtraHours + ":";
        ASPxSpinEditHourPackageFirstToExtraHours.ToolTip = Resources.Localization.Resx.HourPackageFirstToExtraHoursInfo;
        ASPxLabelHourPackageFirstToPackageHours.Text = Resources.Localization.Resx.HourPackageFirstToPackageHours + ":";
        ASPxSpinEditHourPackageFirstToPackageHours.ToolTip = Resources.Localization.Resx.HourPackageFirstToPackageHoursInfo;
        ASPxLabelHoursPackagePercent.Text = Resources.Localization.Resx.HoursPackagePercent + ":";
        ASPxSpinEditHoursPackagePercent.ToolTip = Resources.Localization.Resx.HoursPackagePercentInfo;
        ASPxCheckBoxHourPackageNotCountNightWork.Text = Resources.Localization.Resx.HourPackageNotCountNightWork;
        ASPxCheckBoxHourPackageNotCountNightWork.ToolTip = Resources.Localization.Resx.HourPackageNotCountNightWorkInfo;
        // This label gets no colon, while the days label two lines below does, so the two captions
        // are punctuated differently.
        ASPxLabelHourPackageNumberOfMinutesToAccumulateForEachExtraHours.Text = Resources.Localization.Resx.NumberOfMinutesToAccumulateForEachOvertime;
        ASPxSpinEditHourPackageNumberOfMinutesToAccumulateForEachExtraHours.ToolTip = Resources.Localization.Resx.NumberOfMinutesToAccumulateForEachOvertimeInfo;
        ASPxLabelHourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours.Text = Resources.Localization.Resx.DaysWhereTheParameterNumberOfMinutesToAccumulateForEachOvertimeIsUsed + ":";
        ASPxCheckBoxHourPackageOnlyUnroundedTimeOfExtraHoursCounts.Text = Resources.Localization.Resx.OnlyTheUnroundedTimeOfOvertimeCountsForTheHourlyPool;
        ASPxCheckBoxHourPackageOnlyUnroundedTimeOfExtraHoursCounts.ToolTip = Resources.Localization.Resx.OnlyTheUnroundedTimeOfOvertimeCountsForTheHourlyPoolInfo;
        // The negative daily and monthly maximum labels get colons and no tooltips, unlike their
        // positive counterparts above.
        ASPxLabelHourPackageMaxDayMinutesNegative.Text = Resources.Localization.Resx.MaximumTimeToCountPerDayMinutesNegative + ":";
        ASPxLabelHourPackageMaxMonthMinutesNegative.Text = Resources.Localization.Resx.MaximumAmountPerMonthMinutesNegative + ":";

        // Percentages
        ASPxLabelHourPackageFirstHourPercentage.Text = Resources.Localization.Resx.PercentageOfFirstHour + " (%):";
        ASPxLabelHourPackageSecondHourPercentage.Text = Resources.Localization.Resx.PercentageOfSecondHour + " (%):";
        ASPxLabelHourPackageThirdHourPercentage.Text = Resources.Localization.Resx.PercentageOfThirdHour + " (%):";
        ASPxLabelHourPackageSaturdayPercentage.Text = Resources.Localization.Resx.PercentageOfHoursWorkedOnSaturdays + " (%):";
        ASPxLabelHourPackageSundayPercentage.Text = Resources.Localization.Resx.PercentageOfHoursWorkedOnSundays + " (%):";
        ASPxLabelHourPackageHolidayPercentage.Text = Resources.Localization.Resx.PercentageOfHoursWorkedOnHolidays + " (%):";
        // Caption-only checkbox placed among the percentage labels, with no tooltip.
        ASPxCheckBoxHourPackageNeedEmployeeJustification.Text = Resources.Localization.Resx.JustificationByTheEmployeeBeforeGoingToApproval;

        // Holiday Fixed Value
        ASPxLabelHourPackageHolidayFixedValue.Text = Resources.Localization.Resx.hourPackageHolidayFixedValue;
        ASPxSpinEditHourPackageHolidayFixedValue.ToolTip = Resources.Localization.Resx.hourPackageHolidayFixedValueInfo;
        ASPxLabelHourPackageHolidayMinTimeToUseFixedValue.Text = Resources.Localization.Resx.hourPackageHolidayMinTimeToUseFixedValue;
        ASPxSpinEditHourPackageHolidayMinTimeToUseFixedValue.ToolTip = Resources.Localization.Resx.hourPackageHolidayMinTimeToUseFixedValueInfo;
        #endregion
    }
}
