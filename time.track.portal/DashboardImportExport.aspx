<%@ Page Language="C#" AutoEventWireup="true" Inherits="DashboardImportExport" MasterPageFile="~/Site.Master" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server">
        <ContentTemplate>
            <h1><dx:ASPxImage ID="PageHeaderImage" runat="server" /><dx:ASPxLabel ID="PageHeaderLabel" runat="server" /></h1>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
