/*
 * Builds an accumulated-salary report for one month for a set of employees and shows it in a
 * DevExpress web document viewer. Page_Load checks access for a specific function id and sets
 * localized texts on every request. Only the first non-callback load records a view audit and sets
 * default control values. The button handler queries the database, keeps the rows in session, and
 * then either shows an info alert or builds an XtraReportSalary and opens it in the viewer. When
 * the role's OnlyIsDataBool is set, the selection tree is hidden and
 * EmployeeDetails.IdEmployeeList supplies the employees.
 */
using DevExpress.Web;
using DevExpress.XtraReports.UI;
using DevExpress.XtraPrinting;
using System;
using System.Collections.Generic;
using System.Web.UI.WebControls;
using System.Web.UI;
using time.track.logic;
using time.track.resources.Resources.Localization;
using Resources = time.track.resources.Resources;
using time.track.logic.Dtos;
using time.track.utils;
using ReportViewModel = time.track.utils.ReportViewModel;

namespace time.track
{
    public partial class ReportEmployeeSalary : BasePageExtended
    {
        private void Page_Load(object sender, EventArgs e)
        {
            // If ValidateUserAccess fails for this function id, the rest of the load is skipped;
            // what the response shows then is left to that method.
            if (!ValidateUserAccess(Oids.idFunctionstimetrackPortalReportsMoviments))
            {
                return;
            }

            // Runs before the first-load check, so labels and breadcrumb are set again on every
            // postback and callback.
            loadLanguageResources();

            // InitData must not run on postbacks, because it would reset the user's chosen date
            // back to today before the click handler reads it.
            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("AccumulatedSalaryPerMonth", "");
                InitData();
            }
        }

        private void loadLanguageResources() 
        {
            UpdateBreadcrumbText(Resources.Localization.Resx.Employees, Resources.Localization.Resx.AccumulatedSalaryPerMonth);           
            SetActiveMenuItems("ParentEmployees", "AccumulatedSalaryPerMonth");

            PageHeaderLabel.Text = Resources.Localization.Resx.AccumulatedSalaryPerMonth;
            ASPxLabel1.Text = Resources.Localization.Resx.Employees + ":";
            ASPxLabel3.Text = Resources.Localization.Resx.Month + ":";
            ASPxButtonReport.Text = Resources.Localization.Resx.GenerateReport;
        }

        private void InitData() 
        {
            // With OnlyIsDataBool set, the tree, its dropdown and its label are hidden, since the
            // click handler ignores the tree in that case.
            if (Logic.EmployeeDetails.Role.OnlyIsDataBool)
            {
                SelectionTree.TreeDeps.Enabled = false;
                SelectionTree.TreeDeps.Visible = false;
                this.SelectionTree.DdNodes.Visible = false;
                ASPxLabel1.Visible = false;
            }

            // Defaults to now; the report call later passes only the date part.
            ASPxDateEdit1.Date = DateTime.Now;

        }

        /// <summary>
        /// Kept in session under a fixed key so the last result survives postbacks; the getter
        /// returns whatever GetSessionValue yields when nothing is stored.
        /// </summary>
        public List<ReportViewModel.EmployeeSalaryReportViewModel> ReportEmployeeSalaryList
        {
            get 
            {
                return GetSessionValue<List<ReportViewModel.EmployeeSalaryReportViewModel>>("ReportEmployeeSalaryList");
            }
            set 
            {
                SetSessionValue("ReportEmployeeSalaryList", value);
            }
        }

        protected void ButtonGenerateReport_Click(object sender, EventArgs e)
        {
            // Stores the picked date in the shared filter that other report pages read back into
            // their start date editors.
            Logic.EmployeeDetails.StartDateFilters = ASPxDateEdit1.Date;
            ReportEmployeeSalaryList = Database.GetEmployeeSalaryReportViewModelList(Logic.EmployeeDetails.Role.OnlyIsDataBool ? 
                EmployeeDetails.IdEmployeeList : 
                this.SelectionTree.GetSelectedEmployees(),
                ASPxDateEdit1.Date);

            // On null or empty results the viewer is hidden, so a report from an earlier click
            // does not stay on screen beside the alert.
            if (ReportEmployeeSalaryList == null || ReportEmployeeSalaryList.Count == 0)
            {
                this.ASPxWebDocumentViewer1.Visible = false;
                ShowAlertBox(Resources.Localization.Resx.ThereArentDataToGenerateTheReport, "Info");
                return;
            }

            // AddData receives the date truncated to midnight, an empty string as the third
            // argument, and the brand configuration.
            XtraReportSalary _report = new XtraReportSalary(Logic);
            _report.AddData(ReportEmployeeSalaryList,
                ASPxDateEdit1.Date.Date,
                "",
                TimeTrackLogic.BrandConfig);

            ASPxWebDocumentViewer1.Visible = true;
            // The report is wrapped in a CachedReportSourceWeb before OpenReport; the viewer is
            // made visible first.
            DevExpress.XtraReports.Web.CachedReportSourceWeb ReportSourceWeb = new DevExpress.XtraReports.Web.CachedReportSourceWeb(_report);
            this.ASPxWebDocumentViewer1.OpenReport(ReportSourceWeb);
        }
    }
}
