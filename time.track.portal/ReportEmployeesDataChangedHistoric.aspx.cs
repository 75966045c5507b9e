/*
 * Shows the history of changed employee data in a DevExpress grid instead of a report viewer. The
 * first non-callback load writes a view audit and calls GetTable, which fetches every row with no
 * filter, stores the rows in session and binds the grid. Every later postback or callback rebinds
 * the grid from that session list, so grid actions work on the same rows. Access is checked with
 * ValidateUserAccess and no function id.
 */
using DevExpress.Web;
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using time.track.logic;
using time.track.utils;
using time.track.utils.ReportViewModel;
using utils = time.track.resources;
using timetrackres = time.track.resources.Resources.Localization.Resx;

public partial class ReportEmployeesDataChangedHistoric : BasePageExtended
{
    #region Page variables
    public List<EmployeesDataChangedHistoricReportViewModel> ReportEmployeesDataChangedHistoricList { get => GetSessionValue<List<EmployeesDataChangedHistoricReportViewModel>>(nameof(ReportEmployeesDataChangedHistoricList)); set => SetSessionValue(nameof(ReportEmployeesDataChangedHistoricList), value); }
    #endregion

    #region Page Load Event 

    private void Page_Load(object sender, EventArgs e)
    {
        if (!ValidateUserAccess())
            return;

        loadLanguageResources();

        if ((!IsCallback) && (!IsPostBack))
        {
            AddViewPageAudit("ChangeHistory", "");
            GetTable();
        }
        else
        {
            // An ASP.NET control does not keep its DataSource between requests, so the grid is
            // rebound from session on each postback or callback.
            BindGridView();
        }
    }
    #endregion

    #region Public Methods
    public void BindGridView()
    {
        // The grid is bound to whatever the session holds, which may be null if GetTable found no
        // rows.
        ASPxGridView1.DataSource = ReportEmployeesDataChangedHistoricList;
        ASPxGridView1.DataBind();

    }
    #endregion

    #region Private Methods
    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(utils.Resources.Localization.Resx.Employees, utils.Resources.Localization.Resx.ChangeHistory);
        SetActiveMenuItems("ParentEmployees", "EmployeesDataChangedHistoric");
        ConfigureGridResources(ASPxGridView1);

        PageHeaderLabel.Text = utils.Resources.Localization.Resx.ChangeHistory;
    }

    #endregion

    public void GetTable()
    {
        // The query takes no arguments, so the rows do not depend on any selection made on this
        // page.
        ReportEmployeesDataChangedHistoricList = ReportsManager.Employee.GetEmployeesDataChangedHistoricReport();


        // When there is no data, the grid stays unbound on the first load and only an info alert
        // appears.
        if (ReportEmployeesDataChangedHistoricList == null || ReportEmployeesDataChangedHistoricList.Count == 0)
        {
            ShowAlertBox(timetrackres.ThereArentDataToGenerateTheReport, "Info");
            return;
        }
        this.BindGridView();
    }

}
