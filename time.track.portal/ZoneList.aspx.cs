/*
 * Lists zones in a DevExpress grid and handles inline insert, update and delete. The zone list is
 * kept in session through ZoneDtoList: the first request loads it from the database, and later
 * postbacks and callbacks rebind the grid from that stored copy. Each grid edit handler writes
 * through TimeTrackLogic.Logic.Database, cancels the grid's own data operation, and calls LoadData
 * so the session list and the grid show the saved state. Results go to the client through grid
 * JSProperties keys prefixed with cp.
 */
using System;
using SharedUtils = time.track.logic.SharedUtils;
using Shared = time.track.utils.Shared;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using DevExpress.Web;
using DevExpress.Web.Data;
using DevExpress.Data;
using DevExpress.XtraPrinting;
using System.Web.Services;

using time.track.logic;
using time.track.resources.Resources.Localization;
using time.track.utils;
using time.track.logic.Dtos;
using time.track_portal;

public partial class ZoneList : BasePageExtended
{
    // Data model for the grid
    public List<ZoneDto> ZoneDtoList
    {
        // Stored in session so it survives postbacks; LoadData is the only place in this page that
        // assigns it.
        get { return GetSessionValue<List<ZoneDto>>("ZoneDtoList"); }
        set { SetSessionValue("ZoneDtoList", value); }
    }

    #region PageEvents ...

    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            // Validate user access
            if (!ValidateUserAccess(Oids.idFunctionstimetrackPortalZonesRead))
                return;

            // Localization
            loadLanguageResources();

            // Only on first load
            if (!IsCallback && !IsPostBack)
            {
                // Audit - View
                AddViewPageAudit("Zones", "");

                // Load data
                LoadData();

                // Functions - Hide or show buttons based on functions                       
                if (!TimeTrackLogic.Logic.FunctionExists(Oids.idFunctionstimetrackPortalZonesCreate))
                    ButtonNew.Visible = false;
            }
            else
            {
                // Rebinding from the session list on every postback and callback gives the grid a
                // data source for its row events without querying the database again.
                BindGridView();
            }
        }
        catch (Exception ex)
        {
            Shared.Log.Error(ex.Message, ex);
        }
    }

    /// <summary>
    /// Runs on every request, before the first-load check, so texts, menu state and grid resources
    /// are set on postbacks and callbacks as well.
    /// </summary>
    private void loadLanguageResources()
    {
        // Get link from GridView column
        ASPxGridView1.JSProperties["cpEditRedirectUrl"] = "ZoneDetails.aspx?idZones=";

        // Header BreadCrumb Menu
        UpdateBreadcrumbText(
            Resx.Settings,
            Resx.Zones
        );

        // Left Side Menu - Active
        SetActiveMenuItems("ParentSettings", "Zones");

        // Fixed
        PageHeaderLabel.Text = Resx.Zones;
        ButtonNew.Text = Resx.New;
        ASPxButtonConsult.Text = Resx.Consult;

        // GridView Controls               
        ConfigureGridResources(
            ASPxGridView1,
            editOid: Oids.idFunctionstimetrackPortalZonesUpdate,
            deleteOid: Oids.idFunctionstimetrackPortalZonesDelete
        );

    }

    private void BindGridView()
    {
        ASPxGridView1.DataSource = ZoneDtoList;
        ASPxGridView1.DataBind();
        // trigger bind
    }
    #endregion

    #region Events ...

    /// <summary>
    /// Replaces the session list with fresh database rows and rebinds; called on first load and
    /// after each successful write.
    /// </summary>
    private void LoadData()
    {
        // Fill MemoryTable
        ZoneDtoList = TimeTrackLogic.Logic.Database.GetAllZoneDto();
        BindGridView();
    }

    protected void ButtonNew_Click(object sender, EventArgs e)
    {
        Response.Redirect("~/Zones/ZoneDetails.aspx");
    }

    protected void ASPxButtonConsult_Click(object sender, EventArgs e)
    {
        Response.Redirect("~/Zones/ZoneConsult.aspx");
    }

    protected void ASPxGridView1_RowDeleting(object sender, ASPxDataDeletingEventArgs e)
    {
        // Cancelled first so the grid never deletes from its in-memory list itself; this handler
        // does the database work. If the key does not parse as a Guid, nothing is deleted and no
        // alert is set.
        e.Cancel = true;

        if (Guid.TryParse(e.Keys["IdZones"].ToString(), out Guid idZones))
        {          

            // Geofence links are removed only after the zone delete reports success; on failure
            // the list is not reloaded and only the error alert is returned.
            if (TimeTrackLogic.Logic.Database.DeleteZoneDto(idZones))
            {
                // Delete from ZonesGeofences
                TimeTrackLogic.Logic.Database.DeleteZoneGeofenceByZone(idZones);

                // Alert messages
                ASPxGridView1.JSProperties["cpAlertIcon"] = "s";
                ASPxGridView1.JSProperties["cpAlertMessage"] = Resx.ZonesDeleteSuccess;

                LoadData();
            }
            else
            {
                // Alert messages
                ASPxGridView1.JSProperties["cpAlertIcon"] = "e";
                ASPxGridView1.JSProperties["cpAlertMessage"] = Resx.ZonesDeleteError;
            }
        }
    }

    protected void ASPxGridView1_RowUpdating(object sender, DevExpress.Web.Data.ASPxDataUpdatingEventArgs e)
    {
        // A direct cast, so the key must already be a Guid, unlike the delete handler, which
        // parses its string form. If no zone is found, nothing is saved but the edit form is still
        // closed.
        Guid idZones = (Guid)e.Keys["IdZones"];
        ZoneDto zone = TimeTrackLogic.Logic.Database.GetZoneDto(idZones);

        if (zone != null)
        {
            // Read without a null check; RowValidating lists Name as a required field.
            zone.Name = e.NewValues["Name"].ToString();

            if (e.NewValues["StartHour"] != null)
            {
                // StartHour is replaced only when its text parses as a DateTime; the parsed value
                // is not used, and GetDateTime does the conversion. EndHour has no such check and
                // passes the end of today as its default.
                if (DateTime.TryParse(e.NewValues["StartHour"].ToString(), out DateTime parsedStartHour))
                {
                    zone.StartHour = SharedUtils.GetDateTime(e.NewValues["StartHour"], isForDb: false);
                }
            }
            if (e.NewValues["EndHour"] != null)
            {
                zone.EndHour = SharedUtils.GetDateTime(e.NewValues["EndHour"], defaultValue: SharedUtils.GetEndDay(DateTime.Now), isForDb: false);
            }
            if (e.NewValues["Active"] != null)
            {
                zone.Active = SharedUtils.GetBool(e.NewValues["Active"]);
            }

            TimeTrackLogic.Logic.Database.UpdateZoneDto(zone);
        }

        // Cancelling, closing the edit form and reloading keeps the grid from applying the change
        // to the session list itself.
        e.Cancel = true;
        ASPxGridView1.CancelEdit();
        LoadData();
    }


    protected void ASPxGridView1_RowValidating(object sender, DevExpress.Web.Data.ASPxDataValidationEventArgs e)
    {
        // Validate
        ValidateRequiredFields((ASPxGridView)sender, e, new string[] { "Name" }, "Campo obrigatório");
    }

    protected void ASPxGridView1_RowInserting(object sender, DevExpress.Web.Data.ASPxDataInsertingEventArgs e)
    {
        // Fields whose grid value is null are not set and keep the ZoneDto defaults.
        ZoneDto zone = new ZoneDto
        {
            Name = e.NewValues["Name"].ToString(),
        };

        if (e.NewValues["StartHour"] != null)
        {
            zone.StartHour = SharedUtils.GetDateTime(e.NewValues["StartHour"], isForDb: false);
        }
        if (e.NewValues["EndHour"] != null)
        {
            zone.EndHour = SharedUtils.GetDateTime(e.NewValues["EndHour"], defaultValue: SharedUtils.GetEndDay(DateTime.Now), isForDb: false);
        }
        if (e.NewValues["Active"] != null)
        {
            zone.Active = SharedUtils.GetBool(e.NewValues["Active"]);
        }

        TimeTrackLogic.Logic.Database.AddZoneDto(zone);

        e.Cancel = true;
        ASPxGridView1.CancelEdit();
        LoadData();
    }

    protected void ASPxGridView1_InitNewRow(object sender, DevExpress.Web.Data.ASPxDataInitNewRowEventArgs e)
    {
        // New rows start active, with StartHour and EndHour prefilled from the SharedUtils
        // minimum-date helpers.
        e.NewValues["Active"] = true;
        e.NewValues["StartHour"] = SharedUtils.GetMinimunDate();
        e.NewValues["EndHour"] = SharedUtils.GetMinimunDateEndDay();
    }


    #endregion                 
}
