/*
 * Shows a read-only grid of schedule query results for one of three portal sections, chosen by the
 * "option" query value: "1", "2", or anything else, with "0" used when it is absent. Page_Load
 * works out the function id and licence flag, checks access, and then sets the localized header,
 * breadcrumb and menu. On the first request it fills the radio list and queries the database. On
 * postbacks and callbacks it rebinds from the list held in session. The selected radio value is
 * the query argument, so changing the selection fetches a new list and replaces the session copy.
 */
using System;
using System.Collections.Generic;
using System.Web.UI;
using DevExpress.Web;
using DevExpress.Web.Data;
using time.track.logic;
using time.track.logic.Dtos;
using time.track.utils;
using Resources = time.track.resources.Resources;
using SharedUtils = time.track.logic.SharedUtils;


public partial class AccessScheduleConsult : BasePageExtended
{
    /// <summary>
    /// Set first in Page_Load; loadLanguageResources and LoadInitialData both branch on it, so it
    /// must be assigned before they run.
    /// </summary>
    string option;
    protected UpdatePanel UpdatePanel1;
    protected ASPxImage PageHeaderImage;
    protected ASPxLabel PageHeaderLabel;
    protected ASPxRadioButtonList ASPxRadioButtonList;
    protected ASPxGridView ASPxGridView1;
    protected GenericExport btnExport;

    /// <summary>
    /// Session-backed copy of the last query result, which lets callbacks and postbacks rebind
    /// without querying the database again.
    /// </summary>
    public List<AccessScheduleConsultDto> AccessScheduleConsultList
    {
        get { return GetSessionValue<List<AccessScheduleConsultDto>>("AccessScheduleConsultList"); }
        set { SetSessionValue("AccessScheduleConsultList", value); }
    }
    private void Page_Load(object sender, EventArgs e)
    {
        option = Request.QueryString["option"] != null ? Request.QueryString["option"].ToString() : "0";
        var idFunction = option == "1" ? Oids.idFunctionsPortalAccessVisitorsSchedules :
            option == "2" ?  Oids.idFunctionsPortalAccessSportShowSchedules : Oids.idFunctionsPortalAccessAccessControlSchedules;

        // Options "1" and "2" need their module flag, and a missing licence object counts as
        // false; any other option passes true.
        bool cLicense = option == "1" ? TimeTrackLogic?.fLicence?.ModuleVisitors ?? false : option == "2" ? TimeTrackLogic?.fLicence?.ModuleSport ?? false : true;
        // When access is refused the handler returns before anything is bound.
        if (!ValidateUserAccess(idFunction, cLicense)) return;

        loadLanguageResources();
        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("Schedules", "");
            LoadInitialData();
            RefreshGridView();
        }
        else
        {
            // Callbacks and postbacks reuse the session list instead of running the query again.
            BindGridView();
        }

    }
    void loadLanguageResources()
    {
        PageHeaderLabel.Text = Resources.Localization.Resx.Schedules;

        if (option == "1")
        {
            UpdateBreadcrumbText(Resources.Localization.Resx.Visitors, PageHeaderLabel.Text);
            SetActiveMenuItems("ParentVisitors", "VisitorsAccessScheduleConsult");
        }
        else if(option == "2")
        {
            UpdateBreadcrumbText(Resources.Localization.Resx.Sport, PageHeaderLabel.Text);
            SetActiveMenuItems("ParentSport", "SportAccessScheduleConsult");
        }
        else
        {
            UpdateBreadcrumbText(Resources.Localization.Resx.AccessManagement, PageHeaderLabel.Text);
            SetActiveMenuItems("ParentAccessControl", "AccessScheduleConsult");
        }
        ConfigureGridResources(ASPxGridView1);
    }

    private void LoadInitialData()
    {
        if (option == "1" || option == "2")
        {
            ASPxRadioButtonList.Items.Clear();
            // The item values 2 and 3, not their texts, are what RefreshGridView sends to the
            // query, so the first load with index 0 queries with 2.
            ASPxRadioButtonList.Items.Add(option == "1" ? "Horários dos visitantes" : "Horários dos clientes", 2);
            ASPxRadioButtonList.Items.Add(option == "1" ? "Visitantes sem horário" : "Clientes sem horário", 3);
            ASPxRadioButtonList.SelectedIndex = 0;
        }

    }
    private void BindGridView()
    {
        ASPxGridView1.DataSource = AccessScheduleConsultList;
        ASPxGridView1.DataBind();
    }
    private void RefreshGridView()
    {
        // The selected value is converted with a fallback of 0 when it is not an integer, and the
        // result replaces the session list.
        AccessScheduleConsultList = TimeTrackLogic.Logic.Database.GetAccessScheduleConsultListDto(SharedUtils.GetInt(ASPxRadioButtonList.SelectedItem.Value, 0));
        BindGridView();
    }
    protected void ASPxRadioButtonList_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Every change of selection runs a new database query.
        RefreshGridView();
    }
}
