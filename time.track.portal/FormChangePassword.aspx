<%@ Page Language="C#" AutoEventWireup="true" Inherits="FormChangePassword" MasterPageFile="~/Public.Master" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
            <dx:ASPxTextBox ID="txtNewPassword1" runat="server" />
            <dx:ASPxTextBox ID="txtNewPassword2" runat="server" />
            <dx:ASPxButton ID="ButtonOk" runat="server" OnClick="cmdLogin_Click" />
            <asp:LinkButton ID="LinkButtonPT" runat="server" OnClick="LinkButtonPT_Click" />
            <asp:LinkButton ID="LinkButtonEN" runat="server" OnClick="LinkButtonEN_Click" />
            <asp:LinkButton ID="LinkButtonFR" runat="server" OnClick="LinkButtonFR_Click" />
            <asp:LinkButton ID="LinkButtonES" runat="server" OnClick="LinkButtonES_Click" />
            <asp:Label ID="LabelCopyright" runat="server" />
</asp:Content>
