<%@ Page Language="C#" AutoEventWireup="true" Inherits="time.track_portal.EmployeesDataAssignment.PanelTasks" MasterPageFile="~/Popups.Master" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server">
        <ContentTemplate>
            <dx:ASPxCheckBox ID="ASPxCheckBoxAllTasks" runat="server"  OnCheckedChanged="ASPxCheckBoxAllTasks_CheckedChanged" AutoPostBack="true"></dx:ASPxCheckBox><br />
            <dx:ASPxLabel ID="ASPxLabelTasks" runat="server"></dx:ASPxLabel><br />
            <dx:ASPxDropDownEdit ID="ASPxDropDownEditTasks" runat="server"><DropDownWindowTemplate><dx:ASPxListBox ID="listBoxTasks" runat="server" SelectionMode="CheckColumn" TextField="Name" ValueField="IdTaskManagement" /></DropDownWindowTemplate></dx:ASPxDropDownEdit><br />
            <dx:ASPxButton ID="ButtonSave" runat="server"  OnClick="ButtonSave_Click"></dx:ASPxButton><br />
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
