/*
 * Serves a report page that turns a chosen date range and employee set into a report shown in the
 * document viewer. Page_Load checks access and sets the label texts, and on the first load it also
 * restores the saved date filters. The button handler checks the range, then calls GenerateData
 * and GenerateReport in that order. GenerateData fills two page fields from
 * logicReportGeneral.ConsultData, or sets the row table to null. GenerateReport reads those fields
 * and either opens an EmplDayResumeMovsXtraReport or shows a no-data alert.
 */
using System;
using System.Collections.Generic;
using DevExpress.XtraReports.UI;
using time.track;
using time.track.resources.Resources.Localization;
using time.track.logic;
using time.track.utils;
using Shared = time.track.utils.Shared;
using DevExpress.Web;
using System.Transactions;
using DevExpress.XtraReports.Web;
using IsolationLevel = System.Data.IsolationLevel;
using System.Data;
using System.Collections;
using Reporting;

public partial class EmployeeDayResumeExtraHours : BasePageExtended
{

    private void Page_Load(object sender, EventArgs e)
    {
        // When the access check fails the handler stops here, so no labels, dates or tables are
        // set up for this request.
        if (!ValidateUserAccess(Oids.idFunctionstimetrackPortalReportsExtraHours))
            return;

        loadLanguageResources();

        // Dates and InitData run only on a plain first load, so on postbacks and callbacks the
        // editors keep what the user chose instead of going back to the saved filters.
        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("SummaryExtraHoursEmployee", "");
            ASPxDateEdit1.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
            ASPxDateEdit2.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;
            InitData();
        }


    }

    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(Resx.Reports, Resx.SummaryExtraHoursEmployee);
        SetActiveMenuItems("ParentReports", "SummaryExtraHoursEmployee");

        PageHeaderLabel.Text = Resx.SummaryExtraHoursEmployee;
        ASPxLabel1.Text = Resx.Employees + ":";
        ASPxLabel3.Text = Resx.StartDate + ":";
        ASPxLabel2.Text = Resx.EndDate + ":";
        ASPxCheckBoxShowJustification.Text = Resx.JustifyAbsences;
        ASPxButtonReport.Text = Resx.SeeReport;
    }

    private void InitData()
    {
        // Users whose role has OnlyIsDataBool set see no employee tree or its label, because
        // GenerateData then uses only their own employee id.
        if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
        {
            SelectionTree.TreeDeps.Enabled = false;
            SelectionTree.TreeDeps.Visible = false;
            SelectionTree.DdNodes.Visible = false;
            ASPxLabel1.Visible = false;
        }

        // Both shared tables start empty, so a report before any query finds zero rows and shows
        // the no-data alert.
        resultResumeExtraHours = new System.Data.DataTable();
        selectedEmployeesResumeExtraHours = new System.Data.DataTable();
    }

    private void GenerateData()
    {
        try
        {
            // The dates are saved before anything else, so they become the values Page_Load
            // restores on the next first load, even if the employee check below then stops the
            // run.
            TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = ASPxDateEdit1.Date;
            TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = ASPxDateEdit2.Date;

            ArrayList arrEmployees = new ArrayList();

            if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
            {
                arrEmployees.Add(TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString());
            }
            else
            {
                List<Guid> listIdsEmployees = SelectionTree.GetSelectedEmployees();

                // With no employee selected the table is cleared and the method returns early, so
                // GenerateReport, which still runs afterwards, shows no earlier report.
                if (listIdsEmployees.Count == 0)
                {
                    ShowAlertBox(Resx.YouMustSelectAtLeastOneEmployee, "Warning");
                    resultResumeExtraHours = null;
                    return;
                }

                foreach (Guid idEmployee in listIdsEmployees)
                {
                    arrEmployees.Add(idEmployee.ToString());
                }
            }

            System.Data.DataTable dtHorFlexModes = new System.Data.DataTable();
            System.Data.DataTable dtShiftsResult = new System.Data.DataTable();
            System.Data.DataTable dtCodes = new System.Data.DataTable();
            System.Data.DataTable dtLeaves = new System.Data.DataTable();
            System.Data.DataTable dtResult = new System.Data.DataTable();
            System.Data.DataTable dtInputOutPunch = new System.Data.DataTable();
            System.Data.DataTable dtAbsPunch = new System.Data.DataTable();
            System.Data.DataTable dtCodesPunch = new System.Data.DataTable();
            System.Data.DataTable dtBalances = new System.Data.DataTable();
            System.Data.DataTable dtDepartments = new System.Data.DataTable();
            System.Data.DataTable dtErrors = new System.Data.DataTable();

            // ConsultData fills the ref tables. Of the flags, only the justification and
            // movement-detail check boxes come from the user, and every trailing flag is false.
            logicReportGeneral.ConsultData(TimeTrackLogic.Logic, arrEmployees, ASPxDateEdit1.Date, ASPxDateEdit2.Date,
                TimeTrackLogic.Logic.Parameters.ParametersDto.ShowAbsencesColor, ASPxCheckBoxShowJustification.Checked, false, false, false, ASPxCheckBoxShowMovementsDetailsInObservations.Checked,
                ref dtResult, ref dtCodes, ref dtLeaves, ref dtHorFlexModes, ref dtShiftsResult, ref dtInputOutPunch, ref dtAbsPunch, ref dtCodesPunch,
                ref dtBalances, ref dtDepartments, ref dtErrors, false, false, false, false, false, false, false, false);

            // Of the returned tables, only dtLeaves (the report rows) and dtCodesPunch (the
            // employee table) are kept. The others are dropped when the method ends.
            resultResumeExtraHours = dtLeaves;
            selectedEmployeesResumeExtraHours = dtCodesPunch;

            if (TimeTrackLogic.Logic.Parameters.ParametersDto.PortalUseDemo)
            {
                ShowAlertBox(Resx.PortalInDemoModeTheDataPresentedMayNotComplyWithTheFiltersApplied, "Info");
            }
        }
        catch (Exception ex)
        {
            // A failed query is logged and becomes a null table, so GenerateReport shows the
            // no-data alert instead of the exception reaching the page.
            Shared.Log.Error("", ex);
            resultResumeExtraHours = null;
        }

    }


    #region CREATE REPORT


    private void GenerateReport()
    {
        // A null table (no selection or a failed query) and an empty one are treated alike, and
        // hiding the viewer keeps an earlier report from staying on screen.
        if (resultResumeExtraHours == null || resultResumeExtraHours.Rows.Count == 0)
        {
            ASPxWebDocumentViewer1.Visible = false;
            ShowAlertBox(Resx.ThereArentDataToGenerateTheReport, "Info");
            return;
        }

        EmplDayResumeMovsXtraReport report = new EmplDayResumeMovsXtraReport(TimeTrackLogic.Logic);
        // addData takes the employee table first and the row table second, then the range, the
        // localized title and the brand settings.
        report.addData(selectedEmployeesResumeExtraHours, resultResumeExtraHours, ASPxDateEdit1.Date, ASPxDateEdit2.Date, Resx.SummaryExtraHoursEmployee, TimeTrackLogic.BrandConfig);


        ASPxWebDocumentViewer1.Visible = true;
        CachedReportSourceWeb source = new CachedReportSourceWeb(report);
        ASPxWebDocumentViewer1.OpenReport(source);

    }

  
    #endregion

    protected void ButtonGenerateReport_Click(object sender, EventArgs e)
    {
        // Only a start after the end is rejected. The same date in both editors passes and covers
        // that single day.
        if (ASPxDateEdit1.Date > ASPxDateEdit2.Date)
        {
            ShowAlertBox(Resx.TheStartDateMayNotExceedTheEndDate, "Error");
            return;
        }

        // GenerateReport always follows GenerateData and depends on it having left the fields
        // filled or null for this click.
        GenerateData();

        GenerateReport();
    }
}
