/*
 * Builds the daily-summary reports for chosen employees over a date range. Page_Load reads three
 * query-string flags into fields on every request, and loadLanguageResources, HasReportAccess and
 * GenerateReport each branch on them in the same priority. A button press goes through Consult,
 * which checks the permission and the date order again, then GenerateData fills the result and
 * selectedEmployees members from ConsultData, optionally after recalculating stored data.
 * GenerateReport then binds those two tables to one report layout and opens it in the viewer. The
 * two members are the only state handed from the data step to the report step.
 */
using log4net;
using Newtonsoft.Json.Linq;
using System;
using System.Collections;
using System.Data;
using System.Security;
using System.Security.Principal;
using System.Web;
using time.track;
using time.track.logic;
using time.track.resources.Resources.Localization;
using time.track.utils;
using Shared = time.track.utils.Shared;
using Resources = time.track.resources.Resources;
using SharedUtils = time.track.logic.SharedUtils;

/// <summary>
/// Daily summary page in four variants chosen by query-string flags; night hours takes priority
/// over weekly, weekly over extra hours, and extra hours over the simple summary.
/// </summary>
public class EmployeeDayResume : BasePageExtended
{
    protected System.Web.UI.UpdatePanel UpdatePanel1;
    protected DevExpress.Web.ASPxImage PageHeaderImage;
    protected DevExpress.Web.ASPxLabel PageHeaderLabel;
    protected DevExpress.Web.ASPxButton ASPxButton1;
    protected DevExpress.Web.ASPxButton ASPxButtonReport;
    protected DevExpress.Web.ASPxLabel ASPxLabel1;
    protected SelectionTree SelectionTree;
    protected DevExpress.Web.ASPxLabel ASPxLabel3;
    protected DevExpress.Web.ASPxDateEdit ASPxDateEdit1;
    protected DevExpress.Web.ASPxLabel ASPxLabel2;
    protected DevExpress.Web.ASPxDateEdit ASPxDateEdit2;
    /// <summary>
    /// These three checkboxes feed positional arguments of ConsultData in GenerateData; the first
    /// two also get their text set in loadLanguageResources.
    /// </summary>
    protected DevExpress.Web.ASPxCheckBox ASPxCheckBoxShowMovementsDetailsInObservations;
    protected DevExpress.Web.ASPxCheckBox ASPxCheckBoxShowMovementsLocation;
    protected DevExpress.Web.ASPxCheckBox ASPxCheckBoxShowJustification;
    /// <summary>
    /// The viewer is hidden when a query returns no rows and made visible only just before a report
    /// is opened in it.
    /// </summary>
    protected DevExpress.XtraReports.Web.ASPxWebDocumentViewer ASPxWebDocumentViewer1;

    #region Init logic
    private void Page_Load(object sender, EventArgs e)
    {
        // This call passes no function id; a refused user leaves here before the flags are read or
        // any control is filled.
        if (!ValidateUserAccess()) return;

        // The flags are read on every request, including postbacks, because header text, access
        // checks and report choice all depend on them. With no query string, extraHours defaults
        // to true, so the standard summary is shown.
        showExtraHours = SharedUtils.GetBool(Request.QueryString["extraHours"], true);
        // Night work is tested first everywhere, so ?nightWork=true&weekreport=true gives the
        // night-hours variant, its header, its menu item and its permission check.
        nightWork = SharedUtils.GetBool(Request.QueryString["nightWork"], false);
        weekreport = SharedUtils.GetBool(Request.QueryString["weekreport"], false);
        // Must follow the flag reads, because header text and the active menu item depend on them.
        loadLanguageResources();
        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("ReportDailySummary");
            // These defaults are the range last saved by GenerateData, so the page reopens with
            // the user's previous dates.
            ASPxDateEdit1.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
            ASPxDateEdit2.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;
            InitData();
            // This check runs only after the first load has already set up the page; Consult
            // repeats the check so a postback can't skip it.
            if (!HasReportAccess())
            {
                ShowAlertBox(Resources.Localization.Resx.YouAreNotAllowedToAccessThisPage,
                    "Warning",
                    TimeTrackLogic.Logic.EmployeeDetails.HomeUrl);
                // Stops the first-load setup here; the user is sent toward the home page given to
                // the alert.
                return;
            }
        }
    }

    /// <summary>
    /// Each variant is gated by its own function id; the simple summary (extraHours=false and no
    /// other flag) needs no extra function.
    /// </summary>
    private bool HasReportAccess()
    {
        // With ?weekreport=true, showExtraHours keeps its default of true, yet only the week
        // function is checked, because weekreport is tested before it.
        if (nightWork)
            return TimeTrackLogic.Logic.FunctionExists(Oids.idFunctionstimetrackPortalReportEmployeesNightWork);
        if (weekreport)
            return TimeTrackLogic.Logic.FunctionExists(Oids.idFunctionstimetrackPortalReportsDayResumeWeek);
        if (showExtraHours)
            return TimeTrackLogic.Logic.FunctionExists(Oids.idFunctionstimetrackPortalReportsDayResume);
        return true;
    }

    private void loadLanguageResources()
    {
        // The branch order matches HasReportAccess and GenerateReport, so one set of flags always
        // gives one header, one permission and one layout.
        if (nightWork)
        {
            PageHeaderLabel.Text = Resources.Localization.Resx.DayResumeWithNightHours;
            SetActiveMenuItems("ParentReports", "DayResumeWithNightHours");
        }
        else 
        if (weekreport)
        {
            // The week variant shares its header text with the standard summary; only the
            // highlighted menu item differs.
            PageHeaderLabel.Text = Resources.Localization.Resx.ReportDailySummary;            
            SetActiveMenuItems("ParentReports", "ReportDayResumeWeek");
        }
        else 
        if (showExtraHours)
        {
            PageHeaderLabel.Text = Resources.Localization.Resx.ReportDailySummary;
            SetActiveMenuItems("ParentReports", "ReportDailySummary");
        }
        else
        {
            PageHeaderLabel.Text = Resources.Localization.Resx.ReportSimpleDayResume;
            SetActiveMenuItems("ParentReports", "ReportSimpleDayResume");
        }

        // The breadcrumb reuses the header text chosen above, so it has to come after the variant
        // branches.
        UpdateBreadcrumbText(Resources.Localization.Resx.Reports, PageHeaderLabel.Text);

        // Labels are set on every request, not just the first load, so they are filled again on
        // each postback.
        ASPxLabel1.Text = Resources.Localization.Resx.Employees + ":";
        ASPxLabel3.Text = Resources.Localization.Resx.StartDate + ":";
        ASPxLabel2.Text = Resources.Localization.Resx.EndDate + ":";
        ASPxButtonReport.Text = Resources.Localization.Resx.SeeReport;
        ASPxCheckBoxShowMovementsLocation.Text = Resources.Localization.Resx.ShowOriginOfMovementsManualMAutomaticATerminalT;
        ASPxCheckBoxShowJustification.Text = Resources.Localization.Resx.JustifyAbsences;
    }
    /// <summary>
    /// Same as the normal report, but the stored data for the chosen employees and range is
    /// recalculated first.
    /// </summary>
    protected void ASPxButtonRecalc_Click(object sender, EventArgs e)
    {
        // Passing true makes GenerateData run ReportRecalData on the selected employees and range
        // before querying.
        Consult(true);
    }
    private void InitData()
    {

        // Users limited to their own data have the tree hidden, because GenerateData uses their
        // own id and ignores the tree for them.
        if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
        {
            this.SelectionTree.TreeDeps.Enabled = false;
            this.SelectionTree.TreeDeps.Visible = false;
            this.SelectionTree.DdNodes.Visible = false;
            ASPxLabel1.Visible = false;
        }

        // Starting with empty typed tables keeps result and selectedEmployees non-null before any
        // query; GenerateData replaces both with the tables ConsultData returns.
        result = new DataTable();

        result.Columns.Add("idEmployee", typeof(System.String));
        result.Columns.Add("number", typeof(System.Int32));
        result.Columns.Add("name", typeof(System.String));
        result.Columns.Add("depName", typeof(System.String));
        result.Columns.Add("date", typeof(System.String));
        result.Columns.Add("weekDayName", typeof(System.String));
        result.Columns.Add("weekCalc", typeof(System.Int32));
        result.Columns.Add("movEntry1", typeof(System.String));
        result.Columns.Add("movExit1", typeof(System.String));
        result.Columns.Add("movEntry2", typeof(System.String));
        result.Columns.Add("movExit2", typeof(System.String));
        result.Columns.Add("movEntry3", typeof(System.String));
        result.Columns.Add("movExit3", typeof(System.String));
        result.Columns.Add("movEntry4", typeof(System.String));
        result.Columns.Add("movExit4", typeof(System.String));
        result.Columns.Add("movEntry5", typeof(System.String));
        result.Columns.Add("movExit5", typeof(System.String));
        result.Columns.Add("expectedHours", typeof(System.String));
        result.Columns.Add("efectiveHours", typeof(System.String));
        result.Columns.Add("extraHours", typeof(System.String));
        result.Columns.Add("late", typeof(System.String));
        result.Columns.Add("extraInfo", typeof(System.String));
        result.Columns.Add("absenceInfo", typeof(System.String));
        result.Columns.Add("hasErrors", typeof(System.String));

        // Numeric hour values kept next to the text columns above; they are float, while the
        // matching text columns hold strings.
        result.Columns.Add("HoursExpectedWork", typeof(float));
        result.Columns.Add("HoursEfectiveWork", typeof(float));
        result.Columns.Add("HoursLateTime", typeof(float));
        result.Columns.Add("HoursExtra", typeof(float));

        // In this table the number column is a string, while in result it is Int32.
        selectedEmployees = new DataTable();
        selectedEmployees.Columns.Add("idEmployee", typeof(System.String));
        selectedEmployees.Columns.Add("number", typeof(System.String));
        selectedEmployees.Columns.Add("name", typeof(System.String));
        selectedEmployees.Columns.Add("depName", typeof(System.String));
    }

    /// <summary>
    /// Collects employee ids, optionally recalculates, runs ConsultData and keeps two of its output
    /// tables; on any early return or exception the members keep their earlier values.
    /// </summary>
    private void GenerateData(bool recalc)
    {
        try
        {
            // The range is saved before validation of the selection, so it is kept even when no
            // employee is chosen.
            TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = ASPxDateEdit1.Date;
            TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = ASPxDateEdit2.Date;

            ArrayList employees = new ArrayList();

            // Own-data users always get a list with exactly their own id, whatever the tree holds.
            if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
            {
                employees.Add(TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString());
            }
            else
            {
                // This local hides the member of the same name only inside this block; the member
                // is set from dtEmployees after the query.
                var selectedEmployees = SelectionTree.GetSelectedEmployees();
                // Returning here skips the query, but Consult still calls GenerateReport, which
                // runs on whatever result held before.
                if (selectedEmployees.Count == 0)
                {
                    ShowAlertBox(Resources.Localization.Resx.YouMustSelectAtLeastOneEmployee,"Warning");
                    return;
                }

                // Each element is cast to Guid by the foreach, then stored as its string form for
                // ConsultData.
                foreach (Guid id in selectedEmployees)
                {
                    employees.Add(id.ToString());
                }
            }

            // Recalculation comes before the query so the report reads the refreshed data; it runs
            // for the whole selected range, which can be slow for long ranges.
            if (recalc)
            {
                TimeTrackLogic.Logic.Core.ReportRecalData(employees, ASPxDateEdit1.Date, ASPxDateEdit2.Date);
            }

            // Each table is created empty and passed by ref, so ConsultData can fill it or hand
            // back a different table.
            DataTable dtEfectiveWorkByEmpl = new DataTable();
            DataTable dtEmployees = new DataTable();
            DataTable dtMovs = new DataTable();
            DataTable dtWorkSheet = new DataTable();
            DataTable dtExtraHours = new DataTable();
            DataTable dtOtherReportAccrual = new DataTable();
            DataTable dtMovsDoor = new DataTable();
            DataTable dtDescriptionAbsenceStates = new DataTable();
            DataTable dtJustifications = new DataTable();
            DataTable dtCicleAssignmentsOfAllReportPeriod = new DataTable();
            DataTable dtResume = new DataTable();

            // The argument order must match ConsultData; here the justification, movement-detail
            // and movement-location checkboxes feed their positional slots.
            Reporting.logicReportGeneral.ConsultData(
                TimeTrackLogic.Logic,
                employees,
                ASPxDateEdit1.Date,
                ASPxDateEdit2.Date,
                TimeTrackLogic.Logic.Parameters.ParametersDto.ShowAbsencesColor,
                ASPxCheckBoxShowJustification.Checked,
                false, // showExtraHoursFlg
                false, // showDetailInObservationsFlg
                false, // showActionsOnMainReportFlg
                ASPxCheckBoxShowMovementsDetailsInObservations.Checked, // showMovementDetailsInObservations
                ref dtEfectiveWorkByEmpl,
                ref dtMovs,
                ref dtWorkSheet,
                ref dtOtherReportAccrual,
                ref dtDescriptionAbsenceStates,
                ref dtEmployees,
                ref dtExtraHours,
                ref dtMovsDoor,
                ref dtJustifications,
                ref dtCicleAssignmentsOfAllReportPeriod,
                ref dtResume,
                false, //condenseSimilarAbsencesJustifications
                false,
                ASPxCheckBoxShowMovementsLocation.Checked,
                false, false, false, false, false
                );

            // Only the per-employee rows and the employee list are kept; the other output tables
            // go out of scope here.
            result = dtEfectiveWorkByEmpl;
            selectedEmployees = dtEmployees;
            // The demo notice is shown after the data is stored, so a report is still built in
            // demo mode.
            if (TimeTrackLogic.Logic.Parameters.ParametersDto.PortalUseDemo) { 
                ShowAlertBox(Resources.Localization.Resx.PortalInDemoModeTheDataPresentedMayNotComplyWithTheFiltersApplied,"Info");
            }
        }
        catch (System.Exception ex)
        {
            // The exception is logged and swallowed, so Consult goes on to GenerateReport with
            // result as it was before this call.
            Shared.Log.Error("", ex);
        }
    }

    /// <summary>
    /// The branch order must stay the same as in loadLanguageResources and HasReportAccess, so the
    /// report shown matches the header and the permission that was checked.
    /// </summary>
    private void GenerateReport()
    {
        // Covers both an empty query and a result left unchanged; the viewer is hidden so a
        // previous report is not left on screen.
        if (result == null || result.Rows.Count == 0)
        {
            ASPxWebDocumentViewer1.Visible = false;
            ShowAlertBox(Resources.Localization.Resx.ThereArentDataToGenerateTheReport, "Info");
            return;
        }
        if (nightWork)
        {
            // Only this layout and the simple summary receive the company name; this one gets an
            // empty title.
            XtraReportEmployeesNightWork rep = new XtraReportEmployeesNightWork(TimeTrackLogic.Logic);
            rep.addData(selectedEmployees, result, ASPxDateEdit1.Date, ASPxDateEdit2.Date, TimeTrackLogic.Logic.Parameters.ParametersDto.CompanyName, "", TimeTrackLogic.BrandConfig);
            DevExpress.XtraReports.Web.CachedReportSourceWeb reportSourceWeb =
                    new DevExpress.XtraReports.Web.CachedReportSourceWeb(rep);
            ASPxWebDocumentViewer1.Visible = true;
            ASPxWebDocumentViewer1.OpenReport(reportSourceWeb);
        }
        else
        if (weekreport)
        {
            // The week layout takes its title in the constructor rather than in addData.
            EmplDayResumeMovs_WeekXtraReport rep = new EmplDayResumeMovs_WeekXtraReport(TimeTrackLogic.Logic,  Resources.Localization.Resx.DaillySummary);
            rep.addData(selectedEmployees, result, ASPxDateEdit1.Date, ASPxDateEdit2.Date, "", TimeTrackLogic.BrandConfig);
            DevExpress.XtraReports.Web.CachedReportSourceWeb reportSourceWeb =
                    new DevExpress.XtraReports.Web.CachedReportSourceWeb(rep);
            ASPxWebDocumentViewer1.Visible = true;
            ASPxWebDocumentViewer1.OpenReport(reportSourceWeb);
        }
        else
        if (showExtraHours)
        {
            // The standard summary gets an empty title argument and no company name.
            EmplDayResumeMovsXtraReport rep = new EmplDayResumeMovsXtraReport(TimeTrackLogic.Logic);
            rep.addData(selectedEmployees, result, ASPxDateEdit1.Date, ASPxDateEdit2.Date, "", TimeTrackLogic.BrandConfig);
            DevExpress.XtraReports.Web.CachedReportSourceWeb reportSourceWeb =
                    new DevExpress.XtraReports.Web.CachedReportSourceWeb(rep);
            ASPxWebDocumentViewer1.Visible = true;
            ASPxWebDocumentViewer1.OpenReport(reportSourceWeb);
        }

        else
        {
            // The simple summary is reached only when extraHours=false and neither other flag is
            // set.
            EmplDayResumeMovsWithoutExtraHoursXtraReport rep = new EmplDayResumeMovsWithoutExtraHoursXtraReport(TimeTrackLogic.Logic);
            rep.addData(selectedEmployees, result, ASPxDateEdit1.Date, ASPxDateEdit2.Date, TimeTrackLogic.Logic.Parameters.ParametersDto.CompanyName, Resources.Localization.Resx.DailySummaryByEmployee, TimeTrackLogic.BrandConfig);
            DevExpress.XtraReports.Web.CachedReportSourceWeb reportSourceWeb =
                    new DevExpress.XtraReports.Web.CachedReportSourceWeb(rep);
            ASPxWebDocumentViewer1.Visible = true;
            ASPxWebDocumentViewer1.OpenReport(reportSourceWeb);

        }



    }
    #endregion
    #region Controls events
    protected void ButtonGenerateReport_Click(object sender, EventArgs e)
    {
        // Passing false skips the recalculation step in GenerateData.
        Consult(false);
    }
    /// <summary>
    /// Runs permission check, date check, data step and report step in that order; each check
    /// returns before any data is touched.
    /// </summary>
    private void Consult(bool recalc)
    {
        // The permission is checked again on each button press, since the first-load check doesn't
        // run on postbacks.
        if (!HasReportAccess())
        {
            ShowAlertBox(Resources.Localization.Resx.YouAreNotAllowedToAccessThisPage,
                "Warning",
                TimeTrackLogic.Logic.EmployeeDetails.HomeUrl);
            return;
        }

        // Check dates
        if (ASPxDateEdit1.Date > ASPxDateEdit2.Date)
        {
            // Only a start later than the end is refused, so equal dates pass and give a one-day
            // report.
            ShowAlertBox(Resources.Localization.Resx.TheStartDateMayNotExceedTheEndDate, "Error");
            return; // Return if dates are not valid
        }

        // Generate Data
        GenerateData(recalc); // Generate data first

        // Generate Report
        GenerateReport(); // Generate the report
    }
    #endregion
}
