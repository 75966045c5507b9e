/*
 * Shows a custom export report of employees in a grid. The report list is kept in session:
 * ASPxButtonConsult_Click fetches it for the chosen employees and binds it. Every postback or
 * callback then rebinds the grid from that session copy, so the grid keeps its data between
 * requests. Users whose role has OnlyIsDataBool set cannot pick employees; the selection tree is
 * hidden and the id list from EmployeeDetails is used instead.
 */
using DevExpress.Web;
using System;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.WebControls;
using time.track.logic;
using time.track.resources.Resources.Localization;
using time.track.utils;
using time.track.utils.ReportViewModel;

public partial class ReportEmployeesCustomExport : BasePageExtended
{
    /// <summary>
    /// Backed by session state under a fixed key, and shared by Page_Load and the consult handler.
    /// </summary>
    public List<EmployeesCustomExportReportViewModel> ReportEmployeesCustomExportList
    {
        get { return GetSessionValue<List<EmployeesCustomExportReportViewModel>>("ReportEmployeesCustomExportList"); }
        set { SetSessionValue("ReportEmployeesCustomExportList", value); }
    }

    #region LOAD

    private void Page_Load(object sender, EventArgs e)
    {
        if (!ValidateUserAccess())
            return;

        loadLanguageResources();

        // Nothing is bound on the first load; afterwards the grid is rebound from session on each
        // postback and callback.
        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("CustomExport", "");

            if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
            {
                SelectionTree.DdNodes.Visible = false;
                ASPxLabelDepartamento.Visible = false;
            }
        }
        else
        {
            BindGridView();
        }
    }

    public void BindGridView()
    {
        ASPxGridView1.DataSource = ReportEmployeesCustomExportList;
        ASPxGridView1.DataBind();
    }

    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(Resx.Employees, Resx.CustomExport);
        SetActiveMenuItems("ParentEmployees", "CustomExport");

        ConfigureGridResources(ASPxGridView1);

        PageHeaderLabel.Text = Resx.CustomExport;
        ASPxLabelDepartamento.Text = Resx.Employees + ":";

        ASPxButton2.Text = Resx.Consult;
    }

    #endregion

    #region SAVE

    protected void ASPxButtonConsult_Click(object sender, EventArgs e)
    {
        List<Guid> lstGuids = new List<Guid>();

        if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
            lstGuids = EmployeeDetails.IdEmployeeList;
        else
            lstGuids = SelectionTree.GetSelectedEmployees();

        ReportEmployeesCustomExportList = ReportsManager.Employee.GetEmployeesCustomExportReport(lstGuids);

        // On an empty result the handler returns before rebinding, but the new list is already
        // stored in session, so the next postback binds it.
        if (ReportEmployeesCustomExportList == null || ReportEmployeesCustomExportList.Count == 0)
        {
            ShowAlertBox(Resx.ThereArentDataToGenerateTheReport);
            return;
        }

        BindGridView();
    }

    #endregion
}
