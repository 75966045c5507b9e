/*
 * Backs a detail form that creates or edits one machine record, chosen by the idMachines
 * query-string value, where "-1" means a new record. Page_Load checks the task-management licence,
 * reads the id and sets localized captions. On the first request only, it resets the icon state
 * and fills the form from the stored row through BindDetails. The upload and delete handlers
 * change the icon name, bytes and URL, which ButtonAdd_Click later passes to AddOrUpdateMachines
 * with the field values. On save, codes are checked for duplicates, and the result is audited in
 * four languages against the row BindDetails loaded into dtTask.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using DevExpress.Web;
using time.track.logic;
using time.track.resources;
using Resources = time.track.resources.Resources;
public partial class TaskManagement_MachinesDetails : BasePageExtended
{
    /// <summary>
    /// Holds the id of the machine being edited, as text. The value "-1" marks a new machine and
    /// decides both the duplicate-code filter and whether saving writes an update audit or a
    /// creation audit.
    /// </summary>
    public string idMachines = "-1";
    /// <summary>
    /// Runs on every request, including postbacks and callbacks, so the id and the captions are
    /// rebuilt each time, while form values are loaded only once.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            // The null-conditional chain yields null instead of throwing when TimeTrackLogic or
            // its licence is absent, and the nullable result goes as-is to the access check.
            bool? taskManagement = TimeTrackLogic?.fLicence?.ModuleTaskManagement;

            // Stops all further page setup when access is refused.
            if (!ValidateUserAccess(null, taskManagement)) return;
            try
            {
                // A missing parameter keeps the default "-1", so the page opens as an empty form
                // for a new machine.
                if (Request.QueryString["idMachines"] != null)
                {
                    this.idMachines = Request.QueryString["idMachines"].ToString();
                }
            }
            catch (Exception ex)
            {
                time.track.utils.Shared.Log.Error("Error getting idMachines to add data to form: ", ex);
                this.idMachines = "-1";
            }
            loadLanguageResources();
            // Icon state is cleared and the form is filled only on the initial request. Later
            // callbacks, such as the file upload, and postbacks, such as Save, keep what the user
            // uploaded or deleted and the values typed into the controls.
            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("Machines","");
                iconFileName = "";
                iconFileBytes = null;
                iconPath = "";
                // Nothing is loaded for a new machine, which leaves the controls empty.
                if (this.idMachines != "-1")
                {
                    BindDetails(this.idMachines);
                }
            }
        }
        catch (Exception ex)
        {
            time.track.utils.Shared.Log.Error(ex.Message,ex);
        }
    }
    /// <summary>
    /// Reads the machine row into dtTask, which ButtonAdd_Click later uses as the old values for
    /// the change audit, and copies each column into its control. When the row has both an icon
    /// name and icon bytes, it writes a scaled copy of the icon into IconsPath and points the
    /// preview image at it. An empty result leaves the form untouched.
    /// </summary>
    private void BindDetails(string idMachines)
    {
        dtTask = TimeTrackLogic.Logic.DbMethods.getMachineById(idMachines);
        if (dtTask != null && dtTask.Rows.Count > 0)
        {
            ASPxTextBoxCode.Text=dtTask.Rows[0]["code"].ToString();
            ASPxTextBoxName.Text = dtTask.Rows[0]["name"].ToString();
            ASPxTextBoxNameDevice.Text = dtTask.Rows[0]["nameDevice"].ToString();
            ASPxSpinEditPrice.Value=Convert.ToInt32(dtTask.Rows[0]["price"]);
            ASPxCheckBoxActive.Checked = Convert.ToBoolean(dtTask.Rows[0]["active"]);
            ASPxCheckBoxCanWorkWithoutEmployee.Checked = Convert.ToBoolean(dtTask.Rows[0]["canWorkWithoutEmployee"]);
            ASPxTextBoxCard.Text = dtTask.Rows[0]["card"].ToString();
            ASPxTextBoxSerialNumber.Text = dtTask.Rows[0]["serialNumber"].ToString();
            // Falls back to the name, cut to 24 characters, when no abbreviation is stored. A
            // 30-character name gives its first 24 characters; a 10-character name is copied
            // whole.
            if (ASPxTextBoxNameDevice.Text == "")
            {
                ASPxTextBoxNameDevice.Text = this.ASPxTextBoxName.Text.Length > 24 ? this.ASPxTextBoxName.Text.Substring(0, 24) : this.ASPxTextBoxName.Text;
            }
            this.iconFileName = dtTask.Rows[0]["iconName"].ToString();
            // A database null becomes a null array, which skips the icon preview below.
            this.iconFileBytes = dtTask.Rows[0]["iconBytes"] != DBNull.Value ? (byte[])dtTask.Rows[0]["iconBytes"] : null;
            if (this.iconFileName != "" && this.iconFileBytes != null)
            {
                try
                {
                    bool hasBytesChange;
                    // GetFileName drops any directory part of the stored name, so the file is
                    // written directly inside IconsPath and the URL below ends in a plain file
                    // name.
                    string iconName = System.IO.Path.GetFileName(this.iconFileName);
                    string iconFile = System.IO.Path.Combine(this.TimeTrackLogic.IconsPath, iconName);
                    var resizedIcon = Utils.ScaleImage(Utils.Bytes2Bitmap(this.iconFileBytes), out hasBytesChange);
                    resizedIcon.Save(iconFile);
                    // The 16 GUID bytes give a 24-character Base64 string ending in "==". Removing
                    // "=" and any "+" leaves at most 22 characters, which are appended as the r
                    // parameter so that each load produces a distinct image URL even when the file
                    // name repeats.
                    var guid = Convert.ToBase64String(Guid.NewGuid().ToByteArray());
                    guid = guid.Replace("=", "");
                    guid = guid.Replace("+", "");
                    this.iconPath = this.TimeTrackLogic.IconsUrl + iconName + "?r=" + guid;
                    ASPxImagePhoto.ImageUrl = this.iconPath;
                }
                catch (Exception ex)
                {
                    // Failures while scaling or writing the icon are only logged; the text fields
                    // set above stay filled and the preview stays empty.
                    time.track.utils.Shared.Log.Error("Error creating pictures directory or save file!", ex);
                }
            }
        }
    }
    /// <summary>
    /// Sets the breadcrumb, the active menu entries and every caption from the resources. It is
    /// called on each request before any branch, so the captions are present on postbacks too.
    /// </summary>
    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(Resources.Localization.Resx.TaskManagement, Resources.Localization.Resx.Machine);
        SetActiveMenuItems("ParentTaskManagement", "Machines");
        PageHeaderLabel.Text = Resources.Localization.Resx.Machine;
        ButtonSave.Text = Resources.Localization.Resx.Save;
        ButtonBack.Text = Resources.Localization.Resx.Return;
        ASPxLabelName.Text = Resources.Localization.Resx.Name + ":";
        ASPxLabelCode.Text = Resources.Localization.Resx.Code + ":";
        ASPxLabelCard.Text = Resources.Localization.Resx.Card + ":";
        ASPxLabelNameDevice.Text = Resources.Localization.Resx.Abbreviation + ":";
        ASPxLabelPrice.Text = Resources.Localization.Resx.Price + ":";
        ASPxCheckBoxActive.Text = Resources.Localization.Resx.ActiveF;
        ASPxLabelSerialNumber.Text = Resources.Localization.Resx.SerialNumber;
        ASPxCheckBoxCanWorkWithoutEmployee.Text = Resources.Localization.Resx.CanWorkWithoutEmployee;
    }
    /// <summary>
    /// Validates the input, checks that the code is unique, then saves through AddOrUpdateMachines,
    /// whose result "-1" is treated as failure. On success it writes an audit entry and shows a
    /// success alert naming MachinesList.aspx; on failure it shows an add or update error,
    /// depending on idMachines. Any exception is logged without an alert.
    /// </summary>
    protected void ButtonAdd_Click(object sender, EventArgs e)
    {
        try
        {
            // Only the name is required here; an empty code, abbreviation or card is accepted.
            if (ASPxTextBoxName.Text.CompareTo(string.Empty) == 0)
            {
                ShowAlertBox(Resources.Localization.Resx.PleaseFillOutTheFieldOfAssignmentName, "Warning", "");
                return;
            }
            string code = ASPxTextBoxCode.Text;
            string name = ASPxTextBoxName.Text;
            string nameDevice = ASPxTextBoxNameDevice.Text;
            int active = (ASPxCheckBoxActive.Checked == true) ? 1 : 0;
            string price = ASPxSpinEditPrice.Value.ToString();
            string card = ASPxTextBoxCard.Text;

            // Duplicate detection runs in memory over every machine row. When no rows come back,
            // the check is skipped entirely.
            var dtTest = TimeTrackLogic.Logic.DbMethods.getAllMachines();
            if (dtTest !=null && dtTest.Rows.Count>0)
            {
                // Single quotes are doubled because DataTable.Select parses the filter as an
                // expression with quoted literals: the code O'Neil becomes 'O''Neil' instead of
                // ending the literal early. An empty code matches any other machine whose code is
                // also empty.
                string codeFilter = (code ?? "").Replace("'", "''");
                if (idMachines == "-1")
                {
                    var rows = dtTest.Select(string.Format("code = '{0}'", codeFilter));
                    if (rows != null && rows.Length > 0)
                    {
                        ShowAlertBox(Resources.Localization.Resx.TheCodeForThisMachineAlreadyExistsChooseAnother, "Warning", "");
                        return;
                    }
                }
                else
                {
                    // When editing, the machine's own row is excluded by id, so saving without
                    // changing the code is not reported as a duplicate.
                    var rows = dtTest.Select(string.Format("code = '{0}' AND idMachines <> '{1}'", codeFilter, (idMachines ?? "").Replace("'", "''")));
                    if (rows != null && rows.Length > 0)
                    {
                        ShowAlertBox(Resources.Localization.Resx.TheCodeForThisMachineAlreadyExistsChooseAnother, "Warning", "");
                        return;
                    }
                }
            }

            // The icon name and bytes come from BindDetails, the upload handler or the delete
            // handler, whichever ran last. The work-without-employee flag is passed as a bool,
            // while active is passed as 1 or 0.
            string sIdTask = this.TimeTrackLogic.Logic.DbMethods.AddOrUpdateMachines(idMachines, code, name, price, Convert.ToInt32(active), nameDevice, card, ASPxTextBoxSerialNumber.Text, iconFileName, iconFileBytes, ASPxCheckBoxCanWorkWithoutEmployee.Checked);
            if (sIdTask != "-1")
            {
                if (idMachines != "-1")
                {
                    // Builds the change description by comparing seven fields (code, name, active,
                    // abbreviation, price, card and serial number) in the row loaded by
                    // BindDetails with the submitted values. Each difference appends one
                    // ChangedField entry with the field label, the old value and the new value.
                    // Unchanged fields add nothing, so an edit with no differences yields only the
                    // MachineChanged text followed by a space.
                    string infoChangePT = "";
                    string langCode = "PT";
                    if (dtTask.Rows[0]["code"].ToString() != code)
                    {
                        infoChangePT = infoChangePT + String.Format(Shared.Rm_GetString("ChangedField",langCode), Shared.Rm_GetString("Code",langCode), dtTask.Rows[0]["code"].ToString(), code);
                    }
                    if (dtTask.Rows[0]["name"].ToString() != name)
                    {
                        infoChangePT = infoChangePT + String.Format(Shared.Rm_GetString("ChangedField",langCode), Shared.Rm_GetString("Name",langCode), dtTask.Rows[0]["name"].ToString(), name);
                    }
                    if (dtTask.Rows[0]["active"].ToString() != active.ToString())
                    {
                        infoChangePT = infoChangePT + String.Format(Shared.Rm_GetString("ChangedField",langCode), Shared.Rm_GetString("ActiveM",langCode), dtTask.Rows[0]["active"].ToString(), active.ToString());
                    }
                    if(dtTask.Rows[0]["nameDevice"].ToString() != nameDevice)
                    {
                        infoChangePT+= String.Format(Shared.Rm_GetString("ChangedField",langCode), Shared.Rm_GetString("deviceName1",langCode), dtTask.Rows[0]["nameDevice"].ToString(), nameDevice);
                    }
                    if (dtTask.Rows[0]["price"].ToString() != price)
                    {
                        infoChangePT = infoChangePT + String.Format(Shared.Rm_GetString("ChangedField",langCode), Shared.Rm_GetString("Price",langCode), dtTask.Rows[0]["price"].ToString(), price);
                    }
                    if (dtTask.Rows[0]["card"].ToString() != card)
                    {
                        infoChangePT = infoChangePT + String.Format(Shared.Rm_GetString("ChangedField",langCode), Shared.Rm_GetString("Card",langCode), dtTask.Rows[0]["card"].ToString(), card);
                    }
                    if (dtTask.Rows[0]["serialNumber"].ToString() != ASPxTextBoxSerialNumber.Text)
                    {
                        infoChangePT += String.Format(Shared.Rm_GetString("ChangedField",langCode), Shared.Rm_GetString("SerialNumber", langCode), dtTask.Rows[0]["serialNumber"].ToString(), ASPxTextBoxSerialNumber.Text);
                    }
                    string sUpdatedPT = string.Format(Shared.Rm_GetString("MachineChanged", langCode) + " " + infoChangePT);

                    // Repeats the PT comparisons with EN resources. The four language blocks must
                    // list the same fields in the same order for the audit texts to match each
                    // other.
                    string infoChangeEN = "";
                    langCode = "EN";
                    if (dtTask.Rows[0]["code"].ToString() != code)
                    {
                        infoChangeEN = infoChangeEN + String.Format(Shared.Rm_GetString("ChangedField",langCode), Shared.Rm_GetString("Code",langCode), dtTask.Rows[0]["code"].ToString(), code);
                    }
                    if (dtTask.Rows[0]["name"].ToString() != name)
                    {
                        infoChangeEN = infoChangeEN + String.Format(Shared.Rm_GetString("ChangedField",langCode), Shared.Rm_GetString("Name",langCode), dtTask.Rows[0]["name"].ToString(), name);
                    }
                    if (dtTask.Rows[0]["active"].ToString() != active.ToString())
                    {
                        infoChangeEN = infoChangeEN + String.Format(Shared.Rm_GetString("ChangedField",langCode), Shared.Rm_GetString("ActiveM",langCode), dtTask.Rows[0]["active"].ToString(), active.ToString());
                    }
                    if(dtTask.Rows[0]["nameDevice"].ToString() != nameDevice)
                    {
                        infoChangeEN+= String.Format(Shared.Rm_GetString("ChangedField",langCode), Shared.Rm_GetString("deviceName1",langCode), dtTask.Rows[0]["nameDevice"].ToString(), nameDevice);
                    }
                    if (dtTask.Rows[0]["price"].ToString() != price)
                    {
                        infoChangeEN = infoChangeEN + String.Format(Shared.Rm_GetString("ChangedField",langCode), Shared.Rm_GetString("Price",langCode), dtTask.Rows[0]["price"].ToString(), price);
                    }
                    if (dtTask.Rows[0]["card"].ToString() != card)
                    {
                        infoChangeEN = infoChangeEN + String.Format(Shared.Rm_GetString("ChangedField",langCode), Shared.Rm_GetString("Card",langCode), dtTask.Rows[0]["card"].ToString(), card);
                    }
                    if (dtTask.Rows[0]["serialNumber"].ToString() != ASPxTextBoxSerialNumber.Text)
                    {
                        infoChangeEN += String.Format(Shared.Rm_GetString("ChangedField",langCode), Shared.Rm_GetString("SerialNumber", langCode), dtTask.Rows[0]["serialNumber"].ToString(), ASPxTextBoxSerialNumber.Text);
                    }
                    string sUpdatedEN = string.Format(Shared.Rm_GetString("MachineChanged", langCode) + " " + infoChangeEN);

                    string infoChangeFR = "";
                    langCode = "FR";
                    if (dtTask.Rows[0]["code"].ToString() != code)
                    {
                        infoChangeFR = infoChangeFR + String.Format(Shared.Rm_GetString("ChangedField",langCode), Shared.Rm_GetString("Code",langCode), dtTask.Rows[0]["code"].ToString(), code);
                    }
                    if (dtTask.Rows[0]["name"].ToString() != name)
                    {
                        infoChangeFR = infoChangeFR + String.Format(Shared.Rm_GetString("ChangedField",langCode), Shared.Rm_GetString("Name",langCode), dtTask.Rows[0]["name"].ToString(), name);
                    }
                    if (dtTask.Rows[0]["active"].ToString() != active.ToString())
                    {
                        infoChangeFR = infoChangeFR + String.Format(Shared.Rm_GetString("ChangedField",langCode), Shared.Rm_GetString("ActiveM",langCode), dtTask.Rows[0]["active"].ToString(), active.ToString());
                    }
                    if (dtTask.Rows[0]["nameDevice"].ToString() != nameDevice)
                    {
                        infoChangeFR += String.Format(Shared.Rm_GetString("ChangedField",langCode), Shared.Rm_GetString("deviceName1",langCode), dtTask.Rows[0]["nameDevice"].ToString(), nameDevice);
                    }
                    if (dtTask.Rows[0]["price"].ToString() != price)
                    {
                        infoChangeFR = infoChangeFR + String.Format(Shared.Rm_GetString("ChangedField",langCode), Shared.Rm_GetString("Price",langCode), dtTask.Rows[0]["price"].ToString(), price);
                    }
                    if (dtTask.Rows[0]["card"].ToString() != card)
                    {
                        infoChangeFR = infoChangeFR + String.Format(Shared.Rm_GetString("ChangedField",langCode), Shared.Rm_GetString("Card",langCode), dtTask.Rows[0]["card"].ToString(), card);
                    }
                    if (dtTask.Rows[0]["serialNumber"].ToString() != ASPxTextBoxSerialNumber.Text)
                    {
                        infoChangeFR += String.Format(Shared.Rm_GetString("ChangedField",langCode), Shared.Rm_GetString("SerialNumber", langCode), dtTask.Rows[0]["serialNumber"].ToString(), ASPxTextBoxSerialNumber.Text);
                    }
                    string sUpdatedFR = string.Format(Shared.Rm_GetString("MachineChanged", langCode) + " " + infoChangeFR);

                    string infoChangeES = "";
                    langCode = "ES";
                    if (dtTask.Rows[0]["code"].ToString() != code)
                    {
                        infoChangeES = infoChangeES + String.Format(Shared.Rm_GetString("ChangedField", langCode), Shared.Rm_GetString("Code", langCode), dtTask.Rows[0]["code"].ToString(), code);
                    }
                    if (dtTask.Rows[0]["name"].ToString() != name)
                    {
                        infoChangeES = infoChangeES + String.Format(Shared.Rm_GetString("ChangedField", langCode), Shared.Rm_GetString("Name", langCode), dtTask.Rows[0]["name"].ToString(), name);
                    }
                    if (dtTask.Rows[0]["active"].ToString() != active.ToString())
                    {
                        infoChangeES = infoChangeES + String.Format(Shared.Rm_GetString("ChangedField", langCode), Shared.Rm_GetString("ActiveM", langCode), dtTask.Rows[0]["active"].ToString(), active.ToString());
                    }
                    if (dtTask.Rows[0]["nameDevice"].ToString() != nameDevice)
                    {
                        infoChangeES += String.Format(Shared.Rm_GetString("ChangedField", langCode), Shared.Rm_GetString("deviceName1", langCode), dtTask.Rows[0]["nameDevice"].ToString(), nameDevice);
                    }
                    if (dtTask.Rows[0]["price"].ToString() != price)
                    {
                        infoChangeES = infoChangeES + String.Format(Shared.Rm_GetString("ChangedField", langCode), Shared.Rm_GetString("Price", langCode), dtTask.Rows[0]["price"].ToString(), price);
                    }
                    if (dtTask.Rows[0]["card"].ToString() != card)
                    {
                        infoChangeES = infoChangeES + String.Format(Shared.Rm_GetString("ChangedField", langCode), Shared.Rm_GetString("Card", langCode), dtTask.Rows[0]["card"].ToString(), card);
                    }
                    if (dtTask.Rows[0]["serialNumber"].ToString() != ASPxTextBoxSerialNumber.Text)
                    {
                        infoChangeES += String.Format(Shared.Rm_GetString("ChangedField", langCode), Shared.Rm_GetString("SerialNumber", langCode), dtTask.Rows[0]["serialNumber"].ToString(), ASPxTextBoxSerialNumber.Text);
                    }
                    string sUpdatedES = string.Format(Shared.Rm_GetString("MachineChanged", langCode) + " " + infoChangeES);

                    // The update audit entry carries all four language texts and the current user
                    // id, under a different fixed identifier from the creation entry below.
                    this.TimeTrackLogic.Logic.Core.addSystemAudit("4a6e396f-1d89-4f5d-b315-097aa408b857", sUpdatedPT, sUpdatedEN, sUpdatedFR, sUpdatedES, this.TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");
                    this.ShowAlertBox(Resources.Localization.Resx.MachineUpdatedSuccessfully, "Success", "MachinesList.aspx");
                }
                else
                {
                    // A new machine has no old values, so each language text lists the submitted
                    // values in order: name, code, active, abbreviation, price, card, serial
                    // number. For example: "... Lathe ; L1 ; 1 ; LTH ; 10;C5;SN9", with the last
                    // three separators lacking spaces.
                    string sAdded = string.Format(Shared.Rm_GetString("MachineCreated","PT") + " " + name + " ; " + code + " ; " + active.ToString() + " ; " + nameDevice + " ; " + price + ";" + card + ";" + ASPxTextBoxSerialNumber.Text);
                    string sAddedEn = string.Format(Shared.Rm_GetString("MachineCreated","EN") + " " + name + " ; " + code + " ; " + active.ToString() + " ; " + nameDevice + " ; " + price + ";" + card + ";" + ASPxTextBoxSerialNumber.Text);
                    string sAddedFr = string.Format(Shared.Rm_GetString("MachineCreated","FR") + " " + name + " ; " + code + " ; " + active.ToString() + " ; " + nameDevice + " ; " + price + ";" + card + ";" + ASPxTextBoxSerialNumber.Text);
                    string sAddedEs = string.Format(Shared.Rm_GetString("MachineCreated","ES") + " " + name + " ; " + code + " ; " + active.ToString() + " ; " + nameDevice + " ; " + price + ";" + card + ";" + ASPxTextBoxSerialNumber.Text);
                    this.TimeTrackLogic.Logic.Core.addSystemAudit("4a6e396f-1d89-4f5d-b315-097aa408b855", sAdded, sAddedEn, sAddedFr, sAddedEs, this.TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");
                    this.ShowAlertBox(Resources.Localization.Resx.MachineAddedSuccessfully, "Success", "MachinesList.aspx");
                }
            }
            else if (idMachines != "-1")
            {
                // Reached when the save returned "-1"; the message depends on whether an existing
                // machine was being edited.
                ShowAlertBox(Resources.Localization.Resx.ErrorUpdatingMachine, "Error", "");
            }
            else
            {
                ShowAlertBox(Resources.Localization.Resx.ErrorAddingMachine, "Error", "");
            }
        }
        catch (Exception ex)
        {
            time.track.utils.Shared.Log.Error("",ex);
        }
    }
    protected void ButtonBack_Click(object sender, EventArgs e)
    {
        this.Page.Response.Redirect("~/TaskManagement/MachinesList.aspx");
    }
    /// <summary>
    /// Clears the icon to an empty byte array and an empty name, so the next Save passes these to
    /// AddOrUpdateMachines. It also blanks the preview, and DataBind refreshes the image control
    /// with the empty URL.
    /// </summary>
    protected void ASPxButtonDeletePhoto_Click(object sender, EventArgs e)
    {
        this.iconFileBytes = new byte[0];
        this.iconFileName = "";
        this.iconPath = "";
        ASPxImagePhoto.ImageUrl = this.iconPath;
        ASPxImagePhoto.DataBind();
    }
    /// <summary>
    /// Runs when the upload control finishes. It keeps the uploaded bytes for saving, writes a
    /// scaled copy as JPEG into IconsPath under the uploaded file name, and returns the new preview
    /// URL to the client through CallbackData. A later upload with the same name overwrites the
    /// file, while the random r value keeps the URL distinct.
    /// </summary>
    protected void UploadControl_FileUploadComplete(object sender, DevExpress.Web.FileUploadCompleteEventArgs e)
    {
        this.iconFileName = System.IO.Path.GetFileName(e.UploadedFile.FileName);
        this.iconFileBytes = e.UploadedFile.FileBytes;
        string iconFile = System.IO.Path.Combine(this.TimeTrackLogic.IconsPath, this.iconFileName);
        var hasBytesChange = false;
        // The scaled image is decoded from the upload stream, whereas iconFileBytes keeps the
        // unscaled upload, so the file on disk and the bytes saved can differ.
        var resizedIcon = Utils.ScaleImage(new System.Drawing.Bitmap(System.Drawing.Image.FromStream(e.UploadedFile.FileContent)), out hasBytesChange);
        resizedIcon.Save(iconFile, System.Drawing.Imaging.ImageFormat.Jpeg);
        Guid myuuid = Guid.NewGuid();
        string myuuidAsString = Convert.ToBase64String(myuuid.ToByteArray());
        myuuidAsString = myuuidAsString.Replace("=", "");
        myuuidAsString = myuuidAsString.Replace("+", "");
        this.iconPath = this.TimeTrackLogic.IconsUrl + this.iconFileName + "?r=" + myuuidAsString;
        ASPxImagePhoto.ImageUrl = this.iconPath;
        ASPxImagePhoto.DataBind();

        e.CallbackData = this.iconPath;
    }
}
