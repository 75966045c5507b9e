/*
 * Produces an employee movements report for a date range and shows it in a DevExpress web document
 * viewer. Page_Load checks access to the movements report function and sets localized labels on
 * every request. It seeds the date editors on the first request only. The button click checks the
 * range and stores it back to EmployeeDetails. It then fetches rows from ReportsManager.Employee
 * into ReportEmployeeMovimentsList and, when that list has rows, builds the report from it.
 */
using System;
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
using System.Collections.Generic;
using time.track.logic;
using time.track.utils.ReportViewModel;
using SharedUtils = time.track.logic.SharedUtils;

public partial class ReportEmployeeMoviments : BasePageExtended
{
    /// <summary>
    /// Held through GetSessionValue and SetSessionValue under the key ReportEmployeeMovimentsList
    /// rather than in a field, and read again each time the getter runs.
    /// </summary>
    public List<EmployeeMovimentsReportViewModel> ReportEmployeeMovimentsList
    {
        get => GetSessionValue<List<EmployeeMovimentsReportViewModel>>("ReportEmployeeMovimentsList");
        set => SetSessionValue("ReportEmployeeMovimentsList", value);
    }

    private void Page_Load(object sender, EventArgs e)
    {
        if (!ValidateUserAccess(Oids.idFunctionstimetrackPortalReportsMoviments)) return;

        loadLanguageResources();

        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("ReportMoviments");

            InitData();
        }
    }

    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(time.track.resources.Resources.Localization.Resx.Employees,
                             time.track.resources.Resources.Localization.Resx.ReportMoviments);

        SetActiveMenuItems("ParentEmployees", "ReportMoviments");
        PageHeaderLabel.Text = time.track.resources.Resources.Localization.Resx.ReportMoviments;
        ASPxLabel1.Text = time.track.resources.Resources.Localization.Resx.Employees + ":";
        ASPxLabel3.Text = time.track.resources.Resources.Localization.Resx.StartDate + ":";
        ASPxLabel2.Text = time.track.resources.Resources.Localization.Resx.EndDate + ":";
        ASPxButtonReport.Text = time.track.resources.Resources.Localization.Resx.GenerateReport;

      
    }

    private void InitData()
    {
        // Roles with OnlyIsDataBool set get no employee tree, because the click handler then uses
        // EmployeeDetails.EmployeeReportList instead of the tree's selection.
        if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
        {
            SelectionTree.TreeDeps.Enabled = false;
            SelectionTree.TreeDeps.Visible = false;
            SelectionTree.DdNodes.Visible = false;
            ASPxLabel1.Visible     = false;
        }

        ASPxDateEdit1.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
        ASPxDateEdit2.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;
    }
    protected void ButtonGenerateReport_Click(object sender, EventArgs e)
    {
        // Equal dates are accepted. Only a start later than the end stops here, before the stored
        // filters change.
        if (ASPxDateEdit1.Date > ASPxDateEdit2.Date)
        {
            ShowAlertBox(time.track.resources.Resources.Localization.Resx.TheStartDateMayNotExceedTheEndDate, "Error");
            return;
        }

        TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = ASPxDateEdit1.Date;
        TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = ASPxDateEdit2.Date;

        // The role flag picks the employee source: EmployeeDetails.EmployeeReportList for
        // OnlyIsDataBool roles, otherwise the nodes picked in SelectionTree.
        ReportEmployeeMovimentsList = ReportsManager.Employee.GetEmployeeMovimentsReport(TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool ? EmployeeDetails.EmployeeReportList : SelectionTree.GetSelectedNodesReport(), ASPxDateEdit1.Date, ASPxDateEdit2.Date);
        
        if (ReportEmployeeMovimentsList is null || ReportEmployeeMovimentsList.Count == 0)
        {
            ASPxWebDocumentViewer1.Visible = false;
            ShowAlertBox(time.track.resources.Resources.Localization.Resx.ThereArentDataToGenerateTheReport, "Info");
            return;
        }

        var invoiceReport = new EmplTratedMovsXtraReport(TimeTrackLogic.Logic);
        // The report gets the start cut to midnight with .Date and the end passed through
        // SharedUtils.GetEndDay, while the query above got the raw editor values.
        invoiceReport.AddData(ReportEmployeeMovimentsList, ASPxDateEdit1.Date.Date, SharedUtils.GetEndDay(ASPxDateEdit2.Date), TimeTrackLogic.BrandConfig);
        ASPxWebDocumentViewer1.Visible = true;
        var source = new CachedReportSourceWeb(invoiceReport);
        ASPxWebDocumentViewer1.OpenReport(source);
    }
}
