/*
 * Lists the logged user's departments through ShowList, which sets the header, menu and New button
 * and rebinds the grid on every request.
 */
using System;
using DevExpress.Web;
using time.track.logic;
using time.track.resources.Resources.Localization;

/// <summary>The user's departments, each opening DepartmentDetails; DepartmentDetails returns here.</summary>
public partial class DepartmentList : BasePageExtended
{
    protected ASPxImage PageHeaderImage;
    protected ASPxLabel PageHeaderLabel;
    protected ASPxButton ButtonNew;
    protected ASPxGridView ASPxGridView1;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!ValidateUserAccess()) return;
        // The rows come from EmployeeDetails.DepartmentList. New is shown only with the
        // departments create function, decided on the first load.
        ShowList(PageHeaderLabel, ButtonNew, ASPxGridView1, "ParentSettings", "Departments", Resx.Settings, Resx.Departments, "Departments", Oids.idFunctionstimetrackPortalConfigurationsDepartmentsCreate, TimeTrackLogic.Logic.EmployeeDetails.DepartmentList);
    }

    protected void ButtonNew_Click(object sender, EventArgs e)
    {
        Response.Redirect("~/Configurations/DepartmentDetails.aspx");
    }
}
