/*
 * Shows every alarm in a grid and handles row edits and deletions against the database. The alarm
 * list is read from the database on the first request and kept in session. Later postbacks and
 * grid callbacks rebind from that copy without a query. Deleting or updating a row writes to the
 * database first, then reloads the session list and rebinds, and both handlers cancel the grid's
 * own data operation. Alert results reach the browser through JSProperties set on the grid.
 */
using DevExpress.Utils;
using DevExpress.Web;
using System;
using System.Collections.Generic;
using time.track.logic;
using time.track.logic.Dtos;
using time.track.resources.Resources.Localization;
using static time.track.utils.Shared;

public partial class AlarmList : BasePageExtended
{
    /// <summary>
    /// Session copy of the alarms bound to the grid; only LoadInitData refreshes it, so any handler
    /// that changes alarms in the database must call LoadInitData to keep the grid current.
    /// </summary>
    public List<AlarmDto> AlarmDtoList
    {
        get { return GetSessionValue<List<AlarmDto>>("AlarmDtoList"); }
        set { SetSessionValue("AlarmDtoList", value); }
    }
    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            // Without read access the method returns before any resources are loaded or the grid
            // is bound.
            if (!ValidateUserAccess(Oids.idFunctionstimetrackPortalConfigurationsBuzzerRead))
                return;

            loadLanguageResources();
            // Only the first GET queries the database; postbacks and callbacks rebuild the grid
            // rows from the session list.
            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("Buzzer");
                LoadInitData();

                if (!TimeTrackLogic.Logic.FunctionExists(Oids.idFunctionstimetrackPortalConfigurationsBuzzerCreate))
                {
                    ButtonNew.Visible = false;
                }
            }
            else
            {
                BindGridView();
            }
                // A base URL ending in idAlarm= is sent with every grid response, on the first
                // load and on callbacks alike.
                ASPxGridView1.JSProperties["cpEditRedirectUrl"] = "AlarmDetails.aspx?idAlarm=";
        }
        catch (Exception ex)
        {
            Log.Error("", ex);
        }
    }

    private void BindGridView()
    {
        ASPxGridView1.DataSource = AlarmDtoList;
        ASPxGridView1.DataBind();
    }

    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(Resx.Settings, Resx.Buzzer);
        SetActiveMenuItems("ParentSettings", "Buzzer");

        ConfigureGridResources(ASPxGridView1, Oids.idFunctionstimetrackPortalConfigurationsBuzzerUpdate, Oids.idFunctionstimetrackPortalConfigurationsBuzzerDelete);

        PageHeaderLabel.Text = Resx.Buzzer;
        ButtonNew.Text = Resx.New;
    }
    private void LoadInitData()
    {
        AlarmDtoList = TimeTrackLogic.Logic.Database.GetAllAlarmDto();
        BindGridView();
    }
    protected void ButtonNew_Click(object sender, EventArgs e)
    {
        this.Page.Response.Redirect("~/Configurations/AlarmDetails.aspx");
    }

    protected void ASPxGridView1_RowDeleting(object sender, DevExpress.Web.Data.ASPxDataDeletingEventArgs e)
    {
        // Cancelling stops the grid from deleting from its own data source, since the delete goes
        // through the database call instead. A key that does not parse as a Guid leaves everything
        // unchanged and sets no alert.
        e.Cancel = true;
        if (Guid.TryParse(e.Keys["IdAlarm"].ToString(), out Guid id))
        {
            var result = TimeTrackLogic.Logic.Database.DeleteAlarmDto(id);
            if (result)
            {
                ASPxGridView1.JSProperties["cpAlertIcon"] = "s";
                ASPxGridView1.JSProperties["cpAlertMessage"] = Resx.AlarmSuccessfullyDeleted;
                LoadInitData();
            }
            else
            {
                ASPxGridView1.JSProperties["cpAlertIcon"] = "warning";
                ASPxGridView1.JSProperties["cpAlertMessage"] = Resx.ErrorDeletingAlarm;
            }
        }
    }

    protected void ASPxGridView1_RowUpdating(object sender, DevExpress.Web.Data.ASPxDataUpdatingEventArgs e)
    {
        Guid idAlarm = (Guid)e.Keys["IdAlarm"];

        var alarm = TimeTrackLogic.Logic.Database.GetAlarmDto(idAlarm);
        if (alarm != null)
        {
            alarm.Name = e.NewValues["Name"].ToString();
            if (e.NewValues["TimeDateTime"] != null)
            {
                alarm.TimeDateTime = SharedUtils.GetDateTime(e.NewValues["TimeDateTime"]);
            }

            // Active and Repeat are stored as an sbyte of 1 or 0 (a ticked box gives 1), while
            // AllDevices stays a bool. Each field is only overwritten when its new value is not
            // null.
            if (e.NewValues["Active"] != null)
            {
                alarm.Active = SharedUtils.GetBool(e.NewValues["Active"]) ? (sbyte)1 : (sbyte)0;
            }

            if (e.NewValues["Repeat"] != null)
            {
                alarm.Repeat = SharedUtils.GetBool(e.NewValues["Repeat"]) ? (sbyte)1 : (sbyte)0;
            }

            if (e.NewValues["AllDevices"] != null)
            {
                alarm.AllDevices = SharedUtils.GetBool(e.NewValues["AllDevices"]);
            }

            if (e.NewValues["SecondsToPlay"] != null)
            {
                alarm.SecondsToPlay = SharedUtils.GetInt(e.NewValues["SecondsToPlay"]);
            }

            TimeTrackLogic.Logic.Database.UpdateAlarmDto(alarm);
        }

        // Whether or not the alarm was found, the edit form closes, the grid's own update is
        // cancelled and the list is reloaded from the database.
        e.Cancel = true;
        ASPxGridView1.CancelEdit();
        LoadInitData();
    }


    protected void ASPxGridView1_RowValidating(object sender, DevExpress.Web.Data.ASPxDataValidationEventArgs e)
    {
        // Name is the only required field, which lets RowUpdating call ToString on it.
        ValidateRequiredFields((ASPxGridView)sender, e, new string[] { "Name" });
    }
}
