/*
 * Renders the import/export landing page. After an access check for the import-export function, it
 * sets the breadcrumb, active menu and header text on every request, and records a page-view audit
 * only on a fresh load.
 */
using DevExpress.Web;
using System;
using time.track.logic;
using time.track.resources.Resources.Localization;


public class DashboardImportExport : BasePageExtended
{
    protected System.Web.UI.UpdatePanel UpdatePanel1;
    protected DevExpress.Web.ASPxImage PageHeaderImage;
    protected DevExpress.Web.ASPxLabel PageHeaderLabel;

    protected void Page_Load(object sender, EventArgs e)
    {

        if (!ValidateUserAccess(Oids.idFunctionstimetrackPortalImportExport)) { return; }

        loadLanguageResources();

        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("ImportExport", "");
        }
    }

    void loadLanguageResources()
    {
        this.UpdateBreadcrumbText(Resx.ImportExport, "");
        this.SetActiveMenuItems("ParentImportExport", "ParentImportExport");
        this.PageHeaderLabel.Text = Resx.ImportExport;

    }
}
