/*
 * Builds an employee registration report for chosen employees and shows it in a DevExpress web
 * document viewer. Page_Load checks access and localizes labels on every request. Only the first
 * non-callback load writes a view audit and runs InitData. InitData only hides the employee tree
 * and its label for OnlyIsDataBool roles, because this page has no date filter. The button handler
 * reads records from Database for either the user's IdEmployeeList or the tree selection and
 * stores them in session. It then opens an EmplRegisterXtraReport, or shows an info alert when
 * none are found.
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

public partial class ReportRegisterEmployees : BasePageExtended
{
    #region Page variables
    /// <summary>
    /// Set by the button handler through the session helpers under the property name.
    /// </summary>
    public List<RegisterEmployeesReportViewModel> ReportRegisterEmployeesList { get => GetSessionValue<List<RegisterEmployeesReportViewModel>>(nameof(ReportRegisterEmployeesList)); set => SetSessionValue(nameof(ReportRegisterEmployeesList), value); }
    #endregion

    #region Page Load Event 

    private void Page_Load(object sender, EventArgs e)
    {
        if (!ValidateUserAccess(Oids.idFunctionstimetrackPortalReportsMoviments))
            return;

        loadLanguageResources();

        if ((!IsCallback) && (!IsPostBack))
        {
            AddViewPageAudit("EmployeeRegistration", "");
            InitData();
        }
    }
    #endregion

    #region Private Methods
    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(utils.Resources.Localization.Resx.Employees, utils.Resources.Localization.Resx.EmployeeRegistration);
        SetActiveMenuItems("ParentEmployees", "EmployeeRegistration");

        PageHeaderLabel.Text = utils.Resources.Localization.Resx.EmployeeRegistration;
        ASPxLabel1.Text = utils.Resources.Localization.Resx.Employees + ":";
        ASPxButtonReport.Text = utils.Resources.Localization.Resx.GenerateReport;
    }

    private void InitData()
    {
        if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
        {
            SelectionTree.TreeDeps.Enabled = false;
            SelectionTree.TreeDeps.Visible = false;
            SelectionTree.DdNodes.Visible = false;
            ASPxLabel1.Visible = false;
        }
    }
    #endregion

    #region Buttons Actions

    protected void ButtonGenerateReport_Click(object sender, EventArgs e)
    {
        // No date or period is sent, so the rows depend only on which employee ids are passed.
        ReportRegisterEmployeesList = Database.GetRegisterEmployeesReport((TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool ? EmployeeDetails.IdEmployeeList : SelectionTree.GetSelectedEmployees()));

        if (ReportRegisterEmployeesList == null || ReportRegisterEmployeesList.Count == 0)
        {
            // Hiding the viewer clears any report that an earlier click left showing.
            ASPxWebDocumentViewer1.Visible = false;
            ShowAlertBox(timetrackres.ThereArentDataToGenerateTheReport, "Info");
            return;
        }


        EmplRegisterXtraReport x = new EmplRegisterXtraReport(Logic);

        // Only the rows and BrandConfig are given to the report, with no company name or date.
        x.AddData(ReportRegisterEmployeesList, BrandConfig);

        ASPxWebDocumentViewer1.Visible = true;
        CachedReportSourceWeb source = new CachedReportSourceWeb(x);
        ASPxWebDocumentViewer1.OpenReport(source);
    }

    #endregion
}
