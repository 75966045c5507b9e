using DevExpress.Web;
using System;
using time.track.logic;
using time.track.logic.Dtos;
using time.track.utils;
using Resources = time.track.resources.Resources;

public partial class TaskManagement_TaskManagementList : BasePageExtended
{
    /// <summary>
    /// Confirmation texts for the delete prompt, filled on every load by loadLanguageResources so
    /// the markup can read them as public fields.
    /// </summary>
    public string delete = "";
    public string yes = "";
    public string no = "";

    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            Guid? idFunction = null;
            // Null when the logic object or licence is missing; ValidateUserAccess receives that
            // null together with a null function id, so only the licence module gates this page.
            bool? licenceModuleCheck = TimeTrackLogic?.fLicence?.ModuleTaskManagement;

            // Verify license validity for module access
            if (!ValidateUserAccess(idFunction, licenceModuleCheck))
            {
                // Nothing below runs when access fails, so the grid stays unbound and no view
                // audit is written.
                return;
            }

            // Runs on every request, including postbacks and callbacks, because control texts are
            // not kept between requests.
            loadLanguageResources(); // Load and display language resources

            // Check if it's a new page load (not a callback or postback)
            if (!IsCallback && !IsPostBack)
            {
                // Add an audit entry for viewing the page
                AddViewPageAudit("Task", "");

                LoadInitData(); // Load initial data for the page
            }
            else if (sessionDataTableTaskManagement != null)
            {
                // On postbacks and callbacks the grid is rebound from the session copy so paging,
                // sorting and the command buttons work without another database query.
                ASPxGridView1.DataSource = sessionDataTableTaskManagement;
                ASPxGridView1.DataBind(); // Bind task management data to the grid view
            }
            // Client code appends the task id to this prefix to open the details page.
            ASPxGridView1.JSProperties["cpEditRedirectUrl"] = "TaskManagementDetails.aspx?idTaskManagement=";
        }
        catch (Exception ex)
        {
            // Any failure is only logged; the page still renders, possibly with an empty grid.
            time.track.utils.Shared.Log.Error(ex.Message, ex);
        }
    }

    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(
            Resources.Localization.Resx.TaskManagement,
            Resources.Localization.Resx.Tasks
        );
        SetActiveMenuItems("ParentTaskManagement", "Tasks");
        // Must run before binding so the grid shows localized texts.
        ConfigureGridResources(ASPxGridView1);
        PageHeaderLabel.Text = Resources.Localization.Resx.Tasks;
        ButtonNew.Text = Resources.Localization.Resx.New;
        // These three texts are consumed by the confirmation dialog in the markup.
        delete = Resources.Localization.Resx.DeleteQuestion;
        yes = Resources.Localization.Resx.Confirm;
        no = Resources.Localization.Resx.Cancel;
    }

    /// <summary>
    /// Method responsible for the initial load of the tasks page
    /// </summary>
    private void LoadInitData()
    {
        // Get all task management data with specified parameters
        sessionDataTableTaskManagement = TimeTrackLogic.Logic.DbMethods.getAllTaskManagement("", ASPxCheckBoxDisable.Checked, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), true, bGetAllTaskManagementByCostCenter: false, bGetAllTaskManagementFavourites: false);

        // Add columns for active status and index type
        sessionDataTableTaskManagement.Columns.Add("activeText", typeof(string));
        // Display columns are derived here because the raw table holds only codes; rebuilding
        // through LoadInitData adds them again to a fresh table, so they are never added twice.
        sessionDataTableTaskManagement.Columns.Add("indexName", typeof(string));

        // Iterate through each row and set the corresponding text for active status and index type
        for (int i = 0; i < sessionDataTableTaskManagement.Rows.Count; i++)
        {
            // Only the text "1" counts as active; null, "0" or any other value shows the inactive
            // label.
            if (sessionDataTableTaskManagement.Rows[i]["active"].ToString() == "1")
            {
                // Set "activeText" to "Yes" if the task is active
                sessionDataTableTaskManagement.Rows[i]["activeText"] = "Sim";
            }
            else
            {
                // Set "activeText" to "No" if the task is not active
                sessionDataTableTaskManagement.Rows[i]["activeText"] = "Não";
            }

            // Determine the task management index type and set "indexName" accordingly
            if (sessionDataTableTaskManagement.Rows[i]["taskManagementIndexType"].ToString() == "0")
            {
                // Index type 0 maps to "Manual", 1 to "Dias", 2 to "Meses anteriores"; any other
                // code, including null, shows an empty name.
                sessionDataTableTaskManagement.Rows[i]["indexName"] = "Manual";
            }
            else if (sessionDataTableTaskManagement.Rows[i]["taskManagementIndexType"].ToString() == "1")
            {
                sessionDataTableTaskManagement.Rows[i]["indexName"] = "Dias";
            }
            else if (sessionDataTableTaskManagement.Rows[i]["taskManagementIndexType"].ToString() == "2")
            {
                sessionDataTableTaskManagement.Rows[i]["indexName"] = "Meses anteriores";
            }
            else
            {
                sessionDataTableTaskManagement.Rows[i]["indexName"] = "";
            }
        }

        // The session field is now the bound source, so later postbacks reuse this exact table.
        ASPxGridView1.DataSource = sessionDataTableTaskManagement; // Set the data source for the grid
        ASPxGridView1.DataBind(); // Bind the data to the grid
    }

    /// <summary>
    /// This method is responsible for handling the click event of a button
    /// </summary>
    protected void ButtonNew_Click(object sender, EventArgs e)
    {
        // Redirect the browser to the TaskManagementDetails page
        Page.Response.Redirect("~/TaskManagement/TaskManagementDetails.aspx");
    }

    /// <summary>
    /// CommandArgument must be "id;name". Without a ';' the index 1 access throws before the try
    /// block, so the error propagates instead of being logged.
    /// </summary>
    protected void ImageButtonEnable_Command(object sender, System.Web.UI.WebControls.CommandEventArgs e)
    {
        // A ';' inside the task name splits into further parts, and only the text before it is
        // used as the name.
        string[] commandParams = e.CommandArgument.ToString().Split(';');
        string idTask = commandParams[0];
        string task = commandParams[1];

        try
        {
            // Delete/Enable task management
            int result = TimeTrackLogic.Logic.DbMethods.deleteTaskManagement(idTask, 1);
            // The flag 1 re-enables the task; any negative result is treated as failure and
            // nothing is audited.
            if (result >= 0)
            {
                // Refresh the page
                LoadInitData();

                // Add an audit entry
                string textAuditPT = string.Format(time.track.logic.Shared.Rm_GetString("Task", "PT") + " {0} {1}", commandParams[1], time.track.logic.Shared.Rm_GetString("ActiveF", "PT"));
                // The same sentence is written in all four languages so the audit can be shown in
                // any of them; each part is "Task {name} Active" with localized words.
                string textAuditEN = string.Format(time.track.logic.Shared.Rm_GetString("Task", "EN") + " {0} {1}", commandParams[1], time.track.logic.Shared.Rm_GetString("ActiveF", "EN"));
                string textAuditFR = string.Format(time.track.logic.Shared.Rm_GetString("Task", "FR") + " {0} {1}", commandParams[1], time.track.logic.Shared.Rm_GetString("ActiveF", "FR"));
                string textAuditES = string.Format(time.track.logic.Shared.Rm_GetString("Task", "ES") + " {0} {1}", commandParams[1], time.track.logic.Shared.Rm_GetString("ActiveF", "ES"));

                // The same fixed audit id is used for both enable and disable; only the text tells
                // them apart.
                TimeTrackLogic.Logic.Core.addSystemAudit("4a6e396f-1d89-4f5d-b315-097aa408b857", textAuditPT, textAuditEN, textAuditFR, textAuditES, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");

                // Update the tasks in the cost centers
                RefreshCostCenterTasksData(true);
            }
            else
            {
                // The result code is logged but the user gets no message.
                time.track.utils.Shared.Log.Error("Error enable task " + result.ToString());
            }
        }
        catch (Exception ex)
        {
            // The task name is logged so the failing row can be identified.
            time.track.utils.Shared.Log.Error("Error enable task: " + task, ex);
        }
    }

    /// <summary>
    /// This mirrors ImageButtonEnable_Command with flag 0 and the "DisableF" text.
    /// </summary>
    protected void ImageButtonDisable_Command(object sender, System.Web.UI.WebControls.CommandEventArgs e)
    {
        string[] commandParams = e.CommandArgument.ToString().Split(';');
        string idTask = commandParams[0];
        string task = commandParams[1];
        try
        {
            // Delete/Disable task management
            int result = TimeTrackLogic.Logic.DbMethods.deleteTaskManagement(idTask, 0);
            // LoadInitData rebuilds the session table so the grid shows the new state immediately.
            if (result >= 0)
            {
                // Refresh the page
                LoadInitData();

                // Add an audit entry
                string textAuditPT = string.Format(time.track.logic.Shared.Rm_GetString("Task", "PT") + " {0} {1}", commandParams[1], time.track.logic.Shared.Rm_GetString("DisableF", "PT"));
                string textAuditEN = string.Format(time.track.logic.Shared.Rm_GetString("Task", "EN") + " {0} {1}", commandParams[1], time.track.logic.Shared.Rm_GetString("DisableF", "EN"));
                string textAuditFR = string.Format(time.track.logic.Shared.Rm_GetString("Task", "FR") + " {0} {1}", commandParams[1], time.track.logic.Shared.Rm_GetString("DisableF", "FR"));
                string textAuditES = string.Format(time.track.logic.Shared.Rm_GetString("Task", "ES") + " {0} {1}", commandParams[1], time.track.logic.Shared.Rm_GetString("DisableF", "ES"));

                TimeTrackLogic.Logic.Core.addSystemAudit("4a6e396f-1d89-4f5d-b315-097aa408b857", textAuditPT, textAuditEN, textAuditFR, textAuditES, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");

                // Update the tasks in the cost centers
                RefreshCostCenterTasksData(true);
            }
            else
            {
                // A negative result leaves the grid and the audit untouched.
                time.track.utils.Shared.Log.Error("Error disable task " + result.ToString());
            }
        }
        catch (Exception ex)
        {
            time.track.utils.Shared.Log.Error("Error disable task: " + task, ex);
        }
    }
    /// <summary>
    /// Shows exactly one of the two toggle icons per row, depending on its active state.
    /// </summary>
    protected void ASPxGridView1_HtmlRowCreated(object sender, ASPxGridViewTableRowEventArgs e)
    {
        // Verify that we are dealing with a data row and that TimeTrackLogic, Logic, and EmployeeDetails are not null
        if (e.RowType != GridViewRowType.Data || TimeTrackLogic == null || TimeTrackLogic.Logic == null || TimeTrackLogic.Logic.EmployeeDetails == null)
        {
            // Header, footer and group rows have no template icons, so they are skipped.
            return;
        }

        // Find the "ImageEnable" and "ImageDisable" controls in the corresponding cell of the row
        var ImageEnable = (System.Web.UI.WebControls.Image)ASPxGridView1.FindRowCellTemplateControl(e.VisibleIndex, null, "ImageEnable");
        // The cast and the property access below throw if the template lacks these control ids.
        var ImageDisable = (System.Web.UI.WebControls.Image)ASPxGridView1.FindRowCellTemplateControl(e.VisibleIndex, null, "ImageDisable");

        // Set both controls' visibility to false initially
        ImageEnable.Visible = false;
        ImageDisable.Visible = false;

        // Check if the "active" value of the current row is 1
        if ((int)ASPxGridView1.GetRowValues(e.VisibleIndex, "active") == 1)
        {
            // If "active" is 1, set the "ImageEnable" control to visible
            ImageEnable.Visible = true;
            // The "active" column must box as an int; a DBNull or another numeric type here throws
            // an invalid cast.
            return;
        }

        // If "active" is not 1, set the "ImageDisable" control to visible
        ImageDisable.Visible = true;
    }

    protected void ASPxCheckBoxDisable_CheckedChanged(object sender, EventArgs e)
    {
        // The checkbox is passed to the data query, so the list is reloaded from the database
        // rather than from the session copy.
        LoadInitData();
    }
}
