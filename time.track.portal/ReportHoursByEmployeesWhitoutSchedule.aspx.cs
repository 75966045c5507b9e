/*
 * Builds a report of hours for employees without a schedule over a date range and shows it in a
 * DevExpress document viewer. The flow matches the hours-by-employee page: access check and labels
 * on every request, filter setup on first load, and on click a date check, a query through
 * GetEmployeeTaskManagementWithoutScheduleReport and rendering with EmplOutServiceXtraReport. The
 * result is kept in session under its own key, so the two pages do not overwrite each other.
 */
using DevExpress.Web;
using DevExpress.XtraReports.Web;
using System;
using time.track.framework;
using time.track.logic;
using time.track.resources.Resources.Localization;
using time.track.utils;
using ReportViewModel = time.track.utils.ReportViewModel;

public partial class ReportHoursByEmployeesWhitoutSchedule : BasePageExtended
{
    /// <summary>
    /// Session-backed so the data survives postbacks; a null value means no report has been
    /// produced.
    /// </summary>
    public ReportViewModel.EmployeeTaskManagementReportViewModel ReportHoursByEmployeesWhitoutScheduleList
    {

        get
        {
            return GetSessionValue<ReportViewModel.EmployeeTaskManagementReportViewModel>("ReportHoursByEmployeesWhitoutScheduleList");
        }

        set
        {
            SetSessionValue("ReportHoursByEmployeesWhitoutScheduleList", value);
        }
    }
    private void Page_Load(object sender, System.EventArgs e)
    {

        if (!this.ValidateUserAccess(null, TimeTrackLogic?.fLicence?.ModuleTaskManagement))
            return;

        loadLanguageResources();
        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("HoursForNonScheduledEmployees", "");
            InitData();
        }
    }

    private void loadLanguageResources()
    {
        this.UpdateBreadcrumbText(Resx.TaskManagement, Resx.HoursForNonScheduledEmployees);
        this.SetActiveMenuItems("ParentTaskManagement", "ReportHoursByEmployeesWhitoutSchedule");

        this.PageHeaderLabel.Text = Resx.HoursForNonScheduledEmployees;
        // ASPxLabel1 is the employee label, ASPxLabel3 the start date and ASPxLabel2 the end date.
        // InitData hides ASPxLabel1 together with the tree.
        this.ASPxLabel1.Text = Resx.Employees + ":";
        this.ASPxLabel3.Text = Resx.StartDate + ":";
        this.ASPxLabel2.Text = Resx.EndDate + ":";
        this.ASPxButtonReport.Text = Resx.SeeReport;
    }

    private void InitData()
    {
        // OnlyIsDataBool roles lose the employee selection controls.
        if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
        {
            this.SelectionTree.TreeDeps.Enabled = false;
            this.SelectionTree.TreeDeps.Visible = false;
            this.SelectionTree.DdNodes.Visible = false;
            this.ASPxLabel1.Visible = false;
        }

        // Default range comes from the stored EmployeeDetails filter dates.
        this.ASPxDateEditStartDate.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
        this.ASPxDateEditEndDate.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;
    }

    protected void ButtonGenerateReport_Click(object sender, EventArgs e)
    {
        // A start after the end stops here with an error alert; equal dates are allowed.
        if (ASPxDateEditStartDate.Date > ASPxDateEditEndDate.Date)
        {
            this.ShowAlertBox(Resx.TheStartDateMayNotExceedTheEndDate, "Error", "");
            return;
        }

        // Employees come from GetSelectedEmployeesByRole. The start is passed date-only and the
        // end through GetEndDay.
        this.ReportHoursByEmployeesWhitoutScheduleList = ReportsManager.TaskManagement.GetEmployeeTaskManagementWithoutScheduleReport(this.SelectionTree.GetSelectedEmployeesByRole(), ASPxDateEditStartDate.Date.Date, this.ASPxDateEditEndDate.Date.GetEndDay());

        // An empty or null result hides the viewer so no earlier report stays on screen.
        if (ReportHoursByEmployeesWhitoutScheduleList == null || ReportHoursByEmployeesWhitoutScheduleList.Rows.Count == 0)
        {
            this.ASPxWebDocumentViewer1.Visible = false;
            this.ShowAlertBox(Resx.ThereArentDataToGenerateTheReport, "Info", "");
            return;
        }

        //apresentar dados de acordo com view model criado
        time.track.EmplOutServiceXtraReport report = new time.track.EmplOutServiceXtraReport(TimeTrackLogic.Logic);
        // Reuses the report class of the hours-by-employee page, given the picker dates as
        // entered.
        report.AddData(this.ReportHoursByEmployeesWhitoutScheduleList, this.ASPxDateEditStartDate.Date, this.ASPxDateEditEndDate.Date, TimeTrackLogic.BrandConfig);


        this.ASPxWebDocumentViewer1.Visible = true;
        CachedReportSourceWeb source = new CachedReportSourceWeb(report);
        this.ASPxWebDocumentViewer1.OpenReport(source);
    }
}
