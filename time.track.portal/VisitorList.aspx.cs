/*
 * Lists visitors or sport clients in a grid, depending on the option query value, and lets the
 * user switch each entry between active and inactive. Page_Load checks access and licence for the
 * chosen option and localises the page. On the first request it loads the list from the database;
 * on postbacks and callbacks it only rebinds the list kept in session. The show-inactive check box
 * decides which rows RefreshGridView keeps and which of the enable or disable buttons each row
 * shows. The row button callback writes that same check box value back as the visitor's Active
 * flag, then reloads the grid.
 */
using DevExpress.Web;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using time.track.logic;
using time.track.logic.Dtos;

public partial class VisitorList : BasePageExtended
{
    protected UpdatePanel UpdatePanel1;
    protected ASPxImage PageHeaderImage;
    protected ASPxLabel PageHeaderLabel;
    protected ASPxButton ASPxButtonNew;
    protected ASPxButton ASPxButtonConsult;
    protected ASPxCheckBox ASPxCheckBoxDisable;
    protected ASPxGridView ASPxGridView1;

    protected GridViewCommandColumnCustomButton processOnServerCustomButtonEnable;
    protected GridViewCommandColumnCustomButton processOnServerCustomButtonDisable;
    protected GridViewCommandColumnCustomButton editButton;
    protected GenericExport btnExport;

    /// <summary>
    /// Set at the start of each Page_Load: "1" means visitors and "2" means sport clients.
    /// loadLanguageResources and the New button rights both read it.
    /// </summary>
    private string option = "";

    #region Properties

    /// <summary>
    /// Kept in session so postbacks and grid callbacks can rebind the same rows without querying
    /// the database again; only RefreshGridView replaces it.
    /// </summary>
    public List<VisitorDto> VisitorListDto { get => GetSessionValue<List<VisitorDto>>("VisitorListDto"); set => SetSessionValue("VisitorListDto", value); }

    #endregion Properties

    #region Page Events

    private void Page_Load(object sender, EventArgs e)
    {
        // A missing option falls back to "1", the visitors view.
        option = Request.QueryString["option"] != null ? Request.QueryString["option"].ToString() : "1";
        // Any option other than "1" or "2" uses the access-control schedules function id and,
        // below, counts as licensed.
        var idFunctionAccess = option == "1" ? Oids.idFunctionsPortalAccessVisitors : option == "2" ? Oids.idFunctionsPortalAccessSportClients : Oids.idFunctionsPortalAccessAccessControlSchedules;
        var isLicensed = option == "1" ? (TimeTrackLogic?.fLicence?.ModuleVisitors ?? false) :
                        option == "2" ? (TimeTrackLogic?.fLicence?.ModuleSport ?? false) :
                        true;

        // The rest of the page setup is skipped when the access or licence check fails.
        if (!ValidateUserAccess(idFunctionAccess, isLicensed))
        {
            return;
        }

        loadLanguageResources();

        // On the first request only, the page writes the audit entry, applies the New button
        // rights and loads fresh data; later requests reuse the session list through BindGridView.
        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("VisitorsList");
            ConfigureButtonVisibility(ASPxButtonNew, option == "1" ? Oids.idFunctionsPortalAccessVisitorsNew : Oids.idFunctionsPortalAccessSportClientsCreate);
            RefreshGridView();
        }
        else
        {
            BindGridView();
        }

        // Base edit address, with the visitor id parameter left open for a value to be appended.
        ASPxGridView1.JSProperties["cpEditRedirectUrl"] = "VisitorDetails.aspx?idVisitor=";
    }

    #endregion Page Events

    #region Private Functions

    /// <summary>
    /// Only options "1" and "2" set the header, breadcrumb, menu and grid edit rights; the button
    /// and check box captions are set for every option.
    /// </summary>
    private void loadLanguageResources()
    {
        if (option == "1")
        {
            PageHeaderLabel.Text = time.track.resources.Resources.Localization.Resx.Visitors;
            UpdateBreadcrumbText(time.track.resources.Resources.Localization.Resx.Visitors, PageHeaderLabel.Text);
            SetActiveMenuItems("ParentVisitors", "VisitorList");
            ConfigureGridResources(ASPxGridView1, editOid: Oids.idFunctionsPortalAccessVisitorsEdit);
        }
        else if (option == "2")
        {
            PageHeaderLabel.Text = time.track.resources.Resources.Localization.Resx.Clients;
            UpdateBreadcrumbText(time.track.resources.Resources.Localization.Resx.Sport, PageHeaderLabel.Text);
            SetActiveMenuItems("ParentSport", "ClientList");
            ConfigureGridResources(ASPxGridView1, editOid: Oids.idFunctionsPortalAccessSportClientsUpdate);
        }
        ASPxButtonNew.Text = time.track.resources.Resources.Localization.Resx.New;
        ASPxCheckBoxDisable.Text = time.track.resources.Resources.Localization.Resx.ShowInactiveUsers;
        ASPxButtonConsult.Text = time.track.resources.Resources.Localization.Resx.Consult;
    }

    #endregion Private Functions

    #region Componentes Form Buttons Events

    protected void ButtonNew_Click(object sender, EventArgs e)
    {
        Page.Response.Redirect("VisitorDetails.aspx");
    }

    protected void ASPxCheckBoxDisable_CheckedChanged(object sender, EventArgs e)
    {
        RefreshGridView();
    }

    protected void ASPxButtonConsult_Click(object sender, EventArgs e)
    {
        RefreshGridView();
    }

    #endregion Componentes Form Buttons Events

    #region Grelhas Events

    /// <summary>
    /// For each data row, shows the enable image when the check box is checked (inactive rows
    /// listed) and the disable image otherwise. Non-data rows, a missing column or missing template
    /// controls are skipped, and errors are logged rather than thrown.
    /// </summary>
    protected void ASPxGridView1_HtmlRowPrepared(object sender, DevExpress.Web.ASPxGridViewTableRowEventArgs e)
    {
        try
        {
            if (TimeTrackLogic == null || TimeTrackLogic.Logic == null)
                return;

            if (e.RowType != GridViewRowType.Data)
                return;

            GridViewDataColumn column = ASPxGridView1?.Columns["EnableDisable"] as GridViewDataColumn;
            if (column == null)
                return;

            bool isFilterChecked = ASPxCheckBoxDisable?.Checked ?? false;

            ImageButton imgEnable = ASPxGridView1.FindRowCellTemplateControl(e.VisibleIndex, column, "ImageButtonEnable") as ImageButton;
            if (imgEnable != null)
                imgEnable.Visible = isFilterChecked;

            ImageButton imgDisable = ASPxGridView1.FindRowCellTemplateControl(e.VisibleIndex, column, "ImageButtonDisable") as ImageButton;
            if (imgDisable != null)
                imgDisable.Visible = !isFilterChecked;
        }
        catch (Exception ex)
        {
            Shared.Log.Error("", ex);
        }
    }

    /// <summary>
    /// Applies the same check-box rule as HtmlRowPrepared to the command column's custom buttons,
    /// so only one of the two shows at a time.
    /// </summary>
    protected void ASPxGridView1_CustomButtonInitialize(object sender, ASPxGridViewCustomButtonEventArgs e)
    {
        try
        {
            bool isFilterChecked = ASPxCheckBoxDisable?.Checked ?? false;

            if (e.ButtonID == "processOnServerCustomButtonEnable")
            {
                e.Visible = isFilterChecked ? DevExpress.Utils.DefaultBoolean.True : DevExpress.Utils.DefaultBoolean.False;
            }
            else if (e.ButtonID == "processOnServerCustomButtonDisable")
            {
                e.Visible = isFilterChecked ? DevExpress.Utils.DefaultBoolean.False : DevExpress.Utils.DefaultBoolean.True;
            }
        }
        catch (Exception ex)
        {
            Shared.Log.Error("Erro em CustomButtonInitialize", ex);
        }
    }

    /// <summary>
    /// Writes the check box value as the visitor's Active flag: when inactive visitors are listed
    /// (checked) the click activates, otherwise it deactivates. The visitor is read from the
    /// database by the row's IdVisitors key, and nothing happens if none is found.
    /// </summary>
    protected void ASPxGridView1_CustomButtonCallback(object sender, ASPxGridViewCustomButtonCallbackEventArgs e)
    {
        bool filterChecked = ASPxCheckBoxDisable.Checked;

        Guid idVisitors = (Guid)ASPxGridView1.GetRowValues(e.VisibleIndex, "IdVisitors");
        VisitorDto visitorDto = Database.GetVisitorDto(idVisitors);

        if (visitorDto != null)
        {

            visitorDto.Active = filterChecked;
            TimeTrackLogic.Logic.Database.UpdateVisitorDto(visitorDto);

            ShowAlertBox(filterChecked ? time.track.resources.Resources.Localization.Resx.VisitorActivated : time.track.resources.Resources.Localization.Resx.VisitorDeactivated, "Success");
            // Reloading drops the changed visitor from the grid, because its Active flag no longer
            // matches the filter.
            RefreshGridView();
        }
    }


    #endregion Grelhas Events

    #region Private Methods

    private void BindGridView()
    {
        ASPxGridView1.DataSource = VisitorListDto;
        ASPxGridView1.DataBind();
    }

    private void RefreshGridView()
    {
        var visitorListDto = Database.GetAllVisitorDto(false);
        // Checked keeps only inactive visitors (Active false); unchecked keeps only active ones.
        VisitorListDto = visitorListDto.Where(x => x.Active == !ASPxCheckBoxDisable.Checked).ToList();
        BindGridView();
    }

    #endregion Private Methods
}
