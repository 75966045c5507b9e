<%@ Page Language="C#" AutoEventWireup="true" Inherits="AuxiliaryTables_CostCenterDetails" MasterPageFile="~/Site.Master" %>
<%@ Register Src="~/UserControls/SelectionTree.ascx" TagPrefix="uc" TagName="SelectionTree" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server">
        <ContentTemplate>
            <dx:ASPxImage ID="PageHeaderImage" runat="server" />
            <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
            <dx:ASPxButton ID="ButtonBack" runat="server" OnClick="ButtonBack_Click" />
            <dx:ASPxButton ID="ButtonSave" runat="server" OnClick="ButtonAdd_Click" />
            <dx:ASPxLabel ID="ASPxLabelName" runat="server" />
            <dx:ASPxTextBox ID="ASPxTextBoxName" runat="server" />
            <dx:ASPxLabel ID="ASPxLabelCode" runat="server" />
            <dx:ASPxTextBox ID="ASPxTextBoxCode" runat="server" />
            <dx:ASPxLabel ID="ASPxLabelDescription" runat="server" />
            <dx:ASPxTextBox ID="ASPxTextBoxDescription" runat="server" />
            <dx:ASPxLabel ID="ASPxLabelCostCenter" runat="server" />
            <uc:SelectionTree ID="SelectionTree" runat="server" Tree="CostCenters" />
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
