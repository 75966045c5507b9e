/*
 * Lists the sport classes in a grid and keeps the list fetched from the database in session state,
 * so postbacks and callbacks rebind from that copy instead of querying again. Only the first
 * request queries the database. Every request rebinds and sets the client property used to build
 * the edit link. Delete and inline update run through grid events: each cancels the grid's own
 * data operation, calls the database directly and then reloads the list into session.
 */
using System;
using System.Collections.Generic;
using DevExpress.Data;
using DevExpress.Web;
using DevExpress.Web.Data;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using time.track.logic;
using time.track.logic.Dtos;
using time.track.resources.Resources.Localization;
using time.track.utils;
using static time.track.utils.Shared;
using SharedUtils = time.track.logic.SharedUtils;

public partial class SportClassList : BasePageExtended
{
    /// <summary>
    /// Stored in session under the key "SportClassListDto"; GetData is the only writer in this
    /// page.
    /// </summary>
    public List<SportClassDto> SportClassListDto
    {
        get { return GetSessionValue<List<SportClassDto>>("SportClassListDto"); }
        set { SetSessionValue("SportClassListDto", value); }
    }

    private void Page_Load(object sender, EventArgs e)
    {
        // Validação de Perfil de Acesso
        if (!ValidateUserAccess(Oids.idFunctionsPortalAccessSportClass, TimeTrackLogic?.fLicence?.ModuleSport == true)) return;

        //------- Só temos que localizar a propriedades quando: ---------------
        //                  !IsCallback && !IsPostBack
        //                  Depois de Callback
        //                  Depois de Botão
        // Carregar os Resources do idioma
        loadLanguageResources();

        // Postbacks and callbacks skip the query and rebind from the session copy so the grid
        // keeps its rows.
        if (!IsCallback && !IsPostBack)
        {
            // Auditoria
            AddViewPageAudit("Classes", "");
            // BindGridView
            GetData();
        }
        else
        {
            // Postback
            BindGridView();
        }

        // Edit
        ASPxGridView1.JSProperties["cpEditRedirectUrl"] = "SportClassDetails.aspx?id=";
    }

    private void GetData()
    {
        SportClassListDto = TimeTrackLogic.Logic.Database.GetAllSportClassDto(false);
        BindGridView();
    }

    private void loadLanguageResources()
    {
        PageHeaderLabel.Text = Resx.Classes;
        UpdateBreadcrumbText(Resx.Sport, PageHeaderLabel.Text);
        SetActiveMenuItems("ParentSport", "SportClassList");

        ButtonNew.Text = Resx.New;
        ConfigureGridResources(ASPxGridView1);
    }

    private void BindGridView()
    {
        //Bind Grid
        ASPxGridView1.DataSource = SportClassListDto;
        ASPxGridView1.DataBind();
    }


    /// <summary>
    /// The grid's own delete is cancelled because its source is an in-memory list; the icon code
    /// "s" or "e" and the message reach the client through JSProperties.
    /// </summary>
    protected void ASPxGridView1_RowDeleting(object sender, ASPxDataDeletingEventArgs e)
    {
        e.Cancel = true;

        try
        {
            // The key is turned into text and parsed, so a key that isn't a Guid reports an error
            // without deleting anything.
            if (Guid.TryParse(e.Keys["IdSportClasses"].ToString(), out Guid id))
            {
                //delete
                TimeTrackLogic.Logic.Database.DeleteSportClassDto(id);

                //set message
                ASPxGridView1.JSProperties["cpAlertIcon"] = "s";
                ASPxGridView1.JSProperties["cpAlertMessage"] = Resx.SuccessfullyDeleted;

                // Reloading refreshes the session list so the deleted row is gone on the next
                // bind.
                GetData();
            }
            else
            {
                //set message
                ASPxGridView1.JSProperties["cpAlertIcon"] = "e";
                ASPxGridView1.JSProperties["cpAlertMessage"] = Resx.ErrorDeleting;
            }
        }
        catch (Exception ex)
        {
            // Any exception from the delete is logged and shown to the client as the same error as
            // an unparsable key.
            Log.Error($"Error delete: {ex.Message}", ex);
            //set message
            ASPxGridView1.JSProperties["cpAlertIcon"] = "e";
            ASPxGridView1.JSProperties["cpAlertMessage"] = Resx.ErrorDeleting;
        }
    }
    protected void ButtonNew_Click(object sender, EventArgs e)
    {
        // Redirect
        Response.Redirect("~/AccessControl/SportClassDetails.aspx");
    }

    /// <summary>
    /// The row is looked up in the session list; if it is not found, nothing is saved, but the edit
    /// is still closed and the data reloaded.
    /// </summary>
    protected void ASPxGridView1_RowUpdating(object sender, ASPxDataUpdatingEventArgs e)
    {
        Guid id = (Guid)e.Keys["IdSportClasses"];
        SportClassDto SportClassDto = SportClassListDto.FirstOrDefault(x => x.IdSportClasses == id);
        if (SportClassDto != null)
        {
            // A null Code or Description becomes empty, while Name is converted without a null
            // check and relies on RowValidating requiring it. Enable falls back to true, and Stop
            // falls back to the end of the current day.
            SportClassDto.Code = e.NewValues["Code"] != null ? e.NewValues["Code"].ToString() : string.Empty;
            SportClassDto.Name = e.NewValues["Name"].ToString();
            SportClassDto.Description = e.NewValues["Description"] != null ? e.NewValues["Description"].ToString() : string.Empty;
            SportClassDto.Enable = SharedUtils.GetBool(e.NewValues["Enable"], true);
            SportClassDto.Start = SharedUtils.GetDateTime(e.NewValues["Start"], false);
            SportClassDto.Stop = SharedUtils.GetDateTime(e.NewValues["Stop"], SharedUtils.GetEndDay(DateTime.Now), false);
            
            TimeTrackLogic.Logic.Database.UpdateSportClassDto(SportClassDto);
        }

        // Cancelling stops the grid from writing to its own source; CancelEdit closes the editor,
        // and GetData reloads the saved values.
        e.Cancel = true;
        ASPxGridView1.CancelEdit();

        GetData();
    }



    /// <summary>
    /// Name, Enable, Start and Stop are required; the error text is a fixed Portuguese string, not
    /// a Resx resource.
    /// </summary>
    protected void ASPxGridView1_RowValidating(object sender, ASPxDataValidationEventArgs e)
    {
        BasePageExtended.ValidateRequiredFields((ASPxGridView)sender, e, new string[] {
            "Name",
            "Enable",
            "Start",
            "Stop"},
            "Campo obrigatório");
    }
}
