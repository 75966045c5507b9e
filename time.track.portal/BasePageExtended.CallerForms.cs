using time.track.logic;
using System.Data;
using System.Collections.Generic;
using DevExpress.Web;
using DevExpress.Web.Data;
using System;
using time.track.resources.Resources.Localization;

/// <summary>The base page's members in the forms the pages call them.</summary>
public partial class BasePageExtended
{
    public const string ALERT_WARNING = "warning";

    protected void SetSessionValue<T>(string key, T value) => SetSessionValue(key, (object)value);

    public Logic Logic => TimeTrackLogic?.Logic;

    public bool BrandConfig => TimeTrackLogic?.BrandConfig ?? false;

    public void ShowAlertBox(string message) => ShowAlertBox(message, "info", "");

    public void ShowAlertBox(string message, string alertType) => ShowAlertBox(message, alertType, "");

    public Logic logic => TimeTrackLogic?.Logic;

    public time.track.framework.Licence fLicence => TimeTrackLogic?.fLicence;

    protected static bool GetBool(object value, bool defaultValue = false) => SharedUtils.GetBool(value, defaultValue);

    protected static int GetInt(object value, int defaultValue = 0) => SharedUtils.GetInt(value, defaultValue);

    public void RefreshCostCenterTasksData(bool loadTasks) => RefreshCostCenterTasksData(loadTasks, false);

    public DataTable finalResult
    {
        get => GetSessionValue<DataTable>("finalResult");
        set => SetSessionValue("finalResult", value);
    }

    /// <summary>The folder of the pictures, where the logic reloads its parameters from.</summary>
    protected string PicturesPath => TimeTrackLogic.PicturesPath;

    /// <summary>ValidateRequiredFields for callers that name the grid sender and the text message.</summary>
    public static void ValidateRequiredFields(object sender, ASPxDataValidationEventArgs e, IEnumerable<string> fieldNames, string message) =>
        ValidateRequiredFields((ASPxGridView)sender, e, fieldNames, message);

    /// <summary>AddSystemAudit whose description takes the same two values in every language.</summary>
    protected void AddSystemAudit(string resourceKey, string auditType, string userId, string arg0, string arg1) =>
        AddSystemAudit(resourceKey, auditType, userId, new object[] { arg0, arg1 });

    /// <summary>
    /// A page reached through web.config's urlMappings renders its form's action as the bare page, without the query
    /// string it was opened with; the form posts back to the URL it was asked by, so the postback keeps its query values.
    /// </summary>
    protected override void OnPreRender(EventArgs e)
    {
        base.OnPreRender(e);
        if (Form != null && Request.RawUrl.Contains("?") && Request.RawUrl.Split('?')[0] != Request.CurrentExecutionFilePath)
            Form.Action = Request.RawUrl;
    }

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

    // Camada de base de dados (SQL)
    public DataLayer.Sql.DbMethods DbMethods => TimeTrackLogic?.Logic?.DbMethods;

    /// <summary>The rows of the last consult of an export page (Drarilin), kept in session for its postbacks and its file.</summary>
    public DataTable finalresult
    {
        get => GetSessionValue<DataTable>("finalresult");
        set => SetSessionValue("finalresult", value);
    }
}
