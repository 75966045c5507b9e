<%@ Page Language="C#" AutoEventWireup="true" Inherits="TimeTrack.Common_DashTelework" MasterPageFile="~/Site.Master" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate>
    <h1><dx:ASPxImage ID="PageHeaderImage" runat="server" /> <dx:ASPxLabel ID="PageHeaderLabel" runat="server" /></h1>
    <dx:ASPxDateEdit ID="ASPxDateEditDatedashboard" runat="server" OnDateChanged="ASPxDateEditDateDashTelework_DateChanged" />
    <div id="divOnlineTelework" runat="server"></div>
    </ContentTemplate></asp:UpdatePanel>
</asp:Content>
