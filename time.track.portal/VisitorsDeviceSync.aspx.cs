/*
 * Queues device commands that send selected visitors to selected terminals, or delete them from
 * those terminals. Page_Load checks access and localises the page. On the first request it fills
 * the device list box and loads every visitor into a session list; later requests rebind the grid
 * from that list. ButtonSync_Click pairs each selected device with each selected grid row and adds
 * one command per pair through AddCommandsDeviceDto.
 */
using DevExpress.Web;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using time.track.logic;
using time.track.logic.Dtos;

public partial class VisitorsDeviceSync : BasePageExtended
{
    protected UpdatePanel UpdatePanel1;
    protected ASPxImage PageHeaderImage;
    protected ASPxLabel PageHeaderLabel;
    protected ASPxButton Button1;
    protected ASPxLabel ASPxLabel1;
    protected ASPxDropDownEdit ASPxDropDownEdit1;
    protected ASPxCheckBox ASPxCheckBoxDelete;
    protected ASPxGridView ASPxGridView1;

    protected GenericExport btnExport;

    /// <summary>
    /// Only chooses the breadcrumb and active menu entries; access is checked with the same
    /// function id for every option.
    /// </summary>
    private string option = "";

    #region Properties

    /// <summary>
    /// Session copy of all visitors, loaded on the first request; ButtonSync_Click looks up the
    /// selected rows here rather than in the database.
    /// </summary>
    public List<VisitorDto> VisitorList { get => GetSessionValue<List<VisitorDto>>("VisitorList"); set => SetSessionValue("VisitorList", value); }

    #endregion Properties

    #region Page Events

    private void Page_Load(object sender, EventArgs e)
    {
        option = Request.QueryString["option"] != null ? Request.QueryString["option"].ToString() : "1";

        if (!ValidateUserAccess(Oids.idFunctionstimetrackPortalDevicesSync))
        {
            return;
        }

        loadLanguageResources();

        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("SendToTerminals");
            loadInitialData();
        }
        else
        {
            BindGridView();
        }
    }

    #endregion Page Events

    #region Private Functions

    private void BindGridView()
    {
        ASPxGridView1.DataSource = VisitorList;
        ASPxGridView1.DataBind();
    }
    private void loadLanguageResources()
    {
        PageHeaderLabel.Text = time.track.resources.Resources.Localization.Resx.SendToTerminals;

        if (option == "1")
        {
            UpdateBreadcrumbText(time.track.resources.Resources.Localization.Resx.Visitors, PageHeaderLabel.Text);
            SetActiveMenuItems("ParentVisitors", "VisitorsDeviceSync");
        }
        else if (option == "2")
        {
            UpdateBreadcrumbText(time.track.resources.Resources.Localization.Resx.Sport, PageHeaderLabel.Text);
            SetActiveMenuItems("ParentSport", "ClientsDeviceSync");
        }
        ConfigureGridResources(ASPxGridView1);


        Button1.Text = time.track.resources.Resources.Localization.Resx.Synchronize;
        ASPxLabel1.Text = time.track.resources.Resources.Localization.Resx.Devices + ":";
        ASPxCheckBoxDelete.Text = time.track.resources.Resources.Localization.Resx.Delete;
    }



    private void loadInitialData()
    {
        // The device list box sits inside the drop-down template and is found by the ID "listBox";
        // ButtonSync_Click relies on the same lookup.
        ASPxListBox listBoxDevices = (ASPxListBox)ASPxDropDownEdit1.FindControl("listBox");
        listBoxDevices.Items.Clear();
        listBoxDevices.DataSource = TimeTrackLogic.Logic.EmployeeDetails.DeviceEnabledWithoutSystemList;
        // Items carry IdDevices as their value, which ButtonSync_Click parses back into a Guid.
        listBoxDevices.ValueField = "IdDevices";
        listBoxDevices.TextField = "name";
        listBoxDevices.DataBind();

        VisitorList = TimeTrackLogic.Logic.Database.GetAllVisitorDto(true);

        BindGridView();
    }

    #endregion Private Functions

    #region Componentes Form Buttons Events

    protected void ButtonSync_Click(object sender, EventArgs e)
    {
        ASPxListBox listBoxDevice = (ASPxListBox)ASPxDropDownEdit1.FindControl("listBox");

        // Both a device and at least one grid row must be selected; otherwise a warning is shown
        // and no command is added.
        if (listBoxDevice.SelectedItems.Count == 0)
        {
            ShowAlertBox(time.track.resources.Resources.Localization.Resx.YouMustSelectADevice, "Warning");
            return;
        }

        var selectedKeys = ASPxGridView1.GetSelectedFieldValues("IdVisitors");

        if (selectedKeys.Count == 0)
        {
            ShowAlertBox(time.track.resources.Resources.Localization.Resx.YouMustSelectAtLeastOneEmployee, "Warning");
            return;
        }

        //CRIAR COMANDO NA TABELA
        foreach (ListEditItem itemDevice in listBoxDevice.SelectedItems)
        {
            Guid idDevices = Guid.Parse(itemDevice.Value.ToString());
            // Selected devices not found in DeviceList are skipped without a message.
            if (TimeTrackLogic.Logic.EmployeeDetails.DeviceList.FirstOrDefault(x => x.IdDevices == idDevices) != null)
            {
                foreach (var item in selectedKeys)
                {
                    Guid idVisitors = Guid.Parse(item.ToString());
                    VisitorDto visitorDto = VisitorList.FirstOrDefault(x => x.IdVisitors == idVisitors);
                    if (visitorDto != null)
                    {
                        // With Delete checked, only a delete command carrying the visitor number
                        // is queued for that pair, and the send command is skipped.
                        if (ASPxCheckBoxDelete.Checked)
                        {
                            TimeTrackLogic.Logic.Core.AddCommandsDeviceDto(idDevices, Oids.idCommandsDeleteUsers, string.Format("Eliminar utilizador número {0} do terminal", visitorDto.Number), visitorDto.Number.ToString());
                            continue;
                        }

                        // Pipe-delimited payload of 16 fields: the visitor number followed by
                        // fixed flag and number values that are the same for every visitor.
                        TimeTrackLogic.Logic.Core.AddCommandsDeviceDto(idDevices, Oids.idCommandsSendUser,
                            string.Format("Enviar utilizador número {0} para o terminal", visitorDto.Number),
                            string.Format("{0}|{1}|{2}|{3}|{4}|{5}|{6}|{7}|{8}|{9}|{10}|{11}|{12}|{13}|{14}|{15}", visitorDto.Number,
                                        true, true, false, false, true, 99, 15, false, true, true, true, true, true, true, true));
                    }
                }
            }

        }
        // Shown after the loops, however many commands were queued.
        ShowAlertBox(time.track.resources.Resources.Localization.Resx.InformationSavedDatabase, "Success");
    }

    #endregion Componentes Form Buttons Events

    #region Grelhas Events
    /// <summary>
    /// Cancels the grid edit and instead writes the new privilege value into the first _dtEmployees
    /// row whose idEmployees matches the edited key; if no row matches, the table is left
    /// unchanged.
    /// </summary>
    protected void ASPxGridView1_RowUpdating(object sender, DevExpress.Web.Data.ASPxDataUpdatingEventArgs e)
    {
        ASPxGridView1.CancelEdit();
        e.Cancel = true;

        DataRow[] dr = _dtEmployees.Select(String.Format("idEmployees = '{0}'", e.Keys["idEmployees"].ToString()));
        if (dr.Length > 0)
        {
            dr[0]["privilege"] = e.NewValues["privilege"].ToString();
        }
    }



    #endregion Grelhas Events

}
