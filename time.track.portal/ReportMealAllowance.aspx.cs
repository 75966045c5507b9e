/*
 * Builds a meal allowance report for chosen employees between a start date and an end date and
 * shows it in a DevExpress web document viewer. Page_Load checks access and localizes labels on
 * every request. Only the first non-callback load writes a view audit and runs InitData. InitData
 * hides the employee tree for OnlyIsDataBool roles and fills both date editors from the filter
 * dates on EmployeeDetails. The button handler copies the chosen dates into the filter dates on
 * TimeTrackLogic.Logic.EmployeeDetails and then queries. It stores the single result object in
 * session and opens an XtraReportMealAllowance, or shows an alert when the result has no rows.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using time.track;
using time.track.logic;
using time.track.utils;
using time.track.utils.ReportViewModel;
using DevExpress.XtraReports.UI;
using DevExpress.XtraReports.Web;
using utils = time.track.resources;
using timetrackres = time.track.resources.Resources.Localization.Resx;

public partial class ReportMealAllowance : BasePageExtended
{
    #region Page variables
    /// <summary>
    /// Holds one view model rather than a list, despite the name. The handler judges emptiness by
    /// its Rows count.
    /// </summary>
    public MealAllowanceReportViewModel ReportMealAllowanceList { get => GetSessionValue<MealAllowanceReportViewModel>(nameof(ReportMealAllowanceList)); set => SetSessionValue(nameof(ReportMealAllowanceList), value); }
    #endregion

    #region Page Load Event 

    private void Page_Load(object sender, EventArgs e)
    {
        if (!ValidateUserAccess(Oids.idFunctionstimetrackPortalReportsMoviments))
            return;

        loadLanguageResources();

        if ((!IsCallback) && (!IsPostBack))
        {
            AddViewPageAudit("MealAllowance", "");
            InitData();
        }
    }
    #endregion

    #region Private Methods
    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(utils.Resources.Localization.Resx.Employees, utils.Resources.Localization.Resx.MealAllowance);
        SetActiveMenuItems("ParentEmployees", "MealAllowance");

        PageHeaderLabel.Text = utils.Resources.Localization.Resx.MealAllowance;
        ASPxLabel1.Text = utils.Resources.Localization.Resx.Employees + ":";
        ASPxLabelStartDate.Text = utils.Resources.Localization.Resx.StartDate + ":";
        ASPxLabelEndDate.Text = utils.Resources.Localization.Resx.EndDate + ":";
        ASPxButtonReport.Text = utils.Resources.Localization.Resx.GenerateReport;
    }

    private void InitData()
    {
        if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
        {
            SelectionTree.TreeDeps.Enabled = false;
            SelectionTree.TreeDeps.Visible = false;
            SelectionTree.DdNodes.Visible = false;
            ASPxLabel1.Visible = false;
        }

        // Unlike the other report pages, the dates come from the filter values stored on
        // EmployeeDetails and not from DateTime.Now.
        ASPxDateEditStartDate.Date = EmployeeDetails.StartDateFilters;
        ASPxDateEditEndDate.Date = EmployeeDetails.EndDateFilters;
    }
    #endregion

    #region Buttons Actions

    protected void ButtonGenerateReport_Click(object sender, EventArgs e)
    {
        // The dates are written before the query runs, so they are stored even when the report
        // turns out empty.
        TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = ASPxDateEditStartDate.Date;
        TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = ASPxDateEditEndDate.Date;
        var selectedEmp = TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool ? EmployeeDetails.IdEmployeeList : SelectionTree.GetSelectedEmployees();

        // Both dates are sent as the editors hold them, and the same two values are passed on to
        // the report afterwards.
        ReportMealAllowanceList = ReportsManager.Employee.GetMealAllowanceReport(selectedEmp, ASPxDateEditStartDate.Date, ASPxDateEditEndDate.Date);

        // The null check comes first, so Rows is only read on a real object.
        if (ReportMealAllowanceList == null || ReportMealAllowanceList.Rows.Count == 0)
        {
            ASPxWebDocumentViewer1.Visible = false;
            ShowAlertBox(timetrackres.ThereArentDataToGenerateTheReport, "Info");
            return;
        }


        XtraReportMealAllowance x = new XtraReportMealAllowance(Logic);

        // The report gets both dates, the company name from Logic.Parameters, an empty string and
        // BrandConfig.
        x.AddData(ReportMealAllowanceList, ASPxDateEditStartDate.Date, ASPxDateEditEndDate.Date, Logic.Parameters.ParametersDto.CompanyName, "", BrandConfig);

        ASPxWebDocumentViewer1.Visible = true;
        CachedReportSourceWeb source = new CachedReportSourceWeb(x);
        ASPxWebDocumentViewer1.OpenReport(source);
    }

    #endregion
}
