/*
 * Runs a detail form for creating or editing one task-management record, chosen by the
 * idTaskManagement query-string value, where "-1" means a new record. Page_Load fills the lookup
 * lists on the first non-callback request and then calls BindDetails to load an existing record
 * into the controls. ButtonAdd_Click validates the form and saves the parent task. It then
 * rebuilds one child task per selected machine, syncs the sector links and writes an audit entry
 * in four languages. The icon values iconFileName, iconFileBytes and iconPath are set by
 * BindDetails, the upload handler and the delete handler, and the save passes the name and bytes
 * along.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using time.track.logic;
using time.track.logic.Dtos;
using time.track.utils;
using System.Data;
using DevExpress.Web;
using System.Drawing.Imaging;
using System.Drawing;
using System.Security.Cryptography;
using SharedUtils = time.track.logic.SharedUtils;

public partial class TaskManagement_TaskManagementDetails : BasePageExtended
{
    /// <summary>
    /// Holds the record id as text; "-1" marks a new task, and ButtonAdd_Click replaces it with the
    /// returned id once a new parent is saved.
    /// </summary>
    public string idTaskManagement = "-1";

    /// <summary>
    /// Checks access first, reads the record id and applies localized labels on every request. It
    /// binds lookup data and record values only on the first plain GET, so selections a user makes
    /// survive postbacks and callbacks.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            // When ValidateUserAccess returns false the page stops here, before any query-string
            // parsing or data binding.
            if (!ValidateUserAccess(module: TimeTrackLogic?.fLicence?.ModuleTaskManagement)) return;

            try
            {
                if (Request.QueryString["idTaskManagement"] != null)
                {
                    // An absent query value leaves the default "-1", so the form opens in create
                    // mode.
                    idTaskManagement = Request.QueryString["idTaskManagement"].ToString();
                }
            }
            catch (Exception ex)
            {
                time.track.utils.Shared.Log.Error("Error getting idTaskManagement to add data to form: ", ex);
                // A failed read falls back to create mode instead of aborting the page.
                idTaskManagement = "-1";
            }

            // Runs before the IsPostBack check, so labels and breadcrumbs are set on every
            // request, not only the first.
            loadLanguageResources();

            if (!IsCallback && !IsPostBack)
            {
                // The view audit is recorded once per first load, not on postbacks triggered by
                // buttons or uploads.
                AddViewPageAudit("Task", "");
                ASPxComboBoxProfile.ValueField = "IdTaskManagementProfile";
                ASPxComboBoxProfile.TextField = "Name";
                ASPxComboBoxProfile.DataSource = TimeTrackLogic.Logic.AuxiliarTables.TaskManagementProfiles;
                ASPxComboBoxProfile.DataBind();

                var machines = TimeTrackLogic.Logic.DbMethods.getAllMachinesEnabled();

                ASPxComboBoxUnit.DataSource = TimeTrackLogic.Logic.AuxiliarTables.TaskManagementUnits;
                ASPxComboBoxUnit.TextField = "Name";
                ASPxComboBoxUnit.ValueField = "IdTaskManagementUnits";
                ASPxComboBoxUnit.DataBind();

                // Builds the index-type choices in memory with fixed ids 0, 1 and 2. BindDetails
                // later selects one by the stored taskManagementIndexType value, and
                // ButtonAdd_Click reads it back with Convert.ToInt32.
                DataTable dtIndexType = new DataTable();
                dtIndexType.Columns.Add("id", typeof(int));
                dtIndexType.Columns.Add("name", typeof(string));
                dtIndexType.Rows.Add(0, "Manual");
                dtIndexType.Rows.Add(1, "Dias");
                dtIndexType.Rows.Add(2, "Meses anteriores");
                ASPxComboBoxIndexType.DataSource = dtIndexType;
                ASPxComboBoxIndexType.TextField = "name";
                ASPxComboBoxIndexType.ValueField = "id";
                ASPxComboBoxIndexType.DataBind();

                // Cost centers are fetched for the logged-in user's id, so the list depends on who
                // opens the page.
                ASPxComboBoxCostCenter.DataSource = TimeTrackLogic.Logic.DbMethods.GetAllCentrosCusto(TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString());
                ASPxComboBoxCostCenter.TextField = "name";
                ASPxComboBoxCostCenter.ValueField = "idCostCenter";
                ASPxComboBoxCostCenter.DataBind();

                ASPxCheckBoxListMachines.DataSource = TimeTrackLogic.Logic.DbMethods.getAllMachinesEnabled();
                ASPxCheckBoxListMachines.TextField = "name";
                ASPxCheckBoxListMachines.ValueField = "idMachines";
                ASPxCheckBoxListMachines.DataBind();

                ASPxCheckBoxListSectors.DataSource = TimeTrackLogic.Logic.DbMethods.GetSectors("", -1);
                ASPxCheckBoxListSectors.TextField = "name";
                ASPxCheckBoxListSectors.ValueField = "idSectors";
                ASPxCheckBoxListSectors.DataBind();

                // Sets a time-only default of midnight; the save keeps only hour, minute and
                // second from this control.
                ASPxTimeEditExpectedHours.DateTime = System.DateTime.Now.Date;

                // Pre-fills code "11", the lowest code that passes the reserved-code check in
                // ButtonAdd_Click, which rejects "0" through "10".
                ASPxTextBoxCode.Text = "11";
                ASPxTextBoxcodeAuxiliar.Text = "";
                // Clears the icon state so a new form does not carry an icon from an earlier
                // record.
                iconFileName = "";
                iconFileBytes = null;
                iconPath = "";

                // An existing record is loaded only after every list above is bound, because
                // BindDetails selects items by value in those lists.
                if (idTaskManagement != "-1")
                {
                    BindDetails(idTaskManagement);
                }
                else
                {
                    //selecionar todas opções
                    ASPxCheckBoxListMachines.SelectAll();
                }
            }
        }
        catch (Exception ex)
        {
            time.track.utils.Shared.Log.Error(ex.Message, ex);
        }
    }

    /// <summary>
    /// Reads the task row into dtTask and copies its columns into the form controls.
    /// ButtonAdd_Click later compares dtTask against the edited values to build the audit text, so
    /// this must run before an edit is saved. Nothing happens when the lookup returns null or no
    /// rows.
    /// </summary>
    private void BindDetails(string idTaskManagement)
    {
        dtTask = TimeTrackLogic.Logic.DbMethods.getTaskManagementById(idTaskManagement);
        if (dtTask != null && dtTask.Rows.Count > 0)
        {
            ASPxComboBoxIndexType.Value = dtTask.Rows[0]["taskManagementIndexType"].ToString();
            ASPxTextBoxIndexValue.Text = dtTask.Rows[0]["taskManagementIndexValue"].ToString();
            ASPxTextBoxName.Text = dtTask.Rows[0]["name"].ToString();
            ASPxTextBoxNameDevice.Text = dtTask.Rows[0]["nameDevice"].ToString();
            if (ASPxTextBoxNameDevice.Text == "")
            {
                // An empty abbreviation defaults to the task name cut to 24 characters; a
                // 30-character name keeps only its first 24, and a 10-character name is used
                // whole.
                ASPxTextBoxNameDevice.Text = ASPxTextBoxName.Text.Length > 24 ? ASPxTextBoxName.Text.Substring(0, 24) : ASPxTextBoxName.Text;
            }
            ASPxTextBoxCode.Text = dtTask.Rows[0]["code"].ToString();
            ASPxTextBoxcodeAuxiliar.Text = dtTask.Rows[0]["codeAuxiliar"].ToString();
            ASPxTextBoxCard.Text = dtTask.Rows[0]["card"].ToString();
            ASPxTextBoxBarcodeNumber.Text = dtTask.Rows[0]["barcodeNumber"].ToString();
            ASPxTextBoxObservations.Text = dtTask.Rows[0]["observations"].ToString();
            ASPxTimeEditExpectedHours.DateTime = Convert.ToDateTime(dtTask.Rows[0]["expectedHours"]);
            ASPxCheckBoxActive.Checked = Convert.ToBoolean(dtTask.Rows[0]["active"]);
            ASPxComboBoxProfile.Value = dtTask.Rows[0]["idTaskManagementProfile"].ToString();
            // When the stored unit id is blank or equals the zero-GUID literal compared here, the
            // first unit in the list is selected instead, so the unit combo is not left empty.
            if (dtTask.Rows[0]["idTaskManagementUnits"].ToString() != "" && dtTask.Rows[0]["idTaskManagementUnits"].ToString() != "00000000-0000-0000-0000-000000000000")
            {
                ASPxComboBoxUnit.Value = dtTask.Rows[0]["idTaskManagementUnits"].ToString();
            }
            else
            {
                ASPxComboBoxUnit.SelectedIndex = 0;
            }
            ASPxSpinEditMinEmployees.Value = Convert.ToInt32(dtTask.Rows[0]["minNumberEmployees"]);
            ASPxSpinEditMaxEmployees.Value = Convert.ToInt32(dtTask.Rows[0]["maxNumberEmployees"]);
            // Marks each machine that already has a child task by matching its idMachine text
            // against the checkbox values. A child whose machine is not in the enabled list
            // matches nothing and is ignored.
            var dtchild = TimeTrackLogic.Logic.DbMethods.getTaskManagementChildrens(idTaskManagement);
            if (dtchild != null && dtchild.Rows.Count > 0)
            {
                for (int i = 0; i < dtchild.Rows.Count; i++)
                {
                    var id = dtchild.Rows[i]["idMachine"].ToString();
                    for (int j = 0; j < ASPxCheckBoxListMachines.Items.Count; j++)
                    {
                        if (ASPxCheckBoxListMachines.Items[j].Value.ToString() == id)
                        {
                            ASPxCheckBoxListMachines.Items[j].Selected = true;
                            // Stops at the first match since each machine value appears once in
                            // the list.
                            break;
                        }
                    }
                }
            }
            ASPxComboBoxCostCenter.Value = dtTask.Rows[0]["idCostCenter"].ToString();

            // Checks each sector already linked to the task, using the same value matching as the
            // machine list.
            var dtSectors = TimeTrackLogic.Logic.DbMethods.GetTaskManagementSectors(idTaskManagement);
            if (dtSectors != null && dtSectors.Rows.Count > 0)
            {
                for (int i = 0; i < dtSectors.Rows.Count; i++)
                {
                    var id = dtSectors.Rows[i]["idSectors"].ToString();
                    for (int j = 0; j < ASPxCheckBoxListSectors.Items.Count; j++)
                    {
                        if (ASPxCheckBoxListSectors.Items[j].Value.ToString() == id)
                        {
                            ASPxCheckBoxListSectors.Items[j].Selected = true;
                            break;
                        }
                    }
                }
            }

            iconFileName = dtTask.Rows[0]["iconName"].ToString();
            // A database null becomes a null byte array; the image is rebuilt only when both name
            // and bytes are present.
            iconFileBytes = dtTask.Rows[0]["iconBytes"] != DBNull.Value ? (byte[])dtTask.Rows[0]["iconBytes"] : null;
            if (iconFileName != "" && iconFileBytes != null)
            {
                try
                {
                    // Writes the stored icon back to the icons folder as a scaled file, so the URL
                    // built below can serve it. Any failure is logged and the form still loads
                    // without a preview.
                    var bm = time.track.logic.Utils.Bytes2Bitmap(iconFileBytes);
                    bm = time.track.logic.Utils.ScaleImage(bm, out bool ScaleFactorApplied);
                    // Path.GetFileName keeps only the last path segment of the stored name, so the
                    // file lands directly in IconsPath.
                    var file = System.IO.Path.Combine(TimeTrackLogic.IconsPath, System.IO.Path.GetFileName(iconFileName));
                    bm.Save(file);

                    // Turns a fresh GUID into base64 and drops '=' and '+', giving a value that
                    // differs on every load. Appending it as the "r" query parameter makes each
                    // preview URL distinct.
                    Guid myuuid = Guid.NewGuid();
                    string uuidAsString = Convert.ToBase64String(myuuid.ToByteArray());
                    uuidAsString = uuidAsString.Replace("=", "");
                    uuidAsString = uuidAsString.Replace("+", "");

                    iconPath = TimeTrackLogic.IconsUrl + iconFileName + "?r=" + uuidAsString;
                    ASPxImagePhoto.ImageUrl = iconPath;
                }
                catch (Exception ex)
                {
                    time.track.utils.Shared.Log.Error("Error creating pictures directory or save file!", ex);
                }
            }
            var idEmployeesString = dtTask.Rows[0]["idEmployees"].ToString();
            // The employee tree is focused only when the stored value parses as a GUID and that
            // employee exists in EmployeeDetails.EmployeeList; otherwise no node is focused.
            if (!string.IsNullOrEmpty(idEmployeesString) && Guid.TryParse(idEmployeesString, out Guid idEmployeesGuid))
            {
                var employeeDto = TimeTrackLogic.Logic.EmployeeDetails.EmployeeList.FirstOrDefault(x => x.IdEmployees == idEmployeesGuid);
                if (employeeDto != null)
                {
                    SelectionTree.SetFocusedNode(idEmployeesGuid, employeeDto.Name);
                }
            }
        }
    }

    /// <summary>
    /// Sets breadcrumb, active menu and every caption from the resource class. Page_Load calls it
    /// on each request, so the texts follow the current language resources.
    /// </summary>
    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(time.track.resources.Resources.Localization.Resx.TaskManagement, time.track.resources.Resources.Localization.Resx.Tasks);
        SetActiveMenuItems("ParentTaskManagement", "Tasks");

        PageHeaderLabel.Text = time.track.resources.Resources.Localization.Resx.Tasks;
        ButtonSave.Text = time.track.resources.Resources.Localization.Resx.Save;
        ButtonBack.Text = time.track.resources.Resources.Localization.Resx.Return;

        ASPxLabelCode.Text = time.track.resources.Resources.Localization.Resx.Code + ":";
        ASPxLabelName.Text = time.track.resources.Resources.Localization.Resx.Name + ":";

        ASPxLabelUnit.Text = time.track.resources.Resources.Localization.Resx.Units + ":";
        ASPxLabelMinEmployees.Text = time.track.resources.Resources.Localization.Resx.MinOfEmployees + ":";
        ASPxLabelBarcodeNumber.Text = time.track.resources.Resources.Localization.Resx.Barcode + ":";
        ASPxLabelNameDevice.Text = time.track.resources.Resources.Localization.Resx.Abbreviation + ":";

        ASPxLabelCostCenter.Text = time.track.resources.Resources.Localization.Resx.CostCenter + ":";
        ASPxLabelIndexType.Text = time.track.resources.Resources.Localization.Resx.Index + ":";
        ASPxLabelMaxEmployees.Text = time.track.resources.Resources.Localization.Resx.MaxOfEmployees + ":";
        ASPxButtonGenerateBarcode.Text = time.track.resources.Resources.Localization.Resx.GenerateBarcode;

        ASPxLabelExpectedHours.Text = time.track.resources.Resources.Localization.Resx.ExpectedHours + ":";
        ASPxLabelProfile.Text = time.track.resources.Resources.Localization.Resx.Profile + ":";
        ASPxLabelIndexValue.Text = time.track.resources.Resources.Localization.Resx.IndexValue + ":";
        ASPxLabelObservations.Text = time.track.resources.Resources.Localization.Resx.Observations + ":";
        ASPxCheckBoxActive.Text = time.track.resources.Resources.Localization.Resx.ActiveF;
        ASPxLabelCard.Text = time.track.resources.Resources.Localization.Resx.Card + ":";
        ASPxLabelMachines.Text = time.track.resources.Resources.Localization.Resx.Machines + ":";
    }

    /// <summary>
    /// Saves the form. It validates required fields, rejects reserved and duplicate codes, then
    /// adds or updates the parent task. It then recreates machine child tasks, syncs sectors,
    /// audits the changes and shows the result. Any exception is logged and no message is shown to
    /// the user.
    /// </summary>
    protected void ButtonAdd_Click(object sender, EventArgs e)
    {
        try
        {
            bool invalidName = false;
            bool invalidCode = false;
            bool invalidCostCenter = false;
            bool invalidProfile = false;
            bool invalidUnit = false;
            string invalidMessage = "";

            // Each required field's CSS class is reset before it is checked, so a field flagged on
            // an earlier attempt is cleared once it is filled.
            ASPxTextBoxName.CssClass = "";
            if (ASPxTextBoxName.Text == "")
            {
                // Appends one line per missing field, so two missing fields give "</br> -
                // Name</br> - Code" after the localized headings.
                invalidMessage = invalidMessage + "</br> - " + time.track.resources.Resources.Localization.Resx.Name;
                ASPxTextBoxName.CssClass = "fieldBorderStyle";
                invalidName = true;
            }
            ASPxTextBoxCode.CssClass = "";
            if (ASPxTextBoxCode.Text == "")
            {
                invalidMessage = invalidMessage + "</br> - " + time.track.resources.Resources.Localization.Resx.Code;
                ASPxTextBoxCode.CssClass = "fieldBorderStyle";
                invalidCode = true;
            }
            ASPxComboBoxUnit.CssClass = "";
            if (ASPxComboBoxUnit.SelectedItem == null)
            {
                invalidMessage = invalidMessage + "</br> - " + time.track.resources.Resources.Localization.Resx.Units;
                ASPxComboBoxUnit.CssClass = "fieldBorderStyle";
                invalidUnit = true;
            }
            ASPxComboBoxCostCenter.CssClass = "";
            if (ASPxComboBoxCostCenter.SelectedItem == null)
            {
                invalidMessage = invalidMessage + "</br> - " + time.track.resources.Resources.Localization.Resx.CostCenter;
                ASPxComboBoxCostCenter.CssClass = "fieldBorderStyle";
                invalidCostCenter = true;
            }
            ASPxComboBoxProfile.CssClass = "";
            if (ASPxComboBoxProfile.SelectedItem == null)
            {
                invalidMessage = invalidMessage + "</br> - " + time.track.resources.Resources.Localization.Resx.Profile;
                ASPxComboBoxProfile.CssClass = "fieldBorderStyle";
                invalidProfile = true;
            }

            // All five checks run before this return, so the alert lists every missing field at
            // once, not just the first.
            if (invalidName || invalidCode || invalidUnit || invalidCostCenter || invalidProfile)
            {
                ShowAlertBox(time.track.resources.Resources.Localization.Resx.RequiredFields + ":" + invalidMessage, "warning");
                return;
            }

            var name = ASPxTextBoxName.Text;
            var nameDevice = ASPxTextBoxNameDevice.Text;
            var code = ASPxTextBoxCode.Text;
            int activeValue = ASPxCheckBoxActive.Checked == true ? 1 : 0;
            // Safe to read without a null check because the profile validation above returned
            // early when nothing was selected.
            var idGroup = ASPxComboBoxProfile.Value.ToString();

            // Unit was validated above, so the fallback literal applies only if the selected item
            // has a null value.
            string idTaskManagementUnits = ASPxComboBoxUnit.Value != null ? ASPxComboBoxUnit.Value.ToString() : "00000000-0000-0000-0000-000000000000";
            var barcodeNumber = ASPxTextBoxBarcodeNumber.Text;
            int taskManagementIndexType = Convert.ToInt32(ASPxComboBoxIndexType.Value);
            // Dots are replaced with commas before SharedUtils.GetDouble parses the text, with 0
            // passed as its second argument; a blank box gives 0 without parsing.
            double indexValue = ASPxTextBoxIndexValue.Text != "" ? SharedUtils.GetDouble(ASPxTextBoxIndexValue.Text.Replace(".", ","), 0) : 0;
            // Keeps only the time of day on a fixed date, so 08:30:00 picked on any day is stored
            // as 2000-01-01 08:30:00.
            DateTime expectedHours = new DateTime(2000, 01, 01, ASPxTimeEditExpectedHours.DateTime.Hour, ASPxTimeEditExpectedHours.DateTime.Minute, ASPxTimeEditExpectedHours.DateTime.Second);
            int minNumberEmployees = Convert.ToInt32(ASPxSpinEditMinEmployees.Value);
            int maxNumberEmployees = Convert.ToInt32(ASPxSpinEditMaxEmployees.Value);
            var card = ASPxTextBoxCard.Text;
            var logMessagePT = "";
            var logMessageEN = "";
            var logMessageFR = "";
            var logMessageES = "";

            // Only the exact strings "0" through "10" are rejected; the comparison is textual, so
            // a value such as "05" is not matched here.
            if (code == "0" || code == "1" || code == "2" || code == "3" || code == "4" || code == "5" || code == "6" || code == "7" || code == "8" || code == "9" || code == "10")
            {
                ShowAlertBox(time.track.resources.Resources.Localization.Resx.YouCanNotChooseTaskCodeBelow10TheyAreReservedForAttendance, "Warning");
                return;
            }

            // A code already used by a different record blocks the save. The first returned row is
            // compared with the current id, so re-saving a task with its own code is allowed.
            var dt = TimeTrackLogic.Logic.DbMethods.getTaskManagementByCode(code);
            if (dt != null && dt.Rows.Count > 0 && dt.Rows[0]["idTaskManagement"].ToString() != idTaskManagement)
            {
                ShowAlertBox(time.track.resources.Resources.Localization.Resx.TheCodeForThisTaskAlreadyExistsChooseAnother, "Warning");
                return;
            }

            // The focused employee node, if any, is stored on the parent and on every child; no
            // focus saves an empty employee id.
            var selectedNode = SelectionTree.GetFocusedNode();
            // CRUD
            var idTask = TimeTrackLogic.Logic.DbMethods.AddOrUpdateTaskManagement(
                idTaskManagement, code, name, idGroup, activeValue,
                barcodeNumber, "", "", idTaskManagementUnits, minNumberEmployees, maxNumberEmployees,
                taskManagementIndexType, indexValue, ASPxComboBoxCostCenter.Value.ToString(), nameDevice,
                ASPxTextBoxObservations.Text, expectedHours, card, iconFileName, iconFileBytes, ASPxTextBoxcodeAuxiliar.Text,
                idEmployees: selectedNode == null ? "" : selectedNode.Id.ToString());

            DataTable dtSectors = null;

            if (idTaskManagement == "-1")
            {
                // Switching to the returned id lets the machine and sector steps below attach
                // their rows to the new parent.
                idTaskManagement = idTask;
            }
            else
            {
                //validar se foram alterados registos e fazer log de auditoria
                if (dtTask.Rows[0]["code"].ToString() != code)
                {
                    // Each changed field adds one localized line per language from the
                    // "ChangedField" template, filled with field label, old value from dtTask and
                    // new value. An unchanged field adds nothing.
                    logMessagePT += String.Format(time.track.logic.Shared.Rm_GetString("ChangedField", "PT"), time.track.logic.Shared.Rm_GetString("Code", "PT"), dtTask.Rows[0]["code"].ToString(), code);
                    logMessageEN += String.Format(time.track.logic.Shared.Rm_GetString("ChangedField", "EN"), time.track.logic.Shared.Rm_GetString("Code", "EN"), dtTask.Rows[0]["code"].ToString(), code);
                    logMessageFR += String.Format(time.track.logic.Shared.Rm_GetString("ChangedField", "FR"), time.track.logic.Shared.Rm_GetString("Code", "FR"), dtTask.Rows[0]["code"].ToString(), code);
                    logMessageES += String.Format(time.track.logic.Shared.Rm_GetString("ChangedField", "ES"), time.track.logic.Shared.Rm_GetString("Code", "ES"), dtTask.Rows[0]["code"].ToString(), code);
                }
                if (dtTask.Rows[0]["name"].ToString() != name)
                {
                    logMessagePT += String.Format(time.track.logic.Shared.Rm_GetString("ChangedField", "PT"), time.track.logic.Shared.Rm_GetString("Name", "PT"), dtTask.Rows[0]["name"].ToString(), name);
                    logMessageEN += String.Format(time.track.logic.Shared.Rm_GetString("ChangedField", "EN"), time.track.logic.Shared.Rm_GetString("Name", "EN"), dtTask.Rows[0]["name"].ToString(), name);
                    logMessageFR += String.Format(time.track.logic.Shared.Rm_GetString("ChangedField", "FR"), time.track.logic.Shared.Rm_GetString("Name", "FR"), dtTask.Rows[0]["name"].ToString(), name);
                    logMessageES += String.Format(time.track.logic.Shared.Rm_GetString("ChangedField", "ES"), time.track.logic.Shared.Rm_GetString("Name", "ES"), dtTask.Rows[0]["name"].ToString(), name);
                }
                if (dtTask.Rows[0]["active"].ToString() != activeValue.ToString())
                {
                    logMessagePT += String.Format(time.track.logic.Shared.Rm_GetString("ChangedField", "PT"), time.track.logic.Shared.Rm_GetString("ActiveM", "PT"), dtTask.Rows[0]["active"].ToString(), activeValue.ToString());
                    logMessageEN += String.Format(time.track.logic.Shared.Rm_GetString("ChangedField", "EN"), time.track.logic.Shared.Rm_GetString("ActiveM", "EN"), dtTask.Rows[0]["active"].ToString(), activeValue.ToString());
                    logMessageFR += String.Format(time.track.logic.Shared.Rm_GetString("ChangedField", "FR"), time.track.logic.Shared.Rm_GetString("ActiveM", "FR"), dtTask.Rows[0]["active"].ToString(), activeValue.ToString());
                    logMessageES += String.Format(time.track.logic.Shared.Rm_GetString("ChangedField", "ES"), time.track.logic.Shared.Rm_GetString("ActiveM", "ES"), dtTask.Rows[0]["active"].ToString(), activeValue.ToString());
                }
                if (dtTask.Rows[0]["barcodeNumber"].ToString() != barcodeNumber)
                {
                    logMessagePT += String.Format(time.track.logic.Shared.Rm_GetString("ChangedField", "PT"), time.track.logic.Shared.Rm_GetString("Barcode", "PT"), dtTask.Rows[0]["barcodeNumber"].ToString(), barcodeNumber);
                    logMessageEN += String.Format(time.track.logic.Shared.Rm_GetString("ChangedField", "EN"), time.track.logic.Shared.Rm_GetString("Barcode", "EN"), dtTask.Rows[0]["barcodeNumber"].ToString(), barcodeNumber);
                    logMessageFR += String.Format(time.track.logic.Shared.Rm_GetString("ChangedField", "FR"), time.track.logic.Shared.Rm_GetString("Barcode", "FR"), dtTask.Rows[0]["barcodeNumber"].ToString(), barcodeNumber);
                    logMessageES += String.Format(time.track.logic.Shared.Rm_GetString("ChangedField", "ES"), time.track.logic.Shared.Rm_GetString("Barcode", "ES"), dtTask.Rows[0]["barcodeNumber"].ToString(), barcodeNumber);
                }
                if (dtTask.Rows[0]["minNumberEmployees"].ToString() != minNumberEmployees.ToString())
                {
                    logMessagePT += String.Format(time.track.logic.Shared.Rm_GetString("ChangedField", "PT"), time.track.logic.Shared.Rm_GetString("MinOfEmployees", "PT"), dtTask.Rows[0]["minNumberEmployees"].ToString(), minNumberEmployees.ToString());
                    logMessageEN += String.Format(time.track.logic.Shared.Rm_GetString("ChangedField", "EN"), time.track.logic.Shared.Rm_GetString("MinOfEmployees", "EN"), dtTask.Rows[0]["minNumberEmployees"].ToString(), minNumberEmployees.ToString());
                    logMessageFR += String.Format(time.track.logic.Shared.Rm_GetString("ChangedField", "FR"), time.track.logic.Shared.Rm_GetString("MinOfEmployees", "FR"), dtTask.Rows[0]["minNumberEmployees"].ToString(), minNumberEmployees.ToString());
                    logMessageES += String.Format(time.track.logic.Shared.Rm_GetString("ChangedField", "ES"), time.track.logic.Shared.Rm_GetString("MinOfEmployees", "ES"), dtTask.Rows[0]["minNumberEmployees"].ToString(), minNumberEmployees.ToString());
                }
                if (dtTask.Rows[0]["maxNumberEmployees"].ToString() != maxNumberEmployees.ToString())
                {
                    logMessagePT += String.Format(time.track.logic.Shared.Rm_GetString("ChangedField", "PT"), time.track.logic.Shared.Rm_GetString("MaxOfEmployees", "PT"), dtTask.Rows[0]["maxNumberEmployees"].ToString(), maxNumberEmployees.ToString());
                    logMessageEN += String.Format(time.track.logic.Shared.Rm_GetString("ChangedField", "EN"), time.track.logic.Shared.Rm_GetString("MaxOfEmployees", "EN"), dtTask.Rows[0]["maxNumberEmployees"].ToString(), maxNumberEmployees.ToString());
                    logMessageFR += String.Format(time.track.logic.Shared.Rm_GetString("ChangedField", "FR"), time.track.logic.Shared.Rm_GetString("MaxOfEmployees", "FR"), dtTask.Rows[0]["maxNumberEmployees"].ToString(), maxNumberEmployees.ToString());
                    logMessageES += String.Format(time.track.logic.Shared.Rm_GetString("ChangedField", "ES"), time.track.logic.Shared.Rm_GetString("MaxOfEmployees", "ES"), dtTask.Rows[0]["maxNumberEmployees"].ToString(), maxNumberEmployees.ToString());
                }
                
                // Observations is compared with the raw text box value, since it has no local
                // variable.
                if (dtTask.Rows[0]["observations"].ToString() != ASPxTextBoxObservations.Text)
                {
                    logMessagePT += String.Format(time.track.logic.Shared.Rm_GetString("ChangedField", "PT"), time.track.logic.Shared.Rm_GetString("Observations", "PT"), dtTask.Rows[0]["observations"].ToString(), ASPxTextBoxObservations.Text);
                    logMessageEN += String.Format(time.track.logic.Shared.Rm_GetString("ChangedField", "EN"), time.track.logic.Shared.Rm_GetString("Observations", "EN"), dtTask.Rows[0]["observations"].ToString(), ASPxTextBoxObservations.Text);
                    logMessageFR += String.Format(time.track.logic.Shared.Rm_GetString("ChangedField", "FR"), time.track.logic.Shared.Rm_GetString("Observations", "FR"), dtTask.Rows[0]["observations"].ToString(), ASPxTextBoxObservations.Text);
                    logMessageES += String.Format(time.track.logic.Shared.Rm_GetString("ChangedField", "ES"), time.track.logic.Shared.Rm_GetString("Observations", "ES"), dtTask.Rows[0]["observations"].ToString(), ASPxTextBoxObservations.Text);
                }
                if (dtTask.Rows[0]["card"].ToString() != card)
                {
                    logMessagePT += String.Format(time.track.logic.Shared.Rm_GetString("ChangedField", "PT"), time.track.logic.Shared.Rm_GetString("Card", "PT"), dtTask.Rows[0]["card"].ToString(), card);
                    logMessageEN += String.Format(time.track.logic.Shared.Rm_GetString("ChangedField", "EN"), time.track.logic.Shared.Rm_GetString("Card", "EN"), dtTask.Rows[0]["card"].ToString(), card);
                    logMessageFR += String.Format(time.track.logic.Shared.Rm_GetString("ChangedField", "FR"), time.track.logic.Shared.Rm_GetString("Card", "FR"), dtTask.Rows[0]["card"].ToString(), card);
                    logMessageES += String.Format(time.track.logic.Shared.Rm_GetString("ChangedField", "ES"), time.track.logic.Shared.Rm_GetString("Card", "ES"), dtTask.Rows[0]["card"].ToString(), card);
                }

                // Removes every existing child task before the machine loop recreates one per
                // checked machine, so unchecking a machine drops its child.
                TimeTrackLogic.Logic.DbMethods.deleteTaskManagementChildrens(idTaskManagement);
                // Sector links are read before any change so the loop below can tell which rows to
                // add and which to delete.
                dtSectors = TimeTrackLogic.Logic.DbMethods.GetTaskManagementSectors(idTaskManagement);
            }

            // Skipped when a new parent failed to save, since idTaskManagement is then still "-1"
            // and there is no parent to attach rows to.
            if (idTaskManagement != "-1")
            {
                // handle Machines
                try
                {

                    // Builds each child from the parent values plus the machine row. With code
                    // "11" and machine code "3", the child code is "113" and its name is "<name> -
                    // <machine name>". An unknown machine id is skipped.
                    for (int i = 0; i < ASPxCheckBoxListMachines.SelectedItems.Count; i++)
                    {
                        var idMachines = ASPxCheckBoxListMachines.SelectedItems[i].Value.ToString();
                        var machines = TimeTrackLogic.Logic.DbMethods.getMachineById(idMachines);
                        if (machines != null && machines.Rows.Count > 0)
                        {
                            var newCode = code + machines.Rows[0]["code"]?.ToString();
                            var newName = name + " - " + machines.Rows[0]["name"]?.ToString();
                            var newNameDevice = nameDevice + " - " + machines.Rows[0]["nameDevice"]?.ToString();
                            var newBarcodeNumber = newCode;
                            var newCard = machines.Rows[0]["card"].ToString();
                            // Forces a 12-digit base: longer codes keep the first 12 characters,
                            // shorter ones are left-padded with zeros, so "113" becomes
                            // "000000000113" before calculateBarcodeCheckDigit runs.
                            if (newBarcodeNumber.Length > 12)
                            {
                                newBarcodeNumber = newBarcodeNumber.Substring(0, 12);
                            }
                            while (newBarcodeNumber.Length < 12)
                            {
                                newBarcodeNumber = "0" + newBarcodeNumber;
                            }
                            newBarcodeNumber = time.track.logic.Utils.calculateBarcodeCheckDigit(newBarcodeNumber);
                            // Children are always inserted with id "-1", with the parent id and
                            // machine id in the parent and machine slots. They take the machine's
                            // card and icon, not the parent's, and an empty auxiliary code.
                            TimeTrackLogic.Logic.DbMethods.AddOrUpdateTaskManagement("-1", newCode, newName, idGroup, Convert.ToInt32(activeValue), newBarcodeNumber, idTaskManagement, idMachines, idTaskManagementUnits, minNumberEmployees, maxNumberEmployees,
                                taskManagementIndexType, indexValue, ASPxComboBoxCostCenter.Value.ToString(), newNameDevice, ASPxTextBoxObservations.Text, expectedHours, newCard,
                                machines.Rows[0]["iconName"].ToString(), machines.Rows[0]["iconBytes"] != DBNull.Value ? (byte[])machines.Rows[0]["iconBytes"] : null, "",
                                idEmployees: selectedNode == null ? "" : selectedNode.Id.ToString());

                        }
                    }
                }
                catch (Exception ex)
                {
                    // A failure here is only logged, so children created before the error stay and
                    // the sector step still runs.
                    time.track.utils.Shared.Log.Error("", ex);
                }

                // handle Sectors
                try
                {
                    // Walks every sector item, not just the selected ones. A checked sector
                    // without a link is added, an unchecked sector with a link is deleted, and
                    // unchanged sectors are untouched. For a new task dtSectors is null, so only
                    // adds occur.
                    for (int i = 0; i < ASPxCheckBoxListSectors.Items.Count; i++)
                    {
                        var idSectors = ASPxCheckBoxListSectors.Items[i].Value.ToString();
                        // Builds a DataTable.Select filter with the sector id in single quotes.
                        bool idSectorExists = (dtSectors != null && dtSectors.Select("idSectors = '" + idSectors + "'").Length != 0) ? true : false;
                        if (ASPxCheckBoxListSectors.Items[i].Selected)
                        {
                            if (idSectorExists == false)
                            {
                                TimeTrackLogic.Logic.DbMethods.AddTaskManagementSectors(idTaskManagement, idSectors, 0, false, true);
                            }
                        }
                        else
                        {
                            if (idSectorExists == true)
                            {
                                TimeTrackLogic.Logic.DbMethods.DeleteTaskManagementSectors(idTaskManagement, idSectors);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    time.track.utils.Shared.Log.Error("", ex);
                }
            }

            #region aviso
            // A returned id of "-1" means the parent save failed, and the error message then
            // depends on whether idTaskManagement is still "-1".
            if (idTask != "-1")
            {
                RefreshCostCenterTasksData(true, false);
                if (idTaskManagement != "-1")
                {
                    // Prefixes the collected field changes with the localized "TaskChanged" text;
                    // with no changes only the prefix and a space are stored.
                    logMessagePT = String.Format(time.track.logic.Shared.Rm_GetString("TaskChanged", "PT") + " " + logMessagePT);
                    logMessageEN = String.Format(time.track.logic.Shared.Rm_GetString("TaskChanged", "EN") + " " + logMessageEN);
                    logMessageFR = String.Format(time.track.logic.Shared.Rm_GetString("TaskChanged", "FR") + " " + logMessageFR);
                    logMessageES = String.Format(time.track.logic.Shared.Rm_GetString("TaskChanged", "ES") + " " + logMessageES);

                    TimeTrackLogic.Logic.Core.addSystemAudit("4a6e396f-1d89-4f5d-b315-097aa408b857", logMessagePT, logMessageEN, logMessageFR, logMessageES, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");

                    ShowAlertBox(time.track.resources.Resources.Localization.Resx.TaskUpdateSuccessfully, "Success", "TaskManagementList.aspx");
                }
                else
                {
                    // Builds a semicolon-separated summary of the new task's values per language;
                    // the index type uses ?. so a missing selection adds an empty segment.
                    logMessagePT = String.Format(time.track.logic.Shared.Rm_GetString("TaskCreated", "PT") + " " + name + " ; " + code + " ; " + activeValue.ToString() + " ; " + barcodeNumber + " ; " + minNumberEmployees.ToString() + " ; " + maxNumberEmployees.ToString() + " ; "
                        + nameDevice + " ; " + expectedHours.ToString() + " ; " + ASPxComboBoxProfile.SelectedItem.Text + " ; " + ASPxComboBoxUnit.SelectedItem.Text + " ; " + ASPxComboBoxIndexType.SelectedItem?.Text + ";" + card);
                    logMessageEN = String.Format(time.track.logic.Shared.Rm_GetString("TaskCreated", "EN") + " " + name + " ; " + code + " ; " + activeValue.ToString() + " ; " + barcodeNumber + " ; " + minNumberEmployees.ToString() + " ; " + maxNumberEmployees.ToString() + " ; "
                        + nameDevice + " ; " + expectedHours.ToString() + " ; " + ASPxComboBoxProfile.SelectedItem.Text + " ; " + ASPxComboBoxUnit.SelectedItem.Text + " ; " + ASPxComboBoxIndexType.SelectedItem?.Text + ";" + card);
                    logMessageFR = String.Format(time.track.logic.Shared.Rm_GetString("TaskCreated", "FR") + " " + name + " ; " + code + " ; " + activeValue.ToString() + " ; " + barcodeNumber + " ; " + minNumberEmployees.ToString() + " ; " + maxNumberEmployees.ToString() + " ; "
                        + nameDevice + " ; " + expectedHours.ToString() + " ; " + ASPxComboBoxProfile.SelectedItem.Text + " ; " + ASPxComboBoxUnit.SelectedItem.Text + " ; " + ASPxComboBoxIndexType.SelectedItem?.Text + ";" + card);
                    logMessageES = String.Format(time.track.logic.Shared.Rm_GetString("TaskCreated", "ES") + " " + name + " ; " + code + " ; " + activeValue.ToString() + " ; " + barcodeNumber + " ; " + minNumberEmployees.ToString() + " ; " + maxNumberEmployees.ToString() + " ; "
                        + nameDevice + " ; " + expectedHours.ToString() + " ; " + ASPxComboBoxProfile.SelectedItem.Text + " ; " + ASPxComboBoxUnit.SelectedItem.Text + " ; " + ASPxComboBoxIndexType.SelectedItem?.Text + ";" + card);

                    TimeTrackLogic.Logic.Core.addSystemAudit("4a6e396f-1d89-4f5d-b315-097aa408b855", logMessagePT, logMessageEN, logMessageFR, logMessageES, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");

                    ShowAlertBox(time.track.resources.Resources.Localization.Resx.TaskAddedSuccessfully, "Success", "TaskManagementList.aspx");
                }
            }
            else
            {
                if (idTaskManagement != "-1")
                {
                    ShowAlertBox(time.track.resources.Resources.Localization.Resx.ErrorUpdateTask, "Error");
                }
                else
                {
                    ShowAlertBox(time.track.resources.Resources.Localization.Resx.ErrorAddTask, "Error");

                }
            }
            #endregion
        }
        catch (Exception ex)
        {
            time.track.utils.Shared.Log.Error("", ex);
        }
    }

    /// <summary>
    /// Leaves the form for the list page without saving anything.
    /// </summary>
    protected void ButtonBack_Click(object sender, EventArgs e)
    {
        this.Page.Response.Redirect("~/TaskManagement/TaskManagementList.aspx");
    }

    /// <summary>
    /// Fills the barcode box from a purely numeric code. The code is cut or zero-padded to 12
    /// digits, passed through calculateBarcodeCheckDigit, and the first character of that result is
    /// dropped. For "12345678901234" the base becomes "123456789012"; any non-digit in the code
    /// clears the box instead.
    /// </summary>
    protected void ASPxButtonGenerateBarcode_Click(object sender, EventArgs e)
    {
        bool val = Regex.IsMatch(ASPxTextBoxCode.Text, @"^\d+$");
        if (val == true)
        {
            var result = ASPxTextBoxCode.Text;
            if (result.Length > 12)
            {
                result = result.Substring(0, 12);
            }
            while (result.Length < 12)
            {
                result = "0" + result;
            }
            var barcodeNumber = time.track.logic.Utils.calculateBarcodeCheckDigit(result);
            ASPxTextBoxBarcodeNumber.Text = barcodeNumber.Remove(0, 1);
        }
        else
        {
            ASPxTextBoxBarcodeNumber.Text = "";
        }
    }

    protected void ASPxButtonDeletePhoto_Click(object sender, EventArgs e)
    {
        // Sets the bytes to an empty array and the name to empty, so the next save passes no icon
        // name with zero bytes. The preview is cleared by an empty URL.
        iconFileBytes = new byte[0];
        iconFileName = "";
        iconPath = "";
        ASPxImagePhoto.ImageUrl = iconPath;
        ASPxImagePhoto.DataBind();

    }

    /// <summary>
    /// Handles an icon upload. It keeps the original bytes for the save and writes a scaled JPEG
    /// copy into the icons folder under the uploaded file name, which replaces any earlier file of
    /// that name. It also builds a preview URL made distinct by a random "r" parameter.
    /// </summary>
    protected void UploadControl_FileUploadComplete(object sender, FileUploadCompleteEventArgs e)
    {
        // Path.GetFileName drops any client-side folder part, so only the bare name is joined with
        // IconsPath.
        iconFileName = System.IO.Path.GetFileName(e.UploadedFile.FileName);
        iconFileBytes = e.UploadedFile.FileBytes;
        var file = System.IO.Path.Combine(TimeTrackLogic.IconsPath, iconFileName);
        // The scaled image is what lands on disk, while iconFileBytes keeps the unscaled upload
        // for storage with the task.
        var bm = new Bitmap(System.Drawing.Image.FromStream(e.UploadedFile.FileContent));
        bm = time.track.logic.Utils.ScaleImage(bm, out bool ScaleFactorApplied);
        bm.Save(file, ImageFormat.Jpeg);

        Guid myuuid = Guid.NewGuid();
        string uuidAsString = Convert.ToBase64String(myuuid.ToByteArray());
        uuidAsString =uuidAsString.Replace("=", "");
        uuidAsString =uuidAsString.Replace("+", "");
        iconPath = TimeTrackLogic.IconsUrl + iconFileName + "?r=" + uuidAsString;
        ASPxImagePhoto.ImageUrl = iconPath;
        ASPxImagePhoto.DataBind();

        // Returns the preview URL as callback data so the client side of the upload control can
        // receive the new image address.
        e.CallbackData = iconPath;
    }
}
