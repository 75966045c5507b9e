/*
 * Shows a balance report for employees chosen in a selection tree over a date range. Page_Load
 * checks access and sets captions on every request. The first plain request also seeds the date
 * editors from the stored filter dates and creates empty result and selectedEmployees tables. On
 * the button click the range is checked, and GenerateData builds a comma-separated list of
 * single-quoted employee ids. It passes that list, the whole-day range and the use-filter-date
 * checkbox to logicReportBalance.ConsultData. GenerateReport then feeds the two returned tables to
 * XtraReportBalances.
 */
#region

using System;
using System.Data;
using System.Web.UI;
using DevExpress.Web;
using DevExpress.XtraReports.Web;
using Reporting;
using time.track;
using time.track.utils;
using SameResources = time.track.resources.Resources;

#endregion

public class ReportBalance : BasePageExtended
{
    /// <summary>
    /// Read only at query time: its Checked value becomes the last argument to ConsultData.
    /// </summary>
    protected UpdatePanel UpdatePanel1;
    protected ASPxImage PageHeaderImage;
    protected ASPxLabel PageHeaderLabel;
    protected ASPxButton ASPxButtonReport;
    protected ASPxLabel ASPxLabel1;
    protected SelectionTree SelectionTree;
    protected ASPxLabel ASPxLabel3;
    protected ASPxDateEdit ASPxDateEdit1;
    protected ASPxLabel ASPxLabel2;
    protected ASPxDateEdit ASPxDateEdit2;
    protected ASPxCheckBox ASPxCheckBoxUseFilterDate;
    protected ASPxWebDocumentViewer ASPxWebDocumentViewer1;

    #region Events

    /// <summary>
    ///     Handles the Load event of the Page Control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
    private void Page_Load(object sender, EventArgs e)
    {
        // Access is checked first on every request, using the balance function id; failing it ends
        // the method before captions or data are touched.
        if (!ValidateUserAccess(time.track.logic.Oids.idFunctionstimetrackPortalReportsBalance)) return;
        loadLanguageResources();
        // Only the first request that is neither callback nor postback seeds dates and tables, so
        // the user's edits survive postbacks.
        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("ReportBalance", "");
            // These dates come from the employee filter state that GenerateData writes back on
            // each run.
            ASPxDateEdit1.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
            ASPxDateEdit2.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;
            InitData();
        }
    }

    #endregion
    #region Load lenguages resources
    /// <summary>
    /// Sets the breadcrumb, the active menu entry and the captions from localized resources on
    /// every request.
    /// </summary>
    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(time.track.resources.Resources.Localization.Resx.Reports, time.track.resources.Resources.Localization.Resx.ReportBalance);
        SetActiveMenuItems("ParentReports", "ReportBalance");
        PageHeaderLabel.Text = SameResources.Localization.Resx.ReportBalance;
        ASPxLabel1.Text = SameResources.Localization.Resx.Employees + ":";
        ASPxLabel3.Text = SameResources.Localization.Resx.StartDate + ":";
        ASPxLabel2.Text = SameResources.Localization.Resx.EndDate + ":";
        ASPxButtonReport.Text = SameResources.Localization.Resx.SeeReport;
    }
    #endregion
    #region Code hecha involuntariamente

    /// <summary>
    ///     Inits the data.
    /// </summary>
    private void InitData()
    {
        // With OnlyIsDataBool set, the tree, the node dropdown and the employees label are hidden,
        // because GenerateData then uses only the logged-in employee's id.
        if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
        {
            SelectionTree.TreeDeps.Enabled = false;
            SelectionTree.TreeDeps.Visible = false;
            SelectionTree.DdNodes.Visible = false;
            ASPxLabel1.Visible = false;
        }
        // This initial layout matches the one GenerateData rebuilds, so both have to be edited
        // together when a column changes.
        result = new DataTable();
        result.Columns.Add("idEmployee", typeof(string));
        result.Columns.Add("number", typeof(int));
        result.Columns.Add("name", typeof(string));
        result.Columns.Add("depName", typeof(string));
        result.Columns.Add("date", typeof(string));
        result.Columns.Add("weekDayName", typeof(string));
        result.Columns.Add("weekCalc", typeof(int));
        result.Columns.Add("movEntry1", typeof(string));
        result.Columns.Add("movExit1", typeof(string));
        result.Columns.Add("movEntry2", typeof(string));
        result.Columns.Add("movExit2", typeof(string));
        result.Columns.Add("movEntry3", typeof(string));
        result.Columns.Add("movExit3", typeof(string));
        result.Columns.Add("movEntry4", typeof(string));
        result.Columns.Add("movExit4", typeof(string));
        result.Columns.Add("movEntry5", typeof(string));
        result.Columns.Add("movExit5", typeof(string));
        result.Columns.Add("expectedHours", typeof(string));
        result.Columns.Add("efectiveHours", typeof(string));
        result.Columns.Add("extraHours", typeof(string));
        result.Columns.Add("late", typeof(string));
        result.Columns.Add("extraInfo", typeof(string));
        result.Columns.Add("absenceInfo", typeof(string));
        result.Columns.Add("hasErrors", typeof(string));
        result.Columns.Add("HoursExpectedWork", typeof(float));
        result.Columns.Add("HoursEfectiveWork", typeof(float));
        result.Columns.Add("HoursLateTime", typeof(float));
        result.Columns.Add("HoursExtra", typeof(float));
        // Here number is text, unlike the int number column in result.
        selectedEmployees = new DataTable();
        selectedEmployees.Columns.Add("idEmployee", typeof(string));
        selectedEmployees.Columns.Add("number", typeof(string));
        selectedEmployees.Columns.Add("name", typeof(string));
        selectedEmployees.Columns.Add("depName", typeof(string));
    }

    /// <summary>
    ///     Generates the data.
    /// </summary>
    private void GenerateData()
    {
        // Failures are logged and swallowed; the click handler still calls GenerateReport, which
        // reports no data if result is still the reset empty table.
        try
        {
            // The range is saved before the employee check, so it is kept even when that check
            // returns early.
            TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = ASPxDateEdit1.Date;
            TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = ASPxDateEdit2.Date;

            // Rebuilding both tables first means GenerateReport never shows a previous run's rows
            // after an early return or a failure before the query tables are assigned.
            result = new DataTable();
            result.Columns.Add("idEmployee", typeof(string));
            result.Columns.Add("number", typeof(int));
            result.Columns.Add("name", typeof(string));
            result.Columns.Add("depName", typeof(string));
            result.Columns.Add("date", typeof(string));
            result.Columns.Add("weekDayName", typeof(string));
            result.Columns.Add("weekCalc", typeof(int));
            result.Columns.Add("movEntry1", typeof(string));
            result.Columns.Add("movExit1", typeof(string));
            result.Columns.Add("movEntry2", typeof(string));
            result.Columns.Add("movExit2", typeof(string));
            result.Columns.Add("movEntry3", typeof(string));
            result.Columns.Add("movExit3", typeof(string));
            result.Columns.Add("movEntry4", typeof(string));
            result.Columns.Add("movExit4", typeof(string));
            result.Columns.Add("movEntry5", typeof(string));
            result.Columns.Add("movExit5", typeof(string));
            result.Columns.Add("expectedHours", typeof(string));
            result.Columns.Add("efectiveHours", typeof(string));
            result.Columns.Add("extraHours", typeof(string));
            result.Columns.Add("late", typeof(string));
            result.Columns.Add("extraInfo", typeof(string));
            result.Columns.Add("absenceInfo", typeof(string));
            result.Columns.Add("hasErrors", typeof(string));
            result.Columns.Add("HoursExpectedWork", typeof(float));
            result.Columns.Add("HoursEfectiveWork", typeof(float));
            result.Columns.Add("HoursLateTime", typeof(float));
            result.Columns.Add("HoursExtra", typeof(float));
            selectedEmployees = new DataTable();
            selectedEmployees.Columns.Add("idEmployee", typeof(string));
            selectedEmployees.Columns.Add("number", typeof(string));
            selectedEmployees.Columns.Add("name", typeof(string));
            selectedEmployees.Columns.Add("depName", typeof(string));

            var startDate = ASPxDateEdit1.Date;
            var endDate = ASPxDateEdit2.Date;
            // Widens the range to whole days, from 00:00:00 on the start date to 23:59:59 on the
            // end date, so rows on the end date are included.
            startDate = new DateTime(startDate.Year, startDate.Month, startDate.Day, 0, 0, 0);
            endDate = new DateTime(endDate.Year, endDate.Month, endDate.Day, 23, 59, 59);
            // ids is a single string of single-quoted ids separated by a comma and a space, not a
            // list.
            var ids = "";
            // With OnlyIsDataBool only the logged-in employee is listed, quoted in the same way,
            // and the tree is not read.
            if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
                ids = string.Format("'{0}'", TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString());
            else
            {
                var employees = SelectionTree.GetSelectedEmployees();
                // With no selected employee the method warns and returns, leaving the empty
                // tables, so GenerateReport then also shows the no-data alert.
                if (employees.Count == 0)
                {
                    ShowAlertBox(SameResources.Localization.Resx.YouMustSelectAtLeastOneEmployee, "Warning");
                    return;
                }
                foreach (var item in employees)
                    ids += (ids == "") ? string.Format("'{0}'", item.ToString()) : string.Format(", '{0}'", item.ToString());
            }

            if (ids != "")
            {
                DataTable rt = new DataTable();
                DataTable se = new DataTable();
                // ConsultData fills rt and se by reference; the two true flags are passed as
                // given, and the checkbox state comes last.
                logicReportBalance.ConsultData(TimeTrackLogic.Logic, ids, startDate, endDate, true, true, ref rt, ref se, ASPxCheckBoxUseFilterDate.Checked);
                result = rt;
                selectedEmployees = se;
                // Demo mode adds an info alert that the data may not match the filters; the tables
                // are still used.
                if (TimeTrackLogic.Logic.Parameters.ParametersDto.PortalUseDemo)
                    ShowAlertBox(SameResources.Localization.Resx.PortalInDemoModeTheDataPresentedMayNotComplyWithTheFiltersApplied, "Info");
            }
        }
        catch (Exception ex)
        {
            Shared.Log.Error("", ex);
        }
    }

    /// <summary>
    ///     Generates the report.
    /// </summary>
    private void GenerateReport()
    {
        // A null or empty result hides the viewer, so an old report is not left on screen, and
        // shows the no-data alert.
        if (result == null || result.Rows.Count == 0)
        {
            ASPxWebDocumentViewer1.Visible = false;
            ShowAlertBox(SameResources.Localization.Resx.ThereArentDataToGenerateTheReport, "Info");
            return;
        }

        var xtraReport = new XtraReportBalances(TimeTrackLogic.Logic);
        
        // addData gets the employees, the rows, the raw editor dates rather than the whole-day
        // range, the company name, an empty string and the brand configuration.
        xtraReport.addData(selectedEmployees, result, ASPxDateEdit1.Date, ASPxDateEdit2.Date, TimeTrackLogic.Logic.Parameters.ParametersDto.CompanyName, "", TimeTrackLogic.BrandConfig);

        ASPxWebDocumentViewer1.Visible = true;
        // The report is opened through a CachedReportSourceWeb wrapper rather than passed to the
        // viewer directly.
        var s = new CachedReportSourceWeb(xtraReport);
        ASPxWebDocumentViewer1.OpenReport(s);
    }
    #endregion

    #region "---Buttons events---"

    /// <summary>
    /// Handles the Click event of the ButtonGenerateReport control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
    protected void ButtonGenerateReport_Click(object sender, EventArgs e)
    {
        // Compares the editors' full DateTime values; an inverted range shows an error before any
        // data work, so the stored filter dates stay as they were.
        if (ASPxDateEdit1.Date > ASPxDateEdit2.Date)
        {
            ShowAlertBox(SameResources.Localization.Resx.TheStartDateMayNotExceedTheEndDate, "Error");
            return;
        }
        // GenerateData must come first, because GenerateReport reads only the result and
        // selectedEmployees it leaves behind.
        GenerateData();
        GenerateReport();
    }

    #endregion
}
