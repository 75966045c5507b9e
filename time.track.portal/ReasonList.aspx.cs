/*
 * Lists absence reasons by handing the inherited ShowList everything it needs: the header label,
 * the New button, the grid, the menu keys, the titles, the audit name, the permission id for New
 * and EmployeeDetails.ReasonList. ButtonNew_Click opens an empty ReasonDetails.
 */
using System;
using DevExpress.Web;
using time.track.logic;
using time.track.resources.Resources.Localization;

/// <summary>The absence reasons, each opening ReasonDetails; ReasonDetails returns here.</summary>
public partial class ReasonList : BasePageExtended
{
    protected ASPxImage PageHeaderImage;
    protected ASPxLabel PageHeaderLabel;
    protected ASPxButton ButtonNew;
    protected ASPxGridView ASPxGridView1;

    protected void Page_Load(object sender, EventArgs e)
    {
        // Called without a function id; the permission id for New is passed to ShowList instead.
        if (!ValidateUserAccess()) return;
        ShowList(PageHeaderLabel, ButtonNew, ASPxGridView1, "ParentSettings", "ReasonList", Resx.Settings, Resx.ReasonsForAbsence, "ReasonsForAbsence", Oids.idFunctionstimetrackPortalConfigurationsReasonListNew, TimeTrackLogic.Logic.EmployeeDetails.ReasonList);
    }

    protected void ButtonNew_Click(object sender, EventArgs e)
    {
        Response.Redirect("~/Configurations/ReasonDetails.aspx");
    }
}
