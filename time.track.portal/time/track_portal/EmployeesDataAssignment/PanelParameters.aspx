<%@ Page Language="C#" AutoEventWireup="true" Inherits="time.track_portal.EmployeesDataAssignment.PanelParameters" MasterPageFile="~/Popups.Master" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server">
        <ContentTemplate>
            <dx:ASPxCheckBox ID="ASPxCheckBoxRemovePause" runat="server"></dx:ASPxCheckBox><br />
            <dx:ASPxCheckBox ID="ASPxCheckBoxRemovePauseNoMoves" runat="server"  OnCheckedChanged="ASPxCheckBoxRemovePauseNoMoves_CheckedChanged" AutoPostBack="true"></dx:ASPxCheckBox><br />
            <dx:ASPxCheckBox ID="ASPxCheckBoxHolidaysIgnored" runat="server"></dx:ASPxCheckBox><br />
            <dx:ASPxCheckBox ID="ASPxCheckBoxIgnoreExtraHours" runat="server"></dx:ASPxCheckBox><br />
            <dx:ASPxCheckBox ID="ASPxCheckBoxusePackageHours" runat="server"></dx:ASPxCheckBox><br />
            <dx:ASPxCheckBox ID="ASPxCheckBoxAllowPortalMovement" runat="server"></dx:ASPxCheckBox><br />
            <dx:ASPxCheckBox ID="ASPxCheckBoxAllowMobileMovement" runat="server"></dx:ASPxCheckBox><br />
            <dx:ASPxCheckBox ID="ASPxCheckBoxAllowTeleworkMovement" runat="server"></dx:ASPxCheckBox><br />
            <dx:ASPxCheckBox ID="ASPxCheckBoxAllowDrag" runat="server"></dx:ASPxCheckBox><br />
            <dx:ASPxCheckBox ID="ASPxCheckBoxNotAllowRemoveSendPosition" runat="server"></dx:ASPxCheckBox><br />
            <dx:ASPxLabel ID="ASPxLabelGmtTime" runat="server"></dx:ASPxLabel><br />
            <dx:ASPxComboBox ID="ASPxComboBoxGmtTime" runat="server" TextField="Name" ValueField="Id"></dx:ASPxComboBox><br />
            <dx:ASPxCheckBox ID="ASPxCheckBoxmandatoryToMake2Movements" runat="server"></dx:ASPxCheckBox><br />
            <dx:ASPxCheckBox ID="ASPxCheckBoxmandatoryToMake4Movements" runat="server"></dx:ASPxCheckBox><br />
            <dx:ASPxLabel ID="ASPxLabelMinExtraHoursToExport" runat="server"></dx:ASPxLabel><br />
            <dx:ASPxSpinEdit ID="ASPxSpinEditMinExtraHoursToExport" runat="server"></dx:ASPxSpinEdit><br />
            <dx:ASPxCheckBox ID="ASPxCheckBoxoneMoveADay" runat="server"></dx:ASPxCheckBox><br />
            <dx:ASPxCheckBox ID="ASPxCheckBoxtwoMovesADay" runat="server"></dx:ASPxCheckBox><br />
            <dx:ASPxCheckBox ID="ASPxCheckBoxfourMovesADay" runat="server"></dx:ASPxCheckBox><br />
            <asp:Label ID="LabelSeparatorMobile" runat="server"></asp:Label><br />
            <dx:ASPxCheckBox ID="ASPxCheckBoxNotShowMap" runat="server"></dx:ASPxCheckBox><br />
            <dx:ASPxCheckBox ID="ASPxCheckBoxAllowOfflineMovements" runat="server"></dx:ASPxCheckBox><br />
            <dx:ASPxCheckBox ID="ASPxCheckBoxsendDriveStatus" runat="server"></dx:ASPxCheckBox><br />
            <dx:ASPxCheckBox ID="ASPxCheckBoxmandatoryChooseTask" runat="server"></dx:ASPxCheckBox><br />
            <dx:ASPxCheckBox ID="ASPxCheckBoxNeedToSendDetails" runat="server"></dx:ASPxCheckBox><br />
            <asp:Label ID="LabelSeparatorParameters" runat="server"></asp:Label><br />
            <dx:ASPxCheckBox ID="ASPxCheckBoxDifferentConfigs" runat="server"  OnCheckedChanged="ASPxCheckBoxDifferentConfigs_CheckedChanged" AutoPostBack="true"></dx:ASPxCheckBox><br />
            <dx:ASPxCheckBox ID="ASPxCheckBoxRequiredApprovalMovementsOutsideSchedule" runat="server"></dx:ASPxCheckBox><br />
            <dx:ASPxCheckBox ID="ASPxCheckBoxRejectedMovementsOutsideScheduleCreateMovementOnSchedule" runat="server"></dx:ASPxCheckBox><br />
            <dx:ASPxCheckBox ID="ASPxCheckBoxNeedToBeInZoneForMovimentsBeAccepted" runat="server"></dx:ASPxCheckBox><br />
            <dx:ASPxLabel ID="ASPxLabelStartNightWork" runat="server"></dx:ASPxLabel><br />
            <dx:ASPxTimeEdit ID="ASPxTimeEditStartNightWork" runat="server"></dx:ASPxTimeEdit><br />
            <dx:ASPxLabel ID="ASPxLabelEndNightWork" runat="server"></dx:ASPxLabel><br />
            <dx:ASPxTimeEdit ID="ASPxTimeEditEndNightWork" runat="server"></dx:ASPxTimeEdit><br />
            <dx:ASPxButton ID="ButtonSave" runat="server"  OnClick="ButtonSave_Click"></dx:ASPxButton><br />
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
