/*
 * Serves an employee schedules report page. The page load checks access, localizes the labels and,
 * on first load, sets up the selection controls and prefills the dates from the user's stored
 * filters. The report button validates and saves the date range. Depending on the role flag, it
 * then gets schedule rows either for the user's own report list or for the employees picked in the
 * selection tree. The results are kept in session, and a non-empty list becomes a report with a
 * period label that opens in the viewer.
 */
using System;
using System.Collections.Generic;
using DevExpress.Web;
using DevExpress.XtraReports.Web;
using time.track.logic;
using time.track.resources.Resources.Localization;
using time.track.utils;
using ReportViewModel = time.track.utils.ReportViewModel;

namespace time.track
{
    public partial class ReportEmployeesSchedules : BasePageExtended
    {
        /// <summary>
        /// Stored in session under a fixed key through the page's session helpers, so the last
        /// generated list lasts beyond the current request.
        /// </summary>
        public List<ReportViewModel.EmployeesSchedulesReportViewModel> ReportEmployeesSchedulesList { get => GetSessionValue<List<ReportViewModel.EmployeesSchedulesReportViewModel>>("ReportEmployeesSchedulesList"); set => SetSessionValue("ReportEmployeesSchedulesList", value); }
        /// <summary>
        /// Page_Load method
        /// </summary>
        private void Page_Load(object sender, EventArgs e)
        {
            if (!ValidateUserAccess(Oids.idFunctionstimetrackPortalReportsEmployeesResume)) return;

            //Add Languages Resources
            loadLanguageResources();

            //Event custom Is Callback False And is PostBack False
            if (IsCallback == false && IsPostBack == false)
            {
                AddViewPageAudit("ReportSummaryEmployees", "");
                InitData();
            }
        }

        /// <summary>
        /// Load Languages
        /// </summary>
        private void loadLanguageResources()
        {
            UpdateBreadcrumbText(Resx.Employees, Resx.ReportSummaryEmployees);

            SetActiveMenuItems("ParentEmployees", "ReportSummaryEmployees");

            PageHeaderLabel.Text = Resx.ReportSummaryEmployees;
            ASPxLabel1.Text = Resx.Employees + ":";
            ASPxLabel3.Text = Resx.StartDate + ":";
            ASPxLabel2.Text = Resx.EndDate + ":";

            ASPxButtonReport.Text = Resx.GenerateReport;
        }

        private void InitData()
        {
            // Users whose role sets this flag cannot pick employees, so the tree, its dropdown and
            // its label are hidden; the click handler uses the same flag to bypass the tree.
            if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
            {
                SelectionTree.TreeDeps.Enabled = false;
                SelectionTree.TreeDeps.Visible = false;
                SelectionTree.DdNodes.Visible = false;
                ASPxLabel1.Visible = false;
            }

            ASPxDateEdit1.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
            ASPxDateEdit2.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;
        }

        /// <summary>
        /// Generate the Report
        /// </summary>
        protected void ButtonGenerateReport_Click(object sender, EventArgs e)
        {
            if (ASPxDateEdit1.Date > ASPxDateEdit2.Date)
            {
                ShowAlertBox(Resx.TheStartDateMayNotExceedTheEndDate, "Error");
                return;
            }

            TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = ASPxDateEdit1.Date;
            TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = ASPxDateEdit2.Date;

            // The dates are passed as entered, time part included, with no widening to whole days.
            ReportEmployeesSchedulesList = ReportsManager.Employee.GetEmployeesSchedulesReport(TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool ? EmployeeDetails.EmployeeReportList : SelectionTree.GetSelectedNodesReport(), ASPxDateEdit1.Date, ASPxDateEdit2.Date);
            if (ReportEmployeesSchedulesList == null || ReportEmployeesSchedulesList.Count == 0)
            {
                ASPxWebDocumentViewer1.Visible = false;
                ShowAlertBox(Resx.ThereArentDataToGenerateTheReport, "Info");
                return;
            }

            time.track.XtraReportEmployeesSchedules Rep = new time.track.XtraReportEmployeesSchedules(TimeTrackLogic.Logic);

            // Builds the period label from both dates in yyyy-MM-dd form, joined by the localized
            // word for "to".
            string strPeriodStr = ASPxDateEdit1.Date.ToString("yyyy-MM-dd") + " " + Resx.To + " " + ASPxDateEdit2.Date.ToString("yyyy-MM-dd");
            Rep.AddData(ReportEmployeesSchedulesList, strPeriodStr, Resx.Details, TimeTrackLogic.BrandConfig);

            ASPxWebDocumentViewer1.Visible = true;
            CachedReportSourceWeb reportSourceWeb = new CachedReportSourceWeb(Rep);
            ASPxWebDocumentViewer1.OpenReport(reportSourceWeb);
        }
    }
}
