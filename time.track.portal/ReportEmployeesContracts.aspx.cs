/*
 * Builds an employee contracts report for the period from now up to a chosen end date and shows it
 * in a DevExpress web document viewer. Page_Load checks access and localizes labels on every
 * request. Only the first non-callback load adds a view audit and calls InitData. InitData hides
 * the employee tree for OnlyIsDataBool roles and sets the end date to today. The button handler
 * rejects end dates before the current moment and queries contracts for the chosen employees,
 * keeping them in session. It then opens an EmployeeContractsXtraReport, or shows an alert when
 * nothing is found.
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

public partial class ReportEmployeesContracts : BasePageExtended
{
    #region Page variables
    public List<EmployeesContractsReportViewModel> ReportEmployeesContractsList { get => GetSessionValue<List<EmployeesContractsReportViewModel>>(nameof(ReportEmployeesContractsList)); set => SetSessionValue(nameof(ReportEmployeesContractsList), value); }
    #endregion

    #region Page Load Event 

    private void Page_Load(object sender, EventArgs e)
    {
        if (!ValidateUserAccess(Oids.idFunctionstimetrackPortalReportsMoviments))
            return;

        loadLanguageResources();

        if ((!IsCallback) && (!IsPostBack))
        {
            AddViewPageAudit("Contracts", "");
            InitData();
        }
    }
    #endregion

    #region Private Methods
    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(utils.Resources.Localization.Resx.Employees, utils.Resources.Localization.Resx.Contracts);
        SetActiveMenuItems("ParentEmployees", "Contracts");

        PageHeaderLabel.Text = utils.Resources.Localization.Resx.Contracts;
        ASPxLabel1.Text = utils.Resources.Localization.Resx.Employees + ":";
        ASPxLabel3.Text = utils.Resources.Localization.Resx.EndDate + ":";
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

        ASPxDateEdit1.Date = DateTime.Now;
    }
    #endregion

    #region Buttons Actions

    protected void ButtonGenerateReport_Click(object sender, EventArgs e)
    {
        // DateTime.Now carries the current time of day, so the end date is compared with this
        // exact moment. Any earlier value gets a warning and returns before any query or viewer
        // change.
        if (ASPxDateEdit1.Date < DateTime.Now)
        {
            ShowAlertBox(timetrackres.TheEndDateOfTheTimePeriodMustBeGreaterThanTheCurrentDate, "Warning");
            return;
        }

        // OnlyIsDataBool roles query only EmployeeDetails.IdEmployeeList. Other roles use the
        // employees ticked in SelectionTree, together with the end date.
        ReportEmployeesContractsList = Database.GetEmployeesContractsReportViewModelList(TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool ? EmployeeDetails.IdEmployeeList : SelectionTree.GetSelectedEmployees(), ASPxDateEdit1.Date);

        if (ReportEmployeesContractsList == null || ReportEmployeesContractsList.Count == 0)
        {
            ASPxWebDocumentViewer1.Visible = false;
            ShowAlertBox(timetrackres.ThereArentDataToGenerateTheReport, "Info");
            return;
        }


        EmployeeContractsXtraReport x = new EmployeeContractsXtraReport(Logic);

        // The period label is built from three parts: the current date formatted by
        // Utils.DateTimeToStringToShowToUser, the localized To word in lower case, and the end
        // date in the same format. The report receives it as one string.
        var period = Utils.DateTimeToStringToShowToUser(DateTime.Now) + " " + timetrackres.To.ToLower() + " " + Utils.DateTimeToStringToShowToUser(ASPxDateEdit1.Date);

        // The localized Contracts text is passed to the report as a further string argument,
        // alongside the period label and BrandConfig.
        x.AddData(ReportEmployeesContractsList, period, utils.Resources.Localization.Resx.Contracts, BrandConfig);

        ASPxWebDocumentViewer1.Visible = true;
        CachedReportSourceWeb source = new CachedReportSourceWeb(x);
        ASPxWebDocumentViewer1.OpenReport(source);
    }

    #endregion
}
