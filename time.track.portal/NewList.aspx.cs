/*
 * Shows every news item in a grid backed by a list kept in session. The first load reads all news
 * from the database into that list and binds it, and later postbacks and callbacks rebind from the
 * same list. Delete removes the item in the database and reloads the list. Inline editing saves
 * only the name of the item held in session. Grid permissions and the Create button depend on the
 * user's news functions.
 */
using System;
using System.Web.UI.WebControls;
using DevExpress.Web;
using DevExpress.Web.Data;
using time.track.resources.Resources.Localization;
using time.track.logic;
using System.Collections.Generic;
using time.track.logic.Dtos;
using System.Linq;
using static time.track.utils.Shared;
using time.track.utils;

public partial class NewList : BasePageExtended
{
    #region Properties

    /// <summary>
    /// Session copy of all news that the grid binds to and that RowUpdating looks up items in;
    /// LoadInitData replaces it.
    /// </summary>
    public List<NewDto> NewListDto
    {
        get { return GetSessionValue<List<NewDto>>("NewListDto"); }
        set { SetSessionValue("NewListDto", value); }
    }
    #endregion

    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            if (!ValidateUserAccess(Oids.idFunctionstimetrackPortalNewsRead)) return;

            loadLanguageResources();

            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("News", "");

                LoadInitData();
                // Users without the create function never see the New button, and the details page
                // checks the same function again.
                if (!TimeTrackLogic.Logic.FunctionExists(Oids.idFunctionstimetrackPortalNewsCreate))
                {
                    ButtonNew.Visible = false;
                }
            }
            else
            {
                BindGridView();

            }
            // Set on every request so client script always has the prefix of the edit URL.
            ASPxGridView1.JSProperties["cpEditRedirectUrl"] = "NewDetails.aspx?idNews=";

        }
        catch (Exception ex)
        {
            Log.Error(ex.Message, ex);
        }
    }

    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(time.track.resources.Resources.Localization.Resx.Messages, time.track.resources.Resources.Localization.Resx.News);
        SetActiveMenuItems("ParentMessages", "News");

        // Call base method with page-specific permissions
        ConfigureGridResources(ASPxGridView1, Oids.idFunctionstimetrackPortalNewsUpdate, Oids.idFunctionstimetrackPortalNewsDelete);

        PageHeaderLabel.Text = time.track.resources.Resources.Localization.Resx.News;
        ButtonNew.Text = time.track.resources.Resources.Localization.Resx.New;
    }

    private void BindGridView()
    {

        ASPxGridView1.DataSource = NewListDto;
        ASPxGridView1.DataBind();
    }

    private void LoadInitData()
    {
        NewListDto = TimeTrackLogic.Logic.Database.GetAllNewDto();

        BindGridView();
    }

    protected void ButtonNew_Click(object sender, EventArgs e)
    {
        Page.Response.Redirect("~/News/NewDetails.aspx");
    }


    protected void ASPxGridView1_RowDeleting(object sender, ASPxDataDeletingEventArgs e)
    {
        // The grid's own delete is cancelled because the record is removed through the database
        // call below; the grid then reflects it after the list is reloaded.
        e.Cancel = true;

        Guid idNews;
        // A key that does not parse as a GUID leaves everything unchanged and shows no message.
        if (Guid.TryParse(e.Keys["IdNews"].ToString(), out idNews))
        {
            if (TimeTrackLogic.Logic.Database.DeleteNewDto(idNews ))
            {
                // The icon code and message are passed to client script through JSProperties for
                // the alert.
                ASPxGridView1.JSProperties["cpAlertIcon"] = "s";
                ASPxGridView1.JSProperties["cpAlertMessage"] = time.track.resources.Resources.Localization.Resx.NewsSuccessfullyDeleted;
                LoadInitData();
            }
            else
            {
                ASPxGridView1.JSProperties["cpAlertIcon"] = "w";
                ASPxGridView1.JSProperties["cpAlertMessage"] = time.track.resources.Resources.Localization.Resx.ErrorWhileDeletingNews;
            }
        }
    }

    protected void ASPxGridView1_RowUpdating(object sender, ASPxDataUpdatingEventArgs e)
    {

        // Only the Name column is written back; other edited values are ignored.
        Guid id = (Guid)e.Keys["IdNews"];

        var item = NewListDto.FirstOrDefault(x => x.IdNews == id);

        if (item != null)
        {
            item.Name = e.NewValues["Name"].ToString();
            TimeTrackLogic.Logic.Database.UpdateNewDto(item);
        }

        // Cancelling the update and the edit closes the editor, and the rebind shows the changed
        // item from the session list.
        e.Cancel = true;
        ASPxGridView1.CancelEdit();
        BindGridView();
    }

    protected void ASPxGridView1_RowValidating(object sender, DevExpress.Web.Data.ASPxDataValidationEventArgs e)
    {
        // Name must not be empty before RowUpdating runs.
        ValidateRequiredFields((ASPxGridView)sender, e, new[] { "Name" }, "Campo obrigatório");
    }
}
