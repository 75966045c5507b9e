/*
 * Builds a daily summary report with zones for the chosen employees over a date range and shows it
 * in a document viewer. On the first GET, Page_Load checks access, restores the date range from
 * the filters kept on the employee details, and InitData hides the employee picker for
 * own-data-only users and prepares empty tables. A button click validates the range. GenerateData
 * then stores the range back, collects ids and calls ConsultData, placing its row table in result
 * and its employee table in selectedEmployees. GenerateReport reads both fields, so it must run
 * after GenerateData, which either sets result or clears it to null on an empty selection or an
 * exception.
 */
using time.track.utils;
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using DevExpress.XtraReports.Web;
using log4net;
using Reporting;
using time.track;
using Shared = time.track.utils.Shared;

public partial class EmployeeDayResumeWithZones : BasePageExtended
{
    /// <summary>
    /// Same flow as the plain daily summary page, with a different audit key, menu entry and report
    /// class.
    /// </summary>
    private void Page_Load(object sender, EventArgs e)
    {
        if (!ValidateUserAccess()) return;

        // Labels and menu state are refreshed on every request, postbacks and callbacks included,
        // before the first-GET check.
        loadLanguageResources();

        // Defaults and table setup run only on the first GET, so viewer callbacks and postbacks
        // keep the user's dates.
        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("DailySummaryWithZones");

            // Both dates come from the employee details, so a range picked on another report page
            // shows up here as the default.
            ASPxDateEdit1.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
            ASPxDateEdit2.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;
            InitData();
        }
    }

    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(time.track.resources.Resources.Localization.Resx.Reports,time.track.resources.Resources.Localization.Resx.DailySummaryWithZones);

        SetActiveMenuItems("ParentReports", "DailySummaryWithZones");
        PageHeaderLabel.Text = time.track.resources.Resources.Localization.Resx.DailySummaryWithZones;
        ASPxLabel1.Text = time.track.resources.Resources.Localization.Resx.Employees + ":";
        ASPxLabel3.Text = time.track.resources.Resources.Localization.Resx.StartDate + ":";
        ASPxLabel2.Text = time.track.resources.Resources.Localization.Resx.EndDate + ":";
        ASPxButtonReport.Text = time.track.resources.Resources.Localization.Resx.SeeReport;


      
    }

    private void InitData()
    {
        // Hiding the tree matches GenerateData, which for these users ignores the tree and reads
        // the signed-in employee's id.
        if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
        {
            SelectionTree.TreeDeps.Enabled = false;
            SelectionTree.TreeDeps.Visible = false;
            SelectionTree.DdNodes.Visible = false;
            ASPxLabel1.Visible = false;
        }

        // The column layout matches the movements page: five entry/exit pairs, string display
        // values and float totals.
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

        // This table types "number" as string, unlike result, where it is int; GenerateData later
        // replaces it with the table ConsultData returns.
        selectedEmployees = new DataTable();
        selectedEmployees.Columns.Add("idEmployee", typeof(string));
        selectedEmployees.Columns.Add("number", typeof(string));
        selectedEmployees.Columns.Add("name", typeof(string));
        selectedEmployees.Columns.Add("depName", typeof(string));

    }

    /// <summary>
    /// Stores the range as the shared filters, collects ids and runs ConsultData with the
    /// zone-related flag set.
    /// </summary>
    private void GenerateData()
    {
        try
        {
            // The filters are stored before the employee check and the query, so they are kept
            // even if no employee is chosen or ConsultData throws.
            TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = ASPxDateEdit1.Date;
            TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = ASPxDateEdit2.Date;

            var idEmployees = new ArrayList();

            if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
            {
                // Own-data-only users always get exactly one id, their own, as a string.
                idEmployees.Add(TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString());
            }
            else
            {
                var employeesSelectecList = SelectionTree.GetSelectedEmployees();
                // An empty selection warns, clears result and returns, so GenerateReport shows no
                // earlier report.
                if (employeesSelectecList.Count == 0)
                {
                    ShowAlertBox(time.track.resources.Resources.Localization.Resx.YouMustSelectAtLeastOneEmployee, ALERT_WARNING);
                    result = null;
                    return;
                }
                foreach (var emp in employeesSelectecList)
                {
                    // Each selected entry is converted with ToString, so every id reaches
                    // ConsultData as a string whatever type the tree returns.
                    idEmployees.Add(emp.ToString());
                }
            }


            // After the call, only dataTableEmployee and dtPontosTrab are read; the other ref
            // tables are not used again on this page.
            DataTable dataTableEmployee = new DataTable();
            DataTable dtBands = new DataTable();
            DataTable dtEmployeesHorarii = new DataTable();
            DataTable schedulesDetails = new DataTable();
            DataTable dtEmployeesHours = new DataTable();
            DataTable dtEmployeesTimeZones = new DataTable();
            DataTable dtHours = new DataTable();
            DataTable dtHorarii = new DataTable();
            DataTable EmployeesAbsences = new DataTable();
            DataTable dtPontosTrab = new DataTable();
            DataTable dtBreaksTrab = new DataTable();

            // The only difference from the movements page call is the fourth trailing flag, which
            // is true here; that is what separates the zones variant.
            logicReportGeneral.ConsultData(TimeTrackLogic.Logic, idEmployees, ASPxDateEdit1.Date, ASPxDateEdit2.Date, TimeTrackLogic.Logic.Parameters.ParametersDto.ShowAbsencesColor,
                                           false, false, false, false, false, ref dataTableEmployee, ref dtBands, ref dtEmployeesHorarii,
                        ref dtHours, ref schedulesDetails, ref dtPontosTrab, ref dtEmployeesHours, ref dtEmployeesTimeZones,
                        ref EmployeesAbsences, ref dtHorarii, ref dtBreaksTrab, false, false, false, true, false,false,false,false);

            // Both fields are set only after ConsultData returns, so an exception leaves
            // selectedEmployees unchanged while the catch clears result.
            result = dataTableEmployee;
            selectedEmployees = dtPontosTrab;

            // The demo notice comes after the data is in place, so the report still opens next to
            // the warning.
            if (TimeTrackLogic.Logic.Parameters.ParametersDto.PortalUseDemo)
            {
                ShowAlertBox(time.track.resources.Resources.Localization.Resx.PortalInDemoModeTheDataPresentedMayNotComplyWithTheFiltersApplied);
            }
        }
        catch (Exception e)
        {
            // The exception is logged with an empty message, and result is cleared so
            // GenerateReport shows the no-data notice instead of an earlier report.
            Shared.Log.Error("", e);
            result = null;
        }

    }

    private void GenerateReport()
    {
        // Hides the viewer when there is nothing to show, so no stale report remains.
        if (result == null || result.Rows.Count == 0)
        {
            ASPxWebDocumentViewer1.Visible = false;
            ShowAlertBox(time.track.resources.Resources.Localization.Resx.ThereArentDataToGenerateTheReport, "Info");
            return;
        }

        // A new report object is built on each click, and the cached source that wraps it is what
        // the viewer reads on its later callbacks.
        var invoiceReport = new EmplDayResumeMovsWithZonesXtraReport(TimeTrackLogic.Logic);
        // The title passed is the zones label, while the company name and brand config come from
        // the shared logic instance.
        invoiceReport.addData(selectedEmployees,result, ASPxDateEdit1.Date, ASPxDateEdit2.Date, TimeTrackLogic.Logic.Parameters.ParametersDto.CompanyName, time.track.resources.Resources.Localization.Resx.DailySummaryWithZones, TimeTrackLogic.BrandConfig);

        ASPxWebDocumentViewer1.Visible = true;
        var source = new CachedReportSourceWeb(invoiceReport);
        ASPxWebDocumentViewer1.OpenReport(source);
    }

    protected void ButtonGenerateReport_Click(object sender, EventArgs e)
    {
        // Equal dates pass, so a single-day range works; a start after the end is refused before
        // any data is queried.
        if (ASPxDateEdit1.Date > ASPxDateEdit2.Date)
        {
            ShowAlertBox(time.track.resources.Resources.Localization.Resx.TheStartDateMayNotExceedTheEndDate, "Error");
            return;
        }

        // GenerateReport runs even after an empty selection, and in that case it relies on result
        // being null to show the no-data notice after the warning.
        GenerateData();
        GenerateReport();
    }
}
