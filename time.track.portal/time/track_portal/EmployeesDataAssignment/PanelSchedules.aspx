<%@ Page Language="C#" AutoEventWireup="true" Inherits="time.track_portal.EmployeesDataAssignment.PanelSchedules" MasterPageFile="~/Popups.Master" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server">
        <ContentTemplate>
            <dx:ASPxLabel ID="ASPxLabelSchedule" runat="server"></dx:ASPxLabel><br />
            <dx:ASPxComboBox ID="ASPxComboBoxSchedule" runat="server" TextField="Name" ValueField="IdProfile"></dx:ASPxComboBox><br />
            <dx:ASPxLabel ID="ASPxLabelStartDate" runat="server"></dx:ASPxLabel><br />
            <dx:ASPxDateEdit ID="ASPxDateEditStartDate" runat="server"></dx:ASPxDateEdit><br />
            <dx:ASPxLabel ID="ASPxLabelEndDate" runat="server"></dx:ASPxLabel><br />
            <dx:ASPxDateEdit ID="ASPxDateEditEndDate" runat="server"></dx:ASPxDateEdit><br />
            <dx:ASPxButton ID="ButtonSave" runat="server"  OnClick="ButtonSave_Click"></dx:ASPxButton><br />
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
