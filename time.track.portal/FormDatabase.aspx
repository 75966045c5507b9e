<%@ Page Language="C#" AutoEventWireup="true" Inherits="FormDatabase" MasterPageFile="~/Public.Master" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <div class="login">
        <dx:ASPxLabel ID="ASPxLabel1" runat="server" />
        <dx:ASPxLabel ID="ASPxLabelName" runat="server" />
        <dx:ASPxImage ID="imageClient" runat="server" Visible="false" />
        <dx:ASPxComboBox ID="ASPxComboBoxDatabase" runat="server" />
        <dx:ASPxComboBox ID="ASPxComboBoxServers" runat="server" AutoPostBack="true" OnValueChanged="ASPxComboBoxServers_ValueChanged" />
        <dx:ASPxTextBox ID="ASPxTextBoxServer" runat="server" OnTextChanged="ASPxTextBoxServer_TextChanged" />
        <dx:ASPxTextBox ID="ASPxTextBoxLogin" runat="server" OnTextChanged="TextBoxLogin_TextChanged" />
        <dx:ASPxTextBox ID="ASPxTextBoxPassword" runat="server" Password="true" OnTextChanged="TextBoxPassword_TextChanged" />
        <dx:ASPxTextBox ID="ASPxTextBoxDatabase" runat="server" />
        <dx:ASPxButton ID="ButtonOk" runat="server" OnClick="cmdLogin_Click" />
        <div class="languages">
            <asp:LinkButton ID="LinkButtonPT" runat="server" Text="PT" OnClick="LinkButtonPT_Click" />
            <asp:LinkButton ID="LinkButtonEN" runat="server" Text="EN" OnClick="LinkButtonEN_Click" />
            <asp:LinkButton ID="LinkButtonFR" runat="server" Text="FR" OnClick="LinkButtonFR_Click" />
            <asp:LinkButton ID="LinkButtonES" runat="server" Text="ES" OnClick="LinkButtonES_Click" />
        </div>
        <asp:Label ID="LabelCopyright" runat="server" />
    </div>
</asp:Content>
