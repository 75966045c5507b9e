/*
 * Shows every authentication path from the database in a grid, with a New button that opens the
 * details page and row deletion handled on the server. The list is kept in session. The first load
 * fetches it and sets up the texts, later postbacks and callbacks rebind from it, and a successful
 * delete fetches it again. Delete outcomes reach the browser only as the cpAlertIcon and
 * cpAlertMessage grid properties.
 */
using DevExpress.Web;
using System;
using System.Collections.Generic;
using time.track.logic;
using time.track.logic.Dtos;
using time.track.resources.Resources.Localization;
using static time.track.utils.Shared;

public class AuthenticationPathList : BasePageExtended
{
    protected System.Web.UI.UpdatePanel UpdatePanel1;
    protected DevExpress.Web.ASPxImage PageHeaderImage;
    protected DevExpress.Web.ASPxLabel PageHeaderLabel;
    protected ASPxButton ButtonNew;
    protected ASPxGridView ASPxGridView1;
    protected GridViewCommandColumnCustomButton seeButton;
    protected GridViewCommandColumnCustomButton deleteButton;
    protected GenericExport btnExport;


    public List<AuthenticationPathDto> AuthenticationPathListDto
    {
        get { return GetSessionValue<List<AuthenticationPathDto>>("AuthenticationPathListDto"); }
        set { SetSessionValue("AuthenticationPathListDto", value); }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        // Any exception during loading is logged and swallowed, so the page still renders rather
        // than failing the request.
        try
        {    
            if (!ValidateUserAccess(Oids.idFunctionsPortalAccessAuthenticationPath)) { return; }


            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("AuthenticationProcess", "");
                // Texts and grid resources are applied only on the first load on this page.
                loadLanguageResources();
                LoadData();
            }
            else
            {
                BindGridView();
            }

            // This is set on every request so the client side of the grid always receives the
            // details-page URL, which ends with an empty id parameter.
            ASPxGridView1.JSProperties["cpEditRedirectUrl"] = "AuthenticationPathDetails.aspx?id=";

        }
        catch (Exception ex)
        {
            Log.Error(ex.Message, ex);
        }
    }

    void loadLanguageResources()
    {

        this.UpdateBreadcrumbText(Resx.Devices, Resx.AuthenticationProcess);
        this.SetActiveMenuItems("ParentDevices", "AuthenticationPath");
        this.PageHeaderLabel.Text = Resx.AuthenticationProcess;
        this.ButtonNew.Text = Resx.New;

        ConfigureGridResources(this.ASPxGridView1);

    }

    private void BindGridView()
    {
        this.ASPxGridView1.DataSource = AuthenticationPathListDto;
        this.ASPxGridView1.DataBind();
    }


    private void LoadData()
    {
        AuthenticationPathListDto = TimeTrackLogic.Logic.Database.GetAllAuthenticationPathDto();
        BindGridView();
    }
 
    protected void ButtonNew_Click(object sender, EventArgs e)
    {
        Page.Response.Redirect("~/Devices/AuthenticationPathDetails.aspx");
    }

    protected void ASPxGridView1_RowDeleting(object sender, DevExpress.Web.Data.ASPxDataDeletingEventArgs e)
    {
        // Cancelling stops the grid from deleting on its own. The row is removed only through the
        // database call below, and the grid sees the change through the reload.
        e.Cancel = true;
        Guid id = Guid.Parse(e.Keys["IdAuthenticationPath"].ToString());
        try
        {
            if (TimeTrackLogic.Logic.Database.DeleteAuthenticationPathDto(id)) 
            {
                // Success is reported with the warning icon, and the list is fetched again so the
                // session copy and the grid drop the deleted row.
                ASPxGridView1.JSProperties["cpAlertIcon"] = "warning";
                ASPxGridView1.JSProperties["cpAlertMessage"] = Resx.DeviceDeletedSuccessfully;
                LoadData();
            }
            else
            {
                ASPxGridView1.JSProperties["cpAlertIcon"] = "e";
                ASPxGridView1.JSProperties["cpAlertMessage"] = Resx.ErrorDeleting;
            }
        }
        catch (Exception ex)
        {
            Log.Error("Error delete device: " + ex.Message, ex);
            ASPxGridView1.JSProperties["cpAlertIcon"] = "e";
            ASPxGridView1.JSProperties["cpAlertMessage"] = Resx.ErrorDeleting;
        }
    }

}
