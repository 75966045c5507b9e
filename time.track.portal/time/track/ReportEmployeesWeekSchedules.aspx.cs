/*
 * Shows a weekly schedule report for the employees picked in the tree. On the first request the
 * year, month and week combo boxes are filled. The week list for the chosen year and month is kept
 * in session, so a later click can find the chosen week's start and end by its Id. Changing the
 * year or month rebuilds that list. A click fetches the work-resume data for the week into session
 * and opens it in one of two report classes, depending on a parameter that adds departments.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

using System.Web.UI.WebControls;
using time.track.logic;
using DevExpress.XtraReports.UI;
using time.track.utils;
using time.track.logic.Dtos;
using DevExpress.Web;
using Resources = time.track.resources.Resources;
using SharedUtils = time.track.logic.SharedUtils;

namespace time.track
{
    public class ReportEmployeesWeekSchedules : BasePageExtended
    {
        protected System.Web.UI.UpdatePanel UpdatePanel1;
        protected ASPxImage PageHeaderImage;
        protected ASPxLabel PageHeaderLabel;
        protected ASPxButton ASPxButtonReport;
        protected ASPxLabel ASPxLabelDepartment;
        protected SelectionTree SelectionTree;
        protected ASPxLabel ASPxLabelYear;
        protected ASPxComboBox ASPxComboBoxYear;
        protected ASPxLabel ASPxLabelMonth;
        protected ASPxComboBox ASPxComboBoxMonth;
        protected ASPxLabel ASPxLabelWeek;
        protected ASPxComboBox ASPxComboBoxWeek;
        protected DevExpress.XtraReports.Web.ASPxWebDocumentViewer ASPxWebDocumentViewer1;

        /// <summary>
        /// Guarda a lista de dias do que vamos apresentar no relatório da escala semanal
        /// </summary>
        public utils.ReportViewModel.WorkResumeByWeekViewModel ReportEmployeesWeekSchedulesList
        {
            get
            {
                return GetSessionValue<utils.ReportViewModel.WorkResumeByWeekViewModel>("ReportEmployeesWeekSchedulesList");
            }
            set
            {
                SetSessionValue("ReportEmployeesWeekSchedulesList", value);
            }
        }
        /// <summary>
        /// This is stored in session and replaced on every BindLookUpEditWeek call, so a click
        /// looks up ids in the list that belongs to the current year and month.
        /// </summary>
        public List<WeekDto> ReportEmployeesWeekSchedulesWeekList
        {
            get
            {
                return GetSessionValue<List<WeekDto>>("ReportEmployeesWeekSchedulesWeekList");
            }
            set
            {
                SetSessionValue("ReportEmployeesWeekSchedulesWeekList", value);
            }
        }

        /// <summary>
        /// Unlike the other report pages, the labels here are set only on the first request.
        /// </summary>
        private void Page_Load(object sender, EventArgs e)
        {
            if (!ValidateUserAccess(Oids.idFunctionstimetrackPortalReportsWeekScale)) { return; }
            else
            {
                if (!IsCallback && !IsPostBack)
                {
                    loadLanguageResources();
                    AddViewPageAudit("WeekReport", "");
                    InitData();
                }
            }
        }
        private void loadLanguageResources()
        {
            UpdateBreadcrumbText(Resources.Localization.Resx.Reports, Resources.Localization.Resx.WeekReport);
            SetActiveMenuItems("ParentReports", "WeekReport");
            PageHeaderLabel.Text = Resources.Localization.Resx.WeekReport;
            ASPxLabelMonth.Text = Resources.Localization.Resx.Month + ":";
            ASPxLabelDepartment.Text = Resources.Localization.Resx.Employees + ":";
            ASPxLabelYear.Text = Resources.Localization.Resx.Year + ":";
            ASPxLabelWeek.Text = Resources.Localization.Resx.Week + ":";
            ASPxButtonReport.Text = Resources.Localization.Resx.SeeReport;
        }
        /// <summary>
        /// The order matters: the year and month combos must be bound and given a value before
        /// BindLookUpEditWeek reads their SelectedItem.
        /// </summary>
        private void InitData()
        {
            if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
            {
                this.SelectionTree.TreeDeps.Enabled = false;
                this.SelectionTree.TreeDeps.Visible = false;
                this.SelectionTree.DdNodes.Visible = false;
                ASPxLabelDepartment.Visible = false;
            }
            LoadDataComboBoxYear();
            LoadComboMonth();
            BindLookUpEditWeek();
        }

        //Gerar/visualizar relatório
        protected void ButtonGerar_Click(object sender, EventArgs e)
        {
            try
            {
                var empList = this.SelectionTree.GetSelectedNodesReportByRole();
                // An empty selection stops with a warning before any week lookup or data fetch.
                if (empList.Count == 0)
                {
                    ShowAlertBox(Resources.Localization.Resx.YouMustSelectAtLeastOneEmployee, alertType: "Warning");
                    return;
                }

                // The combo value is turned into an int with SharedUtils.GetInt and matched
                // against WeekDto.Id. No match gives null and the date warning.
                WeekDto selectedWeek = ReportEmployeesWeekSchedulesWeekList.FirstOrDefault(x => x.Id == SharedUtils.GetInt(ASPxComboBoxWeek.Value));
                if (selectedWeek == null)
                {
                    ShowAlertBox(Resources.Localization.Resx.PleaseSelectADate,alertType:"Warning");
                    return;
                }
                
                DateTime dtStart = selectedWeek.StartDate;
                DateTime dtEnd = selectedWeek.EndDate;

                // The fetched data is stored in session before the emptiness check, so an empty
                // result also replaces the previous list.
                this.ReportEmployeesWeekSchedulesList = ReportsManager.WorkResume.GetWorkResumeWeekReport(empList, dtStart, dtEnd);
                if(this.ReportEmployeesWeekSchedulesList == null || this.ReportEmployeesWeekSchedulesList.WorkResumeByWeekData.Count == 0)
                {
                    ASPxWebDocumentViewer1.Visible = false;
                    ShowAlertBox(Resources.Localization.Resx.ThereArentDataToGenerateTheReport);
                    return;
                }

                Int32 month = SharedUtils.GetInt(ASPxComboBoxMonth.SelectedItem.Value);
                Int32 year = SharedUtils.GetInt(ASPxComboBoxYear.SelectedItem.Value);

                // The parameter only picks the department-showing report class. Both classes get
                // the same data, the week text, the year, the title and the brand settings.
                if (TimeTrackLogic.Logic.Parameters.ParametersDto.ShowEmployeesDepartmentInAllReports)
                {
                    EmployeesWeekSchedulesWithDepartmentXtraReport report = new EmployeesWeekSchedulesWithDepartmentXtraReport(TimeTrackLogic.Logic);
                    report.AddData(this.ReportEmployeesWeekSchedulesList, ASPxComboBoxWeek.SelectedItem.Text, year, Resources.Localization.Resx.WeekReport, TimeTrackLogic.BrandConfig);
                    ASPxWebDocumentViewer1.Visible = true;
                    ASPxWebDocumentViewer1.OpenReport(new DevExpress.XtraReports.Web.CachedReportSourceWeb(report));
                }
                else
                {
                    EmployeesWeekSchedulesXtraReport report = new EmployeesWeekSchedulesXtraReport(TimeTrackLogic.Logic);
                    report.AddData(this.ReportEmployeesWeekSchedulesList, ASPxComboBoxWeek.SelectedItem.Text, year, Resources.Localization.Resx.WeekReport, TimeTrackLogic.BrandConfig);
                    ASPxWebDocumentViewer1.Visible = true;
                    ASPxWebDocumentViewer1.OpenReport(new DevExpress.XtraReports.Web.CachedReportSourceWeb(report));
                }
            }
            catch (Exception ex)
            {
                // Any failure is logged, the viewer is hidden and a generic error alert is shown.
                utils.Shared.Log.Error("", ex);
                ASPxWebDocumentViewer1.Visible = false;
                ShowAlertBox(Resources.Localization.Resx.AnUnexpectedErrorOccurred, alertType: "Error");
            }
        }



        /// <summary>
        /// When Parameters.Months is empty the month combo is left unbound. The items come from
        /// MonthDto.GetData, and the current month number (1 to 12) is preselected.
        /// </summary>
        private void LoadComboMonth()
        {
            if (TimeTrackLogic.Logic.Parameters.Months.Count == 0)
                return;
            
            ASPxComboBoxMonth.DataSource = MonthDto.GetData();
            ASPxComboBoxMonth.DataBind();
            ASPxComboBoxMonth.Value = DateTime.Now.Month;
        }
        private void BindLookUpEditWeek()
        {
            // The week list depends on the selected year and month, and the first week is
            // preselected by index 0.
            ReportEmployeesWeekSchedulesWeekList = WeekDto.GetData(SharedUtils.GetInt(ASPxComboBoxYear.SelectedItem.Value), SharedUtils.GetInt(ASPxComboBoxMonth.SelectedItem.Value));
            ASPxComboBoxWeek.DataSource = ReportEmployeesWeekSchedulesWeekList;
            ASPxComboBoxWeek.DataBind();
            ASPxComboBoxWeek.SelectedIndex = 0;
        }
        private void LoadDataComboBoxYear()
        {
            // The year range bounds 2010 and 2050 go to YearDto.GetData, and the current year is
            // preselected.
            ASPxComboBoxYear.DataSource = YearDto.GetData(2010, 2050);
            ASPxComboBoxYear.DataBind();
            ASPxComboBoxYear.Value = DateTime.Now.Year;
        }

        /// <summary>
        /// Changing the month or the year rebuilds the week list and resets the selection to its
        /// first entry.
        /// </summary>
        protected void ASPxComboBoxMonth_SelectedIndexChanged(object sender, EventArgs e)
        {
            BindLookUpEditWeek();
        }

        protected void ASPxComboBoxYear_SelectedIndexChanged(object sender, EventArgs e)
        {
            BindLookUpEditWeek();
        }
    }
}
