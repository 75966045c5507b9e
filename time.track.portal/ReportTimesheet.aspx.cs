/*
 * Builds the timesheet report for the chosen employees and dates. The click checks the date range,
 * and GenerateData then asks Reporting.logicReportTimesheet.ConsultData to fill three tables.
 * These are stored in result, selectedEmployees and TotalEmployees, and GenerateReport passes all
 * three to XtraReportTimesheet, which the document viewer shows. The chosen dates are also written
 * back to the EmployeeDetails filters, which later page loads use as their defaults.
 */
using DevExpress.Utils;
using DevExpress.Web;
using DevExpress.XtraReports;
using DevExpress.XtraReports.UI;
using DevExpress.XtraReports.Web;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Web.UI.WebControls;
using time.track.resources.Resources.Localization;

public partial class ReportTimeSheet : BasePageExtended
{
    #region Events

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!ValidateUserAccess(time.track.logic.Oids.idFunctionstimetrackPortalReportTimeSheet)) return;

        this.loadLanguageResources();
        if (!this.IsCallback && !this.IsPostBack)
        {
            AddViewPageAudit("Timesheet", "");
            ASPxDateEdit1.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
            ASPxDateEdit2.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;
            InitData();
        }
    }

    #endregion

    #region Methods

    /// <summary>
    /// Language resources assigned to the page.
    /// </summary>
    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(Resx.Reports, "Timesheet");
        this.SetActiveMenuItems("ParentReports", "ReportTimesheet");
        PageHeaderLabel.Text = "Timesheet";
        ASPxLabel1.Text = Resx.Employees + ":";
        ASPxLabel3.Text = Resx.StartDate + ":";
        ASPxLabel2.Text = Resx.EndDate + ":";
        ASPxButtonReport.Text = Resx.SeeReport;
    }
    /// <summary>
    /// Initial Load of data/filters
    /// </summary>
    private void InitData()
    {
        if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
        {
            this.SelectionTree.TreeDeps.Enabled = false;
            this.SelectionTree.TreeDeps.Visible = false;
            this.SelectionTree.DdNodes.Visible = false;
            ASPxLabel1.Visible = false;
        }

        // Sets empty tables so the fields are not null before the first report is generated.
        result = new DataTable();
        selectedEmployees = new DataTable();
    }

    private void GenerateData()
    {
        try
        {
            // Saves the chosen range as the user's default filters before anything is queried.
            TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = ASPxDateEdit1.Date;
            TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = ASPxDateEdit2.Date;
            ArrayList arrIdEmployees = new ArrayList();

            if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
            {
                arrIdEmployees.Add(TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString());
            }
            else
            {
                List<Guid> selectedEmployeesList = SelectionTree.GetSelectedEmployees();
                if (selectedEmployeesList.Count == 0)
                {
                    ShowAlertBox(Resx.YouMustSelectAtLeastOneEmployee, "Warning");
                    result = null;
                    return;
                }
                foreach (var item in selectedEmployeesList)
                {
                    arrIdEmployees.Add(item.ToString());
                }
            }

            DataTable res = new DataTable();
            DataTable selEmpls = new DataTable();
            DataTable totEmpls = new DataTable();
            // ConsultData fills the three tables through ref parameters, and the fields are
            // replaced only after it returns.
            Reporting.logicReportTimesheet.ConsultData(TimeTrackLogic.Logic, arrIdEmployees, ASPxDateEdit1.Date, ASPxDateEdit2.Date, ref res, ref selEmpls, ref totEmpls);
            result = res;
            selectedEmployees = selEmpls;
            TotalEmployees = totEmpls;

            // In demo mode the report still runs, but with a notice that the data may not follow
            // the filters.
            if (TimeTrackLogic.Logic.Parameters.ParametersDto.PortalUseDemo)
                ShowAlertBox(Resx.PortalInDemoModeTheDataPresentedMayNotComplyWithTheFiltersApplied, "Info");
        }
        catch (Exception ex)
        {
            // On failure the result is cleared, so GenerateReport shows no data from an earlier
            // run.
            time.track.utils.Shared.Log.Error("", ex);
            result = null;
        }
    }

    private void GenerateReport()
    {
        // This also covers the early return for an empty selection, which clears the result.
        if (result == null || result.Rows.Count == 0)
        {
            ASPxWebDocumentViewer1.Visible = false;
            ShowAlertBox(Resx.ThereArentDataToGenerateTheReport, "Info");
            return;
        }

        time.track.XtraReportTimesheet report = new time.track.XtraReportTimesheet(TimeTrackLogic.Logic);
        report.addData(selectedEmployees, result, TotalEmployees, ASPxDateEdit1.Date, ASPxDateEdit2.Date, TimeTrackLogic.Logic.Parameters.ParametersDto.CompanyName, "", TimeTrackLogic.BrandConfig);
        ASPxWebDocumentViewer1.Visible = true;
        CachedReportSourceWeb webDoc = new CachedReportSourceWeb(report);
        ASPxWebDocumentViewer1.OpenReport(webDoc);
    }
    #endregion

    #region Events from Components

    protected void ButtonGenerateReport_Click(object sender, EventArgs e)
    {
        // The range is checked before anything is queried or saved. GenerateData must run before
        // GenerateReport, because GenerateReport only reads the fields that GenerateData sets.
        if (ASPxDateEdit1.Date > ASPxDateEdit2.Date)
        {
            ShowAlertBox(Resx.TheStartDateMayNotExceedTheEndDate, "Error");
            return;
        }
        GenerateData();
        GenerateReport();
    }
    #endregion
}
