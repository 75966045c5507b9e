/*
 * Lets a user ask for a password-change link by login name. On the first request, or whenever the
 * TimeTrack context is missing, it loads that context and, in cloud mode, shows the account ID
 * box. Every request then stops early if the licence is blocked or the portal module is off. The
 * language buttons switch the UI culture and reapply the localized texts. The confirm handler
 * finds the user and the linked employee, picks an email address, stores a change request and
 * emails a link that carries the request id and client account.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using DevExpress.Web;
using time.track.framework;
using time.track.logic;
using static time.track.utils.Shared;
using time.track.logic.Dtos;
using time.track.resources;
using Resources = time.track.resources.Resources;
using DataLayer;

public class FormRequestPassword : BasePageExtended
{
    protected ASPxTextBox txtBoxLogin1;
    protected ASPxImage imageClient;
    protected ASPxTextBox ASPxTextBoxAccountID1;
    protected ASPxButton ButtonOk;
    protected HyperLink HyperLink1;
    protected LinkButton LinkButtonPT;
    protected LinkButton LinkButtonEN;
    protected LinkButton LinkButtonFR;
    protected LinkButton LinkButtonES;
    protected Label LabelCopyright;

    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            // The context is also reloaded on postbacks when it is null, so the licence checks
            // below never read a missing TimeTrackLogic.
            if (TimeTrackLogic == null || (!IsCallback && !IsPostBack))
            {
                LoadTimeTrack();

                // cloud do not have acess to desktop application data
                // for that it needs to know de client ID
                if (TimeTrackLogic.UseCloud)
                {
                    ASPxTextBoxAccountID1.Visible = true;
                    imageClient.Visible = true;
                }

                LabelCopyright.Text = DateTime.Now.Year + " Copyright © " + TimeTrackLogic.TitleApplication;
            }

            // This check runs on every request, postbacks included; a blocked version alerts and
            // redirects, and the return skips everything after it.
            if (TimeTrackLogic.Logic.Parameters.TimeTrackPermitions.AppVersionType == time.track.logic.Version.VersionType.Blocked)
            {
                Log.Debug("Licence BLOCK");
                ShowAlertBox("Não tem permissões para utilizar a aplicação! Contacte o fornecedor!", "error");
                Response.Redirect("http://www.google.com");
                return;
            }

            // With the portal module disabled, the page still renders but the confirm button and
            // login box are disabled; the return also skips loadLanguageResources.
            if(!TimeTrackLogic.fLicence.ModulePortal)
            {
                Log.Debug("module portal is not enabled"); 
                ShowAlertBox("Não tem permissões para utilizar o Portal! Contacte o fornecedor!", "error");                
                ButtonOk.Enabled = false;
                txtBoxLogin1.Enabled = false;
                return;
            }

            loadLanguageResources();
        }
        catch (Exception ex)
        {
            Log.Error("", ex);
        }
    }

    /// <summary>
    /// Called from Page_Load and from each language button after the culture is set, so the texts
    /// are read from the newly chosen culture.
    /// </summary>
    private void loadLanguageResources()
    {
        ButtonOk.Text = Resources.Localization.Resx.Confirm;
        txtBoxLogin1.NullText = Resources.Localization.Resx.User;
    }

    protected void LinkButtonPT_Click(object sender, EventArgs e)
    {
        try
        {
            // The thread culture affects resource lookups for this request only; languageSession
            // keeps the chosen code beyond it.
            System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("pt-PT");
            languageSession = "PT";
            loadLanguageResources();
        }
        catch { }
    }

    protected void LinkButtonEN_Click(object sender, EventArgs e)
    {
        try
        {
            System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("en-US");
            languageSession = "EN";
            loadLanguageResources();
        }
        catch { }
    }

    protected void LinkButtonFR_Click(object sender, EventArgs e)
    {
        try
        {
            System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("fr-FR");
            languageSession = "FR";
            loadLanguageResources();
        }
        catch { }
    }

    protected void LinkButtonES_Click(object sender, EventArgs e)
    {
        try
        {
            System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("es-ES");
            languageSession = "ES";
            loadLanguageResources();
        }
        catch { }
    }

    protected void cmdLogin_Click(object sender, EventArgs e)
    {
        try
        {
            // An empty login stops here, before any database lookup.
            if (txtBoxLogin1.Text == "")
            {
                ShowAlertBox(Resources.Localization.Resx.EnterUser, "warning");
                return;
            }

            if (TimeTrackLogic.IsCloud() && ASPxTextBoxAccountID1.Text == string.Empty)
            {
                ShowAlertBox(Resources.Localization.Resx.EnterAccountId, "warning");
                return;
            }

            string cliente = "";

            // In cloud mode the context is reloaded for the trimmed account ID, so the user lookup
            // below runs against that account; the account text also becomes the link's client
            // value, which otherwise stays empty.
            if (TimeTrackLogic.UseCloud)
            {
                LoadTimeTrack(false, ASPxTextBoxAccountID1.Text.Trim());
                cliente = ASPxTextBoxAccountID1.Text;
            }

            // The user is looked up by login name alone; the first argument is passed as null.
            UserDto user = Database.GetUserDto(null, txtBoxLogin1.Text);
            if (user != null)
            {

                // The employee is matched in the in-memory employee table through the user's
                // IdEmployees.
                EmployeeDto employee = AuxiliarTables.Employees.FirstOrDefault(x => x.IdEmployees == user.IdEmployees);

                if (employee != null)
                {
                    // The address falls back from company email to personal email to the user's
                    // own email, and only an empty string triggers the next fallback; for example,
                    // an empty company email with a filled personal email sends to the personal
                    // one.
                    string emailDest = employee.CompanyEmailDecrypt;
                    if (emailDest == "")
                        emailDest = employee.PersonalEmailDecrypt;
                    if (emailDest == "")
                        emailDest = user.Email;
                    if (emailDest != "")
                    {
                        UserPasswordRequestChangeDto dto = new UserPasswordRequestChangeDto
                        {
                            IdUsers = user.IdUsers
                        };
                        // The request is stored first, and the link below reads
                        // dto.IdUsersPasswordRequestChange after the add; if the add returns
                        // false, no email is sent and no alert is shown.
                        if (Database.AddUserPasswordRequestChangeDto(dto))
                        {
                            string body = TimeTrackLogic.PortalUrl + "Common/FormChangePassword.aspx?id=" + dto.IdUsersPasswordRequestChange.ToString() + "&client=" + cliente;

                            Utils.SendEmail(TimeTrackLogic.Logic, Resources.Localization.Resx.PasswordChange, Resources.Localization.Resx.UseTheFollowingLinkToSetPasswordIfYouDidNotRequestIgnoreThisEmail + " " + body, emailDest, "");

                            // The third argument passes the login page URL along with the success
                            // message.
                            ShowAlertBox(Resources.Localization.Resx.AnEmailHasBeenSendWithInformationNeededToChangePassword, "success", TimeTrackLogic.PortalUrl + "Common/FormLogin.aspx");
                        }
                    }
                    else
                    {
                        ShowAlertBox(Resources.Localization.Resx.TheUserDoesNotHaveEmailHaveToContactSuperior, "warning");
                    }
                }
                else
                {
                    // Uses the same message as an unknown login, so the reply does not show
                    // whether the user exists without an employee.
                    ShowAlertBox(Resources.Localization.Resx.NoUserFoundWithDataEntered, "warning"); ;
                }
               
            }
            else
            {
                ShowAlertBox(Resources.Localization.Resx.NoUserFoundWithDataEntered, "warning");
                
            }
        }
        catch (Exception ex)
        {
            // Exceptions are only logged; the user gets no alert.
            Log.Error("cmdLogin_Click: ", ex);
        }
    }
}
