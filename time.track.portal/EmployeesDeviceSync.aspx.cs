/*
 * Lists employees with their credential flags and lets the user queue, for each chosen device and
 * each selected employee, either a send-user or a delete-user command. The first request loads the
 * device list box and the full employee table into _dtAllEmployees, with a copy in _dtEmployees.
 * After that, each request binds the grid to _dtEmployees. Consult filters and sorts
 * _dtAllEmployees by the departments chosen in the tree. Grid edits change only the privilege
 * column in _dtEmployees, and the sync handler reads each employee's fields from that same table.
 */
using DevExpress.Web;
using DevExpress.Web.ASPxTreeList;
using time.track.logic;
using time.track.logic.Dtos;
using time.track.resources.Resources.Localization;
using time.track.utils;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

public partial class EmployeesDeviceSync : BasePageExtended
{
    /// <summary>
    /// Read-only captions. Most come from Resx, but textBiophoto is a fixed literal and
    /// textFaceVisibleLight is the face caption with " v2" appended.
    /// </summary>
    public string textPassword
    {
        get
        {
            return Resx.Password;
        }
    }

    public string textCard
    {
        get
        {
            return Resx.Card;
        }
    }

    public string textFP
    {
        get
        {
            return Resx.Fingerprint;
        }
    }

    public string textFace
    {
        get
        {
            return Resx.Face;
        }
    }

    public string textFaceVisibleLight
    {
        get
        {
            return Resx.Face + " v2";
        }
    }

    public string textBiophoto
    {
        get
        {
            return "Biophoto";
        }
    }

    public string textPalm
    {
        get
        {
            return Resx.Palm;
        }
    }

    private void Page_Load(object sender, EventArgs e)
    {
        // The access check runs before anything else, so a user without this function gets no
        // captions, data or grid binding.
        if (!ValidateUserAccess(Oids.idFunctionstimetrackPortalDevicesSync))
            return;

        loadLanguageResources();

        // The device list and employee table load only on the first request; callbacks and
        // postbacks keep whatever _dtEmployees already holds.
        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("EmployeesOnDevices", "");

            // Reset cache
            _dtAllEmployees = null;
            loadInitialData();

            // Get Employees
            _dtAllEmployees = TimeTrackLogic.Logic.DbMethods.GetEmployeesDetailAccess();
            // The grid works on a copy so that filtering and privilege edits never change the full
            // table that RefreshGridView filters from.
            _dtEmployees = _dtAllEmployees.Copy();
        }

        // This runs on every request, so the grid rebinds to the current _dtEmployees even after a
        // callback.
        ASPxGridView1.KeyFieldName = "idEmployees";
        ASPxGridView1.DataSource = _dtEmployees;
        ASPxGridView1.DataBind();
    }

    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(Resx.Devices, Resx.EmployeesOnDevices);

        SetActiveMenuItems("ParentDevices", "EmployeesOnDevices");

        ConfigureGridResources(ASPxGridView1);

        PageHeaderLabel.Text = Resx.EmployeesOnDevices;
        ASPxLabel000.Text = Resx.Department + ":";

        Button1.Text = Resx.Synchronize;
        ASPxLabel1.Text = Resx.Devices + ":";
        ASPxCheckBoxDelete.Text = Resx.Delete;
        ASPxCheckBoxSendPassword.Text = Resx.SendPasswords;
        ASPxCheckBoxSendCard.Text = Resx.SendCards;
        ASPxCheckBoxSendFingerPrint.Text = Resx.SendFingerprints;
        ASPxCheckBoxSendFace.Text = Resx.SendFaces;
        ASPxCheckBoxSendVisibleLight.Text = Resx.SendFacesV2;
        ASPxCheckBoxSendPalm.Text = Resx.SendPalms;
        ASPxCheckBoxSendBioPhoto.Text = Resx.SendPhotos;
        ASPxButtonConsult.Text = Resx.Consult;
    }

    private void loadInitialData()
    {
        // The list box sits inside the dropdown edit and has to be found by ID; its values are
        // device ids that ButtonSync_Click later parses as GUIDs.
        ASPxListBox listBox = (ASPxListBox)ASPxDropDownEdit1.FindControl("listBox");

        // Empty ListBox
        listBox.Items.Clear();

        listBox.DataSource = TimeTrackLogic.Logic.EmployeeDetails.DeviceEnabledWithoutSystemList;
        listBox.ValueField = "IdDevices";
        listBox.TextField = "name";
        listBox.DataBind();
    }

    private void RefreshGridView()
    {

        // Builds a filter expression with one equality clause per selected department, joined by
        // OR. Two nodes give "idDepartment = 'a' OR idDepartment = 'b'".
        string FilterValues = "";

        foreach (var node in SelectionTree.TreeDeps.GetSelectedNodes())
        {
            if (FilterValues != "")
            {
                FilterValues += " OR ";
            }

            FilterValues += string.Format("idDepartment = '{0}'", (node.DataItem as TreeDto).Id.ToString());
        }

        _dtEmployees = time.track.logic.Utils.FilterTable(_dtAllEmployees, FilterValues);
        DataView dv = _dtEmployees.DefaultView;
        // ToTable materialises the view in "number" order, so the grid and the sync loop see
        // employees sorted by number.
        dv.Sort = "number";
        _dtEmployees = dv.ToTable();

        ASPxGridView1.DataSource = _dtEmployees;
        ASPxGridView1.KeyFieldName = "idEmployees";
        ASPxGridView1.DataBind();
    }

    protected void ButtonSync_Click(object sender, EventArgs e)
    {

        ASPxListBox listBox = (ASPxListBox)ASPxDropDownEdit1.FindControl("listBox");

        // Both a device and at least one employee must be selected; otherwise a warning is shown
        // and no command is queued.
        if (listBox.SelectedItems.Count == 0)
        {
            ShowAlertBox(Resx.YouMustSelectADevice, "Warning");
            return;
        }

        List<object> EmployeesSelectedList = ASPxGridView1.GetSelectedFieldValues("idEmployees");

        if (EmployeesSelectedList.Count == 0)
        {
            ShowAlertBox(Resx.YouMustSelectAtLeastOneEmployee, "Warning");
            return;
        }


        // One command is queued for each pair of device and employee, so 2 devices and 3 employees
        // give 6 commands.
        foreach (ListEditItem itm in listBox.SelectedItems)
        {
            Guid idDevices = Guid.Parse(itm.Value.ToString());
            // The device is looked up in DeviceList, which is a different list from the one that
            // fills the list box; ids not found there are skipped without a message.
            DeviceDto device = TimeTrackLogic.Logic.EmployeeDetails.DeviceList.FirstOrDefault(x => x.IdDevices == idDevices);

            if (device != null)
            {
                foreach (var item in EmployeesSelectedList)
                {
                    Guid idEmployee = Guid.Parse(item.ToString());
                    // Fields come from _dtEmployees, so a privilege changed in the grid through
                    // RowUpdating is the value sent.
                    DataRow[] registosEmp = _dtEmployees.Select("idEmployees = '" + idEmployee + "'");
                    if (registosEmp.Length > 0)
                    {
                        int number = Convert.ToInt32(registosEmp[0]["number"]);
                        int privilege = Convert.ToInt32(registosEmp[0]["privilege"]);
                        bool password = Convert.ToBoolean(registosEmp[0]["password"]);
                        bool card = Convert.ToBoolean(registosEmp[0]["card"]);
                        bool fingerprint = Convert.ToBoolean(registosEmp[0]["fingerPrint"]);
                        bool face = Convert.ToBoolean(registosEmp[0]["face"]);
                        bool group = true;
                        bool visibleLightFace = Convert.ToBoolean(registosEmp[0]["face"]);

                        // The Delete checkbox sends only the employee number. Otherwise the
                        // payload has 16 pipe-separated fields: number, the five employee flags
                        // with group always true, privilege, the constant 15, visibleLightFace,
                        // then the seven Send checkbox states. Booleans are written as True or
                        // False, e.g. "7|True|False|True|False|True|0|15|False|True|…".
                        if (ASPxCheckBoxDelete.Checked)
                            TimeTrackLogic.Logic.Core.AddCommandsDeviceDto(idDevices, Oids.idCommandsDeleteUsers, string.Format("Eliminar utilizador número {0} do terminal", number), number.ToString());
                        else
                            TimeTrackLogic.Logic.Core.AddCommandsDeviceDto(idDevices, Oids.idCommandsSendUser, string.Format("Enviar utilizador número {0} para o terminal", number), string.Format("{0}|{1}|{2}|{3}|{4}|{5}|{6}|{7}|{8}|{9}|{10}|{11}|{12}|{13}|{14}|{15}", number, password, card, fingerprint, face, group, privilege, 15, visibleLightFace, ASPxCheckBoxSendPassword.Checked, ASPxCheckBoxSendCard.Checked, ASPxCheckBoxSendFingerPrint.Checked, ASPxCheckBoxSendFace.Checked, ASPxCheckBoxSendPalm.Checked, ASPxCheckBoxSendVisibleLight.Checked, ASPxCheckBoxSendBioPhoto.Checked));

                    }
                }


            }


        }

        // The success alert appears once the loops end, even if every device or employee was
        // skipped.
        ShowAlertBox(Resx.ProcessFinished, "Success");
    }

    protected void ASPxButtonConsult_Click(object sender, EventArgs e)
    {
        // Each of the four audit texts fills one localized template with five values: the feature
        // name, the selected departments text, the selected devices text, and the
        // "ConvertCardNumber" and "Delete" labels.
        string textoPT = string.Format(time.track.logic.Shared.Rm_GetString("ConsultEmployeesDeviceSync", "PT"), time.track.logic.Shared.Rm_GetString("DeviceSynchronization", "PT"), SelectionTree.DdNodes.Text, ASPxDropDownEdit1.Text, time.track.logic.Shared.Rm_GetString("ConvertCardNumber", "PT"), time.track.logic.Shared.Rm_GetString("Delete", "PT"));
        string textoEN = string.Format(time.track.logic.Shared.Rm_GetString("ConsultEmployeesDeviceSync", "EN"), time.track.logic.Shared.Rm_GetString("DeviceSynchronization", "EN"), SelectionTree.DdNodes.Text, ASPxDropDownEdit1.Text, time.track.logic.Shared.Rm_GetString("ConvertCardNumber", "EN"), time.track.logic.Shared.Rm_GetString("Delete", "EN"));
        string textoFR = string.Format(time.track.logic.Shared.Rm_GetString("ConsultEmployeesDeviceSync", "FR"), time.track.logic.Shared.Rm_GetString("DeviceSynchronization", "FR"), SelectionTree.DdNodes.Text, ASPxDropDownEdit1.Text, time.track.logic.Shared.Rm_GetString("ConvertCardNumber", "FR"), time.track.logic.Shared.Rm_GetString("Delete", "FR"));
        string textoES = string.Format(time.track.logic.Shared.Rm_GetString("ConsultEmployeesDeviceSync", "ES"), time.track.logic.Shared.Rm_GetString("DeviceSynchronization", "ES"), SelectionTree.DdNodes.Text, ASPxDropDownEdit1.Text, time.track.logic.Shared.Rm_GetString("ConvertCardNumber", "ES"), time.track.logic.Shared.Rm_GetString("Delete", "ES"));

        // The audit is written before the grid is refreshed, so it is recorded even if the refresh
        // fails.
        TimeTrackLogic.Logic.Core.addSystemAudit("4a6e396f-1d89-4f5d-b315-097aa408b859", textoPT, textoEN, textoFR, textoES, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");

        RefreshGridView();
    }

    protected void ASPxGridView1_RowUpdating(object sender, DevExpress.Web.Data.ASPxDataUpdatingEventArgs e)
    {
        // Both the grid edit and the update are cancelled so that the data source is never
        // written; the new privilege is stored only in the in-memory row below.
        ASPxGridView1.CancelEdit();
        e.Cancel = true;

        DataRow[] DataRows = _dtEmployees.Select(string.Format("idEmployees = '{0}'", e.Keys["idEmployees"].ToString()));
        if (DataRows.Length > 0)
        {
            // The value is stored as a string, and ButtonSync_Click later converts it with
            // Convert.ToInt32.
            DataRows[0]["privilege"] = e.NewValues["privilege"].ToString();
        }
    }
}
