<%@ Page Language="C#" AutoEventWireup="true" Inherits="ZoneDetails" MasterPageFile="~/Site.Master" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h1><dx:ASPxImage ID="PageHeaderImage" runat="server" /> <dx:ASPxLabel ID="PageHeaderLabel" runat="server" /></h1>
    <dx:ASPxButton ID="ButtonBack" runat="server" OnClick="ButtonBack_Click" />
    <dx:ASPxButton ID="ButtonSave" runat="server" OnClick="ButtonSave_Click" />
    <p><dx:ASPxLabel ID="ASPxLabelName" runat="server" /> <dx:ASPxTextBox ID="ASPxTextBoxName" runat="server" /></p>
    <p><dx:ASPxLabel ID="ASPxLabelStartHour" runat="server" /> <dx:ASPxTimeEdit ID="ASPxTimeEditStartHour" runat="server" /></p>
    <p><dx:ASPxLabel ID="ASPxLabelEndHour" runat="server" /> <dx:ASPxTimeEdit ID="ASPxTimeEditEndHour" runat="server" /></p>
    <p><dx:ASPxCheckBox ID="ASPxCheckBoxActive" runat="server" /></p>
</asp:Content>
