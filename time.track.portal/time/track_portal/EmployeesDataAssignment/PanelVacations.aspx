<%@ Page Language="C#" AutoEventWireup="true" Inherits="time.track_portal.EmployeesDataAssignment.PanelVacations" MasterPageFile="~/Popups.Master" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server">
        <ContentTemplate>
            <dx:ASPxLabel ID="ASPxLabelYear" runat="server"></dx:ASPxLabel><br />
            <dx:ASPxComboBox ID="ASPxComboBoxYear" runat="server" TextField="DisplayName" ValueField="Year"></dx:ASPxComboBox><br />
            <dx:ASPxLabel ID="ASPxLabelNumberDaysActual" runat="server"></dx:ASPxLabel><br />
            <dx:ASPxSpinEdit ID="ASPxSpinEditNumberDaysActual" runat="server"></dx:ASPxSpinEdit><br />
            <dx:ASPxLabel ID="ASPxLabelOlder" runat="server"></dx:ASPxLabel><br />
            <dx:ASPxSpinEdit ID="ASPxSpinEditOlder" runat="server"></dx:ASPxSpinEdit><br />
            <dx:ASPxLabel ID="ASPxLabelCode" runat="server"></dx:ASPxLabel><br />
            <dx:ASPxTextBox ID="ASPxTextBoxCode" runat="server"></dx:ASPxTextBox><br />
            <dx:ASPxLabel ID="ASPxLabelNotes" runat="server"></dx:ASPxLabel><br />
            <dx:ASPxTextBox ID="ASPxTextBoxNotes" runat="server"></dx:ASPxTextBox><br />
            <dx:ASPxButton ID="ButtonSave" runat="server"  OnClick="ButtonSave_Click"></dx:ASPxButton><br />
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
