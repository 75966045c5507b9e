/*
 * Serves the absences-and-exceptions report page: it collects a date range, employees and options,
 * runs logicReportGeneral.ConsultData and renders two of its output tables with
 * EmplDayResumeMovsXtraReport. Page_Load checks access and sets label texts, and on the first load
 * it restores the saved date filters and runs InitData. InitData builds empty tables with fixed
 * columns in the fields result and selectedEmployees. On each button click GenerateData replaces
 * those tables with query output, or sets result to null. GenerateReport then reads them to show
 * either the report or an alert.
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

public partial class EmployeeDayResumeFaults : BasePageExtended
{

    private void Page_Load(object sender, EventArgs e)
    {
        // If the access check fails, nothing else in this handler runs for the request.
        if (!ValidateUserAccess(Oids.idFunctionstimetrackPortalReportsAbsencesExceptions))
            return;

        loadLanguageResources();

        // Restoring dates and calling InitData only on a plain first load keeps postbacks and
        // callbacks from overwriting the user's chosen dates.
        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("ReportFaultsAndExceptions", "");
            ASPxDateEdit1.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
            ASPxDateEdit2.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;
            InitData();
        }


    }

    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(Resx.Reports, Resx.ReportFaultsAndExceptions);
        SetActiveMenuItems("ParentReports", "ReportFaultsAndExceptions");

        PageHeaderLabel.Text = Resx.ReportFaultsAndExceptions;
        ASPxLabel1.Text = Resx.Employees + ":";
        ASPxLabel3.Text = Resx.StartDate + ":";
        ASPxLabel2.Text = Resx.EndDate + ":";
        ASPxCheckBoxShowJustification.Text = Resx.JustifyAbsences;
        ASPxButtonReport.Text = Resx.SeeReport;
    }

    private void InitData()
    {
        // With OnlyIsDataBool set on the role, the employee tree and its label are hidden, because
        // GenerateData then reports only on the user's own employee id.
        if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
        {
            SelectionTree.TreeDeps.Enabled = false;
            SelectionTree.TreeDeps.Visible = false;
            SelectionTree.DdNodes.Visible = false;
            ASPxLabel1.Visible = false;
        }

        // One row per employee and day: five entry/exit movement pairs, hour totals as display
        // strings, and the same totals again as float columns.
        result = new System.Data.DataTable();
        result.Columns.Add("idEmployee", typeof(string));
        result.Columns.Add("number", typeof(int));
        result.Columns.Add("name", typeof(string));
        result.Columns.Add("depName", typeof(string));
        result.Columns.Add("date", typeof(string));
        result.Columns.Add("weekDayName", typeof(string));
        result.Columns.Add("weekCalc", typeof(int));
        // The five pairs run movEntry1/movExit1 through movEntry5/movExit5, so this layout holds
        // at most five pairs per row.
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
        // These float columns repeat the hour figures above in numeric form.
        result.Columns.Add("HoursExpectedWork", typeof(float));
        result.Columns.Add("HoursEfectiveWork", typeof(float));
        result.Columns.Add("HoursLateTime", typeof(float));
        result.Columns.Add("HoursExtra", typeof(float));

        // Employee table with the same idEmployee, name and depName columns as the row table. Here
        // number is a string, while in the row table it is an int.
        selectedEmployees = new System.Data.DataTable();
        selectedEmployees.Columns.Add("idEmployee", typeof(string));
        selectedEmployees.Columns.Add("number", typeof(string));
        selectedEmployees.Columns.Add("name", typeof(string));
        selectedEmployees.Columns.Add("depName", typeof(string));
    }

    private void GenerateData()
    {
        try
        {
            // Saving the dates first makes them the filters Page_Load restores next time, even
            // when the selection check below ends the run.
            TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = ASPxDateEdit1.Date;
            TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = ASPxDateEdit2.Date;

            ArrayList arrEmployees = new ArrayList();

            if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
            {
                arrEmployees.Add(TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString());
            }
            else
            {
                // The tree's selected ids are converted to strings below, the same form used for
                // the own-id branch.
                List<Guid> listIdsEmployees = SelectionTree.GetSelectedEmployees();

                // With no employee selected the table is cleared and the method returns early, so
                // GenerateReport, which still runs afterwards, shows no earlier report.
                if (listIdsEmployees.Count == 0)
                {
                    ShowAlertBox(Resx.YouMustSelectAtLeastOneEmployee, "Warning");
                    result = null;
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

            // This call differs from the sibling report pages only in the fifth trailing flag,
            // which here comes from the include-late check box. Every other trailing flag is
            // false.
            logicReportGeneral.ConsultData(TimeTrackLogic.Logic, arrEmployees, ASPxDateEdit1.Date, ASPxDateEdit2.Date,
                TimeTrackLogic.Logic.Parameters.ParametersDto.ShowAbsencesColor, ASPxCheckBoxShowJustification.Checked, false, false, false, ASPxCheckBoxShowMovementsDetailsInObservations.Checked,
                ref dtResult, ref dtCodes, ref dtLeaves, ref dtHorFlexModes, ref dtShiftsResult, ref dtInputOutPunch, ref dtAbsPunch, ref dtCodesPunch,
                ref dtBalances, ref dtDepartments, ref dtErrors, false, false, false, false, ASPxCheckBoxincludeLateOnFault.Checked, false, false, false);


            // The report rows come from dtShiftsResult and the employee table from dtDepartments,
            // so the columns defined in InitData are replaced after every successful query.
            result = dtShiftsResult;
            selectedEmployees = dtDepartments;

            // The demo notice is raised only after the query succeeded, alongside whatever report
            // follows.
            if (TimeTrackLogic.Logic.Parameters.ParametersDto.PortalUseDemo)
            {
                ShowAlertBox(Resx.PortalInDemoModeTheDataPresentedMayNotComplyWithTheFiltersApplied, "Info");
            }
        }
        catch (Exception ex)
        {
            // A failed query is logged and result becomes null, so GenerateReport shows the
            // no-data alert instead of the page failing. selectedEmployees keeps its previous
            // table.
            Shared.Log.Error("", ex);
            result = null;
        }

    }


    #region CREATE REPORT


    private void GenerateReport()
    {
        // A null or empty result hides the viewer, so a report from an earlier click does not stay
        // visible with the alert.
        if (result == null || result.Rows.Count == 0)
        {
            ASPxWebDocumentViewer1.Visible = false;
            ShowAlertBox(Resx.ThereArentDataToGenerateTheReport, "Info");
            return;
        }

        EmplDayResumeMovsXtraReport report = new EmplDayResumeMovsXtraReport(TimeTrackLogic.Logic);
        // The employee table comes first and the row table second, followed by the range, the
        // localized title and the brand settings.
        report.addData(selectedEmployees, result, ASPxDateEdit1.Date, ASPxDateEdit2.Date, Resx.ReportFaultsAndExceptions, TimeTrackLogic.BrandConfig);

        ASPxWebDocumentViewer1.Visible = true;
        // The report is wrapped in a CachedReportSourceWeb before OpenReport hands it to the
        // viewer, which was made visible just before.
        CachedReportSourceWeb source = new CachedReportSourceWeb(report);
        ASPxWebDocumentViewer1.OpenReport(source);
    }


    #endregion

    protected void ButtonGenerateReport_Click(object sender, EventArgs e)
    {
        // Only a start later than the end is refused. Equal dates pass and cover one day.
        if (ASPxDateEdit1.Date > ASPxDateEdit2.Date)
        {
            ShowAlertBox(Resx.TheStartDateMayNotExceedTheEndDate, "Error");
            return;
        }

        // GenerateReport always runs after GenerateData and uses the fields it just set.
        GenerateData();

        GenerateReport();
    }
}
