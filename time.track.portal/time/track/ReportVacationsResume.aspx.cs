/*
 * Builds a yearly vacation summary report for chosen employees and shows it in the web document
 * viewer. Page_Load checks access and sets the labels on every request, but fills the year combo
 * only on the first load. Button1_Click reads the year and fetches summary rows for either the
 * role's own employee list or the tree selection. It keeps those rows in session and picks a
 * layout with or without department from a system parameter.
 */
using System;
using System.Collections.Generic;
using System.Web.UI;
using DevExpress.Web;
using DevExpress.XtraReports.Web;
using time.track.logic;
using time.track.logic.Dtos;
using time.track.resources.Resources.Localization;
using time.track.utils;
using ReportViewModel = time.track.utils.ReportViewModel;
using SharedUtils = time.track.logic.SharedUtils;

namespace time.track
{
    public partial class ReportVacationsResume : BasePageExtended
    {
        #region Session Properties
        /// <summary>
        /// The summary rows live in session under this property's name, so they survive postbacks.
        /// Each report click replaces them.
        /// </summary>
        public List<ReportViewModel.VacationResumeReportViewModel> ReportVacationsResumeList
        {
            get => GetSessionValue<List<ReportViewModel.VacationResumeReportViewModel>>(nameof(ReportVacationsResumeList));
            set => SetSessionValue(nameof(ReportVacationsResumeList), value);
        }
        #endregion

        protected void Page_Load(object sender, EventArgs e)
        {
            // On failed access validation, nothing else on the page is initialized.
            if (!ValidateUserAccess(Oids.idFunctionstimetrackPortalReportsVacations)) return;

            // Labels are refreshed on every request, not only on the first load.
            loadLanguageResources();

            // Initialization and the audit entry run once, on the first non-postback, non-callback
            // request.
            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("ReportVacationsResume");
                InitData();
            }
        }

        private void loadLanguageResources()
        {
            UpdateBreadcrumbText(Resx.AbsencesVacations, Resx.ReportVacationsResume);
            SetActiveMenuItems("ParentAbsencesVacations", "ReportVacationsResume");
            
            PageHeaderLabel.Text = Resx.ReportVacationsResume;
            ASPxLabel1.Text = Resx.Employees + ":";
            ASPxLabelYear.Text = Resx.Year + ":";
            ASPxButtonReport.Text = Resx.SeeReport;
        }
        private void InitData()
        {
            // With OnlyIsDataBool set, the employee tree and its label are hidden, because the
            // report then uses the role's own employee list.
            if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
            {
                SelectionTree.TreeDeps.Enabled = false;
                SelectionTree.TreeDeps.Visible = false;
                SelectionTree.DdNodes.Visible = false;
                ASPxLabel1.Visible = false;
            }

            // Offers years 2010 to 2050 with the current year preselected.
            ASPxComboBoxYear.DataSource = YearDto.GetData(2010, 2050);
            ASPxComboBoxYear.DataBind();
            ASPxComboBoxYear.Value = DateTime.Now.Year;
        }
        protected void Button1_Click(object sender, EventArgs e)
        {
            // The current year is passed to GetInt as the fallback when the combo value can't be
            // read as an integer.
            int year = SharedUtils.GetInt(ASPxComboBoxYear.Value, DateTime.Now.Year);

            // Restricted roles report on EmployeeDetails.EmployeeReportList, and everyone else on
            // the selection tree's chosen nodes.
            ReportVacationsResumeList = ReportsManager.Absence.GetVacationResumeReport(
                    TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool
                      ? EmployeeDetails.EmployeeReportList
                      : SelectionTree.GetSelectedNodesReport()
                  , year);

            // A null or empty list hides the viewer, so an older report isn't left showing, then
            // alerts and stops before any report object is built.
            if (ReportVacationsResumeList == null || ReportVacationsResumeList.Count == 0)
            {
                ASPxWebDocumentViewer1.Visible = false;
                ShowAlertBox(Resx.ThereArentDataToGenerateTheReport, "Info", "");
                return;
            }

            // The system parameter picks the layout that includes departments. Both layouts get
            // the same rows, year, logged-in username, localized title and brand config.
            if (TimeTrackLogic.Logic.Parameters.ParametersDto.ShowEmployeesDepartmentInAllReports)
            {
                EmployeesVacacionsResumeWithDepartmentXtraReport vacationsResumeWithDepartmentXtraReport = new EmployeesVacacionsResumeWithDepartmentXtraReport(TimeTrackLogic.Logic);
                vacationsResumeWithDepartmentXtraReport.AddData(ReportVacationsResumeList, year, TimeTrackLogic.Logic.EmployeeDetails.User.Username, Resx.ReportVacationsResume, TimeTrackLogic.BrandConfig);
                ASPxWebDocumentViewer1.Visible = true;
                CachedReportSourceWeb cachedReportSourceWeb2 = new CachedReportSourceWeb(vacationsResumeWithDepartmentXtraReport);
                ASPxWebDocumentViewer1.OpenReport(cachedReportSourceWeb2);
            }
            else
            {
                EmployeesVacacionsResumeXtraReport vacationsResumeXtraReport = new EmployeesVacacionsResumeXtraReport(TimeTrackLogic.Logic);
                vacationsResumeXtraReport.AddData(ReportVacationsResumeList, year, TimeTrackLogic.Logic.EmployeeDetails.User.Username, Resx.ReportVacationsResume, TimeTrackLogic.BrandConfig);
                ASPxWebDocumentViewer1.Visible = true;
                CachedReportSourceWeb cachedReportSourceWeb1 = new CachedReportSourceWeb(vacationsResumeXtraReport);
                ASPxWebDocumentViewer1.OpenReport(cachedReportSourceWeb1);
            }
        }
    }
}
