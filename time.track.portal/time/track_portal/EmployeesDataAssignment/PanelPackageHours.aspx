<%@ Page Language="C#" AutoEventWireup="true" Inherits="time.track_portal.EmployeesDataAssignment.PanelPackageHours" MasterPageFile="~/Popups.Master" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server">
        <ContentTemplate>
            <dx:ASPxCheckBox ID="ASPxCheckBoxDifferentPackageHoursConfigurations" runat="server"  OnCheckedChanged="ASPxCheckBoxDifferentPackageHoursConfigurations_CheckedChanged" AutoPostBack="true"></dx:ASPxCheckBox><br />
            <dx:ASPxCheckBox ID="ASPxCheckBoxAutomaticallyApproved" runat="server"></dx:ASPxCheckBox><br />
            <dx:ASPxCheckBox ID="ASPxCheckBoxNegativeValues" runat="server"></dx:ASPxCheckBox><br />
            <dx:ASPxCheckBox ID="ASPxCheckBoxHourPackageNeedEmployeeJustification" runat="server"></dx:ASPxCheckBox><br />
            <dx:ASPxLabel ID="ASPxLabelDaysToUsePackageHours" runat="server"></dx:ASPxLabel><br />
            <dx:ASPxDropDownEdit ID="ASPxDropDownEditPackagePos" runat="server"><DropDownWindowTemplate><dx:ASPxListBox ID="packagePos" runat="server" SelectionMode="CheckColumn" TextField="Name" ValueField="Id" /></DropDownWindowTemplate></dx:ASPxDropDownEdit><br />
            <dx:ASPxLabel ID="ASPxLabelDaysToUsePackageHoursNegative" runat="server"></dx:ASPxLabel><br />
            <dx:ASPxDropDownEdit ID="ASPxDropDownEditDaysToUsePackageHoursNegative" runat="server"><DropDownWindowTemplate><dx:ASPxListBox ID="listBoxDaysToUsePackageHoursNegative" runat="server" SelectionMode="CheckColumn" TextField="Name" ValueField="Id" /></DropDownWindowTemplate></dx:ASPxDropDownEdit><br />
            <dx:ASPxCheckBox ID="ASPxCheckBoxHourPackageOnlyUnroundedTimeOfExtraHoursCounts" runat="server"></dx:ASPxCheckBox><br />
            <dx:ASPxCheckBox ID="ASPxCheckBoxHourPackagePermitDiscountEffectiveWorkLessThanExpectedWork" runat="server"></dx:ASPxCheckBox><br />
            <dx:ASPxCheckBox ID="ASPxCheckBoxHolidayFullDay" runat="server"></dx:ASPxCheckBox><br />
            <dx:ASPxCheckBox ID="ASPxCheckBoxHourPackageNotCountNightWork" runat="server"></dx:ASPxCheckBox><br />
            <dx:ASPxCheckBox ID="ASPxCheckBoxAutomaticallyUsePackageHoursAbsences" runat="server"></dx:ASPxCheckBox><br />
            <dx:ASPxCheckBox ID="ASPxCheckBoxAutomaticallyUsePackageHoursDelays" runat="server"></dx:ASPxCheckBox><br />
            <dx:ASPxCheckBox ID="ASPxCheckBoxPermitDiscountFullDayOfAbsence" runat="server"></dx:ASPxCheckBox><br />
            <dx:ASPxLabel ID="ASPxLabelMinDayMinutes" runat="server"></dx:ASPxLabel><br />
            <dx:ASPxSpinEdit ID="ASPxSpinEditMinDayMinutes" runat="server"></dx:ASPxSpinEdit><br />
            <dx:ASPxLabel ID="ASPxLabelMaxDayMinutes" runat="server"></dx:ASPxLabel><br />
            <dx:ASPxSpinEdit ID="ASPxSpinEditMaxDayMinutes" runat="server"></dx:ASPxSpinEdit><br />
            <dx:ASPxLabel ID="ASPxLabelHourPackageMaxDayMinutesNegative" runat="server"></dx:ASPxLabel><br />
            <dx:ASPxSpinEdit ID="ASPxSpinEditHourPackageMaxDayMinutesNegative" runat="server"></dx:ASPxSpinEdit><br />
            <dx:ASPxLabel ID="ASPxLabelMaxMonthMinutes" runat="server"></dx:ASPxLabel><br />
            <dx:ASPxSpinEdit ID="ASPxSpinEditMaxMonthMinutes" runat="server"></dx:ASPxSpinEdit><br />
            <dx:ASPxLabel ID="ASPxLabelHourPackageMaxMonthMinutesNegative" runat="server"></dx:ASPxLabel><br />
            <dx:ASPxSpinEdit ID="ASPxSpinEditHourPackageMaxMonthMinutesNegative" runat="server"></dx:ASPxSpinEdit><br />
            <dx:ASPxLabel ID="ASPxLabelMaxMonthPass" runat="server"></dx:ASPxLabel><br />
            <dx:ASPxSpinEdit ID="ASPxSpinEditMaxMonthPass" runat="server"></dx:ASPxSpinEdit><br />
            <dx:ASPxLabel ID="ASPxLabelHourPackageMaxQuarterPass" runat="server"></dx:ASPxLabel><br />
            <dx:ASPxSpinEdit ID="ASPxSpinEditHourPackageMaxQuarterPass" runat="server"></dx:ASPxSpinEdit><br />
            <dx:ASPxLabel ID="ASPxLabelHourPackageFirstToExtraHours" runat="server"></dx:ASPxLabel><br />
            <dx:ASPxSpinEdit ID="ASPxSpinEditHourPackageFirstToExtraHours" runat="server"  OnValueChanged="ASPxSpinEditHourPackageFirstToExtraHours_ValueChanged" AutoPostBack="true"></dx:ASPxSpinEdit><br />
            <dx:ASPxLabel ID="ASPxLabelHourPackageFirstToPackageHours" runat="server"></dx:ASPxLabel><br />
            <dx:ASPxSpinEdit ID="ASPxSpinEditHourPackageFirstToPackageHours" runat="server"  OnValueChanged="ASPxSpinEditHourPackageFirstToPackageHours_ValueChanged" AutoPostBack="true"></dx:ASPxSpinEdit><br />
            <dx:ASPxLabel ID="ASPxLabelHoursPackagePercent" runat="server"></dx:ASPxLabel><br />
            <dx:ASPxSpinEdit ID="ASPxSpinEditHoursPackagePercent" runat="server"  OnValueChanged="ASPxSpinEditHoursPackagePercent_ValueChanged" AutoPostBack="true"></dx:ASPxSpinEdit><br />
            <dx:ASPxLabel ID="ASPxLabelHourPackageNumberOfMinutesToAccumulateForEachExtraHours" runat="server"></dx:ASPxLabel><br />
            <dx:ASPxSpinEdit ID="ASPxSpinEditHourPackageNumberOfMinutesToAccumulateForEachExtraHours" runat="server"></dx:ASPxSpinEdit><br />
            <dx:ASPxLabel ID="ASPxLabelHourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours" runat="server"></dx:ASPxLabel><br />
            <dx:ASPxDropDownEdit ID="ASPxDropDownEditHourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours" runat="server"><DropDownWindowTemplate><dx:ASPxListBox ID="listBoxHourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours" runat="server" SelectionMode="CheckColumn" TextField="Name" ValueField="Id" /></DropDownWindowTemplate></dx:ASPxDropDownEdit><br />
            <dx:ASPxLabel ID="ASPxLabelHourPackageFirstHourPercentage" runat="server"></dx:ASPxLabel><br />
            <dx:ASPxSpinEdit ID="ASPxSpinEditHourPackageFirstHourPercentage" runat="server"></dx:ASPxSpinEdit><br />
            <dx:ASPxLabel ID="ASPxLabelHourPackageSecondHourPercentage" runat="server"></dx:ASPxLabel><br />
            <dx:ASPxSpinEdit ID="ASPxSpinEditHourPackageSecondHourPercentage" runat="server"></dx:ASPxSpinEdit><br />
            <dx:ASPxLabel ID="ASPxLabelHourPackageThirdHourPercentage" runat="server"></dx:ASPxLabel><br />
            <dx:ASPxSpinEdit ID="ASPxSpinEditHourPackageThirdHourPercentage" runat="server"></dx:ASPxSpinEdit><br />
            <dx:ASPxLabel ID="ASPxLabelHourPackageSaturdayPercentage" runat="server"></dx:ASPxLabel><br />
            <dx:ASPxSpinEdit ID="ASPxSpinEditHourPackageSaturdayPercentage" runat="server"></dx:ASPxSpinEdit><br />
            <dx:ASPxLabel ID="ASPxLabelHourPackageSundayPercentage" runat="server"></dx:ASPxLabel><br />
            <dx:ASPxSpinEdit ID="ASPxSpinEditHourPackageSundayPercentage" runat="server"></dx:ASPxSpinEdit><br />
            <dx:ASPxLabel ID="ASPxLabelHourPackageHolidayPercentage" runat="server"></dx:ASPxLabel><br />
            <dx:ASPxSpinEdit ID="ASPxSpinEditHourPackageHolidayPercentage" runat="server"></dx:ASPxSpinEdit><br />
            <dx:ASPxLabel ID="ASPxLabelHourPackageHolidayFixedValue" runat="server"></dx:ASPxLabel><br />
            <dx:ASPxSpinEdit ID="ASPxSpinEditHourPackageHolidayFixedValue" runat="server"></dx:ASPxSpinEdit><br />
            <dx:ASPxLabel ID="ASPxLabelHourPackageHolidayMinTimeToUseFixedValue" runat="server"></dx:ASPxLabel><br />
            <dx:ASPxSpinEdit ID="ASPxSpinEditHourPackageHolidayMinTimeToUseFixedValue" runat="server"></dx:ASPxSpinEdit><br />
            <dx:ASPxButton ID="ButtonSave" runat="server"  OnClick="ButtonSave_Click"></dx:ASPxButton><br />
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
