/*
 * Shows time details per task, with sector, employee and machine columns, over a date range. The
 * first load seeds the date editors from the employee's saved filters and binds an empty table. A
 * report click saves the dates back, turns the tasks chosen in SelectionTree into a quoted id list
 * and binds the result of GetTaskDetailsWithSectors. That result is held in
 * resultHoursPerTaskPerSectors and rebound on each postback or callback.
 */
using System;
using DevExpress.Web;
using time.track.logic.Dtos;
using time.track.resources.Resources.Localization;
using time.track.utils;

public partial class ReportTaskManagementHoursPerTaskPerSectors : BasePageExtended
{
    #region Events

    /// <summary>
    /// The page load.
    /// </summary>
    /// <param name="sender">
    /// The sender.
    /// </param> 
    /// <param name="e">
    /// The e.
    /// </param>
    private void Page_Load(object sender, EventArgs e)
    {
        // Check for license to access this module
        if (!ValidateUserAccess(null, TimeTrackLogic?.fLicence?.ModuleTaskManagement))
            return;

        // Captions are set on every request, so they hold on both first loads and postbacks.
        loadLanguageResources();

        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("HoursOfTasksBySectors", "");
            ASPxDateEdit1.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
            ASPxDateEdit2.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;
            InitData();
        }
        else
        {
            // The grid is rebound to resultHoursPerTaskPerSectors on each postback or callback,
            // since the DevExpress grid needs its data source on every request.
            ASPxGridView1.DataSource = resultHoursPerTaskPerSectors;
            ASPxGridView1.DataBind();
        }

    }


    /// <summary>
    /// The load language resources.
    /// </summary>
    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(Resx.TaskManagement, Resx.HoursOfTasksBySectors);
        SetActiveMenuItems("ParentTaskManagement", "HoursOfTasksBySectors");

        // The per-column captions below are assigned after this call, so they override anything it
        // sets on those same columns.
        ConfigureGridResources(ASPxGridView1);

        PageHeaderLabel.Text = Resx.HoursOfTasksBySectors;
        ASPxLabelDep.Text = Resx.Tasks + ":";
        ASPxButtonReport.Text = Resx.Consult;

        // Columns are matched by Name; a column with any other name keeps the caption from its
        // markup.
        for (int i = 0; i < ASPxGridView1.Columns.Count; i++)
        {
            if (((GridViewDataTextColumn)ASPxGridView1.Columns[i]).Name.Equals("task"))
            {
                ASPxGridView1.Columns[i].Caption = Resx.Task;
            }

            if (((GridViewDataTextColumn)ASPxGridView1.Columns[i]).Name.Equals("sector"))
            {
                ASPxGridView1.Columns[i].Caption = Resx.Sector;
            }

            if (((GridViewDataTextColumn)ASPxGridView1.Columns[i]).Name.Equals("employeeNumber"))
            {
                ASPxGridView1.Columns[i].Caption = Resx.Number;
            }

            if (((GridViewDataTextColumn)ASPxGridView1.Columns[i]).Name.Equals("employee"))
            {
                ASPxGridView1.Columns[i].Caption = Resx.Employee;
            }

            if (((GridViewDataTextColumn)ASPxGridView1.Columns[i]).Name.Equals("machine"))
            {
                ASPxGridView1.Columns[i].Caption = Resx.Machine;
            }

            if (((GridViewDataTextColumn)ASPxGridView1.Columns[i]).Name.Equals("totalMinutes"))
            {
                ASPxGridView1.Columns[i].Caption = Resx.TotalMinutes;
            }

            if (((GridViewDataTextColumn)ASPxGridView1.Columns[i]).Name.Equals("cost"))
            {
                ASPxGridView1.Columns[i].Caption = Resx.Value;
            }
        }
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// The init data.
    /// </summary>
    private void InitData()
    {
        // An empty table is bound so that the grid renders with no rows until a report is run.
        resultHoursPerTaskPerSectors = new System.Data.DataTable();
        ASPxGridView1.DataSource = resultHoursPerTaskPerSectors;
        ASPxGridView1.DataBind();



    }

    #endregion


    protected void ButtonGenerateReport_Click(object sender, EventArgs e)
    {
        // Set Grid Filter //
        TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = ASPxDateEdit1.Date;
        // The dates are saved before the try block and before any check, so they are kept even
        // when no task is chosen or the query throws.
        TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = ASPxDateEdit2.Date;
        try
        {

            // Multiple selection
            string tasksId = "";
            // A comma goes in front of every id after the first: nodes x and y give 'x', 'y'.
            foreach (var item in SelectionTree.TreeDeps.GetSelectedNodes())
            {
                if (tasksId != "")
                    tasksId += ", ";
                tasksId += string.Format("'{0}'", ((TreeDto)item.DataItem).Id.ToString());
            }

            // The check uses the drop-down's text: when it is empty an error is shown and no query
            // runs.
            if (string.IsNullOrEmpty(SelectionTree.DdNodes.Text))
            {
                ShowAlertBox(Resx.YouHaveToChooseATask, "Error");
                return;
            }

            // The end is widened to 23:59:59 of its day, so that whole day is included.
            resultHoursPerTaskPerSectors = TimeTrackLogic.Logic.DbMethods.GetTaskDetailsWithSectors(tasksId,
                        ASPxDateEdit1.Date.Date, ASPxDateEdit2.Date.Date.AddDays(1).AddSeconds(-1));


            ASPxGridView1.DataSource = resultHoursPerTaskPerSectors;
            ASPxGridView1.DataBind();
        }
        catch (Exception ex)
        {
            // Errors are logged and the grid is not rebound here, so it keeps the binding made in
            // Page_Load.
            Shared.Log.Error("", ex);
        }

    }
}
