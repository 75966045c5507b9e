/*
 * Builds a professional-category report for a set of employees at a chosen date and shows it in a
 * DevExpress web document viewer. Page_Load checks access and sets localized labels on every
 * request. Only the first non-callback load writes a view audit and runs InitData. InitData hides
 * the department tree for roles with OnlyIsDataBool set and sets the date to today. The button
 * handler picks its employee source by the same flag and stores the result in session. It then
 * either shows an info alert or binds an XtraReportCareerFunction to the viewer.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using time.track;
using time.track.logic;
using time.track.utils;
using time.track.utils.ReportViewModel;
using DevExpress.XtraReports.UI;
using DevExpress.XtraReports.Web;
using utils = time.track.resources;
using timetrackres = time.track.resources.Resources.Localization.Resx;

public partial class ReportCareerFunction : BasePageExtended
{
    #region Page variables
    /// <summary>
    /// Kept through the session helpers under the property name, so a later request reads the list
    /// from the last generated report.
    /// </summary>
    public List<CareerFunctionReportViewModel> ReportCareerFunctionList { get => GetSessionValue<List<CareerFunctionReportViewModel>>(nameof(ReportCareerFunctionList)); set => SetSessionValue(nameof(ReportCareerFunctionList), value); }
    #endregion

    #region Page Load Event 

    private void Page_Load(object sender, EventArgs e)
    {
        if (!ValidateUserAccess(Oids.idFunctionstimetrackPortalReportsMoviments))
            return;
        loadLanguageResources();

        if ((!IsCallback) && (!IsPostBack))
        {
            AddViewPageAudit("ProfessionalCategory", "");
            InitData();
        }
    }
    #endregion

    #region Private Methods
    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(utils.Resources.Localization.Resx.Employees, utils.Resources.Localization.Resx.ProfessionalCategory);
        SetActiveMenuItems("ParentEmployees", "ProfessionalCategory");

        PageHeaderLabel.Text = utils.Resources.Localization.Resx.ProfessionalCategory;
        ASPxLabel1.Text = utils.Resources.Localization.Resx.Employees + ":";
        ASPxLabel3.Text = utils.Resources.Localization.Resx.Date + ":";
        ASPxButtonReport.Text = utils.Resources.Localization.Resx.GenerateReport;
    }

    private void InitData()
    {
        // For these roles the tree is hidden and disabled, because the button handler ignores the
        // tree and uses the user's own employee list instead.
        if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
        {
            SelectionTree.TreeDeps.Enabled = false;
            SelectionTree.TreeDeps.Visible = false;
            SelectionTree.DdNodes.Visible = false;
            ASPxLabel1.Visible = false;
        }

        ASPxDateEdit1.Date = DateTime.Now;
    }
    #endregion

    #region Buttons Actions

    protected void ButtonGenerateReport_Click(object sender, EventArgs e)
    {

        // The role flag is read again here rather than taken from the tree's state: OnlyIsDataBool
        // uses EmployeeDetails.EmployeeReportList, and any other role uses
        // SelectionTree.GetSelectedNodesReport().
        ReportCareerFunctionList = ReportsManager.Employee.GetCareerFunctionReport((TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool ? EmployeeDetails.EmployeeReportList : SelectionTree.GetSelectedNodesReport()), ASPxDateEdit1.Date);

        if (ReportCareerFunctionList == null || ReportCareerFunctionList.Count == 0)
        {
            // A null or empty result hides the viewer, so a report from an earlier click is not
            // left visible.
            ASPxWebDocumentViewer1.Visible = false;
            ShowAlertBox(timetrackres.ThereArentDataToGenerateTheReport, "Info");
            return;
        }

        XtraReportCareerFunction x = new XtraReportCareerFunction(Logic);

        // Unlike the birthdays page, no company name is passed; the report gets the rows, the date
        // without its time, an empty string and BrandConfig.
        x.AddData(ReportCareerFunctionList, ASPxDateEdit1.Date.Date, "", BrandConfig);

        ASPxWebDocumentViewer1.Visible = true;
        CachedReportSourceWeb source = new CachedReportSourceWeb(x);
        ASPxWebDocumentViewer1.OpenReport(source);
    }

    #endregion
}
