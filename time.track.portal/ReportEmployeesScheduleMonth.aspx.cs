/*
 * Shows a monthly schedule report for employees picked in a selection tree and for a selected year
 * and month. The query also receives the state of a vacation checkbox. The result is stored in
 * session and rendered in the document viewer. A second checkbox chooses between the standard
 * monthly report class and the WithDayOffVacations class. On the first load the year and month
 * combos are set to today's values. Exceptions raised while building the report are not caught in
 * the click handler.
 */
using System;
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

public partial class ReportEmployeesScheduleMonth : BasePageExtended
{

    /// <summary>
    /// Holds the last monthly schedule result in session. Each click overwrites it, including with
    /// null or empty results.
    /// </summary>
    public ScheduleByMonthReportViewModel ReportEmployeesScheduleMonthList
    {
        get { return GetSessionValue<ScheduleByMonthReportViewModel>("ReportEmployeesScheduleMonthList"); }
        set { SetSessionValue("ReportEmployeesScheduleMonthList", value); }
    }

    protected void Page_Load(object sender, EventArgs e)
    {

        // Uses the same licence or cloud gate as the weekly page, but with the monthly-scale
        // function id.
        if (!ValidateUserAccess(Oids.idFunctionstimetrackPortalReportsMonthScale, TimeTrackLogic?.IsCloud() == true || TimeTrackLogic?.fLicence?.ModuleScales == true))
            return;
        // Labels are refreshed on every request.
        loadLanguageResources();

        // Auditing and combo initialisation run only on the first request, so postbacks keep the
        // chosen year and month.
        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("ReportMonthlyScale", "");
            InitData();
        }
    }

    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(Resx.Schedules, Resx.ReportMonthlyScale);
        SetActiveMenuItems("ParentSchedules", "ReportMonthlyScale");
        PageHeaderLabel.Text = Resx.ReportMonthlyScale;
        ASPxLabelMonth.Text = Resx.Month + ":";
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
        LoadComboMonth();
    }



    protected void ButtonGerar_Click(object sender, EventArgs e)
    {
            var list = SelectionTree.GetSelectedNodesReportByRole();
            if (list.Count == 0)
            {
                ShowAlertBox(Resx.YouMustSelectAtLeastOneEmployee, "Warning");
                return;
            }
            // The year and month are read from the selected items' values. The
            // ShowScheduleOnVacations checkbox state is passed straight through to the query.
            ReportEmployeesScheduleMonthList = ReportsManager.Schedule.GetScheduleByMonthReport(list, ASPxComboBoxYear.SelectedItem.Value.GetInt(), ASPxComboBoxMonth.SelectedItem.Value.GetInt(), ASPxCheckBoxShowScheduleOnVacations.Checked);
            // A null model or one with zero employees counts as no data. In that case the viewer
            // is hidden, so no earlier report stays on screen.
            if (ReportEmployeesScheduleMonthList == null || ReportEmployeesScheduleMonthList.Employees.Count == 0)
            {
                ASPxWebDocumentViewer1.Visible = false;
                ShowAlertBox(Resx.ThereArentDataToGenerateTheReport, "Info");
                return;
            }

            // ASPxCheckBoxCustom selects the report class. Both classes receive the same model and
            // brand configuration.
            if (ASPxCheckBoxCustom.Checked)
            {
                var contractsXtraReport = new EmployeesMonthlySchedulesWithDayOffVacationsXtraReport(TimeTrackLogic.Logic);
                contractsXtraReport.AddData(ReportEmployeesScheduleMonthList, TimeTrackLogic.BrandConfig);
                ASPxWebDocumentViewer1.Visible = true;
                // The report is wrapped in a cached report source before it opens in the web
                // viewer.
                DevExpress.XtraReports.Web.CachedReportSourceWeb cachedReportSourceData = new DevExpress.XtraReports.Web.CachedReportSourceWeb(contractsXtraReport);

                ASPxWebDocumentViewer1.OpenReport(cachedReportSourceData);
            }
            else
            {
                var contractsXtraReport = new EmployeesMonthlySchedulesXtraReport(TimeTrackLogic.Logic);
                contractsXtraReport.AddData(ReportEmployeesScheduleMonthList, TimeTrackLogic.BrandConfig);
                ASPxWebDocumentViewer1.Visible = true;
                DevExpress.XtraReports.Web.CachedReportSourceWeb cachedReportSourceData = new DevExpress.XtraReports.Web.CachedReportSourceWeb(contractsXtraReport);

                ASPxWebDocumentViewer1.OpenReport(cachedReportSourceData);
            }
            

    }
    
    void LoadComboMonth()
    {
        ASPxComboBoxMonth.DataSource = MonthDto.GetData();
        ASPxComboBoxMonth.DataBind();
        ASPxComboBoxMonth.Value = DateTime.Now.Month;
    
    }

    void LoadDataComboBoxYear()
    {
        // The year list spans 2010 to 2050, and the current year is preselected.
        ASPxComboBoxYear.DataSource = YearDto.GetData(2010, 2050);
        ASPxComboBoxYear.DataBind();
        ASPxComboBoxYear.Value = DateTime.Now.Year;
    }
}
