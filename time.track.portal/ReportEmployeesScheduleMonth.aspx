<%@ Page Language="C#" AutoEventWireup="true" Inherits="ReportEmployeesScheduleMonth" MasterPageFile="~/Site.Master" %>
<%@ Register Src="~/UserControls/SelectionTree.ascx" TagPrefix="uc" TagName="SelectionTree" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelEmployees" runat="server" /> <uc:SelectionTree ID="SelectionTree" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelYear" runat="server" /> <dx:ASPxComboBox ID="ASPxComboBoxYear" runat="server" TextField="DisplayName" ValueField="Year" />
    <dx:ASPxLabel ID="ASPxLabelMonth" runat="server" /> <dx:ASPxComboBox ID="ASPxComboBoxMonth" runat="server" TextField="Name" ValueField="Month" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxCustom" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxShowScheduleOnVacations" runat="server" />
    <dx:ASPxButton ID="ASPxButtonReport" runat="server" OnClick="ButtonGerar_Click" />
    <dx:ASPxWebDocumentViewer ID="ASPxWebDocumentViewer1" runat="server" />
</asp:Content>
