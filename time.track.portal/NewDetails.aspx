<%@ Page Language="C#" AutoEventWireup="true" Inherits="NewDetails" MasterPageFile="~/Site.Master" %>
<%@ Register TagPrefix="dxhe" Namespace="DevExpress.Web.ASPxHtmlEditor" Assembly="DevExpress" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate>
    <dx:ASPxImage ID="PageHeaderImage" runat="server" />
    <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
    <div>
        <dx:ASPxButton ID="ButtonBack" runat="server" OnClick="ButtonBack_Click" />
        <dx:ASPxButton ID="ButtonSave" runat="server" OnClick="ButtonAdd_Click" />
    </div>
    <div>
        <dx:ASPxLabel ID="ASPxLabel1" runat="server" />
        <dx:ASPxTextBox ID="ASPxTextBoxName" runat="server" />
        <dx:ASPxLabel ID="ASPxLabel3" runat="server" />
        <dx:ASPxDateEdit ID="ASPxDateEditStart" runat="server" />
        <dx:ASPxLabel ID="ASPxLabelType" runat="server" />
        <dx:ASPxComboBox ID="ASPxComboBoxType" runat="server" TextField="Name" ValueField="IdNewsType" ValueType="System.Guid" />
        <dx:ASPxLabel ID="ASPxLabel4" runat="server" />
        <dx:ASPxDateEdit ID="ASPxDateEditStop" runat="server" />
        <dx:ASPxLabel ID="ASPxLabelNewsBody" runat="server" />
        <dxhe:ASPxHtmlEditor ID="DemoHtmlEditor" runat="server" />
    </div>
    </ContentTemplate></asp:UpdatePanel>
</asp:Content>
