<%@ Page Language="C#" AutoEventWireup="true" Inherits="ReportEmployeesScheduleYear" MasterPageFile="~/Site.Master" %>
<%@ Register Src="~/UserControls/SelectionTree.ascx" TagPrefix="uc" TagName="SelectionTree" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelEmployees" runat="server" /> <uc:SelectionTree ID="SelectionTree" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelYear" runat="server" /> <dx:ASPxComboBox ID="ASPxComboBoxYear" runat="server" TextField="DisplayName" ValueField="Year" />

    <dx:ASPxCheckBox ID="ASPxCheckBoxShowScheduleOnVacations" runat="server" />
    <dx:ASPxButton ID="ASPxButtonReport" runat="server" OnClick="ButtonGerar_Click" />
    <dx:ASPxWebDocumentViewer ID="ASPxWebDocumentViewer1" runat="server" />
</asp:Content>
