/*
 * Edits one access zone. On the first GET it checks the user's rights for the variant picked by
 * the "option" query value, sets the header and menu text, and fills the device list, the schedule
 * combo and both relay combos. When an "id" is given, it then loads that zone into the controls
 * and selects its linked devices. Saving writes the controls into a dto, adds or updates it, and
 * then brings the zone-device links in line with the list selection. Page_Load sets the "option"
 * field before it calls loadLanguageResources, which reads it, so that order must stay.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using time.track.logic;
using time.track.logic.Dtos;
using Resources = time.track.resources.Resources;
using time.track.resources.Resources.Localization;
using static time.track.utils.SharedUtils;

public class AccessZoneDetails : BasePageExtended
{
    /// <summary>
    /// Holds the raw "option" query value, or "0" when it is absent. "1" means visitors, "2" means
    /// sport, and any other value means access control.
    /// </summary>
    private string option;

    protected System.Web.UI.UpdatePanel UpdatePanel1;
    protected DevExpress.Web.ASPxImage PageHeaderImage;
    protected DevExpress.Web.ASPxLabel PageHeaderLabel;
    protected DevExpress.Web.ASPxButton ButtonBack;
    protected DevExpress.Web.ASPxButton ButtonSave;
    protected DevExpress.Web.ASPxLabel ASPxLabelName;
    protected DevExpress.Web.ASPxTextBox ASPxTextBoxName;
    protected DevExpress.Web.ASPxLabel ASPxLabelCode;
    protected DevExpress.Web.ASPxTextBox ASPxTextBoxCode;
    protected DevExpress.Web.ASPxLabel ASPxLabelDescription;
    protected DevExpress.Web.ASPxTextBox ASPxTextBoxDescription;
    protected DevExpress.Web.ASPxCheckBox ASPxCheckBoxEnable;
    protected DevExpress.Web.ASPxLabel ASPxLabelSchedule;
    protected DevExpress.Web.ASPxComboBox ASPxComboBoxSchedule;
    protected DevExpress.Web.ASPxCheckBox ASPxCheckBoxIgnoreAutomaticClose;
    protected DevExpress.Web.ASPxLabel ASPxLabelMaxCapacity;
    protected DevExpress.Web.ASPxSpinEdit ASPxSpinEditMaxCapacity;
    protected DevExpress.Web.ASPxLabel ASPxLabelDevicesRelayControl;
    protected DevExpress.Web.ASPxComboBox ASPxComboBoxDevicesRelayControl;
    protected DevExpress.Web.ASPxLabel ASPxLabelRelayNumber;
    protected DevExpress.Web.ASPxComboBox ASPxComboBoxRelayNumber;
    protected DevExpress.Web.ASPxCheckBox ASPxCheckBoxInverse;
    protected DevExpress.Web.ASPxLabel ASPxLabelDevicesRelayControl2;
    protected DevExpress.Web.ASPxComboBox ASPxComboBoxDevicesRelayControl2;
    protected DevExpress.Web.ASPxLabel ASPxLabelRelayNumber2;
    protected DevExpress.Web.ASPxComboBox ASPxComboBoxRelayNumber2;
    protected DevExpress.Web.ASPxCheckBox ASPxCheckBoxInverse2;
    protected DevExpress.Web.ASPxLabel ASPxLabelDevices;
    protected DevExpress.Web.ASPxDropDownEdit ASPxDropDownEditDevices;

    protected void Page_Load(object sender, EventArgs e)
    {
        option = Request.QueryString["option"] != null ? Request.QueryString["option"].ToString() : "0";
        // Example: option=2 picks the sport function id and takes needLicense from
        // fLicence.ModuleSport, or false when fLicence is null. "0" or an unknown value uses
        // access control with needLicense true.
        Guid idFunction = option == "1" ? Oids.idFunctionsPortalAccessVisitorAccessZone : option == "2" ? Oids.idFunctionsPortalAccessSportAccessZone : Oids.idFunctionsPortalAccessAccessControlAccessZone;
        bool needLicense = option == "1" ? fLicence?.ModuleVisitors ?? false : option == "2" ? fLicence?.ModuleSport ?? false : true;
        // Returning here skips all loading and binding for this request.
        if (!ValidateUserAccess(idFunction, needLicense))
            return;

        // Runs on every request, postbacks included, because the breadcrumb, menu and button texts
        // are set anew each time.
        loadLanguageResources();

        // Loading runs only on the first GET. Running it again on a postback would reset the
        // controls the user has just changed.
        if (!IsCallback && !IsPostBack)
        {
            // An id that is present but empty or malformed is not treated as new. It falls through
            // to the invalid-id warning below.
            var isNew = Request.QueryString["id"] == null;
            AddViewPageAudit("AccessZone", "");
            // The data sources must be bound before BindDetails, so that setting a combo Value and
            // calling FindByValue on the list can find their items.
            LoadInitialData();

            if (!isNew)
            {
                if (Guid.TryParse(Request.QueryString["id"], out var id))
                {
                    var accesZoneDetailsDto = logic.Database.GetAccessZoneDto(id);
                    // A well-formed id with no stored zone gives a not-found warning and leaves
                    // the form unfilled.
                    if (accesZoneDetailsDto == null)
                    {
                        ShowAlertBox($"{Resources.Localization.Resx.AccessZone} {Resources.Localization.Resx.NotFoundM}", "Warning", "AccessZoneList.aspx");
                        return;
                    }

                    BindDetails(accesZoneDetailsDto);
                }
                else
                    ShowAlertBox(Resources.Localization.Resx.TheIdIsNotValid, "Warning", "AccessZoneList.aspx");

            }
        }
    }

    /// <summary>
    /// Binds the enabled non-system devices three times: to the list box with id "listBoxDevices"
    /// inside the dropdown edit, and to both relay-device combos. The schedule combo gets its items
    /// from GetAllTimeZoneDto(true).
    /// </summary>
    private void LoadInitialData()
    {

        string listBoxKey = "listBoxDevices";
        var listDropDownEditDevices = (DevExpress.Web.ASPxListBox)this.ASPxDropDownEditDevices.FindControl(listBoxKey);
        listDropDownEditDevices.Items.Clear();
        listDropDownEditDevices.DataSource = this.EmployeeDetails.DeviceEnabledWithoutSystemList;
        listDropDownEditDevices.DataBind();

        this.ASPxComboBoxSchedule.DataSource = logic.Database.GetAllTimeZoneDto(true);
        this.ASPxComboBoxSchedule.DataBind();

        this.ASPxComboBoxDevicesRelayControl.DataSource = this.EmployeeDetails.DeviceEnabledWithoutSystemList;
        this.ASPxComboBoxDevicesRelayControl.DataBind();
        this.ASPxComboBoxDevicesRelayControl2.DataSource = this.EmployeeDetails.DeviceEnabledWithoutSystemList;
        this.ASPxComboBoxDevicesRelayControl2.DataBind();

        // Four fixed entries numbered 1 to 4, shared by both relay combos. Each label is the
        // localized Relay text plus the number, for example "Relay 3".
        List<GenericDto> relayNumber = new List<GenericDto>()
        {
            new GenericDto { Number = 1, Name = Resx.Relay + " 1" },
            new GenericDto { Number = 2, Name = Resx.Relay + " 2" },
            new GenericDto { Number = 3, Name = Resx.Relay + " 3" },
            new GenericDto { Number = 4, Name = Resx.Relay + " 4" },
        };

        this.ASPxComboBoxRelayNumber.DataSource = relayNumber;
        this.ASPxComboBoxRelayNumber.DataBind();
        this.ASPxComboBoxRelayNumber2.DataSource = relayNumber;
        this.ASPxComboBoxRelayNumber2.DataBind();
    }

    /// <summary>
    /// Sets the header, breadcrumb and active menu item for the option variant. Of the field
    /// labels, only the Name label is given text here.
    /// </summary>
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

        ButtonBack.Text = Resx.Back;
        ButtonSave.Text = Resx.Save;

        ASPxLabelName.Text = Resx.Name;
    }

    /// <summary>
    /// Copies each dto field into its control, then marks the zone's linked devices in the device
    /// list. A linked device that is missing from the enabled list is not found by FindByValue and
    /// stays unselected.
    /// </summary>
    private void BindDetails(AccessZoneDto AccessZoneDetailsDto)
    {
        this.ASPxTextBoxName.Text = AccessZoneDetailsDto.Name;
        this.ASPxTextBoxCode.Text = AccessZoneDetailsDto.Code;
        this.ASPxTextBoxDescription.Text = AccessZoneDetailsDto.Description;
        this.ASPxCheckBoxEnable.Checked = AccessZoneDetailsDto.Enable;
        this.ASPxCheckBoxIgnoreAutomaticClose.Checked = AccessZoneDetailsDto.IgnoreAutomaticClose;
        this.ASPxComboBoxSchedule.Value = AccessZoneDetailsDto.IdTimeZones;
        this.ASPxSpinEditMaxCapacity.Value = AccessZoneDetailsDto.MaxCapacity;
        this.ASPxComboBoxDevicesRelayControl.Value = AccessZoneDetailsDto.IdDevicesRelayControl;
        this.ASPxComboBoxRelayNumber.Value = AccessZoneDetailsDto.RelayNumber;
        this.ASPxCheckBoxInverse.Checked = AccessZoneDetailsDto.Inverse;
        this.ASPxComboBoxDevicesRelayControl2.Value = AccessZoneDetailsDto.IdDevicesRelayControl2;
        this.ASPxComboBoxRelayNumber2.Value = AccessZoneDetailsDto.RelayNumber2;
        this.ASPxCheckBoxInverse2.Checked = AccessZoneDetailsDto.Inverse2;

        var equipments = logic.Database.GetAccessZoneDeviceListDtoByAccessZone(AccessZoneDetailsDto.IdAccessZones);
        DevExpress.Web.ASPxListBox listItems = (DevExpress.Web.ASPxListBox)this.ASPxDropDownEditDevices.FindControl("listBoxDevices");

        // Clearing the selection first means only the stored links end up selected.
        listItems.UnselectAll();
        foreach (var item in equipments)
        {
            var listItem = listItems.Items.FindByValue(item.IdDevices);
            if (listItem != null)
                listItem.Selected = true;
        }
    }

    protected void ButtonSave_Click(object sender, EventArgs e)
    {
        // Name is the only field this handler requires. When it is empty, nothing is saved.
        if (string.IsNullOrEmpty(this.ASPxTextBoxName.Text))
        {
            ShowAlertBox(Resources.Localization.Resx.TheNameIsNotFilled, "Warning", "");
            return;
        }

        var isNew = Request.QueryString["id"] == null;
        Guid id = isNew ? Guid.Empty : Guid.Parse(Request.QueryString["id"]);
        // An existing zone is reloaded from the database, so any dto fields not shown on the form
        // keep their stored values.
        var dto = isNew ? new AccessZoneDto() : logic.Database.GetAccessZoneDto(id);

        dto.Name = this.ASPxTextBoxName.Text;
        dto.Code = this.ASPxTextBoxCode.Text;
        dto.Description = this.ASPxTextBoxDescription.Text;
        dto.Enable = this.ASPxCheckBoxEnable.Checked;
        dto.IgnoreAutomaticClose = this.ASPxCheckBoxIgnoreAutomaticClose.Checked;
        // Empty combos and spin edits become Guid.Empty or 0. For example, with no relay device
        // chosen, IdDevicesRelayControl is Guid.Empty and RelayNumber is 0.
        dto.IdTimeZones = this.ASPxComboBoxSchedule.Value != null ? Guid.Parse(this.ASPxComboBoxSchedule.Value.ToString()) : Guid.Empty;
        dto.MaxCapacity = this.ASPxSpinEditMaxCapacity.Value != null ? Convert.ToInt32(this.ASPxSpinEditMaxCapacity.Value) : 0;
        dto.IdDevicesRelayControl = this.ASPxComboBoxDevicesRelayControl.Value != null ? Guid.Parse(this.ASPxComboBoxDevicesRelayControl.Value.ToString()) : Guid.Empty;
        dto.RelayNumber = this.ASPxComboBoxRelayNumber.Value != null ? Convert.ToInt32(this.ASPxComboBoxRelayNumber.Value) : 0;
        dto.Inverse = this.ASPxCheckBoxInverse.Checked;
        dto.IdDevicesRelayControl2 = this.ASPxComboBoxDevicesRelayControl2.Value != null ? Guid.Parse(this.ASPxComboBoxDevicesRelayControl2.Value.ToString()) : Guid.Empty;
        dto.RelayNumber2 = this.ASPxComboBoxRelayNumber2.Value != null ? Convert.ToInt32(this.ASPxComboBoxRelayNumber2.Value) : 0;
        dto.Inverse2 = this.ASPxCheckBoxInverse2.Checked;

        bool success = isNew ? logic.Database.AddAccessZoneDto(dto) : logic.Database.UpdateAccessZoneDto(dto);

        // Device links are changed only after the zone itself was added or updated successfully.
        if (success)
        {
            DevExpress.Web.ASPxListBox listItems = (DevExpress.Web.ASPxListBox)this.ASPxDropDownEditDevices.FindControl("listBoxDevices");

            var selectedIds = listItems.SelectedValues.Cast<object>().Select(x => Guid.Parse(x.ToString())).ToList();
            // A new zone has no stored links yet, so every selected device is inserted.
            var existing = isNew ? new List<AccessZoneDeviceDto>() : logic.Database.GetAccessZoneDeviceListDtoByAccessZone(dto.IdAccessZones);

            var selectedIdsSet = new HashSet<Guid>(selectedIds);
            var existingIds = new HashSet<Guid>(existing.Select(d => d.IdDevices));

            // Example: stored links {A, B} and selection {B, C} give inserts {C} and deletes {A}.
            // B is left untouched, so unchanged links keep their rows.
            List<Guid> devicesToInsert = selectedIdsSet.Except(existingIds).ToList();

            List<AccessZoneDeviceDto> devicesToDelete = existing
                .Where(d => !selectedIdsSet.Contains(d.IdDevices))
                .ToList();

            foreach (var device in devicesToDelete)
            {
                // Each unselected link is removed by its own link id, IdAccessZonesDevices, not by
                // the device id.
                logic.Database.DeleteAccessZoneDto(device.IdAccessZonesDevices);
            }

            foreach (var deviceId in devicesToInsert)
            {
                logic.Database.AddAccessZoneDeviceDto(new AccessZoneDeviceDto
                {
                    IdDevices = deviceId,
                    IdAccessZones = dto.IdAccessZones
                });
            }

            if (isNew)
            {
                ShowAlertBox(Resources.Localization.Resx.SuccessfullyAdded, "Success", "AccessZoneList.aspx");
            }
            else
            {
                ShowAlertBox(Resources.Localization.Resx.UpdateSuccessfullyM, "Success", $"AccessZoneList.aspx");
            }
        }
        else
        {
            // The error text depends on whether an add or an update failed. The empty target
            // leaves the user on the form with their input.
            var errorMessage = isNew ? Resources.Localization.Resx.ErrorAddingData : Resources.Localization.Resx.ErrorUpdatingData;
            ShowAlertBox(errorMessage, "Error", "");
        }
    }

    protected void ButtonBack_Click(object sender, EventArgs e)
    {
        // Leaves without saving, and the list URL carries no option value.
        this.Page.Response.Redirect("AccessZoneList.aspx");
    }
}
