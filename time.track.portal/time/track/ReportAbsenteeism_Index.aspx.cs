/*
 * Shows an absenteeism report for a chosen date range and set of employees. Page_Load checks
 * access and sets the localized texts. On the first plain request only, it fills the date pickers
 * from the filter dates kept on the logged-in employee's details. Clicking the report button
 * checks the range, saves it back to those filter dates and stores the report result in session
 * state. GenerateReport then builds the report from that stored result and opens it in the
 * document viewer.
 */
using System;
using DevExpress.Web;
using DevExpress.Web.ASPxTreeList;
using time.track.logic.Dtos;
using DevExpress.Web.Data;
using time.track.utils.ReportViewModel;
using time.track.resources.Resources;
using DevExpress.XtraReports.UI;
using DevExpress.XtraReports.Web;
using Reporting;
using time.track.logic;
using Resources = time.track.resources.Resources;
using System.Web.UI.WebControls;

namespace time.track
{
    public partial class ReportAbsenteeism : BasePageExtended
    {
        /// <summary>
        /// The value is kept in session under the key "ReportAbsenteeismList" through the page
        /// helpers, so GenerateReport reads whatever the click handler last stored rather than a
        /// value passed to it.
        /// </summary>
        public AbsenteeismReportResult ReportAbsenteeismList
        {
            get { return GetSessionValue<AbsenteeismReportResult>("ReportAbsenteeismList"); }
            set { SetSessionValue("ReportAbsenteeismList", value); }
        }

        private void Page_Load(object sender, EventArgs e)
        {
            // When access is refused, nothing else on the page is set up for that request.
            if (!ValidateUserAccess(Oids.idFunctionstimetrackPortalReportsBalance))
            {
                return;
            }

            loadLanguageResources();

            // Defaults and the view audit entry are applied only on the first plain request, so a
            // postback does not overwrite the dates the user picked with the stored ones.
            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("Absenteeism", "");
                InitData();
            }
        }

        private void loadLanguageResources()
        {
            UpdateBreadcrumbText(Resources.Localization.Resx.AbsencesVacations, Resources.Localization.Resx.Absenteeism);

            SetActiveMenuItems("ParentAbsencesVacations", "Absenteeism");

            PageHeaderLabel.Text = Resources.Localization.Resx.Absenteeism;
            ASPxLabel1.Text = Resources.Localization.Resx.Employees + ":";
            ASPxLabel3.Text = Resources.Localization.Resx.StartDate + ":";
            ASPxLabel2.Text = Resources.Localization.Resx.EndDate + ":";
            ASPxButtonReport.Text = Resources.Localization.Resx.SeeReport;
        }

        private void InitData()
        {
            // Roles that may only see their own data lose the employee tree and its label. For
            // those roles the click handler uses the user's own employee list instead of the tree
            // selection.
            if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
            {
                this.SelectionTree.TreeDeps.Enabled = false;
                this.SelectionTree.TreeDeps.Visible = false;
                this.SelectionTree.DdNodes.Visible = false;
                ASPxLabel1.Visible = false;
            }

            ASPxDateEdit1.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
            ASPxDateEdit2.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;
        }

        private void GenerateReport()
        {
            // A null result, or one with no items, hides the viewer and shows an info alert
            // instead of opening an empty report.
            if (ReportAbsenteeismList == null || ReportAbsenteeismList.Items.Count == 0)
            {
                ASPxWebDocumentViewer1.Visible = false;
                ShowAlertBox(Resources.Localization.Resx.ThereArentDataToGenerateTheReport, "Info");
                return;
            }

            var xtrReport = new AbsenteeismXtraReport(
                TimeTrackLogic.Logic
            );

            xtrReport.AddData(ReportAbsenteeismList, ASPxDateEdit1.Date, ASPxDateEdit2.Date, TimeTrackLogic.BrandConfig);
            ASPxWebDocumentViewer1.Visible = true;
            CachedReportSourceWeb report = new CachedReportSourceWeb(xtrReport);
            ASPxWebDocumentViewer1.OpenReport(report);
        }

        protected void ButtonGenerateReport_Click(object sender, EventArgs e)
        {
            if (ASPxDateEdit1.Date > ASPxDateEdit2.Date)
            {
                ShowAlertBox(Resources.Localization.Resx.TheStartDateMayNotExceedTheEndDate, "Error");
                return;
            }

            // Saving the dates here is what makes InitData, on this page and on the other report
            // pages, start from the last range used.
            TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = ASPxDateEdit1.Date;
            TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = ASPxDateEdit2.Date;
            ReportAbsenteeismList = ReportsManager.Absence.GetAbsenteeismReport(
                TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool ? this.EmployeeDetails.IdEmployeeList : SelectionTree.GetSelectedEmployees(), ASPxDateEdit1.Date, ASPxDateEdit2.Date
            );

            GenerateReport();
        }
    }
}
