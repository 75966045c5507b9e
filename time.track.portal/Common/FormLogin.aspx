<%@ Page Language="C#" AutoEventWireup="true" Inherits="Common_FormLogin" MasterPageFile="~/Public.Master" %>
<%@ Import Namespace="time.track.resources.Resources.Localization" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <div class="login">
        <label for="<%= TextBoxLogin.ClientID %>"><%= Resx.Login %></label>
        <asp:TextBox ID="TextBoxLogin" runat="server" />
        <label for="<%= TextBoxPassword.ClientID %>"><%= Resx.Password %></label>
        <asp:TextBox ID="TextBoxPassword" runat="server" TextMode="Password" />
        <asp:Button ID="ButtonLogin" runat="server" OnClick="ButtonLogin_Click" />
    </div>
</asp:Content>
