<%@ Page Language="C#" AutoEventWireup="true" Inherits="FormRequestPassword" MasterPageFile="~/Public.Master" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <div class="login">
        <dx:ASPxImage ID="imageClient" runat="server" Visible="false" />
        <dx:ASPxTextBox ID="ASPxTextBoxAccountID1" runat="server" Visible="false" />
        <dx:ASPxTextBox ID="txtBoxLogin1" runat="server" />
        <dx:ASPxButton ID="ButtonOk" runat="server" OnClick="cmdLogin_Click" />
        <asp:HyperLink ID="HyperLink1" runat="server" NavigateUrl="~/Common/FormLogin.aspx" Text="Login" />
        <asp:LinkButton ID="LinkButtonPT" runat="server" Text="PT" OnClick="LinkButtonPT_Click" />
        <asp:LinkButton ID="LinkButtonEN" runat="server" Text="EN" OnClick="LinkButtonEN_Click" />
        <asp:LinkButton ID="LinkButtonFR" runat="server" Text="FR" OnClick="LinkButtonFR_Click" />
        <asp:LinkButton ID="LinkButtonES" runat="server" Text="ES" OnClick="LinkButtonES_Click" />
        <asp:Label ID="LabelCopyright" runat="server" />
    </div>
</asp:Content>
