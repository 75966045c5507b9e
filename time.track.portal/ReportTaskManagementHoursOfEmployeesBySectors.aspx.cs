/*
 * Lists task minutes and cost per employee and sector for the employees chosen in the selection
 * tree over a date range, in a grid that ends with a total row. Page_Load checks module access and
 * sets labels and grid captions on every request. The first request loads the dates from the saved
 * filters and binds an empty table, while later requests rebind the grid to the
 * resultEmployeesBySectors field so it keeps its rows. The button handler checks the dates, runs
 * the query, adds the totals and binds again.
 */
using System;
using System.Data;
using static time.track.utils.Shared;
using SharedUtils = time.track.logic.SharedUtils;

public partial class ReportTaskManagementHoursOfEmployeesBySectors : BasePageExtended
{
    private void Page_Load(object sender, System.EventArgs e)
    {
        if (!ValidateUserAccess(module: TimeTrackLogic?.fLicence?.ModuleTaskManagement))
            return;

        loadLanguageResources();

        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("HoursOfEmployeesBySectors", "");

            ASPxDateEdit1.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
            ASPxDateEdit2.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;

            InitData();
        }
        else
        {
            // Rebinding on every postback and callback keeps the grid's rows available to its own
            // paging and sorting requests.
            ASPxGridView1.DataSource = resultEmployeesBySectors;
            ASPxGridView1.DataBind();
        }
    }

    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(
            time.track.resources.Resources.Localization.Resx.TaskManagement,
            time.track.resources.Resources.Localization.Resx.HoursOfEmployeesBySectors);

        SetActiveMenuItems("ParentTaskManagement", "HoursOfEmployeesBySectors");

        PageHeaderLabel.Text = time.track.resources.Resources.Localization.Resx.HoursOfEmployeesBySectors;

        ASPxLabel3.Text = time.track.resources.Resources.Localization.Resx.StartDate + ":";
        ASPxLabel2.Text = time.track.resources.Resources.Localization.Resx.EndDate + ":";
        ASPxLabel1.Text = time.track.resources.Resources.Localization.Resx.Employees + ":";

        ASPxButtonReport.Text = time.track.resources.Resources.Localization.Resx.Consult;

        // Captions are matched by column Name, so a renamed grid column keeps its markup caption.
        for (int i = 0; i < ASPxGridView1.Columns.Count; i++)
        {
            if (ASPxGridView1.Columns[i].Name.Equals("task"))
                ASPxGridView1.Columns[i].Caption = time.track.resources.Resources.Localization.Resx.Task;
            if (ASPxGridView1.Columns[i].Name.Equals("sector"))
                ASPxGridView1.Columns[i].Caption = time.track.resources.Resources.Localization.Resx.Sector;
            if (ASPxGridView1.Columns[i].Name.Equals("employeeNumber"))
                ASPxGridView1.Columns[i].Caption = time.track.resources.Resources.Localization.Resx.Number;
            if (ASPxGridView1.Columns[i].Name.Equals("totalMinutes"))
                ASPxGridView1.Columns[i].Caption = time.track.resources.Resources.Localization.Resx.TotalMinutes;
            if (ASPxGridView1.Columns[i].Name.Equals("cost"))
                ASPxGridView1.Columns[i].Caption = time.track.resources.Resources.Localization.Resx.Value;
            if (ASPxGridView1.Columns[i].Name.Equals("employee"))
                ASPxGridView1.Columns[i].Caption = time.track.resources.Resources.Localization.Resx.Employee;
        }
    }

    private void InitData()
    {
        // Binding an empty table gives the grid a valid data source on the first render.
        resultEmployeesBySectors = new DataTable();

        ASPxGridView1.DataSource = resultEmployeesBySectors;
        ASPxGridView1.DataBind();
    }

    protected void ButtonGenerateReport_Click(object sender, EventArgs e)
    {
        try
        {
            // A start date after the end date is rejected before any query.
            if (ASPxDateEdit1.Date > ASPxDateEdit2.Date)
            {
                ShowAlertBox(time.track.resources.Resources.Localization.Resx.TheStartDateMayNotExceedTheEndDate, "Error");
                return;
            }

            string employeesSelected = "";
            foreach (DevExpress.Web.ASPxTreeList.TreeListNode empNode in SelectionTree.TreeDeps.GetSelectedNodes())
            {
                if (!string.IsNullOrEmpty(employeesSelected)) employeesSelected += ", ";
                // Ids are joined as a quoted, comma-separated list, e.g. "'4', '9'".
                employeesSelected += $"'{((time.track.logic.Dtos.TreeDto)empNode.DataItem).Id.ToString()}'";
            }

            // The selection check uses the dropdown's text rather than the collected list.
            if (string.IsNullOrEmpty(SelectionTree.DdNodes.Text))
            {
                ShowAlertBox(time.track.resources.Resources.Localization.Resx.YouMustSelectAtLeastOneEmployee, "Warning");
                return;
            }

            // The end bound is pushed to 23:59:59 of the chosen end day, so that whole day is
            // included.
            resultEmployeesBySectors = TimeTrackLogic.Logic.DbMethods.GetEmployeeSector(employeesSelected, ASPxDateEdit1.Date.Date, ASPxDateEdit2.Date.Date.AddDays(1).AddSeconds(-1));
            int totalMinutes = 0;
            double cost = 0.0;
            foreach (DataRow dr in resultEmployeesBySectors.Rows)
            {
                // A null totalMinutes value makes Convert.ToInt32 throw, which ends in the catch
                // below; cost passes 0.0 as the default to GetDouble.
                totalMinutes += Convert.ToInt32(dr["totalMinutes"]);
                cost += SharedUtils.GetDouble(dr["cost"], 0.0);
            }
            // Example: rows of 90 and 45 minutes give a last row labelled with the localized Total
            // text, 135 minutes and the summed cost; its other columns stay empty.
            DataRow[] totalRow = new DataRow[] { resultEmployeesBySectors.NewRow() };
            totalRow[0]["task"] = time.track.resources.Resources.Localization.Resx.Total;
            totalRow[0]["totalMinutes"] = totalMinutes;
            totalRow[0]["cost"] = cost;
            resultEmployeesBySectors.Rows.Add(totalRow[0]);

            ASPxGridView1.DataSource = resultEmployeesBySectors;
            ASPxGridView1.DataBind();
        }
        catch (Exception ex)
        {
            // Errors are only logged: no alert is shown and the grid is not bound again in this
            // handler.
            Log.Error("", ex);
        }
    }
}
