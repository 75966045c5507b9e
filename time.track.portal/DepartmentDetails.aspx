<%@ Page Language="C#" AutoEventWireup="true" Inherits="DepartmentDetails" MasterPageFile="~/Site.Master" %>
<%@ Register Src="~/UserControls/SelectionTree.ascx" TagPrefix="uc" TagName="SelectionTree" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate>
        <dx:ASPxImage ID="PageHeaderImage" runat="server" /> <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
        <dx:ASPxButton ID="ButtonBack" runat="server" OnClick="ButtonBack_Click" />
        <dx:ASPxButton ID="ButtonSave" runat="server" OnClick="ButtonAdd_Click" />
        <p><dx:ASPxLabel ID="ASPxLabelName" runat="server" /> <dx:ASPxTextBox ID="ASPxTextBoxName" runat="server" /></p>
        <p><dx:ASPxLabel ID="ASPxLabelCode" runat="server" /> <dx:ASPxTextBox ID="ASPxTextBoxCode" runat="server" /></p>
        <p><dx:ASPxLabel ID="ASPxLabelDescription" runat="server" /> <dx:ASPxTextBox ID="ASPxTextBoxDescription" runat="server" /></p>
        <p><dx:ASPxLabel ID="ASPxLabelCss" runat="server" /> <dx:ASPxTextBox ID="ASPxTextBoxCss" runat="server" /></p>
        <p><dx:ASPxLabel ID="ASPxLabelDepartment" runat="server" /> <uc:SelectionTree ID="SelectionTree" runat="server" /></p>
    </ContentTemplate></asp:UpdatePanel>
</asp:Content>
