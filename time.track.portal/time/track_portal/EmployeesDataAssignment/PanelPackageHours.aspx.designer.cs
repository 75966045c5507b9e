namespace time.track_portal.EmployeesDataAssignment
{
    public partial class PanelPackageHours
    {
        protected global::System.Web.UI.UpdatePanel UpdatePanel1;
        protected global::DevExpress.Web.ASPxButton ButtonSave;
        protected global::DevExpress.Web.ASPxCheckBox ASPxCheckBoxDifferentPackageHoursConfigurations;
        protected global::DevExpress.Web.ASPxCheckBox ASPxCheckBoxAutomaticallyApproved;
        protected global::DevExpress.Web.ASPxCheckBox ASPxCheckBoxNegativeValues;
        protected global::DevExpress.Web.ASPxCheckBox ASPxCheckBoxHourPackageNeedEmployeeJustification;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelDaysToUsePackageHours;
        protected global::DevExpress.Web.ASPxDropDownEdit ASPxDropDownEditPackagePos;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelDaysToUsePackageHoursNegative;
        protected global::DevExpress.Web.ASPxDropDownEdit ASPxDropDownEditDaysToUsePackageHoursNegative;
        protected global::DevExpress.Web.ASPxCheckBox ASPxCheckBoxHourPackageOnlyUnroundedTimeOfExtraHoursCounts;
        protected global::DevExpress.Web.ASPxCheckBox ASPxCheckBoxHourPackagePermitDiscountEffectiveWorkLessThanExpectedWork;
        protected global::DevExpress.Web.ASPxCheckBox ASPxCheckBoxHolidayFullDay;
        protected global::DevExpress.Web.ASPxCheckBox ASPxCheckBoxHourPackageNotCountNightWork;
        protected global::DevExpress.Web.ASPxCheckBox ASPxCheckBoxAutomaticallyUsePackageHoursAbsences;
        protected global::DevExpress.Web.ASPxCheckBox ASPxCheckBoxAutomaticallyUsePackageHoursDelays;
        protected global::DevExpress.Web.ASPxCheckBox ASPxCheckBoxPermitDiscountFullDayOfAbsence;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelMinDayMinutes;
        protected global::DevExpress.Web.ASPxSpinEdit ASPxSpinEditMinDayMinutes;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelMaxDayMinutes;
        protected global::DevExpress.Web.ASPxSpinEdit ASPxSpinEditMaxDayMinutes;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelHourPackageMaxDayMinutesNegative;
        protected global::DevExpress.Web.ASPxSpinEdit ASPxSpinEditHourPackageMaxDayMinutesNegative;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelMaxMonthMinutes;
        protected global::DevExpress.Web.ASPxSpinEdit ASPxSpinEditMaxMonthMinutes;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelHourPackageMaxMonthMinutesNegative;
        protected global::DevExpress.Web.ASPxSpinEdit ASPxSpinEditHourPackageMaxMonthMinutesNegative;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelMaxMonthPass;
        protected global::DevExpress.Web.ASPxSpinEdit ASPxSpinEditMaxMonthPass;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelHourPackageMaxQuarterPass;
        protected global::DevExpress.Web.ASPxSpinEdit ASPxSpinEditHourPackageMaxQuarterPass;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelHourPackageFirstToExtraHours;
        protected global::DevExpress.Web.ASPxSpinEdit ASPxSpinEditHourPackageFirstToExtraHours;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelHourPackageFirstToPackageHours;
        protected global::DevExpress.Web.ASPxSpinEdit ASPxSpinEditHourPackageFirstToPackageHours;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelHoursPackagePercent;
        protected global::DevExpress.Web.ASPxSpinEdit ASPxSpinEditHoursPackagePercent;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelHourPackageNumberOfMinutesToAccumulateForEachExtraHours;
        protected global::DevExpress.Web.ASPxSpinEdit ASPxSpinEditHourPackageNumberOfMinutesToAccumulateForEachExtraHours;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelHourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours;
        protected global::DevExpress.Web.ASPxDropDownEdit ASPxDropDownEditHourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelHourPackageFirstHourPercentage;
        protected global::DevExpress.Web.ASPxSpinEdit ASPxSpinEditHourPackageFirstHourPercentage;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelHourPackageSecondHourPercentage;
        protected global::DevExpress.Web.ASPxSpinEdit ASPxSpinEditHourPackageSecondHourPercentage;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelHourPackageThirdHourPercentage;
        protected global::DevExpress.Web.ASPxSpinEdit ASPxSpinEditHourPackageThirdHourPercentage;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelHourPackageSaturdayPercentage;
        protected global::DevExpress.Web.ASPxSpinEdit ASPxSpinEditHourPackageSaturdayPercentage;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelHourPackageSundayPercentage;
        protected global::DevExpress.Web.ASPxSpinEdit ASPxSpinEditHourPackageSundayPercentage;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelHourPackageHolidayPercentage;
        protected global::DevExpress.Web.ASPxSpinEdit ASPxSpinEditHourPackageHolidayPercentage;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelHourPackageHolidayFixedValue;
        protected global::DevExpress.Web.ASPxSpinEdit ASPxSpinEditHourPackageHolidayFixedValue;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelHourPackageHolidayMinTimeToUseFixedValue;
        protected global::DevExpress.Web.ASPxSpinEdit ASPxSpinEditHourPackageHolidayMinTimeToUseFixedValue;
    }
}
