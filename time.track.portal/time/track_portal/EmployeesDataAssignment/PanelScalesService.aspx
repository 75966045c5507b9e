<%@ Page Language="C#" AutoEventWireup="true" Inherits="time.track_portal.EmployeesDataAssignment.PanelScalesServices" MasterPageFile="~/Popups.Master" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server">
        <ContentTemplate>
            <dx:ASPxLabel ID="ASPxLabelScale" runat="server"></dx:ASPxLabel><br />
            <dx:ASPxComboBox ID="ASPxComboBoxScale" runat="server" TextField="Name" ValueField="Id_ScalesServices"></dx:ASPxComboBox><br />
            <dx:ASPxLabel ID="ASPxLabelStartDate" runat="server"></dx:ASPxLabel><br />
            <dx:ASPxDateEdit ID="ASPxDateEditStartDate" runat="server"></dx:ASPxDateEdit><br />
            <dx:ASPxLabel ID="ASPxLabelEndDate" runat="server"></dx:ASPxLabel><br />
            <dx:ASPxDateEdit ID="ASPxDateEditEndDate" runat="server"></dx:ASPxDateEdit><br />
            <dx:ASPxButton ID="ButtonSave" runat="server"  OnClick="ButtonSave_Click"></dx:ASPxButton><br />
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
