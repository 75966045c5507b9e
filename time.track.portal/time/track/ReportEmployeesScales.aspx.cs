/*
 * Builds a scales report for employees selected in the tree over a date range and shows it in a
 * web document viewer. Page_Load uses the parameterless access check and, on the first
 * non-callback load only, sets texts, writes the audit entry and prefills the dates from the
 * shared filters. The click handler rejects a reversed range or an empty selection, stores the
 * range in Logic.EmployeeDetails with the start at midnight and the end from
 * SharedUtils.GetEndDay, then queries the database and caches the rows in session. It ends by
 * either alerting that there is no data or opening EmployeesScalesXtraReport, whose caption is
 * built from the stored filter values.
 */
using System;
using SharedUtils = time.track.logic.SharedUtils;
using System.Collections.Generic;
using DevExpress.Web;
using DevExpress.XtraReports.UI;
using DevExpress.XtraReports.Web;
using time.track.logic;
using time.track.resources.Resources.Localization;
using Resources = time.track.resources.Resources;
using time.track.logic.Dtos;
using time.track.utils;
using ReportViewModel = time.track.utils.ReportViewModel;

namespace time.track
{
    public partial class ReportEmployeesScales : BasePageExtended
    {
        private void Page_Load(object sender, EventArgs e)
        {
            // No function id is given, so only the parameterless access check applies.
            if (!ValidateUserAccess())
            {
                return;
            }

            // Texts, audit and defaults are all limited to the first non-callback load.
            if (!IsCallback && !IsPostBack)
            {
                loadLanguageResources();
                AddViewPageAudit("Scales", "");
                InitData();
            }
        }

        private void loadLanguageResources()
        {
            UpdateBreadcrumbText(Resources.Localization.Resx.Schedules, Resources.Localization.Resx.Scales);
            SetActiveMenuItems("ParentSchedules", "ReportEmployeesScales");

            PageHeaderLabel.Text = Resources.Localization.Resx.Scales;
            ASPxLabelEmployees.Text = Resources.Localization.Resx.Employees + ":";
            ASPxLabelStartDate.Text = Resources.Localization.Resx.StartDate + ":";
            ASPxLabelEndDate.Text = Resources.Localization.Resx.EndDate + ":";
            ASPxButtonReport.Text = Resources.Localization.Resx.SeeReport;
        }

        private void InitData()
        {
            // OnlyIsDataBool hides the tree controls and their label.
            if (Logic.EmployeeDetails.Role.OnlyIsDataBool)
            {
                SelectionTree.TreeDeps.Enabled = false;
                SelectionTree.TreeDeps.Visible = false;
                this.SelectionTree.DdNodes.Visible = false;
                ASPxLabelEmployees.Visible = false;
            }
            // Prefills the range from filters left by earlier report runs on this or other pages.
            ASPxDateEditStartDate.Date = Logic.EmployeeDetails.StartDateFilters;
            ASPxDateEditEndDate.Date = Logic.EmployeeDetails.EndDateFilters;
        }

        /// <summary>
        /// Keeps the last result in session under a fixed key so it persists across postbacks.
        /// </summary>
        public List<ReportViewModel.ScaleReportViewModel> ReportEmployeesScalesList
        {
            get
            {
                return GetSessionValue<List<ReportViewModel.ScaleReportViewModel>>(
                    "ReportEmployeesScalesList");
            }
            set
            {
                SetSessionValue("ReportEmployeesScalesList", value);
            }
        }

        protected void ButtonGenerateReport_Click(object sender, EventArgs e)
        {
            // Compares full DateTime values, so the time of day also counts.
            if (ASPxDateEditStartDate.Date > ASPxDateEditEndDate.Date)
            {
                ShowAlertBox(Resources.Localization.Resx.TheStartDateMayNotExceedTheEndDate, "Error");
                return;
            }

            // Employee ids here always come from the tree selection; there is no IdEmployeeList
            // branch, unlike the Changes page.
            var employeeIds = this.SelectionTree.GetSelectedEmployees();
            if (employeeIds.Count == 0)
            {
                ShowAlertBox(Resources.Localization.Resx.YouMustSelectAtLeastOneEmployee, "Warning");
                return;
            }

            // The start is cut to midnight and the end goes through SharedUtils.GetEndDay before
            // the query, so the query and caption see the same range.
            Logic.EmployeeDetails.StartDateFilters = ASPxDateEditStartDate.Date.Date;
            Logic.EmployeeDetails.EndDateFilters = SharedUtils.GetEndDay(ASPxDateEditEndDate.Date);

            // Reads the normalised range back from EmployeeDetails.
            ReportEmployeesScalesList =
                Database.GetScaleReportViewModelList(
                employeeIds,
                EmployeeDetails.StartDateFilters,
                EmployeeDetails.EndDateFilters);

            // A null or empty result hides the viewer so a previous report does not stay visible.
            if (ReportEmployeesScalesList == null || ReportEmployeesScalesList.Count == 0)
            {
                this.ASPxWebDocumentViewer1.Visible = false;
                ShowAlertBox(Resources.Localization.Resx.ThereArentDataToGenerateTheReport, "Info");
                return;
            }

            EmployeesScalesXtraReport _report = new EmployeesScalesXtraReport(Logic);
            // The caption uses the stored, normalised filters rather than the raw editor values,
            // joined with " - ".
            _report.AddReportData(
                ReportEmployeesScalesList,
                Utils.DateTimeToStringToShowToUser(EmployeeDetails.StartDateFilters) + " - " + Utils.DateTimeToStringToShowToUser(EmployeeDetails.EndDateFilters),
                Resources.Localization.Resx.Scales,
                TimeTrackLogic.BrandConfig);

            ASPxWebDocumentViewer1.Visible = true;
            // The report is wrapped in a CachedReportSourceWeb, and the viewer was made visible
            // just before.
            CachedReportSourceWeb ReportSourceWeb = new CachedReportSourceWeb(_report);
            this.ASPxWebDocumentViewer1.OpenReport(ReportSourceWeb);
        }
    }
}
