/*
 * Produces a monthly work summary, including extra hours, for employees picked in the selection
 * tree over a date range. Button1_Click only delegates to LoadReport, which validates the range
 * and selection, stores the raw dates in the shared filters, fetches one
 * MonthResumeReportViewModel and renders RelEmplMonthWorkResume. The two date editors are linked:
 * ASPxDateEdit_DateChanged pulls the end date back so it never lies further from the start than
 * the start month's length allows. Texts are set on every request, while the audit entry and the
 * defaults are set only on the first non-callback load.
 */
using System;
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
    public partial class EmployeesMonthWorkResume : BasePageExtended
    {
        private void Page_Load(object sender, EventArgs e)
        {
            // The load is skipped when access to this function id fails.
            if (!ValidateUserAccess(Oids.idFunctionstimetrackPortalReportsMonthResume))
            {
                return;
            }

            loadLanguageResources();
            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("ReportMonthlySummary", "");
                InitData();
            }
        }

        private void LoadReport()
        {
            // Reversed ranges are rejected before anything is stored or queried.
            if (ASPxDateEditStartDate.Date > ASPxDateEditEndDate.Date)
            {
                ShowAlertBox(Resources.Localization.Resx.TheStartDateMayNotExceedTheEndDate, "Error");
                return;
            }

            // Unlike the Changes and Scales pages, the raw editor values are saved without
            // truncating the start or extending the end, and they are saved before the employee
            // check, so they persist even if that check fails.
            Logic.EmployeeDetails.StartDateFilters = ASPxDateEditStartDate.Date;
            Logic.EmployeeDetails.EndDateFilters = ASPxDateEditEndDate.Date;

            // The tree returns EmployeeReportDto items chosen according to the role, so this page
            // has no OnlyIsDataBool ternary of its own.
            List<EmployeeReportDto> employeeList = this.SelectionTree.GetSelectedNodesReportByRole();
            if (employeeList.Count == 0)
            {
                ShowAlertBox(Resources.Localization.Resx.YouMustSelectAtLeastOneEmployee, "Warning");
                return;
            }

            // The raw editor dates are passed, not the stored filter values.
            EmployeesMonthWorkResumeList = ReportsManager.WorkResume.GetMonthResumeWithExtraHoursReport(
                employeeList,
                ASPxDateEditStartDate.Date,
                ASPxDateEditEndDate.Date);

            // Emptiness is judged on the model's Employees list; a non-null model with no
            // employees still counts as no data.
            if (EmployeesMonthWorkResumeList == null || EmployeesMonthWorkResumeList.Employees.Count == 0)
            {
                this.ASPxWebDocumentViewer1.Visible = false;
                ShowAlertBox(Resources.Localization.Resx.ThereArentDataToGenerateTheReport, "Info");
                return;
            }

            RelEmplMonthWorkResume _report = new RelEmplMonthWorkResume(Logic);
            // The report is given both dates and the MonthlySummary resource as its title.
            _report.AddData(EmployeesMonthWorkResumeList, 
                ASPxDateEditStartDate.Date, ASPxDateEditEndDate.Date, 
                Resources.Localization.Resx.MonthlySummary, 
                TimeTrackLogic.BrandConfig);

            ASPxWebDocumentViewer1.Visible = true;
            CachedReportSourceWeb ReportSourceWeb = new CachedReportSourceWeb(_report);
            this.ASPxWebDocumentViewer1.OpenReport(ReportSourceWeb);

        }

        private void loadLanguageResources()
        {
            UpdateBreadcrumbText(Resources.Localization.Resx.Reports, Resources.Localization.Resx.ReportMonthlySummary);
            SetActiveMenuItems("ParentReports", "ReportMonthlySummary");

            PageHeaderLabel.Text = Resources.Localization.Resx.ReportMonthlySummary;
            ASPxLabelEmployee.Text = Resources.Localization.Resx.Employees + ":";
            ASPxLabelStartDate.Text = Resources.Localization.Resx.StartDate + ":";
            ASPxLabelEndDate.Text = Resources.Localization.Resx.EndDate + ":";
            ASPxButtonReport.Text = Resources.Localization.Resx.SeeReport;
        }
                
        private void InitData()
        {
            // With OnlyIsDataBool set, the tree controls and label are hidden.
            if (Logic.EmployeeDetails.Role.OnlyIsDataBool)
            {
                SelectionTree.TreeDeps.Enabled = false;
                SelectionTree.TreeDeps.Visible = false;
                this.SelectionTree.DdNodes.Visible = false;
                ASPxLabelEmployee.Visible = false;
            }
            // Prefills both editors from the shared filters that earlier report runs saved.
            ASPxDateEditStartDate.Date = Logic.EmployeeDetails.StartDateFilters;
            ASPxDateEditEndDate.Date = Logic.EmployeeDetails.EndDateFilters;
        }

        /// <summary>
        /// Holds a single MonthResumeReportViewModel in session, not a list, under a fixed key.
        /// </summary>
        public ReportViewModel.MonthResumeReportViewModel EmployeesMonthWorkResumeList
        {
            get { return GetSessionValue<ReportViewModel.MonthResumeReportViewModel>("EmployeesMonthWorkResumeList"); }
            set { SetSessionValue("EmployeesMonthWorkResumeList", value); }
        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            LoadReport();
        }

        /// <summary>
        /// The end date is capped at the start plus (days in the start's month minus one). Starting
        /// on 1 April gives an offset of 29 and a cap of 30 April. Starting on 15 January gives 30
        /// and a cap of 14 February. If the end is already within the cap and not before the start,
        /// it is left unchanged.
        /// </summary>
        protected void ASPxDateEdit_DateChanged(object sender, EventArgs e)
        {
            //Start Date Picker switch months it also changes End Date Picker

            int lastDayMonth = DateTime.DaysInMonth(ASPxDateEditStartDate.Date.Year, ASPxDateEditStartDate.Date.Month) - 1;
            //Start Date > End Date
            if (ASPxDateEditStartDate.Date.CompareTo(ASPxDateEditEndDate.Date) > 0)
            {
                // When the start passes the end, the end jumps to the cap rather than to the
                // start, which produces a full month-length window.
                this.ASPxDateEditEndDate.Date = ASPxDateEditStartDate.Date.AddDays(lastDayMonth);

            }
            else if (ASPxDateEditStartDate.Date.AddDays(lastDayMonth).CompareTo(ASPxDateEditEndDate.Date) < 0)
            {
                //End Date > last day month
                this.ASPxDateEditEndDate.Date = ASPxDateEditStartDate.Date.AddDays(lastDayMonth);

            }
        }
    }

}
