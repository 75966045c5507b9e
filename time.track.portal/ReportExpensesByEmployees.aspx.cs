/*
 * Builds an expense report for a set of employees over a date range. On first load it sets labels
 * and default dates from the user's filters and hides the employee picker for data-only roles.
 * Clicking generate checks the dates, then GenerateData stores the matching expenses in session,
 * and GenerateReport builds an XtraReport from that session data and opens it in the web document
 * viewer. Data-only users always get the EmployeeReportList from their employee details rather
 * than a tree selection.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using DevExpress.Web;
using DevExpress.XtraReports.Web;
using time.track;
using time.track.logic;
using time.track.logic.Dtos;
using time.track.resources.Resources.Localization;
using time.track.utils;
using Shared = time.track.utils.Shared;

#endregion

/// <summary>
///     Report - Expenses By Employees.
/// </summary>
// ReSharper disable once InconsistentNaming
// ReSharper disable once UnusedMember.Global
public class ReportExpensesByEmployees : BasePageExtended
{
    protected ASPxButton ASPxButtonReport;
    protected ASPxDateEdit ASPxDateEditEndDate;
    protected ASPxDateEdit ASPxDateEditStartDate;
    protected ASPxLabel ASPxLabelEmployee;
    protected ASPxLabel ASPxLabelEndDate;
    protected ASPxLabel ASPxLabelFilter;
    protected ASPxLabel ASPxLabelStartDate;
    protected ASPxRadioButtonList ASPxRadioButtonList;
    protected ASPxWebDocumentViewer ASPxWebDocumentViewer1;
    protected ASPxImage PageHeaderImage;
    protected ASPxLabel PageHeaderLabel;
    protected SelectionTree SelectionTree;
    protected UpdatePanel UpdatePanel1;

    /// <summary>
    ///     ReportExpensesByEmployees
    /// </summary>
    public List<ExpenseWithApprovalsDto> ReportExpensesByEmployeesList
    {
        // Kept in session between GenerateData and GenerateReport. A null value marks a failed or
        // empty selection, and GenerateReport reads it to hide the viewer.
        get => GetSessionValue<List<ExpenseWithApprovalsDto>>("ReportExpensesByEmployeesList");
        set => SetSessionValue("ReportExpensesByEmployeesList", value);
    }

    /// <summary>
    ///     ReportExpensesByEmployees
    /// </summary>
    public List<EmployeeReportDto> SelectedEmployeesExpensesByEmployees
    {
        get => GetSessionValue<List<EmployeeReportDto>>("SelectedEmployeesExpensesByEmployees");
        set => SetSessionValue("SelectedEmployeesExpensesByEmployees", value);
    }

    private void Page_Load(object sender, EventArgs e)
    {
        // Access to this page also requires the expenses-by-employee function.
        if (!ValidateUserAccess(Oids.idFunctionstimetrackPortalExpensesReportEmployee)) return;
        // Labels and default dates are set only on the first GET, so postbacks keep the dates the
        // user chose.
        if (!IsCallback && !IsPostBack)
        {
            loadLanguageResources();
            ASPxDateEditStartDate.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
            ASPxDateEditEndDate.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;
            InitData();
        }
    }


    private void loadLanguageResources()
    {
        // Update breadcrumb
        UpdateBreadcrumbText(Resx.Employees, "Despesas por funcionário");
        SetActiveMenuItems("ParentEmployees", "ReportExpenseEmployee");
        // Resources
        PageHeaderLabel.Text = "Despesas por funcionário";
        ASPxLabelEmployee.Text = Resx.Employees + ":";
        ASPxLabelStartDate.Text = Resx.StartDate + ":";
        ASPxLabelEndDate.Text = Resx.EndDate + ":";
        ASPxButtonReport.Text = Resx.GenerateReport;
    }

    /// <summary>
    ///     Init data
    /// </summary>
    private void InitData()
    {
        if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
        {
            SelectionTree.TreeDeps.Enabled = false;
            SelectionTree.TreeDeps.Visible = false;
            SelectionTree.DdNodes.Visible = false;
            ASPxLabelEmployee.Visible = false;
        }
    }

    /// <summary>
    ///     ButtonGenerateReport_Click.
    /// </summary>
    protected void ButtonGenerateReport_Click(object sender, EventArgs e)
    {
        // Equal dates are accepted, and the range then covers that whole day.
        if (ASPxDateEditStartDate.Date > ASPxDateEditEndDate.Date)
        {
            ShowAlertBox(Resx.TheStartDateMayNotExceedTheEndDate, "Error");
            return;
        }

        // The order matters: GenerateReport reads the session list that GenerateData has just set
        // or cleared.
        GenerateData();
        GenerateReport();
    }

    /// <summary>
    ///     GenerateData.
    /// </summary>
    private void GenerateData()
    {
        try
        {
            SelectedEmployeesExpensesByEmployees = TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool
                ? TimeTrackLogic.Logic.EmployeeDetails.EmployeeReportList
                : SelectionTree.GetSelectedNodesReport();

            // An empty selection clears any previous result, so GenerateReport hides the viewer
            // and shows its no-data alert after this warning.
            if (!SelectedEmployeesExpensesByEmployees.Any())
            {
                ShowAlertBox(Resx.YouMustSelectAtLeastOneEmployee, "Warning");
                ReportExpensesByEmployeesList = null;
                return;
            }

            // The start is cut to midnight and the end is extended with GetEndDay so whole days
            // are included. The radio list value is passed as an integer.
            ReportExpensesByEmployeesList = TimeTrackLogic.Logic.Database.GetExpenseListDto(
                SelectedEmployeesExpensesByEmployees.Select(x => x.IdEmployees).ToList(),
                ASPxDateEditStartDate.Date.Date,
                ASPxDateEditEndDate.Date.GetEndDay(),
                Convert.ToInt32(ASPxRadioButtonList.Value));
        }
        catch (Exception ex)
        {
            // Errors are logged and the result is nulled, so no stale report is shown.
            Shared.Log.Error("", ex);
            ReportExpensesByEmployeesList = null;
        }
    }

    /// <summary>
    ///     GenerateReport.
    /// </summary>
    private void GenerateReport()
    {
        // A null list and an empty list are treated the same: the viewer is hidden.
        if (ReportExpensesByEmployeesList is null || ReportExpensesByEmployeesList.Count == 0)
        {
            ASPxWebDocumentViewer1.Visible = false;
            ShowAlertBox(Resx.ThereArentDataToGenerateTheReport, "Info");
            return;
        }

        var dxReport = new XtraReportExpensesByEmployees(TimeTrackLogic.Logic);
        // The end is computed as the next midnight minus one second, so 31 Jan becomes 31 Jan
        // 23:59:59.
        dxReport.addData(
            ReportExpensesByEmployeesList,
            SelectedEmployeesExpensesByEmployees,
            ASPxDateEditStartDate.Date.Date,
            ASPxDateEditEndDate.Date.Date.AddDays(1).AddSeconds(-1), TimeTrackLogic.BrandConfig);

        ASPxWebDocumentViewer1.Visible = true;
        // The report is wrapped in a cached web report source, which is what OpenReport receives.
        var dxReportSource = new CachedReportSourceWeb(dxReport);

        ASPxWebDocumentViewer1.OpenReport(dxReportSource);
    }
}
