<%@ Page Language="C#" AutoEventWireup="true" Inherits="DashBoard_TimeTrack.TS_Settings.ProfileDetails" MasterPageFile="~/Site.Master" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelname" runat="server" />
    <dx:ASPxTextBox ID="TextBoxName" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelDescription" runat="server" />
    <dx:ASPxTextBox ID="TextBoxDescription" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxOnlyIsData" runat="server" />
    <dx:ASPxLabel ID="ASPxLabel9" runat="server" />
    <dx:ASPxTreeView ID="ASPxTreeView1" runat="server" AllowCheckNodes="true" />
    <dx:ASPxButton ID="ButtonAdd" runat="server" OnClick="ButtonSaveProfile_Click" />
    <dx:ASPxButton ID="ASPxButtonBack" runat="server" OnClick="ButtonBack_Click" />
</asp:Content>
