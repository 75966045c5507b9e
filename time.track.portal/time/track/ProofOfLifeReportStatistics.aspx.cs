/*
 * Serves a statistics report page over a date range. The page load checks access against the
 * licensed module, localizes the labels and, on first load only, prefills both dates from the
 * user's stored filters. The report button rejects a start after the end and saves the range back
 * to those filters. It then queries statistics for the user's departments with the group-by-day
 * flag and opens the report in the viewer, or hides the viewer and alerts when no rows return.
 */
using System;
using DataLayer;
using DevExpress.Web;
using DevExpress.XtraReports.Web;
using time.track.logic;
using time.track.resources.Resources.Localization;

namespace time.track
{
    public partial class ProofOfLifeReportStatistics : BasePageExtended
    {
        /// <summary>
        /// Page_Load method
        /// </summary>
        private void Page_Load(object sender, EventArgs e)
        {
            if (!ValidateUserAccess(Oids.idFunctionstimetrackPortalEmployeesProofOfLifeReportStatistics, TimeTrackLogic.fLicence.ModuleProofOfLife)) return;

            //Add Languages Resources
            loadLanguageResources();

            //Event custom Is Callback False And is PostBack False
            if (IsCallback == false && IsPostBack == false)
            {
                AddViewPageAudit("LifeProofStatistics", "");
                ASPxDateEditStartDate.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
                ASPxDateEditEndDate.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;
            }
        }

        /// <summary>
        /// Load Languages
        /// </summary>
        private void loadLanguageResources()
        {
            // Runs on every load, postbacks and callbacks included, unlike the first-load block
            // that sets the dates.
            UpdateBreadcrumbText(Resx.Employees, Resx.LifeProofStatistics);

            SetActiveMenuItems("ParentEmployees", "LifeProofStatistics");

            PageHeaderLabel.Text = Resx.LifeProofStatistics;
            ASPxLabelStartDate.Text = Resx.StartDate + ":";
            ASPxLabelEndDate.Text = Resx.EndDate + ":";
            ASPxButtonReport.Text = Resx.SeeReport;
        }

        /// <summary>
        /// Generate the Report
        /// </summary>
        protected void ButtonGenerateReport_Click(object sender, EventArgs e)
        {
            if(ASPxDateEditStartDate.Date > ASPxDateEditEndDate.Date)
            {
                ShowAlertBox(Resx.TheStartDateMayNotExceedTheEndDate, "Error");
                return;
            }

            TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = ASPxDateEditStartDate.Date;
            TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = ASPxDateEditEndDate.Date;


            // The start is cut to midnight and the end is pushed to the last second of its day, so
            // both chosen days are fully covered; the report below still gets the untruncated
            // dates.
            dtProofOfLifeReportStatistics = TimeTrackLogic.Logic.DbMethods.GetProofOfLifeReportStatistics(ASPxDateEditStartDate.Date.Date, ASPxDateEditEndDate.Date.Date.AddDays(1).AddSeconds(-1), TimeTrackLogic.Logic.EmployeeDetails.DepartmentIds, ASPxCheckBoxGroupByDay.Checked);

            if (dtProofOfLifeReportStatistics == null || dtProofOfLifeReportStatistics.Rows.Count == 0)
            {
                ASPxWebDocumentViewer1.Visible = false;
                ShowAlertBox(Resx.ThereArentDataToGenerateTheReport, "Info");
                return;
            }

            // The report takes the logic instance, then gets the rows, raw dates and brand
            // settings through addData before it is wrapped for the viewer.
            time.track.XtraReportProofOfLifeReportStatistics rep = new time.track.XtraReportProofOfLifeReportStatistics(TimeTrackLogic.Logic);

            rep.addData(dtProofOfLifeReportStatistics, ASPxDateEditStartDate.Date, ASPxDateEditEndDate.Date, TimeTrackLogic.BrandConfig);

            ASPxWebDocumentViewer1.Visible = true;
            CachedReportSourceWeb reportSourceWeb = new CachedReportSourceWeb(rep);
            ASPxWebDocumentViewer1.OpenReport(reportSourceWeb);
        }
    }
}
