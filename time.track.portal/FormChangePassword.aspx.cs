/*
 * Lets a user set a new password from a link whose id query parameter names a stored password
 * change request. Page_Load first makes sure the application logic is loaded for the client named
 * in the query string. It then stops use when the licence is blocked or the portal module is off.
 * On the first request it loads the change request into session and rejects it if it was already
 * used or is older than 30 minutes. cmdLogin_Click checks the two entered passwords, checks the
 * session request again, saves the hashed password on the user and only then marks the request as
 * used.
 */
using System;
using time.track.resources.Resources.Localization;
using System.Globalization;
using static time.track.utils.Shared;
using time.track.logic.Dtos;
using System.Text.RegularExpressions;
using System.Web.UI;

// Aliases

using Resources = time.track.resources.Resources;
using SharedUtils = time.track.logic.SharedUtils;

public partial class FormChangePassword : BasePageExtended
{
    #region Session Vars

    /// <summary>
    /// Holds the change request found on the first GET, so the button postback can use it without
    /// reading the id from the query string again. It is null when no valid link was loaded in this
    /// session.
    /// </summary>
    public UserPasswordRequestChangeDto UserPasswordRequestChange
    {
        get { return GetSessionValue<UserPasswordRequestChangeDto>("UserPasswordRequestChange"); }
        set { SetSessionValue("UserPasswordRequestChange", value); }
    }

    #endregion

    #region Page

    /// <summary>
    /// Evento que gere o aparecimento da página.
    /// </summary>
    /// <param name="sender">Objecto que despoletou o evento.</param>
    /// <param name="e">Argumentos do evento.</param>
    private void Page_Load(object sender, EventArgs e)
    {
        try
        {
            #region Client
            if (TimeTrackLogic == null || TimeTrackLogic.Logic == null)
            {
                var clientName = "";
                if (Request.QueryString["client"] != null)
                {
                    clientName = Request.QueryString["client"].ToString();
                }
                if (!LoadTimeTrack(false, clientName))
                {
                    ShowAlertBox(Resources.Localization.Resx.TheLinkIsNotValid, "warning", "FormLogin.aspx");
                    return;
                }
                LabelCopyright.Text = DateTime.Now.Year.ToString() + " Copyright © " + this.TimeTrackLogic.TitleApplication;

                // In cloud mode a client name is required. The link is rejected even though
                // loading with an empty name succeeded.
                if (this.TimeTrackLogic.UseCloud && string.IsNullOrEmpty(clientName))
                {
                    Log.Debug("client not found");
                    ShowAlertBox(Resources.Localization.Resx.TheLinkIsNotValid, "warning", "FormLogin.aspx");
                    return;
                }
            }
            #endregion

            #region Version
            // A blocked licence shows an error and sends the browser away from the application
            // before any link checks run.
            if (TimeTrackLogic.Logic.Parameters.TimeTrackPermitions.AppVersionType == time.track.logic.Version.VersionType.Block)
            {
                Log.Debug("Licence BLOCK");
                ShowAlertBox("Não tem permissões para utilizar a aplicação! Contacte o fornecedor!", "error", "");
                Response.Redirect("http://www.google.com");
                return;
            }
            #endregion

            #region Modules
            // With the portal module off the page still renders, but both inputs and the button
            // are disabled. The return also skips LoadLanguageResources.
            if (!TimeTrackLogic.fLicence.ModulePortal)
            {
                Log.Debug("module portal is not enabled");
                ShowAlertBox("Não tem permissões para utilizar o Portal! Contacte o fornecedor!", "error", "");
                ButtonOk.Enabled = false;
                txtNewPassword1.Enabled = false;
                txtNewPassword2.Enabled = false;
                return;
            }
            #endregion

            // The link is validated only on the first GET. Postbacks such as the button click rely
            // on the session value set here.
            if (!IsCallback && !IsPostBack)
            {
                string query = "";
                if (Request.QueryString["id"] != null)
                {
                    query = Request.QueryString["id"].ToString();
                }
                Guid id;
                // A missing, empty or non-GUID id falls to the invalid-link branch below.
                if (query != "" && Guid.TryParse(query, out id))
                {
                    UserPasswordRequestChange = Database.GetUserPasswordRequestChangeDto(id);
                    if (UserPasswordRequestChange != null)
                    {
                        if (UserPasswordRequestChange.PasswordChanged)
                        {
                            Log.Debug("password already been changed");
                            ShowAlertBox(Resources.Localization.Resx.ThePasswordHasAlreadyBeenChanged, "warning", TimeTrackLogic.PortalUrl + "Common/FormLogin.aspx");
                            return;
                        }
                        else if (UserPasswordRequestChange.CreatedAt.Value.AddMinutes(30) < DateTime.Now)
                        {
                            Log.Debug("date to change password (30) already passed");
                            ShowAlertBox(Resources.Localization.Resx.ThePasswordChangeTimeHasPassed, "warning", TimeTrackLogic.PortalUrl + "Common/FormLogin.aspx");
                            return;
                        }
                    }
                    else
                    {
                        Log.Debug("id not found");
                        ShowAlertBox(Resources.Localization.Resx.TheLinkIsNotValid, "warning", TimeTrackLogic.PortalUrl + "Common/FormLogin.aspx");
                        return;
                    }
                }
                else
                {
                    Log.Debug("id is EMPTY");
                    ShowAlertBox(Resources.Localization.Resx.TheLinkIsNotValid, "warning", TimeTrackLogic.PortalUrl + "Common/FormLogin.aspx");
                    return;
                }
            }
            // Runs on every request that passes the checks, postbacks included, so the texts
            // follow the current UI culture. The early returns above skip it.
            LoadLanguageResources();
        }
        catch (Exception ex)
        {
            // Any exception is logged with an empty message and the page renders in whatever state
            // it reached.
            Log.Error("", ex);
        }
    }

    /// <summary>
    /// Carrega as traduções da página.
    /// </summary>
    private void LoadLanguageResources()
    {
        // Resx properties resolve against the current thread UI culture, so calling this after a
        // culture change reapplies the texts in the new language.
        ButtonOk.Text = Resources.Localization.Resx.Confirm;

        txtNewPassword1.NullText = Resources.Localization.Resx.Password;
        txtNewPassword2.NullText = Resources.Localization.Resx.ConfirmationOfTheNewPassword;
    }

    #endregion

    #region Methods

    #region Events

    /// <summary>
    /// Evento que gere o clique no link.
    /// </summary>
    /// <param name="sender">Objecto que despoletou o evento.</param>
    /// <param name="e">Argumentos do evento.</param>
    protected void LinkButtonPT_Click(object sender, System.EventArgs e)
    {
        try
        {
            // Click events run after Page_Load, which already filled the texts in the old culture.
            // The culture is therefore changed first and the texts loaded again, and
            // languageSession keeps the short code.
            System.Threading.Thread.CurrentThread.CurrentUICulture = new CultureInfo("pt-PT");
            languageSession = "PT";
            LoadLanguageResources();
        }
        catch
        {
        }
    }


    /// <summary>
    /// Evento que gere o clique no link.
    /// </summary>
    /// <param name="sender">Objecto que despoletou o evento.</param>
    /// <param name="e">Argumentos do evento.</param>
    protected void LinkButtonEN_Click(object sender, System.EventArgs e)
    {
        try
        {
            System.Threading.Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-US");
            languageSession = "EN";
            LoadLanguageResources();
        }
        catch
        {
        }
    }


    /// <summary>
    /// Evento que gere o clique no link.
    /// </summary>
    /// <param name="sender">Objecto que despoletou o evento.</param>
    /// <param name="e">Argumentos do evento.</param>
    protected void LinkButtonFR_Click(object sender, System.EventArgs e)
    {
        try
        {
            System.Threading.Thread.CurrentThread.CurrentUICulture = new CultureInfo("fr-FR");
            languageSession = "FR";
            LoadLanguageResources();
        }
        catch
        {
        }
    }

    /// <summary>
    /// Same pattern as the other language links, for Spanish.
    /// </summary>
    protected void LinkButtonES_Click(object sender, System.EventArgs e)
    {
        try
        {
            System.Threading.Thread.CurrentThread.CurrentUICulture = new CultureInfo("es-ES");
            languageSession = "ES";
            LoadLanguageResources();
        }
        catch
        {
        }
    }

    /// <summary>
    /// Evento que gere o clique no botao para alterar a password.
    /// </summary>
    /// <param name="sender">Objecto que despoletou o evento.</param>
    /// <param name="e">Argumentos do evento.</param>
    protected void cmdLogin_Click(object sender, System.EventArgs e)
    {
        try
        {
            #region Validações
            // The checks run in order and each failure shows a warning with no redirect and stops.
            // Empty fields come first, then the match between the two, then the pattern.
            if (txtNewPassword1.Text == "")
            {
                ShowAlertBox(Resources.Localization.Resx.YouHaveToFillInTheNewPasswordField, "warning", "");
                return;
            }
            if (txtNewPassword2.Text == "")
            {
                ShowAlertBox(Resources.Localization.Resx.YouHaveToFillInTheFieldOfTheNewPasswordConfirmation, "warning", "");
                return;
            }
            if (txtNewPassword1.Text != txtNewPassword2.Text)
            {
                ShowAlertBox(Resources.Localization.Resx.ConfirmationOfTheNewPassordIsNotCorrect, "warning", "");
                return;
            }

            // The pattern comes from the stored parameters on each click. IsMatch succeeds if any
            // part of the text matches, so the stored pattern must be anchored to constrain the
            // whole password.
            var regex = new Regex(TimeTrackLogic.Logic.Parameters.ParametersDto.PortalPasswordRegex);

            if (!regex.IsMatch(txtNewPassword1.Text))
            {
                ShowAlertBox(Resources.Localization.Resx.ThePasswordDoesNotMeetTheMinimumSecurityRequirements, "warning", "");
                return;
            }
            #endregion

            // Repeats the Page_Load rules because time may have passed since the link was opened.
            // It also covers a lost or never-set session value.
            if (UserPasswordRequestChange == null || UserPasswordRequestChange.PasswordChanged || UserPasswordRequestChange.CreatedAt.Value.AddMinutes(30) < DateTime.Now)
            {
                ShowAlertBox(Resources.Localization.Resx.TheLinkIsNotValid, "warning", TimeTrackLogic.PortalUrl + "Common/FormLogin.aspx");
                return;
            }

            // The user is found through the IdUsers of the change request, not through any login.
            var user = Database.GetUserDto(UserPasswordRequestChange.IdUsers);
            if (user != null)
            {
                user.ChangePasswordNextLogin = false;
                // Clears the force-change flag and stores the MD5 hash from SharedUtils instead of
                // the typed text.
                user.Password = SharedUtils.GetMd5Hash(txtNewPassword1.Text);
                // The request is marked as used only after the user update succeeds. A failed
                // update leaves the link usable within its 30-minute window.
                if (Database.UpdateUserDto(user))
                {
                    UserPasswordRequestChange.PasswordChanged = true;
                    Database.UpdateUserPasswordRequestChangeDto(UserPasswordRequestChange);

                    ShowAlertBox(Resources.Localization.Resx.PasswordChangedSuccessfully, "success", TimeTrackLogic.PortalUrl + "Common/FormLogin.aspx");
                }
                else
                {
                    ShowAlertBox(Resources.Localization.Resx.ThereWasAnErrorChangingThePassword, "error", "");
                }
            }
            else
            {
                ShowAlertBox(Resources.Localization.Resx.ThereWasAnErrorChangingThePassword, "error", "");
            }
        }
        catch (Exception ex)
        {
            // Exceptions are logged and no alert is shown to the user.
            Log.Error("cmdLogin_Click: ", ex);
        }
    }
    #endregion

    #endregion
}
