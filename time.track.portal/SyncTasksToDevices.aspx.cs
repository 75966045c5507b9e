/*
 * Pushes chosen task work codes to chosen ADMS devices, removes them, or wipes every listed task's
 * code from a device. Page_Load checks access and sets localized texts. On the first request only,
 * it fills the device list box and the DtTasks table, then binds DtTasks to the grid on every
 * request. The sync handler reads devices from the list box inside the drop-down and tasks from
 * the grid's selected keys. It looks each task up in DtTasks, writes an audit entry, and calls
 * DbMethods with the device serial number for the task's code and its children's codes.
 */
using DevExpress.Web;
using System;
using System.Collections.Generic;
using System.Data;
using time.track.logic;
using Resources = time.track.resources.Resources;
using time.track.utils;
using Shared = time.track.utils.Shared;

public class SyncTasksToDevices : BasePageExtended
{
    protected System.Web.UI.UpdatePanel UpdatePanel1;
    protected ASPxImage PageHeaderImage;
    protected ASPxLabel PageHeaderLabel;
    protected ASPxButton Button1;
    protected ASPxButton ASPxButtonClear;
    protected ASPxLabel ASPxLabel1;
    protected ASPxDropDownEdit ASPxDropDownEdit1;
    protected ASPxCheckBox ASPxCheckBoxDelete;
    protected ASPxGridView ASPxGridView1;
    protected GenericExport btnExport;

    private void Page_Load(object sender, EventArgs e)
    {
        // When access is refused the handler stops here, so no texts are set and the grid is not
        // bound on this request.
        if (!ValidateUserAccess(Oids.idFunctionstimetrackPortalDevicesSync, TimeTrackLogic.fLicence.ModuleTaskManagement))
            return;

        loadLanguageResources();

        // DtTasks is filled only on the first plain GET, yet it is read on every later request,
        // including callbacks and the click handlers.
        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("DeviceSynchronization", "");
            loadInitialData();
        }

        // The key field must match the column that ButtonSync_Click reads with
        // GetSelectedFieldValues, and the filter it builds on DtTasks.
        ASPxGridView1.KeyFieldName = "idTaskManagement";
        // Binding on every request gives the grid its rows before a click handler asks for the
        // selected field values.
        ASPxGridView1.DataSource = DtTasks;
        ASPxGridView1.DataBind();
    }

    # region Load Resources and Initial Data

    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(Resources.Localization.Resx.TaskManagement, Resources.Localization.Resx.Devices);
        SetActiveMenuItems("ParentTaskManagement", "SyncTasksToDevices");
        ConfigureGridResources(ASPxGridView1);

        PageHeaderLabel.Text = Resources.Localization.Resx.Devices;

        Button1.Text = Resources.Localization.Resx.Synchronize;
        ASPxLabel1.Text = Resources.Localization.Resx.Devices + ":";
        ASPxCheckBoxDelete.Text = Resources.Localization.Resx.Delete;
        ASPxButtonClear.Text = Resources.Localization.Resx.ClearAllTasksFromDevice;
    }

    private void loadInitialData()
    {
        // The list box sits inside the drop-down's template, so it is reached by its ID rather
        // than as a field. Its item values are IdDevices, which the handlers pass on as idDevice.
        ASPxListBox listBox = (ASPxListBox)ASPxDropDownEdit1.FindControl("listBox");
        listBox.Items.Clear();
        listBox.DataSource = EmployeeDetails.DeviceEnabledWithoutSystemList;
        listBox.ValueField = "IdDevices";
        listBox.TextField = "name";
        listBox.DataBind();

        DtTasks = DbMethods.getAllTaskManagement("", false, EmployeeDetails.User.IdUsers.ToString(), true, false, false);
    }

    #endregion

    protected void ButtonSync_Click(object sender, EventArgs e)
    {
        ASPxListBox listBox = (ASPxListBox)ASPxDropDownEdit1.FindControl("listBox");
        // Devices are checked before tasks, so with neither chosen only the device warning
        // appears.
        if (listBox.SelectedItems.Count == 0)
        {
            ShowAlertBox(Resources.Localization.Resx.YouMustSelectADevice, "Warning");
            return;
        }

        List<object> keys = ASPxGridView1.GetSelectedFieldValues("idTaskManagement");

        if (keys.Count == 0)
        {
            ShowAlertBox(Resources.Localization.Resx.YouMustSelectAtLeastOneEmployee, "Warning");
            return;
        }

        foreach (var item in listBox.SelectedItems)
        {
            string idDevice = ((ListEditItem)item).Value.ToString();

            DataTable dtDevice = DbMethods.getDevicesById(idDevice);
            // Devices with no row or with isAdms false are skipped without any message. The
            // success alert still shows at the end.
            if (dtDevice != null && dtDevice.Rows.Count > 0 && Convert.ToBoolean(dtDevice.Rows[0]["isAdms"]))
            {
                foreach (object key in keys)
                {
                    string idTask = key.ToString();

                    // Doubling apostrophes keeps a key from breaking the quoted DataTable filter
                    // expression. A key with no matching row in DtTasks is skipped.
                    DataRow[] dr = DtTasks.Select("idTaskManagement = '" + idTask.Replace("'", "''") + "'");
                    if (dr.Length == 0)
                        continue;

                    // The checkbox picks one branch for the whole run, so a single click either
                    // deletes or adds every chosen task on every chosen device.
                    if (ASPxCheckBoxDelete.Checked)
                    {
                        string code = dr[0]["code"].ToString();
                        string desc = dr[0]["name"].ToString().Trim();
                        // One audit entry is written per task per device, with the message built
                        // from the same resource key in four languages. For example, 2 ADMS
                        // devices and 3 tasks give 6 entries.
                        string Message = string.Format(Shared.Rm_GetString("SyncTasksDevicesChecked", "PT"), desc, dtDevice.Rows[0]["name"].ToString(), Shared.Rm_GetString("Delete", "PT"));
                        string System_Description = string.Format(Shared.Rm_GetString("SyncTasksDevicesChecked", "EN"), desc, dtDevice.Rows[0]["name"].ToString(), Shared.Rm_GetString("Delete", "EN"));
                        string System_Description1 = string.Format(Shared.Rm_GetString("SyncTasksDevicesChecked", "FR"), desc, dtDevice.Rows[0]["name"].ToString(), Shared.Rm_GetString("Delete", "FR"));
                        string System_Description2 = string.Format(Shared.Rm_GetString("SyncTasksDevicesChecked", "ES"), desc, dtDevice.Rows[0]["name"].ToString(), Shared.Rm_GetString("Delete", "ES"));

                        // The audit is written before the device call, so it is recorded even if
                        // the delete that follows fails.
                        Core.addSystemAudit("4a6e396f-1d89-4f5d-b315-097aa408b859", Message, System_Description, System_Description1, System_Description2, EmployeeDetails.User.IdUsers.ToString(), "Portal");

                        // The parent's code is deleted first, then each child code returned for
                        // the task, all keyed by the device's serialNumber.
                        DbMethods.DeleteWorkCodeFromDevice(code, dtDevice.Rows[0]["serialNumber"].ToString(), idDevice, EmployeeDetails.User.IdUsers.ToString());
                        DataTable dtChilds = DbMethods.getTaskManagementChildrens(dr[0]["idTaskManagement"].ToString());
                        if (dtChilds != null && dtChilds.Rows.Count > 0)
                        {
                            for (int x = 0; x < dtChilds.Rows.Count; x++)
                            {
                                string code2 = dtChilds.Rows[x]["code"].ToString();
                                DbMethods.DeleteWorkCodeFromDevice(code2, dtDevice.Rows[0]["serialNumber"].ToString(), idDevice, EmployeeDetails.User.IdUsers.ToString());
                            }
                        }
                    }
                    else
                    {
                        string code = dr[0]["code"].ToString();
                        string desc = dr[0]["name"].ToString().Trim();
                        // A non-blank nameDevice takes the place of name as the text sent to the
                        // device. For example, name "Assembly " with nameDevice "" gives
                        // "Assembly", while nameDevice "ASM" gives "ASM".
                        string desc1 = dr[0]["nameDevice"].ToString().Trim();
                        if (desc1 != "")
                            desc = desc1;

                        string Message = string.Format(Shared.Rm_GetString("SyncTasksDevices", "PT"), desc, dtDevice.Rows[0]["name"].ToString());
                        string System_Description = string.Format(Shared.Rm_GetString("SyncTasksDevices", "EN"), desc, dtDevice.Rows[0]["name"].ToString());
                        string System_Description1 = string.Format(Shared.Rm_GetString("SyncTasksDevices", "FR"), desc, dtDevice.Rows[0]["name"].ToString());
                        string System_Description2 = string.Format(Shared.Rm_GetString("SyncTasksDevices", "ES"), desc, dtDevice.Rows[0]["name"].ToString());
                        Core.addSystemAudit("4a6e396f-1d89-4f5d-b315-097aa408b859", Message, System_Description, System_Description1, System_Description2, EmployeeDetails.User.IdUsers.ToString(), "Portal");

                        DbMethods.AddWorkCodeToDevice(code, desc, dtDevice.Rows[0]["serialNumber"].ToString(), idDevice, EmployeeDetails.User.IdUsers.ToString());
                        DataTable dtChilds = DbMethods.getTaskManagementChildrens(dr[0]["idTaskManagement"].ToString());
                        if (dtChilds != null && dtChilds.Rows.Count > 0)
                        {
                            for (int x = 0; x < dtChilds.Rows.Count; x++)
                            {
                                string code2 = dtChilds.Rows[x]["code"].ToString();
                                // Unlike the parent, a child's name is used untrimmed when its
                                // nameDevice is blank.
                                string desc2 = dtChilds.Rows[x]["name"].ToString();
                                string desc21 = dtChilds.Rows[x]["nameDevice"].ToString().Trim();
                                if (desc21 != "")
                                    desc2 = desc21;

                                // Each child gets its own add call with the same serial number and
                                // device id as the parent.
                                DbMethods.AddWorkCodeToDevice(code2, desc2, dtDevice.Rows[0]["serialNumber"].ToString(), idDevice, EmployeeDetails.User.IdUsers.ToString());
                            }
                        }
                    }
                }
            }
        }

        this.ShowAlertBox(Resources.Localization.Resx.ProcessFinished, "Success");
    }

    /// <summary>
    /// For every selected ADMS device, removes the work code of every listed task (machine copies
    /// are listed too), as the Delete path removes one.
    /// </summary>
    protected void ASPxButtonClear_Click(object sender, EventArgs e)
    {
        // The grid selection and the Delete checkbox play no part here. Only the chosen devices
        // matter.
        ASPxListBox listBox = (ASPxListBox)ASPxDropDownEdit1.FindControl("listBox");
        if (listBox.SelectedItems.Count == 0)
        {
            ShowAlertBox(Resources.Localization.Resx.YouMustSelectADevice, "Warning");
            return;
        }

        foreach (var item in listBox.SelectedItems)
        {
            string idDevice = ((ListEditItem)item).Value.ToString();

            DataTable dtDevice = DbMethods.getDevicesById(idDevice);
            if (dtDevice != null && dtDevice.Rows.Count > 0 && Convert.ToBoolean(dtDevice.Rows[0]["isAdms"]))
            {
                // Every row in DtTasks is used whether or not it is selected. No audit entry is
                // written, and child codes are not fetched separately.
                foreach (DataRow dr in DtTasks.Rows)
                    DbMethods.DeleteWorkCodeFromDevice(dr["code"].ToString(), dtDevice.Rows[0]["serialNumber"].ToString(), idDevice, EmployeeDetails.User.IdUsers.ToString());
            }
        }

        this.ShowAlertBox(Resources.Localization.Resx.ProcessFinished, "Success");
    }
}
