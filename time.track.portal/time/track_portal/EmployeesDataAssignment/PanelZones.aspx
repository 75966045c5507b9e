<%@ Page Language="C#" AutoEventWireup="true" Inherits="time.track_portal.EmployeesDataAssignment.PanelZones" MasterPageFile="~/Popups.Master" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server">
        <ContentTemplate>
            <dx:ASPxCheckBox ID="ASPxCheckBoxAllZones" runat="server"  OnCheckedChanged="ASPxCheckBoxAllZones_CheckedChanged" AutoPostBack="true"></dx:ASPxCheckBox><br />
            <dx:ASPxLabel ID="ASPxLabelZones" runat="server"></dx:ASPxLabel><br />
            <dx:ASPxDropDownEdit ID="ASPxDropDownEditZones" runat="server"><DropDownWindowTemplate><dx:ASPxListBox ID="listBoxZones" runat="server" SelectionMode="CheckColumn" TextField="Name" ValueField="IdZones" /></DropDownWindowTemplate></dx:ASPxDropDownEdit><br />
            <dx:ASPxButton ID="ButtonSave" runat="server"  OnClick="ButtonSave_Click"></dx:ASPxButton><br />
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
