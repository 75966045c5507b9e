/*
 * Generates an employee details report with no date filter and displays it in a web document
 * viewer. Page_Load checks access for a specific function id, applies localized texts on every
 * request, and only on the first non-callback load records an audit entry and hides the selection
 * tree when the role's OnlyIsDataBool is set. The click handler asks ReportsManager.Employee for
 * the rows, keeps them in session, and either alerts that there is no data or renders
 * Report_EmployeesDetail with the current username and brand configuration.
 */
using System;
using System.Collections.Generic;
using time.track.logic;
using DevExpress.XtraReports.Web;
using DevExpress.Web;
using time.track.resources.Resources.Localization;
using Resources = time.track.resources.Resources;
using time.track.logic.Dtos;
using time.track.utils;
using ReportViewModel = time.track.utils.ReportViewModel;

namespace time.track
{
    public partial class ReportEmployeesDetail : BasePageExtended
    {
        private void Page_Load(object sender, EventArgs e)
        {
            // The load stops here when the user lacks this function id.
            if (!ValidateUserAccess(Oids.idFunctionstimetrackPortalReportsEmployeesDetails))
            {
                return;
            }

            // Runs on every request, before the first-load block.
            loadLanguageResources();

            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("ReportDetailsEmployee", "");
                InitData();
            }
        }

        private void loadLanguageResources()
        {
            UpdateBreadcrumbText(Resources.Localization.Resx.Employees, Resources.Localization.Resx.ReportDetailsEmployee);
            SetActiveMenuItems("ParentEmployees", "ReportDetailsEmployee");

            PageHeaderLabel.Text = Resources.Localization.Resx.ReportDetailsEmployee;
            ASPxLabel1.Text = Resources.Localization.Resx.Employees + ":";
            ASPxButtonReport.Text = Resources.Localization.Resx.GenerateReport;

        }

        private void InitData()
        {
            // OnlyIsDataBool hides the tree controls and label, because the click handler then
            // uses EmployeeDetails.IdEmployeeList.
            if (Logic.EmployeeDetails.Role.OnlyIsDataBool)
            {
                SelectionTree.TreeDeps.Enabled = false;
                SelectionTree.TreeDeps.Visible = false;
                this.SelectionTree.DdNodes.Visible = false;
                ASPxLabel1.Visible = false;
            }
        }

        /// <summary>
        /// The last result is held in session under a fixed key so it persists across postbacks.
        /// </summary>
        public List<ReportViewModel.EmployeesDetailReportViewModel> ReportEmployeesDetailList
        {
            get { return GetSessionValue<List<ReportViewModel.EmployeesDetailReportViewModel>>("ReportEmployeesDetailList"); }
            set { SetSessionValue("ReportEmployeesDetailList", value); }
        }

        protected void ButtonGenerateReport_Click(object sender, EventArgs e)
        {
            // With OnlyIsDataBool set, EmployeeDetails.IdEmployeeList replaces the tree selection;
            // there is no empty-selection check here, so an empty list goes straight to the
            // manager call.
            ReportEmployeesDetailList = ReportsManager.Employee.GetEmployeesDetailReport(
                Logic.EmployeeDetails.Role.OnlyIsDataBool ? 
                EmployeeDetails.IdEmployeeList : this.SelectionTree.GetSelectedEmployees());

            // A null or empty result hides the viewer and shows an info alert instead of an empty
            // report.
            if (ReportEmployeesDetailList == null || ReportEmployeesDetailList.Count == 0)
            {
                this.ASPxWebDocumentViewer1.Visible = false;
                ShowAlertBox(Resources.Localization.Resx.ThereArentDataToGenerateTheReport, "Info");
                return;
            }

            Report_EmployeesDetail _report = new Report_EmployeesDetail(Logic);
            // The report gets the current user's username along with the rows and the brand
            // configuration.
            _report.AddData(ReportEmployeesDetailList, Logic.EmployeeDetails.User.Username, TimeTrackLogic.BrandConfig);

            ASPxWebDocumentViewer1.Visible = true;
            CachedReportSourceWeb ReportSourceWeb = new CachedReportSourceWeb(_report);
            this.ASPxWebDocumentViewer1.OpenReport(ReportSourceWeb);
        }
    }
}
