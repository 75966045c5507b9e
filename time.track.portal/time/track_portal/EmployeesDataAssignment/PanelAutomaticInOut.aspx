<%@ Page Language="C#" AutoEventWireup="true" Inherits="time.track_portal.EmployeesDataAssignment.PanelAutomaticInOut" MasterPageFile="~/Popups.Master" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server">
        <ContentTemplate>
            <dx:ASPxLabel ID="ASPxLabelStartDate" runat="server"></dx:ASPxLabel><br />
            <dx:ASPxDateEdit ID="ASPxDateEditStartDate" runat="server"></dx:ASPxDateEdit><br />
            <dx:ASPxLabel ID="ASPxLabelEndDate" runat="server"></dx:ASPxLabel><br />
            <dx:ASPxDateEdit ID="ASPxDateEditEndDate" runat="server"></dx:ASPxDateEdit><br />
            <dx:ASPxLabel ID="ASPxLabelRandomTime" runat="server"></dx:ASPxLabel><br />
            <dx:ASPxTimeEdit ID="ASPxTimeEditRandomTime" runat="server"></dx:ASPxTimeEdit><br />
            <dx:ASPxLabel ID="ASPxLabelDaysToRepeat" runat="server"></dx:ASPxLabel><br />
            <dx:ASPxDropDownEdit ID="ASPxDropDownEditDaysToRepeat" runat="server"><DropDownWindowTemplate><dx:ASPxListBox ID="listBoxDaysToRepeat" runat="server" SelectionMode="CheckColumn" TextField="Name" ValueField="Id" /></DropDownWindowTemplate></dx:ASPxDropDownEdit><br />
            <dx:ASPxCheckBox ID="ASPxCheckBoxOnlyAddIfHaveMovements" runat="server"></dx:ASPxCheckBox><br />
            <dx:ASPxCheckBox ID="ASPxCheckBoxSchedule" runat="server"  OnCheckedChanged="ASPxCheckBoxSchedule_CheckedChanged" AutoPostBack="true"></dx:ASPxCheckBox><br />
            <dx:ASPxCheckBox ID="ASPxCheckBoxaddEntryExitMovements" runat="server"></dx:ASPxCheckBox><br />
            <dx:ASPxCheckBox ID="ASPxCheckBoxaddBreakMovements" runat="server"></dx:ASPxCheckBox><br />
            <dx:ASPxLabel ID="ASPxLabelWorkHours" runat="server"></dx:ASPxLabel><br />
            <dx:ASPxTimeEdit ID="ASPxTimeEditHours" runat="server"></dx:ASPxTimeEdit><br />
            <dx:ASPxLabel ID="ASPxLabelType" runat="server"></dx:ASPxLabel><br />
            <dx:ASPxComboBox ID="ASPxComboBoxEditType" runat="server" TextField="Name" ValueField="Id"></dx:ASPxComboBox><br />
            <dx:ASPxButton ID="ButtonSave" runat="server"  OnClick="ButtonSave_Click"></dx:ASPxButton><br />
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
