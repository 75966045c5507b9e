/*
 * Shows a weekly schedule report for employees picked in a selection tree and for a week chosen
 * within a selected year and month. On the first load the year and month combos are set to today's
 * values. The list of weeks built from those two values is stored in session and bound to the week
 * combo. The click handler looks up the chosen week's start and end dates in that session list, so
 * the list is rebuilt whenever the year or month changes. A parameter decides which of two report
 * classes renders the result in the document viewer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using DevExpress.Web;
using DevExpress.XtraReports.Web.WebDocumentViewer;
using time.track;
using time.track.logic.Dtos;
using time.track.logic;
using time.track.resources.Resources.Localization;
using time.track.utils.ReportViewModel;
using DevExpress.Web.Data;
using DevExpress.XtraPrinting;
using System.Data;

public partial class ReportEmployeesSchedule : BasePageExtended
{

    /// <summary>
    /// Holds the last weekly schedule result in session so it survives postbacks. Each report
    /// request overwrites it, even when the result is null or empty.
    /// </summary>
    public ScheduleByWeekViewModel ReportEmployeesScheduleList
    {
        get { return GetSessionValue<ScheduleByWeekViewModel>("ReportEmployeesScheduleList"); }
        set { SetSessionValue("ReportEmployeesScheduleList", value); }
    }

    /// <summary>
    /// Holds the weeks for the selected year and month as built by BindLookUpEditWeek.
    /// ButtonGerar_Click resolves the selected week's dates only from this list, so it must stay in
    /// step with the week combo's items.
    /// </summary>
    public List<WeekDto> ReportEmployeesScheduleWeekList
    {
        get { return GetSessionValue<List<WeekDto>>("ReportEmployeesScheduleWeekList"); }
        set { SetSessionValue("ReportEmployeesScheduleWeekList", value); }
    }

    protected void Page_Load(object sender, EventArgs e)
    {

        // Access needs the page's function permission and either a cloud deployment or a licence
        // with ModuleScales set. A null TimeTrackLogic or licence makes the null-conditional
        // comparisons false. If access fails, the rest of the load is skipped.
        if (!ValidateUserAccess(Oids.idFunctionstimetrackPortalReportsWeekScale, TimeTrackLogic?.IsCloud() == true || TimeTrackLogic?.fLicence?.ModuleScales == true))
            return;
        // Labels are set on every request, including postbacks and callbacks.
        loadLanguageResources();

        // Auditing and control setup run only on the first request, so postbacks keep the user's
        // selections.
        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("ReportWeeklyScale", "");
            InitData();
        }
    }

    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(Resx.Schedules, Resx.ReportWeeklyScale);
        SetActiveMenuItems("ParentSchedules", "ReportWeeklyScale");
        PageHeaderLabel.Text = Resx.ReportWeeklyScale;
        ASPxLabelMonth.Text = Resx.Month + ":";
        ASPxLabelDepartment.Text = Resx.Employees + ":";
        ASPxLabelYear.Text = Resx.Year + ":";
        ASPxLabelWeek.Text = Resx.Week + ":";
        ASPxButtonReport.Text = Resx.SeeReport;
    }

    void InitData()
    {
        // When the role's OnlyIsDataBool is set, the department tree, the node dropdown and their
        // label are hidden.
        if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
        {

            SelectionTree.TreeDeps.Enabled = false;
            SelectionTree.TreeDeps.Visible = false;
            SelectionTree.DdNodes.Visible = false;
            ASPxLabelDepartment.Visible = false;
        }
        // The order matters here: BindLookUpEditWeek reads the selected items of both the year and
        // month combos, so both must be bound and set first.
        LoadDataComboBoxYear();
        LoadComboMonth();
        BindLookUpEditWeek();
    }
    
    /// <summary>
    /// Any exception during generation is logged, hides the viewer and shows an error, so a
    /// failure leaves no earlier report on screen.
    /// </summary>
    protected void ButtonGerar_Click(object sender, EventArgs e)
    {
        try
        {
            var list = SelectionTree.GetSelectedNodesReportByRole();
            if (list.Count == 0)
            {
                ShowAlertBox(Resx.YouMustSelectAtLeastOneEmployee, "Warning");
                return;
            }

            // The week combo's value is matched against Id in the session week list. If no week
            // matches, the result is null and a warning is shown.
            var weekDto = ReportEmployeesScheduleWeekList.FirstOrDefault(x => x.Id == ASPxComboBoxWeek.Value.GetInt());
            if (weekDto == null)
            {
                ShowAlertBox(Resx.PleaseSelectADate, "Warning");
                return;
            }
            // The result is written to session before it is checked, so an empty result still
            // replaces the previous report data.
            ReportEmployeesScheduleList = ReportsManager.Schedule.GetScheduleByWeekReport(list, weekDto.StartDate, weekDto.EndDate);
           
            if (ReportEmployeesScheduleList == null || ReportEmployeesScheduleList.ScheduleByWeekData.Count == 0)
            {
                ASPxWebDocumentViewer1.Visible = false;
                ShowAlertBox(Resx.ThereArentDataToGenerateTheReport, "Info");
                return;
            }
            // The year given to the report is parsed from the combo's display text. Text that is
            // not numeric throws, and the catch below handles it.
            var year = Convert.ToInt32(ASPxComboBoxYear.Text);
           
            // The parameter picks the WithDepartment report class. Otherwise the plain schedule
            // report is used. Both receive the same data, week text, year and brand configuration.
            if (TimeTrackLogic.Logic.Parameters.ParametersDto.ShowEmployeesDepartmentInAllReports)
            {
                var contractsXtraReport = new EmployeesSchedulesWithDepartmentXtraReport(TimeTrackLogic.Logic);
                contractsXtraReport.AddData(ReportEmployeesScheduleList, ASPxComboBoxWeek.SelectedItem.Text, year, TimeTrackLogic.BrandConfig);
                ASPxWebDocumentViewer1.Visible = true;
                // The report is wrapped in a cached report source before the web viewer opens it.
                DevExpress.XtraReports.Web.CachedReportSourceWeb cachedReportSourceData = new DevExpress.XtraReports.Web.CachedReportSourceWeb(contractsXtraReport);

                ASPxWebDocumentViewer1.OpenReport(cachedReportSourceData);
            }
            else
            {
                var contractsXtraReport = new EmployeesSchedulesXtraReport(TimeTrackLogic.Logic);
                contractsXtraReport.AddData(ReportEmployeesScheduleList, ASPxComboBoxWeek.SelectedItem.Text, year, TimeTrackLogic.BrandConfig);
                ASPxWebDocumentViewer1.Visible = true;
                DevExpress.XtraReports.Web.CachedReportSourceWeb cachedReportSourceData = new DevExpress.XtraReports.Web.CachedReportSourceWeb(contractsXtraReport);

                ASPxWebDocumentViewer1.OpenReport(cachedReportSourceData);

            }
        }
        catch (Exception ex)
        {
            time.track.utils.Shared.Log.Error("", ex);
            ASPxWebDocumentViewer1.Visible = false;
            ShowAlertBox(Resx.AnUnexpectedErrorOccurred, "Error");
        }
    }
    
    void LoadComboMonth()
    {
        ASPxComboBoxMonth.DataSource = MonthDto.GetData();
        ASPxComboBoxMonth.DataBind();
        ASPxComboBoxMonth.Value = DateTime.Now.Month;
    
    }

    void BindLookUpEditWeek()
    {
        // Rebuilds the weeks from the selected year and month values and saves them to session
        // before binding the combo. For example, choosing month 3 yields the weeks that list for
        // March of the selected year.
        ReportEmployeesScheduleWeekList = WeekDto.GetData(ASPxComboBoxYear.SelectedItem.Value.GetInt(), ASPxComboBoxMonth.SelectedItem.Value.GetInt());
        ASPxComboBoxWeek.DataSource = ReportEmployeesScheduleWeekList;
        ASPxComboBoxWeek.DataBind();
        // The first week is preselected, so a week value already exists before the user touches
        // the combo.
        ASPxComboBoxWeek.SelectedIndex = 0;
    
    }
    void LoadDataComboBoxYear()
    {
        // The year list spans 2010 to 2050, and the current year is preselected.
        ASPxComboBoxYear.DataSource = YearDto.GetData(2010,2050);
        ASPxComboBoxYear.DataBind();
        ASPxComboBoxYear.Value = DateTime.Now.Year;
    }

    /// <summary>
    /// A change of month rebuilds the week list so the combo and the session list stay aligned.
    /// </summary>
    protected void ASPxComboBoxMonth_SelectedIndexChanged(object sender, EventArgs e)
    {
        BindLookUpEditWeek();
     }
    /// <summary>
    /// A change of year rebuilds the week list for the same reason as a change of month.
    /// </summary>
    protected void ASPxComboBoxYear_SelectedIndexChanged(object sender, EventArgs e)
    {
        BindLookUpEditWeek();
     }
}
