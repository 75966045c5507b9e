/*
 * Holds the page logic for applying one set of hour-package settings to a group of already
 * selected employees. On the first request it localizes the captions, fills the three day pickers
 * with every day plus holiday selected, and enables or disables the whole form to match the master
 * checkbox. Changing that checkbox re-runs the same enable/disable step. Saving walks the selected
 * employee ids: for each one it stores the master flag on the employee, then loads that employee's
 * parameter object, overwrites its hour-package fields from the form and saves it. Three
 * value-change handlers clear related spin edits on the server so that conflicting fields are not
 * left positive together.
 */
using DevExpress.Web;
using System;
using time.track.logic.Dtos;
using static time.track.utils.Shared;
using System.Linq;
using resource = time.track.resources.Resources;
using SharedUtils = time.track.logic.SharedUtils;

namespace time.track_portal.EmployeesDataAssignment
{
    public partial class PanelPackageHours : BasePageExtended
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // When access validation fails the handler returns at once, so no captions, audit
            // entry, list binding or enabling happen for that request.
            if (!ValidateUserAccess())
                return;
            
            // Captions are set before the first-request check, so they are reassigned from the
            // resources on every postback and callback, not only on the first render.
            loadLanguageResources();
            // Binding and enabling run only on the first GET. Page_Load runs before postback event
            // handlers, so rebinding here on a postback would reset every day list to all-selected
            // before ButtonSave_Click could read the user's choice.
            if (!IsCallback && !IsPostBack)
            {
                // The view audit is written only on the first request, so later postbacks from the
                // same page do not add more entries.
                AddViewPageAudit("DataAtribs", "PackageHours");
                BuildListBox();
                UpdatePackageHoursConfigurations();
            }
        }

        /// <summary>
        /// Copies the localized captions and tooltips onto the controls. Most captions get a
        /// trailing ':' and the six percentage captions get ' (%):'. A few, such as the
        /// accumulate-minutes label and the holiday fixed value label, are used exactly as stored.
        /// </summary>
        private void loadLanguageResources()
        {
            ASPxCheckBoxDifferentPackageHoursConfigurations.Text = resource.Localization.Resx.difPackageHours;
            ButtonSave.Text = resource.Localization.Resx.Confirm;
            ASPxCheckBoxAutomaticallyApproved.Text = resource.Localization.Resx.ApprovePackageHoursAutomatically;
            ASPxCheckBoxNegativeValues.Text = resource.Localization.Resx.AllowNegativeTotalValues;
            ASPxLabelDaysToUsePackageHours.Text = resource.Localization.Resx.DaysUsingPackageHoursPositive + ":";
            ASPxLabelDaysToUsePackageHoursNegative.Text = resource.Localization.Resx.DaysUsingPackageHoursNegative + ":";
            ASPxCheckBoxHourPackagePermitDiscountEffectiveWorkLessThanExpectedWork.Text = resource.Localization.Resx.DiscountPackageHoursIfEffectiveWorkLessExpected;
            ASPxCheckBoxAutomaticallyUsePackageHoursAbsences.Text = resource.Localization.Resx.AutomaticallyDeductPackageHoursInFaults;
            ASPxCheckBoxAutomaticallyUsePackageHoursDelays.Text = resource.Localization.Resx.AutomaticallyDeductPackageHoursInDelays;
            ASPxCheckBoxPermitDiscountFullDayOfAbsence.Text = resource.Localization.Resx.AllowDiscountIfTheEmployeeLacksAFullDay;
            ASPxCheckBoxHolidayFullDay.Text = resource.Localization.Resx.WorkOnHolidaysFullDayWorkAccountForPackageHours;
            ASPxLabelMinDayMinutes.Text = resource.Localization.Resx.TimeMinToCountPerDayMinutes + ":";
            ASPxLabelMaxDayMinutes.Text = resource.Localization.Resx.MaximumTimeToCountPerDayMinutes + ":";
            ASPxLabelMaxMonthMinutes.Text = resource.Localization.Resx.MaximumAmountPerMonthMinutes + ":";
            ASPxLabelMaxMonthPass.Text = resource.Localization.Resx.MinutesThatGoToNextMonth + ":";
            ASPxLabelHourPackageMaxQuarterPass.Text = resource.Localization.Resx.HourPackageMaxQuarterPass + ":";
            ASPxSpinEditHourPackageMaxQuarterPass.ToolTip = resource.Localization.Resx.HourPackageMaxQuarterPassInfo;
            ASPxCheckBoxHourPackageNotCountNightWork.Text = resource.Localization.Resx.HourPackageNotCountNightWork;
            ASPxLabelHourPackageFirstToExtraHours.Text = resource.Localization.Resx.HourPackageFirstToExtraHours + ":";
            ASPxSpinEditHourPackageFirstToExtraHours.ToolTip = resource.Localization.Resx.HourPackageFirstToExtraHoursInfo;
            ASPxLabelHourPackageFirstToPackageHours.Text = resource.Localization.Resx.HourPackageFirstToPackageHours + ":";
            ASPxSpinEditHourPackageFirstToPackageHours.ToolTip = resource.Localization.Resx.HourPackageFirstToPackageHoursInfo;
            ASPxLabelHoursPackagePercent.Text = resource.Localization.Resx.HoursPackagePercent + ":";
            ASPxSpinEditHoursPackagePercent.ToolTip = resource.Localization.Resx.HoursPackagePercentInfo;
            ASPxLabelHourPackageMaxDayMinutesNegative.Text = resource.Localization.Resx.MaximumTimeToCountPerDayMinutesNegative + ":";
            ASPxLabelHourPackageMaxMonthMinutesNegative.Text = resource.Localization.Resx.MaximumAmountPerMonthMinutesNegative + ":";
            ASPxLabelHourPackageNumberOfMinutesToAccumulateForEachExtraHours.Text = resource.Localization.Resx.NumberOfMinutesToAccumulateForEachOvertime;
            ASPxSpinEditHourPackageNumberOfMinutesToAccumulateForEachExtraHours.ToolTip = resource.Localization.Resx.NumberOfMinutesToAccumulateForEachOvertimeInfo;
            ASPxLabelHourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours.Text = resource.Localization.Resx.DaysWhereTheParameterNumberOfMinutesToAccumulateForEachOvertimeIsUsed + ":";
            ASPxCheckBoxHourPackageOnlyUnroundedTimeOfExtraHoursCounts.Text = resource.Localization.Resx.OnlyTheUnroundedTimeOfOvertimeCountsForTheHourlyPool;
            ASPxCheckBoxHourPackageOnlyUnroundedTimeOfExtraHoursCounts.ToolTip = resource.Localization.Resx.OnlyTheUnroundedTimeOfOvertimeCountsForTheHourlyPoolInfo;
            ASPxLabelHourPackageFirstHourPercentage.Text = resource.Localization.Resx.PercentageOfFirstHour + " (%):";
            ASPxLabelHourPackageSecondHourPercentage.Text = resource.Localization.Resx.PercentageOfSecondHour + " (%):";
            ASPxLabelHourPackageThirdHourPercentage.Text = resource.Localization.Resx.PercentageOfThirdHour + " (%):";
            ASPxLabelHourPackageSaturdayPercentage.Text = resource.Localization.Resx.PercentageOfHoursWorkedOnSaturdays + " (%):";
            ASPxLabelHourPackageSundayPercentage.Text = resource.Localization.Resx.PercentageOfHoursWorkedOnSundays + " (%):";
            ASPxLabelHourPackageHolidayPercentage.Text = resource.Localization.Resx.PercentageOfHoursWorkedOnHolidays + " (%):";
            ASPxCheckBoxHourPackageNeedEmployeeJustification.Text = resource.Localization.Resx.JustificationByTheEmployeeBeforeGoingToApproval;
            ASPxLabelHourPackageHolidayFixedValue.Text = resource.Localization.Resx.hourPackageHolidayFixedValue;
            ASPxSpinEditHourPackageHolidayFixedValue.ToolTip = resource.Localization.Resx.hourPackageHolidayFixedValueInfo;
            ASPxLabelHourPackageHolidayMinTimeToUseFixedValue.Text = resource.Localization.Resx.hourPackageHolidayMinTimeToUseFixedValue;
            ASPxSpinEditHourPackageHolidayMinTimeToUseFixedValue.ToolTip = resource.Localization.Resx.hourPackageHolidayMinTimeToUseFixedValueInfo;
        }

        /// <summary>
        /// Resets all three day pickers to the full set. Each inner list box is cleared, bound to
        /// the week-day-with-holiday data and fully selected. Each drop-down's text is then
        /// rewritten to the localized day names, so the closed drop-down shows the same
        /// all-selected state.
        /// </summary>
        private void BuildListBox()
        {
            // The list box sits inside the drop-down, so it is found by id and may come back null.
            // A missing list box only skips that picker; the drop-down text below is still set.
            var lb = GetListBoxDaysToUsePackageHours();
            if (lb != null)
            {
                lb.Items.Clear();
                lb.DataSource = WeekDayDto.GetDataWithHoliday();
                lb.DataBind();
                // Selecting everything makes every day, holiday included, the default. This is
                // what ButtonSave_Click reads back if the user leaves the picker unchanged.
                lb.SelectAll();
            }

            // Same reset for the picker used by the negative-balance setting; it gets its own copy
            // of the day data.
            var lbNegative = GetListBoxDaysToUsePackageHoursNegative();
            if (lbNegative != null)
            {
                lbNegative.Items.Clear();
                lbNegative.DataSource = WeekDayDto.GetDataWithHoliday();
                lbNegative.DataBind();
                lbNegative.SelectAll();
            }

            // Same reset for the picker that limits on which days the
            // accumulate-minutes-per-overtime setting applies.
            var listBoxHourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours = GetListBoxHourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours();
            if (listBoxHourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours != null)
            {
                listBoxHourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours.Items.Clear();
                listBoxHourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours.DataSource = WeekDayDto.GetDataWithHoliday();
                listBoxHourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours.DataBind();
                listBoxHourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours.SelectAll();
            }

            // The displayed text is built by hand rather than taken from the list box. It is the
            // eight localized names, each followed by ';', so with English resources it ends in
            // 'Saturday;Holiday;' including the trailing separator.
            ASPxDropDownEditPackagePos.Text =
                resource.Localization.Resx.Sunday + ";" +
                resource.Localization.Resx.Monday + ";" +
                resource.Localization.Resx.Tuesday + ";" +
                resource.Localization.Resx.Wednesday + ";" +
                resource.Localization.Resx.Thursday + ";" +
                resource.Localization.Resx.Friday + ";" +
                resource.Localization.Resx.Saturday + ";" +
                resource.Localization.Resx.Holiday + ";";

            ASPxDropDownEditDaysToUsePackageHoursNegative.Text =
                resource.Localization.Resx.Sunday + ";" +
                resource.Localization.Resx.Monday + ";" +
                resource.Localization.Resx.Tuesday + ";" +
                resource.Localization.Resx.Wednesday + ";" +
                resource.Localization.Resx.Thursday + ";" +
                resource.Localization.Resx.Friday + ";" +
                resource.Localization.Resx.Saturday + ";" +
                resource.Localization.Resx.Holiday + ";";

            ASPxDropDownEditHourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours.Text =
                resource.Localization.Resx.Sunday + ";" +
                resource.Localization.Resx.Monday + ";" +
                resource.Localization.Resx.Tuesday + ";" +
                resource.Localization.Resx.Wednesday + ";" +
                resource.Localization.Resx.Thursday + ";" +
                resource.Localization.Resx.Friday + ";" +
                resource.Localization.Resx.Saturday + ";" +
                resource.Localization.Resx.Holiday + ";";
        }

        /// <summary>
        /// Looks up the list box by id inside its drop-down. It returns null when no control has
        /// that id, and the cast throws InvalidCastException if the id belongs to a control of
        /// another type.
        /// </summary>
        private ASPxListBox GetListBoxDaysToUsePackageHours()
        {
            return (ASPxListBox)ASPxDropDownEditPackagePos.FindControl("packagePos");
        }


        /// <summary>
        /// Same lookup for the negative-days list box; the id string must match the control id
        /// inside the drop-down.
        /// </summary>
        private ASPxListBox GetListBoxDaysToUsePackageHoursNegative()
        {
            return (ASPxListBox)ASPxDropDownEditDaysToUsePackageHoursNegative.FindControl("listBoxDaysToUsePackageHoursNegative");
        }

        /// <summary>
        /// Same lookup for the accumulate-minutes days list box.
        /// </summary>
        private ASPxListBox GetListBoxHourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours()
        {
            return (ASPxListBox)ASPxDropDownEditHourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours.FindControl("listBoxHourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours");
        }

        /// <summary>
        /// Applies the current form to each selected employee in turn; each employee gets two
        /// separate writes.
        /// </summary>
        protected void ButtonSave_Click(object sender, EventArgs e)
        {
            // The selected ids come from the base page. Nothing here filters duplicates, so an id
            // listed twice is simply saved twice with the same values.
            foreach (var idEmployee in this.EmployeesDataAssignmentIdsSelected)
            {
                // Ids with no match in AuxiliarTables.Employees are skipped without a message.
                var employee = AuxiliarTables.Employees.FirstOrDefault(x => x.IdEmployees == idEmployee);
                if (employee != null)
                {
                    // The master checkbox is stored on the employee record as 1 or 0 and persisted
                    // before the parameter object is fetched.
                    employee.DifferentPackageHoursConfigurations = ASPxCheckBoxDifferentPackageHoursConfigurations.Checked ? 1 : 0;
                    Database.UpdateEmployeeDto(employee);

                    // The parameter object is fetched per employee, and the assignments below do
                    // not depend on the master checkbox. Fields the form does not set keep
                    // whatever the fetched object already held.
                    var employeeParameters = Core.GetEmployeeParametersDto(employee);
                    employeeParameters.HoursPackageAutomaticallyApproved = ASPxCheckBoxAutomaticallyApproved.Checked;
                    employeeParameters.HoursPackageNegativeValues = ASPxCheckBoxNegativeValues.Checked;
                    employeeParameters.HourPackageNeedEmployeeJustification = ASPxCheckBoxHourPackageNeedEmployeeJustification.Checked;

                    // The three day pickers are stored as the value GetListBoxSelectedValues
                    // returns for the list box, with ';' passed as the separator argument.
                    employeeParameters.HourPackageDayToUse = GetListBoxSelectedValues(GetListBoxDaysToUsePackageHours(), ";");
                    employeeParameters.HourPackageDayToUseNegative = GetListBoxSelectedValues(GetListBoxDaysToUsePackageHoursNegative(), ";");
                    employeeParameters.HourPackageOnlyUnroundedTimeOfExtraHoursCounts = ASPxCheckBoxHourPackageOnlyUnroundedTimeOfExtraHoursCounts.Checked;
                    employeeParameters.HourPackagePermitDiscountEffectiveWorkLessThanExpectedWork = ASPxCheckBoxHourPackagePermitDiscountEffectiveWorkLessThanExpectedWork.Checked;
                    employeeParameters.HourPackageFullDayHoliday = ASPxCheckBoxHolidayFullDay.Checked;
                    employeeParameters.HourPackageNotCountNightWork = ASPxCheckBoxHourPackageNotCountNightWork.Checked;
                    employeeParameters.HourPackageUseAutomaticallyAbsences = ASPxCheckBoxAutomaticallyUsePackageHoursAbsences.Checked;
                    employeeParameters.HourPackageUseAutomaticallyDelays = ASPxCheckBoxAutomaticallyUsePackageHoursDelays.Checked;
                    employeeParameters.HourPackagePermitDiscountFullDayOfAbsence = ASPxCheckBoxPermitDiscountFullDayOfAbsence.Checked;
                    // Each spin edit value goes through SharedUtils.GetInt before it is stored.
                    // The minutes, percentages and fixed values are all kept as whole numbers.
                    employeeParameters.HourPackageMinDayMinutes = SharedUtils.GetInt(ASPxSpinEditMinDayMinutes.Value);
                    employeeParameters.HourPackageMaxDayMinutes = SharedUtils.GetInt(ASPxSpinEditMaxDayMinutes.Value);
                    employeeParameters.HourPackageMaxDayMinutesNegative = SharedUtils.GetInt(ASPxSpinEditHourPackageMaxDayMinutesNegative.Value);
                    employeeParameters.HourPackageMaxMonthMinutes = SharedUtils.GetInt(ASPxSpinEditMaxMonthMinutes.Value);
                    employeeParameters.HourPackageMaxMonthMinutesNegative = SharedUtils.GetInt(ASPxSpinEditHourPackageMaxMonthMinutesNegative.Value);
                    employeeParameters.HourPackageMaxMonthPass = SharedUtils.GetInt(ASPxSpinEditMaxMonthPass.Value);
                    employeeParameters.HourPackageMaxQuarterPass = SharedUtils.GetInt(ASPxSpinEditHourPackageMaxQuarterPass.Value);
                    employeeParameters.HourPackageFirstToExtraHours = SharedUtils.GetInt(ASPxSpinEditHourPackageFirstToExtraHours.Value);
                    employeeParameters.HourPackageFirstToPackageHours = SharedUtils.GetInt(ASPxSpinEditHourPackageFirstToPackageHours.Value);
                    employeeParameters.HoursPackagePercent = SharedUtils.GetInt(ASPxSpinEditHoursPackagePercent.Value);
                    employeeParameters.HourPackageNumberOfMinutesToAccumulateForEachExtraHours = SharedUtils.GetInt(ASPxSpinEditHourPackageNumberOfMinutesToAccumulateForEachExtraHours.Value);
                    // This day list is read from its own list box, separate from the positive and
                    // negative day lists above.
                    employeeParameters.HourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours = GetListBoxSelectedValues(GetListBoxHourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours(), ";");
                    employeeParameters.HourPackageFirstHourPercentage = SharedUtils.GetInt(ASPxSpinEditHourPackageFirstHourPercentage.Value);
                    employeeParameters.HourPackageSecondHourPercentage = SharedUtils.GetInt(ASPxSpinEditHourPackageSecondHourPercentage.Value);
                    employeeParameters.HourPackageThirdHourPercentage = SharedUtils.GetInt(ASPxSpinEditHourPackageThirdHourPercentage.Value);
                    employeeParameters.HourPackageSaturdayPercentage = SharedUtils.GetInt(ASPxSpinEditHourPackageSaturdayPercentage.Value);
                    employeeParameters.HourPackageSundayPercentage = SharedUtils.GetInt(ASPxSpinEditHourPackageSundayPercentage.Value);
                    employeeParameters.HourPackageHolidayPercentage = SharedUtils.GetInt(ASPxSpinEditHourPackageHolidayPercentage.Value);
                    employeeParameters.HourPackageHolidayFixedValue = SharedUtils.GetInt(ASPxSpinEditHourPackageHolidayFixedValue.Value);
                    employeeParameters.HourPackageHolidayMinTimeToUseFixedValue = SharedUtils.GetInt(ASPxSpinEditHourPackageHolidayMinTimeToUseFixedValue.Value);
                    // The parameters are saved with the employee they belong to, once per matched
                    // employee inside the loop.
                    Core.SaveEmployeeParametersDto(employeeParameters, employee);
                }
            }

           // The success alert appears after the loop whatever happened in it, including when no
           // id was selected or none matched an employee.
           ShowAlertBox(resource.Localization.Resx.PackageHoursSuccess, "Success");
        }

        /// <summary>
        /// Runs when the master checkbox changes and re-applies the enabled state of the whole
        /// form.
        /// </summary>
        protected void ASPxCheckBoxDifferentPackageHoursConfigurations_CheckedChanged(object sender, EventArgs e)
        {
            UpdatePackageHoursConfigurations();
        }

        /// <summary>
        /// Switches the hour-package inputs on or off to match the master checkbox. The master
        /// checkbox and the save button are not part of the toggled set. Any exception is logged
        /// and swallowed, so Page_Load and the change handler still finish.
        /// </summary>
        private void UpdatePackageHoursConfigurations()
        {
            try
            {
                // Checked means the hour-package settings can be edited.
                if (ASPxCheckBoxDifferentPackageHoursConfigurations.Checked)
                {
                    ASPxCheckBoxAutomaticallyUsePackageHoursDelays.Enabled = true;
                    ASPxCheckBoxPermitDiscountFullDayOfAbsence.Enabled = true;
                    ASPxCheckBoxHolidayFullDay.Enabled = true;
                    ASPxDropDownEditPackagePos.Enabled = true;
                    ASPxDropDownEditDaysToUsePackageHoursNegative.Enabled = true;
                    ASPxCheckBoxAutomaticallyUsePackageHoursAbsences.Enabled = true;
                    ASPxCheckBoxHourPackagePermitDiscountEffectiveWorkLessThanExpectedWork.Enabled = true;
                    ASPxCheckBoxAutomaticallyApproved.Enabled = true;
                    ASPxCheckBoxNegativeValues.Enabled = true;
                    ASPxSpinEditMinDayMinutes.Enabled = true;
                    ASPxSpinEditMaxDayMinutes.Enabled = true;
                    ASPxSpinEditMaxMonthMinutes.Enabled = true;
                    ASPxSpinEditMaxMonthPass.Enabled = true;
                    ASPxSpinEditHourPackageMaxQuarterPass.Enabled = true;
                    ASPxCheckBoxHourPackageNotCountNightWork.Enabled = true;
                    ASPxSpinEditHourPackageFirstToExtraHours.Enabled = true;
                    ASPxSpinEditHourPackageFirstToPackageHours.Enabled = true;
                    ASPxSpinEditHoursPackagePercent.Enabled = true;
                    ASPxSpinEditHourPackageMaxDayMinutesNegative.Enabled = true;
                    ASPxSpinEditHourPackageMaxMonthMinutesNegative.Enabled = true;
                    ASPxSpinEditHourPackageNumberOfMinutesToAccumulateForEachExtraHours.Enabled = true;
                    ASPxCheckBoxHourPackageOnlyUnroundedTimeOfExtraHoursCounts.Enabled = true;
                    ASPxDropDownEditHourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours.Enabled = true;
                    ASPxSpinEditHourPackageFirstHourPercentage.Enabled = true;
                    ASPxSpinEditHourPackageSecondHourPercentage.Enabled = true;
                    ASPxSpinEditHourPackageThirdHourPercentage.Enabled = true;
                    ASPxSpinEditHourPackageSaturdayPercentage.Enabled = true;
                    ASPxSpinEditHourPackageSundayPercentage.Enabled = true;
                    ASPxSpinEditHourPackageHolidayPercentage.Enabled = true;
                    ASPxCheckBoxHourPackageNeedEmployeeJustification.Enabled = true;
                    ASPxSpinEditHourPackageHolidayFixedValue.Enabled = true;
                    ASPxSpinEditHourPackageHolidayMinTimeToUseFixedValue.Enabled = true;
                    // Turning the option on rebuilds the day pickers. This resets all three to
                    // every day selected and overwrites any earlier day choice on the page.
                    BuildListBox();
                }
                else
                {
                    // The off branch toggles the same controls as the on branch, in a different
                    // order.
                    ASPxDropDownEditPackagePos.Enabled = false;
                    ASPxDropDownEditDaysToUsePackageHoursNegative.Enabled = false;
                    ASPxCheckBoxAutomaticallyUsePackageHoursAbsences.Enabled = false;
                    ASPxCheckBoxHourPackagePermitDiscountEffectiveWorkLessThanExpectedWork.Enabled = false;
                    ASPxCheckBoxAutomaticallyApproved.Enabled = false;
                    ASPxCheckBoxNegativeValues.Enabled = false;
                    ASPxSpinEditMinDayMinutes.Enabled = false;
                    ASPxSpinEditMaxDayMinutes.Enabled = false;
                    ASPxSpinEditMaxMonthMinutes.Enabled = false;
                    ASPxSpinEditMaxMonthPass.Enabled = false;
                    ASPxSpinEditHourPackageMaxQuarterPass.Enabled = false;
                    ASPxCheckBoxAutomaticallyUsePackageHoursDelays.Enabled = false;
                    ASPxCheckBoxPermitDiscountFullDayOfAbsence.Enabled = false;
                    ASPxCheckBoxHolidayFullDay.Enabled = false;
                    ASPxCheckBoxHourPackageNotCountNightWork.Enabled = false;
                    // Only the captions of the day drop-downs are blanked here. Turning the option
                    // back on calls BuildListBox, which writes them again.
                    ASPxDropDownEditPackagePos.Text = "";
                    ASPxDropDownEditDaysToUsePackageHoursNegative.Text = "";
                    ASPxSpinEditHourPackageFirstToExtraHours.Enabled = false;
                    ASPxSpinEditHourPackageFirstToPackageHours.Enabled = false;
                    ASPxSpinEditHoursPackagePercent.Enabled = false;
                    ASPxSpinEditHourPackageMaxDayMinutesNegative.Enabled = false;
                    ASPxSpinEditHourPackageMaxMonthMinutesNegative.Enabled = false;
                    ASPxSpinEditHourPackageNumberOfMinutesToAccumulateForEachExtraHours.Enabled = false;
                    ASPxCheckBoxHourPackageOnlyUnroundedTimeOfExtraHoursCounts.Enabled = false;
                    ASPxDropDownEditHourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours.Enabled = false;
                    ASPxDropDownEditHourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours.Text = "";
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
            catch (Exception exp)
            {
                // The error is logged with an empty message; the exception object carries the
                // details.
                Log.Error("", exp);
            }
        }

        /// <summary>
        /// When this value becomes positive, the two related fields are cleared. For example,
        /// entering 60 here sets FirstToPackageHours and HoursPackagePercent to 0 on the server.
        /// </summary>
        protected void ASPxSpinEditHourPackageFirstToExtraHours_ValueChanged(object sender, EventArgs e)
        {
            // Convert.ToInt32 turns a null Value into 0, so clearing this field leaves the other
            // two as they are.
            if (Convert.ToInt32(ASPxSpinEditHourPackageFirstToExtraHours.Value) > 0)
            {
                ASPxSpinEditHourPackageFirstToPackageHours.Value = 0;
                ASPxSpinEditHoursPackagePercent.Value = 0;
            }           
        }

        /// <summary>
        /// Mirror of the handler above: a positive percent clears FirstToExtraHours and
        /// FirstToPackageHours. For example, 50 here sets both to 0.
        /// </summary>
        protected void ASPxSpinEditHoursPackagePercent_ValueChanged(object sender, EventArgs e)
        {
            // Zero or an empty value (null converts to 0) changes nothing.
            if (Convert.ToInt32(ASPxSpinEditHoursPackagePercent.Value) > 0)
            {
                ASPxSpinEditHourPackageFirstToExtraHours.Value = 0;
                ASPxSpinEditHourPackageFirstToPackageHours.Value = 0;
            }
        }

        protected void ASPxSpinEditHourPackageFirstToPackageHours_ValueChanged(object sender, EventArgs e)
        {
            if (Convert.ToInt32(ASPxSpinEditHoursPackagePercent.Value) > 0)
            {
                ASPxSpinEditHourPackageFirstToExtraHours.Value = 0;
                ASPxSpinEditHourPackageFirstToPackageHours.Value = 0;
            }
        }
    }
}
