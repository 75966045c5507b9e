<%@ Page Language="C#" AutoEventWireup="true" Inherits="Configuration" MasterPageFile="~/Site.Master" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h1><dx:ASPxLabel ID="PageHeaderLabel" runat="server" /></h1>
    <dx:ASPxButton ID="ButtonSave" runat="server" OnClick="ButtonSave_Click" /> <dx:ASPxButton ID="ButtonBack" runat="server" OnClick="ButtonBack_Click" />
    <dx:ASPxPageControl ID="ASPxPageControl1" runat="server"><TabPages>
    <dx:TabPage Name="Company" Text="Company"><ContentCollection><dx:ContentControl runat="server">
        <div><dx:ASPxLabel ID="ASPxLabelLogo" runat="server" /></div>
        <div><dx:ASPxCallbackPanel ID="ASPxCallbackPanel1" runat="server" OnCallback="ASPxCallbackPanel1_Callback"><PanelCollection><dx:PanelContent runat="server"><dx:ASPxImage ID="ASPxImagePhoto" runat="server" /></dx:PanelContent></PanelCollection></dx:ASPxCallbackPanel><dx:ASPxUploadControl ID="UploadControl" runat="server" ShowUploadButton="true" OnFileUploadComplete="UploadControl_FileUploadComplete" /></div>
        <div><dx:ASPxTextBox ID="ASPxTextBoxAddress" runat="server" /></div>
        <div><dx:ASPxTextBox ID="ASPxTextBoxCity" runat="server" /></div>
        <div><dx:ASPxLabel ID="ASPxLabelCompanyName" runat="server" /> <dx:ASPxTextBox ID="ASPxTextBoxCompanyName" runat="server" /></div>
        <div><dx:ASPxLabel ID="ASPxLabelCountry" runat="server" /> <dx:ASPxTextBox ID="ASPxTextBoxCountry" runat="server" /></div>
        <div><dx:ASPxLabel ID="ASPxLabelEmail" runat="server" /> <dx:ASPxTextBox ID="ASPxTextBoxEmail" runat="server" /></div>
        <div><dx:ASPxLabel ID="ASPxLabelFax" runat="server" /> <dx:ASPxTextBox ID="ASPxTextBoxFax" runat="server" /></div>
        <div><dx:ASPxTextBox ID="ASPxTextBoxNIF" runat="server" /></div>
        <div><dx:ASPxLabel ID="ASPxLabelPhone" runat="server" /> <dx:ASPxTextBox ID="ASPxTextBoxPhone" runat="server" /></div>
        <div><dx:ASPxTextBox ID="ASPxTextBoxPostalCode" runat="server" /></div>
    </dx:ContentControl></ContentCollection></dx:TabPage>
    <dx:TabPage Name="DataAnalysis" Text="DataAnalysis"><ContentCollection><dx:ContentControl runat="server">
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxAccessTimeMovimentWithWorkCode" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxAllowMultiSelect" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxAutomaticOutOnDayEnd" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxFullEffectiveHours" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxIgnoreCoordinates" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxIgnoreHolidays" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxIgnoreMovimentsDateGreaterThanToday" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxRejectedMovementsOutsideScheduleCreateMovementOnSchedule" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxShowExpectedHoursInAllReportDays" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxTimeBeforeOrAfterScheduleAsDayOff" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxUseLocalTime" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxValidateEmployeeA1" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxValidateEmployeeAptitudeExams" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxValidateEmployeeEnable" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxValidateEmployeeIdentityTicketDate" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxWorkHoursOnlyInScheduleTime" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxholidayAsNormalDayIfEmployeeHasSchedule" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxonlyShowToRolesOnlyIsDataDaysWithErrors" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxshowBlankSpacesInOddMovements" runat="server" /></div>
        <div><dx:ASPxLabel ID="ASPxLabelMinWorkTimeOnDayWithoutScheduleToRemoveTime" runat="server" /> <dx:ASPxSpinEdit ID="ASPxSpinEditMinWorkTimeOnDayWithoutScheduleToRemoveTime" runat="server" /></div>
        <div><dx:ASPxLabel ID="ASPxLabelTimeToRemoveOnDayWithoutSchedule" runat="server" /> <dx:ASPxSpinEdit ID="ASPxSpinEditTimeToRemoveOnDayWithoutSchedule" runat="server" /></div>
        <div><dx:ASPxSpinEdit ID="ASPxSpinEditminimumWokTimeOnDayOffToCountMeal" runat="server" /></div>
        <div><dx:ASPxSpinEdit ID="ASPxSpinEditminimumWokTimeToCountMeal" runat="server" /></div>
    </dx:ContentControl></ContentCollection></dx:TabPage>
    <dx:TabPage Name="ExtraHours" Text="ExtraHours"><ContentCollection><dx:ContentControl runat="server">
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxAllWorkingTimeOutsideTheSchedulePeriodIsConsideredExtraHours" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxExtraHoursDiscountTolerancePeriod" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxExtraHoursOnHolidaysGoesNormal" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxExtraHoursOnSaturdayGoesNormal" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxExtraTime3030" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxHiddeExtraHours" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxIgnoreExtraHours" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxRoundParamExtraHours" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxTypologyExtraHoursOnlyOnDaysWithoutSchedule" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxaddAbsencesAndExtraHoursInExemptSchedules" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxhoursOnSaturdayCountDouble" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxremoveToleranceTimeFromExtraHours" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxroundEffectiveWork" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxroundEffectiveWorkUp" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxroundExtraHoursUp" runat="server" /></div>
        <div><dx:ASPxLabel ID="ASPxLabelMaxExtraHoursMonth" runat="server" /> <dx:ASPxSpinEdit ID="ASPxSpinEditMaxExtraHoursMonth" runat="server" /></div>
        <div><dx:ASPxLabel ID="ASPxLabelMaxExtraHoursNotWorkDays" runat="server" /> <dx:ASPxSpinEdit ID="ASPxSpinEditMaxExtraHoursNotWorkDays" runat="server" /></div>
        <div><dx:ASPxLabel ID="ASPxLabelMaxExtraHoursWeek" runat="server" /> <dx:ASPxSpinEdit ID="ASPxSpinEditMaxExtraHoursWeek" runat="server" /></div>
        <div><dx:ASPxLabel ID="ASPxLabelMaxExtraHoursWorkDays" runat="server" /> <dx:ASPxSpinEdit ID="ASPxSpinEditMaxExtraHoursWorkDays" runat="server" /></div>
        <div><dx:ASPxLabel ID="ASPxLabelMaxExtraHoursYear" runat="server" /> <dx:ASPxSpinEdit ID="ASPxSpinEditMaxExtraHoursYear" runat="server" /></div>
        <div><dx:ASPxSpinEdit ID="ASPxSpinEditMinExtraHoursWorkDays" runat="server" /></div>
        <div><dx:ASPxLabel ID="ASPxLabelMinTimeForExtraHours" runat="server" /> <dx:ASPxSpinEdit ID="ASPxSpinEditMinTimeForExtraHours" runat="server" /></div>
        <div><dx:ASPxLabel ID="ASPxLabelToleranceNightWork" runat="server" /> <dx:ASPxSpinEdit ID="ASPxSpinEditToleranceNightWork" runat="server" /></div>
        <div><dx:ASPxLabel ID="ASPxLabelValueToDiscountFromExtraHours" runat="server" /> <dx:ASPxSpinEdit ID="ASPxSpinEditValueToDiscountFromExtraHours" runat="server" /></div>
        <div><dx:ASPxSpinEdit ID="ASPxSpinEditfirstDayOfProcessingExtraHoursUntilAndAfterLimit" runat="server" /></div>
        <div><dx:ASPxLabel ID="ASPxLabelroundEffectiveWorkTime" runat="server" /> <dx:ASPxSpinEdit ID="ASPxSpinEditroundEffectiveWorkTime" runat="server" /></div>
        <div><dx:ASPxLabel ID="ASPxLabelDoNotCountExtraHoursBefore" runat="server" /> <dx:ASPxTimeEdit ID="ASPxTimeEditDoNotCountExtraHoursBefore" runat="server" /></div>
        <div><dx:ASPxLabel ID="ASPxLabelEndNightExtraHours" runat="server" /> <dx:ASPxTimeEdit ID="ASPxTimeEditEndNightExtraHours" runat="server" /></div>
        <div><dx:ASPxLabel ID="ASPxLabelStartNightExtraHours" runat="server" /> <dx:ASPxTimeEdit ID="ASPxTimeEditStartNightExtraHours" runat="server" /></div>
    </dx:ContentControl></ContentCollection></dx:TabPage>
    <dx:TabPage Name="PackageHours" Text="PackageHours"><ContentCollection><dx:ContentControl runat="server">
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxAutomaticallyApproved" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxAutomaticallyUsePackageHoursAbsences" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxAutomaticallyUsePackageHoursDelays" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxExtraHoursOnSundayGoesNormal" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxExtraHoursSundayFullTime" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxHolidayFullDay" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxHourPackageNeedEmployeeJustification" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxHourPackageNotCountNightWork" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxHourPackageOnlyUnroundedTimeOfExtraHoursCounts" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxHourPackagePermitDiscountEffectiveWorkLessThanExpectedWork" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxNegativeValues" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxPermitDiscountFullDayOfAbsence" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxRoundHigher" runat="server" OnCheckedChanged="ASPxCheckBoxRoundHigher_CheckedChanged" AutoPostBack="true" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxRoundLower" runat="server" OnCheckedChanged="ASPxCheckBoxRoundLower_CheckedChanged" AutoPostBack="true" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxShowExtraHours" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxSundayDiferent" runat="server" OnCheckedChanged="ASPxCheckBoxSundayDiferent_CheckedChanged" AutoPostBack="true" /></div>
        <div><dx:ASPxLabel ID="ASPxLabelSundayFixedValue" runat="server" /> <dx:ASPxCheckBox ID="ASPxCheckBoxSundayFixedValue" runat="server" OnCheckedChanged="ASPxCheckBoxSundayFixedValue_CheckedChanged" AutoPostBack="true" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxSundayFullDay" runat="server" OnCheckedChanged="ASPxCheckBoxSundayFullDay_CheckedChanged" AutoPostBack="true" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxSundayHalfDay" runat="server" OnCheckedChanged="ASPxCheckBoxSundayHalfDay_CheckedChanged" AutoPostBack="true" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxUsePackageHours" runat="server" OnCheckedChanged="ASPxCheckBoxUsePackageHours_CheckedChanged" AutoPostBack="true" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxUseRoundValues" runat="server" OnCheckedChanged="ASPxCheckBoxUseRoundValues_CheckedChanged" AutoPostBack="true" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxhourPackageRoundUp" runat="server" OnCheckedChanged="ASPxCheckBoxhourPackageRoundUp_CheckedChanged" AutoPostBack="true" /></div>
        <div><dx:ASPxLabel ID="ASPxLabelRoundMinutes" runat="server" /> <dx:ASPxComboBox ID="ASPxComboBoxRoundMinutes" runat="server" /></div>
        <div><dx:ASPxLabel ID="ASPxLabelHourPackageFirstHourPercentage" runat="server" /> <dx:ASPxSpinEdit ID="ASPxSpinEditHourPackageFirstHourPercentage" runat="server" /></div>
        <div><dx:ASPxLabel ID="ASPxLabelHourPackageFirstToExtraHours" runat="server" /> <dx:ASPxSpinEdit ID="ASPxSpinEditHourPackageFirstToExtraHours" runat="server" OnValueChanged="ASPxSpinEditHourPackageFirstToExtraHours_ValueChanged" AutoPostBack="true" /></div>
        <div><dx:ASPxLabel ID="ASPxLabelHourPackageFirstToPackageHours" runat="server" /> <dx:ASPxSpinEdit ID="ASPxSpinEditHourPackageFirstToPackageHours" runat="server" OnValueChanged="ASPxSpinEditHourPackageFirstToPackageHours_ValueChanged" AutoPostBack="true" /></div>
        <div><dx:ASPxLabel ID="ASPxLabelHourPackageHolidayFixedValue" runat="server" /> <dx:ASPxSpinEdit ID="ASPxSpinEditHourPackageHolidayFixedValue" runat="server" /></div>
        <div><dx:ASPxLabel ID="ASPxLabelHourPackageHolidayMinTimeToUseFixedValue" runat="server" /> <dx:ASPxSpinEdit ID="ASPxSpinEditHourPackageHolidayMinTimeToUseFixedValue" runat="server" /></div>
        <div><dx:ASPxLabel ID="ASPxLabelHourPackageHolidayPercentage" runat="server" /> <dx:ASPxSpinEdit ID="ASPxSpinEditHourPackageHolidayPercentage" runat="server" /></div>
        <div><dx:ASPxLabel ID="ASPxLabelHourPackageMaxDayMinutes" runat="server" /> <dx:ASPxSpinEdit ID="ASPxSpinEditHourPackageMaxDayMinutes" runat="server" /></div>
        <div><dx:ASPxLabel ID="ASPxLabelHourPackageMaxDayMinutesNegative" runat="server" /> <dx:ASPxSpinEdit ID="ASPxSpinEditHourPackageMaxDayMinutesNegative" runat="server" /></div>
        <div><dx:ASPxLabel ID="ASPxLabelHourPackageMaxMonthMinutes" runat="server" /> <dx:ASPxSpinEdit ID="ASPxSpinEditHourPackageMaxMonthMinutes" runat="server" /></div>
        <div><dx:ASPxLabel ID="ASPxLabelHourPackageMaxMonthMinutesNegative" runat="server" /> <dx:ASPxSpinEdit ID="ASPxSpinEditHourPackageMaxMonthMinutesNegative" runat="server" /></div>
        <div><dx:ASPxLabel ID="ASPxLabelHourPackageMaxMonthPass" runat="server" /> <dx:ASPxSpinEdit ID="ASPxSpinEditHourPackageMaxMonthPass" runat="server" /></div>
        <div><dx:ASPxLabel ID="ASPxLabelHourPackageMaxQuarterPass" runat="server" /> <dx:ASPxSpinEdit ID="ASPxSpinEditHourPackageMaxQuarterPass" runat="server" /></div>
        <div><dx:ASPxLabel ID="ASPxLabelHourPackageMinDayMinutes" runat="server" /> <dx:ASPxSpinEdit ID="ASPxSpinEditHourPackageMinDayMinutes" runat="server" /></div>
        <div><dx:ASPxLabel ID="ASPxLabelHourPackageNumberOfMinutesToAccumulateForEachExtraHours" runat="server" /> <dx:ASPxSpinEdit ID="ASPxSpinEditHourPackageNumberOfMinutesToAccumulateForEachExtraHours" runat="server" /></div>
        <div><dx:ASPxLabel ID="ASPxLabelHourPackageSaturdayPercentage" runat="server" /> <dx:ASPxSpinEdit ID="ASPxSpinEditHourPackageSaturdayPercentage" runat="server" /></div>
        <div><dx:ASPxLabel ID="ASPxLabelHourPackageSecondHourPercentage" runat="server" /> <dx:ASPxSpinEdit ID="ASPxSpinEditHourPackageSecondHourPercentage" runat="server" /></div>
        <div><dx:ASPxLabel ID="ASPxLabelHourPackageSundayPercentage" runat="server" /> <dx:ASPxSpinEdit ID="ASPxSpinEditHourPackageSundayPercentage" runat="server" /></div>
        <div><dx:ASPxLabel ID="ASPxLabelHourPackageThirdHourPercentage" runat="server" /> <dx:ASPxSpinEdit ID="ASPxSpinEditHourPackageThirdHourPercentage" runat="server" /></div>
        <div><dx:ASPxLabel ID="ASPxLabelHoursPackagePercent" runat="server" /> <dx:ASPxSpinEdit ID="ASPxSpinEditHoursPackagePercent" runat="server" OnValueChanged="ASPxSpinEditHoursPackagePercent_ValueChanged" AutoPostBack="true" /></div>
        <div><dx:ASPxSpinEdit ID="ASPxSpinEditSundayFixedValue" runat="server" /></div>
        <div><dx:ASPxLabel ID="ASPxLabelDaysToUsePackageHours" runat="server" /></div><div><dx:ASPxDropDownEdit ID="ASPxDropDownEdit1" runat="server"><DropDownWindowTemplate><dx:ASPxListBox ID="listBox" runat="server" SelectionMode="CheckColumn" TextField="Name" ValueField="Id" /></DropDownWindowTemplate></dx:ASPxDropDownEdit></div>
        <div><dx:ASPxLabel ID="ASPxLabelDaysToUsePackageHoursNegative" runat="server" /> <dx:ASPxDropDownEdit ID="ASPxDropDownEditDaysToUsePackageHoursNegative" runat="server"><DropDownWindowTemplate><dx:ASPxListBox ID="listBoxDaysToUsePackageHoursNegative" runat="server" SelectionMode="CheckColumn" TextField="Name" ValueField="Id" /></DropDownWindowTemplate></dx:ASPxDropDownEdit></div>
        <div><dx:ASPxLabel ID="ASPxLabelHourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours" runat="server" /> <dx:ASPxDropDownEdit ID="ASPxDropDownEditHourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours" runat="server"><DropDownWindowTemplate><dx:ASPxListBox ID="listBoxHourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours" runat="server" SelectionMode="CheckColumn" TextField="Name" ValueField="Id" /></DropDownWindowTemplate></dx:ASPxDropDownEdit></div>
        <div><dx:ASPxButton ID="ASPxButtonReasonsDelete" runat="server" Text="Delete" OnClick="ASPxButtonReasonsDelete_Click" /></div>
        <dx:ASPxGridView ID="ASPxGridViewReasons" runat="server" KeyFieldName="Id" OnRowInserting="ASPxGridViewReasons_RowInserting" OnRowUpdating="ASPxGridViewReasons_RowUpdating" OnRowDeleting="ASPxGridViewReasons_RowDeleting" OnRowValidating="ASPxGridViewReasons_RowValidating"><Columns><dx:GridViewCommandColumn ShowSelectCheckbox="true" ShowNewButtonInHeader="true" ShowEditButton="true" ShowDeleteButton="true" /><dx:GridViewDataComboBoxColumn FieldName="IdReasons"><PropertiesComboBox TextField="Name" ValueField="IdReasons" /></dx:GridViewDataComboBoxColumn><dx:GridViewDataSpinEditColumn FieldName="NumberMinutes"><PropertiesSpinEdit NumberType="Integer" /></dx:GridViewDataSpinEditColumn></Columns></dx:ASPxGridView>
    </dx:ContentControl></ContentCollection></dx:TabPage>
    <dx:TabPage Name="AbsencesDelays" Text="AbsencesDelays"><ContentCollection><dx:ContentControl runat="server">
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxAbsenceInNotFullWork" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxAddMonthlyAbsence" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxAlwaysDiscountLateTime" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxAutomaticStartAssiduity" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxBreakCountToLateTime" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxCompensatoryBreakCalculatedThroughRestHoursBetweenShifts" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxDiscountAbsencesFromExpectedHours" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxDiscountOneHourDinnerAfter20h" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxFaultInCaseOfLateEntryOrEarlyExit" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxFaultInCaseOfLateEntryOrEarlyExitBreaks" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxFaultInCaseOfMissingFixedSchedule" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxMovimentsAssiduity" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxShowAbsencesColor" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxToleranceCountToLateEntry" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxaddAbsenceIfBreakLongerThanDuration" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxaddAbsenceIfNoBreakMovements" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxmovementsInBreakToleranceCountToWork" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxmovementsInToleranceCountToWork" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxtoleranceCountToEarlyExit" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxtoleranceTimeDoesNotCountToEffectiveHours" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxuseScheduleTimeIfMovementsInTolerancePeriod" runat="server" /></div>
        <div><dx:ASPxLabel ID="ASPxLabelDefaultSchedule" runat="server" /> <dx:ASPxComboBox ID="ASPxComboBoxDefaultSchedule" runat="server" /></div>
        <div><dx:ASPxLabel ID="ASPxLabelMaxLate" runat="server" /> <dx:ASPxSpinEdit ID="ASPxSpinEditMaxLate" runat="server" /></div>
        <div><dx:ASPxLabel ID="ASPxLabelToleranceAddAbsence" runat="server" /> <dx:ASPxSpinEdit ID="ASPxSpinEditToleranceAddAbsence" runat="server" /></div>
        <div><dx:ASPxSpinEdit ID="ASPxSpinEditnumberDaysToJustifyAbsences" runat="server" /></div>
        <div><dx:ASPxLabel ID="ASPxLabeldefaultDomainName" runat="server" /> <dx:ASPxTextBox ID="ASPxTextBoxdefaultDomainName" runat="server" /></div>
    </dx:ContentControl></ContentCollection></dx:TabPage>
    <dx:TabPage Name="Vacations" Text="Vacations"><ContentCollection><dx:ContentControl runat="server">
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxAlertsWhenMovements" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxAllowAccessOnVacations" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxAllowEmployeesMark" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxApprovalByLevelsVacations" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxApprovalOlderVacationsRequired" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxApprovalVacationsRequired" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxDeleteDay" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxDifferentColorsWhenMovements" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxDismarkVacations" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxDontAllowCancelApprovedVacations" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxMarkVacations" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxOptionHalfDay" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxPortalShowWidgetVacations" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxdefaultShowPopupsVacations" runat="server" /></div>
        <div><dx:ASPxComboBox ID="ASPxComboBoxColorVacations" runat="server" TextField="Name" ValueField="Name" /></div>
        <div><dx:ASPxComboBox ID="ASPxComboBoxColorVacationsWhenMovements" runat="server" TextField="Name" ValueField="Name" /></div>
        <div><dx:ASPxComboBox ID="ASPxComboBoxTextColorVacations" runat="server" TextField="Name" ValueField="Name" /></div>
        <div><dx:ASPxComboBox ID="ASPxComboBoxTextColorVacationsWhenMovements" runat="server" TextField="Name" ValueField="Name" /></div>
        <div><dx:ASPxLabel ID="ASPxLabelDaysMov" runat="server" /> <dx:ASPxSpinEdit ID="ASPxSpinEditDaysMov" runat="server" /></div>
        <div><dx:ASPxLabel ID="ASPxLabelNumFuncMax" runat="server" /> <dx:ASPxSpinEdit ID="ASPxSpinEditNumFuncMax" runat="server" /></div>
        <div><dx:ASPxSpinEdit ID="ASPxSpinEditNumberDays" runat="server" /></div>
        <div><dx:ASPxTextBox ID="ASPxTextBoxBreakStart" runat="server" /></div>
        <div><dx:ASPxButton ID="ASPxButtonDeleteVacations" runat="server" OnClick="ASPxButtonDeleteVacations_Click" Text="Delete" /></div>
        <dx:ASPxGridView ID="ASPxGridView1" runat="server" KeyFieldName="IdVacationsConfiguration" OnRowInserting="ASPxGridView1_RowInserting" OnRowUpdating="ASPxGridView1_RowUpdating" OnRowDeleting="ASPxGridView1_RowDeleting" OnRowValidating="ASPxGridView1_RowValidating"><Columns><dx:GridViewCommandColumn ShowSelectCheckbox="true" ShowNewButtonInHeader="true" ShowEditButton="true" ShowDeleteButton="true" /><dx:GridViewDataSpinEditColumn FieldName="FirstYear"><PropertiesSpinEdit NumberType="Integer" /></dx:GridViewDataSpinEditColumn><dx:GridViewDataSpinEditColumn FieldName="LastYear"><PropertiesSpinEdit NumberType="Integer" /></dx:GridViewDataSpinEditColumn><dx:GridViewDataSpinEditColumn FieldName="NumberDaysToAdd"><PropertiesSpinEdit NumberType="Integer" /></dx:GridViewDataSpinEditColumn><dx:GridViewDataCheckColumn FieldName="TwoDayForEachMonthOfWork" /><dx:GridViewDataCheckColumn FieldName="OneDayForEachMonthOfWork" /></Columns></dx:ASPxGridView>
        <div><dx:ASPxButton ID="ASPxButtonVacationsnhancementRule" runat="server" Text="Delete" OnClick="ASPxButtonVacationsnhancementRule_Click" /></div>
        <dx:ASPxGridView ID="ASPxGridViewVacationsnhancementRule" runat="server" KeyFieldName="Id" OnRowInserting="ASPxGridViewVacationsnhancementRule_RowInserting" OnRowUpdating="ASPxGridViewVacationsnhancementRule_RowUpdating" OnRowDeleting="ASPxGridViewVacationsnhancementRule_RowDeleting" OnRowValidating="ASPxGridViewVacationsnhancementRule_RowValidating" OnInitNewRow="ASPxGridViewVacationsnhancementRule_InitNewRow"><Columns><dx:GridViewCommandColumn ShowSelectCheckbox="true" ShowNewButtonInHeader="true" ShowEditButton="true" ShowDeleteButton="true" /><dx:GridViewDataSpinEditColumn FieldName="MaxAbsences" /><dx:GridViewDataSpinEditColumn FieldName="NumberDaysToAdd"><PropertiesSpinEdit NumberType="Integer" /></dx:GridViewDataSpinEditColumn><dx:GridViewDataCheckColumn FieldName="IsActive" /></Columns></dx:ASPxGridView>
    </dx:ContentControl></ContentCollection></dx:TabPage>
    <dx:TabPage Name="Email" Text="Email"><ContentCollection><dx:ContentControl runat="server">
        <div><dx:ASPxButton ID="ASPxButtonTestSendEmail" runat="server" OnClick="ASPxButtonTestSendEmail_Click" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxSendCredentials" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxSendEmailsHtml" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxSslSend" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxUseSmtp" runat="server" /></div>
        <div><dx:ASPxLabel ID="ASPxLabelPortSend" runat="server" /> <dx:ASPxSpinEdit ID="ASPxSpinEditPortSend" runat="server" /></div>
        <div><dx:ASPxLabel ID="ASPxLabelTimeSend" runat="server" /> <dx:ASPxSpinEdit ID="ASPxSpinEditTimeSend" runat="server" /></div>
        <div><dx:ASPxLabel ID="ASPxLabelEmailSend" runat="server" /> <dx:ASPxTextBox ID="ASPxTextBoxEmailSend" runat="server" /></div>
        <div><dx:ASPxLabel ID="ASPxLabelEmailTest" runat="server" /> <dx:ASPxTextBox ID="ASPxTextBoxEmailTest" runat="server" /></div>
        <div><dx:ASPxLabel ID="ASPxLabelLoginSend" runat="server" /> <dx:ASPxTextBox ID="ASPxTextBoxLoginSend" runat="server" /></div>
        <div><dx:ASPxLabel ID="ASPxLabelNameSend" runat="server" /> <dx:ASPxTextBox ID="ASPxTextBoxNameSend" runat="server" /></div>
        <div><dx:ASPxLabel ID="ASPxLabelPassword" runat="server" /> <dx:ASPxTextBox ID="ASPxTextBoxPassword" runat="server" /></div>
        <div><dx:ASPxLabel ID="ASPxLabelSendServerEmails" runat="server" /> <dx:ASPxTextBox ID="ASPxTextBoxSendServerEmails" runat="server" /></div>
    </dx:ContentControl></ContentCollection></dx:TabPage>
    <dx:TabPage Name="Mobile" Text="Mobile"><ContentCollection><dx:ContentControl runat="server">
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxAllowSelectAllEmployeesInMobileMultipleMovements" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxAllowTaskMode" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxAutomaticCloseTask" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxAutomaticTaskMovements" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxMachinesSelectedInSectorsMovements" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxNeedToBeInZoneForMovimentsBeAccepted" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxallowCanteenMode" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxallowMultipleTasksSimultaneously" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxautomaticMovements" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxautomaticMovementsInBackGround" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxrequiredObservationOnMobile" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxroundTaskWork" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxroundTaskWorkUp" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxshowDetailedInformationInOutMobileMovements" runat="server" /></div>
        <div><dx:ASPxLabel ID="ASPxLabelTimeIgnoreTaskMovs" runat="server" /> <dx:ASPxSpinEdit ID="ASPxSpinEditTimeIgnoreTaskMovs" runat="server" /></div>
        <div><dx:ASPxSpinEdit ID="ASPxSpinEditminimumDistanceCheckAutomaticMovements" runat="server" /></div>
        <div><dx:ASPxSpinEdit ID="ASPxSpinEditminimumTimeCheckAutomaticMovements" runat="server" /></div>
        <div><dx:ASPxLabel ID="ASPxLabelnumberOfMonthsToKeepInEticadataTasksIntegration" runat="server" /> <dx:ASPxSpinEdit ID="ASPxSpinEditnumberOfMonthsToKeepInEticadataTasksIntegration" runat="server" /></div>
        <div><dx:ASPxLabel ID="ASPxLabelroundTaskWorkTime" runat="server" /> <dx:ASPxSpinEdit ID="ASPxSpinEditroundTaskWorkTime" runat="server" /></div>
    </dx:ContentControl></ContentCollection></dx:TabPage>
    <dx:TabPage Name="Approvals" Text="Approvals"><ContentCollection><dx:ContentControl runat="server">
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxAbsenceInNotApprove" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxApprovalAbsencesRequired" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxApprovalByLevels" runat="server" OnCheckedChanged="ASPxCheckBoxApprovalByLevels_CheckedChanged" AutoPostBack="true" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxApprovalByLevelsAbsences" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxApprovalByLevelsExtraHours" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxApprovalByLevelsMoviments" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxApprovalDeleteEmployeesRequired" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxApprovalEditEmployeesRequired" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxApprovalExtraHoursRequired" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxApprovalLevelUp" runat="server" OnCheckedChanged="ASPxCheckBoxApprovalLevelUp_CheckedChanged" AutoPostBack="true" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxApprovalMovimentsRequired" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxApprovalNewEmployeesRequired" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxAutomaticApproveSystemFaults" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxNeedApprovedBySuperior" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxNeedTaskManagementSectorsMovementsApproval" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxRequiredApprovalMovementsOutsideSchedule" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxRequiredNumberOfApprovals" runat="server" OnCheckedChanged="ASPxCheckBoxRequiredNumberOfApprovals_CheckedChanged" AutoPostBack="true" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxneedMobileTaskManagementMovementsApproval" runat="server" /></div>
        <div><dx:ASPxLabel ID="ASPxLabelApprovalsBackColor" runat="server" /> <dx:ASPxComboBox ID="ASPxComboBoxApprovalsBackColor" runat="server" TextField="Name" ValueField="Name" /></div>
        <div><dx:ASPxLabel ID="ASPxLabelApprovalsTextColor" runat="server" /> <dx:ASPxComboBox ID="ASPxComboBoxApprovalsTextColor" runat="server" TextField="Name" ValueField="Name" /></div>
        <div><dx:ASPxLabel ID="ASPxLabelNumberDaysToLevelUpApproval" runat="server" /> <dx:ASPxSpinEdit ID="ASPxSpinEditNumberDaysToLevelUpApproval" runat="server" /></div>
        <div><dx:ASPxLabel ID="ASPxLabelNumberRequiredApprovals" runat="server" /> <dx:ASPxSpinEdit ID="ASPxSpinEditNumberRequiredApprovals" runat="server" /></div>
        <div><dx:ASPxSpinEdit ID="ASPxSpinEditautomaticallyApproveTaskManagementMovementsAfterXDays" runat="server" /></div>
    </dx:ContentControl></ContentCollection></dx:TabPage>
    <dx:TabPage Name="Parameters" Text="Parameters"><ContentCollection><dx:ContentControl runat="server">
        <div><dx:ASPxLabel ID="ASPxLabelBackColor" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxAllDaysInReports" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxAutoAnaliseMovs" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxAutomaticRecalc" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxCodeAuth" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxCodeAuthSms" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxIgnoreSecondsOfMovements" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxLoginAD" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxMovimentApplication" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxMovsOnInit" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxNeedTwoFactors" runat="server" OnCheckedChanged="ASPxCheckBoxNeedTwoFactors_CheckedChanged" AutoPostBack="true" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxSendToCloud" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxUseMonitor" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxallowToSendWarningsToAll" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxemployeesOnlyEditWarningsCreatedByThem" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxonlyAppearWarningsCreatedAndSentToEmployee" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxrequiredMaterialRequestOptions" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxshowActiveDirectoryLoginPage" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxshowEmployeeNameOnWarningsOfDashboard" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxshowEmployeesDepartmentInAllReports" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxshowRhNumberInsteadNumberOnReports" runat="server" /></div>
        <div><dx:ASPxComboBox ID="ASPxComboBoxColor" runat="server" TextField="Name" ValueField="Name" /></div>
        <div><dx:ASPxLabel ID="ASPxLabelCorFeriados" runat="server" /> <dx:ASPxComboBox ID="ASPxComboBoxCorFeriados" runat="server" TextField="Name" ValueField="Name" /></div>
        <div><dx:ASPxLabel ID="ASPxLabelExceptionsBackColor" runat="server" /> <dx:ASPxComboBox ID="ASPxComboBoxExceptionsBackColor" runat="server" TextField="Name" ValueField="Name" /></div>
        <div><dx:ASPxLabel ID="ASPxLabelExceptionsTextColor" runat="server" /> <dx:ASPxComboBox ID="ASPxComboBoxExceptionsTextColor" runat="server" TextField="Name" ValueField="Name" /></div>
        <div><dx:ASPxLabel ID="ASPxLabelGmtTime" runat="server" /> <dx:ASPxComboBox ID="ASPxComboBoxGmtTime" runat="server" TextField="Name" ValueField="Id" /></div>
        <div><dx:ASPxLabel ID="ASPxLabelTextColor" runat="server" /> <dx:ASPxComboBox ID="ASPxComboBoxTextColor" runat="server" TextField="Name" ValueField="Name" /></div>
        <div><dx:ASPxLabel ID="ASPxLabelTextoFeriados" runat="server" /> <dx:ASPxComboBox ID="ASPxComboBoxTextoFeriados" runat="server" TextField="Name" ValueField="Name" /></div>
        <div><dx:ASPxLabel ID="ASPxLabeldateOfNextProofOfLife" runat="server" /> <dx:ASPxDateEdit ID="ASPxDateEditdateOfNextProofOfLife" runat="server" /></div>
        <div><dx:ASPxMemo ID="ASPxMemocustomReportHeaderText" runat="server" /></div>
        <div><dx:ASPxLabel ID="ASPxLabelFirstDay" runat="server" /> <dx:ASPxSpinEdit ID="ASPxSpinEditFirstDay" runat="server" /></div>
        <div><dx:ASPxLabel ID="ASPxLabelMaxMinutes" runat="server" /> <dx:ASPxSpinEdit ID="ASPxSpinEditMaxMinutes" runat="server" /></div>
        <div><dx:ASPxLabel ID="ASPxLabelNumberDaysToPass" runat="server" /> <dx:ASPxSpinEdit ID="ASPxSpinEditNumberDaysToPass" runat="server" /></div>
        <div><dx:ASPxLabel ID="ASPxLabelTimeBetweenMovs" runat="server" /> <dx:ASPxSpinEdit ID="ASPxSpinEditTimeBetweenMovs" runat="server" /></div>
        <div><dx:ASPxLabel ID="ASPxLabelTimeToCheckOnStart" runat="server" /> <dx:ASPxSpinEdit ID="ASPxSpinEditTimeToCheckOnStart" runat="server" /></div>
        <div><dx:ASPxLabel ID="ASPxLabelignoreAllMovimentsBetweenSeconds" runat="server" /> <dx:ASPxSpinEdit ID="ASPxSpinEditignoreAllMovimentsBetweenSeconds" runat="server" /></div>
        <div><dx:ASPxLabel ID="ASPxLabelDescription" runat="server" /> <dx:ASPxTextBox ID="ASPxTextBoxDescription" runat="server" /></div>
    </dx:ContentControl></ContentCollection></dx:TabPage>
    <dx:TabPage Name="Portal" Text="Portal"><ContentCollection><dx:ContentControl runat="server">
        <div><dx:ASPxLabel ID="ASPxLabelAddress" runat="server" /> <dx:ASPxCheckBox ID="ASPxCheckBoxAddress" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxBirthdayDash" runat="server" /></div>
        <div><dx:ASPxLabel ID="ASPxLabelCity" runat="server" /> <dx:ASPxCheckBox ID="ASPxCheckBoxCity" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxCityIdentification" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxDataCivil" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxDataDataIdentification" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxDataIdentification" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxDataNasc" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxEmergencyContact" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxEmergencyName" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxExtraHoursAssiduity" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxHabilitations" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxMobilePhone" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxNationality" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxNib" runat="server" /></div>
        <div><dx:ASPxLabel ID="ASPxLabelNIF" runat="server" /> <dx:ASPxCheckBox ID="ASPxCheckBoxNif" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxNoEditNone" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxNumChilds" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxNumDependentes" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxPassport" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxPersonalEmail" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxPersonalPhone" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxPortalDemo" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxPortalShowWidgetAlerts" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxPortalShowWidgetAudit" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxPortalShowWidgetBirthdays" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxPortalShowWidgetComms" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxPortalShowWidgetContingents" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxPortalShowWidgetDevices" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxPortalShowWidgetExceptions" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxPortalShowWidgetMail" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxPortalShowWidgetMonthResume" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxPortalShowWidgetMoviments" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxPortalShowWidgetNews" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxPortalShowWidgetOccupation" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxPortalShowWidgetOccupationDevice" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxPortalShowWidgetOccupationZones" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxPortalShowWidgetPerformance" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxPortalShowWidgetWeekSchedule" runat="server" /></div>
        <div><dx:ASPxLabel ID="ASPxLabelPostalCode" runat="server" /> <dx:ASPxCheckBox ID="ASPxCheckBoxPostalCode" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxSecondEmergencyContact" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxSecondNameContact" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxSecurity" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxShowBallon" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxShowBirthdayInformation" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxThreeBirthday" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckDataGenre" runat="server" /></div>
        <div><dx:ASPxLabel ID="ASPxLabelRegular" runat="server" /> <dx:ASPxTextBox ID="ASPxTextBoxRegular" runat="server" /></div>
    </dx:ContentControl></ContentCollection></dx:TabPage>
    <dx:TabPage Name="Access" Text="Access"><ContentCollection><dx:ContentControl runat="server">
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxAllowAccessOnAbsences" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxAllowAccessOnHolidays" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxAntiPassbackEmployees" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxDoNotDiscountInSameSchedule" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxIsAntiPassback" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxIsAntiPassbackReset" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxIsOpenButtonsVisible" runat="server" /></div>
        <div><dx:ASPxCheckBox ID="ASPxCheckBoxShowNameInDashboardEmployees" runat="server" /></div>
        <div><dx:ASPxComboBox ID="ASPxComboBoxDefaultVisitorGroups" runat="server" /></div>
        <div><dx:ASPxSpinEdit ID="ASPxSpinEditMaxIntervalVisitors" runat="server" /></div>
        <div><dx:ASPxSpinEdit ID="ASPxSpinEditMinIntervalVisitors" runat="server" /></div>
        <div><dx:ASPxSpinEdit ID="ASPxSpinEditNumberOfDaysToCalcCapacity" runat="server" /></div>
        <div><dx:ASPxLabel ID="ASPxLabelServerPort" runat="server" /> <dx:ASPxSpinEdit ID="ASPxSpinEditServerPort" runat="server" /></div>
        <div><dx:ASPxLabel ID="ASPxLabelTimeBetweenAccessMovs" runat="server" /> <dx:ASPxSpinEdit ID="ASPxSpinEditTimeBetweenAccessMovs" runat="server" /></div>
        <div><dx:ASPxSpinEdit ID="ASPxSpinEditTimeInSecondsToRefreshCountPeopleDashboard" runat="server" /></div>
        <div><dx:ASPxSpinEdit ID="ASPxSpinEditTimeToAllowVisitorAccessMovements" runat="server" /></div>
        <div><dx:ASPxLabel ID="ASPxLabelIpServer" runat="server" /> <dx:ASPxTextBox ID="ASPxTextBoxIpServer" runat="server" /></div>
        <div><dx:ASPxTimeEdit ID="ASPxTimeEditAntiPassbackTime" runat="server" /></div>
        <div><dx:ASPxTimeEdit ID="ASPxTimeEditToleranceEntry" runat="server" /></div>
        <div><dx:ASPxTimeEdit ID="ASPxTimeEditToleranceOut" runat="server" /></div>
    </dx:ContentControl></ContentCollection></dx:TabPage>
    </TabPages></dx:ASPxPageControl>
</asp:Content>
