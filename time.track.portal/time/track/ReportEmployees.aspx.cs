/*
 * Page that builds an employee listing report. Access is checked and labels are applied on every
 * load. On the first non-callback GET, InitData also hides the selection tree for OnlyIsDataBool
 * roles. The button handler takes employee ids from EmployeeDetails.IdEmployeeList or from the
 * tree, gets view models from ReportsManager.Employee.GetEmployeeReport, stores them in session
 * through ReportEmployeesList, and opens a Report_AllEmployeesMoreDetails in the document viewer.
 */
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using DevExpress.XtraReports.Web;
using System;
using System.Collections.Generic;
using time.track.logic;
using time.track.resources.Resources;
using Localization = time.track.resources.Resources.Localization;
using time.track.utils.ReportViewModel;

namespace time.track
{
    public partial class ReportEmployees : BasePageExtended
    {
        /// <summary>
        /// Backed by session under the key "ReportEmployeesList", so the last generated list
        /// survives postbacks and is overwritten by each click.
        /// </summary>
        public List<EmployeeReportViewModel> ReportEmployeesList
        {
            get { return GetSessionValue<List<EmployeeReportViewModel>>("ReportEmployeesList"); }
            set { SetSessionValue<List<EmployeeReportViewModel>>("ReportEmployeesList", value); }
        }      

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!ValidateUserAccess(Oids.idFunctionstimetrackPortalReportsEmployees))
            {
                return;
            }
            loadLanguageResources();
            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("ReportEmployees");

                InitData();
            }
        }

        private void loadLanguageResources()
        {
            this.UpdateBreadcrumbText(Localization.Resx.Employees, Localization.Resx.ReportEmployees);
            this.SetActiveMenuItems("ParentEmployees", "ReportEmployees");
            PageHeaderLabel.Text = Localization.Resx.ReportEmployees;
            ASPxLabel1.Text = Localization.Resx.Employees + ":";         
            ASPxButtonReport.Text = Localization.Resx.GenerateReport;
        }

        private void InitData()
        {
            // Hides the tree, its node drop-down and its label for OnlyIsDataBool roles, whose ids
            // the click handler takes from EmployeeDetails instead.
            if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
            {
                this.SelectionTree.TreeDeps.Enabled = false;
                this.SelectionTree.TreeDeps.Visible = false;
                this.SelectionTree.DdNodes.Visible = false;
                ASPxLabel1.Visible = false;
            }
        }


        #region Botoes

        protected void ButtonGenerateReport_Click(object sender, EventArgs e)
        {
            #region Obter lista de funcionarios

            // OnlyIsDataBool roles bypass the tree, which InitData hid, and use
            // EmployeeDetails.IdEmployeeList.
            var checkedEmployees = TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool ?
                                    EmployeeDetails.IdEmployeeList :
                                    SelectionTree.GetSelectedEmployees();

            #endregion

            // This page has no empty-selection or empty-result check. The viewer is made visible
            // and opened with whatever GetEmployeeReport returns, together with the current
            // username.
            ReportEmployeesList = ReportsManager.Employee.GetEmployeeReport(checkedEmployees);

            XtraReport _report = new Report_AllEmployeesMoreDetails(TimeTrackLogic.Logic);
            ((Report_AllEmployeesMoreDetails)_report).AddData(ReportEmployeesList, TimeTrackLogic.Logic.EmployeeDetails.User.Username, TimeTrackLogic.BrandConfig);

            ASPxWebDocumentViewer1.Visible = true;

            CachedReportSourceWeb _reportSource = new CachedReportSourceWeb(_report);
            ASPxWebDocumentViewer1.OpenReport(_reportSource);
        }


        #endregion Botoes

    }
}
