/*
 * Lets a user create a device or edit an existing one. The query string decides the mode: with no
 * idDevice it creates, and with a parseable idDevice it loads the matching entry from
 * TimeTrackLogic.Logic.EmployeeDetails.DeviceList into the form. Page_Load checks permissions,
 * sets the texts and binds the brands through loadData, then copies the stored device into the
 * controls with BindDetails. Choosing a brand runs BindComboBoxModel, which filters the model
 * table, gives each model an image, binds the model box and keeps the filtered list in ModelList
 * so Page_Load can rebind it on every request. ButtonAdd_Click checks the form, copies every
 * control into a DeviceDto, derives its Type through GetDeviceType, and inserts or updates it both
 * in the database and in the shared lists. When an edit is rejected or the update fails, it
 * restores the cached device from a copy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Web;
using time.track.utils;

/// <summary>
/// The helpers called here without qualification (ValidateUserAccess, ShowAlertBox,
/// GetSessionValue, SetSessionValue, AddViewPageAudit, UpdateBreadcrumbText, SetActiveMenuItems)
/// are not declared in this class, so they come from BasePageExtended or its own bases.
/// </summary>
public class DeviceDetails : BasePageExtended
{
    #region Controls
    protected System.Web.UI.UpdatePanel UpdatePanel1;
    protected ASPxImage PageHeaderImage;
    protected ASPxLabel PageHeaderLabel;
    protected ASPxButton ButtonBack;
    protected ASPxButton ButtonSave;
    protected ASPxLabel ASPxLabelDeviceBrand;
    /// <summary>
    /// Brand selector. loadData binds it to AuxiliarTables.DeviceTypeBrands with the brand Guid as
    /// value. ASPxComboBoxBrand_ValueChanged rebuilds the model list from its selection, and the
    /// save needs a selected item before it casts the value to Guid.
    /// </summary>
    protected ASPxComboBox ASPxComboBoxBrand;
    protected ASPxLabel ASPxLabelDeviceModel;
    /// <summary>
    /// Model selector. Only BindComboBoxModel fills it, and Page_Load rebinds it from ModelList.
    /// Its selected Guid becomes IdDevicesTypeModel and also decides the Type that GetDeviceType
    /// returns. loadLanguageResources captions its first two columns by index.
    /// </summary>
    protected ASPxComboBox ASPxComboBoxModel;
    protected ASPxLabel ASPxLabelName;
    /// <summary>
    /// Holds DeviceDto.Name in both directions. A save with an exactly empty value is refused, and
    /// after a successful create it is cleared.
    /// </summary>
    protected ASPxTextBox ASPxTextBoxName;
    protected ASPxLabel ASPxLabelLocation;
    /// <summary>
    /// Location is copied as typed with no check, so an empty location is saved as empty. Its label
    /// gets no leading *.
    /// </summary>
    protected ASPxTextBox ASPxTextBoxLocation;
    protected ASPxLabel ASPxLabelSerialNumber;
    /// <summary>
    /// Serial number, required on save, stored as typed and cleared after a successful create.
    /// </summary>
    protected ASPxTextBox ASPxTextBoxSerialNumber;
    /// <summary>
    /// Maps to DeviceDto.Enable. BindDetails sets it and ButtonAdd_Click reads it back unchanged.
    /// </summary>
    protected ASPxCheckBox ASPxCheckBoxEnable;
    protected ASPxLabel ASPxLabelIP;
    /// <summary>
    /// IP address text. The save only requires it to be non-empty and stores the text as typed, and
    /// a successful create clears it.
    /// </summary>
    protected ASPxTextBox ASPxTextBoxIP;
    protected ASPxLabel ASPxLabelPort;
    /// <summary>
    /// Port as text. ButtonAdd_Click parses it with int.TryParse and refuses values below 1, and
    /// ASPxCheckBoxADMS_CheckedChanged replaces it with a preset whenever that box is toggled.
    /// </summary>
    protected ASPxTextBox ASPxTextBoxPort;
    protected ASPxLabel ASPxLabelNumber;
    /// <summary>
    /// Device number as text. It is parsed to an int on save and refused below 1, so "0", "-2" and
    /// "x" all stop the save.
    /// </summary>
    protected ASPxTextBox ASPxTextBoxNumber;
    /// <summary>
    /// Stored as IsAdms. Toggling it also rewrites the port text through
    /// ASPxCheckBoxADMS_CheckedChanged.
    /// </summary>
    protected ASPxCheckBox ASPxCheckBoxADMS;
    /// <summary>
    /// Shown from and stored to the int field AnvizMode, as 1 when checked and 0 when not.
    /// </summary>
    protected ASPxCheckBox ASPxCheckBoxClientMode;
    /// <summary>
    /// Shown from and stored to the int field SupremaMode with the same 1 or 0 mapping as the
    /// client mode box.
    /// </summary>
    protected ASPxCheckBox ASPxCheckBoxServerMode;
    /// <summary>
    /// IsTimeDevice and IsAccessDevice are separate flags, so both boxes, one or neither can be
    /// checked and are saved as such.
    /// </summary>
    protected ASPxCheckBox ASPxCheckBoxTimeDevice;
    protected ASPxCheckBox ASPxCheckBoxAccessDevice;
    /// <summary>
    /// Maps to DeviceDto.ExclusiveTaskDevice in both BindDetails and ButtonAdd_Click.
    /// </summary>
    protected ASPxCheckBox ASPxCheckBoxExclusiveTaskDevice;
    /// <summary>
    /// Stored as ImportFingerPrints. The faces and delete-after-import boxes below map onto
    /// ImportFaces and DeleteMovimentsAfterImport in the same direct way.
    /// </summary>
    protected ASPxCheckBox ASPxCheckBoxImportFP;
    protected ASPxCheckBox ASPxCheckBoxImportFaces;
    protected ASPxCheckBox ASPxCheckBoxDeleteMovimentsAfterImport;
    /// <summary>
    /// Maps to TimeAndAccessMovementDefinedInDevice, loaded and saved as a plain bool.
    /// </summary>
    protected ASPxCheckBox ASPxCheckBoxTimeAndAccessMovementDefinedInDevice;
    protected ASPxLabel ASPxLabelTimezone;
    /// <summary>
    /// Shows DeviceTimeZone. On save, Convert.ToInt32 turns its Value into the stored int.
    /// </summary>
    protected ASPxSpinEdit ASPxSpinEditTimezone;
    protected ASPxLabel ASPxLabelValueAddInSummerTime;
    /// <summary>
    /// Shows ValueAddInSummerTime and is saved through the same Convert.ToInt32 step as the time
    /// zone.
    /// </summary>
    protected ASPxSpinEdit ASPxSpinEditValueAddInSummerTime;
    protected ASPxLabel ASPxLabeltimezonePushDevices;
    /// <summary>
    /// Shows TimezonePushDevices and is saved through the same Convert.ToInt32 step.
    /// </summary>
    protected ASPxSpinEdit ASPxSpinEdittimezonePushDevices;
    protected ASPxLabel ASPxLabelL;
    /// <summary>
    /// Holds DeviceDto.CommunicationLogin in both directions.
    /// </summary>
    protected ASPxTextBox ASPxTextBoxL;
    protected ASPxLabel ASPxLabelCommunicationPassword;
    /// <summary>
    /// Holds DeviceDto.CommunicationPassword in both directions, copied as typed.
    /// </summary>
    protected ASPxTextBox ASPxTextBoxCommunicationPassword;
    protected ASPxLabel ASPxLabelSeparator;
    /// <summary>
    /// Maps to FleetActive. loadData hides it together with the four fleet text boxes when
    /// TimeTrackLogic.BrandConfig is set.
    /// </summary>
    protected ASPxCheckBox ASPxCheckBoxfleetActive;
    protected ASPxLabel ASPxLabelfleetURL;
    /// <summary>
    /// Holds FleetURL and is hidden under BrandConfig.
    /// </summary>
    protected ASPxTextBox ASPxTextBoxfleetURL;
    protected ASPxLabel ASPxLabelfleetU;
    /// <summary>
    /// Holds FleetUsername and is hidden under BrandConfig.
    /// </summary>
    protected ASPxTextBox ASPxTextBoxfleetU;
    protected ASPxLabel ASPxLabelfleetP;
    /// <summary>
    /// Holds FleetPassword and is hidden under BrandConfig.
    /// </summary>
    protected ASPxTextBox ASPxTextBoxfleetP;
    protected ASPxLabel ASPxLabelfleetImei;
    /// <summary>
    /// Holds FleetImei and is hidden under BrandConfig.
    /// </summary>
    protected ASPxTextBox ASPxTextBoxfleetImei;
    #endregion

    #region Properties
    /// <summary>
    /// Read and written through the base page's session helpers under the key "IdDevicesType", so a
    /// value set in one request can be read in a later one.
    /// </summary>
    public string IdDevicesType
    {
        get { return GetSessionValue<string>("IdDevicesType"); }
        set { SetSessionValue("IdDevicesType", value); }
    }
    /// <summary>
    /// The models of the brand last bound by BindComboBoxModel. ASPxComboBoxBrand_ValueChanged sets
    /// it to null when the brand is cleared. Because its items are the shared DeviceTypeModels
    /// objects, any ImageUrl they carry is visible to every page that reads that table.
    /// </summary>
    public List<time.track.logic.Dtos.DeviceTypeModelDto> ModelList
    {
        get => GetSessionValue<List<time.track.logic.Dtos.DeviceTypeModelDto>>("ModelList");
        set => SetSessionValue("ModelList", value);
    }
    #endregion
    /// <summary>
    /// Runs on every request. First-load work sits inside the IsCallback/IsPostBack guard, while
    /// the model list rebind at the end runs on every request, so the combo box has its items again
    /// when a postback reads SelectedItem. Any exception is only logged; the user sees no alert.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        // Read access is checked on every request before anything else, including postbacks that
        // end in ButtonAdd_Click. If an exception is thrown partway, the steps after it are
        // skipped: a failure in loadData, for example, leaves BindDetails unrun and the form
        // empty.
        try
        {
            //Validation user may access page
            if (!ValidateUserAccess(time.track.logic.Oids.idFunctionstimetrackPortalConfigurationsDevicesRead)) return;
            // Permissions, labels, audit and data binding happen only on the first GET. Callbacks
            // and postbacks rely on view state and the session-held ModelList.
            if (!IsCallback && !IsPostBack)
            {
                //Validate page access and redirect if user should not access page.
                var createMode = Request.QueryString["idDevice"] == null;
                // Create mode needs the Create function and edit mode needs the Update function.
                // Read access alone, checked above, is enough only to reach this point.
                if (!TimeTrackLogic.Logic.FunctionExists(time.track.logic.Oids.idFunctionstimetrackPortalConfigurationsDevicesCreate) && createMode
                    || !TimeTrackLogic.Logic.FunctionExists(time.track.logic.Oids.idFunctionstimetrackPortalConfigurationsDevicesUpdate) && !createMode)
                {
                    // The third argument of ShowAlertBox is where the user goes after the alert.
                    // Here it is the home URL; an empty string, as used in ButtonAdd_Click, keeps
                    // the user on this page.
                    ShowAlertBox(time.track.resources.Resources.Localization.Resx.YouAreNotAllowedToAccessThisPage, "Warning", TimeTrackLogic.Logic.EmployeeDetails.HomeUrl); //you are not allowed to access this page!
                    // Returning leaves Page_Load at once, so the ModelList rebind at the end does
                    // not run either.
                    return;
                }

                // Runs only on the first GET. Later requests keep the texts it sets through view
                // state instead of setting them again.
                loadLanguageResources();

                // Records one page view per first load under the name "Devices". Postbacks and
                // callbacks add no further audit entries.
                AddViewPageAudit("Devices", "");

                // Brands must be bound before BindDetails sets ASPxComboBoxBrand.Value. Otherwise
                // SelectedItem stays null and the model list is never filled.
                loadData();

                //Show details when editing an existing device
                if (!createMode)
                {
                    // A malformed idDevice alerts and sends the user back to the list. A
                    // well-formed id that is not in DeviceList gives a null device, and
                    // BindDetails then leaves the form empty.
                    if (Guid.TryParse(Request.QueryString["idDevice"], out Guid idDevice))
                    {
                        // FirstOrDefault takes the first device with this id, so if DeviceList
                        // held the same id twice, only the first would be shown and later edited.
                        var device = TimeTrackLogic.Logic.EmployeeDetails.DeviceList.FirstOrDefault(x => x.IdDevices == idDevice);
                        BindDetails(device);
                    }
                    else
                    {
                        ShowAlertBox(time.track.resources.Resources.Localization.Resx.TheIdIsNotValid, "Warning", "DeviceList.aspx"); //the Id is not valid!
                        return;
                    }
                }
            }
            // ModelList lives in session, so the choices for the last selected brand survive
            // postbacks. It is null until a brand has been bound.
            if (ModelList != null)
            {
                // Assigning DataSource alone creates no items. DataBind turns ModelList into the
                // combo box items that SelectedItem is looked up in during the postback.
                ASPxComboBoxModel.DataSource = ModelList;
                ASPxComboBoxModel.DataBind();
            }
        }
        catch (Exception ex)
        {
            // Only the message and the exception go to the log. The page then renders with
            // whatever control state was set before the failure.
            Shared.Log.Error(ex.Message, ex);
        }
    }
    #region Private Methods
    /// <summary>
    /// Sets the brand images and binds the brand combo box. The image is written onto the shared
    /// DeviceTypeBrands items themselves. A brand that matches none of the ids keeps whatever
    /// ImageUrl it already had.
    /// </summary>
    private void loadData()
    {
        // The loop changes the shared brand objects, so every reader of DeviceTypeBrands sees
        // these ImageUrl values. Running it again on each first load gives the same result,
        // because the same id always gets the same path.
        foreach (var brand in TimeTrackLogic.Logic.AuxiliarTables.DeviceTypeBrands)
        {
            if (brand.IdDevicesTypeBrand == time.track.logic.Oids.idDevicesTypeBrandAnviz)
            {
                // Each branch sets an app-relative path, for example the Anviz brand id gets
                // ~/Content/images/png/Devices/brand/anviz.png. The first matching id wins.
                brand.ImageUrl = "~/Content/images/png/Devices/brand/anviz.png";
            }
            else if (brand.IdDevicesTypeBrand == time.track.logic.Oids.idDevicesTypeBrandHikivision)
            {
                brand.ImageUrl = "~/Content/images/png/Devices/brand/hikivision.png";
            }
            else if (brand.IdDevicesTypeBrand == time.track.logic.Oids.idDevicesTypeBrandKimaldi)
            {
                brand.ImageUrl = "~/Content/images/png/Devices/brand/kimaldi.png";
            }
            else if (brand.IdDevicesTypeBrand == time.track.logic.Oids.idDevicesTypeBrandOthers)
            {
                brand.ImageUrl = "~/Content/images/png/Devices/brand/outros.png";
            }
            else if (brand.IdDevicesTypeBrand == time.track.logic.Oids.idDevicesTypeBrandSuprema)
            {
                brand.ImageUrl = "~/Content/images/png/Devices/brand/suprema.png";
            }
            else if (brand.IdDevicesTypeBrand == time.track.logic.Oids.idDevicesTypeBrandVirdi)
            {
                brand.ImageUrl = "~/Content/images/png/Devices/brand/virdi.png";
            }
            else if (brand.IdDevicesTypeBrand == time.track.logic.Oids.idDevicesTypeBrandZK)
            {
                brand.ImageUrl = "~/Content/images/png/Devices/brand/zkteco.png";
            }
        }
        // Each item shows the brand's Name, carries its IdDevicesTypeBrand Guid as the value, and
        // takes its icon from the ImageUrl set in the loop above.
        ASPxComboBoxBrand.ValueField = "IdDevicesTypeBrand";
        ASPxComboBoxBrand.TextField = "Name";
        ASPxComboBoxBrand.ImageUrlField = "ImageUrl";
        // Makes Value a Guid. ButtonAdd_Click relies on this when it casts
        // (Guid)ASPxComboBoxBrand.Value.
        ASPxComboBoxBrand.ValueType = typeof(Guid);
        // The items appear in the order of the shared DeviceTypeBrands list. Binding here, before
        // BindDetails, is what lets a stored brand value find its item.
        ASPxComboBoxBrand.DataSource = TimeTrackLogic.Logic.AuxiliarTables.DeviceTypeBrands;
        ASPxComboBoxBrand.DataBind();

        // With BrandConfig the fleet fields are only hidden. BindDetails still fills them and
        // ButtonAdd_Click still copies them back, so stored fleet values are kept on save.
        if (TimeTrackLogic.BrandConfig)
        {
            // Each fleet field hides both its label and its control, so no empty caption is left
            // on the form.
            this.ASPxLabelfleetURL.Visible = false;
            this.ASPxTextBoxfleetURL.Visible = false;
            this.ASPxLabelfleetU.Visible = false;
            this.ASPxTextBoxfleetU.Visible = false;
            this.ASPxLabelfleetP.Visible = false;
            this.ASPxTextBoxfleetP.Visible = false;
            this.ASPxLabelfleetImei.Visible = false; ;
            this.ASPxTextBoxfleetImei.Visible = false;
            this.ASPxCheckBoxfleetActive.Visible = false;
        }
    }
    /// <summary>
    /// Copies a stored device into the form. A null device leaves every control untouched.
    /// </summary>
    private void BindDetails(time.track.logic.Dtos.DeviceDto device)
    {
        if (device != null)
        {
            // Each text field takes the stored value directly. The save writes the same fields
            // back from the same controls, so an unchanged form saves the values it loaded.
            this.ASPxTextBoxName.Text = device.Name;
            this.ASPxTextBoxLocation.Text = device.Location;
            // Number and Port appear as their decimal text and are parsed back with int.TryParse
            // on save, so a stored 12 shows as "12" and is saved again as 12.
            this.ASPxTextBoxNumber.Text = device.Number.ToString();
            this.ASPxCheckBoxEnable.Checked = device.Enable;
            ASPxCheckBoxTimeDevice.Checked = device.IsTimeDevice;
            ASPxCheckBoxAccessDevice.Checked = device.IsAccessDevice;
            // The brand goes first, then the model list for that brand, then the model. Setting
            // the model before its list is bound would find no matching item.
            ASPxComboBoxBrand.Value = device.IdDevicesTypeBrand;
            // SelectedItem is null when the stored brand is not among the bound brands. In that
            // case no model list is built and the model stays unselected.
            if (ASPxComboBoxBrand.SelectedItem != null)
            {
                // BindComboBoxModel also replaces ModelList, so later postbacks rebind this
                // brand's models rather than those of any brand chosen earlier in the session.
                BindComboBoxModel(device.IdDevicesTypeBrand.Value);
                // A stored model that is not among this brand's filtered models has no item to
                // select, and the save would then stop at the model check.
                ASPxComboBoxModel.Value = device.IdDevicesTypeModel;
            }

            // Network and identity fields. IP and serial are plain text, and the port goes through
            // ToString like Number.
            this.ASPxTextBoxIP.Text = device.IpAddress;
            this.ASPxTextBoxPort.Text = device.Port.ToString();
            this.ASPxTextBoxSerialNumber.Text = device.SerialNumber;
            // The communication login is shown in ASPxTextBoxL, which ButtonAdd_Click reads back
            // into CommunicationLogin.
            this.ASPxTextBoxL.Text = device.CommunicationLogin;
            this.ASPxTextBoxCommunicationPassword.Text = device.CommunicationPassword;
            this.ASPxCheckBoxADMS.Checked = device.IsAdms;
            // Stored as an int flag: 1 means checked, and any other value shows unchecked. On save
            // it is written back as 1 or 0.
            this.ASPxCheckBoxClientMode.Checked = device.AnvizMode == 1;
            this.ASPxCheckBoxServerMode.Checked = device.SupremaMode == 1;
            this.ASPxCheckBoxImportFP.Checked = device.ImportFingerPrints;
            this.ASPxCheckBoxImportFaces.Checked = device.ImportFaces;
            this.ASPxCheckBoxDeleteMovimentsAfterImport.Checked = device.DeleteMovimentsAfterImport;
            this.ASPxCheckBoxfleetActive.Checked = device.FleetActive;
            // The spin edits receive the stored ints as values. ButtonAdd_Click turns them back
            // into ints with Convert.ToInt32.
            ASPxSpinEditTimezone.Value = device.DeviceTimeZone;
            ASPxSpinEditValueAddInSummerTime.Value = device.ValueAddInSummerTime;
            ASPxSpinEdittimezonePushDevices.Value = device.TimezonePushDevices;
            ASPxCheckBoxTimeAndAccessMovementDefinedInDevice.Checked = device.TimeAndAccessMovementDefinedInDevice;
            ASPxCheckBoxExclusiveTaskDevice.Checked = device.ExclusiveTaskDevice;
            ASPxTextBoxfleetURL.Text = device.FleetURL;
            ASPxTextBoxfleetU.Text = device.FleetUsername;
            ASPxTextBoxfleetP.Text = device.FleetPassword;
            ASPxTextBoxfleetImei.Text = device.FleetImei;
        }
    }
    /// <summary>
    /// Column captions are set by index. This needs the model combo box to have at least two
    /// columns, or the indexer throws.
    /// </summary>
    private void loadLanguageResources()
    {
        // The breadcrumb gets the localized Devices text for both of its arguments, the same text
        // used for the page header below.
        UpdateBreadcrumbText(time.track.resources.Resources.Localization.Resx.Devices, time.track.resources.Resources.Localization.Resx.Devices);
        SetActiveMenuItems("ParentDevices", "Devices"); // Set Active menu items
        PageHeaderLabel.Text = time.track.resources.Resources.Localization.Resx.Devices;
        this.ButtonSave.Text = time.track.resources.Resources.Localization.Resx.Save;
        // A leading * goes on the labels for name, number, brand, model, port and serial number,
        // each of which ButtonAdd_Click refuses to save empty or unselected.
        this.ASPxLabelName.Text = "*" + time.track.resources.Resources.Localization.Resx.Name + ":";
        // Location gets no * because the save accepts it empty.
        this.ASPxLabelLocation.Text = time.track.resources.Resources.Localization.Resx.Localization + ":";
        this.ASPxLabelNumber.Text = "*" + time.track.resources.Resources.Localization.Resx.Number + ":";
        this.ASPxCheckBoxEnable.Text = time.track.resources.Resources.Localization.Resx.ActiveM;
        this.ASPxCheckBoxTimeDevice.Text = time.track.resources.Resources.Localization.Resx.AssiduityDevice;
        this.ASPxCheckBoxAccessDevice.Text = time.track.resources.Resources.Localization.Resx.AccessDevice;
        this.ButtonBack.Text = time.track.resources.Resources.Localization.Resx.Back; // "Back"
        this.ASPxLabelDeviceBrand.Text = "*" + time.track.resources.Resources.Localization.Resx.DeviceBrand + ":"; // "*DeviceBrand:"
        this.ASPxLabelDeviceModel.Text = "*" + time.track.resources.Resources.Localization.Resx.DeviceModel + ":";
        this.ASPxLabelPort.Text = "*" + time.track.resources.Resources.Localization.Resx.Port + ":"; // "*Port"
        this.ASPxLabelSerialNumber.Text = "*" + time.track.resources.Resources.Localization.Resx.SerialNumber + ":"; // "*SerialNumber"
        this.ASPxLabelCommunicationPassword.Text = time.track.resources.Resources.Localization.Resx.PasswordCommunication + ":"; // "PasswordCommunication"
        this.ASPxCheckBoxClientMode.Text = time.track.resources.Resources.Localization.Resx.ClientMode; // "Client mode"
        this.ASPxCheckBoxServerMode.Text = time.track.resources.Resources.Localization.Resx.ServerMode; // "Server mode"
        this.ASPxCheckBoxImportFP.Text = time.track.resources.Resources.Localization.Resx.ImportFingerprints; // "Import fingerprints"
        this.ASPxCheckBoxImportFaces.Text = time.track.resources.Resources.Localization.Resx.ImportFaces; // "Import faces"
        this.ASPxCheckBoxDeleteMovimentsAfterImport.Text = time.track.resources.Resources.Localization.Resx.DeleteDeviceMovesAfterEachImport; // "Delete device moves after each import"
        this.ASPxCheckBoxTimeAndAccessMovementDefinedInDevice.Text = time.track.resources.Resources.Localization.Resx.MovementClassificationDefinedInTheDevice;
        this.ASPxCheckBoxExclusiveTaskDevice.Text = time.track.resources.Resources.Localization.Resx.ExclusiveTaskDevice;

        ASPxComboBoxModel.Columns[0].Caption = time.track.resources.Resources.Localization.Resx.Reference;
        ASPxComboBoxModel.Columns[1].Caption = time.track.resources.Resources.Localization.Resx.Name;
    } ///loadLanguageResources
    #endregion

    #region Events
    /// <summary>
    /// Save handler for both create and edit. Each check returns after its alert, so the user sees
    /// only the first problem found.
    /// </summary>
    protected void ButtonAdd_Click(object sender, EventArgs e)
    {
        // Create mode needs the Create function and edit mode needs the Update function.
        if (!TimeTrackLogic.Logic.FunctionExists(time.track.logic.Oids.idFunctionstimetrackPortalConfigurationsDevicesCreate) && Request.QueryString["idDevice"] == null
            || !TimeTrackLogic.Logic.FunctionExists(time.track.logic.Oids.idFunctionstimetrackPortalConfigurationsDevicesUpdate) && Request.QueryString["idDevice"] != null)
        {
            // Repeats the create and update permission test from Page_Load, because that test runs
            // only on the first load and not on the postback that reaches this handler.
            ShowAlertBox(time.track.resources.Resources.Localization.Resx.YouAreNotAllowedToAccessThisPage, "Warning", TimeTrackLogic.Logic.EmployeeDetails.HomeUrl); //you are not allowed to access this page!
            return;
        }

        // Only an exactly empty string fails here. Whitespace passes, and so does non-numeric text
        // in Number or Port; those are caught later by the < 1 checks.
        if (this.ASPxTextBoxName.Text.CompareTo(string.Empty) == 0)
        {
            // An empty third argument keeps the user on the page after the alert, with the other
            // typed values still in the form.
            ShowAlertBox(time.track.resources.Resources.Localization.Resx.PleaseFillOutTheFieldOfAssignmentName, "Warning", ""); //"Please fill out the field of Assignment Name"
            return;
        }

        // The IP only has to be non-empty. Any text, such as "abc", passes this check and is
        // stored as typed.
        if (this.ASPxTextBoxIP.Text.CompareTo(string.Empty) == 0)
        {
            ShowAlertBox(time.track.resources.Resources.Localization.Resx.YouHaveToFillInTheIp, "Warning", ""); //You have to fill in the Ip
            return;
        }

        if (this.ASPxTextBoxPort.Text.CompareTo(string.Empty) == 0)
        {
            ShowAlertBox(time.track.resources.Resources.Localization.Resx.YouHaveToFillInThePort, "Warning", ""); //You have to fill in the port
            return;
        }

        if (this.ASPxTextBoxNumber.Text.CompareTo(string.Empty) == 0)
        {
            ShowAlertBox(time.track.resources.Resources.Localization.Resx.YouHaveToFillInTheNumber, "Warning", ""); //You have to fill in the number
            return;
        }

        if (this.ASPxTextBoxSerialNumber.Text.CompareTo(string.Empty) == 0)
        {
            ShowAlertBox(time.track.resources.Resources.Localization.Resx.YouHaveToFillInTheSerialNumber, "Warning", ""); //You have to fill in the SerialNumber
            return;
        }

        // Checked before the (Guid)ASPxComboBoxBrand.Value cast below, because unboxing a null
        // value to Guid throws.
        if (ASPxComboBoxBrand.SelectedItem == null)
        {
            ShowAlertBox(time.track.resources.Resources.Localization.Resx.YouHaveToFillInTheDeviceBrand, "Warning", ""); //You have to fill in the device brand
            return;
        }
        // This check must stay before GetDeviceType, which reads
        // ASPxComboBoxModel.SelectedItem.Value without a null guard.
        if (ASPxComboBoxModel.SelectedItem == null)
        {
            ShowAlertBox(time.track.resources.Resources.Localization.Resx.YouHaveToFillInTheDeviceModel, "Warning", ""); //You have to fill in the device model
            return;
        }

        // Same rule as Page_Load: no idDevice in the query string means create. In edit mode the
        // device is the cached instance from DeviceList and is modified in place.
        bool createMode = Request.QueryString["idDevice"] == null;
        // Get the device
        var device = createMode
            ? new time.track.logic.Dtos.DeviceDto()
            : Guid.TryParse(Request.QueryString["idDevice"], out Guid idDevice) ? TimeTrackLogic.Logic.EmployeeDetails.DeviceList.FirstOrDefault(x => x.IdDevices == idDevice) : null;
        // In edit mode, null covers both a malformed idDevice and a well-formed id missing from
        // DeviceList. In create mode the new DTO is never null.
        if (device == null)
        {
            ShowAlertBox(time.track.resources.Resources.Localization.Resx.TheIdIsNotValid, "Warning", "DeviceList.aspx"); //the Id is not valid!
            return;
        }
        // Copy of the cached device, put back when the save does not go through.
        time.track.logic.Dtos.DeviceDto original = null;
        if (!createMode)
        {
            // A separate DTO receives the cached device's values through UpdateFrom, and the same
            // method copies them back when the edit is refused or the update fails.
            original = new time.track.logic.Dtos.DeviceDto();
            original.UpdateFrom(device);
        }

        // From here the form overwrites the cached object field by field in edit mode, or fills
        // the new DTO in create mode. Until a restore, DeviceList already holds the edited values.
        device.Name = this.ASPxTextBoxName.Text;
        device.Location = this.ASPxTextBoxLocation.Text;
        // Text that does not parse becomes 0. For example "abc" or "" gives 0, which the Number <
        // 1 check below rejects.
        device.Number = int.TryParse(this.ASPxTextBoxNumber.Text, out int number) ? number : 0;
        // The check boxes are copied as plain bools, so an unchecked box saves false.
        device.Enable = ASPxCheckBoxEnable.Checked;
        device.IsTimeDevice = ASPxCheckBoxTimeDevice.Checked;
        device.IsAccessDevice = ASPxCheckBoxAccessDevice.Checked;
        device.IdDevicesTypeBrand = (Guid)ASPxComboBoxBrand.Value;
        device.IpAddress = this.ASPxTextBoxIP.Text;
        // Same fallback as Number: "80a" becomes 0 and is reported by the port check. No upper
        // bound is applied, so 70000 is accepted.
        device.Port = int.TryParse(this.ASPxTextBoxPort.Text, out int port) ? port : 0;
        // SerialNumber, CommunicationLogin and CommunicationPassword are stored exactly as typed.
        device.SerialNumber = this.ASPxTextBoxSerialNumber.Text;
        device.CommunicationLogin = this.ASPxTextBoxL.Text;
        device.CommunicationPassword = this.ASPxTextBoxCommunicationPassword.Text;
        device.IsAdms = this.ASPxCheckBoxADMS.Checked;
        // The checkboxes map to 1 or 0, matching the == 1 test in BindDetails.
        device.AnvizMode = this.ASPxCheckBoxClientMode.Checked ? 1 : 0;
        device.SupremaMode = this.ASPxCheckBoxServerMode.Checked ? 1 : 0;
        device.ImportFingerPrints = this.ASPxCheckBoxImportFP.Checked;
        device.ImportFaces = this.ASPxCheckBoxImportFaces.Checked;
        device.DeleteMovimentsAfterImport = this.ASPxCheckBoxDeleteMovimentsAfterImport.Checked;
        device.FleetActive = this.ASPxCheckBoxfleetActive.Checked;
        // Convert.ToInt32 turns a null spin edit value into 0. A value outside the int range
        // throws, and Page_Load does not wrap this handler.
        device.DeviceTimeZone = Convert.ToInt32(ASPxSpinEditTimezone.Value);
        // Convert.ToInt32 rounds a fractional spin value to the nearest even integer, so 1.5 and
        // 2.5 would both be stored as 2 and 3.5 as 4.
        device.ValueAddInSummerTime = Convert.ToInt32(ASPxSpinEditValueAddInSummerTime.Value);
        device.TimezonePushDevices = Convert.ToInt32(ASPxSpinEdittimezonePushDevices.Value);
        device.TimeAndAccessMovementDefinedInDevice = ASPxCheckBoxTimeAndAccessMovementDefinedInDevice.Checked;
        device.ExclusiveTaskDevice = ASPxCheckBoxExclusiveTaskDevice.Checked;
        device.FleetURL = this.ASPxTextBoxfleetURL.Text;
        device.FleetUsername = this.ASPxTextBoxfleetU.Text;
        device.FleetPassword = this.ASPxTextBoxfleetP.Text;
        device.FleetImei = this.ASPxTextBoxfleetImei.Text;
        // GetDeviceType returns idDevicesType both for the first group of models and for any model
        // it does not list. The next step replaces that default with idDevicesTypeZKiFace, so
        // those models are saved with that type.
        device.Type = GetDeviceType();

        if (device.Type == time.track.logic.Oids.idDevicesType)
        {
            device.Type = time.track.logic.Oids.idDevicesTypeZKiFace;
        }
        if (ASPxComboBoxBrand.SelectedItem != null)
        {
            device.IdDevicesTypeBrand = (Guid)ASPxComboBoxBrand.Value;
        }
        if (ASPxComboBoxModel.SelectedItem != null)
        {
            device.IdDevicesTypeModel = (Guid)ASPxComboBoxModel.Value;
        }
        //Validate port
        if (device.Port < 1)
        {
            // Restores the cached device before the alert, so a refused edit leaves DeviceList as
            // it was. In create mode there is no copy, and the new DTO is simply dropped.
            if (original != null) device.UpdateFrom(original);
            ShowAlertBox(time.track.resources.Resources.Localization.Resx.ThePortHasToBeANumber, "Warning", ""); //"the port has to be a number!"
            return;
        }
        // Example: Number "0" parses to 0 and "-3" to -3, and both stop here. The port check above
        // runs first, so a form with both values invalid reports only the port.
        if (device.Number < 1)
        {
            if (original != null) device.UpdateFrom(original);
            ShowAlertBox(time.track.resources.Resources.Localization.Resx.TheFieldTerminalNumberCantBeLessThan1, "Warning", ""); //"the Terminal number can't be less than 1!"
            return;
        }
        // After a successful insert the device is added to both DeviceList and
        // AuxiliarTables.Devices so later pages see it without a reload. Only name, IP and serial
        // are cleared, which leaves the page ready for a similar entry.
        if (createMode)
        {
            //insert on database
            if (TimeTrackLogic.Logic.Database.AddDeviceDto(device))
            {
                // The same object goes into both lists, so a later change made through either list
                // shows in the other.
                TimeTrackLogic.Logic.EmployeeDetails.DeviceList.Add(device);

                TimeTrackLogic.Logic.AuxiliarTables.Devices.Add(device);

                this.ASPxTextBoxName.Text = "";
                this.ASPxTextBoxIP.Text = "";
                this.ASPxTextBoxSerialNumber.Text = "";
                // The query string still has no idDevice, so the next save on this page builds
                // another new DTO rather than editing the one just added.
                ShowAlertBox(time.track.resources.Resources.Localization.Resx.DeviceSuccessfullyAdded, "Success", ""); //"Device successfully added!"
            }
            else
            {
                // A failed insert changes neither list.
                ShowAlertBox(time.track.resources.Resources.Localization.Resx.ErrorAddingDevice, "Error", ""); //"Error adding device"
            }
        }
        else
        {
            //update on database
            if (TimeTrackLogic.Logic.Database.UpdateDeviceDto(device))
            {
                // Keeps the AuxiliarTables copy in step with the saved device. If that list has no
                // entry with this id, nothing is updated there.
                time.track.logic.Dtos.DeviceDto auxDevice = TimeTrackLogic.Logic.AuxiliarTables.Devices.FirstOrDefault(d => d.IdDevices == device.IdDevices);
                auxDevice?.UpdateFrom(device);
                // After an edit the alert redirects to the list. A create stays on this page.
                ShowAlertBox(time.track.resources.Resources.Localization.Resx.SuccessfullyModifiedDevice, "Success", "DeviceList.aspx"); //"Successfully modified device!"
            }
            else
            {
                // original is never null here, because this branch runs only in edit mode, where
                // the copy is always made.
                device.UpdateFrom(original);
                ShowAlertBox(time.track.resources.Resources.Localization.Resx.ErrorModifiedDevice, "Error", ""); //"Error modifying device!"
            }
        }
    }
    /// <summary>
    /// Leaves without saving. Response.Redirect ends the current response, so no code after it
    /// runs.
    /// </summary>
    protected void ButtonBack_Click(object sender, EventArgs e)
    {
        Page.Response.Redirect("~/Devices/DeviceList.aspx");
    }
    /// <summary>
    /// Fills the model combo box with the models of one brand, excluding entries flagged
    /// DeviceType, and stores them in session as ModelList. Each model's ImageUrl is set on the
    /// shared DeviceTypeModels items.
    /// </summary>
    private void BindComboBoxModel(Guid IdDevicesTypeBrand)
    {
        // ToList makes a new list. The items in it are the same objects held in
        // AuxiliarTables.DeviceTypeModels.
        ModelList = TimeTrackLogic.Logic.AuxiliarTables.DeviceTypeModels.Where(x => !x.DeviceType && x.IdDevicesTypeBrand == IdDevicesTypeBrand).ToList();
        // A brand with no matching models gives an empty list, which is still stored and bound, so
        // the model box shows nothing instead of the previous brand's models.
        foreach (var model in ModelList)
        {
            // The first matching id wins, and several models share one image. A model with no
            // entry of its own falls through to the GRFF210 image at the end.
            if (model.IdDevicesTypeModel == time.track.logic.Oids.idDevicesTypeModelASFR1200)
            {
                // Each branch sets an app-relative image path under
                // ~/Content/Images/png/Devices/96x96/, keyed by the model id.
                model.ImageUrl = "~/Content/Images/png/Devices/96x96/ASFR1200.png"; // Set value ImageUrl
            }
            else if (model.IdDevicesTypeModel == time.track.logic.Oids.idDevicesTypeModelASFR1500)
            {
                model.ImageUrl = "~/Content/Images/png/Devices/96x96/ASFR1500.png";
            }
            else if (model.IdDevicesTypeModel == time.track.logic.Oids.idDevicesTypeModelASRPEH2)
            {
                model.ImageUrl = "~/Content/Images/png/Devices/96x96/ASRPEH2.png";
            }
            else if (model.IdDevicesTypeModel == time.track.logic.Oids.idDevicesTypeModelASPFFP01)
            {
                model.ImageUrl = "~/Content/Images/png/Devices/96x96/ASPFFP01.png";
            }
            else if (model.IdDevicesTypeModel == time.track.logic.Oids.idDevicesTypeModelASPFFD07)
            {
                model.ImageUrl = "~/Content/Images/png/Devices/96x96/ASPFFD07.png";
            }
            else if (model.IdDevicesTypeModel == time.track.logic.Oids.idDevicesTypeModelASFP1022)
            {
                model.ImageUrl = "~/Content/Images/png/Devices/96x96/ASFP1022.png";
            }
            else if (model.IdDevicesTypeModel == time.track.logic.Oids.idDevicesTypeModelASMA300)
            {
                model.ImageUrl = "~/Content/Images/png/Devices/96x96/ASMA300.png";
            }
            else if (model.IdDevicesTypeModel == time.track.logic.Oids.idDevicesTypeModelASMA500)
            {
                model.ImageUrl = "~/Content/Images/png/Devices/96x96/ASMA500.png";
            }
            else if (model.IdDevicesTypeModel == time.track.logic.Oids.idDevicesTypeModelASF09)
            {
                model.ImageUrl = "~/Content/Images/png/Devices/96x96/ASF09.png";
            }
            else if (model.IdDevicesTypeModel == time.track.logic.Oids.idDevicesTypeModelASTF1700)
            {
                model.ImageUrl = "~/Content/Images/png/Devices/96x96/ASTF1700.png";
            }
            else if (model.IdDevicesTypeModel == time.track.logic.Oids.idDevicesTypeModelAS160)
            {
                model.ImageUrl = "~/Content/Images/png/Devices/96x96/AS160.png";
            }
            else if (model.IdDevicesTypeModel == time.track.logic.Oids.idDevicesTypeModelAS260)
            {
                model.ImageUrl = "~/Content/Images/png/Devices/96x96/AS260.png";
            }
            else if (model.IdDevicesTypeModel == time.track.logic.Oids.idDevicesTypeModelAS460)
            {
                model.ImageUrl = "~/Content/Images/png/Devices/96x96/AS460.png";
            }
            else if (model.IdDevicesTypeModel == time.track.logic.Oids.idDevicesTypeModelASC31)
            {
                model.ImageUrl = "~/Content/Images/png/Devices/96x96/ASC31.png";
            }
            else if (model.IdDevicesTypeModel == time.track.logic.Oids.idDevicesTypeModelASC32)
            {
                model.ImageUrl = "~/Content/Images/png/Devices/96x96/ASC32.png";
            }
            else if (model.IdDevicesTypeModel == time.track.logic.Oids.idDevicesTypeModelASC33)
            {
                model.ImageUrl = "~/Content/Images/png/Devices/96x96/ASC33.png";
            }
            else if (model.IdDevicesTypeModel == time.track.logic.Oids.idDevicesTypeModelASMB700)
            {
                model.ImageUrl = "~/Content/Images/png/Devices/96x96/ASMB700.png";
            }
            else if (model.IdDevicesTypeModel == time.track.logic.Oids.idDevicesTypeModelASMB800)
            {
                model.ImageUrl = "~/Content/Images/png/Devices/96x96/ASMB800.png";
            }
            else if (model.IdDevicesTypeModel == time.track.logic.Oids.idDevicesTypeModelASTRULA06)
            {
                model.ImageUrl = "~/Content/Images/png/Devices/96x96/ASTRULA06.png";
            }
            else if (model.IdDevicesTypeModel == time.track.logic.Oids.idDevicesTypeModelASTRULA12)
            {
                model.ImageUrl = "~/Content/Images/png/Devices/96x96/ASTRULA12.png";
            }
            else if (model.IdDevicesTypeModel == time.track.logic.Oids.idDevicesTypeModelASTLULA03)
            {
                model.ImageUrl = "~/Content/Images/png/Devices/96x96/ASTLULA03.png";
            }
            else if (model.IdDevicesTypeModel == time.track.logic.Oids.idDevicesTypeModelACCR10E)
            {
                model.ImageUrl = "~/Content/Images/png/Devices/96x96/ACCR10E.png";
            }
            else if (model.IdDevicesTypeModel == time.track.logic.Oids.idDevicesTypeModelACCR10M)
            {
                model.ImageUrl = "~/Content/Images/png/Devices/96x96/ACCR10M.png";
            }
            else if (model.IdDevicesTypeModel == time.track.logic.Oids.idDevicesTypeModelACCR10MW)
            {
                model.ImageUrl = "~/Content/Images/png/Devices/96x96/ACCR10MW.png";
            }
            else if (model.IdDevicesTypeModel == time.track.logic.Oids.idDevicesTypeModelAC9500)
            {
                model.ImageUrl = "~/Content/Images/png/Devices/96x96/AC9500.png";
            }
            else if (model.IdDevicesTypeModel == time.track.logic.Oids.idDevicesTypeModelAC4500)
            {
                model.ImageUrl = "~/Content/Images/png/Devices/96x96/AC4500.png";
            }
            else if (model.IdDevicesTypeModel == time.track.logic.Oids.idDevicesTypeModelACS20R)
            {
                model.ImageUrl = "~/Content/Images/png/Devices/96x96/ACS20R.png";
            }
            else if (model.IdDevicesTypeModel == time.track.logic.Oids.idDevicesTypeModelASTDFP05)
            {
                model.ImageUrl = "~/Content/Images/png/Devices/96x96/ASTDFP05.png";
            }
            else if (model.IdDevicesTypeModel == time.track.logic.Oids.idDevicesTypeModelGRSC403)
            {
                model.ImageUrl = "~/Content/Images/png/Devices/96x96/GRSC403.png";
            }
            else if (model.IdDevicesTypeModel == time.track.logic.Oids.idDevicesTypeModelGRBCFP160)
            {
                model.ImageUrl = "~/Content/Images/png/Devices/96x96/GRBCFP160.png";
            }
            else if (model.IdDevicesTypeModel == time.track.logic.Oids.idDevicesTypeModelGRA300)
            {
                model.ImageUrl = "~/Content/Images/png/Devices/96x96/GRA300.png";
            }
            else if (model.IdDevicesTypeModel == time.track.logic.Oids.idDevicesTypeModelGRIN01)
            {
                model.ImageUrl = "~/Content/Images/png/Devices/96x96/GRIN01.png";
            }
            else if (model.IdDevicesTypeModel == time.track.logic.Oids.idDevicesTypeModelGRF101)
            {
                model.ImageUrl = "~/Content/Images/png/Devices/96x96/GRF101.png";
            }
            else if (model.IdDevicesTypeModel == time.track.logic.Oids.idDevicesTypeModelGRFA1)
            {
                model.ImageUrl = "~/Content/Images/png/Devices/96x96/GRFA1.png";
            }
            else if (model.IdDevicesTypeModel == time.track.logic.Oids.idDevicesTypeModelGRFF202)
            {
                model.ImageUrl = "~/Content/Images/png/Devices/96x96/GRFF202.png";
            }
            else if (model.IdDevicesTypeModel == time.track.logic.Oids.idDevicesTypeModelGRZS922)
            {
                model.ImageUrl = "~/Content/Images/png/Devices/96x96/GRZS922.png";
            }
            else if (model.IdDevicesTypeModel == time.track.logic.Oids.idDevicesTypeModelGRS080C)
            {
                model.ImageUrl = "~/Content/Images/png/Devices/96x96/GRS080C.png";
            }
            else if (model.IdDevicesTypeModel == time.track.logic.Oids.idDevicesTypeModelGRA300W)
            {
                model.ImageUrl = "~/Content/Images/png/Devices/96x96/GRA300W.png";
            }
            else if (model.IdDevicesTypeModel == time.track.logic.Oids.idDevicesTypeModelGRA350)
            {
                model.ImageUrl = "~/Content/Images/png/Devices/96x96/GRA350.png";
            }
            else if (model.IdDevicesTypeModel == time.track.logic.Oids.idDevicesTypeModelGRD200)
            {
                model.ImageUrl = "~/Content/Images/png/Devices/96x96/GRD200.png";
            }
            else if (model.IdDevicesTypeModel == time.track.logic.Oids.idDevicesTypeModelGRWP01)
            {
                model.ImageUrl = "~/Content/Images/png/Devices/96x96/GRWP01.png";
            }
            else if (model.IdDevicesTypeModel == time.track.logic.Oids.idDevicesTypeModelGRBL00)
            {
                model.ImageUrl = "~/Content/Images/png/Devices/96x96/GRBL00.png";
            }
            else if (model.IdDevicesTypeModel == time.track.logic.Oids.idDevicesTypeModelGRBLN2)
            {
                model.ImageUrl = "~/Content/Images/png/Devices/96x96/GRBLN2.png";
            }
            else if (model.IdDevicesTypeModel == time.track.logic.Oids.idDevicesTypeModelGRBT00)
            {
                model.ImageUrl = "~/Content/Images/png/Devices/96x96/GRBT00.png";
            }
            else if (model.IdDevicesTypeModel == time.track.logic.Oids.idDevicesTypeModelGRBTA2)
            {
                model.ImageUrl = "~/Content/Images/png/Devices/96x96/GRBTA2.png";
            }
            else if (model.IdDevicesTypeModel == time.track.logic.Oids.idDevicesTypeModelGRBT02)
            {
                model.ImageUrl = "~/Content/Images/png/Devices/96x96/GRBT02.png";
            }
            else if (model.IdDevicesTypeModel == time.track.logic.Oids.idDevicesTypeModelGRBTL2)
            {
                model.ImageUrl = "~/Content/Images/png/Devices/96x96/GRBTL2.png";
            }
            else if (model.IdDevicesTypeModel == time.track.logic.Oids.idDevicesTypeModelGBBEP0)
            {
                model.ImageUrl = "~/Content/Images/png/Devices/96x96/GBBEP0.png";
            }
            else if (model.IdDevicesTypeModel == time.track.logic.Oids.idDevicesTypeModelGBBEW0)
            {
                model.ImageUrl = "~/Content/Images/png/Devices/96x96/GBBEW0.png";
            }
            else if (model.IdDevicesTypeModel == time.track.logic.Oids.idDevicesTypeModelGBBEW2)
            {
                model.ImageUrl = "~/Content/Images/png/Devices/96x96/GBBEW2.png";
            }
            else if (model.IdDevicesTypeModel == time.track.logic.Oids.idDevicesTypeModelGBBEP2)
            {
                model.ImageUrl = "~/Content/Images/png/Devices/96x96/GBBEP2.png";
            }
            else if (model.IdDevicesTypeModel == time.track.logic.Oids.idDevicesTypeModelGBBER2)
            {
                model.ImageUrl = "~/Content/Images/png/Devices/96x96/GBBER2.png";
            }
            else if (model.IdDevicesTypeModel == time.track.logic.Oids.idDevicesTypeModelGRXP00)
            {
                model.ImageUrl = "~/Content/Images/png/Devices/96x96/GRXP00.png";
            }
            else if (model.IdDevicesTypeModel == time.track.logic.Oids.idDevicesTypeModelGRXP02)
            {
                model.ImageUrl = "~/Content/Images/png/Devices/96x96/GRXP02.png";
            }
            else if (model.IdDevicesTypeModel == time.track.logic.Oids.idDevicesTypeModelGRXPS2)
            {
                model.ImageUrl = "~/Content/Images/png/Devices/96x96/GRXPS2.png";
            }
            else if (model.IdDevicesTypeModel == time.track.logic.Oids.idDevicesTypeModelGRXPD2)
            {
                model.ImageUrl = "~/Content/Images/png/Devices/96x96/GRXPD2.png";
            }
            else if (model.IdDevicesTypeModel == time.track.logic.Oids.idDevicesTypeModelGRFS00)
            {
                model.ImageUrl = "~/Content/Images/png/Devices/96x96/GRFS00.png";
            }
            else if (model.IdDevicesTypeModel == time.track.logic.Oids.idDevicesTypeModelGRFS02)
            {
                model.ImageUrl = "~/Content/Images/png/Devices/96x96/GRFS02.png";
            }
            else if (model.IdDevicesTypeModel == time.track.logic.Oids.idDevicesTypeModelGRFL00)
            {
                model.ImageUrl = "~/Content/Images/png/Devices/96x96/GRFL00.png";
            }
            else if (model.IdDevicesTypeModel == time.track.logic.Oids.idDevicesTypeModelGRBM00)
            {
                model.ImageUrl = "~/Content/Images/png/Devices/96x96/GRBM00.png";
            }
            else if (model.IdDevicesTypeModel == time.track.logic.Oids.idDevicesTypeModelGRBMP2)
            {
                model.ImageUrl = "~/Content/Images/png/Devices/96x96/GRBMP2.png";
            }
            else if (model.IdDevicesTypeModel == time.track.logic.Oids.idDevicesTypeModelGRAC500)
            {
                model.ImageUrl = "~/Content/Images/png/Devices/96x96/GRAC500.png";
            }
            else if (model.IdDevicesTypeModel == time.track.logic.Oids.idDevicesTypeModelGRAC510)
            {
                model.ImageUrl = "~/Content/Images/png/Devices/96x96/GRAC510.png";
            }
            else if (model.IdDevicesTypeModel == time.track.logic.Oids.idDevicesTypeModelGRAC200)
            {
                model.ImageUrl = "~/Content/Images/png/Devices/96x96/GRAC200.png";
            }
            else if (model.IdDevicesTypeModel == time.track.logic.Oids.idDevicesTypeModelGRAC210)
            {
                model.ImageUrl = "~/Content/Images/png/Devices/96x96/GRAC210.png";
            }
            else if (model.IdDevicesTypeModel == time.track.logic.Oids.idDevicesTypeModelGRAC220)
            {
                model.ImageUrl = "~/Content/Images/png/Devices/96x96/GRAC220.png";
            }
            else if (model.IdDevicesTypeModel == time.track.logic.Oids.idDevicesTypeModelGRFOH02)
            {
                model.ImageUrl = "~/Content/Images/png/Devices/96x96/GRFOH02.png";
            }
            else if (model.IdDevicesTypeModel == time.track.logic.Oids.idDevicesTypeModelACPB02)
            {
                model.ImageUrl = "~/Content/Images/png/Devices/96x96/ACPB02.png";
            }
            else if (model.IdDevicesTypeModel == time.track.logic.Oids.idDevicesTypeModelASTLPR01)
            {
                model.ImageUrl = "~/Content/Images/png/Devices/96x96/ASTLPR01.png";
            }
            else if (model.IdDevicesTypeModel == time.track.logic.Oids.idDevicesTypeModelASTLPR02)
            {
                model.ImageUrl = "~/Content/Images/png/Devices/96x96/ASTLPR02.png";
            }
            else if (model.IdDevicesTypeModel == time.track.logic.Oids.idDevicesTypeModelASTLPR03)
            {
                model.ImageUrl = "~/Content/Images/png/Devices/96x96/ASTLPR03.png";
            }
            else if (model.IdDevicesTypeModel == time.track.logic.Oids.idDevicesTypeModelASTPCC01)
            {
                model.ImageUrl = "~/Content/Images/png/Devices/96x96/ASTPCC01.png";
            }
            else if (model.IdDevicesTypeModel == time.track.logic.Oids.idDevicesTypeModelASTPCC02)
            {
                model.ImageUrl = "~/Content/Images/png/Devices/96x96/ASTPCC02.png";
            }
            else if (model.IdDevicesTypeModel == time.track.logic.Oids.idDevicesTypeModelGRATRBC)
            {
                model.ImageUrl = "~/Content/Images/png/Devices/96x96/GRATRBC.png";
            }
            else if (model.IdDevicesTypeModel == time.track.logic.Oids.idDevicesTypeModelACAR014)
            {
                model.ImageUrl = "~/Content/Images/png/Devices/96x96/ACAR014.png";
            }
            else if (model.IdDevicesTypeModel == time.track.logic.Oids.idDevicesTypeModelNG)
            {
                // The NG model shares the ACAR014 image with the ACAR014 model.
                model.ImageUrl = "~/Content/Images/png/Devices/96x96/ACAR014.png";
            }
            else if (model.IdDevicesTypeModel == time.track.logic.Oids.idDevicesTypeModelT58)
            {
                model.ImageUrl = "~/Content/Images/png/Devices/96x96/T58.png";
            }
            else if (model.IdDevicesTypeModel == time.track.logic.Oids.idDevicesTypeModelGRBC200)
            {
                model.ImageUrl = "~/Content/Images/png/Devices/96x96/GRBC200.png";
            }
            else if (model.IdDevicesTypeModel == time.track.logic.Oids.idDevicesTypeModelGRF800)
            {
                model.ImageUrl = "~/Content/Images/png/Devices/96x96/GRF800.png";
            }
            else if (model.IdDevicesTypeModel == time.track.logic.Oids.idDevicesTypeModelGRFF210)
            {
                model.ImageUrl = "~/Content/Images/png/Devices/96x96/GRFF210.png";
            }
            else if (model.IdDevicesTypeModel == time.track.logic.Oids.idDevicesTypeModelGRK0100)
            {
                model.ImageUrl = "~/Content/Images/png/Devices/96x96/GRK0100.png";
            }
            else if (model.IdDevicesTypeModel == time.track.logic.Oids.idDevicesTypeModelGRBC100)
            {
                model.ImageUrl = "~/Content/Images/png/Devices/96x96/GRBC100.png";
            }
            else if (model.IdDevicesTypeModel == time.track.logic.Oids.idDevicesTypeModelGRFT100)
            {
                model.ImageUrl = "~/Content/Images/png/Devices/96x96/GRFT100.png";
            }
            else if (model.IdDevicesTypeModel == time.track.logic.Oids.idDevicesTypeModelQMPP102 ||
                    model.IdDevicesTypeModel == time.track.logic.Oids.idDevicesTypeModelQMPP103)
            {
                // QMPP102 and QMPP103 both use the QMPP102 image.
                model.ImageUrl = "~/Content/Images/png/Devices/96x96/QMPP102.png";
            }
            else if (model.IdDevicesTypeModel == time.track.logic.Oids.idDevicesTypeModelNG)
            {
                model.ImageUrl = "~/Content/Images/png/Devices/96x96/ACAR014.png";
            }
            else if (model.IdDevicesTypeModel == time.track.logic.Oids.idDevicesTypeModelPCBoxTV)
            {
                // The PCBoxTV model uses the QMPTV1 image.
                model.ImageUrl = "~/Content/Images/png/Devices/96x96/QMPTV1.png";
            }
            else if (model.IdDevicesTypeModel == time.track.logic.Oids.idDevicesTypeModelSpeedFaceRFID)
            {
                // The SpeedFaceRFID model uses the ASPFFP02 image.
                model.ImageUrl = "~/Content/Images/png/Devices/96x96/ASPFFP02.png";
            }
            else if (model.IdDevicesTypeModel == time.track.logic.Oids.idDevicesTypeModelMobile)
            {
                model.ImageUrl = "~/Content/Images/png/Devices/96x96/mobile.png";
            }
            else if (model.IdDevicesTypeModel == time.track.logic.Oids.idDevicesTypeModelGRF220)
            {
                model.ImageUrl = "~/Content/Images/png/Devices/96x96/GRF220.png";
            }
            else if (model.IdDevicesTypeModel == time.track.logic.Oids.idDevicesTypeModelASPPFXPRO)
            {
                model.ImageUrl = "~/Content/Images/png/Devices/96x96/ASPPFXPRO.png";
            }
            else if (model.IdDevicesTypeModel == time.track.logic.Oids.idDevicesTypeModelEFace10)
            {
                // The EFace10 model uses the GREF10WE image.
                model.ImageUrl = "~/Content/Images/png/Devices/96x96/GREF10WE.png";
            }
            else if (model.IdDevicesTypeModel == time.track.logic.Oids.idDevicesTypeModelTimmyteco)
            {
                // The Timmyteco model shares the ASPPFXPRO image with the ASPPFXPRO model.
                model.ImageUrl = "~/Content/Images/png/Devices/96x96/ASPPFXPRO.png";
            }
            else
            {
                model.ImageUrl = "~/Content/Images/png/Devices/96x96/GRFF210.png";
            }
        }
        // Model items show Name, carry the IdDevicesTypeModel Guid as value, and take their icon
        // from the ImageUrl set in the loop.
        ASPxComboBoxModel.ValueField = "IdDevicesTypeModel";
        ASPxComboBoxModel.ImageUrlField = "ImageUrl";
        ASPxComboBoxModel.TextField = "Name";
        // Makes Value a Guid for the (Guid) cast in ButtonAdd_Click.
        ASPxComboBoxModel.ValueType = typeof(Guid);
        // Binding from ModelList gives the same items that Page_Load rebinds on later requests, so
        // SelectedItem resolves the same way after a postback.
        ASPxComboBoxModel.DataSource = ModelList;
        ASPxComboBoxModel.DataBind();

    }
    #endregion

    /// <summary>
    /// When a brand is chosen, the model list is rebuilt. When the brand is cleared, the session
    /// list and the combo box are emptied so that no stale models stay selectable.
    /// </summary>
    protected void ASPxComboBoxBrand_ValueChanged(object sender, EventArgs e)
    {
        // The null-conditional operator sends both a cleared selection, where SelectedItem is
        // null, and an item with a null value to the else branch.
        if (ASPxComboBoxBrand.SelectedItem?.Value != null)
        {
            // The value is round-tripped through ToString so that Guid.Parse accepts it whatever
            // type the item value holds.
            BindComboBoxModel(Guid.Parse(ASPxComboBoxBrand.SelectedItem.Value.ToString()));
        }
        else
        {
            ModelList = null;
            // Binding a null source leaves the model box with no items, so no model can be
            // selected and a save stops at the model check.
            ASPxComboBoxModel.DataSource = null;
            ASPxComboBoxModel.DataBind();
        }
    }
    /// <summary>
    /// Maps the selected model to a terminal type. The branches are tested top to bottom and the
    /// first match decides, so a model listed in two branches gets the earlier type. Models not
    /// listed keep the idDevicesType default.
    /// </summary>
    protected Guid GetDeviceType()
    {
        // Starts at the default, so an unlisted model, or a selected item whose Value is null,
        // returns idDevicesType.
        Guid res = time.track.logic.Oids.idDevicesType;
        // SelectedItem is not null-checked. Callers must ensure a model is selected, as
        // ButtonAdd_Click does before calling this.
        if (ASPxComboBoxModel.SelectedItem.Value != null)
        {
            // Guid.Parse works on the value's text form and throws FormatException if that text is
            // not a Guid.
            Guid modelType = Guid.Parse(ASPxComboBoxModel.SelectedItem.Value.ToString());
            // Models in this group deliberately resolve to the default idDevicesType.
            // ButtonAdd_Click later replaces it with idDevicesTypeZKiFace.
            if (modelType == time.track.logic.Oids.idDevicesTypeModelASFR1200 || modelType == time.track.logic.Oids.idDevicesTypeModelASFR1500
                || modelType == time.track.logic.Oids.idDevicesTypeModelASRPEH2 || modelType == time.track.logic.Oids.idDevicesTypeModelASTLULA03
                || modelType == time.track.logic.Oids.idDevicesTypeModelACCR10E || modelType == time.track.logic.Oids.idDevicesTypeModelACCR10M
                || modelType == time.track.logic.Oids.idDevicesTypeModelACCR10MW || modelType == time.track.logic.Oids.idDevicesTypeModelAC9500
                || modelType == time.track.logic.Oids.idDevicesTypeModelAC4500 || modelType == time.track.logic.Oids.idDevicesTypeModelACS20R
                || modelType == time.track.logic.Oids.idDevicesTypeModelGRFOH02 || modelType == time.track.logic.Oids.idDevicesTypeModelACS20R
                || modelType == time.track.logic.Oids.idDevicesTypeModelACS20R)
            {
                res = time.track.logic.Oids.idDevicesType;
            }
            else if (modelType == time.track.logic.Oids.idDevicesTypeModelASMA300
                || modelType == time.track.logic.Oids.idDevicesTypeModelASTF1700)
            {
                // Example: choosing ASMA300 returns idDevicesTypeZKBioRFID, which ButtonAdd_Click
                // stores unchanged because it replaces only the idDevicesType default.
                res = time.track.logic.Oids.idDevicesTypeZKBioRFID;
            }
            else if (modelType == time.track.logic.Oids.idDevicesTypeModelGRSC403)
            {
                res = time.track.logic.Oids.idDevicesTypeZKRFID;
            }
            else if (modelType == time.track.logic.Oids.idDevicesTypeModelASFP1022
                || modelType == time.track.logic.Oids.idDevicesTypeModelASF09
                || modelType == time.track.logic.Oids.idDevicesTypeModelGRBCFP160
                || modelType == time.track.logic.Oids.idDevicesTypeModelGRIN01
                || modelType == time.track.logic.Oids.idDevicesTypeModelGRZS922
                || modelType == time.track.logic.Oids.idDevicesTypeModelGRS080C
                || modelType == time.track.logic.Oids.idDevicesTypeModelGRBC200
                || modelType == time.track.logic.Oids.idDevicesTypeModelGRF800
                || modelType == time.track.logic.Oids.idDevicesTypeModelGRK0100
                || modelType == time.track.logic.Oids.idDevicesTypeModelGRBC100
                || modelType == time.track.logic.Oids.idDevicesTypeModelGRF220)
            {
                // These eleven models all return idDevicesTypeZKiClock.
                res = time.track.logic.Oids.idDevicesTypeZKiClock;
            }
            else if (modelType == time.track.logic.Oids.idDevicesTypeModelASMB700
                || modelType == time.track.logic.Oids.idDevicesTypeModelASMB800
                || modelType == time.track.logic.Oids.idDevicesTypeModelGRA300
                || modelType == time.track.logic.Oids.idDevicesTypeModelGRFA1
                || modelType == time.track.logic.Oids.idDevicesTypeModelGRFF202
                || modelType == time.track.logic.Oids.idDevicesTypeModelGRFF210
                || modelType == time.track.logic.Oids.idDevicesTypeModelASPFFP01
                || modelType == time.track.logic.Oids.idDevicesTypeModelSpeedFaceRFID
                || modelType == time.track.logic.Oids.idDevicesTypeModelASPPFXPRO
                || modelType == time.track.logic.Oids.idDevicesTypeModelEFace10)
            {
                // This is the same value ButtonAdd_Click puts in place of the default, so these
                // models, the first group and every unlisted model all end up stored with the
                // ZKiFace type.
                res = time.track.logic.Oids.idDevicesTypeZKiFace;
            }
            else if (modelType == time.track.logic.Oids.idDevicesTypeModelASMA500
                || modelType == time.track.logic.Oids.idDevicesTypeModelAS160
                || modelType == time.track.logic.Oids.idDevicesTypeModelAS260
                || modelType == time.track.logic.Oids.idDevicesTypeModelAS460)
            {
                res = time.track.logic.Oids.idDevicesTypeZKInbio;
            }
            else if (modelType == time.track.logic.Oids.idDevicesTypeModelASC31
                || modelType == time.track.logic.Oids.idDevicesTypeModelASC32
                || modelType == time.track.logic.Oids.idDevicesTypeModelASC33)
            {
                res = time.track.logic.Oids.idDevicesTypeZKC3;
            }
            else if (modelType == time.track.logic.Oids.idDevicesTypeModelASTRULA06
                || modelType == time.track.logic.Oids.idDevicesTypeModelASTRULA12)
            {
                res = time.track.logic.Oids.idDevicesTypeUHF;
            }
            else if (modelType == time.track.logic.Oids.idDevicesTypeModelASFR1200
                || modelType == time.track.logic.Oids.idDevicesTypeModelASPFFD07
                || modelType == time.track.logic.Oids.idDevicesTypeModelASTDFP05)
            {
                res = time.track.logic.Oids.idDevicesTypeZkUniversal;
            }
            else if (modelType == time.track.logic.Oids.idDevicesTypeModelGRA300W
                || modelType == time.track.logic.Oids.idDevicesTypeModelGRA350
                || modelType == time.track.logic.Oids.idDevicesTypeModelGRD200
                || modelType == time.track.logic.Oids.idDevicesTypeModelGRWP01)
            {
                // Only GRA300W is matched here. GRA300, without the W, is caught in the ZKiFace
                // branch above.
                res = time.track.logic.Oids.idDevicesTypeAnviz;
            }
            else if (modelType == time.track.logic.Oids.idDevicesTypeModelGRBL00)
            {
                res = time.track.logic.Oids.idDevicesTypeSupremaBiolite;
            }
            else if (modelType == time.track.logic.Oids.idDevicesTypeModelGRBT00)
            {
                res = time.track.logic.Oids.idDevicesTypeSupremaBiostation;
            }
            else if (modelType == time.track.logic.Oids.idDevicesTypeModelGBBEP0)
            {
                res = time.track.logic.Oids.idDevicesTypeSupremaBioEntry;
            }
            else if (modelType == time.track.logic.Oids.idDevicesTypeModelGBBEW0)
            {
                res = time.track.logic.Oids.idDevicesTypeSupremaBioEntryW;
            }
            else if (modelType == time.track.logic.Oids.idDevicesTypeModelGRBT02)
            {
                res = time.track.logic.Oids.idDevicesTypeSupremaBiostation2;
            }
            else if (modelType == time.track.logic.Oids.idDevicesTypeModelGRFS00)
            {
                res = time.track.logic.Oids.idDevicesTypeSupremaFacestation;
            }
            else if (modelType == time.track.logic.Oids.idDevicesTypeModelGRXP00)
            {
                res = time.track.logic.Oids.idDevicesTypeSupremaXPass;
            }
            else if (modelType == time.track.logic.Oids.idDevicesTypeModelGRBLN2 ||
                modelType == time.track.logic.Oids.idDevicesTypeModelGRBTA2 ||
                modelType == time.track.logic.Oids.idDevicesTypeModelGRBTL2 ||
                modelType == time.track.logic.Oids.idDevicesTypeModelGBBEW2 ||
                modelType == time.track.logic.Oids.idDevicesTypeModelGBBEP2 ||
                modelType == time.track.logic.Oids.idDevicesTypeModelGBBER2 ||
                modelType == time.track.logic.Oids.idDevicesTypeModelGRXP02 ||
                modelType == time.track.logic.Oids.idDevicesTypeModelGRXPS2 ||
                modelType == time.track.logic.Oids.idDevicesTypeModelGRXPD2 ||
                modelType == time.track.logic.Oids.idDevicesTypeModelGRFS02 ||
                modelType == time.track.logic.Oids.idDevicesTypeModelGRFL00)
            {
                // Eleven models map to idDevicesTypeSuprema2, while GRBL00, GRBT00, GRBT02,
                // GBBEP0, GBBEW0, GRFS00 and GRXP00 each get a type of their own in the branches
                // above.
                res = time.track.logic.Oids.idDevicesTypeSuprema2;
            }
            else if (modelType == time.track.logic.Oids.idDevicesTypeModelGRAC500 ||
                modelType == time.track.logic.Oids.idDevicesTypeModelGRAC510 ||
                modelType == time.track.logic.Oids.idDevicesTypeModelGRAC200 ||
                modelType == time.track.logic.Oids.idDevicesTypeModelGRAC210 ||
                modelType == time.track.logic.Oids.idDevicesTypeModelGRAC220)
            {
                res = time.track.logic.Oids.idDevicesTypeVirdi;
            }
            else if (modelType == time.track.logic.Oids.idDevicesTypeModelACPB02)
            {
                res = time.track.logic.Oids.idDevicesTypeKimaldi;
            }
            else if (modelType == time.track.logic.Oids.idDevicesTypeModelASTLPR01 ||
                modelType == time.track.logic.Oids.idDevicesTypeModelASTLPR02 ||
                modelType == time.track.logic.Oids.idDevicesTypeModelASTLPR03)
            {
                res = time.track.logic.Oids.idDevicesTypeLPR;
            }
            else if (modelType == time.track.logic.Oids.idDevicesTypeModelASTPCC01 ||
                modelType == time.track.logic.Oids.idDevicesTypeModelASTPCC02)
            {
                res = time.track.logic.Oids.idDevicesTypeCountPeople;
            }
            else if (modelType == time.track.logic.Oids.idDevicesTypeModelGRATRBC)
            {
                res = time.track.logic.Oids.idDevicesTypeTaskDevice;
            }
            else if (modelType == time.track.logic.Oids.idDevicesTypeModelACAR014)
            {
                // ACAR014 returns idDevicesTypeKMTronic, while NG, which shares its image, returns
                // idDevicesTypeNG.
                res = time.track.logic.Oids.idDevicesTypeKMTronic;
            }
            else if (modelType == time.track.logic.Oids.idDevicesTypeModelT58)
            {
                res = time.track.logic.Oids.idDevicesTypeT58;
            }
            else if (modelType == time.track.logic.Oids.idDevicesTypeModelGRFT100)
            {
                res = time.track.logic.Oids.idDevicesTypeZKPatrol;
            }
            else if (modelType == time.track.logic.Oids.idDevicesTypeModelQMPP102 ||
                modelType == time.track.logic.Oids.idDevicesTypeModelQMPP103)
            {
                // Both QMPP models give the same LED panel type, just as they share one image.
                res = time.track.logic.Oids.idDevicesTypeLedPanel;
            }
            else if (modelType == time.track.logic.Oids.idDevicesTypeModelNG)
            {
                res = time.track.logic.Oids.idDevicesTypeNG;
            }
            else if (modelType == time.track.logic.Oids.idDevicesTypeModelPCBoxTV)
            {
                res = time.track.logic.Oids.idDevicesTypePCboxTV;
            }
            else if (modelType == time.track.logic.Oids.idDevicesTypeModelMobile)
            {
                res = time.track.logic.Oids.idDevicesTypeMobile;
            }
            else if (modelType == time.track.logic.Oids.idDevicesTypeModelTimmyteco)
            {
                res = time.track.logic.Oids.idDevicesTypeTimmyteco;
            }
        }
        // In this class the result is used only for DeviceDto.Type. The selected model's own Guid
        // is stored separately as IdDevicesTypeModel.
        return res;
    }

    /// <summary>
    /// Switching ADMS overwrites whatever port was typed. Checked gives 8085 and unchecked gives
    /// 4370.
    /// </summary>
    protected void ASPxCheckBoxADMS_CheckedChanged(object sender, EventArgs e)
    {
        // Example: with "5000" typed in the port, checking ADMS replaces it with "8085", and
        // unchecking then gives "4370", not "5000". IsAdms itself changes only when the form is
        // saved.
        if (ASPxCheckBoxADMS.Checked)
        {
            this.ASPxTextBoxPort.Text = "8085";
        }
        else
        {
            this.ASPxTextBoxPort.Text = "4370";
        }
    }
}
