/*
 * Shows and saves one authentication path record. Page_Load checks access and sets the localized
 * texts on every request. On the first load only, it audits the view and warns when the query id
 * names no record. Save adds an empty record when there is no id; otherwise it reloads the record
 * by its id and updates it.
 */
using System;
using DevExpress.Web;
using time.track.logic;
using time.track.logic.Dtos;
using time.track.resources.Resources.Localization;

/// <summary>
/// An authentication path: AuthenticationPathList's New opens it empty, its edit link with ?id=.
/// The path holds no field of its own, so Save only stores the record.
/// </summary>
public partial class AuthenticationPathDetails : BasePageExtended
{
    protected ASPxImage PageHeaderImage;
    protected ASPxLabel PageHeaderLabel;
    protected ASPxButton ButtonBack;
    protected ASPxButton ButtonSave;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!ValidateUserAccess(Oids.idFunctionsPortalAccessAuthenticationPath)) return;

        UpdateBreadcrumbText(Resx.Devices, Resx.AuthenticationProcess);
        SetActiveMenuItems("ParentDevices", "AuthenticationPath");
        PageHeaderLabel.Text = Resx.AuthenticationProcess;
        ButtonSave.Text = Resx.Save;
        ButtonBack.Text = Resx.Return;

        // Callbacks and postbacks stop here, so the audit and the id check run once per opening of
        // the page.
        if (IsCallback || IsPostBack) return;
        AddViewPageAudit("AuthenticationProcess", "");
        if (Request.QueryString["id"] != null && GetPath() == null)
            ShowAlertBox(Resx.TheIdIsNotValid, "Warning", "AuthenticationPathList.aspx");
    }

    /// <summary>
    /// An id that is absent or not a Guid gives null without calling the database.
    /// </summary>
    private AuthenticationPathDto GetPath() =>
        Guid.TryParse(Request.QueryString["id"], out Guid id) ? TimeTrackLogic.Logic.Database.GetAuthenticationPathDto(id) : null;

    protected void ButtonSave_Click(object sender, EventArgs e)
    {
        // Only a missing id makes the record new, so ?id=abc is not new and reaches the not-valid
        // alert through GetPath's null.
        bool isNew = Request.QueryString["id"] == null;
        AuthenticationPathDto path = isNew ? new AuthenticationPathDto() : GetPath();
        if (path == null)
            ShowAlertBox(Resx.TheIdIsNotValid, "Warning", "AuthenticationPathList.aspx");
        else if (isNew ? TimeTrackLogic.Logic.Database.AddAuthenticationPathDto(path) : TimeTrackLogic.Logic.Database.UpdateAuthenticationPathDto(path))
            ShowAlertBox(Resx.DataSavedSuccessfully, "Success", "AuthenticationPathList.aspx");
        else
            ShowAlertBox(Resx.ErrorSavingToDatabase, "Error");
    }

    protected void ButtonBack_Click(object sender, EventArgs e)
    {
        Response.Redirect("~/Devices/AuthenticationPathList.aspx");
    }
}
