<%@ Page Language="C#" AutoEventWireup="true" Inherits="TemperatureReport" MasterPageFile="~/Site.Master" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate>
    <h1><dx:ASPxImage ID="PageHeaderImage" runat="server" /> <dx:ASPxLabel ID="PageHeaderLabel" runat="server" /></h1>
    <dx:ASPxLabel ID="ASPxLabel1" runat="server" /> <dx:ASPxRadioButtonList ID="ASPxRadioButtonList" runat="server" SelectedIndex="0" OnSelectedIndexChanged="ASPxRadioButtonList1_SelectedIndexChanged"><Items><dx:ListEditItem Value="3" /><dx:ListEditItem Value="4" /><dx:ListEditItem Value="5" /></Items></dx:ASPxRadioButtonList>
    <dx:ASPxLabel ID="ASPxLabel3" runat="server" /> <dx:ASPxDateEdit ID="ASPxDateEditStart" runat="server" />
    <dx:ASPxLabel ID="ASPxLabel2" runat="server" /> <dx:ASPxDateEdit ID="ASPxDateEditStop" runat="server" />
    <dx:ASPxButton ID="ASPxButtonReport" runat="server" OnClick="ButtonGenerateReport_Click" />
    <dx:ASPxWebDocumentViewer ID="ASPxWebDocumentViewer1" runat="server" />
    </ContentTemplate></asp:UpdatePanel>
</asp:Content>
