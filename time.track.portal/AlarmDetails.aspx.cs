/*
 * Edits a single buzzer alarm. On the first request it checks access and the create or update
 * permission, chosen by whether the idAlarm query string is present. It then fills the device and
 * weekday pick lists, defaults the date and time to now and, when editing, loads the stored alarm
 * into the controls. ButtonAdd_Click repeats the permission check, copies every control back into
 * an AlarmDto and calls the add or update database method. The Repeat checkbox switches between a
 * one-off date and a set of weekdays by enabling only one of the two inputs, and both
 * multi-selects are list boxes inside drop-down edits, found by their inner control ids.
 */
using DevExpress.Web;
using System;
using SharedUtils = time.track.logic.SharedUtils;
using System.Web.UI;
using time.track.logic.Dtos;

using time.track.resources.Resources.Localization;


public partial class AlarmDetails : BasePageExtended
{
    /// <summary>
    /// Controls declared in the markup; ASPxDropDownEdit1 hosts the device list box "listBox" and
    /// ASPxDropDownEditDaysToRepeat hosts "listBoxDaysToRepeat".
    /// </summary>
    protected UpdatePanel UpdatePanel1;
    protected ASPxImage PageHeaderImage;
    protected ASPxLabel PageHeaderLabel;
    protected ASPxButton ButtonBack;
    protected ASPxButton ButtonSave;
    protected ASPxLabel ASPxLabelName;
    protected ASPxTextBox ASPxTextBoxName;
    protected ASPxCheckBox ASPxCheckBoxEnable;
    protected ASPxCheckBox ASPxCheckBoxRepeat;
    protected ASPxLabel ASPxLabelDaysToRepeat;
    protected ASPxDropDownEdit ASPxDropDownEditDaysToRepeat;
    protected ASPxLabel ASPxLabel6;
    protected ASPxDateEdit ASPxDateEditDate;
    protected ASPxLabel ASPxLabelTime;
    protected ASPxTimeEdit ASPxTimeEditTime;
    protected ASPxLabel ASPxLabelSecondsToPlay;
    protected ASPxSpinEdit ASPxSpinEditSecondsToPlay;
    protected ASPxLabel ASPxLabelRelay;
    protected ASPxSpinEdit ASPxSpinEditRelay;
    protected ASPxCheckBox ASPxCheckBoxAllDevices;
    protected ASPxLabel ASPxLabelDevices;
    protected ASPxDropDownEdit ASPxDropDownEdit1;

    /// <summary>
    /// Setup runs only on the first GET, so postbacks and callbacks keep the user's edits instead
    /// of being rebound; any exception is logged with an empty message and the page renders as far
    /// as it got.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            if (!ValidateUserAccess())
            {
                return;
            }
            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("Buzzer", "");

                loadLanguageResources();

                // Only the presence of idAlarm decides between create and edit, so an empty or
                // malformed value still counts as an edit and is rejected further down by
                // TryParse.
                bool isNew = Request.QueryString["idAlarm"] == null;

                // A new alarm needs the Create function and an existing one the Update function;
                // without the relevant one the alert is shown and no controls are bound.
                if ((!TimeTrackLogic.Logic.FunctionExists(time.track.logic.Oids.idFunctionstimetrackPortalConfigurationsBuzzerCreate) && isNew) ||
                    (!TimeTrackLogic.Logic.FunctionExists(time.track.logic.Oids.idFunctionstimetrackPortalConfigurationsBuzzerUpdate) && !isNew))
                {
                    ShowAlertBox(time.track.resources.Resources.Localization.Resx.YouAreNotAllowedToAccessThisPage, "Warning", TimeTrackLogic.Logic.EmployeeDetails.HomeUrl);
                    return;
                }

                // The device list box lives inside the drop-down template and has to be fetched by
                // its inner id; the cast assumes FindControl finds it.
                DevExpress.Web.ASPxListBox list = (DevExpress.Web.ASPxListBox)ASPxDropDownEdit1.FindControl("listBox");
                list.Items.Clear();
                list.DataSource = TimeTrackLogic.Logic.EmployeeDetails.DeviceEnabledWithoutSystemList;
                list.DataBind();
                // Defaults for a new alarm; BindDetails overwrites both when an existing alarm is
                // loaded.
                ASPxTimeEditTime.DateTime = DateTime.Now;
                ASPxDateEditDate.Date = DateTime.Now;
                // Weekdays are bound and all selected before BindDetails runs, so the stored
                // DaysToRepeat can then replace that default selection.
                GetDaysToRepeat();
                
                if (!isNew)
                {
                    Guid idAlarm;
                    if (Guid.TryParse(Request.QueryString["idAlarm"], out idAlarm))
                    {
                        AlarmDto alarmDto = TimeTrackLogic.Logic.Database.GetAlarmDto(idAlarm);

                        if (alarmDto == null)
                        {
                            ShowAlertBox(time.track.resources.Resources.Localization.Resx.Buzzer + " " + time.track.resources.Resources.Localization.Resx.NotFoundF, "Warning", "AlarmList.aspx");
                            return;
                        }

                        BindDetails(alarmDto);
                    }
                    else
                    {
                        ShowAlertBox(time.track.resources.Resources.Localization.Resx.TheIdIsNotValid, "Warning", "AlarmList.aspx");
                    }
                }
            }
        }
        catch (Exception f)
        {
            time.track.utils.Shared.Log.Error("", f);
        }
    }

    /// <summary>
    /// Rebinds the weekday list from WeekDayDto.GetData, selects every entry and updates the
    /// drop-down text to match; if the inner list box is not found, nothing changes.
    /// </summary>
    private void GetDaysToRepeat()
    {
        DevExpress.Web.ASPxListBox list = (DevExpress.Web.ASPxListBox)ASPxDropDownEditDaysToRepeat.FindControl("listBoxDaysToRepeat");
        if (list != null)
        {
            list.Items.Clear();
            list.DataSource = WeekDayDto.GetData();
            list.DataBind();
            list.SelectAll();

            // Sincroniza o texto do ASPxDropDownEdit com a listBox
            SyncDropDownTextFromListBox(ASPxDropDownEditDaysToRepeat, "listBoxDaysToRepeat");
        }
    }
    private void BindDetails(AlarmDto alarmDto)
    {
        ASPxTextBoxName.Text = alarmDto.Name;
        ASPxTimeEditTime.DateTime = alarmDto.TimeDateTime;
        ASPxDateEditDate.Date = alarmDto.Date;
        // Active and Repeat are stored as integers where 1 means checked; any other value shows as
        // unchecked.
        ASPxCheckBoxEnable.Checked = alarmDto.Active == 1 ? true : false;
        ASPxCheckBoxRepeat.Checked = alarmDto.Repeat == 1 ? true : false;
        ASPxSpinEditSecondsToPlay.Value = alarmDto.SecondsToPlay;
        ASPxSpinEditRelay.Value = alarmDto.Relay;
        ASPxCheckBoxAllDevices.Checked = alarmDto.AllDevices;

        // Repeat picks the mode: when checked, the weekday picker is enabled and the single date
        // is disabled, and when unchecked it is the reverse.
        ASPxDropDownEditDaysToRepeat.Enabled = ASPxCheckBoxRepeat.Checked;
        ASPxDateEditDate.Enabled = !ASPxCheckBoxRepeat.Checked;


        //DaysToRepeat
        SetValuesToDevExpressListBox(ASPxDropDownEditDaysToRepeat, "listBoxDaysToRepeat", alarmDto.DaysToRepeat);
        // Saved selections are applied after the items were bound in Page_Load, since a value can
        // only be selected once its item exists.
        SetValuesToDevExpressListBox(ASPxDropDownEdit1, "listBox", alarmDto.DevicesIds);

    }
    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(time.track.resources.Resources.Localization.Resx.Settings, time.track.resources.Resources.Localization.Resx.Buzzer);
        SetActiveMenuItems("ParentSettings", "Buzzer");
        PageHeaderLabel.Text = time.track.resources.Resources.Localization.Resx.Buzzer;
        ASPxLabelName.Text = "*" + time.track.resources.Resources.Localization.Resx.Name + ":";
        ASPxCheckBoxEnable.Text = time.track.resources.Resources.Localization.Resx.ActiveF;
        ASPxLabelTime.Text = time.track.resources.Resources.Localization.Resx.Hour;
        ASPxLabel6.Text = time.track.resources.Resources.Localization.Resx.Date;
        ASPxCheckBoxRepeat.Text = time.track.resources.Resources.Localization.Resx.Repeat;
        ASPxLabelDaysToRepeat.Text = time.track.resources.Resources.Localization.Resx.DaysToRepeat;
        ASPxLabelRelay.Text = time.track.resources.Resources.Localization.Resx.Relay;
        ASPxLabelDevices.Text = time.track.resources.Resources.Localization.Resx.Devices;
        ASPxLabelSecondsToPlay.Text = time.track.resources.Resources.Localization.Resx.RingingTimeS;
        ButtonSave.Text = time.track.resources.Resources.Localization.Resx.Save;
        ButtonBack.Text = time.track.resources.Resources.Localization.Resx.Return;
    }

    /// <summary>
    /// Permission is checked again here because the check in Page_Load runs only on the first
    /// request, not on the postback that triggers this handler; an empty name is refused before
    /// that.
    /// </summary>
    protected void ButtonAdd_Click(object sender, EventArgs e)
    {
        if (ASPxTextBoxName.Text.CompareTo(string.Empty) == 0)
        {
            ShowAlertBox(time.track.resources.Resources.Localization.Resx.PleaseFillOutTheFieldOfAssignmentName, "Warning", "");
            return;
        }

        bool isNew = Request.QueryString["idAlarm"] == null;
        if ((!TimeTrackLogic.Logic.FunctionExists(time.track.logic.Oids.idFunctionstimetrackPortalConfigurationsBuzzerCreate) && isNew) ||
            (!TimeTrackLogic.Logic.FunctionExists(time.track.logic.Oids.idFunctionstimetrackPortalConfigurationsBuzzerUpdate) && !isNew))
        {
            ShowAlertBox(time.track.resources.Resources.Localization.Resx.YouAreNotAllowedToAccessThisPage, "Warning", TimeTrackLogic.Logic.EmployeeDetails.HomeUrl);
            return;
        }
        Guid idAlarm = SharedUtils.GetGuid(Request.QueryString["idAlarm"]);

        // For an edit the stored alarm is reloaded, so any property not assigned below keeps the
        // value GetAlarmDto returned.
        AlarmDto alarmDto = isNew ? new AlarmDto() : TimeTrackLogic.Logic.Database.GetAlarmDto(idAlarm);

        alarmDto.Name = ASPxTextBoxName.Text;
        // Only the day part of the date editor is kept, while the full DateTime of the time editor
        // is stored separately.
        alarmDto.Date = ASPxDateEditDate.Date.Date;
        alarmDto.TimeDateTime = ASPxTimeEditTime.DateTime;
        alarmDto.Active = (bool)ASPxCheckBoxEnable.Checked ? 1 : 0;
        alarmDto.Repeat = (bool)ASPxCheckBoxRepeat.Checked ? 1 : 0;
        // An empty spin edit gives null, which is saved as 0.
        alarmDto.SecondsToPlay = Convert.ToInt32(ASPxSpinEditSecondsToPlay.Value ?? 0);
        alarmDto.Relay = Convert.ToInt32(ASPxSpinEditRelay.Value ?? 0);
        alarmDto.AllDevices = ASPxCheckBoxAllDevices.Checked;
        // Both multi-selects are joined into strings with ";" as the separator; these are the same
        // properties that BindDetails hands back to SetValuesToDevExpressListBox.
        alarmDto.DaysToRepeat = GetDropDownSelectedValues(ASPxDropDownEditDaysToRepeat, "listBoxDaysToRepeat", ";");
        alarmDto.DevicesIds = GetDropDownSelectedValues(ASPxDropDownEdit1, "listBox", ";");

        bool result = false;
        if (isNew)
            result = TimeTrackLogic.Logic.Database.AddAlarmDto(alarmDto);
        else
            result = TimeTrackLogic.Logic.Database.UpdateAlarmDto(alarmDto);

        // On success the alert targets AlarmList.aspx; on failure the target is empty and the form
        // keeps what was entered.
        if (result)
        {
            if (isNew)
                ShowAlertBox(time.track.resources.Resources.Localization.Resx.BuzzerAddedSuccessfully, "Success", "AlarmList.aspx");
            else
                ShowAlertBox(time.track.resources.Resources.Localization.Resx.BuzzerUpdateSuccessfully, "Success", "AlarmList.aspx");
        }
        else
        {
            if (isNew)
                ShowAlertBox(time.track.resources.Resources.Localization.Resx.ErrorAddBuzzer, "Error", "");
            else
                ShowAlertBox(time.track.resources.Resources.Localization.Resx.ErrorUpdateBuzzer, "Error", "");
        }
    }
    protected void ButtonBack_Click(object sender, EventArgs e)
    {
        Page.Response.Redirect("~/Configurations/AlarmList.aspx");
    }
    /// <summary>
    /// Besides switching which input is enabled, this rebinds the weekday list, so each toggle
    /// resets the days to all selected.
    /// </summary>
    protected void ASPxCheckBoxRepeat_CheckedChanged(object sender, EventArgs e)
    {
        ASPxDropDownEditDaysToRepeat.Enabled = ASPxCheckBoxRepeat.Checked;
        ASPxDateEditDate.Enabled = !ASPxCheckBoxRepeat.Checked;
        GetDaysToRepeat();
    }
}
