<%@ Page Language="C#" AutoEventWireup="true" Inherits="AlertList" MasterPageFile="~/Site.Master" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
    <dx:ASPxButton ID="ButtonNew" runat="server" OnClick="ButtonNew_Click" />
    <dx:ASPxButton ID="ButtonExportAlertsEmails" runat="server" Text="E-mails" OnClick="ButtonExportAlertsEmails_Click" />
    <dx:ASPxGridView ID="ASPxGridView1" runat="server" KeyFieldName="IdAlerts" OnRowDeleting="ASPxGridView1_RowDeleting">
        <Columns>
            <dx:GridViewCommandColumn Name="edit" ShowDeleteButton="true" />
            <dx:GridViewDataTextColumn FieldName="Name" />
            <dx:GridViewDataDateColumn FieldName="Date" />
            <dx:GridViewDataTextColumn FieldName="Time" />
            <dx:GridViewDataTextColumn FieldName="Active" />
        </Columns>
    </dx:ASPxGridView>
</asp:Content>
