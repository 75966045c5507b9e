/*
 * Builds the individual-details report for employees. Users whose role has OnlyIsDataBool set get
 * the selection tree hidden and a report on their own record only. Everyone else gets the
 * employees selected in the tree, matched against the employee list held in the employee details.
 * The chosen records are kept in session, passed to XtraReportAccessEmployeesDetail and shown in
 * the web document viewer. Access is gated by a function id, and the first request records a
 * page-view audit.
 */
using DataLayer;
using TimeLogic;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using time.track;
using time.track.logic;
using time.track.logic.Dtos;
using time.track.resources.Resources.Localization;

public partial class ReportAccessEmployeeDetails : BasePageExtended
{
    #region Controls

    protected global::System.Web.UI.UpdatePanel UpdatePanel1;
    protected global::DevExpress.Web.ASPxImage PageHeaderImage;
    protected global::DevExpress.Web.ASPxLabel PageHeaderLabel;
    protected global::DevExpress.Web.ASPxButton ASPxButtonReport;
    protected global::DevExpress.Web.ASPxLabel ASPxLabelEmployee;
    protected global::SelectionTree SelectionTree;
    protected global::DevExpress.XtraReports.Web.ASPxWebDocumentViewer ASPxWebDocumentViewer1;

    #endregion

    /// <summary>
    /// This session-backed list is rebuilt from scratch on every button click.
    /// </summary>
    public List<EmployeeAggregateDto> ReportAccessEmployeeDetailsList
    {
        get { return GetSessionValue<List<EmployeeAggregateDto>>("ReportAccessEmployeeDetailsList"); }
        set { SetSessionValue("ReportAccessEmployeeDetailsList", value); }
    }


    private void Page_Load(object sender, EventArgs e)
    {
        if (!ValidateUserAccess(Oids.idFunctionsPortalAccessReportsEmployeesDetails)) return;

        loadLanguageResources();

        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("IndividualDetails", "");
            InitData();
        }
    }

    private void loadLanguageResources()
    {
        PageHeaderLabel.Text = Resx.IndividualDetails;

        UpdateBreadcrumbText(Resx.Reports, PageHeaderLabel.Text);
        SetActiveMenuItems("ParentReports", "ReportAccessEmployeeDetails");

        ASPxLabelEmployee.Text = Resx.Employees + ":";

        ASPxButtonReport.Text = Resx.SeeReport;
    }

    private void InitData()
    {
        // For data-only users, the tree, its drop-down and the employee label are hidden, since
        // the selection is fixed to their own record.
        if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
        {
            SelectionTree.TreeDeps.Enabled = false;
            SelectionTree.TreeDeps.Visible = false;
            SelectionTree.DdNodes.Visible = false;
            ASPxLabelEmployee.Visible = false;
        }

    }

    protected void ButtonGenerateReport_Click(object sender, EventArgs e)
    {
        try
        {
            ReportAccessEmployeeDetailsList = new List<EmployeeAggregateDto>();

            //Insere apenas os funcionarios selecionado
            if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
            {
                // The logged-in employee's entry is looked up by id in the employee list.
                ReportAccessEmployeeDetailsList.Add(TimeTrackLogic.Logic.EmployeeDetails.EmployeeList.FirstOrDefault(x => x.IdEmployees == TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees));
             }
            else
            {
                foreach (Guid id in SelectionTree.GetSelectedEmployees())
                {
                    // Selected ids that are not in the employee list are skipped, so only known
                    // employees reach the report.
                    EmployeeAggregateDto emp = TimeTrackLogic.Logic.EmployeeDetails.EmployeeList.FirstOrDefault(x => x.IdEmployees == id);

                    if (emp != null)
                    {
                        ReportAccessEmployeeDetailsList.Add(emp);
                    }
                }
            }

            // An empty list means nothing matched, and the user is asked to select at least one
            // employee.
            if (ReportAccessEmployeeDetailsList.Count == 0)
            {
                ShowAlertBox(Resx.YouMustSelectAtLeastOneEmployee, "Warning");
                return;
            }

            XtraReportAccessEmployeesDetail Report = new XtraReportAccessEmployeesDetail(TimeTrackLogic.Logic);
            // The report gets an empty dictionary and an empty ArrayList for its other two
            // arguments, plus the brand configuration.
            Report.addData(ReportAccessEmployeeDetailsList, new Dictionary<string, bool>(), new System.Collections.ArrayList(), TimeTrackLogic.BrandConfig);
            ASPxWebDocumentViewer1.Visible = true;

            DevExpress.XtraReports.Web.CachedReportSourceWeb newCachedReportSource = new DevExpress.XtraReports.Web.CachedReportSourceWeb(Report);
            ASPxWebDocumentViewer1.OpenReport(newCachedReportSource);
        }
        catch (Exception ex)
        {
            // Errors are logged only; the viewer stays as it was.
            Shared.Log.Error("", ex);
        }
    }

}
