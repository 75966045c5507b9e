using System;
using System.Web.Security;
using System.Web.UI.WebControls;
using time.track.logic.Dtos;
using time.track.resources.Resources.Localization;

/// <summary>
/// The login page (FormsAuthentication's loginUrl): loads the logic for the client named in the query string,
/// makes the licence checks of the public pages beside it, checks the user by login and password, loads the user's details and sends the user to the home page.
/// </summary>
public partial class Common_FormLogin : BasePageExtended
{
    protected TextBox TextBoxLogin;
    protected TextBox TextBoxPassword;
    protected Button ButtonLogin;

    private string ClientId => Request.QueryString["client"] ?? string.Empty;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (TimeTrackLogic?.Logic == null || !IsPostBack)
            LoadTimeTrack(true, ClientId);
        if (TimeTrackLogic?.Logic == null)
            return;

        // The licence checks of the public pages beside this one (FormRequestPassword), on every request.
        if (TimeTrackLogic.Logic.Parameters.TimeTrackPermitions.AppVersionType == time.track.logic.Version.VersionType.Blocked)
        {
            Log.Debug("Licence BLOCK");
            ShowAlertBox("Não tem permissões para utilizar a aplicação! Contacte o fornecedor!", "error");
            Response.Redirect("http://www.google.com");
            return;
        }
        if (!TimeTrackLogic.fLicence.ModulePortal)
        {
            Log.Debug("module portal is not enabled");
            ShowAlertBox("Não tem permissões para utilizar o Portal! Contacte o fornecedor!", "error");
            ButtonLogin.Enabled = false;
            TextBoxLogin.Enabled = false;
            return;
        }
        ButtonLogin.Text = Resx.Login;
    }

    protected void ButtonLogin_Click(object sender, EventArgs e)
    {
        if (TimeTrackLogic?.Logic == null && !LoadTimeTrack(true, ClientId))
            return;
        if (TextBoxLogin.Text == string.Empty)
        {
            ShowAlertBox(Resx.EnterUser, "warning");
            return;
        }
        UserDto user = Database.GetUserDto(null, TextBoxLogin.Text, TextBoxPassword.Text);
        if (user == null)
        {
            Log.Info("Login refused: " + TextBoxLogin.Text);
            ShowAlertBox(Resx.NoUserFoundWithDataEntered, "warning");
            return;
        }
        TimeTrackLogic.Logic.EmployeeDetails = new EmployeeDetailsDto { User = user };
        TimeTrackLogic.LoadParameters(true);
        result = TimeTrackLogic.Logic.DbMethods.GetUserData(user.IdUsers.ToString());
        FormsAuthentication.SetAuthCookie(user.Username, false);
        Response.Redirect(TimeTrackLogic.Logic.EmployeeDetails.HomeUrl, false);
    }
}
