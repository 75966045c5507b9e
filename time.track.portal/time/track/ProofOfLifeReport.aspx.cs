/*
 * Builds the proof-of-life report for a chosen date range. On first load the range comes from the
 * user's saved filters. The button handler validates the range, saves it back, queries the data
 * for the user's departments and opens the result in the web document viewer. If the query returns
 * nothing, the viewer is hidden and an info alert is shown instead.
 */
using System;
using System.Web.UI;
using DevExpress.XtraReports.Web;
using time.track.logic;
using time.track.resources;
using Resources = time.track.resources.Resources;

namespace time.track
{
    public partial class ProofOfLifeReport : BasePageExtended
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!ValidateUserAccess(Oids.idFunctionstimetrackPortalEmployeesProofOfLifeReport, TimeTrackLogic.fLicence.ModuleProofOfLife))
                return;

            loadLanguageResources();

            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("LifeProofReport", "");


                // Restores the range last saved in EmployeeDetails, which the button handler
                // writes back, so the choice carries over to later visits.
                ASPxDateEditStartDate.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
                ASPxDateEditEndDate.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;

            }
        }

        private void loadLanguageResources()
        {
            UpdateBreadcrumbText(Resources.Localization.Resx.Employees, Resources.Localization.Resx.LifeProofReport);
            SetActiveMenuItems("ParentEmployees", "LifeProofReport");

            PageHeaderLabel.Text = Resources.Localization.Resx.LifeProofReport;

            ASPxLabelStartDate.Text = Resources.Localization.Resx.StartDate + ":";
            ASPxLabelEndDate.Text = Resources.Localization.Resx.EndDate + ":";
            ASPxButtonReport.Text = Resources.Localization.Resx.SeeReport;
        }


        protected void ButtonGenerateReport_Click(object sender, EventArgs e)
        {
            if (ASPxDateEditStartDate.Date > ASPxDateEditEndDate.Date) //A Data Início não pode ser maior que a Data Fim
            {
                ShowAlertBox(Resources.Localization.Resx.TheStartDateMayNotExceedTheEndDate, "Error");
                return;
            }

            TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = ASPxDateEditStartDate.Date;
            TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = ASPxDateEditEndDate.Date;
            // The end is stretched to the last second of its day: an end date at any time becomes
            // that day at 23:59:59, so records from the whole last day are included.
            dtProofOfLifeReport = TimeTrackLogic.Logic.DbMethods.GetProofOfLifeReport(ASPxDateEditStartDate.Date.Date, ASPxDateEditEndDate.Date.Date.AddDays(1).AddSeconds(-1), TimeTrackLogic.Logic.EmployeeDetails.DepartmentIds);


            if (dtProofOfLifeReport == null || dtProofOfLifeReport.Rows.Count == 0)
            {
                ASPxWebDocumentViewer1.Visible = false;
                ShowAlertBox(Resources.Localization.Resx.ThereArentDataToGenerateTheReport, "Info");
                return;
            }

            // Built only after the empty check, so a report is never created without rows.
            XtraReportProofOfLifeReport report = new XtraReportProofOfLifeReport(TimeTrackLogic.Logic);
            report.addData(dtProofOfLifeReport, ASPxDateEditStartDate.Date, ASPxDateEditEndDate.Date, TimeTrackLogic.BrandConfig);

            ASPxWebDocumentViewer1.Visible = true;
            CachedReportSourceWeb cachedReportSource = new CachedReportSourceWeb(report);
            // The report is opened through the CachedReportSourceWeb wrapper rather than handed to
            // the viewer directly.
            ASPxWebDocumentViewer1.OpenReport(cachedReportSource);
        }
    }
}
