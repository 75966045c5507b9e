/*
 * Produces a schedule-changes report for chosen employees over a date range and shows it in a web
 * document viewer. Page_Load uses the parameterless ValidateUserAccess and, unlike the pages that
 * use a function id, sets localized texts only on the first non-callback load. The click handler
 * runs in a fixed order: check that the range is not reversed, check that at least one employee is
 * selected, store the normalised range in Logic.EmployeeDetails, query the database, cache the
 * rows in session, then render. Because the range is stored in the shared filters, later visits to
 * this or other report pages prefill their date editors with it.
 */
using System;
using SharedUtils = time.track.logic.SharedUtils;
using System.Collections.Generic;
using DevExpress.Web;
using DevExpress.XtraReports.Web;
using time.track.logic;
using time.track.resources.Resources.Localization;
using time.track.logic.Dtos;
using time.track.utils;
using ReportViewModel = time.track.utils.ReportViewModel;
using Resources = time.track.resources.Resources;

namespace time.track
{
    public partial class ReportEmployeesChanges : BasePageExtended
    {
        private void Page_Load(object sender, EventArgs e)
        {
            // No function id is passed here, so this page relies on the parameterless access
            // check.
            if (!ValidateUserAccess())
            {
                return;
            }

            // Texts are applied only on the first load, not on every request.
            if (!IsCallback && !IsPostBack)
            {
                loadLanguageResources();

                AddViewPageAudit("Changes", "");
                InitData();
            }
        }

        private void loadLanguageResources()
        {
            UpdateBreadcrumbText(Resources.Localization.Resx.Schedules, Resources.Localization.Resx.Changes);
            SetActiveMenuItems("ParentSchedules", "Changes");

            PageHeaderLabel.Text = Resources.Localization.Resx.Changes;
            ASPxLabelEmployees.Text = Resources.Localization.Resx.Employees + ":";
            ASPxLabelStartDate.Text = Resources.Localization.Resx.StartDate + ":";
            ASPxLabelEndDate.Text = Resources.Localization.Resx.EndDate + ":";
            ASPxButtonReport.Text = Resources.Localization.Resx.SeeReport;
        }

        private void InitData()
        {
            // OnlyIsDataBool hides the tree, because the click handler then takes
            // EmployeeDetails.IdEmployeeList instead of the tree selection.
            if (Logic.EmployeeDetails.Role.OnlyIsDataBool)
            {
                SelectionTree.TreeDeps.Enabled = false;
                SelectionTree.TreeDeps.Visible = false;
                this.SelectionTree.DdNodes.Visible = false;
                ASPxLabelEmployees.Visible = false;
            }
            // Prefills the range from the filters that the last report run, on any page that
            // writes them, left behind.
            ASPxDateEditStartDate.Date = Logic.EmployeeDetails.StartDateFilters;
            ASPxDateEditEndDate.Date = Logic.EmployeeDetails.EndDateFilters;
        }

        public List<ReportViewModel.ScheduleChangesReportViewModel> ReportEmployeesChangesList
        {
            get {
                return GetSessionValue<List<ReportViewModel.ScheduleChangesReportViewModel>>(
                    "ReportEmployeesChangesList");
            }
            set {
                SetSessionValue("ReportEmployeesChangesList", value);
            }
        }

        protected void ButtonGenerateReport_Click(object sender, EventArgs e)
        {
            // Compares full DateTime values, so the time part counts as well as the day.
            if (ASPxDateEditStartDate.Date > ASPxDateEditEndDate.Date)
            {
                ShowAlertBox(Resources.Localization.Resx.TheStartDateMayNotExceedTheEndDate, "Error");
                return;
            }

            // An empty list, from either source, stops the handler with a warning before any
            // filter is overwritten.
            var employeeIds = Logic.EmployeeDetails.Role.OnlyIsDataBool ? EmployeeDetails.IdEmployeeList : this.SelectionTree.GetSelectedEmployees();
            if (employeeIds.Count == 0)
            {
                ShowAlertBox(Resources.Localization.Resx.YouMustSelectAtLeastOneEmployee, "Warning");
                return;
            }

            // The start is cut to midnight and the end goes through SharedUtils.GetEndDay. For
            // example, a start of 14:30 becomes 00:00 of the same day.
            Logic.EmployeeDetails.StartDateFilters = ASPxDateEditStartDate.Date.Date;
            Logic.EmployeeDetails.EndDateFilters = SharedUtils.GetEndDay(ASPxDateEditEndDate.Date);

            // The query reads the normalised values back from EmployeeDetails, not the raw editor
            // dates.
            ReportEmployeesChangesList = 
                Database.GetScheduleChangesReportViewModelList(
                employeeIds,
                EmployeeDetails.StartDateFilters,
                EmployeeDetails.EndDateFilters);

            // Hides the viewer on null or empty results so a stale report is not left visible.
            if (ReportEmployeesChangesList == null || ReportEmployeesChangesList.Count == 0)
            {
                this.ASPxWebDocumentViewer1.Visible = false;
                ShowAlertBox(Resources.Localization.Resx.ThereArentDataToGenerateTheReport, "Info");
                return;
            }

            EmployeesChangesXtraReport _report = new EmployeesChangesXtraReport(Logic);
            // The caption is built from the raw editor dates, formatted by
            // Utils.DateTimeToStringToShowToUser and joined with " - ".
            _report.AddReportData(
                ReportEmployeesChangesList,
                Utils.DateTimeToStringToShowToUser(ASPxDateEditStartDate.Date) + " - " + Utils.DateTimeToStringToShowToUser(ASPxDateEditEndDate.Date),
                Resources.Localization.Resx.Scales,
                TimeTrackLogic.BrandConfig);

            ASPxWebDocumentViewer1.Visible = true;
            CachedReportSourceWeb ReportSourceWeb = new CachedReportSourceWeb(_report);
            this.ASPxWebDocumentViewer1.OpenReport(ReportSourceWeb);
        }
    }
}
