/*
 * Serves a filterable report page. The page load checks access, localizes the labels and, on first
 * load only, prefills the date range from the user's stored filters. Clicking the report button
 * validates the range and writes it back to those filters. It then queries the data with the
 * chosen status, the user's departments and the checkbox flag, and either shows an info alert for
 * an empty result or builds the report and opens it in the document viewer.
 */
using System;
using DataLayer;
using DevExpress.Web;
using DevExpress.XtraReports.Web;
using time.track.logic;
using time.track.resources.Resources.Localization;

namespace time.track
{
    public partial class ProofOfLifeReportEmployees : BasePageExtended
    {
        /// <summary>
        /// Page_Load method
        /// </summary>
        private void Page_Load(object sender, EventArgs e)
        {
            // When this check returns false, nothing else on the page runs, including the label
            // setup below.
            if (!ValidateUserAccess(Oids.idFunctionstimetrackPortalEmployeesProofOfLifeReportEmployees, TimeTrackLogic.fLicence.ModuleProofOfLife)) return;

            //Add Languages Resources
            loadLanguageResources();

            //Event custom Is Callback False And is PostBack False
            if (IsCallback == false && IsPostBack == false)
            {
                AddViewPageAudit("PensionersReport", "");
                ASPxDateEditStartDate.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
                ASPxDateEditEndDate.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;
            }
        }

        /// <summary>
        /// Load Languages
        /// </summary>
        private void loadLanguageResources()
        {
            UpdateBreadcrumbText(Resx.Employees, Resx.PensionersReport);

            SetActiveMenuItems("ParentEmployees", "PensionersReport");

            PageHeaderLabel.Text = Resx.PensionersReport;
            ASPxLabelStartDate.Text = Resx.StartDate + ":";
            ASPxLabelEndDate.Text = Resx.EndDate + ":";
            ASPxButtonReport.Text = Resx.SeeReport;
            ASPxLabelFilter.Text = Resx.Filter + ":";
            // These lines assume the radio list has at least three items in this order; the query
            // uses the selected item's value, not this text.
            ASPxRadioButtonList.Items[0].Text = Resx.All;
            ASPxRadioButtonList.Items[1].Text = Resx.Suspended;
            ASPxRadioButtonList.Items[2].Text = Resx.Regular;

        }

        /// <summary>
        /// Generate the Report
        /// </summary>
        protected void ButtonGenerateReport_Click(object sender, EventArgs e)
        {
            // Compares the full date and time values as entered, before the time part is dropped
            // for the query.
            if(ASPxDateEditStartDate.Date > ASPxDateEditEndDate.Date)
            {
                ShowAlertBox(Resx.TheStartDateMayNotExceedTheEndDate, "Error");
                return;
            }

            // The range is stored before the query, so it is kept for the next first load even
            // when no rows come back.
            TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = ASPxDateEditStartDate.Date;
            TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = ASPxDateEditEndDate.Date;


            // The range covers whole days: the start is cut to midnight and the end becomes the
            // last second of its day, so an end of day D at 14:00 is sent as D 23:59:59.
            dtProofOfLifeReportEmployees = TimeTrackLogic.Logic.DbMethods.GetProofOfLifeReportEmployees(ASPxDateEditStartDate.Date.Date, ASPxDateEditEndDate.Date.Date.AddDays(1).AddSeconds(-1), Convert.ToInt32(ASPxRadioButtonList.SelectedItem.Value), TimeTrackLogic.Logic.EmployeeDetails.DepartmentIds, ASPxCheckBoxShowNotDone.Checked);

            if (dtProofOfLifeReportEmployees == null || dtProofOfLifeReportEmployees.Rows.Count == 0)
            {
                // Hiding the viewer keeps a report from an earlier click from staying on screen
                // beside the alert.
                ASPxWebDocumentViewer1.Visible = false;
                ShowAlertBox(Resx.ThereArentDataToGenerateTheReport, "Info");
                return;
            }

            time.track.XtraReportProofOfLifeReportEmployees rep = new time.track.XtraReportProofOfLifeReportEmployees(TimeTrackLogic.Logic);

            rep.addData(dtProofOfLifeReportEmployees, ASPxDateEditStartDate.Date, ASPxDateEditEndDate.Date, TimeTrackLogic.BrandConfig);

            ASPxWebDocumentViewer1.Visible = true;
            CachedReportSourceWeb reportSourceWeb = new CachedReportSourceWeb(rep);
            ASPxWebDocumentViewer1.OpenReport(reportSourceWeb);
        }
    }
}
