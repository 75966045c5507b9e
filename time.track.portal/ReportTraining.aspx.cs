/*
 * Builds a report of training accumulated over one year for chosen employees and shows it in a
 * DevExpress web document viewer. Page_Load checks access and localizes labels on every request.
 * Only the first non-callback load writes a view audit and runs InitData. InitData hides the
 * employee tree for OnlyIsDataBool roles and sets the date editor to today. The button handler
 * passes only the year of the chosen date to the query and stores the rows in session. It then
 * opens an XtraReportTraining, or shows an info alert when there are none.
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

public partial class ReportTraining : BasePageExtended
{
    #region Page variables
    /// <summary>
    /// Read and written through the session helpers under the property name.
    /// </summary>
    public List<TrainingReportViewModel> ReportTrainingList { get => GetSessionValue<List<TrainingReportViewModel>>(nameof(ReportTrainingList)); set => SetSessionValue(nameof(ReportTrainingList), value); }
    #endregion

    #region Page Load Event 

    private void Page_Load(object sender, EventArgs e)
    {
        if (!ValidateUserAccess(Oids.idFunctionstimetrackPortalReportsMoviments))
            return;

        loadLanguageResources();

        if ((!IsCallback) && (!IsPostBack))
        {
            AddViewPageAudit("AccumulatedTraining", "");
            InitData();
        }
    }
    #endregion

    #region Private Methods
    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(utils.Resources.Localization.Resx.Employees, utils.Resources.Localization.Resx.AccumulatedTraining);
        SetActiveMenuItems("ParentEmployees", "AccumulatedTraining");

        PageHeaderLabel.Text = utils.Resources.Localization.Resx.AccumulatedTraining;
        ASPxLabel1.Text = utils.Resources.Localization.Resx.Employees + ":";
        // The editor is labelled Year but holds a full date, and the handler uses only its year.
        ASPxLabel3.Text = utils.Resources.Localization.Resx.Year + ":";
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

        // Only Date.Year reaches the query, so any two dates in the same year give the same rows.
        // For example, picking the first or the last day of a year selects that whole year.
        ReportTrainingList = Database.GetTrainingAccumulatedByYear((TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool ? EmployeeDetails.IdEmployeeList : SelectionTree.GetSelectedEmployees()), ASPxDateEdit1.Date.Year);

        if (ReportTrainingList == null || ReportTrainingList.Count == 0)
        {
            ASPxWebDocumentViewer1.Visible = false;
            ShowAlertBox(timetrackres.ThereArentDataToGenerateTheReport, "Info");
            return;
        }

        XtraReportTraining x = new XtraReportTraining(Logic);

        // The report still gets the full chosen date with its time removed. The company name here
        // is read through TimeTrackLogic.Logic.Parameters, not the page's Logic property.
        x.AddData(ReportTrainingList, ASPxDateEdit1.Date.Date, TimeTrackLogic.Logic.Parameters.ParametersDto.CompanyName, "", BrandConfig);

        ASPxWebDocumentViewer1.Visible = true;
        CachedReportSourceWeb source = new CachedReportSourceWeb(x);
        ASPxWebDocumentViewer1.OpenReport(source);
    }

    #endregion
}
