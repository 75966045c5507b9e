/*
 * Lists, adds, edits and deletes daily access schedules in a grid, for the portal section chosen
 * by the "option" query value. Page_Load checks access and sets the header, loads all schedules
 * into session only on the first request, and then binds on every request. Each grid edit handler
 * writes to the database through TimeTrackLogic, applies the same change to the session list,
 * cancels the grid's own data operation and rebinds. Start and Stop keep only a time of day,
 * placed on the minimum date. Exceptions in Page_Load and in bulk delete are logged and not
 * rethrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using DevExpress.Web;
using DevExpress.Web.Data;
using time.track.logic;
using time.track.logic.Dtos;
using time.track.utils;
using Resources = time.track.resources.Resources;
using SharedUtils = time.track.logic.SharedUtils;
using Shared = time.track.utils.Shared;


public partial class AccessSchedulesList : BasePageExtended
{
    string option;
    protected UpdatePanel UpdatePanel1;
    protected ASPxImage PageHeaderImage;
    protected ASPxLabel PageHeaderLabel;
    protected ASPxGridView ASPxGridView1;
    protected GridViewCommandColumnCustomButton deleteButton;
    protected GenericExport btnExport;
    protected ASPxButton ASPxButtonDelete;
    /// <summary>
    /// Session copy of the schedules. The insert, update and delete handlers edit this list in
    /// place, so the grid shows each change without reloading from the database.
    /// </summary>
    public List<AccessScheduleDto> AccessScheduleList
    {
        get { return GetSessionValue<List<AccessScheduleDto>>("AccessScheduleList"); }
        set { SetSessionValue("AccessScheduleList", value); }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            option = Request.QueryString["option"] != null ? Request.QueryString["option"].ToString() : "0";
            var idFunction = option == "1" ? Oids.idFunctionsPortalAccessVisitorsDailySchedule :
                option == "2" ? Oids.idFunctionsPortalAccessSportDailySchedule : Oids.idFunctionsPortalAccessAccessControlDailySchedule;

            bool cLicense = option == "1" ? TimeTrackLogic?.fLicence?.ModuleVisitors ?? false : option == "2" ? TimeTrackLogic?.fLicence?.ModuleSport ?? false : true;
            if (!ValidateUserAccess(idFunction, cLicense)) return;

            loadLanguageResources();
            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("DailySchedule", "");
                // Loaded only on the first request, so later postbacks keep the session list with
                // the edits applied to it.
                AccessScheduleList = TimeTrackLogic.Logic.Database.GetAllAccessScheduleDto(false);
            }
            // Binding runs on every request, including callbacks, so the grid has its rows when
            // its edit events fire.
            BindGridView();

        }
        catch (Exception ex)
        {
            // The exception is logged and the page continues rendering.
            Shared.Log.Error(ex.Message, ex);
        }

    }
    void loadLanguageResources()
    {
        PageHeaderLabel.Text = Resources.Localization.Resx.DailySchedule;

        if (option == "1")
        {
            UpdateBreadcrumbText(Resources.Localization.Resx.Visitors, PageHeaderLabel.Text);
            SetActiveMenuItems("ParentVisitors", "VisitorsDailySchedule");
        }
        else if(option == "2")
        {
            UpdateBreadcrumbText(Resources.Localization.Resx.Sport, PageHeaderLabel.Text);
            SetActiveMenuItems("ParentSport", "SportDailySchedule");
        }
        else
        {
            UpdateBreadcrumbText(Resources.Localization.Resx.AccessManagement, PageHeaderLabel.Text);
            SetActiveMenuItems("ParentAccessControl", "DailySchedule");
        }
        ConfigureGridResources(ASPxGridView1);
    }
    private void BindGridView()
    {
        ASPxGridView1.DataSource = AccessScheduleList;
        ASPxGridView1.DataBind();
    }
    protected void ASPxGridView1_RowInserting(object sender, ASPxDataInsertingEventArgs e)
    {
        // Name is converted without a null check and depends on RowValidating having required it.
        AccessScheduleDto row = new AccessScheduleDto()
        {
            Name = e.NewValues["Name"].ToString()
        };
        row.Description = e.NewValues["Description"] != null ? e.NewValues["Description"].ToString() : String.Empty;
        row.Code = e.NewValues["Code"] != null ? e.NewValues["Code"].ToString() : String.Empty;
        // Enable falls back to true when the editor value cannot be read as a bool.
        row.Enable = SharedUtils.GetBool(e.NewValues["Enable"],true);
        // Only the time of day is kept: an editor value of 08:30 on any day becomes the minimum
        // date plus 08:30.
        row.Start = SharedUtils.GetMinimunDate().Add(SharedUtils.GetDateTime(e.NewValues["Start"], false).TimeOfDay);
        // With no Stop value, the time of day of GetEndDay(DateTime.Now) is used instead.
        row.Stop = SharedUtils.GetMinimunDate().Add(SharedUtils.GetDateTime(e.NewValues["Stop"], SharedUtils.GetEndDay(DateTime.Now), false).TimeOfDay);

        AccessScheduleDto newItem = row;
        TimeTrackLogic.Logic.Database.AddAccessScheduleDto(newItem);
        // Mirrored into the session list so that the rebind below shows the new row.
        AccessScheduleList.Add(newItem);
        // Cancelling stops the grid from running its own insert, and CancelEdit closes the edit
        // form.
        e.Cancel = true;
        ASPxGridView1.CancelEdit();
        BindGridView();
    }
    protected void ASPxGridView1_RowDeleting(object sender, ASPxDataDeletingEventArgs e)
    {
        // The grid's key field is IdAccessSchedules, and the key is cast directly to Guid.
        Guid id = (Guid)e.Keys["IdAccessSchedules"];
        AccessScheduleDto item = AccessScheduleList.FirstOrDefault(x => x.IdAccessSchedules == id);

        // The database delete runs only for an id found in the session list; otherwise nothing is
        // removed, but the grid still rebinds.
        if (item != null)
        {
            TimeTrackLogic.Logic.Database.DeleteAccessScheduleDto(id);
            AccessScheduleList.Remove(item);
        }

        e.Cancel = true;
        BindGridView();

    }
    protected void ASPxGridView1_RowUpdating(object sender, ASPxDataUpdatingEventArgs e)
    {
        Guid id = (Guid)e.Keys["IdAccessSchedules"];
        AccessScheduleDto item = AccessScheduleList.FirstOrDefault(x => x.IdAccessSchedules == id);
        // The item is the same object held in the session list, so changing it in place updates
        // the cached list without Add or Remove.
        if (item != null)
        {
            item.Name = e.NewValues["Name"].ToString();
            item.Description = e.NewValues["Description"] != null ? e.NewValues["Description"].ToString() : String.Empty;
            item.Code = e.NewValues["Code"] != null ? e.NewValues["Code"].ToString() : String.Empty;
            item.Enable = SharedUtils.GetBool(e.NewValues["Enable"], true);
            // Same time-of-day normalization as on insert.
            item.Start = SharedUtils.GetMinimunDate().Add(SharedUtils.GetDateTime(e.NewValues["Start"], false).TimeOfDay);
            item.Stop = SharedUtils.GetMinimunDate().Add(SharedUtils.GetDateTime(e.NewValues["Stop"], SharedUtils.GetEndDay(DateTime.Now),false).TimeOfDay);
            TimeTrackLogic.Logic.Database.UpdateAccessScheduleDto(item);
        }

        e.Cancel = true;
        ASPxGridView1.CancelEdit();
        BindGridView();
    }
    protected void ASPxGridView1_RowValidating(object sender, ASPxDataValidationEventArgs e)
    {
        // Name, Code, Start and Stop are required; Description and Enable are optional and fall
        // back to an empty string and true.
        ValidateRequiredFields((ASPxGridView)sender, e, new string[] { "Name", "Code", "Start", "Stop" }, "Campo obrigatório");
    }
    protected void ASPxButtonDelete_Click(object sender, EventArgs e)
    {
        try
        {
            // The selected key values are read from the grid's current selection.
            var idsToDelete = ASPxGridView1.GetSelectedFieldValues("IdAccessSchedules");

            // An empty selection shows a warning and deletes nothing.
            if (idsToDelete.Count == 0)
            {
                ShowAlertBox(Resources.Localization.Resx.YouHaveToChooseALineToDelete, "Warning");
            }
            else
            {
                for (int i = 0; i < idsToDelete.Count; i++)
                {
                    // Each value is parsed from its string form. A parse failure jumps to the
                    // catch, which leaves earlier deletions in place and skips the rebind.
                    var idToDelete = Guid.Parse(idsToDelete[i].ToString());
                    AccessScheduleDto item = AccessScheduleList.FirstOrDefault(x => x.IdAccessSchedules == idToDelete);

                    if (item != null)
                    {
                        TimeTrackLogic.Logic.Database.DeleteAccessScheduleDto(idToDelete);
                        AccessScheduleList.Remove(item);
                    }
                }

                // Exibir mensagem de sucesso
                ShowAlertBox(String.Format(Resources.Localization.Resx.DeletedSuccessfullyPersonalized, Resources.Localization.Resx.DailySchedule), "Success");
                // The rebind runs once, after all selected rows have been handled.
                BindGridView();
            }
        }
        catch (Exception ex)
        {
            // Captura de erro
            Shared.Log.Error("Error delete! ", ex);
        }
    }
}
