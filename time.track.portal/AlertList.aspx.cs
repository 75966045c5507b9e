/*
 * Lists every alert from a session-cached list and links to the alert details and e-mail export
 * pages. Create, edit and delete depend on the user's permissions. The first load fetches all
 * alerts into session and binds them, and later postbacks and callbacks rebind from that session
 * copy. Deletion goes through the database layer and the grid's own delete is cancelled. After a
 * delete the list is fetched again, and a status icon code and message are passed to client script
 * through grid JS properties.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using time.track.resources.Resources.Localization;
using time.track.logic.Dtos;
using time.track.logic.Dtos;
using time.track.logic;
using time.track.framework;
using time.track.utils.Enums;

public partial class AlertList : BasePageExtended
{
    #region ACTION EVENTS

    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            if (!ValidateUserAccess(Oids.idFunctionstimetrackPortalConfigurationsAlertsRead))
                return;

            loadLanguageResources();

            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("Alerts");
                LoadInitData();

                // Create permission only decides whether the New button shows; the edit and delete
                // commands are gated separately through ConfigureGridResources.
                if (!TimeTrackLogic.Logic.FunctionExists(Oids.idFunctionstimetrackPortalConfigurationsAlertsCreate))
                {
                    ButtonNew.Visible = false;
                }
            }
            else
            {
                BindGridView();
            }

            // This is set on every request so client script always has the details page prefix,
            // which ends in the idAlerts query parameter.
            ASPxGridView1.JSProperties["cpEditRedirectUrl"] = "AlertDetails.aspx?idAlerts=";
        }
        catch (Exception ex)
        {
            Shared.Log.Error(string.Empty, ex);
        }
    }

    private void BindGridView()
    {
        ASPxGridView1.DataSource = AlertDtoList;
        ASPxGridView1.DataBind();
    }
    #endregion

    #region FUNCTIONS

    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(Resx.Settings, Resx.Alerts);
        SetActiveMenuItems("ParentSettings", "Alerts");
        ConfigureGridResources(ASPxGridView1, editOid: Oids.idFunctionstimetrackPortalConfigurationsAlertsUpdate, deleteOid: Oids.idFunctionstimetrackPortalConfigurationsAlertsDelete);
        PageHeaderLabel.Text = Resx.Alerts;
        ButtonNew.Text = Resx.New;
    }

    private void LoadInitData()
    {
        AlertDtoList = TimeTrackLogic.Logic.Database.GetAllAlertDto();

        BindGridView();
    }

    protected void ButtonNew_Click(object sender, EventArgs e)
    {
        Page.Response.Redirect("~/Alerts/AlertDetails.aspx");
    }

    protected void ButtonExportAlertsEmails_Click(object sender, EventArgs e)
    {
        Page.Response.Redirect("~/Alerts/AlertExportEmails.aspx");
    }

    protected void ASPxGridView1_RowDeleting(object sender, DevExpress.Web.Data.ASPxDataDeletingEventArgs e)
    {
        // Cancelling keeps the grid from deleting from its data source itself; the alert is
        // removed only through DeleteAlertDto below.
        e.Cancel = true;

        Guid idAlerts;
        // A key that does not parse as a Guid leaves the list unchanged and sets no icon or
        // message.
        bool isValid = Guid.TryParse(e.Keys["IdAlerts"].ToString(), out idAlerts);

        if (isValid)
        {
            var deleted = TimeTrackLogic.Logic.Database.DeleteAlertDto(idAlerts);

            // The session list is reloaded from the database only when the delete succeeds; on
            // failure the grid keeps showing the current list.
            if (deleted)
            {
                ASPxGridView1.JSProperties["cpAlertIcon"] = "s";
                ASPxGridView1.JSProperties["cpAlertMessage"] = Resx.AlertDeletedSuccessfully;
                //Atualizar a lista na grelha
                LoadInitData();
            }
            else
            {
                ASPxGridView1.JSProperties["cpAlertIcon"] = "e";
                ASPxGridView1.JSProperties["cpAlertMessage"] = Resx.ErrorDeletingAlert;
            }
        }
    }
    #endregion

    public List<AlertDto> AlertDtoList
    {
        get { return GetSessionValue<List<AlertDto>>("AlertDtoList"); }
        set { SetSessionValue("AlertDtoList", value); }
    }
}
