/*
 * Shows a working-days report for employees picked in a selection tree over a start and end date.
 * The date editors are seeded from filter dates held on EmployeeDetails. Each report request
 * writes the chosen dates back to those filters, so that state links this page's loads. A
 * date-change handler keeps the end date within a month-length window from the start. A department
 * parameter picks between two report classes.
 */
using System;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.WebControls;
using time.track;
using time.track.logic.Dtos;
using time.track.utils.ReportViewModel;
using time.track.resources.Resources.Localization;
using time.track.logic;
using DevExpress.XtraReports.Web.WebDocumentViewer;
using DevExpress.XtraReports.UI;
using DevExpress.Web;

public partial class ReportWorkingDays : BasePageExtended
{

    /// <summary>
    /// Holds the last working-days result in session. Each valid request overwrites it, including
    /// with null or empty results.
    /// </summary>
    public List<DaysHoursReportViewModel> ReportWorkingDaysList
    {
        get { return GetSessionValue<List<DaysHoursReportViewModel>>("ReportWorkingDaysList"); }
        set { SetSessionValue("ReportWorkingDaysList", value); }
    }   
    
    protected void Page_Load(object sender, EventArgs e)
    {
        // Only the function permission is checked here, with no licence or cloud condition.
        if (!ValidateUserAccess(Oids.idFunctionstimetrackPortalReportsWorkDays))
            return;
        // Labels are set on every request.
        loadLanguageResources();
        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("ReportWorkingDays", "");
            InitData();
        }

    }

    private void LoadReport()
    {
        // A start date after the end date is rejected before the shared filters are touched.
        if (ASPxDateEditStartDate.Date > ASPxDateEditEndDate.Date)
        {
            ShowAlertBox(Resx.TheStartDateMayNotExceedTheEndDate, "Error");
            return;
        }
        // The filters are updated before the employee check. A request with no employees selected
        // still changes the dates that InitData seeds next time.
        TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = ASPxDateEditStartDate.Date;
        TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = ASPxDateEditEndDate.Date;

        List<EmployeeReportDto> list = SelectionTree.GetSelectedNodesReportByRole();
        if (list.Count == 0)
        {
            ShowAlertBox(Resx.YouMustSelectAtLeastOneEmployee, "Warning");
            return;
        }

        // The dates come straight from the editors, so they match the values just saved to the
        // filters.
        ReportWorkingDaysList = ReportsManager.WorkResume.GetWorkingDaysReport(list, ASPxDateEditStartDate.Date, ASPxDateEditEndDate.Date);
        // A null or empty list hides the viewer, so no earlier report stays visible.
        if (ReportWorkingDaysList == null || ReportWorkingDaysList.Count == 0)
        {
            ASPxWebDocumentViewer1.Visible = false;
            ShowAlertBox(Resx.ThereArentDataToGenerateTheReport, "Info");
            return;
        }
        
             
         // The parameter chooses the WithDepartment report class. Otherwise the plain work-hours
         // report is used. Both receive the list, both dates and the brand configuration.
         if (TimeTrackLogic.Logic.Parameters.ParametersDto.ShowEmployeesDepartmentInAllReports)
         {
            var contractsXtraReport = new EmployeesWorkHoursWithDepartmentXtraReport(TimeTrackLogic.Logic);
            contractsXtraReport.AddData(ReportWorkingDaysList, ASPxDateEditStartDate.Date, ASPxDateEditEndDate.Date, TimeTrackLogic.BrandConfig);

            ASPxWebDocumentViewer1.Visible = true;
            // The report is wrapped in a cached report source before it opens in the web viewer.
            DevExpress.XtraReports.Web.CachedReportSourceWeb cachedReportSourceData = new DevExpress.XtraReports.Web.CachedReportSourceWeb(contractsXtraReport);

            ASPxWebDocumentViewer1.OpenReport(cachedReportSourceData);
         }
            else
        {
            var contractsXtraReport = new EmployeesWorkHoursXtraReport(TimeTrackLogic.Logic);
            contractsXtraReport.AddData(ReportWorkingDaysList, ASPxDateEditStartDate.Date, ASPxDateEditEndDate.Date, TimeTrackLogic.BrandConfig);

            ASPxWebDocumentViewer1.Visible = true;
            DevExpress.XtraReports.Web.CachedReportSourceWeb cachedReportSourceData = new DevExpress.XtraReports.Web.CachedReportSourceWeb(contractsXtraReport);

            ASPxWebDocumentViewer1.OpenReport(cachedReportSourceData);
        }
         
    }

    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(Resx.Reports, Resx.ReportWorkingDays);
        SetActiveMenuItems("ParentReports", "ReportWorkingDays");
        PageHeaderLabel.Text = Resx.ReportWorkingDays;
        ASPxLabelEmployee.Text = Resx.Employees + ":";
        ASPxLabelEndDate.Text = Resx.EndDate + ":";
        ASPxLabelStartDate.Text = Resx.StartDate + ":";
        ASPxButtonReport.Text = Resx.SeeReport;
    }

    void InitData()
    {
        // When the role's OnlyIsDataBool is set, the employee tree, the node dropdown and their
        // label are hidden.
        if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
        {

            SelectionTree.TreeDeps.Enabled = false;
            SelectionTree.TreeDeps.Visible = false;
            SelectionTree.DdNodes.Visible = false;
            ASPxLabelEmployee.Visible = false;
        }
        // The date editors start from the shared filter dates, so the last range used in
        // LoadReport reappears.
        ASPxDateEditStartDate.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
        ASPxDateEditEndDate.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;
    }

    protected void Button1_Click(object sender, EventArgs e)
    {
       LoadReport();
    }

    protected void ASPxDateEdit_DateChanged(object sender, EventArgs e)
    {
        // The window length is the start month's day count minus one. For example, a start on the
        // 10th of a 30-day month gives monthDays 29 and a limit on the 9th of the next month.
        int monthDays = DateTime.DaysInMonth(ASPxDateEditStartDate.Date.Year, ASPxDateEditStartDate.Date.Month) - 1;
        // If the start date is after the end date, the end date is reset to the window end instead
        // of the page showing an error.
        if (ASPxDateEditStartDate.Date.CompareTo(ASPxDateEditEndDate.Date) > 0)
        {
            ASPxDateEditEndDate.Date = ASPxDateEditStartDate.Date.AddDays(monthDays);
            return;
        }

        // An end date past the window is pulled back to the window end. An end date inside the
        // window is left as it is.
        if (ASPxDateEditStartDate.Date.AddDays(monthDays).CompareTo(ASPxDateEditEndDate.Date) < 0)
        {
            ASPxDateEditEndDate.Date = ASPxDateEditStartDate.Date.AddDays(monthDays);
        }

    }



}
