/*
 * Builds an hours-per-task report over a date range for the tasks selected in a task hierarchy
 * tree and shows it in a DevExpress document viewer. Page_Load checks module access and labels
 * every request and sets default dates on first load. The click handler validates the range,
 * queries ReportsManager, keeps the result in session through ReportTaskManagementList and renders
 * it with EmplOutServiceTasksXtraReport.
 */
using DevExpress.Web;
using DevExpress.XtraReports.Web;
using System;
using time.track.framework;
using time.track.logic;
using time.track.resources.Resources.Localization;
using time.track.utils;
using ReportViewModel = time.track.utils.ReportViewModel;

public partial class ReportTaskManagement : BasePageExtended
{
    /// <summary>
    /// Keeps the report data in session between postbacks; null or zero rows is treated as nothing
    /// to show.
    /// </summary>
    public ReportViewModel.TaskManagementReportViewModel ReportTaskManagementList
    {

        get
        {
            return GetSessionValue<ReportViewModel.TaskManagementReportViewModel>("ReportTaskManagementList");
        }

        set
        {
            SetSessionValue("ReportTaskManagementList", value);
        }
    }
    private void Page_Load(object sender, System.EventArgs e)
    {

        if (!this.ValidateUserAccess(null, TimeTrackLogic?.fLicence?.ModuleTaskManagement))
            return;

        loadLanguageResources();
        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("HoursPerTask", "");
            InitData();
        }
    }

    private void loadLanguageResources()
    {
        this.UpdateBreadcrumbText(Resx.TaskManagement, Resx.HoursPerTask);
        this.SetActiveMenuItems("ParentTaskManagement", "HoursPerTask");

        this.PageHeaderLabel.Text = Resx.HoursPerTask;
        this.ASPxLabelStartDate.Text = Resx.StartDate + ":";
        this.ASPxLabelDep.Text = Resx.Task + ":";
        this.ASPxLabelEndDate.Text = Resx.EndDate + ":";
        this.ASPxButtonReport.Text = Resx.SeeReport;
    }

    /// <summary>
    /// Unlike the employee reports, no role check hides the selection tree here.
    /// </summary>
    private void InitData()
    {
        this.ASPxDateEditStartDate.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
        this.ASPxDateEditEndDate.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;
    }

    protected void ButtonGenerateReport_Click(object sender, EventArgs e)
    {
        // Rejects a start later than the end before any query runs.
        if (ASPxDateEditStartDate.Date > ASPxDateEditEndDate.Date)
        {
            this.ShowAlertBox(Resx.TheStartDateMayNotExceedTheEndDate, "Error", "");
            return;
        }

        // Selection comes from TaskManagementHierarchy nodes, not employees.
        // ASPxCheckBoxShowEmployees.Checked is passed on to the query.
        this.ReportTaskManagementList = ReportsManager.TaskManagement.GetTaskManagementReport(SelectionTree.GetSelectedNodes(time.track.utils.Enums.TreeChildType.TaskManagementHierarchy), ASPxDateEditStartDate.Date.Date, ASPxDateEditEndDate.Date.GetEndDay(), ASPxCheckBoxShowEmployees.Checked);

        // No data hides the viewer and shows an info alert.
        if (ReportTaskManagementList == null || ReportTaskManagementList.Rows.Count == 0)
        {
            this.ASPxWebDocumentViewer1.Visible = false;
            this.ShowAlertBox(Resx.ThereArentDataToGenerateTheReport, "Info", "");
            return;
        }

        //apresentar dados de acordo com view model criado
        time.track.EmplOutServiceTasksXtraReport report = new time.track.EmplOutServiceTasksXtraReport(TimeTrackLogic.Logic, Resx.HoursPerTask);
        // This report class also takes a title, Resx.HoursPerTask, and the company name from the
        // parameters.
        report.AddData(this.ReportTaskManagementList, this.ASPxDateEditStartDate.Date, this.ASPxDateEditEndDate.Date, TimeTrackLogic.Logic.Parameters.ParametersDto.CompanyName, TimeTrackLogic.BrandConfig);


        this.ASPxWebDocumentViewer1.Visible = true;
        CachedReportSourceWeb source = new CachedReportSourceWeb(report);
        this.ASPxWebDocumentViewer1.OpenReport(source);
    }
}
