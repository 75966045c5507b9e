using System;
using DevExpress.Web;
using time.track.resources.Resources.Localization;

public partial class BasePageExtended
{
    /// <summary>
    /// A list that its details pages return to: header, menu, New button (shown with the create
    /// function) and the grid of the rows, whose links open the details page.
    /// </summary>
    protected void ShowList(ASPxLabel header, ASPxButton buttonNew, ASPxGridView grid, string parentMenu, string menu, string parentText, string text, string auditKey, Guid createFunction, object rows)
    {
        UpdateBreadcrumbText(parentText, text);
        SetActiveMenuItems(parentMenu, menu);
        header.Text = text;
        buttonNew.Text = Resx.New;
        ConfigureGridResources(grid);

        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit(auditKey, "");
            buttonNew.Visible = TimeTrackLogic.Logic.FunctionExists(createFunction);
        }

        grid.DataSource = rows;
        grid.DataBind();
    }
}
