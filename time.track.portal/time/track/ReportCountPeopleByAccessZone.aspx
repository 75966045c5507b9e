<%@ Page Language="C#" AutoEventWireup="true" Inherits="time.track.ReportCountPeopleByAccessZone" MasterPageFile="~/Site.Master" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate>
    <h1><dx:ASPxImage ID="PageHeaderImage" runat="server" /> <dx:ASPxLabel ID="Label28" runat="server" /></h1>
    <dx:ASPxLabel ID="ASPxLabelAccessZones" runat="server" Text="Zone:" /> <dx:ASPxComboBox ID="ASPxComboBoxAccessZones" runat="server" />
    <dx:ASPxLabel ID="ASPxLabel3" runat="server" Text="Count:" /> <dx:ASPxRadioButtonList ID="ASPxRadioButtonList" runat="server" SelectedIndex="0"><Items><dx:ListEditItem Value="0" Text="Entries" /><dx:ListEditItem Value="1" Text="Exits" /></Items></dx:ASPxRadioButtonList>
    <dx:ASPxLabel ID="ASPxLabelStart" runat="server" /> <dx:ASPxDateEdit ID="ASPxDateEditStart" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelEnd" runat="server" /> <dx:ASPxDateEdit ID="ASPxDateEditEnd" runat="server" />
    <dx:ASPxButton ID="ASPxButtonReport" runat="server" OnClick="ButtonGenerateReport_Click" />
    <dx:ASPxWebDocumentViewer ID="ASPxWebDocumentViewer1" runat="server" />
    </ContentTemplate></asp:UpdatePanel>
</asp:Content>
