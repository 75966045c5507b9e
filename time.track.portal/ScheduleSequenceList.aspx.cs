/*
 * Lists every schedule sequence from the database, keeps the list in session and rebinds it on
 * every postback or callback. Grid deletes and inline updates go straight to the database and then
 * reload the whole list. Editing in detail and creating go to the details page. The New button is
 * hidden without the create permission, and the grid's update and delete rights are passed with
 * their function ids.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using DevExpress.Web;
using DevExpress.Web.Data;
using time.track.logic;
using time.track.logic.Dtos;
using time.track.resources.Resources.Localization;

public partial class ScheduleSequenceList : BasePageExtended
{
    protected UpdatePanel UpdatePanel1;
    protected ASPxImage PageHeaderImage;
    protected ASPxLabel PageHeaderLabel;
    protected ASPxButton ButtonNew;
    protected ASPxGridView ASPxGridView1;
    protected GridViewCommandColumnCustomButton seeButton;
    protected GridViewCommandColumnCustomButton gridEditButton;
    protected GridViewCommandColumnCustomButton deleteButton;
    protected GenericExport btnExport;

    public List<ScheduleSequenceDto> ScheduleSequenceDtoList
    {
        get => GetSessionValue<List<ScheduleSequenceDto>>("ScheduleSequenceDtoList");
        set => SetSessionValue("ScheduleSequenceDtoList", value);
    }

    private void Page_Load(object sender, EventArgs e)
    {
        // Access needs a cloud install or the scales licence module; failing it stops the load
        // before anything is bound.
        if (!ValidateUserAccess(Oids.idFunctionstimetrackPortalConsultSequentialScales, (TimeTrackLogic?.IsCloud() ?? false) || (TimeTrackLogic?.fLicence?.ModuleScales ?? false)))
            return;
        LoadLanguageResources();

        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("SequentialScales");

            // Hiding New needs the separate create-function check; viewing alone does not grant
            // it.
            if (!TimeTrackLogic.Logic.FunctionExists(Oids.idFunctionstimetrackPortalSchedulesCreate))
                ButtonNew.Visible = false;

            LoadData();
        }
        else
            BindGridView();
    }

    private void LoadLanguageResources()
    {
        UpdateBreadcrumbText(Resx.Schedules, Resx.SequentialScales);
        SetActiveMenuItems("ParentSchedules", "ScheduleSequenceList");
        ConfigureGridResources(ASPxGridView1, Oids.idFunctionstimetrackPortalSchedulesUpdate, Oids.idFunctionstimetrackPortalSchedulesDelete);
        PageHeaderLabel.Text = Resx.SequentialScales;
        ButtonNew.Text = Resx.New;
        // The client gets the details URL ending in the query key so a row's id can be appended to
        // it.
        ASPxGridView1.JSProperties["cpEditRedirectUrl"] = "ScheduleSequenceDetails.aspx?idScheduleSequence=";
    }

    private void BindGridView()
    {
        ASPxGridView1.DataSource = ScheduleSequenceDtoList;
        ASPxGridView1.DataBind();
    }

    private void LoadData()
    {
        ScheduleSequenceDtoList = Database.GetAllScheduleSequenceDto();
        BindGridView();
    }

    protected void ASPxGridView1_RowDeleting(object sender, ASPxDataDeletingEventArgs e)
    {
        // Cancel is set first so the grid never changes its source itself. The outcome reaches the
        // client through cpAlertIcon and cpAlertMessage, and a key that does not parse ends the
        // handler with neither.
        e.Cancel = true;
        if (Guid.TryParse(e.Keys["IdScheduleSequence"].ToString(), out var code))
        {
            if (TimeTrackLogic.Logic.Database.DeleteScheduleSequenceDto(code))
            {
                ASPxGridView1.JSProperties["cpAlertIcon"] = "s";
                ASPxGridView1.JSProperties["cpAlertMessage"] = Resx.NewsSuccessfullyDeleted;
                // Only a successful delete reloads the list from the database.
                LoadData();
            }
            else
            {
                ASPxGridView1.JSProperties["cpAlertIcon"] = "w";
                ASPxGridView1.JSProperties["cpAlertMessage"] = Resx.ErrorWhileDeletingNews;
            }
        }
    }

    protected void ASPxGridView1_RowUpdating(object sender, ASPxDataUpdatingEventArgs e)
    {
        var id = (Guid)e.Keys["IdScheduleSequence"];
        var changingItem = ScheduleSequenceDtoList.FirstOrDefault(x => x.IdScheduleSequence == id);
        if (changingItem != null)
        {
            changingItem.Name = e.NewValues["Name"].ToString();
            changingItem.Code = e.NewValues["Code"].ToString();
            // true and 1 are passed as the defaults to GetBool and GetInt.
            changingItem.Enable = e.NewValues["Enable"].GetBool(true);
            changingItem.NumberDays = e.NewValues["NumberDays"].GetInt(1);

            // The update's result is not checked; LoadData below rebinds from what the database
            // returns.
            TimeTrackLogic.Logic.Database.UpdateScheduleSequenceDto(changingItem);
        }

        e.Cancel = true;
        ASPxGridView1.CancelEdit();
        LoadData();
    }

    /// <summary>
    /// All four edited fields are required before RowUpdating runs.
    /// </summary>
    protected void ASPxGridView1_RowValidating(object sender, ASPxDataValidationEventArgs e)
        => ValidateRequiredFields((ASPxGridView)sender, e, ["Code", "Name", "NumberDays", "Enable"], "Campo obrigatório");

    protected void ButtonNew_Click(object sender, EventArgs e)
    {
        // The path is resolved from the application root, unlike the relative redirects used on
        // the details page.
        Response.Redirect("~/SequentialScales/ScheduleSequenceDetails.aspx");
    }
}
