/*
 * Shows a working-hours report for the employees picked in the selection tree over a chosen date
 * range. Page_Load checks access and sets the localized texts, and on first load fills the date
 * pickers from the stored filter dates. The button click runs LoadReport, which checks the range,
 * saves it back to those filter dates and fetches the rows into session state. It then opens one
 * of two report layouts, chosen by a parameter. Changing a date keeps the end date within a
 * month-length window after the start.
 */
using System;
using DevExpress.Web;
using DevExpress.Web.ASPxTreeList;
using time.track.logic.Dtos;
using DevExpress.Web.Data;
using time.track.utils.ReportViewModel;
using time.track.resources.Resources;
using DevExpress.XtraReports.UI;
using DevExpress.XtraReports.Web;
using Reporting;
using System.Web.UI.WebControls;
using System.Collections.Generic;
using Resources = time.track.resources.Resources;
using time.track.logic;

namespace time.track
{
    public partial class ReportWorkingHours : BasePageExtended
    {
        /// <summary>
        /// The list is kept in session through the page helpers under "ReportWorkingHoursList".
        /// LoadReport writes it and then reads it back for both the empty check and the report.
        /// </summary>
        public List<DaysHoursReportViewModel> ReportWorkingHoursList
        {
            get { return GetSessionValue<List<DaysHoursReportViewModel>>("ReportWorkingHoursList"); }
            set { SetSessionValue("ReportWorkingHoursList", value); }
        }


        private void Page_Load(object sender, EventArgs e)
        {
            if (!ValidateUserAccess(Oids.idFunctionstimetrackPortalReportsWorkHours))
            {
                return;
            }

            loadLanguageResources();

            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("ReportWorkingHours", "");
                this.InitData();
            }
        }

        private void LoadReport()
        {
            // A reversed range stops before the stored filter dates are touched, so the last valid
            // range stays saved.
            if (ASPxDateEditStartDate.Date > ASPxDateEditEndDate.Date)
            {
                ShowAlertBox(Resources.Localization.Resx.TheStartDateMayNotExceedTheEndDate, "Error");
                return;
            }

            TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = ASPxDateEditStartDate.Date;
            TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = ASPxDateEditEndDate.Date;
            List<EmployeeReportDto> selectedEmployees = SelectionTree.GetSelectedNodesReportByRole();

            // This empty-selection check applies to every role here, since the selection always
            // comes from GetSelectedNodesReportByRole.
            if (selectedEmployees.Count == 0)
            {
                ShowAlertBox(Resources.Localization.Resx.YouMustSelectAtLeastOneEmployee, "Warning");
                return;
            }

            ReportWorkingHoursList = ReportsManager.WorkResume.GetWorkingHoursReport(
                selectedEmployees, ASPxDateEditStartDate.Date, ASPxDateEditEndDate.Date);

            if (ReportWorkingHoursList is null || ReportWorkingHoursList.Count == 0)
            {
                ASPxWebDocumentViewer1.Visible = false;
                ShowAlertBox(Resources.Localization.Resx.ThereArentDataToGenerateTheReport, "Info");
                return;
            }

            // With the department parameter on, the department layout is built and the method
            // returns. Otherwise the plain layout below is used with the same data and range.
            if (TimeTrackLogic.Logic.Parameters.ParametersDto.ShowEmployeesDepartmentInAllReports)
            {
                var xtraReport = new EmployeesWorkHoursXtraReportVhWithDepartment(
                    TimeTrackLogic.Logic
                );

                xtraReport.AddData(ReportWorkingHoursList, ASPxDateEditStartDate.Date, ASPxDateEditEndDate.Date, TimeTrackLogic.BrandConfig);
                ASPxWebDocumentViewer1.Visible = true;
                CachedReportSourceWeb report = new CachedReportSourceWeb(xtraReport);
                ASPxWebDocumentViewer1.OpenReport(report);
                return;

            }


            var xtraReport2 = new EmployeesWorkHoursXtraReportVh(
                TimeTrackLogic.Logic
            );

            xtraReport2.AddData(ReportWorkingHoursList, ASPxDateEditStartDate.Date, ASPxDateEditEndDate.Date, TimeTrackLogic.BrandConfig);
            ASPxWebDocumentViewer1.Visible = true;
            CachedReportSourceWeb report2 = new CachedReportSourceWeb(xtraReport2);
            ASPxWebDocumentViewer1.OpenReport(report2);
        }

        private void loadLanguageResources()
        {
            UpdateBreadcrumbText(Resources.Localization.Resx.Reports, Resources.Localization.Resx.ReportWorkingHours);

            SetActiveMenuItems("ParentReports", "ReportWorkingHours");

            PageHeaderLabel.Text = Resources.Localization.Resx.ReportWorkingHours;
            ASPxLabelEmployee.Text = Resources.Localization.Resx.Employees + ":";
            ASPxLabelEndDate.Text = Resources.Localization.Resx.EndDate + ":";
            ASPxLabelStartDate.Text = Resources.Localization.Resx.StartDate + ":";
            ASPxButtonReport.Text = Resources.Localization.Resx.SeeReport;

        }

        private void InitData()
        {

            // Roles limited to their own data lose the employee tree and its label.
            if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
            {
                this.SelectionTree.TreeDeps.Enabled = false;
                this.SelectionTree.TreeDeps.Visible = false;
                this.SelectionTree.DdNodes.Visible = false;
                ASPxLabelEmployee.Visible = false;
            }

            ASPxDateEditStartDate.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
            ASPxDateEditEndDate.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;
        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            LoadReport();
        }

        protected void ASPxDateEdit_DateChanged(object sender, EventArgs e)
        {
            // Sincronizar visualmente o controlo de data no fim para corresponder ao controlo de data de início
            int DaysInMonth = DateTime.DaysInMonth(ASPxDateEditStartDate.Date.Year, ASPxDateEditStartDate.Date.Month) - 1;

            // If the end is before the start, or more than DaysInMonth days after it, the end is
            // set to the start plus DaysInMonth. For example, a start on day 15 of a 31-day month
            // moves such an end to day 14 of the next month, and a start on day 1 moves it to day
            // 31 of the same month.
            if (ASPxDateEditStartDate.Date.CompareTo(ASPxDateEditEndDate.Date) > 0)
            {
                ASPxDateEditEndDate.Date = ASPxDateEditStartDate.Date.AddDays(DaysInMonth);
            }
            else
            {
                if (ASPxDateEditStartDate.Date.AddDays(DaysInMonth).CompareTo(ASPxDateEditEndDate.Date) < 0)
                {
                    ASPxDateEditEndDate.Date = ASPxDateEditStartDate.Date.AddDays(DaysInMonth);
                }
            }
        }
    }
}
