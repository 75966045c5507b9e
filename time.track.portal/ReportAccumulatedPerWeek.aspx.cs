/*
 * Shows the accumulated-per-week report for a set of employees and a date range in a document
 * viewer. Page_Load checks access and sets captions on every request. Only the first plain request
 * seeds the date editors from the stored filter dates and creates empty result and
 * selectedEmployees tables. The report button validates the range and then runs GenerateData and
 * GenerateReport in that order. GenerateData fills result and selectedEmployees through
 * logicReportAccumulatedPerWeek.ConsultData. GenerateReport reads only those two tables and hands
 * them to XtraReportAccumulatedPerWeek.
 */
#region

using System;
using System.Collections;
using System.Data;
using System.Web.UI;
using DevExpress.Web;
using DevExpress.XtraReports.Web;
using Reporting;
using time.track;
using time.track.utils;
using SameResources = time.track.resources.Resources;

#endregion

public class ReportAccumulatedPerWeek :BasePageExtended
{
    /// <summary>
    /// ASP.NET fills these protected control fields from the page markup by matching IDs, so
    /// renaming a field means renaming the control in the markup too.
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
    protected ASPxWebDocumentViewer ASPxWebDocumentViewer1;

    #region Events

    /// <summary>
    ///     Handles the Load event of the Page Control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
    private void Page_Load(object sender, EventArgs e)
    {
        // Access is checked before anything else on every request, postbacks and callbacks
        // included; when it fails the method stops before captions or data are touched.
        if (!ValidateUserAccess(time.track.logic.Oids.idFunctionstimetrackPortalReportsAccumulatedPerWeek)) return;
        // Runs on every request, so the breadcrumb, active menu entry and captions are reapplied
        // on each postback and callback.
        loadLanguageResources();
        // Only the first request that is neither a callback nor a postback seeds the dates and
        // tables; later postbacks keep whatever the user typed in the editors.
        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("ReportAccumulatedPerWeek", "");
            // These stored filter dates are written back by GenerateData, so the last range used
            // is offered again when the page next opens.
            ASPxDateEdit1.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
            ASPxDateEdit2.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;
            InitData();
        }
    }

    #endregion

    #region Load lenguages resources
    /// <summary>
    /// Builds every caption from the localized resource strings; the employee, start and end labels
    /// get a trailing colon.
    /// </summary>
    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(time.track.resources.Resources.Localization.Resx.Reports, time.track.resources.Resources.Localization.Resx.ReportAccumulatedPerWeek);
        SetActiveMenuItems("ParentReports", "ReportAccumulatedPerWeek");
        PageHeaderLabel.Text = SameResources.Localization.Resx.ReportAccumulatedPerWeek;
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
        // When the role flag OnlyIsDataBool is set, the department tree, its node dropdown and the
        // employees label are hidden, because GenerateData then queries only the logged-in
        // employee and never reads the tree.
        if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
        {
            SelectionTree.TreeDeps.Enabled = false;
            SelectionTree.TreeDeps.Visible = false;
            SelectionTree.DdNodes.Visible = false;
            ASPxLabel1.Visible = false;
        }
        // Gives result the report's column layout before any query runs; GenerateData rebuilds
        // exactly the same layout, so a column change has to be made in both places.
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
        // selectedEmployees lists the employees the report covers; its number column is text here,
        // while result stores number as an int.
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
        // Any exception inside is only logged, so the click handler still calls GenerateReport; if
        // the failure comes before the query tables are assigned, result is the empty table built
        // below and the no-data message appears.
        try
        {
            // The chosen range is saved before the employee selection is checked, so it is
            // remembered even when the method returns early.
            TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = ASPxDateEdit1.Date;
            TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = ASPxDateEdit2.Date;

            // Resetting both tables first means an early return or a failed query leaves empty
            // tables, not the previous report's rows, for GenerateReport to read.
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
            // Widens the range to whole days: start at 00:00:00 and end at 23:59:59, so picking
            // the same day for both covers that day from midnight to its last second.
            startDate = new DateTime(startDate.Year, startDate.Month, startDate.Day, 0, 0, 0);
            endDate = new DateTime(endDate.Year, endDate.Month, endDate.Day, 23, 59, 59);
            var ids = new ArrayList();
            // With OnlyIsDataBool the only id is the logged-in employee's, and the selection tree
            // is ignored.
            if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
                ids.Add(TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString());
            else
            {
                var employees = SelectionTree.GetSelectedEmployees();
                // An empty selection shows a warning and returns; GenerateReport still runs
                // afterwards, finds the reset empty result and also calls ShowAlertBox with the
                // no-data message.
                if (employees.Count == 0)
                {
                    ShowAlertBox(SameResources.Localization.Resx.YouMustSelectAtLeastOneEmployee, "Warning");
                    return;
                }
                foreach (var item in employees)
                    ids.Add(item.ToString());
            }

            if (ids.Count>0)
            {
                // ConsultData fills rt and se through ref parameters, with the true flag passed as
                // given; the two returned tables then replace the empty layouts built above.
                DataTable rt = new DataTable();
                DataTable se = new DataTable();
                logicReportAccumulatedPerWeek.ConsultData(TimeTrackLogic.Logic, ids, startDate, endDate, true, ref rt, ref se);
                result = rt;
                selectedEmployees = se;
                // In demo mode an info alert warns that the rows may not match the filters, but
                // the tables are still used.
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
        // Both a null and an empty result hide the viewer, so a previous report does not stay on
        // screen next to the alert.
        if (result == null || result.Rows.Count == 0)
        {
            ASPxWebDocumentViewer1.Visible = false;
            ShowAlertBox(SameResources.Localization.Resx.ThereArentDataToGenerateTheReport, "Info");
            return;
        }

        // The report gets the localized page title; addData then receives the employees, the rows,
        // the raw editor dates rather than the whole-day range, the company name and the brand
        // configuration.
        var report = new XtraReportAccumulatedPerWeek(TimeTrackLogic.Logic, SameResources.Localization.Resx.ReportAccumulatedPerWeek);
        
        report.addData(selectedEmployees, result, ASPxDateEdit1.Date, ASPxDateEdit2.Date, TimeTrackLogic.Logic.Parameters.ParametersDto.CompanyName, TimeTrackLogic.BrandConfig);

        ASPxWebDocumentViewer1.Visible = true;
        // The built report is wrapped in a CachedReportSourceWeb and opened through it rather than
        // passed to the viewer directly.
        var s = new CachedReportSourceWeb(report);
        ASPxWebDocumentViewer1.OpenReport(s);
    }
    #endregion

    #region Button events

    /// <summary>
    /// Compares the editors' full DateTime values before any data work, so an inverted range shows
    /// an error and neither method runs, leaving the stored filter dates unchanged.
    /// </summary>
    protected void ButtonGenerateReport_Click(object sender, EventArgs e)
    {
        if (ASPxDateEdit1.Date > ASPxDateEdit2.Date)
        {
            ShowAlertBox(SameResources.Localization.Resx.TheStartDateMayNotExceedTheEndDate, "Error");
            return;
        }
        // GenerateData must run first, because GenerateReport reads only the result and
        // selectedEmployees it leaves behind.
        GenerateData();
        GenerateReport();
    }
    #endregion
}
