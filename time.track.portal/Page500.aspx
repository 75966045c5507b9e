<%@ Page Language="C#" AutoEventWireup="true" Inherits="Page500" MasterPageFile="~/Public.Master" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <div class="error-page">
        <h1><%= HttpUtility.HtmlEncode(ErrorTitle) %></h1>
        <p><%= HttpUtility.HtmlEncode(ErrorMessage) %></p>
        <a href="<%= ResolveUrl(ReturnUrl ?? "~/") %>"><%= HttpUtility.HtmlEncode(ButtonText) %></a>
    </div>
</asp:Content>
