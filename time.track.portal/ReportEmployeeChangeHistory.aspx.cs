/*
 * Builds an employee change-history report for a set of employees and a date range, and shows it
 * in a web document viewer. The history list is kept in session. The Generate Report button fills
 * it and hands it to the report object, which is wrapped in a cached report source for the viewer.
 * A fresh load records an audit and sets both dates to the current moment, while texts are
 * reapplied on every request.
 */
using DevExpress.Web;
using System;
using System.Collections.Generic;
using time.track.logic;
using time.track.logic.Dtos;
using time.track.resources.Resources.Localization;
using static time.track.utils.Shared;

public class ReportEmployeeChangeHistory : BasePageExtended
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



    public List<EmployeeChangeHistory> EmployeeChangeHistoryList
    {
        get { return GetSessionValue<List<EmployeeChangeHistory>>("EmployeeChangeHistoryList"); }
        set { SetSessionValue("EmployeeChangeHistoryList", value); }
    }

    private void Page_Load(object sender, EventArgs e)
    {

        if (!ValidateUserAccess()) { return; }

        loadLanguageResources();

        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("EmployeeChangeHistory", "");
            InitData();


        }
    }

    void loadLanguageResources()
    {
        this.UpdateBreadcrumbText(Resx.Employees, Resx.EmployeeChangeHistory);
        this.SetActiveMenuItems("ParentEmployees", "EmployeeChangeHistory");
        this.PageHeaderLabel.Text = Resx.EmployeeChangeHistory;

        this.ASPxLabel1.Text = Resx.Employees + ":";
        this.ASPxLabelStartDate.Text = Resx.StartDate + ":";
        this.ASPxLabelEndDate.Text = Resx.EndDate + ":";

        this.ASPxButtonReport.Text = Resx.GenerateReport;

       


    }

    private void InitData()
    {
        // Roles with OnlyIsDataBool set do not see the tree, and the report handler then uses
        // EmployeeDetails.IdEmployeeList instead of the tree selection.
        if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
        {
            SelectionTree.TreeDeps.Enabled = false;
            SelectionTree.TreeDeps.Visible = false;
            SelectionTree.DdNodes.Visible = false;
            this.ASPxLabel1.Visible = false;
        }
        ASPxDateEditStartDate.Date = DateTime.Now;
        ASPxDateEditEndDate.Date = DateTime.Now;

    }

    protected void ButtonGenerateReport_Click(object sender, EventArgs e)
    {
        try
        {
            // The employee ids come from IdEmployeeList for OnlyIsDataBool roles and from the tree
            // otherwise. The start is cut to midnight, and the end goes through GetEndDay.
            EmployeeChangeHistoryList = TimeTrackLogic.Logic.Database.GetEmployeeChangeHistoryDto(TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool ? TimeTrackLogic.Logic.EmployeeDetails.IdEmployeeList : SelectionTree.GetSelectedEmployees(),
              ASPxDateEditStartDate.Date.Date, SharedUtils.GetEndDay(ASPxDateEditEndDate.Date));

            // An empty result hides the viewer so a previous report is not left on screen, and no
            // report object is built.
            if(EmployeeChangeHistoryList.Count == 0)
            {
                this.ASPxWebDocumentViewer1.Visible = false;
                ShowAlertBox(Resx.ThereArentDataToGenerateTheReport, "Info");
                return;
            }

            time.track.XtraReportEmployeeChangeHistory report = new time.track.XtraReportEmployeeChangeHistory(TimeTrackLogic.Logic);

            // The period label is the start, then the localized To word in lowercase, then the
            // end, with each date formatted for display by the shared utility.
            string periodo = Utils.DateTimeToStringToShowToUser(ASPxDateEditStartDate.Date) + 
                " " + Resx.To.ToLower() + " " + Utils.DateTimeToStringToShowToUser(ASPxDateEditEndDate.Date);

            report.addReportData(EmployeeChangeHistoryList, periodo, Resx.EmployeeChangeHistory, TimeTrackLogic.BrandConfig);
            // The viewer is shown before the report opens, which undoes any earlier hide caused by
            // an empty result.
            this.ASPxWebDocumentViewer1.Visible = true;

            DevExpress.XtraReports.Web.CachedReportSourceWeb source = new DevExpress.XtraReports.Web.CachedReportSourceWeb(report);
            ASPxWebDocumentViewer1.OpenReport(source);
        }
        catch (Exception ex)
        {
            // Failures are only logged. No alert is shown, and the viewer keeps whatever state it
            // had.
            Log.Error("", ex);
            return;
        }
    }
}
