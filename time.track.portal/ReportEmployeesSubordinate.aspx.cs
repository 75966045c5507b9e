/*
 * Shows a grid of the subordinate report for the chosen employees and keeps the result list in
 * session between requests. Consult fetches the list, and later postbacks and callbacks rebind the
 * grid from session. Users whose role is data-only do not get the selection tree and are queried
 * with their own employee id list instead.
 */
using DevExpress.Web;
using time.track.logic;
using time.track.resources.Resources.Localization;
using time.track.utils;
using time.track.utils.ReportViewModel;
using System;
using System.Collections.Generic;

public partial class ReportEmployeesSubordinate : BasePageExtended
{
    /// <summary>
    /// The list is stored in session under a fixed key, so it outlives postbacks, and a new Consult
    /// replaces it.
    /// </summary>
    public List<EmployeesSubordinateReportViewModel> ReportEmployeesSubordinateList { get => GetSessionValue<List<EmployeesSubordinateReportViewModel>>("ReportEmployeesSubordinateList"); set => SetSessionValue("ReportEmployeesSubordinateList", value); }

    private void Page_Load(object sender, EventArgs e)
    {
        if (!ValidateUserAccess())
            return;

        loadLanguageResources();

        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("Subordinate", "");

            // Data-only roles cannot pick employees, so the tree and its label are hidden.
            if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
            {
                SelectionTree.DdNodes.Visible = false;
                ASPxLabelDepartamento.Visible = false;
            }
        }
        else
        {
            // Rebinding from session keeps the grid filled during its own callbacks, such as
            // paging.
            BindGridView();
        }
    }

    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(Resx.Employees, Resx.Subordinate);

        SetActiveMenuItems("ParentEmployees", "Subordinate");

        ConfigureGridResources(ASPxGridView1);

        PageHeaderLabel.Text = Resx.Subordinate;
        ASPxLabelDepartamento.Text = Resx.Employees + ":";
        ASPxButton2.Text = Resx.Consult;
    }

    public void BindGridView()
    {
        ASPxGridView1.DataSource = ReportEmployeesSubordinateList;
        ASPxGridView1.DataBind();
    }

    protected void ASPxButtonConsult_Click(object sender, EventArgs e)
    {
        this.ReportEmployeesSubordinateList = Database.GetEmployeesSubordinateReportViewModelList(TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool ? EmployeeDetails.IdEmployeeList : SelectionTree.GetSelectedEmployees());
        // A null or empty result is still saved to session before the alert, so later postbacks
        // bind an empty grid.
        if (ReportEmployeesSubordinateList == null || ReportEmployeesSubordinateList.Count == 0)
        {
            ShowAlertBox(Resx.ThereArentDataToGenerateTheReport, "Info");
            return;
        }

        BindGridView();
    }

}
