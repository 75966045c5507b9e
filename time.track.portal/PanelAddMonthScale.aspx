<%@ Page Language="C#" AutoEventWireup="true" Inherits="PanelAddMonthScale" MasterPageFile="~/Popups.Master" %>
<%@ Register Src="~/UserControls/SelectionTree.ascx" TagPrefix="uc" TagName="SelectionTree" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server">
        <ContentTemplate>
            <dx:ASPxLabel ID="ASPxLabel1" runat="server" /> <dx:ASPxTextBox ID="ASPxTextBox1" runat="server" />
            <dx:ASPxLabel ID="ASPxLabel2" runat="server" /> <dx:ASPxTextBox ID="ASPxTextBox2" runat="server" />
            <dx:ASPxLabel ID="ASPxLabel3" runat="server" /> <dx:ASPxTextBox ID="ASPxTextBox3" runat="server" />
            <dx:ASPxCheckBox ID="ASPxCheckBoxAtive" runat="server" Checked="true" />
            <dx:ASPxCheckBox ID="ASPxCheckBoxAvailable" runat="server" AutoPostBack="true" OnCheckedChanged="ASPxCheckBoxAvailable_CheckedChanged" />
            <dx:ASPxLabel ID="ASPxLabelDepartamento" runat="server" /><uc:SelectionTree ID="SelectionTree" runat="server" />
            <dx:ASPxButton ID="ButtonBack" runat="server" OnClick="ButtonBack_Click" />
            <dx:ASPxButton ID="ButtonSave" runat="server" OnClick="ButtonAdd_Click" />
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
