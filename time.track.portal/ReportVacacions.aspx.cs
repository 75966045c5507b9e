/*
 * Builds a yearly vacation report for chosen employees and shows it in a DevExpress web document
 * viewer. Page_Load checks access and localizes labels on every request, and prepares the year
 * combo and the employee selector only on the first request. Button1_Click fetches the rows
 * through ReportsManager, keeps them in session, and picks one of three report classes. Each
 * report gets the same data, year, user name, title and brand settings before it is wrapped in a
 * CachedReportSourceWeb and opened.
 */
using DevExpress.Web;
using System;
using System.Collections.Generic;
using System.Data;
using System.Web.UI.WebControls;
using DevExpress.XtraReports.Web;
using System.Data.SqlClient;
using DevExpress.XtraReports.UI;
using time.track.resources.Resources.Localization;
using time.track.utils;
using System.Web;
using time.track.resources;
using time.track;
using time.track.logic;
using time.track.logic.Dtos;
using time.track.portal;
using time.track.utils.ReportViewModel;
using Resources = time.track.resources.Resources;
using SharedUtils = time.track.logic.SharedUtils;

public partial class ReportVacacions : BasePageExtended
{
    /// <summary>
    /// The last generated report rows, stored in session under the key "ReportVacacionsList"
    /// through the base page's GetSessionValue and SetSessionValue.
    /// </summary>
    public List<VacationReportViewModel> ReportVacacionsList
    {
        get => GetSessionValue<List<VacationReportViewModel>>("ReportVacacionsList");
        set => SetSessionValue("ReportVacacionsList", value);
    }

    protected void Page_Load(object sender, EventArgs e)     
    {
        // If ValidateUserAccess refuses the vacation report function, the method returns before
        // any label text, audit or setup runs.
        if (!ValidateUserAccess(Oids.idFunctionstimetrackPortalReportsVacations))
        {
            return;
        }

        // Label texts are set on every request, postbacks and callbacks included, while the audit
        // entry and InitData run only on the first request.
        loadLanguageResources();
        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("ReportVacation", "");
            InitData();
        }
    }

    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(Resources.Localization.Resx.AbsencesVacations, Resources.Localization.Resx.ReportVacation);
        SetActiveMenuItems("ParentAbsencesVacations", "ReportVacation");
        PageHeaderLabel.Text = Resources.Localization.Resx.ReportVacation;
        ASPxLabel1.Text = Resources.Localization.Resx.Employees + ":";
        ASPxLabelYear.Text = Resources.Localization.Resx.Year + ":";
        ASPxButtonReport.Text = Resources.Localization.Resx.SeeReport;
        ASPxCheckBoxShowPeriodTotal.Text = Resources.Localization.Resx.PresentTotalPeriods;
        ASPxCheckBoxShowPeriodTotal.ToolTip = Resources.Localization.Resx.WithThisActiveOptionTheDaysArePresentedAsFollowsRatherThan;
		ASPxCheckBoxGroupConsecutivePeriods.Text = Resources.Localization.Resx.GroupConsecutivePeriods;
        ASPxCheckBoxGroupConsecutivePeriods.ToolTip = Resources.Localization.Resx.WithThisActiveOptionConsecutivePeriodsInWhichTheyHaveClearancesInTheMiddleAreGroupedInASinglePeriod;
    }

    private void InitData()
    {
        // A data-only role cannot pick other employees, so the tree, its dropdown and its label
        // are hidden; Button1_Click then uses the user's own EmployeeReportList instead of the
        // tree.
        if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
        {
            SelectionTree.TreeDeps.Enabled = false;
            SelectionTree.TreeDeps.Visible = false;
            SelectionTree.DdNodes.Visible = false;
            ASPxLabel1.Visible = false;
        }

        // The year list is built from YearDto.GetData with bounds 2010 and 2050, and the current
        // year is preselected; Button1_Click reads it back.
        ASPxComboBoxYear.DataSource = YearDto.GetData(2010, 2050);
        ASPxComboBoxYear.DataBind();
        ASPxComboBoxYear.Value = DateTime.Now.Year;
    }

    protected void Button1_Click(object sender, EventArgs e)
    {
        // The current year is passed as GetInt's second argument, the same year InitData
        // preselects in the combo.
        int Year = SharedUtils.GetInt(ASPxComboBoxYear.Value, DateTime.Now.Year);

        // The employee source follows the same role test as InitData: the user's
        // EmployeeReportList for a data-only role, otherwise the nodes chosen in SelectionTree.
        ReportVacacionsList = ReportsManager.Absence.GetVacationReport(TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool ? this.EmployeeDetails.EmployeeReportList : SelectionTree.GetSelectedNodesReport(), Year, ASPxCheckBoxShowPeriodTotal.Checked, ASPxCheckBoxGroupConsecutivePeriods.Checked);

        // A null or empty result hides the viewer so an older report is not left on screen, then
        // shows an info alert.
        if (ReportVacacionsList == null || ReportVacacionsList.Count == 0)
        {
            ASPxWebDocumentViewer1.Visible = false;
            ShowAlertBox(Resources.Localization.Resx.ThereArentDataToGenerateTheReport, "Info");
            return;
        }

        // Report choice goes in this order: the group-by-department checkbox first, then the
        // ShowEmployeesDepartmentInAllReports parameter, then the plain employee report.
        if (ASPxCheckBoxGroupByDepartment.Checked)
        {
            EmployeesVacacionsDepartmentXtraReport xtraReport = new EmployeesVacacionsDepartmentXtraReport(TimeTrackLogic.Logic);
            xtraReport.AddData(ReportVacacionsList, Year, TimeTrackLogic.Logic.EmployeeDetails.User.Username, Resources.Localization.Resx.Vacations, TimeTrackLogic.BrandConfig);
            ASPxWebDocumentViewer1.Visible = true;
            var report = new CachedReportSourceWeb(xtraReport);
            ASPxWebDocumentViewer1.OpenReport(report);
            return;
        }

        if (TimeTrackLogic.Logic.Parameters.ParametersDto.ShowEmployeesDepartmentInAllReports)
        {
            EmployeesVacacionsWithDepartmentXtraReport xtraReport = new EmployeesVacacionsWithDepartmentXtraReport(TimeTrackLogic.Logic);
            xtraReport.AddData(ReportVacacionsList, Year, TimeTrackLogic.Logic.EmployeeDetails.User.Username, Resources.Localization.Resx.Vacations, TimeTrackLogic.BrandConfig);
			ASPxWebDocumentViewer1.Visible = true;
            var report = new CachedReportSourceWeb(xtraReport);
            ASPxWebDocumentViewer1.OpenReport(report);
            return;
		}

        // This is the default report, used when the checkbox is off and the parameter is false.
        EmployeesVacacionsXtraReport xtraReport2 = new EmployeesVacacionsXtraReport(TimeTrackLogic.Logic);
        xtraReport2.AddData(ReportVacacionsList, Year, TimeTrackLogic.Logic.EmployeeDetails.User.Username, Resources.Localization.Resx.Vacations, TimeTrackLogic.BrandConfig);
        ASPxWebDocumentViewer1.Visible = true;
        var report2 = new CachedReportSourceWeb(xtraReport2);
        ASPxWebDocumentViewer1.OpenReport(report2);
    }
}
