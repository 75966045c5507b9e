/*
 * Lists employees with their superiors in a DevExpress grid, filtered by the chosen employees and
 * a checkbox. The first non-callback load adds a view audit. For OnlyIsDataBool roles it also
 * hides the department dropdown and its label. Later postbacks and callbacks rebind the grid from
 * the list held in session. The consult button queries the database, stores the result in session
 * and binds it, or shows an info alert when nothing comes back.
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
using static time.track.utils.ReportViewModel.EmployeesOvertimeBalanceReportViewModel;
using utils = time.track.resources;
using timetrackres = time.track.resources.Resources.Localization.Resx;

public partial class ReportEmployeesSuperior : BasePageExtended
{
    #region Page variables
    /// <summary>
    /// Stored through the session helpers under the property name, so the grid can be rebound on
    /// callbacks without querying again.
    /// </summary>
    public List<EmployeesSuperiorReportViewModel> ReportEmployeesSuperiorList { get => GetSessionValue<List<EmployeesSuperiorReportViewModel>>(nameof(ReportEmployeesSuperiorList)); set => SetSessionValue(nameof(ReportEmployeesSuperiorList), value); }
    #endregion

    #region Page Load Event 

    private void Page_Load(object sender, EventArgs e)
    {
        if (!ValidateUserAccess())
            return;

        loadLanguageResources();

        if ((!IsCallback) && (!IsPostBack))
        {
            AddViewPageAudit("Leadership", "");
            // Only DdNodes and the label are hidden here; TreeDeps itself is not changed on this
            // page.
            if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
            {
                SelectionTree.DdNodes.Visible = false;
                ASPxLabelDepartamento.Visible = false;
                
            }
        }
        else
        {
            // The rebind runs before the click handler, so a consult click first binds the
            // previous list and then binds the new list.
            BindGridView();
        }
    }
    #endregion

    #region Private Methods
    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(utils.Resources.Localization.Resx.Employees, utils.Resources.Localization.Resx.Leadership);
        SetActiveMenuItems("ParentEmployees", "Leadership");
        ConfigureGridResources(ASPxGridView1);

        PageHeaderLabel.Text = utils.Resources.Localization.Resx.Leadership;
        ASPxLabelDepartamento.Text = utils.Resources.Localization.Resx.Employees + ":";
        ASPxButton2.Text = utils.Resources.Localization.Resx.Consult;
        ASPxCheckBoxShowEmployeesWithoutSuperior.Text = utils.Resources.Localization.Resx.EmployeesWithoutChef;
    }

    public void BindGridView()
    {
        ASPxGridView1.DataSource = ReportEmployeesSuperiorList;
        ASPxGridView1.DataBind();
    }
    #endregion

    protected void ASPxButtonConsult_Click(object sender, EventArgs e)
    {
        // The checkbox value is negated before it is passed: when it is checked the call gets
        // false, and when it is unchecked it gets true. OnlyIsDataBool roles send IdEmployeeList
        // instead of the tree selection.
        ReportEmployeesSuperiorList = Database.GetEmployeesSuperiorReportViewModelList(TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool? EmployeeDetails.IdEmployeeList : SelectionTree.GetSelectedEmployees(),!ASPxCheckBoxShowEmployeesWithoutSuperior.Checked);

        if (ReportEmployeesSuperiorList == null || ReportEmployeesSuperiorList.Count == 0)
        {
            // An empty result leaves the grid bound to the previous list, which this postback's
            // Page_Load already rebound.
            ShowAlertBox(timetrackres.ThereArentDataToGenerateTheReport, "Info");
            return;
        }
        this.BindGridView();
    }
}
