/*
 * Shows all access zones in a grid and keeps the loaded list in session under "AccessZoneListDto".
 * On the first GET it checks access for the option variant, writes an audit entry and loads the
 * list from the database. Postbacks and callbacks rebind from the session copy instead. Inline
 * delete and update write through logic.Database, cancel the grid's own data operation and reload
 * the list. The edit URL handed to the client script carries the option value and ends in "id=",
 * so a zone id can be appended.
 */
using DevExpress.Web.Data;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using time.track.logic;
using time.track.logic.Dtos;
using time.track.resources.Resources.Localization;
using static time.track.utils.SharedUtils;
using static time.track.utils.Shared;

public class AccessZoneList : BasePageExtended
{
    private string option;

    protected System.Web.UI.UpdatePanel UpdatePanel1;
    protected DevExpress.Web.ASPxImage PageHeaderImage;
    protected DevExpress.Web.ASPxLabel PageHeaderLabel;
    protected DevExpress.Web.ASPxButton ButtonNew;
    protected DevExpress.Web.ASPxGridView ASPxGridView1;
    protected DevExpress.Web.GridViewCommandColumnCustomButton seeButton;
    protected DevExpress.Web.GridViewCommandColumnCustomButton gridEditButton;
    protected DevExpress.Web.GridViewCommandColumnCustomButton deleteButton;
    protected GenericExport btnExport;

    /// <summary>
    /// Session-backed, so the list lasts across requests. It stays empty until GetData runs in this
    /// session.
    /// </summary>
    public List<AccessZoneDto> AccessZoneListDto
    {
        get { return GetSessionValue<List<AccessZoneDto>>("AccessZoneListDto"); }
        set { SetSessionValue("AccessZoneListDto", value); }
    }

    private void Page_Load(object sender, EventArgs e)
    {
        option = Request.QueryString["option"] != null ? Request.QueryString["option"].ToString() : "0";
        Guid idFunction = option == "1" ? Oids.idFunctionsPortalAccessVisitorAccessZone : option == "2" ? Oids.idFunctionsPortalAccessSportAccessZone : Oids.idFunctionsPortalAccessAccessControlAccessZone;
        bool needLicense = option == "1" ? fLicence?.ModuleVisitors ?? false : option == "2" ? fLicence?.ModuleSport ?? false : true;
        if (!ValidateUserAccess(idFunction, needLicense))
            return;

        loadLanguageResources();

        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("AccessZone", "");
            GetData();
        }
        else
        {
            // Rebinding on every postback and callback gives the grid its rows before its delete,
            // update and validation events run.
            BindGridView();
        }
        // Set on every request, so the client always receives the URL for the current option.
        ASPxGridView1.JSProperties["cpEditRedirectUrl"] = $"AccessZoneDetails.aspx?option={option}&id=";
    }

    private void GetData()
    {
        AccessZoneListDto = logic.Database.GetAllAccessZoneDto(false);
        BindGridView();
    }

    private void loadLanguageResources()
    {
        PageHeaderLabel.Text = Resx.AccessZone;

        if (option == "1")
        {
            UpdateBreadcrumbText(Resx.Visitors, PageHeaderLabel.Text);
            SetActiveMenuItems("ParentVisitors", "VisitorsAccessZone");
        }
        else if (option == "2")
        {
            UpdateBreadcrumbText(Resx.Sport, PageHeaderLabel.Text);
            SetActiveMenuItems("ParentSport", "SportAccessZone");
        }
        else
        {
            UpdateBreadcrumbText(Resx.AccessManagement, PageHeaderLabel.Text);
            SetActiveMenuItems("ParentAccessControl", "AccessZone");
        }

        ButtonNew.Text = Resx.New;

        ConfigureGridResources(ASPxGridView1);
    }

    private void BindGridView()
    {
        ASPxGridView1.DataSource = AccessZoneListDto;
        ASPxGridView1.DataBind();

    }

    protected void ASPxGridView1_RowDeleting(object sender, ASPxDataDeletingEventArgs e)
    {
        // Cancelling stops the grid from deleting from its own data source. The delete is done
        // through logic.Database, and the result reaches the client through cpAlertIcon ("s" or
        // "e") and cpAlertMessage.
        e.Cancel = true;

        try
        {

            // A key that does not parse gives the error alert without calling the database.
            // Exceptions are logged and produce the same alert.
            if (Guid.TryParse(e.Keys["IdAccessZones"].ToString(), out Guid dayOfWeekHolidayId))
            {
                logic.Database.DeleteAccessZoneDto(dayOfWeekHolidayId);

                ASPxGridView1.JSProperties["cpAlertIcon"] = "s";
                ASPxGridView1.JSProperties["cpAlertMessage"] = Resx.SuccessfullyDeleted;
                GetData();

            }
            else
            {
                ASPxGridView1.JSProperties["cpAlertIcon"] = "e";
                ASPxGridView1.JSProperties["cpAlertMessage"] = Resx.ErrorDeleting;
            }
        }
        catch (Exception ex)
        {
            Log.Error("Error delete: " + ex.Message, ex);
            ASPxGridView1.JSProperties["cpAlertIcon"] = "e";
            ASPxGridView1.JSProperties["cpAlertMessage"] = Resx.ErrorDeleting;
        }
    }
    protected void ButtonNew_Click(object sender, EventArgs e)
    {
        // Opens the details page with no id and no option, so it starts a new zone in the
        // access-control variant.
        Response.Redirect("~/AccessControl/AccessZoneDetails.aspx");
    }

    protected void ASPxGridView1_RowUpdating(object sender, ASPxDataUpdatingEventArgs e)
    {
        // The edits are applied to the cached dto for this id. An id that is not in the cached
        // list changes nothing.
        Guid id = (Guid)e.Keys["IdAccessZones"];

        var dto = AccessZoneListDto.FirstOrDefault(x => x.IdAccessZones == id);
        if (dto != null)
        {
            dto.Name = e.NewValues["Name"].ToString();
            dto.Code = e.NewValues["Code"]?.ToString() ?? string.Empty;
            dto.Description = e.NewValues["Description"]?.ToString() ?? string.Empty;
            // Passes true as the default for Enable and 0 for MaxCapacity.
            dto.Enable = GetBool(e.NewValues["Enable"], true);
            dto.MaxCapacity = GetInt(e.NewValues["MaxCapacity"], 0);


            logic.Database.UpdateAccessZoneDto(dto);
        }

        // Cancelling and closing the editor leaves the grid in browse mode. GetData then reloads
        // the session list from the database.
        e.Cancel = true;
        this.ASPxGridView1.CancelEdit();

        GetData();
    }

    protected void ASPxGridView1_RowValidating(object sender, ASPxDataValidationEventArgs e)
    {
        // Requires Name, Enable and MaxCapacity. The message is a fixed literal, not a Resx entry.
        ValidateRequiredFields((DevExpress.Web.ASPxGridView)sender, e, new[] { "Name", "Enable", "MaxCapacity" }, "Campo obrigatório");
    }
}
