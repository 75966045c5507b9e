/*
 * Lists team classes in a grid and keeps the loaded list in session, so postbacks and grid
 * callbacks rebind without reading the database. The delete and inline-edit handlers cancel the
 * grid's own data operations and write through the database layer instead. The list is reloaded
 * after a successful delete and after every edit. Delete results reach client script as alert JS
 * properties on the grid.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using time.track.logic;
using static time.track.utils.Shared;
using time.track.resources.Resources.Localization;
using DevExpress.Web.Data;
using time.track.logic.Dtos;

public partial class SportTeamClassList : BasePageExtended
{
    #region Controls

    protected System.Web.UI.UpdatePanel UpdatePanel1;
    protected DevExpress.Web.ASPxImage PageHeaderImage;
    protected DevExpress.Web.ASPxLabel PageHeaderLabel;
    protected DevExpress.Web.ASPxButton ButtonNew;
    protected DevExpress.Web.ASPxGridView ASPxGridView1;
    protected DevExpress.Web.GridViewCommandColumnCustomButton seeButton;
    protected DevExpress.Web.GridViewCommandColumnCustomButton gridEditButton;
    protected DevExpress.Web.GridViewCommandColumnCustomButton deleteButton;
    protected GenericExport btnExport;

    #endregion

    #region Variaveis Session

    /// <summary>
    /// This session-backed list is shared by every handler on the page: GetData refreshes it and
    /// BindGridView reads it.
    /// </summary>
    public List<SportTeamClassDto> SportTeamClassListDto
    {
        get => GetSessionValue<List<SportTeamClassDto>>("SportTeamClassListDto");
        set => SetSessionValue("SportTeamClassListDto", value);
    }

    #endregion

    private void Page_Load (object sender, EventArgs e)
    {
        // Validar acesso ao utilizador
        if (!ValidateUserAccess(time.track.logic.Oids.idFunctionsPortalAccessSportTeamClass, TimeTrackLogic?.fLicence?.ModuleSport == true))
        {
            return;
        }

        loadLanguageResources();

        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("WeeklySchedule", "");
            GetData();
        }
        else
        {
            // Postbacks and callbacks rebind from the session copy, so the grid has its data
            // source again on each of them.
            BindGridView();
        }

        // Set on every request. The value ends with the "id=" query key that SportTeamClassDetails
        // reads in Page_Load.
        ASPxGridView1.JSProperties["cpEditRedirectUrl"] = "SportTeamClassDetails.aspx?id=";
    }

    #region Get Data

    private void GetData ()
    {
        SportTeamClassListDto = TimeTrackLogic.Logic.Database.GetAllSportTeamClassDto(false);
        BindGridView();
    }
    #endregion

    #region Functions

    private void loadLanguageResources ()
    {
        PageHeaderLabel.Text = Resx.TeamClasses;
        UpdateBreadcrumbText(Resx.Sport, PageHeaderLabel.Text);
        SetActiveMenuItems("ParentSport", "SportTeamClassList");
        ButtonNew.Text = Resx.New;

        ConfigureGridResources(ASPxGridView1);
    }

    private void BindGridView ()
    {
        ASPxGridView1.DataSource = SportTeamClassListDto;
        ASPxGridView1.DataBind();
    }
    #endregion

    #region Events

    protected void ASPxGridView1_RowDeleting(object sender, ASPxDataDeletingEventArgs e)
    {
        // Cancelling stops the grid from deleting from its bound list itself. The record is
        // removed through the database layer instead and the list is reloaded.
        e.Cancel = true;

        try
        {
            // Obtém o Guid do item a ser removido
            Guid IdSportTeamClasses;
            if (Guid.TryParse(e.Keys["IdSportTeamClasses"].ToString(), out IdSportTeamClasses))
            {
                TimeTrackLogic.Logic.Database.DeleteSportTeamClassDto(IdSportTeamClasses);

                // The icon code ("s" or "e") and the message reach the client in the callback as
                // grid JS properties.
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
        Response.Redirect("~/AccessControl/SportTeamClassDetails.aspx");
    }

    /// <summary>
    /// The edited values are applied to the matching item of the session list, which is then saved;
    /// a null Code becomes an empty string. An id missing from the session list saves nothing, but
    /// the edit is still closed and the list reloaded.
    /// </summary>
    protected void ASPxGridView1_RowUpdating(object sender, ASPxDataUpdatingEventArgs e)
    {
        Guid id = (Guid)e.Keys["IdSportTeamClasses"];
        var item = SportTeamClassListDto.FirstOrDefault(x => x.IdSportTeamClasses == id);

        if (item != null)
        {
            item.Name = e.NewValues["Name"].ToString();
            item.Code = e.NewValues["Code"] != null ? e.NewValues["Code"].ToString() : string.Empty;
            item.Enable = SharedUtils.GetBool(e.NewValues["Enable"], true);

            // Atualizar o item na base de dados
            TimeTrackLogic.Logic.Database.UpdateSportTeamClassDto(item);
        }

        e.Cancel = true; // Cancela a edição padrão do DevExpress
        ASPxGridView1.CancelEdit();
        GetData(); // Recarrega os dados após a edição
    }

    protected void ASPxGridView1_RowValidating(object sender, ASPxDataValidationEventArgs e)
    {
        // Name and Enable must both be filled for the edit to pass validation.
        ValidateRequiredFields((DevExpress.Web.ASPxGridView)sender, e, new string[] { "Name", "Enable" }, "Campo obrigatório");
    }
    #endregion
}
