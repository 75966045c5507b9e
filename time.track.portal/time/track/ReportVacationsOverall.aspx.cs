/*
 * Lets a user pick employees, a year and a period, then builds a vacation-by-group report and
 * shows it in the web document viewer. Page_Load checks access and sets the labels on every
 * request, but fills the combo boxes only on the first load. The period combo decides which other
 * selector is live. ButtonGenerateReport_Click reads those selectors, fetches the report result
 * into session state, and picks one of two report layouts from a system parameter.
 */
using DevExpress.Web;
using DevExpress.XtraReports.Web;
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using time.track.logic;
using time.track.logic.Dtos;
using time.track.resources.Resources.Localization;
using time.track.utils;
using ReportViewModel = time.track.utils.ReportViewModel;
using SharedUtils = time.track.logic.SharedUtils;

namespace time.track
{
    public partial class ReportVacationsOverall : BasePageExtended
    {
        #region Session Properties
        /// <summary>
        /// The report result is kept in session under this property's own name, so it outlives the
        /// postback that produced it. Each click on the report button overwrites it.
        /// </summary>
        public ReportViewModel.VacationByGroupReportResult ReportVacationsOverallList
        {
            get => GetSessionValue<ReportViewModel.VacationByGroupReportResult>(nameof(ReportVacationsOverallList));
            set => SetSessionValue(nameof(ReportVacationsOverallList), value);
        }
        #endregion

        private void Page_Load(object sender, EventArgs e)
        {
            // When access validation fails, the page stops here, before any label or combo box is
            // set up.
            if (!ValidateUserAccess(Oids.idFunctionstimetrackPortalReportsVacationsOverall)) return;

            // Runs on every request, postbacks and callbacks included, so the localized texts are
            // applied each time and not only on the first load.
            loadLanguageResources();

            // The audit entry and the combo box filling happen only on the first plain request. On
            // later postbacks the controls keep their items and selections from view state.
            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("VacationByGroup");
                InitData();
            }
        }

        private void loadLanguageResources()
        {
            UpdateBreadcrumbText(Resx.AbsencesVacations, Resx.VacationByGroup);
            SetActiveMenuItems("ParentAbsencesVacations", "ReportVacationsOverall");
            
            PageHeaderLabel.Text = Resx.VacationByGroup;
            ASPxLabel6.Text = Resx.Employees + ":";
            ASPxButtonReport.Text = Resx.SeeReport;
            ASPxLabelYear.Text = Resx.Year + ":";
            ASPxLabel4.Text = Resx.Month + ":";
            ASPxLabel1.Text = Resx.Period + ":";
        }
        private void InitData()
        {
            // Users whose role has OnlyIsDataBool set get no employee tree. Their report later
            // uses EmployeeDetails.EmployeeReportList instead of a tree selection.
            if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
            {
                SelectionTree.TreeDeps.Enabled = false;
                SelectionTree.TreeDeps.Visible = false;
                SelectionTree.DdNodes.Visible = false;
                ASPxLabel1.Visible = false;
            }

            ASPxComboBoxMonth.Items.AddRange(TimeTrackLogic.Logic.Parameters.Months);
            // SelectedIndex is zero-based, so the current month number is reduced by one. In month
            // 7, index 6 is selected.
            ASPxComboBoxMonth.SelectedIndex = DateTime.Now.Month - 1;

            // Years 2010 to 2050 are offered, and the current year is preselected.
            ASPxComboBoxYear.DataSource = YearDto.GetData(2010, 2050);
            ASPxComboBoxYear.DataBind();
            ASPxComboBoxYear.Value = DateTime.Now.Year;

            ASPxComboBoxPeriod.Items.Add(" - " + Resx.Monthly);
            ASPxComboBoxPeriod.Items.Add(" - " + Resx.Quarterly);
            ASPxComboBoxPeriod.Items.Add(" - " + Resx.Semester);
            ASPxComboBoxPeriod.Items.Add(" - " + Resx.Annual);
            // Index 0 is the monthly entry, which matches the enabled month combo and the disabled
            // period-option combo set below.
            ASPxComboBoxPeriod.SelectedIndex = 0;

            ASPxComboBoxMonth.Enabled = true;
            
            // The option label starts with the quarterly text, the same text the period handler
            // sets when quarterly is chosen.
            ASPxLabelPeriodOption.Text = Resx.Quarterly + ":";
            ASPxComboBoxPeriodOption.Enabled = false;
            result = new DataTable();
        }
        protected void ButtonGenerateReport_Click(object sender, EventArgs e)
        {
            // The current year is the fallback passed to GetInt in case the combo value can't be
            // turned into an integer.
            int year = SharedUtils.GetInt(ASPxComboBoxYear.Value, DateTime.Now.Year);
            // The period is the raw combo index in the order InitData added the entries: 0
            // monthly, 1 quarterly, 2 semester, 3 annual.
            int period = ASPxComboBoxPeriod.SelectedIndex;
            int periodOption = 1;

            // For monthly, the option is the one-based month number, so March is sent as 3. For
            // other periods, the option is the period-option combo's zero-based index, so the
            // second quarter is sent as 1.
            if (period == 0)
            {
                periodOption = ASPxComboBoxMonth.SelectedIndex + 1;
            }
            else
            {
                periodOption = ASPxComboBoxPeriodOption.SelectedIndex;
            }



            // The employee source depends on the role. Restricted users report on
            // EmployeeDetails.EmployeeReportList, and everyone else on the nodes chosen in the
            // selection tree.
            ReportVacationsOverallList = ReportsManager.Absence.GetVacationByGroupReport(
                    TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool
                      ? EmployeeDetails.EmployeeReportList
                      : SelectionTree.GetSelectedNodesReport(),
                  year, period, periodOption);

            // With no rows, the viewer is hidden so a previous report doesn't stay on screen, and
            // an info alert replaces it.
            if (ReportVacationsOverallList == null || ReportVacationsOverallList.Rows.Count == 0)
            {
                ASPxWebDocumentViewer1.Visible = false;
                ShowAlertBox(Resx.ThereArentDataToGenerateTheReport, "Info", "");
                return;
            }

            // ShowEmployeesDepartmentInAllReports picks the layout with department information.
            // Otherwise both branches fill their report with the same rows and brand config and
            // open it through a cached report source.
            if (TimeTrackLogic.Logic.Parameters.ParametersDto.ShowEmployeesDepartmentInAllReports)
            {
                XtraReportVacationsOverallWithDepartment xtraReportVacationsOverall13 = new XtraReportVacationsOverallWithDepartment(TimeTrackLogic.Logic);
                xtraReportVacationsOverall13.AddData(ReportVacationsOverallList, TimeTrackLogic.BrandConfig);
                ASPxWebDocumentViewer1.Visible = true;
                CachedReportSourceWeb cachedReportSourceWeb3 = new CachedReportSourceWeb(xtraReportVacationsOverall13);
                ASPxWebDocumentViewer1.OpenReport(cachedReportSourceWeb3);
            }
            else
            {
                XtraReportVacationsOverall xtraReportVacationsOverall12 = new XtraReportVacationsOverall(TimeTrackLogic.Logic);
                xtraReportVacationsOverall12.AddData(ReportVacationsOverallList, TimeTrackLogic.BrandConfig);
                ASPxWebDocumentViewer1.Visible = true;
                CachedReportSourceWeb cachedReportSourceWeb2 = new CachedReportSourceWeb(xtraReportVacationsOverall12);
                ASPxWebDocumentViewer1.OpenReport(cachedReportSourceWeb2);
            }
        }
        /// <summary>
        /// Keeps the selectors in step with the chosen period. The indexes tested here are the same
        /// period values the report query receives.
        /// </summary>
        protected void ASPxComboBoxPeriod_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ASPxComboBoxPeriod.SelectedIndex == 0)
            {
                ASPxComboBoxMonth.Enabled = true;
                ASPxComboBoxPeriodOption.Enabled = false;
            }
            else if (ASPxComboBoxPeriod.SelectedIndex == 1)
            {
                ASPxComboBoxMonth.Enabled = false;
                ASPxLabelPeriodOption.Text = Resx.Quarterly + ":";
                ASPxComboBoxPeriodOption.Enabled = true;
                // The items are cleared before refilling, so switching between quarterly and
                // semester doesn't pile up entries. The first entry is then selected.
                ASPxComboBoxPeriodOption.Items.Clear();
                ASPxComboBoxPeriodOption.Items.Add("1");
                ASPxComboBoxPeriodOption.Items.Add("2");
                ASPxComboBoxPeriodOption.Items.Add("3");
                ASPxComboBoxPeriodOption.Items.Add("4");
                ASPxComboBoxPeriodOption.SelectedIndex = 0;
            }
            else if (ASPxComboBoxPeriod.SelectedIndex == 2)
            {
                ASPxComboBoxMonth.Enabled = false;
                ASPxLabelPeriodOption.Text = Resx.Semester + ":";
                ASPxComboBoxPeriodOption.Enabled = true;
                // Semester has only two options, so the list is rebuilt with 1 and 2 and the label
                // switches to the semester text.
                ASPxComboBoxPeriodOption.Items.Clear();
                ASPxComboBoxPeriodOption.Items.Add("1");
                ASPxComboBoxPeriodOption.Items.Add("2");
                ASPxComboBoxPeriodOption.SelectedIndex = 0;
            }
            else if (ASPxComboBoxPeriod.SelectedIndex == 3)
            {
                // Annual needs neither a month nor a sub-period, so both selectors are disabled.
                ASPxComboBoxMonth.Enabled = false;
                ASPxComboBoxPeriodOption.Enabled = false;
            }
        }
    }
}
