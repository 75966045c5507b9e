/*
 * Shows accumulated package hours by month for the employees chosen in the selection tree, or only
 * for the signed-in employee when their role limits them to their own data. Page_Load checks
 * access, fills the labels and, on the first request, sets both dates to now. The button click
 * widens the picked dates to whole months, loads result through
 * DbMethods.GetAllHoursPackageFiltrerByAllEmployeesMonth, and GenerateReport then shows it in the
 * web document viewer.
 */
using System;
using time.track;
using time.track.logic;
using time.track.resources.Resources.Localization;
using time.track.utils;
using Resources = time.track.resources.Resources;
using Shared = time.track.utils.Shared;

public class EmployeeAccumulatedPackageHours : BasePageExtended
{
    protected System.Web.UI.UpdatePanel UpdatePanel1;
    protected DevExpress.Web.ASPxImage PageHeaderImage;
    protected DevExpress.Web.ASPxLabel PageHeaderLabel;
    protected DevExpress.Web.ASPxButton ASPxButtonReport;
    protected DevExpress.Web.ASPxLabel ASPxLabel1;
    protected SelectionTree SelectionTree;
    protected DevExpress.Web.ASPxLabel ASPxLabelStartDate;
    protected DevExpress.Web.ASPxDateEdit ASPxDateEditStartDate;
    protected DevExpress.Web.ASPxLabel ASPxLabelEndDate;
    protected DevExpress.Web.ASPxDateEdit ASPxDateEditEndDate;
    protected DevExpress.XtraReports.Web.ASPxWebDocumentViewer ASPxWebDocumentViewer1;

    #region Init logic
    /// <summary>
    /// Both dates start at the current date, so a first click covers the current month alone.
    /// </summary>
    private void Page_Load(object sender, EventArgs e)
    {
        if (!ValidateUserAccess(Oids.idFunctionstimetrackPortalReportEmployeeAccumulatedPackageHours)) return;
        loadLanguageResources();
        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("AccumulatedPackageHours");
            ASPxDateEditStartDate.Date = DateTime.Now;
            ASPxDateEditEndDate.Date = DateTime.Now;
            InitData();
        }
    }

    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(Resources.Localization.Resx.Time, Resources.Localization.Resx.AccumulatedPackageHours);
        SetActiveMenuItems("ParentTime", "AccumulatedPackageHours");
        PageHeaderLabel.Text = Resources.Localization.Resx.AccumulatedPackageHours;
        ASPxLabel1.Text = Resources.Localization.Resx.Employees + ":";
        ASPxLabelStartDate.Text = Resources.Localization.Resx.StartDate + ":";
        ASPxLabelEndDate.Text = Resources.Localization.Resx.EndDate + ":";
        ASPxButtonReport.Text = Resources.Localization.Resx.GenerateReport;
    }
    /// <summary>
    /// Users limited to their own data get no tree, and the click handler then uses their own id.
    /// </summary>
    private void InitData()
    {

        if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
        {
            this.SelectionTree.TreeDeps.Enabled = false;
            this.SelectionTree.TreeDeps.Visible = false;
            this.SelectionTree.DdNodes.Visible = false;
            ASPxLabel1.Visible = false;
        }
    }

    /// <summary>
    /// Hides the viewer and alerts when result is null or empty. Otherwise it opens the report with
    /// a period label made of the two months in MM-yyyy format, joined by " -&gt; ".
    /// </summary>
    private void GenerateReport()
    {
        if (result == null || result.Rows.Count == 0)
        {
            ASPxWebDocumentViewer1.Visible = false;
            ShowAlertBox(Resources.Localization.Resx.ThereArentDataToGenerateTheReport, "Info");
            return;
        }

        XtraReportAccumulatedPackageHours rep = new XtraReportAccumulatedPackageHours(TimeTrackLogic.Logic);
        rep.addData(result, ASPxDateEditStartDate.Date.ToString("MM-yyyy") + " -> " + ASPxDateEditEndDate.Date.ToString("MM-yyyy"), TimeTrackLogic.Logic.Parameters.ParametersDto.CompanyName, "", TimeTrackLogic.BrandConfig);
        ASPxWebDocumentViewer1.Visible = true;
        DevExpress.XtraReports.Web.CachedReportSourceWeb reportSourceWeb =
                new DevExpress.XtraReports.Web.CachedReportSourceWeb(rep);

        ASPxWebDocumentViewer1.OpenReport(reportSourceWeb);

    }
    #endregion
    #region Controls events
    /// <summary>
    /// The picked days are ignored and only the months count. A start on the 15th becomes the 1st
    /// at midnight, and an end on the 10th of a 31-day month becomes the 31st at 23:59:59.
    /// </summary>
    protected void ButtonGenerateReport_Click(object sender, EventArgs e)
    {
        try
        {
            // Get month's first day (set day to 1)
            DateTime startDate = new DateTime(ASPxDateEditStartDate.Date.Year, ASPxDateEditStartDate.Date.Month, 1);

            // Get next month's first day minus 1 second (end of current month)
            DateTime endDate = new DateTime(ASPxDateEditEndDate.Date.Year, ASPxDateEditEndDate.Date.Month, 1)
                .AddMonths(1) // move to next month
                .AddSeconds(-1); // last second of the current month

            if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
            {
                // The single id goes in single quotes as a list string. The other branch passes
                // the string from GetSelectedIdEmployeesList unchanged.
                result = TimeTrackLogic.Logic.DbMethods.GetAllHoursPackageFiltrerByAllEmployeesMonth(string.Format("'{0}'", TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString()),
                startDate,
                endDate);
            }
            else
            {

                string employees = SelectionTree.GetSelectedIdEmployeesList();
                // An empty list string means nothing is selected. The handler returns before
                // querying, and result keeps its earlier value.
                if (employees=="")
                {
                    ShowAlertBox(Resources.Localization.Resx.YouMustSelectAtLeastOneEmployee, "Warning");
                    return;
                }

                result = TimeTrackLogic.Logic.DbMethods.GetAllHoursPackageFiltrerByAllEmployeesMonth(
                    employees,
                    startDate,
                    endDate);
            }



            GenerateReport();

        }
        catch (Exception ex)
        {

            // Errors are logged with an empty message and no alert is shown.
            Shared.Log.Error("", ex);
        }
    }

    #endregion
}
