<%@ Page Language="C#" AutoEventWireup="true" Inherits="DashboardBI" MasterPageFile="~/Site.Master" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <asp:Panel ID="MainPanel" runat="server">
        <dx:ASPxDashboard ID="ASPxDashboard1" runat="server" />
    </asp:Panel>
</asp:Content>
