/*
 * Edits one absence reason in a web form. On the first request it checks page access and the
 * create or update permission, fills the color, contingent and approval-level lists, and then
 * either applies defaults for a new reason or copies an existing ReasonDto into the controls.
 * Saving checks the name and the two min/max pairs, copies the controls back into a ReasonDto,
 * inserts or updates it, refreshes the cached reason lists, and reconciles the reason's contingent
 * links with the ones stored in the database. BindDetails and GetReasonFromForm must stay paired
 * field by field, because many flags travel as 1/0 integers and the rest as booleans. Smaller
 * handlers keep checkbox pairs consistent and redraw the two color previews.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using DevExpress.Web;
using time.track.logic.Dtos;
using time.track.resources.Resources;
using Resx = time.track.resources.Resources.Localization.Resx;
using static time.track.logic.SharedUtils;

/// <summary>
/// Code-behind for the reason detail page. The protected fields are the page's server controls, and
/// every data call goes through TimeTrackLogic.Logic.
/// </summary>
public class ReasonDetails : BasePageExtended
{
    protected System.Web.UI.UpdatePanel UpdatePanel1;
    protected ASPxImage PageHeaderImage;
    protected ASPxLabel PageHeaderLabel;
    protected ASPxButton ButtonBack;
    protected ASPxButton ButtonSave;
    protected ASPxLabel ASPxLabelName;
    /// <summary>
    /// Made visible only when a save is rejected because the name is empty.
    /// </summary>
    protected ASPxLabel ASPxLabelErroNome;
    protected ASPxTextBox ASPxTextBoxName;
    protected ASPxLabel ASPxLabelabbreviation;
    protected ASPxTextBox ASPxTextBoxabbreviation;
    protected ASPxLabel ASPxLabel3;
    protected ASPxTextBox ASPxTextBoxCode;
    protected ASPxLabel ASPxLabel1;
    protected ASPxTextBox ASPxTextBoxDescr;
    protected ASPxCheckBox ASPxCheckBoxDiscountPrevHours;
    protected ASPxCheckBox ASPxCheckBoxIsentWeek;
    protected ASPxCheckBox ASPxCheckBoxabsenceTimeIsAddedToTheEffectiveHoursColumn;
    protected ASPxCheckBox ASPxCheckBoxEfectiveHours;
    protected ASPxCheckBox ASPxCheckBoxdeleteVacationDay;
    protected ASPxCheckBox ASPxCheckBoxDiscountOneHoliday;
    protected ASPxCheckBox ASPxCheckBoxDiscountOneHolidayNextYear;
    protected ASPxCheckBox ASPxCheckBoxAbsenceHolidayMap;
    protected ASPxCheckBox ASPxCheckBoxIsUnjustifiedAbsence;
    protected ASPxCheckBox ASPxCheckBoxDiscountPackageHours;
    protected ASPxCheckBox ASPxCheckBoxIgnorePause;
    protected ASPxCheckBox ASPxCheckBoxWithoutH;
    protected ASPxCheckBox ASPxCheckBoxDaysWork;
    protected ASPxCheckBox ASPxCheckBoxDaysCalendar;
    protected ASPxCheckBox ASPxCheckBoxaddAbsencesOnHolidaysIfHaveSchedule;
    protected ASPxCheckBox ASPxCheckBoxmandatoryAddJustificationDocument;
    /// <summary>
    /// Its label says minimum duration in days, and it is read and written as the reason's
    /// MinDuration.
    /// </summary>
    protected ASPxLabel ASPxLabelHourPackageMinDayMinutes;
    protected ASPxSpinEdit ASPxSpinEditHourPackageMinDayMinutes;
    protected ASPxLabel ASPxLabel2;
    /// <summary>
    /// Holds the maximum duration in days (MaxDuration), and is checked against the minimum before
    /// saving.
    /// </summary>
    protected ASPxSpinEdit ASPxSpinEdit1;
    protected ASPxLabel ASPxLabelMinDurationMinutes;
    protected ASPxSpinEdit ASPxSpinEditMinDurationMinutes;
    protected ASPxLabel ASPxLabelMaxDurationMinutes;
    protected ASPxSpinEdit ASPxSpinEditMaxDurationMinutes;
    protected ASPxLabel ASPxLabelTextColor;
    protected ASPxComboBox ASPxComboBoxTextColor;
    protected ASPxLabel ASPxLabelBoxColor;
    protected ASPxComboBox ASPxComboBoxColor;
    protected ASPxLabel ASPxLabelPreview;
    protected ASPxTextBox ASPxTextBoxPreview;
    protected ASPxLabel ASPxLabelTextColorWhenMovements;
    protected ASPxComboBox ASPxComboBoxTextColorWhenMovements;
    protected ASPxLabel ASPxLabelBackColorWhenMovements;
    protected ASPxComboBox ASPxComboBoxBackColorWhenMovements;
    protected ASPxLabel ASPxLabelPreviewWhenMovements;
    protected ASPxTextBox ASPxTextBoxPreviewWhenMovements;
    protected ASPxCheckBox ASPxCheckBoxDifferentColorsWhenMovements;
    protected ASPxCheckBox ASPxCheckBoxBackColorYellowExportGerhup;
    protected ASPxCheckBox ASPxCheckBoxAbsenceExport;
    protected ASPxCheckBox ASPxCheckBoxDiscountCompensatory;
    protected ASPxCheckBox ASPxCheckBoxAdjustAbsencePeriod;
    protected ASPxCheckBox ASPxCheckBoxAbsenceCompleteDay;
    protected ASPxCheckBox ASPxCheckBoxCountPositiveValue;
    protected ASPxCheckBox ASPxCheckBoxNegativeReport;
    protected ASPxCheckBox ASPxCheckBoxAbsenceExportIntegration;
    protected ASPxCheckBox ASPxCheckBoxGroupOnExport;
    protected ASPxCheckBox ASPxCheckBoxExportedInDays;
    protected ASPxCheckBox ASPxCheckBoxcountAsDayOff;
    protected ASPxCheckBox ASPxCheckBoxPHCdiscountMeal;
    protected ASPxCheckBox ASPxCheckBoxPHCDiscountSalary;
    protected ASPxCheckBox ASPxCheckBoxPHCjustify;
    protected ASPxCheckBox ASPxCheckBoxAlertsWhenMovements;
    protected ASPxCheckBox ASPxCheckBoxAllowEditHours;
    protected ASPxCheckBox ASPxCheckBoxStandardReason;
    protected ASPxCheckBox ASPxCheckBoxAllSuperiorLevels;
    protected ASPxLabel ASPxLabelCustomApprovalLevels;
    /// <summary>
    /// Hosts a list box with the id "listBox" in its template, which holds the custom approval
    /// levels, and its Text shows the selected levels as a readable summary.
    /// </summary>
    protected ASPxDropDownEdit ASPxDropDownEdit1;
    protected ASPxLabel ASPxLabelNumberOfApprovalsRequired;
    protected ASPxSpinEdit ASPxSpinEditNumberOfApprovalsRequired;
    protected ASPxCheckBox ASPxCheckBoxNeedContingent;
    protected ASPxLabel ASPxLabel4;
    /// <summary>
    /// Lists every contingent by name with its IdContingent as the value, and is enabled only while
    /// the need-contingent checkbox is checked.
    /// </summary>
    protected ASPxCheckBoxList ASPxCheckBoxList1;

    /// <summary>
    /// Contingent links stored when the page first loads, kept in session. It holds an empty list
    /// for a new reason and the database rows for an existing one.
    /// </summary>
    public List<ReasonContingentDto> ReasonContingentList
    {
        get => GetSessionValue<List<ReasonContingentDto>>(nameof(ReasonContingentList));
        set => SetSessionValue(nameof(ReasonContingentList), value);
    }

    /// <summary>
    /// Does all loading on the first GET. Postbacks and callbacks return early and keep the control
    /// state the page already holds, so the save and change handlers see what the user edited.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        #region User Access Verification
        // Stops here when the general access check fails, before any audit entry or data load.
        if (!ValidateUserAccess()) return;
        #endregion

        if (!IsCallback && !IsPostBack)
        {
            // Records a view of this page under the "AbsenceReason" name before anything else is
            // loaded.
            AddViewPageAudit("AbsenceReason", "");
            loadLanguageResources();

            // A missing idReasons parameter means create mode. A parameter that is present but not
            // a valid Guid falls through to the invalid-id alert below instead of opening an empty
            // form.
            var isNew = Request.QueryString["idReasons"] == null;
            // Create mode needs the ReasonListNew function and edit mode needs ReasonListUpdate,
            // so a user may be able to edit reasons but not add them, or the reverse.
            if ((!TimeTrackLogic.Logic.FunctionExists(time.track.logic.Oids.idFunctionstimetrackPortalConfigurationsReasonListNew) && isNew)
                || (!TimeTrackLogic.Logic.FunctionExists(time.track.logic.Oids.idFunctionstimetrackPortalConfigurationsReasonListUpdate) && !isNew))
            {
                ShowAlertBox(Resx.YouAreNotAllowedToAccessThisPage, "Warning", TimeTrackLogic.Logic.EmployeeDetails.HomeUrl);
                return;
            }

            // Must run before BindDetails, which selects items in the contingent and
            // approval-level lists filled here. It also sets the White/Blue color defaults that
            // BindDetails then overwrites for an existing reason.
            LoadAllAuxiliarItems();

            if (isNew)
            {
                // A new reason starts with the discount-from-expected-hours flag taken from the
                // global parameter, and every other control keeps its markup default.
                ASPxCheckBoxDiscountPrevHours.Checked = TimeTrackLogic.Logic.Parameters.ParametersDto.DiscountAbsencesFromExpectedHours;
                // An empty list for a new reason, so the session value never holds a previous
                // reason's links.
                ReasonContingentList = new List<ReasonContingentDto>();
            }
            else if (Guid.TryParse(Request.QueryString["idReasons"], out Guid idReasons))
            {
                // The reason is looked up in the current user's cached ReasonList, not in the
                // database, so a reason missing from that list is reported as not found.
                var reasonDto = TimeTrackLogic.Logic.EmployeeDetails.ReasonList.FirstOrDefault(x => x.IdReasons == idReasons);
                if (reasonDto == null)
                {
                    ShowAlertBox("Razão de ausência não encontrada!", "Warning", "ReasonList.aspx");
                    return;
                }
                BindDetails(reasonDto);
            }
            else
            {
                ShowAlertBox(Resx.TheIdIsNotValid, "Warning", "ReasonList.aspx");
                return;
            }
        }
    }

    /// <summary>
    /// Sets the breadcrumb, the active menu entries and the localized text of the header, labels,
    /// checkboxes and buttons. A leading asterisk marks the name as the only required field.
    /// </summary>
    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(Resx.Settings, Resx.ReasonsForAbsence);
        SetActiveMenuItems("ParentSettings", "ReasonList");

        PageHeaderLabel.Text = Resx.ReasonsForAbsence;
        ASPxLabelName.Text = "*" + Resx.Name + ":";
        ASPxCheckBoxWithoutH.Text = Resx.AbsentCount;
        ASPxCheckBoxIsentWeek.Text = Resx.AbsenceTimeAddWork;
        ASPxCheckBoxIgnorePause.Text = Resx.MealCount;
        ASPxCheckBoxDiscountPrevHours.Text = Resx.DiscountHoursPrev;
        ASPxCheckBoxAdjustAbsencePeriod.Text = Resx.AbsenceFixPeriod;
        ASPxCheckBoxDiscountPackageHours.Text = Resx.PackageHoursDiscount;
        ASPxCheckBoxDiscountOneHoliday.Text = Resx.HolidaysOneDiscount;
        ASPxCheckBoxDiscountOneHolidayNextYear.Text = Resx.HolidaysOneYearNextDiscount;
        ASPxCheckBoxCountPositiveValue.Text = Resx.CountPosBalance;
        ASPxCheckBoxAbsenceExport.Text = Resx.AbsenceGerhup;
        ASPxCheckBoxPHCDiscountSalary.Text = Resx.PhcDiscount;
        ASPxCheckBoxPHCjustify.Text = Resx.PhcJustify;
        ASPxCheckBoxPHCdiscountMeal.Text = Resx.PhcMealDiscount;
        ASPxCheckBoxAbsenceCompleteDay.Text = Resx.AbsenceCompleteDay;
        ASPxCheckBoxEfectiveHours.Text = Resx.EffectiveHoursAdd;
        ASPxCheckBoxDiscountCompensatory.Text = Resx.RestDiscount;
        ASPxCheckBoxAbsenceHolidayMap.Text = Resx.AbsenceShowRest;
        ASPxCheckBoxNegativeReport.Text = Resx.CountNegBalance;
        ASPxCheckBoxAbsenceExportIntegration.Text = Resx.AbsenceExport;
        ASPxCheckBoxDaysWork.Text = Resx.WorkDays;
        ASPxCheckBoxDaysCalendar.Text = Resx.ScheduleDays;
        ASPxCheckBoxNeedContingent.Text = Resx.NeedContingente;
        ASPxLabelBoxColor.Text = Resx.BackColor + ":";
        ASPxLabelTextColor.Text = Resx.TextColor + ":";
        ASPxLabelBackColorWhenMovements.Text = Resx.BackColorWhenMovements + ":";
        ASPxLabelTextColorWhenMovements.Text = Resx.TextColorWhenMovements + ":";
        ASPxLabelPreview.Text = Resx.Preview;
        ASPxLabelPreviewWhenMovements.Text = Resx.Preview;
        ButtonSave.Text = Resx.Save;
        ButtonBack.Text = Resx.Back;

        ASPxLabel3.Text = Resx.Code  + ":";
        ASPxLabel1.Text = Resx.Description + ":";

        // Both duration labels add the days unit, and the separate minute limits get their own
        // labels further down.
        ASPxLabelHourPackageMinDayMinutes.Text = Resx.MinimumDuration + " (" + Resx.Days + "):";
        ASPxLabel2.Text = Resx.MaximumDuration + " (" + Resx.Days + "):";

        ASPxCheckBoxBackColorYellowExportGerhup.Text = Resx.BackColorYellowExportGerhup;
        ASPxCheckBoxDifferentColorsWhenMovements.Text = Resx.DifferentColorsWhenMovements;
        ASPxCheckBoxAlertsWhenMovements.Text = Resx.AlertsWhenMovements;
        ASPxCheckBoxAllowEditHours.Text = Resx.AllowEditingOfHoursIntegrationWS;
        ASPxCheckBoxStandardReason.Text = Resx.StandardAbsenceIntegrationWS;

        ASPxLabelNumberOfApprovalsRequired.Text = Resx.NumerRequiredApprovals + ":";
        ASPxCheckBoxAllSuperiorLevels.Text = Resx.ApprovalByEmployeeDefinedLevels;
        ASPxLabelCustomApprovalLevels.Text = Resx.CustomApprovalLevels + ":";

        ASPxLabelMinDurationMinutes.Text = Resx.MinimumDurationMinutes + ":";
        ASPxLabelMaxDurationMinutes.Text = Resx.MaximumDurationMinutes + ":";

        ASPxCheckBoxGroupOnExport.Text = Resx.GroupAbsenceInExport;
        ASPxCheckBoxExportedInDays.Text = Resx.AbsenceIsExportedInDays;

        ASPxLabelabbreviation.Text = Resx.Abbreviation + ":";

        ASPxCheckBoxmandatoryAddJustificationDocument.Text = Resx.MandatoryAddJustificationDocument;

        ASPxCheckBoxabsenceTimeIsAddedToTheEffectiveHoursColumn.Text = Resx.AbsenceTimeIsAddedToTheEffectiveHoursColumn;
        ASPxCheckBoxaddAbsencesOnHolidaysIfHaveSchedule.Text = Resx.AddAbsencesOnHolidaysIfHaveSchedule;
        ASPxCheckBoxcountAsDayOff.Text = Resx.CountAsDayOff;
    }

    /// <summary>
    /// Copies a stored reason into the controls. Integer flags become checked only when they equal
    /// exactly 1, so 0 and any other value leave the box unchecked. Each combo box gets both the
    /// color name as Text and the parsed Color as BackColor, the preview reads the Text, and saving
    /// reads both back.
    /// </summary>
    private void BindDetails(ReasonDto reasonDto)
    {
        ASPxTextBoxName.Text = reasonDto.Name;
        ASPxTextBoxDescr.Text = reasonDto.Description;
        ASPxTextBoxabbreviation.Text = reasonDto.Abbreviation;
        ASPxTextBoxCode.Text = reasonDto.Code;

        ASPxComboBoxColor.BackColor = reasonDto.BackColorAsColor;
        ASPxComboBoxColor.Text = reasonDto.BackColor;

        ASPxComboBoxTextColor.BackColor = reasonDto.TextColorAsColor;
        ASPxComboBoxTextColor.Text = reasonDto.TextColor;

        ASPxComboBoxBackColorWhenMovements.BackColor = reasonDto.BackColorWhenMovementsAsColor;
        ASPxComboBoxBackColorWhenMovements.Text = reasonDto.BackColorWhenMovements;

        ASPxComboBoxTextColorWhenMovements.BackColor = reasonDto.TextColorWhenMovementsAsColor;
        ASPxComboBoxTextColorWhenMovements.Text = reasonDto.TextColorWhenMovements;

        // Runs after all four combo texts are set, because the previews read the current combo
        // text.
        UpdatePreviewColors();
        UpdatePreviewColorsWhenMovements();

        ASPxSpinEditHourPackageMinDayMinutes.Value = reasonDto.MinDuration;
        ASPxSpinEdit1.Value = reasonDto.MaxDuration;
        // Work days and calendar days are stored as separate 1/0 flags, and the CheckedChanged
        // handlers keep exactly one of them checked while the page is edited.
        ASPxCheckBoxDaysWork.Checked = reasonDto.WorkDays == 1;
        ASPxCheckBoxDaysCalendar.Checked = reasonDto.CalendarDays == 1;
        ASPxCheckBoxNeedContingent.Checked = reasonDto.NeedContingent == 1;

        ASPxCheckBoxWithoutH.Checked = reasonDto.CountAbsenteeism == 1;

        ASPxCheckBoxDiscountPrevHours.Checked = reasonDto.DiscountFromExpectedHours == 1;
        ASPxCheckBoxAdjustAbsencePeriod.Checked = reasonDto.AdjustFixedPeriod == 1;
        ASPxCheckBoxAbsenceCompleteDay.Checked = reasonDto.SeparateFixedPeriod == 1;
        ASPxCheckBoxDiscountPackageHours.Checked = reasonDto.DiscountFromPackageHours == 1;
        ASPxCheckBoxEfectiveHours.Checked = reasonDto.AddToEffectiveHours == 1;
        ASPxCheckBoxDiscountOneHoliday.Checked = reasonDto.DiscountFromVacations == 1;
        ASPxCheckBoxAbsenceExport.Checked = reasonDto.CountAsPresence == 1;

        // These fields are booleans on the DTO and are assigned directly, unlike the integer flags
        // above.
        ASPxCheckBoxPHCDiscountSalary.Checked = reasonDto.DiscountFromSalary;
        ASPxCheckBoxPHCjustify.Checked = reasonDto.JustifiedAbsences;
        ASPxCheckBoxPHCdiscountMeal.Checked = reasonDto.DiscountMealAllowance;

        ASPxCheckBoxCountPositiveValue.Checked = reasonDto.CountBalanceReport;
        ASPxCheckBoxNegativeReport.Checked = reasonDto.DiscountBalanceReport;
        ASPxCheckBoxIsentWeek.Checked = reasonDto.CountToEffectiveHours;

        ASPxCheckBoxDiscountCompensatory.Checked = reasonDto.DiscountFromCompensatoryBreak;
        ASPxCheckBoxAbsenceExportIntegration.Checked = reasonDto.IsExported;

        ASPxCheckBoxBackColorYellowExportGerhup.Checked = reasonDto.BackColorYellowExportGerhup == 1;
        ASPxCheckBoxAlertsWhenMovements.Checked = reasonDto.AlertsWhenMovements == 1;
        ASPxCheckBoxDifferentColorsWhenMovements.Checked = reasonDto.DifferentColorsWhenMovements == 1;
        ASPxCheckBoxAllowEditHours.Checked = reasonDto.AllowEditHours;
        ASPxCheckBoxStandardReason.Checked = reasonDto.StandardReason;

        // The spin editor takes the stored count as is, and GetReasonFromForm converts it back
        // with Convert.ToInt32.
        ASPxSpinEditNumberOfApprovalsRequired.Value = reasonDto.NumberOfApprovalsRequired;
        ASPxCheckBoxAllSuperiorLevels.Checked = reasonDto.AllSuperiorLevels;

        ASPxCheckBoxIgnorePause.Checked = reasonDto.DiscountMealAllowance;

        ASPxCheckBoxDiscountOneHolidayNextYear.Checked = reasonDto.DiscountFromVacationsNextYear == 1;

        ASPxCheckBoxAbsenceHolidayMap.Checked = reasonDto.ShowInVacations == 1;

        // Custom levels are applied only when approval does not go through all superior levels.
        // Otherwise the list stays fully selected, as LoadAllAuxiliarItems left it.
        if (!ASPxCheckBoxAllSuperiorLevels.Checked)
        {
            string customApprovalLevels = reasonDto.CustomApprovalLevels;

            // The list box sits inside the drop-down's template, so it is found by its id rather
            // than through a field.
            DevExpress.Web.ASPxListBox listBox = (DevExpress.Web.ASPxListBox)this.ASPxDropDownEdit1.FindControl("listBox");
            string selectedItemsText = "";
            for (int i = 0; i < listBox.Items.Count; i++)
            {
                // Tests whether the item's value occurs in the stored comma-joined string. For
                // "1,3", levels 1 and 3 are selected and level 2 is cleared, and the drop-down
                // text becomes the matching levels joined by ", ".
                if (customApprovalLevels.Contains(listBox.Items[i].Value.ToString()))
                {
                    listBox.Items[i].Selected = true;
                    selectedItemsText += selectedItemsText == "" ? Resx.Level + " " + listBox.Items[i].Value.ToString() : ", " + Resx.Level + " " + listBox.Items[i].Value.ToString();
                }
                else listBox.Items[i].Selected = false;
            }
            this.ASPxDropDownEdit1.Text = selectedItemsText;
        }

        // Enabling follows the stored flag. Selections are still restored below even when the list
        // is disabled.
        ASPxCheckBoxList1.Enabled = ASPxCheckBoxNeedContingent.Checked;
        // Clears every selection before the stored links are applied, so only this reason's
        // contingents end up checked.
        ASPxCheckBoxList1.UnselectAll();
        // Keeps the links read on load in the session-backed property. Saving reads the links from
        // the database again for its comparison.
        ReasonContingentList = TimeTrackLogic.Logic.Database.GetReasonContingentListDtoByReason(reasonDto.IdReasons);
        if (ReasonContingentList != null && ReasonContingentList.Count > 0)
        {
            foreach (ReasonContingentDto reasonContingent in ReasonContingentList)
            {
                // Item values and link ids are compared as strings. The loop stops at the first
                // match because each contingent appears once in the list.
                for (int i = 0; i < ASPxCheckBoxList1.Items.Count; i++)
                {
                    if (ASPxCheckBoxList1.Items[i].Value.ToString() == reasonContingent.IdContingent.ToString())
                    {
                        ASPxCheckBoxList1.Items[i].Selected = true;
                        break;
                    }
                }
            }
        }

        ASPxSpinEditMinDurationMinutes.Value = reasonDto.MinDurationMinutes;
        ASPxSpinEditMaxDurationMinutes.Value = reasonDto.MaxDurationMinutes;

        ASPxCheckBoxGroupOnExport.Checked = reasonDto.GroupOnExport;
        ASPxCheckBoxExportedInDays.Checked = reasonDto.ExportedInDays;
        ASPxCheckBoxdeleteVacationDay.Checked = reasonDto.DeleteVacationDay;

        ASPxCheckBoxmandatoryAddJustificationDocument.Checked = reasonDto.MandatoryAddJustificationDocument;

        ASPxCheckBoxabsenceTimeIsAddedToTheEffectiveHoursColumn.Checked = reasonDto.AbsenceTimeIsAddedToTheEffectiveHoursColumn;
        ASPxCheckBoxaddAbsencesOnHolidaysIfHaveSchedule.Checked = reasonDto.AddAbsencesOnHolidaysIfHaveSchedule;
        ASPxCheckBoxcountAsDayOff.Checked = reasonDto.CountAsDayOff;
        ASPxCheckBoxIsUnjustifiedAbsence.Checked= reasonDto.IsUnjustifiedAbsence;
    }

    /// <summary>
    /// Writes the controls back into the given DTO in place. For an existing reason this is the
    /// cached object itself, so its IdReasons and any fields the form does not show are kept.
    /// Integer flags are written as 1 or 0 to match how BindDetails reads them.
    /// </summary>
    private void GetReasonFromForm(ReasonDto reasonDto)
    {
        reasonDto.Name = ASPxTextBoxName.Text;
        reasonDto.Description = ASPxTextBoxDescr.Text;
        reasonDto.Abbreviation = ASPxTextBoxabbreviation.Text;
        reasonDto.Code = ASPxTextBoxCode.Text;

        // The Color values come from the combo boxes' BackColor, which LoadAllAuxiliarItems,
        // BindDetails and the selection handlers keep in step with the chosen name.
        reasonDto.BackColor = ASPxComboBoxColor.Text;
        reasonDto.BackColorAsColor = ASPxComboBoxColor.BackColor;

        reasonDto.TextColor = ASPxComboBoxTextColor.Text;
        reasonDto.TextColorAsColor = ASPxComboBoxTextColor.BackColor;

        reasonDto.BackColorWhenMovements = ASPxComboBoxBackColorWhenMovements.Text;
        reasonDto.BackColorWhenMovementsAsColor = ASPxComboBoxBackColorWhenMovements.BackColor;

        reasonDto.TextColorWhenMovements = ASPxComboBoxTextColorWhenMovements.Text;
        reasonDto.TextColorWhenMovementsAsColor = ASPxComboBoxTextColorWhenMovements.BackColor;

        // Convert.ToInt32 turns an empty spin value (null) into 0, so a cleared field is saved as
        // zero.
        reasonDto.MinDuration = Convert.ToInt32(ASPxSpinEditHourPackageMinDayMinutes.Value);
        reasonDto.MaxDuration = Convert.ToInt32(ASPxSpinEdit1.Value);
        reasonDto.WorkDays = ASPxCheckBoxDaysWork.Checked ? 1 : 0;
        reasonDto.CalendarDays = ASPxCheckBoxDaysCalendar.Checked ? 1 : 0;
        reasonDto.NeedContingent = ASPxCheckBoxNeedContingent.Checked ? 1 : 0;

        reasonDto.CountAbsenteeism = ASPxCheckBoxWithoutH.Checked ? 1 : 0;

        reasonDto.DiscountFromExpectedHours = ASPxCheckBoxDiscountPrevHours.Checked ? 1 : 0;
        reasonDto.AdjustFixedPeriod = ASPxCheckBoxAdjustAbsencePeriod.Checked ? 1 : 0;
        reasonDto.SeparateFixedPeriod = ASPxCheckBoxAbsenceCompleteDay.Checked ? 1 : 0;
        reasonDto.DiscountFromPackageHours = ASPxCheckBoxDiscountPackageHours.Checked ? 1 : 0;
        reasonDto.AddToEffectiveHours = ASPxCheckBoxEfectiveHours.Checked ? 1 : 0;
        reasonDto.DiscountFromVacations = ASPxCheckBoxDiscountOneHoliday.Checked ? 1 : 0;
        reasonDto.CountAsPresence = ASPxCheckBoxAbsenceExport.Checked ? 1 : 0;

        reasonDto.DiscountFromSalary = ASPxCheckBoxPHCDiscountSalary.Checked;
        reasonDto.JustifiedAbsences = ASPxCheckBoxPHCjustify.Checked;
        reasonDto.DiscountMealAllowance = ASPxCheckBoxPHCdiscountMeal.Checked;

        reasonDto.CountBalanceReport = ASPxCheckBoxCountPositiveValue.Checked;
        reasonDto.DiscountBalanceReport = ASPxCheckBoxNegativeReport.Checked;
        reasonDto.CountToEffectiveHours = ASPxCheckBoxIsentWeek.Checked;

        reasonDto.DiscountFromCompensatoryBreak = ASPxCheckBoxDiscountCompensatory.Checked;
        reasonDto.IsExported = ASPxCheckBoxAbsenceExportIntegration.Checked;

        reasonDto.BackColorYellowExportGerhup = ASPxCheckBoxBackColorYellowExportGerhup.Checked ? 1 : 0;
        reasonDto.AlertsWhenMovements = ASPxCheckBoxAlertsWhenMovements.Checked ? 1 : 0;
        reasonDto.DifferentColorsWhenMovements = ASPxCheckBoxDifferentColorsWhenMovements.Checked ? 1 : 0;
        reasonDto.AllowEditHours = ASPxCheckBoxAllowEditHours.Checked;
        reasonDto.StandardReason = ASPxCheckBoxStandardReason.Checked;

        reasonDto.NumberOfApprovalsRequired = Convert.ToInt32(ASPxSpinEditNumberOfApprovalsRequired.Value);
        reasonDto.AllSuperiorLevels = ASPxCheckBoxAllSuperiorLevels.Checked;

        reasonDto.DiscountFromVacationsNextYear = ASPxCheckBoxDiscountOneHolidayNextYear.Checked ? 1 : 0;
        reasonDto.ShowInVacations = ASPxCheckBoxAbsenceHolidayMap.Checked ? 1 : 0;


        // Saves the selected level ids joined by commas, for example "1,3", which is the format
        // BindDetails matches against. When all superior levels apply, the list is stored as an
        // empty string.
        if (!ASPxCheckBoxAllSuperiorLevels.Checked)
        {
            DevExpress.Web.ASPxListBox listBox = (DevExpress.Web.ASPxListBox)this.ASPxDropDownEdit1.FindControl("listBox");
            reasonDto.CustomApprovalLevels = string.Join(",", listBox.Items
            .Cast<DevExpress.Web.ListEditItem>()
            .Where(item => item.Selected)
            .Select(item => item.Value.ToString()));
        }
        else reasonDto.CustomApprovalLevels = string.Empty;

        reasonDto.MinDurationMinutes = Convert.ToInt32(ASPxSpinEditMinDurationMinutes.Value);
        reasonDto.MaxDurationMinutes = Convert.ToInt32(ASPxSpinEditMaxDurationMinutes.Value);

        reasonDto.GroupOnExport = ASPxCheckBoxGroupOnExport.Checked;
        reasonDto.ExportedInDays = ASPxCheckBoxExportedInDays.Checked;
        reasonDto.DeleteVacationDay = ASPxCheckBoxdeleteVacationDay.Checked;

        reasonDto.MandatoryAddJustificationDocument = ASPxCheckBoxmandatoryAddJustificationDocument.Checked;

        reasonDto.AbsenceTimeIsAddedToTheEffectiveHoursColumn = ASPxCheckBoxabsenceTimeIsAddedToTheEffectiveHoursColumn.Checked;
        reasonDto.AddAbsencesOnHolidaysIfHaveSchedule = ASPxCheckBoxaddAbsencesOnHolidaysIfHaveSchedule.Checked;
        reasonDto.CountAsDayOff = ASPxCheckBoxcountAsDayOff.Checked;
        reasonDto.IsUnjustifiedAbsence = ASPxCheckBoxIsUnjustifiedAbsence.Checked;
    }

    /// <summary>
    /// Fills the four color combo boxes from the same color list, with White as the background
    /// default and Blue as the text default, and sets each combo's BackColor from its selection. It
    /// also fills the contingent checkbox list and builds the approval-level list with every level
    /// selected.
    /// </summary>
    private void LoadAllAuxiliarItems()
    {
        // Set Color Combobox
        ASPxComboBoxColor.DataSource = TimeTrackLogic.Logic.EmployeeDetails.ColorsList;
        ASPxComboBoxColor.DataBind();
        ASPxComboBoxColor.Value = "White";

        ASPxComboBoxTextColor.DataSource = TimeTrackLogic.Logic.EmployeeDetails.ColorsList;
        ASPxComboBoxTextColor.DataBind();
        ASPxComboBoxTextColor.Value = "Blue";

        // Set Color When Movements Combobox
        ASPxComboBoxBackColorWhenMovements.DataSource = TimeTrackLogic.Logic.EmployeeDetails.ColorsList;
        ASPxComboBoxBackColorWhenMovements.DataBind();
        ASPxComboBoxBackColorWhenMovements.Value = "White";

        ASPxComboBoxTextColorWhenMovements.DataSource = TimeTrackLogic.Logic.EmployeeDetails.ColorsList;
        ASPxComboBoxTextColorWhenMovements.DataBind();
        ASPxComboBoxTextColorWhenMovements.Value = "Blue";

        // Set Colors for Preview
        ASPxComboBoxColor.BackColor = Color.FromName(ASPxComboBoxColor.SelectedItem.ToString());
        ASPxComboBoxTextColor.BackColor = Color.FromName(ASPxComboBoxTextColor.SelectedItem.ToString());

        // Set Colors for Preview When Movements
        ASPxComboBoxBackColorWhenMovements.BackColor = Color.FromName(ASPxComboBoxBackColorWhenMovements.SelectedItem.ToString());
        ASPxComboBoxTextColorWhenMovements.BackColor = Color.FromName(ASPxComboBoxTextColorWhenMovements.SelectedItem.ToString());

        UpdatePreviewColors();
        UpdatePreviewColorsWhenMovements();

        //Set Contingent CheckBoxList
        if (ASPxCheckBoxList1.Items.IsEmpty)
        {
            foreach (ContingentDto contingent in TimeTrackLogic.Logic.AuxiliarTables.Contingents)
            {
                ASPxCheckBoxList1.Items.Add(contingent.Name, contingent.IdContingent);
            }
        }
        ASPxCheckBoxList1.TextField = "Name";
        ASPxCheckBoxList1.ValueField = "IdContingent";
        ASPxCheckBoxList1.DataBind();

        // Set Custom Approval Levels DropDownList
        DevExpress.Web.ASPxListBox listBox = (DevExpress.Web.ASPxListBox)this.ASPxDropDownEdit1.FindControl("listBox");
        // Only builds the levels when the templated list box is found, and leaves the drop-down
        // untouched otherwise.
        if (listBox != null)
        {
            string selectedItemsText = "";
            // Clears any earlier items so the levels are rebuilt from the current database maximum
            // each time.
            listBox.Items.Clear();
            DataTable dataTable = new DataTable();
            dataTable.Columns.Add("id", typeof(string));
            dataTable.Columns.Add("name", typeof(string));

            // The number of levels offered equals the largest superior count returned by the
            // database. A value of 3 gives rows with ids "1", "2" and "3", while 0 or less gives
            // an empty list and empty drop-down text.
            var maxEmployeeSuperior = TimeTrackLogic.Logic.Database.GetMaxEmployeeSuperior();

            for (int i = 0; i < maxEmployeeSuperior; i++)
            {
                // The id column holds just the level number, which is what GetReasonFromForm joins
                // and BindDetails matches, and the name column adds the localized prefix.
                dataTable.Rows.Add(i + 1, Resx.Level + (i + 1).ToString());
                selectedItemsText += selectedItemsText == "" ? Resx.Level + (i + 1).ToString() : ", " + Resx.Level + (i + 1).ToString();
            }
            this.ASPxDropDownEdit1.Text = selectedItemsText;

            listBox.DataSource = dataTable;
            listBox.ValueField = "id";
            listBox.TextField = "name";
            listBox.DataBind();
            // A new reason starts with every level selected and the drop-down text listing all of
            // them.
            listBox.SelectAll();
        }
    }

    /// <summary>
    /// Save handler. It returns early with an error alert on the first failed check, writes the
    /// form into a DTO, saves it, and then updates the contingent links only when that save
    /// succeeded.
    /// </summary>
    protected void Button2_Click(object sender, EventArgs e)
    {
        //Validar se os campos obrigatórios foram preenchidos
        if (string.Compare(ASPxTextBoxName.Text, string.Empty) == 0)
        {
            ShowAlertBox(Resx.PleaseFillOutTheFieldOfAssignmentName, "Error", "");
            ASPxLabelErroNome.Visible = true;
            return;
        }

        // The day limits must not be reversed. A minimum of 5 with a maximum of 3 is refused, and
        // equal values pass.
        if (Convert.ToInt32(ASPxSpinEdit1.Value) < Convert.ToInt32(ASPxSpinEditHourPackageMinDayMinutes.Value))
        {
            ShowAlertBox(Resx.ValueOfMaxLengthCannotBeLessMinimum, "Error", "");
            return;
        }

        // The minute limits get the same check and show the same message as the day limits.
        if (Convert.ToInt32(ASPxSpinEditMaxDurationMinutes.Value) < Convert.ToInt32(ASPxSpinEditMinDurationMinutes.Value))
        {
            ShowAlertBox(Resx.ValueOfMaxLengthCannotBeLessMinimum, "Error", "");
            return;
        }

        // Uses the same query-string rule as Page_Load to pick between insert and update.
        var isNew = Request.QueryString["idReasons"] == null;

        // In edit mode the DTO is the object held in the cached ReasonList, so GetReasonFromForm
        // changes the cached entry directly.
        var reasonDto = isNew ? new ReasonDto() : TimeTrackLogic.Logic.EmployeeDetails.ReasonList.FirstOrDefault(x => x.IdReasons == Guid.Parse(Request.QueryString["idReasons"].ToString()));

        GetReasonFromForm(reasonDto);

        bool res;
        if (isNew)
        {
            res = TimeTrackLogic.Logic.Database.AddReasonDto(reasonDto);
        }
        else
        {
            res = TimeTrackLogic.Logic.Database.UpdateReasonDto(reasonDto);
        }

        if (res)
        {
            if (isNew)
            {
                // A new reason is added to both cached lists, and each list is sorted again by
                // name with string.CompareTo so listings stay in order.
                TimeTrackLogic.Logic.AuxiliarTables.Reasons.Add(reasonDto);
                TimeTrackLogic.Logic.AuxiliarTables.Reasons.Sort((x, y) => x.Name.CompareTo(y.Name));
                TimeTrackLogic.Logic.EmployeeDetails.ReasonList.Add(reasonDto);
                TimeTrackLogic.Logic.EmployeeDetails.ReasonList.Sort((x, y) => x.Name.CompareTo(y.Name));
            }
            else
            {
                var index = TimeTrackLogic.Logic.AuxiliarTables.Reasons.FirstOrDefault(r => r.IdReasons == reasonDto.IdReasons);

                if (index != null) DeepClone(reasonDto);
            }

            // Collects the ids of the contingents checked on the form, parsed as Guids from the
            // item values. This happens whether or not the need-contingent box is checked.
            HashSet<Guid> checkedContingents = new HashSet<Guid>(
                ASPxCheckBoxList1.Items.Cast<DevExpress.Web.ListEditItem>()
                    .Where(item => item.Selected)
                    .Select(item => Guid.Parse(item.Value.ToString()))
            );

            // This diff compares against the links currently stored for this reason, read from the
            // database.
            List<ReasonContingentDto> storedContingents = TimeTrackLogic.Logic.Database.GetReasonContingentListDtoByReason(reasonDto.IdReasons) ?? new List<ReasonContingentDto>();
            HashSet<Guid> existingContingents = new HashSet<Guid>(
                storedContingents.Select(reasonContingent => reasonContingent.IdContingent)
            );

            // Set differences decide the link changes. With {A, B} checked and {B, C} stored, A is
            // added, C is removed and B is left alone, so unchanged links are never rewritten.
            IEnumerable<Guid> toAdd = checkedContingents.Except(existingContingents);
            IEnumerable<Guid> toRemove = existingContingents.Except(checkedContingents);

            foreach (Guid idContingent in toAdd)
            {
                // Each new link pairs the contingent with the saved reason's IdReasons.
                TimeTrackLogic.Logic.Database.AddReasonContingentDto(new ReasonContingentDto { IdContingent = idContingent, IdReasons = reasonDto.IdReasons });
            }

            foreach (Guid id in toRemove)
            {
                // Deletion needs the link's own id, which is looked up from the stored links.
                var rc = storedContingents.FirstOrDefault(r => r.IdContingent == id);
                if (rc != null) TimeTrackLogic.Logic.Database.DeleteReasonContingentDto(rc.IdReasonsContingent);
            }

            // The success alert sends the user back to the reason list. The error alerts below
            // pass no URL, so the user stays on the filled form.
            if (isNew) ShowAlertBox(Resx.ReasonCreatedSuccessfully, "Success", "ReasonList.aspx");
            else ShowAlertBox(Resx.ReasonUpdatedSuccessfully, "Success", "ReasonList.aspx");
        }
        else
        {
            if (isNew)
                ShowAlertBox(Resx.ErrorAddReason, "Error", "");
            else
                ShowAlertBox(Resx.ErrorUpdatingReason, "Error", "");
        }
    }

    /// <summary>
    /// Leaves the page without saving, so anything edited on the form is dropped.
    /// </summary>
    protected void Button1_Click(object sender, EventArgs e)
    {
        this.Page.Response.Redirect("ReasonList.aspx");
    }
    /// <summary>
    /// Only enables or disables the list and keeps its current selections.
    /// </summary>
    protected void ASPxCheckBoxNeedContingent_CheckedChanged(object sender, EventArgs e)
    {
        ASPxCheckBoxList1.Enabled = ASPxCheckBoxNeedContingent.Checked;
    }

    /// <summary>
    /// Keeps exactly one of work days and calendar days checked. Checking one clears the other, and
    /// unchecking one checks the other, so both can never be off together.
    /// </summary>
    protected void ASPxCheckBoxDaysWork_CheckedChanged(object sender, EventArgs e)
    {
        if (ASPxCheckBoxDaysWork.Checked)
        {
            if (ASPxCheckBoxDaysCalendar.Checked)
            {
                ASPxCheckBoxDaysCalendar.Checked = false;
            }
        }
        else
        {
            if (!ASPxCheckBoxDaysCalendar.Checked)
            {
                ASPxCheckBoxDaysCalendar.Checked = true;
            }
        }

    }

    protected void ASPxCheckBoxDaysCalendar_CheckedChanged(object sender, EventArgs e)
    {
        if (ASPxCheckBoxDaysCalendar.Checked)
        {
            if (ASPxCheckBoxDaysWork.Checked)
            {
                ASPxCheckBoxDaysWork.Checked = false;

            }
        }
        else
        {
            if (!ASPxCheckBoxDaysWork.Checked)
            {
                ASPxCheckBoxDaysWork.Checked = true;
            }
        }
    }

    /// <summary>
    /// Positive and negative balance counting exclude each other. Checking one clears the other,
    /// but unchecking one leaves the other as it is, so both may be off.
    /// </summary>
    protected void ASPxCheckBoxCountPositiveValue_CheckedChanged(object sender, EventArgs e)
    {
        if (ASPxCheckBoxCountPositiveValue.Checked)
        {
            ASPxCheckBoxNegativeReport.Checked = false;
        }

    }

    protected void ASPxCheckBoxNegativeReport_CheckedChanged(object sender, EventArgs e)
    {
        if (ASPxCheckBoxNegativeReport.Checked)
        {
            ASPxCheckBoxCountPositiveValue.Checked = false;
        }
    }

    /// <summary>
    /// Updates the combo's BackColor so that saving stores the Color that matches the chosen name,
    /// then redraws the normal preview.
    /// </summary>
    protected void ASPxComboBoxColor_SelectedIndexChanged(object sender, EventArgs e)
    {
        ASPxComboBoxColor.BackColor = Color.FromName(ASPxComboBoxColor.SelectedItem.ToString());
        UpdatePreviewColors();
    }

    protected void ASPxComboBoxTextColor_SelectedIndexChanged(object sender, EventArgs e)
    {
        ASPxComboBoxTextColor.BackColor = Color.FromName(ASPxComboBoxTextColor.SelectedItem.ToString());
        UpdatePreviewColors();
    }

    /// <summary>
    /// Same as the normal color handlers, but for the colors used when there are movements, with
    /// their own preview.
    /// </summary>
    protected void ASPxComboBoxBackColorWhenMovements_SelectedIndexChanged(object sender, EventArgs e)
    {
        ASPxComboBoxBackColorWhenMovements.BackColor = Color.FromName(ASPxComboBoxBackColorWhenMovements.SelectedItem.ToString());
        UpdatePreviewColorsWhenMovements();
    }

    protected void ASPxComboBoxTextColorWhenMovements_SelectedIndexChanged(object sender, EventArgs e)
    {
        ASPxComboBoxTextColorWhenMovements.BackColor = Color.FromName(ASPxComboBoxTextColorWhenMovements.SelectedItem.ToString());
        UpdatePreviewColorsWhenMovements();
    }

    /// <summary>
    /// Redraws the normal preview only when both color names are set, and otherwise leaves it as it
    /// was. When it does redraw, it also refreshes the preview text, which is shared by both
    /// previews.
    /// </summary>
    private void UpdatePreviewColors()
    {
        if (!string.IsNullOrEmpty(ASPxComboBoxColor.Text) &&
            !string.IsNullOrEmpty(ASPxComboBoxTextColor.Text))
        {
            try
            {
                // Converter os nomes de cores em objetos Color
                Color backColor = Color.FromName(ASPxComboBoxColor.Text);
                Color textColor = Color.FromName(ASPxComboBoxTextColor.Text);

                // Definir cores na preview
                ASPxTextBoxPreview.BackColor = backColor;
                ASPxTextBoxPreview.ForeColor = textColor;

                // Atualizar também o texto da preview para garantir que esteja atualizado
                UpdatePreviewText();
            }
            catch
            {
                // Se ocorrer erro na conversão das cores, usar valores padrão
                ASPxTextBoxPreview.BackColor = Color.White;
                ASPxTextBoxPreview.ForeColor = Color.Blue;
            }
        }
    }

    /// <summary>
    /// Works like UpdatePreviewColors but uses the when-movements combo boxes and preview box. It
    /// calls the same UpdatePreviewText, so it rewrites the text of both previews too.
    /// </summary>
    private void UpdatePreviewColorsWhenMovements()
    {
        if (!string.IsNullOrEmpty(ASPxComboBoxBackColorWhenMovements.Text) &&
            !string.IsNullOrEmpty(ASPxComboBoxTextColorWhenMovements.Text))
        {
            try
            {
                // Converter os nomes de cores em objetos Color
                Color backColor = Color.FromName(ASPxComboBoxBackColorWhenMovements.Text);
                Color textColor = Color.FromName(ASPxComboBoxTextColorWhenMovements.Text);

                // Definir cores na preview
                ASPxTextBoxPreviewWhenMovements.BackColor = backColor;
                ASPxTextBoxPreviewWhenMovements.ForeColor = textColor;

                // Atualizar também o texto da preview para garantir que esteja atualizado
                UpdatePreviewText();
            }
            catch
            {
                // Se ocorrer erro na conversão das cores, usar valores padrão
                ASPxTextBoxPreviewWhenMovements.BackColor = Color.White;
                ASPxTextBoxPreviewWhenMovements.ForeColor = Color.Blue;
            }
        }
    }

    /// <summary>
    /// Changing the name or the abbreviation refreshes only the preview text, not the colors.
    /// </summary>
    protected void ASPxTextBoxName_TextChanged(object sender, EventArgs e)
    {
        UpdatePreviewText();
    }

    protected void ASPxTextBoxabbreviation_TextChanged(object sender, EventArgs e)
    {
        UpdatePreviewText();
    }

    /// <summary>
    /// Builds "abbreviation - name" for both previews and puts fixed placeholder words in place of
    /// any part that is empty. An abbreviation "V" with the name "Vacation" gives "V - Vacation",
    /// and with no name the placeholder follows "V - ".
    /// </summary>
    private void UpdatePreviewText()
    {
        string previewText = "Abreviatura - Nome";
        if (!string.IsNullOrEmpty(ASPxTextBoxabbreviation.Text) &&
            !string.IsNullOrEmpty(ASPxTextBoxName.Text))
        {
            previewText = ASPxTextBoxabbreviation.Text + " - " + ASPxTextBoxName.Text;
        }
        else if (!string.IsNullOrEmpty(ASPxTextBoxabbreviation.Text))
        {
            previewText = ASPxTextBoxabbreviation.Text + " - Nome";
        }
        else if (!string.IsNullOrEmpty(ASPxTextBoxName.Text))
        {
            previewText = "Abreviatura - " + ASPxTextBoxName.Text;
        }
        ASPxTextBoxPreview.Text = previewText;
        ASPxTextBoxPreviewWhenMovements.Text = previewText;
    }
}
