/*
 * Shows a yearly schedule report for employees picked in a selection tree and for a chosen year.
 * It also honours a checkbox for showing schedules on vacations. The result is kept in session and
 * rendered through a single report class in the document viewer. Access needs the year-scale
 * permission plus a cloud deployment or a licence with the scales module.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using DevExpress.Web;
using DevExpress.XtraReports.Web.WebDocumentViewer;
using time.track;
using time.track.logic.Dtos;
using time.track.logic;
using time.track.resources.Resources.Localization;
using time.track.utils.ReportViewModel;
using DevExpress.Web.Data;
using DevExpress.XtraPrinting;
using System.Data;

public partial class ReportEmployeesScheduleYear : BasePageExtended
{

    /// <summary>
    /// Holds the last yearly schedule result in session. Each click overwrites it, including with
    /// null or empty results.
    /// </summary>
    public ScheduleByYearReportViewModel ReportEmployeesScheduleYearList
    {
        get { return GetSessionValue<ScheduleByYearReportViewModel>("ReportEmployeesScheduleYearList"); }
        set { SetSessionValue("ReportEmployeesScheduleYearList", value); }
    }

    protected void Page_Load(object sender, EventArgs e)
    {

        // A null TimeTrackLogic or licence makes the second argument false through the
        // null-conditional comparisons.
        if (!ValidateUserAccess(Oids.idFunctionstimetrackPortalReportsYearScale, TimeTrackLogic?.IsCloud() == true || TimeTrackLogic?.fLicence?.ModuleScales == true))
            return;

        // Here labels are set only on the first request, not on postbacks or callbacks, together
        // with auditing and initialisation.
        if (!IsCallback && !IsPostBack)
        {
            loadLanguageResources();
            AddViewPageAudit("ReportYearScale", "");
            InitData();
        }
    }

    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(time.track.resources.Resources.Localization.Resx.Schedules, time.track.resources.Resources.Localization.Resx.ReportYearScale);
        SetActiveMenuItems("ParentSchedules", "ReportYearScale");
        PageHeaderLabel.Text = Resx.ReportYearScale;
        ASPxLabelEmployees.Text = Resx.Employees + ":";
        ASPxLabelYear.Text = Resx.Year + ":";
        ASPxButtonReport.Text = Resx.SeeReport;
    }

    void InitData()
    {
        // When the role's OnlyIsDataBool is set, the employee tree, the node dropdown and their
        // label are hidden.
        if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
        {

            SelectionTree.TreeDeps.Enabled = false;
            SelectionTree.TreeDeps.Visible = false;
            SelectionTree.DdNodes.Visible = false;
            ASPxLabelEmployees.Visible = false;
        }
        LoadDataComboBoxYear();
    }



    protected void ButtonGerar_Click(object sender, EventArgs e)
    {
            // An empty selection stops the request with a warning before any query runs.
            List <EmployeeReportDto> list = SelectionTree.GetSelectedNodesReportByRole();
            if (list.Count == 0)
            {
                ShowAlertBox(Resx.YouMustSelectAtLeastOneEmployee, "Warning");
                return;
            }

            // The year comes from the selected item's value. The vacation checkbox state is passed
            // to the query as is.
            ReportEmployeesScheduleYearList = ReportsManager.Schedule.GetScheduleByYearReport(list, ASPxComboBoxYear.SelectedItem.Value.GetInt(), ASPxCheckBoxShowScheduleOnVacations.Checked);

            // A null model or zero employees hides the viewer and shows an info message instead of
            // rendering.
            if (ReportEmployeesScheduleYearList == null || ReportEmployeesScheduleYearList.Employees.Count == 0)
            {
                ASPxWebDocumentViewer1.Visible = false;
                ShowAlertBox(Resx.ThereArentDataToGenerateTheReport, "Info");
                return;
            }

            // Only one report class exists for the yearly view, with no department variant.
            var contractsXtraReport = new EmployeesYearSchedulesXtraReport(TimeTrackLogic.Logic);
            contractsXtraReport.AddData(ReportEmployeesScheduleYearList, TimeTrackLogic.BrandConfig);
            ASPxWebDocumentViewer1.Visible = true;
            // The report is wrapped in a cached report source before the viewer opens it.
            DevExpress.XtraReports.Web.CachedReportSourceWeb cachedReportSourceData = new DevExpress.XtraReports.Web.CachedReportSourceWeb(contractsXtraReport);

            ASPxWebDocumentViewer1.OpenReport(cachedReportSourceData);

    }
    
    void LoadDataComboBoxYear()
    {
        // The year list spans 2010 to 2050, and the current year is preselected.
        ASPxComboBoxYear.DataSource = YearDto.GetData(2010, 2050);
        ASPxComboBoxYear.DataBind();
        ASPxComboBoxYear.Value = DateTime.Now.Year;
    }
}
