/*
 * Lists the devices from the logged user's EmployeeDetails.DeviceList through ShowList, once the
 * devices read function is granted.
 */
using System;
using DevExpress.Web;
using time.track.logic;
using time.track.resources.Resources.Localization;

/// <summary>The devices, each opening DeviceDetails; DeviceDetails returns here.</summary>
public partial class DeviceList : BasePageExtended
{
    protected ASPxImage PageHeaderImage;
    protected ASPxLabel PageHeaderLabel;
    protected ASPxButton ButtonNew;
    protected ASPxGridView ASPxGridView1;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!ValidateUserAccess(Oids.idFunctionstimetrackPortalConfigurationsDevicesRead)) return;
        // ShowList sets New's visibility from the create function on the first load only. The grid
        // is rebound on every request, postbacks included.
        ShowList(PageHeaderLabel, ButtonNew, ASPxGridView1, "ParentDevices", "Devices", Resx.Devices, Resx.Devices, "Devices", Oids.idFunctionstimetrackPortalConfigurationsDevicesCreate, TimeTrackLogic.Logic.EmployeeDetails.DeviceList);
    }

    protected void ButtonNew_Click(object sender, EventArgs e)
    {
        Response.Redirect("~/Devices/DeviceDetails.aspx");
    }
}
