/*
 * Builds a task management movements report for the employees chosen in SelectionTree over a date
 * range and shows it in a web document viewer. Access is checked against a page function id, not a
 * module licence. A report click checks the range, loads view-model rows from Database, stores
 * them in ReportTaskManagementMovementsList and, when there are any, passes them to
 * XtraReportTaskManagementMovements, which the viewer opens through a CachedReportSourceWeb.
 */
using DevExpress.XtraReports.Web;
using System;
using System.Collections.Generic;
using time.track;
using time.track.logic;
using time.track.resources.Resources.Localization;
using time.track.utils;
using time.track.utils.ReportViewModel;
using SharedUtils = time.track.logic.SharedUtils;

public partial class ReportTaskManagementMovements : BasePageExtended
{
    /// <summary>
    /// The list is kept through the GetSessionValue and SetSessionValue helpers under a fixed key,
    /// so each access goes through those helpers instead of a field.
    /// </summary>
    public List<TaskManagementMovementReportViewModel> ReportTaskManagementMovementsList { get => GetSessionValue<List<TaskManagementMovementReportViewModel>>("ReportTaskManagementMovementsList"); set { SetSessionValue("ReportTaskManagementMovementsList", value); } }

    #region Events
    /// <summary>
    /// The page load.
    /// </summary>
    /// <param name="sender">
    /// The sender.
    /// </param> 
    /// <param name="e">
    /// The e.
    /// </param>
    private void Page_Load(object sender, EventArgs e)
    {
        // Check for permissions to access this page or module
        if (!ValidateUserAccess(Oids.idFunctionstimetrackPortalReportsMoviments))
            return;
        loadLanguageResources();

        // Nothing is rebound on postback; a report is opened in the viewer only from the button
        // click.
        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("ReportMoviments", "");
            InitData();
        }

    }


    /// <summary>
    /// The load language resources.
    /// </summary>
    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(Resx.TaskManagement, Resx.ReportMoviments);
        SetActiveMenuItems("ParentTaskManagement", "ReportTaskManagementMovements");
        PageHeaderLabel.Text = Resx.ReportMoviments;
        ASPxLabel1.Text = Resx.Employees + ":";
        ASPxLabel3.Text = Resx.StartDate + ":";
        ASPxLabel2.Text = Resx.EndDate + ":";
        ASPxButtonReport.Text = Resx.GenerateReport;
    }


    #endregion

    #region Private Methods

    /// <summary>
    /// The init data.
    /// </summary>
    private void InitData()
    {

        // When the role has OnlyIsDataBool set, the employee tree, its drop-down and its label are
        // all hidden.
        if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
        {
            SelectionTree.TreeDeps.Enabled = false;
            SelectionTree.TreeDeps.Visible = false;
            SelectionTree.DdNodes.Visible = false;
            ASPxLabel1.Visible = false;
        }


        ASPxDateEditStartDate.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
        ASPxDateEditEndDate.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;

    }
    #endregion



    #region Events
    protected void ButtonGenerateReport_Click(object sender, EventArgs e)
    {
        // Full date-time values are compared, and a start later than the end stops here before any
        // query.
        if (ASPxDateEditStartDate.Date > ASPxDateEditEndDate.Date)
        {
            ShowAlertBox(Resx.TheStartDateMayNotExceedTheEndDate, "Error");
            return;
        }
        // The query's end comes from GetEndDay, while AddData below gets an end computed as the
        // following day minus one second.
        var result = Database.GetTaskManagementMovementReportViewModelList(SelectionTree.GetSelectedEmployeesByRole(), ASPxDateEditStartDate.Date.Date, SharedUtils.GetEndDay(ASPxDateEditEndDate.Date));

        ReportTaskManagementMovementsList = result;

        // With no rows, the viewer is hidden so a report from an earlier click is not left
        // showing.
        if (ReportTaskManagementMovementsList == null || ReportTaskManagementMovementsList.Count == 0)
        {
            ASPxWebDocumentViewer1.Visible = false;
            ShowAlertBox(Resx.ThereArentDataToGenerateTheReport, "Info");
            return;
        }

        XtraReportTaskManagementMovements report = new XtraReportTaskManagementMovements(TimeTrackLogic.Logic);
        report.AddData(ReportTaskManagementMovementsList, ASPxDateEditStartDate.Date.Date, ASPxDateEditEndDate.Date.Date.AddDays(1).AddSeconds(-1), TimeTrackLogic.BrandConfig);
        ASPxWebDocumentViewer1.Visible = true;
        var source = new CachedReportSourceWeb(report);
        ASPxWebDocumentViewer1.OpenReport(source);

    }

    #endregion
}
