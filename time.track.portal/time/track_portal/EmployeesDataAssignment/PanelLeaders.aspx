<%@ Page Language="C#" AutoEventWireup="true" Inherits="time.track_portal.EmployeesDataAssignment.PanelLeaders" MasterPageFile="~/Popups.Master" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server">
        <ContentTemplate>
            <dx:ASPxLabel ID="ASPxLabelLeader" runat="server"></dx:ASPxLabel><br />
            <dx:ASPxComboBox ID="ASPxComboBoxEditLeader" runat="server" TextField="Name" ValueField="IdEmployees"></dx:ASPxComboBox><br />
            <dx:ASPxLabel ID="ASPxLabelLevel" runat="server"></dx:ASPxLabel><br />
            <dx:ASPxSpinEdit ID="ASPxSpinEditLeaders" runat="server"></dx:ASPxSpinEdit><br />
            <dx:ASPxLabel ID="ASPxLabelTipoAprov" runat="server"></dx:ASPxLabel><br />
            <dx:ASPxDropDownEdit ID="ASPxDropDownEditTypeOfLevel" runat="server"><DropDownWindowTemplate><dx:ASPxListBox ID="ASPxListBoxTypeOfLevel" runat="server" SelectionMode="CheckColumn"><Items><dx:ListEditItem Text="0" Value="0" /><dx:ListEditItem Text="1" Value="1" /><dx:ListEditItem Text="2" Value="2" /></Items></dx:ASPxListBox></DropDownWindowTemplate></dx:ASPxDropDownEdit><br />
            <dx:ASPxButton ID="ButtonSave" runat="server"  OnClick="ButtonSave_Click"></dx:ASPxButton><br />
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
