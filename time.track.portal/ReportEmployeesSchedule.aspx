<%@ Page Language="C#" AutoEventWireup="true" Inherits="ReportEmployeesSchedule" MasterPageFile="~/Site.Master" %>
<%@ Register Src="~/UserControls/SelectionTree.ascx" TagPrefix="uc" TagName="SelectionTree" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate>
    <dx:ASPxImage ID="PageHeaderImage" runat="server" />
    <h1><dx:ASPxLabel ID="PageHeaderLabel" runat="server" /></h1>
    <dx:ASPxLabel ID="ASPxLabelDepartment" runat="server" /> <uc:SelectionTree ID="SelectionTree" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelYear" runat="server" /> <dx:ASPxComboBox ID="ASPxComboBoxYear" runat="server" TextField="DisplayName" ValueField="Year" AutoPostBack="true" OnSelectedIndexChanged="ASPxComboBoxYear_SelectedIndexChanged" />
    <dx:ASPxLabel ID="ASPxLabelMonth" runat="server" /> <dx:ASPxComboBox ID="ASPxComboBoxMonth" runat="server" TextField="Name" ValueField="Month" AutoPostBack="true" OnSelectedIndexChanged="ASPxComboBoxMonth_SelectedIndexChanged" />
    <dx:ASPxLabel ID="ASPxLabelWeek" runat="server" /> <dx:ASPxComboBox ID="ASPxComboBoxWeek" runat="server" TextField="Name" ValueField="Id" />
    <dx:ASPxButton ID="ASPxButtonReport" runat="server" OnClick="ButtonGerar_Click" />
    <dx:ASPxWebDocumentViewer ID="ASPxWebDocumentViewer1" runat="server" />
    </ContentTemplate></asp:UpdatePanel>
</asp:Content>
