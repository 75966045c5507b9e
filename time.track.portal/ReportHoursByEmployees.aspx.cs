/*
 * Builds an hours-by-employee report for a date range and a set of employees and shows it in a
 * DevExpress document viewer. Page_Load checks module access, localizes labels and sets up the
 * filters on first load only. ButtonGenerateReport_Click validates the dates, asks ReportsManager
 * for the data, keeps it in session through ReportHoursByEmployeesList and passes it to
 * EmplOutServiceXtraReport.
 */
using DevExpress.Web;
using DevExpress.XtraReports.Web;
using System;
using time.track.framework;
using time.track.logic;
using time.track.resources.Resources.Localization;
using time.track.utils;
using ReportViewModel = time.track.utils.ReportViewModel;

public partial class ReportHoursByEmployees : BasePageExtended
{
    /// <summary>
    /// Kept in session under a fixed key so the report data survives postbacks; the click handler
    /// treats a null value as no data.
    /// </summary>
    public ReportViewModel.EmployeeTaskManagementReportViewModel ReportHoursByEmployeesList
    {

        get
        {
            return GetSessionValue<ReportViewModel.EmployeeTaskManagementReportViewModel>("ReportHoursByEmployeesList");
        }

        set
        {
            SetSessionValue("ReportHoursByEmployeesList", value);
        }
    }
    private void Page_Load(object sender, System.EventArgs e)
    {

        if (!this.ValidateUserAccess(null, TimeTrackLogic?.fLicence?.ModuleTaskManagement))
            return;

        loadLanguageResources();
        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("HoursByEmployees", "");
            InitData();
        }
    }

    private void loadLanguageResources()
    {
        this.UpdateBreadcrumbText(Resx.TaskManagement, Resx.HoursByEmployees);
        this.SetActiveMenuItems("ParentTaskManagement", "HoursByEmployees");

        this.PageHeaderLabel.Text = Resx.HoursByEmployees;
        this.ASPxLabelEmployee.Text = Resx.Employees + ":";
        this.ASPxLabelStartDate.Text = Resx.StartDate + ":";
        this.ASPxLabelEndDate.Text = Resx.EndDate + ":";
        this.ASPxButtonReport.Text = Resx.SeeReport;
    }

    private void InitData()
    {
        // Users whose role has OnlyIsDataBool set get no employee tree, node dropdown or label.
        if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
        {
            this.SelectionTree.TreeDeps.Enabled = false;
            this.SelectionTree.TreeDeps.Visible = false;
            this.SelectionTree.DdNodes.Visible = false;
            this.ASPxLabelEmployee.Visible = false;
        }

        // Pickers start from the filter dates stored on EmployeeDetails.
        this.ASPxDateEditStartDate.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
        this.ASPxDateEditEndDate.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;
    }

    protected void ButtonGenerateReport_Click(object sender, EventArgs e)
    {
        // Equal dates pass; only a start later than the end is rejected, and no query runs.
        if (ASPxDateEditStartDate.Date > ASPxDateEditEndDate.Date)
        {
            this.ShowAlertBox(Resx.TheStartDateMayNotExceedTheEndDate, "Error", "");
            return;
        }

        // .Date cuts the start to midnight, and the end goes through GetEndDay. The report below
        // receives the untouched picker dates instead.
        this.ReportHoursByEmployeesList = ReportsManager.TaskManagement.GetEmployeeTaskManagementReport(this.SelectionTree.GetSelectedEmployeesByRole(), ASPxDateEditStartDate.Date.Date, this.ASPxDateEditEndDate.Date.GetEndDay());

        // Null or zero rows hides any earlier report and shows an info alert.
        if (ReportHoursByEmployeesList == null || ReportHoursByEmployeesList.Rows.Count == 0)
        {
            this.ASPxWebDocumentViewer1.Visible = false;
            this.ShowAlertBox(Resx.ThereArentDataToGenerateTheReport, "Info", "");
            return;
        }

        //apresentar dados de acordo com view model criado
        time.track.EmplOutServiceXtraReport report = new time.track.EmplOutServiceXtraReport(TimeTrackLogic.Logic);
        report.AddData(this.ReportHoursByEmployeesList, this.ASPxDateEditStartDate.Date, this.ASPxDateEditEndDate.Date, TimeTrackLogic.BrandConfig);


        this.ASPxWebDocumentViewer1.Visible = true;
        // CachedReportSourceWeb wraps the filled report so the viewer can open it.
        CachedReportSourceWeb source = new CachedReportSourceWeb(report);
        this.ASPxWebDocumentViewer1.OpenReport(source);
    }
}
