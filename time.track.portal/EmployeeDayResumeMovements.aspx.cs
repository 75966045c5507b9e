/*
 * Builds a daily summary report of employee movements over a date range and shows it in a
 * DevExpress web document viewer. Page_Load checks access and sets localized labels on every
 * request. On the first request only, it also seeds the date editors from the filters kept in
 * EmployeeDetails and prepares the page through InitData. The report button checks the range, then
 * runs GenerateData and GenerateReport in that order. GenerateData queries
 * logicReportGeneral.ConsultData and fills the day table and selectedEmployees. GenerateReport
 * reads those two fields to build the report, or shows a no-data alert when the day table is null
 * or empty.
 */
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
using time.track.utils;
using Shared = time.track.utils.Shared;

public partial class EmployeeDayResumeMovements : BasePageExtended
{
    private void Page_Load(object sender, EventArgs e)
    {
        // When ValidateUserAccess fails nothing else runs, so the labels are not localized and no
        // audit or data setup takes place.
        if (!ValidateUserAccess()) return;

        // Labels are set on every request, postbacks included, not only on the first load.
        loadLanguageResources();

        // Only the first request, not postbacks or callbacks, records the view audit and resets
        // the dates, so a postback keeps the dates the user picked.
        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("ReportDailySummary");

            // GenerateData writes these filters back, and the other report pages here write the
            // same StartDateFilters and EndDateFilters, so the last range used carries over
            // between them.
            ASPxDateEdit1.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
            ASPxDateEdit2.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;
            InitData();
        }
    }

    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(time.track.resources.Resources.Localization.Resx.Reports,time.track.resources.Resources.Localization.Resx.ReportDailySummary);

        SetActiveMenuItems("ParentReports", "ReportDailySummaryMovements");
        PageHeaderLabel.Text = time.track.resources.Resources.Localization.Resx.ReportDailySummary;
        ASPxLabel1.Text = time.track.resources.Resources.Localization.Resx.Employees + ":";
        ASPxLabel3.Text = time.track.resources.Resources.Localization.Resx.StartDate + ":";
        ASPxLabel2.Text = time.track.resources.Resources.Localization.Resx.EndDate + ":";
        ASPxButtonReport.Text = time.track.resources.Resources.Localization.Resx.SeeReport;

      
    }

    /// <summary>
    /// Hides the employee tree and its label for roles with OnlyIsDataBool set, because
    /// GenerateData then reports only on EmployeeDetails.Employee. It also creates the day and
    /// employee tables with their column schemas.
    /// </summary>
    private void InitData()
    {
        if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
        {
            SelectionTree.TreeDeps.Enabled = false;
            SelectionTree.TreeDeps.Visible = false;
            SelectionTree.DdNodes.Visible = false;
            ASPxLabel1.Visible = false;
        }

        // This schema lasts only until a successful GenerateData, which replaces both tables with
        // the ones ConsultData fills, so the report ends up reading the columns ConsultData
        // produces.
        dtEmployeeDayResumeMovements = new DataTable();
        dtEmployeeDayResumeMovements.Columns.Add("idEmployee", typeof(string));
        dtEmployeeDayResumeMovements.Columns.Add("number", typeof(int));
        dtEmployeeDayResumeMovements.Columns.Add("name", typeof(string));
        dtEmployeeDayResumeMovements.Columns.Add("depName", typeof(string));
        dtEmployeeDayResumeMovements.Columns.Add("date", typeof(string));
        dtEmployeeDayResumeMovements.Columns.Add("weekDayName", typeof(string));
        dtEmployeeDayResumeMovements.Columns.Add("weekCalc", typeof(int));
        // Five entry and exit column pairs are declared here, one pair per movement slot.
        dtEmployeeDayResumeMovements.Columns.Add("movEntry1", typeof(string));
        dtEmployeeDayResumeMovements.Columns.Add("movExit1", typeof(string));
        dtEmployeeDayResumeMovements.Columns.Add("movEntry2", typeof(string));
        dtEmployeeDayResumeMovements.Columns.Add("movExit2", typeof(string));
        dtEmployeeDayResumeMovements.Columns.Add("movEntry3", typeof(string));
        dtEmployeeDayResumeMovements.Columns.Add("movExit3", typeof(string));
        dtEmployeeDayResumeMovements.Columns.Add("movEntry4", typeof(string));
        dtEmployeeDayResumeMovements.Columns.Add("movExit4", typeof(string));
        dtEmployeeDayResumeMovements.Columns.Add("movEntry5", typeof(string));
        dtEmployeeDayResumeMovements.Columns.Add("movExit5", typeof(string));
        dtEmployeeDayResumeMovements.Columns.Add("expectedHours", typeof(string));
        dtEmployeeDayResumeMovements.Columns.Add("efectiveHours", typeof(string));
        dtEmployeeDayResumeMovements.Columns.Add("extraHours", typeof(string));
        dtEmployeeDayResumeMovements.Columns.Add("late", typeof(string));
        dtEmployeeDayResumeMovements.Columns.Add("extraInfo", typeof(string));
        dtEmployeeDayResumeMovements.Columns.Add("absenceInfo", typeof(string));
        dtEmployeeDayResumeMovements.Columns.Add("hasErrors", typeof(string));
        // The Hours* columns are float, while the matching expectedHours, efectiveHours,
        // extraHours and late columns are strings.
        dtEmployeeDayResumeMovements.Columns.Add("HoursExpectedWork", typeof(float));
        dtEmployeeDayResumeMovements.Columns.Add("HoursEfectiveWork", typeof(float));
        dtEmployeeDayResumeMovements.Columns.Add("HoursLateTime", typeof(float));
        dtEmployeeDayResumeMovements.Columns.Add("HoursExtra", typeof(float));


        selectedEmployees = new DataTable();
        selectedEmployees.Columns.Add("idEmployee", typeof(string));
        selectedEmployees.Columns.Add("number", typeof(string));
        selectedEmployees.Columns.Add("name", typeof(string));
        selectedEmployees.Columns.Add("depName", typeof(string));

    }

    private void GenerateData()
    {
        try
        {
            // The chosen range is written back to EmployeeDetails before the query, so it is kept
            // even when nothing is selected, the query throws or it returns no rows.
            TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = ASPxDateEdit1.Date;
            TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = ASPxDateEdit2.Date;

            var idEmployees = new ArrayList();

            // Roles with OnlyIsDataBool set skip the tree and query only the id from
            // EmployeeDetails.Employee, as text.
            if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
            {
                idEmployees.Add(TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString());
            }
            else
            {
                var employeesSelectecList = SelectionTree.GetSelectedEmployees();
                // With nothing selected the day table is cleared and this returns early, so
                // GenerateReport, which still runs afterward, shows no earlier report.
                if (employeesSelectecList.Count == 0)
                {
                    ShowAlertBox(time.track.resources.Resources.Localization.Resx.YouMustSelectAtLeastOneEmployee, ALERT_WARNING);
                    dtEmployeeDayResumeMovements = null;
                    return;
                }
                foreach (var emp in employeesSelectecList)
                {
                    // Each selected item is added as its ToString() text.
                    idEmployees.Add(emp.ToString());
                }
            }


            // Every result table starts empty and is filled through ConsultData's ref parameters;
            // only dataTableEmployee and dtPontosTrab are read afterwards.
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

            // Queries both picked dates and passes the ShowAbsencesColor parameter; every other
            // boolean argument is false.
            logicReportGeneral.ConsultData(TimeTrackLogic.Logic, idEmployees, ASPxDateEdit1.Date, ASPxDateEdit2.Date, TimeTrackLogic.Logic.Parameters.ParametersDto.ShowAbsencesColor,
                                           false, false, false, false, false, ref dataTableEmployee, ref dtBands,
                                           ref dtEmployeesHorarii, ref dtHours, ref schedulesDetails, ref dtPontosTrab,
                                           ref dtEmployeesHours, ref dtEmployeesTimeZones, ref EmployeesAbsences,
                                           ref dtHorarii, ref dtBreaksTrab,
                                           false, false, false,false,false,false,false,false
                                           );

            // The fields are replaced only after ConsultData returns; on an exception the day
            // table is cleared so no earlier report is shown as the new result.
            dtEmployeeDayResumeMovements = dataTableEmployee;
            // selectedEmployees takes dtPontosTrab, which GenerateReport hands to the report along
            // with the day rows.
            selectedEmployees = dtPontosTrab;

            // The demo warning comes after the results are stored, so a report is still built from
            // them.
            if (TimeTrackLogic.Logic.Parameters.ParametersDto.PortalUseDemo)
            {
                ShowAlertBox(time.track.resources.Resources.Localization.Resx.PortalInDemoModeTheDataPresentedMayNotComplyWithTheFiltersApplied);
            }
        }
        catch (Exception e)
        {
            // The exception is logged with an empty message.
            Shared.Log.Error("", e);
            dtEmployeeDayResumeMovements = null;
        }
    }

    private void GenerateReport()
    {
        // A null table covers both the no-selection return and a failed query in GenerateData, so
        // either case ends here with the viewer hidden and an info alert.
        if (dtEmployeeDayResumeMovements == null || dtEmployeeDayResumeMovements.Rows.Count == 0)
        {
            ASPxWebDocumentViewer1.Visible = false;
            ShowAlertBox(time.track.resources.Resources.Localization.Resx.ThereArentDataToGenerateTheReport, "Info");
            return;
        }

        var invoiceReport = new EmplDayResumeMovsES_XtraReport(TimeTrackLogic.Logic);
        // The report gets both tables, the two picked dates, the company name parameter, a
        // localized title and the brand config.
        invoiceReport.addData(selectedEmployees, dtEmployeeDayResumeMovements, ASPxDateEdit1.Date, ASPxDateEdit2.Date,
                              TimeTrackLogic.Logic.Parameters.ParametersDto.CompanyName, time.track.resources.Resources.Localization.Resx.DailySummaryByEmployee, TimeTrackLogic.BrandConfig);

        ASPxWebDocumentViewer1.Visible = true;
        // The report is wrapped in a CachedReportSourceWeb, and the viewer opens that source.
        var source = new CachedReportSourceWeb(invoiceReport);
        ASPxWebDocumentViewer1.OpenReport(source);
    }

    protected void ButtonGenerateReport_Click(object sender, EventArgs e)
    {
        // Equal dates pass and give a one-day report. A start one day after the end stops here,
        // before the stored filters or the data change.
        if (ASPxDateEdit1.Date > ASPxDateEdit2.Date)
        {
            ShowAlertBox(time.track.resources.Resources.Localization.Resx.TheStartDateMayNotExceedTheEndDate, "Error");
            return;
        }

        // GenerateReport must come after GenerateData, because it reads only the fields
        // GenerateData sets.
        GenerateData();
        GenerateReport();
    }
}
