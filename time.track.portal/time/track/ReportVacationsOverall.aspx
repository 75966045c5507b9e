<%@ Page Language="C#" AutoEventWireup="true" Inherits="time.track.ReportVacationsOverall" MasterPageFile="~/Site.Master" %>
<%@ Register Src="~/UserControls/SelectionTree.ascx" TagPrefix="uc" TagName="SelectionTree" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate>
    <dx:ASPxImage ID="PageHeaderImage" runat="server" />
    <h1><dx:ASPxLabel ID="PageHeaderLabel" runat="server" /></h1>
    <dx:ASPxLabel ID="ASPxLabel6" runat="server" /> <uc:SelectionTree ID="SelectionTree" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelYear" runat="server" /> <dx:ASPxComboBox ID="ASPxComboBoxYear" runat="server" TextField="DisplayName" ValueField="Year" ValueType="System.Int32" />
    <dx:ASPxLabel ID="ASPxLabel1" runat="server" /> <dx:ASPxComboBox ID="ASPxComboBoxPeriod" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ASPxComboBoxPeriod_SelectedIndexChanged" />
    <dx:ASPxLabel ID="ASPxLabel4" runat="server" /> <dx:ASPxComboBox ID="ASPxComboBoxMonth" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelPeriodOption" runat="server" /> <dx:ASPxComboBox ID="ASPxComboBoxPeriodOption" runat="server" />
    <dx:ASPxButton ID="ASPxButtonReport" runat="server" OnClick="ButtonGenerateReport_Click" />
    <dx:ASPxWebDocumentViewer ID="ASPxWebDocumentViewer1" runat="server" />
    </ContentTemplate></asp:UpdatePanel>
</asp:Content>
