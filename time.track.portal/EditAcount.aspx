<%@ Page Language="C#" AutoEventWireup="true" Inherits="Common_EditAcount" MasterPageFile="~/Site.Master" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate>
        <dx:ASPxImage ID="PageHeaderImage" runat="server" /> <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
        <p><dx:ASPxLabel ID="LabelOldPass" runat="server" /> <dx:ASPxTextBox ID="txtOldPass" runat="server" Password="true" /></p>
        <p><dx:ASPxLabel ID="LabelPassword" runat="server" /> <dx:ASPxTextBox ID="txtNewPassword1" runat="server" Password="true" /></p>
        <p><dx:ASPxLabel ID="Label1" runat="server" /> <dx:ASPxTextBox ID="txtNewPassword2" runat="server" Password="true" /></p>
        <dx:ASPxLabel ID="lblErrMsg" runat="server" />
        <dx:ASPxButton ID="ASPxButtonSave" runat="server" OnClick="ButtonSave_Click" />
    </ContentTemplate></asp:UpdatePanel>
</asp:Content>
