/*
 * Builds an occupancy report for one access zone over a date range and shows it in a DevExpress
 * document viewer. On first load the page fills the dates with the current month so far and binds
 * the zone combo box. The button click validates the inputs, stores capacity rows for the chosen
 * zone in session and calls GenerateReport, which either opens the report or shows a no-data
 * alert.
 */
using DevExpress.Web;
using DevExpress.XtraReports.Web;
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using time.track.logic;
using time.track.logic.Dtos;
using time.track.resources.Resources.Localization;
using time.track.utils;
using SharedUtils = time.track.logic.SharedUtils;
using Shared = time.track.utils.Shared;

namespace time.track
{
    public partial class ReportAccessZonesCapacity : BasePageExtended
    {
        /// <summary>
        /// Kept in session under "AccessZoneList". ReportCountPeopleByAccessZone uses the same key,
        /// so loading either page replaces the list the other one stored.
        /// </summary>
        public List<AccessZoneDto> AccessZoneList
        {
            get => GetSessionValue<List<AccessZoneDto>>("AccessZoneList");
            set => SetSessionValue("AccessZoneList", value);
        }

        public List<ReportAccessZonesCapacityDto> ReportAccessZonesCapacityList
        {
            get => GetSessionValue<List<ReportAccessZonesCapacityDto>>("ReportAccessZonesCapacityList");
            set => SetSessionValue("ReportAccessZonesCapacityList", value);
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // When access is refused, the rest of Page_Load is skipped, including the labels and
            // the initial data.
            if (!ValidateUserAccess(Oids.idFunctionsPortalAccessCountPeopleReportAccessZonesCapacity))
                return;

            loadLanguageResources();

            // Defaults, zone binding and the audit run only on the first GET, so postbacks and
            // callbacks keep the user's dates and selection.
            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("EmployeesList");
                Session["ReportAccessZonesCapacity"] = null;

                ASPxDateEditStart.Date = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
                ASPxDateEditEnd.Date = DateTime.Now;

                InitData();
            }
        }

        private void loadLanguageResources()
        {
            UpdateBreadcrumbText(Resx.PeopleCounting, Resx.LotationControl);
            SetActiveMenuItems("ParentCountPeople", "ReportAccessZonesCapacity");


            Label28.Text = Resx.LotationControl;
            ASPxLabelStart.Text = Resx.StartDate + ':';
            ASPxLabelEnd.Text = Resx.EndDate + ':';
            ASPxButtonReport.Text = Resx.GenerateReport;
        }

        private void InitData()
        {
            AccessZoneList = TimeTrackLogic.Logic.Database.GetAllAccessZoneDto(true);

            // ValueField is the zone id, which the click handler later parses with Guid.Parse.
            ASPxComboBoxAccessZones.DataSource = AccessZoneList;
            ASPxComboBoxAccessZones.ValueField = "IdAccessZones";
            ASPxComboBoxAccessZones.TextField = "Name";
            ASPxComboBoxAccessZones.DataBind();
        }

        private void GenerateReport()
        {
            // Null and empty both count as no data: the viewer is hidden and only an info alert is
            // shown.
            if (ReportAccessZonesCapacityList == null || ReportAccessZonesCapacityList.Count == 0)
            {
                ASPxWebDocumentViewer1.Visible = false;
                ShowAlertBox(Resx.ThereArentDataToGenerateTheReport, "Info");
            }
            else
            {
                XtraReportAccessZonesCapacity report = new XtraReportAccessZonesCapacity(TimeTrackLogic.Logic);
                report.addReportData(ReportAccessZonesCapacityList, SharedUtils.DateTimeToStringOnlyDate(ASPxDateEditStart.Date) + " - " + SharedUtils.DateTimeToStringOnlyDate(ASPxDateEditEnd.Date), TimeTrackLogic.BrandConfig);
                ASPxWebDocumentViewer1.Visible = true;
                CachedReportSourceWeb cachedReportSourceWeb = new CachedReportSourceWeb(report);
                ASPxWebDocumentViewer1.OpenReport(cachedReportSourceWeb);
            }
        }

        protected void ButtonGenerateReport_Click(object sender, EventArgs e)
        {
            if (ASPxDateEditStart.Date > ASPxDateEditEnd.Date)
            {
                ShowAlertBox(Resx.TheStartDateMayNotExceedTheEndDate, "Error");
                return;
            }

            if(ASPxComboBoxAccessZones.SelectedItem == null)
            {
                ShowAlertBox("Tem de escolher uma zona", "Error");
                return;
            }

            try
            {
                DateTime initialDate = ASPxDateEditStart.Date.Date;
                // Both bounds are cut to midnight and the end moves one day on. For example, an
                // end of the 20th at 09:15 becomes the 21st at 00:00, so the whole 20th falls
                // before it.
                DateTime endDate = ASPxDateEditEnd.Date.Date.AddDays(1);

                ReportAccessZonesCapacityList = TimeTrackLogic.Logic.Database.GetReportAccessZonesCapacityListDto(new List<Guid>(){ Guid.Parse(ASPxComboBoxAccessZones.SelectedItem.Value.ToString()) }, initialDate, endDate);

                GenerateReport();
            }
            catch (Exception ex)
            {
                // Failures are only logged, and the user sees no alert.
                Shared.Log.Error("", ex);
            }
        }
    }
}
