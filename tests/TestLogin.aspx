<%@ Page Language="C#" AutoEventWireup="false" Inherits="Common_FormLogin" MasterPageFile="~/Public.Master" %>
<%-- Test-only page: the test run copies it into its own copy of the web root (never into time.track.portal).
     It opens the session as the login page does after its licence checks: LoadTimeTrack, then the login's
     ButtonLogin_Click (the user by login and password, EmployeeDetails, LoadParameters, the auth cookie,
     the redirect to the user's HomeUrl). --%>
<script runat="server">
    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);
        LoadTimeTrack(true, "");
        TextBoxLogin.Text = Request.QueryString["login"];
        TextBoxPassword.Text = Request.QueryString["password"];
        ButtonLogin_Click(this, e);
    }
</script>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <asp:TextBox ID="TextBoxLogin" runat="server" />
    <asp:TextBox ID="TextBoxPassword" runat="server" TextMode="Password" />
    <asp:Button ID="ButtonLogin" runat="server" />
</asp:Content>
