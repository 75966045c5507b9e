/*
 * Lists schedule changes for the selected employees within a date range and lets the user change
 * their status from the grid. ASPxButtonConsult_Click validates the range and calls GetTable.
 * GetTable saves the dates into EmployeeDetails, queries the database and keeps the result in
 * session. Page_Load rebinds the grid from that session list on every postback and callback.
 * ASPxGridView1_HtmlRowCreated shows the icon and buttons that match each row's Status. The three
 * command handlers write a new status and rerun GetTable so the grid reflects it.
 */
using DevExpress.Web;
using Resources = time.track.resources.Resources;
using System;
using System.Web.UI.WebControls;
using time.track.logic;
using time.track.resources;
using time.track.resources.Resources.Localization;
using time.track.utils.ViewModels;
using System.Data;
using System.Collections.Generic;
using time.track.utils;
using static time.track.utils.Shared;
using time.track.logic.Dtos;

public partial class SchedulesChangesList : BasePageExtended
{
    /// <summary>
    /// The rows of the last query, stored in session under the key "ScheduleChangeViewModelList",
    /// so that later postbacks can rebind the grid without querying again.
    /// </summary>
    public List<time.track.utils.ViewModels.ScheduleChangeViewModel> ScheduleChangeViewModelList
    {
        get => GetSessionValue<List<ScheduleChangeViewModel>>("ScheduleChangeViewModelList");
        set => SetSessionValue("ScheduleChangeViewModelList", value);
    }    

    private void Page_Load(object sender, EventArgs e)
    {
        if (!ValidateUserAccess(Oids.idFunctionstimetrackPortalSchedulesChangesList))
        {
            return;
        }

        LoadLanguageResources();

        // On the first request the grid is not bound, so it starts empty until a query runs. Every
        // later postback or callback binds it from the session list.
        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("ExchangeConsultation", "");
            InitData();
        }
        else
        {
            BindGridView();
        }
    }

    private void BindGridView()
    {
        ASPxGridView1.DataSource = ScheduleChangeViewModelList;
        ASPxGridView1.DataBind();
    }

    private void LoadLanguageResources()
    {        
        UpdateBreadcrumbText(Resources.Localization.Resx.Schedules, Resources.Localization.Resx.ExchangeConsultation);
        SetActiveMenuItems("ParentSchedules", "SchedulesChanges");
        ConfigureGridResources(ASPxGridView1);

        PageHeaderLabel.Text = Resources.Localization.Resx.ExchangeConsultation;

        ASPxLabelEmployees.Text = Resources.Localization.Resx.Employees + ":";
        ASPxLabelStartDate.Text = Resources.Localization.Resx.StartDate + ":";
        ASPxLabelEndDate.Text = Resources.Localization.Resx.EndDate + ":";
        ASPxButtonConsult.Text = Resources.Localization.Resx.Consult;

    }

    
    
    private void GetTable()
    {
        // The chosen dates are written back to EmployeeDetails. InitData here, and the page in
        // SchedulesChangesRequestsList, read them back as their starting dates.
        TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = ASPxDateEditStartDate.Date;
        TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = ASPxDateEditEndDate.Date;

        List<Guid> employeeIds = SelectionTree.GetSelectedEmployeesByRole();

        // With no employees selected, the method warns and returns before the query, so the
        // session list and the grid keep their previous rows.
        if (employeeIds.Count == 0)
        {
            ShowAlertBox(Resources.Localization.Resx.YouMustSelectAtLeastOneEmployee, "Warning");
            return;
        }

        // The range runs from midnight of the start day to the value GetEndDay returns for the end
        // date, so the end day is included.
        ScheduleChangeViewModelList = Database.GetScheduleChangeViewModel(employeeIds, ASPxDateEditStartDate.Date.Date, ASPxDateEditEndDate.Date.GetEndDay());
        MergeEmployee(ScheduleChangeViewModelList);
        // The empty-result alert is only informational; the empty list is still stored and bound,
        // which clears the grid.
        if (ScheduleChangeViewModelList.Count == 0)
        {
            ShowAlertBox(Resources.Localization.Resx.DontExistDataForSelectedEmployeesAndInterval, "Info");
        }

        BindGridView();
    }

    private void InitData()
    {
        if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
        {
            SelectionTree.TreeDeps.Enabled = false;
            SelectionTree.TreeDeps.Visible = false;
            ASPxLabelEmployees.Visible = false;
            SelectionTree.DdNodes.Visible = false;
        }

        ASPxDateEditStartDate.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
        ASPxDateEditEndDate.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;
    }

    protected void ASPxGridView1_HtmlRowCreated(object sender, ASPxGridViewTableRowEventArgs e)
    {
        try
        {
            // Header, footer and other non-data rows have no status controls, so they are skipped.
            if (e.RowType != GridViewRowType.Data || TimeTrackLogic == null || TimeTrackLogic.Logic == null ||
                TimeTrackLogic.Logic.EmployeeDetails == null)
                return;

            ASPxGridView grid = sender as ASPxGridView;


            Image ImageNotApproved =
                (Image)grid.FindRowCellTemplateControl(e.VisibleIndex, null, "ImageNotApproved");
            Image ImageApproved = (Image)grid.FindRowCellTemplateControl(e.VisibleIndex, null, "ImageApproved");
            Image ImagePending = (Image)grid.FindRowCellTemplateControl(e.VisibleIndex, null, "ImagePending");

            ImageButton ibAprovar =
                (ImageButton)ASPxGridView1.FindRowCellTemplateControl(e.VisibleIndex, ASPxGridView1.Columns["alterarEstado"] as GridViewDataColumn, "ButtonAprovar");
            ImageButton ibRecusar =
                (ImageButton)ASPxGridView1.FindRowCellTemplateControl(e.VisibleIndex, ASPxGridView1.Columns["alterarEstado"] as GridViewDataColumn, "ButtonRecusar");

            ImageButton ibDisapprove =
                (ImageButton)ASPxGridView1.FindRowCellTemplateControl(e.VisibleIndex, ASPxGridView1.Columns["alterarEstado"] as GridViewDataColumn, "ImageButtonDisapprove");

            // Every icon and button is hidden first, so only the ones that match the row's Status
            // are shown below.
            ImagePending.Visible = false;
            ImageNotApproved.Visible = false;
            ImageApproved.Visible = false;

            ibAprovar.Visible = false;
            ibRecusar.Visible = false;
            ibDisapprove.Visible = false;

            if (e.RowType != GridViewRowType.Data || TimeTrackLogic == null || TimeTrackLogic.Logic == null ||
                TimeTrackLogic.Logic.EmployeeDetails == null)
                return;

            int status = Convert.ToInt32(e.GetValue("Status"));

            // For Status 0, the pending icon and both ButtonAprovar and ButtonRecusar are shown.
            // For Status 1, the approved icon and ImageButtonDisapprove are shown. For Status 2,
            // only the not-approved icon is shown. Any other value leaves every control hidden.
            if (status == 0)
            {
                ImagePending.Visible = true;
                ibAprovar.Visible = true;
                ibRecusar.Visible = true;
            }
            else if (status == 1)
            {
                ImageApproved.Visible = true;
                ibDisapprove.Visible = true;
            }
            else if (status == 2)
            {
                ImageNotApproved.Visible = true;
            }
        }
        catch (Exception ex)
        {
            // The error is logged and not rethrown, so the page still renders; controls keep
            // whatever visibility was set before the failure.
            Log.Error("error in ASPxGridView1_HtmlRowCreated:  " + ex.Message, ex);
        }
    }

    protected void ASPxButtonConsult_Click(object sender, EventArgs e)
    {
        // A start date later than the end date stops the query; equal dates are accepted and cover
        // a single day.
        if (ASPxDateEditStartDate.Date > ASPxDateEditEndDate.Date)
        {
            ShowAlertBox(Resources.Localization.Resx.TheStartDateMayNotExceedTheEndDate, "Error");
            return;
        }

        GetTable();
    }

    /// <summary>
    /// The CommandArgument holds the change's id. Status 1 is written, then GetTable requeries with
    /// the current dates and selection; if nothing is selected, it only warns and the grid is not
    /// refreshed.
    /// </summary>
    protected void ButtonAprovar_Command(object sender, CommandEventArgs e)
    {
        string Id = e.CommandArgument.ToString();
        TimeTrackLogic.Logic.DbMethods.UpdateSchedulesChangesStatus(Id, 1);
        GetTable();
    }

    protected void ButtonRecusar_Command(object sender, CommandEventArgs e)
    {
        string Id = e.CommandArgument.ToString();
        TimeTrackLogic.Logic.DbMethods.UpdateSchedulesChangesStatus(Id, 2);
        GetTable();
    }
    /// <summary>
    /// Writing status 0 puts a change back to the state that shows the pending icon, so
    /// ButtonAprovar and ButtonRecusar reappear after GetTable.
    /// </summary>
    protected void ImageButtonDisapprove_Command(object sender, CommandEventArgs e)
    {
        string Id = e.CommandArgument.ToString();
        TimeTrackLogic.Logic.DbMethods.UpdateSchedulesChangesStatus(Id, 0);
        GetTable();
    }
}
