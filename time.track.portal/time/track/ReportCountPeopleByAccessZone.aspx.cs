/*
 * Builds a people-count report for a single access zone. The zone is resolved to its devices,
 * their counts are fetched for the date range, every row is relabelled with the zone name, and a
 * totals row is appended before the report opens in the document viewer. Page_Load sets default
 * dates and binds the zone combo box on first load only. The click handler validates the inputs,
 * runs both queries and calls GenerateReport. The zone list and the result rows are kept in
 * session between postbacks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI;
using time.track.logic;
using time.track.logic.Dtos;
using DevExpress.Web;
using time.track.resources.Resources.Localization;
using time.track.utils;
using DevExpress.XtraReports.Web;
using SharedUtils = time.track.logic.SharedUtils;
using Shared = time.track.utils.Shared;

namespace time.track
{
    public partial class ReportCountPeopleByAccessZone : BasePageExtended
    {
        /// <summary>
        /// Uses the same session key as the access-zone capacity page, so each page's InitData
        /// replaces the list the other one stored.
        /// </summary>
        public List<AccessZoneDto> AccessZoneList
        {
            get => GetSessionValue<List<AccessZoneDto>>("AccessZoneList");
            set => SetSessionValue("AccessZoneList", value);
        }

        public List<ReportCountPeopleDto> ReportCountPeopleByAccessZoneList
        {
            get => GetSessionValue<List<ReportCountPeopleDto>>("ReportCountPeopleByAccessZoneList");
            set => SetSessionValue("ReportCountPeopleByAccessZoneList", value);
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!ValidateUserAccess(Oids.idFunctionsPortalAccessCountPeopleReportCountPeopleByAccessZone))
                return;

            loadLanguageResources();

            // No Session entry is cleared here. Only the audit, the default dates and the zone
            // binding run, and only on the first GET.
            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("EmployeesList");
                
                ASPxDateEditStart.Date = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
                ASPxDateEditEnd.Date = DateTime.Now;

                InitData();
            }
        }

        private void loadLanguageResources()
        {
            UpdateBreadcrumbText(Resx.PeopleCounting, Resx.CountByZone);
            SetActiveMenuItems("ParentCountPeople", "ReportCountPeopleByAccessZone");


            Label28.Text = Resx.CountByZone;
            ASPxLabelStart.Text = Resx.StartDate + ':';
            ASPxLabelEnd.Text = Resx.EndDate + ':';
            ASPxButtonReport.Text = Resx.GenerateReport;
        }

        private void InitData()
        {
            ReportCountPeopleByAccessZoneList = new List<ReportCountPeopleDto>();

            AccessZoneList = TimeTrackLogic.Logic.Database.GetAllAccessZoneDto(true);

            ASPxComboBoxAccessZones.DataSource = AccessZoneList;
            ASPxComboBoxAccessZones.ValueField = "IdAccessZones";
            ASPxComboBoxAccessZones.TextField = "Name";
            ASPxComboBoxAccessZones.DataBind();
        }

        private void GenerateReport()
        {
            if (ReportCountPeopleByAccessZoneList == null || ReportCountPeopleByAccessZoneList.Count == 0)
            {
                ASPxWebDocumentViewer1.Visible = false;
                ShowAlertBox(Resx.ThereArentDataToGenerateTheReport, "Info");
            }
            else
            {
                // Uses the same report type as ReportCountPeople, given Resx.Zone where that page
                // passes Resx.Device.
                XtraReportCountPeople report = new XtraReportCountPeople(TimeTrackLogic.Logic, Resx.Zone);
                report.addReportData(ReportCountPeopleByAccessZoneList, SharedUtils.DateTimeToStringOnlyDate(ASPxDateEditStart.Date) + " - " + SharedUtils.DateTimeToStringOnlyDate(ASPxDateEditEnd.Date), Resx.Zone, TimeTrackLogic.BrandConfig);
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

            // The combo box must have a selection. Its value is the zone id bound in InitData and
            // is parsed as a Guid below.
            if (ASPxComboBoxAccessZones.SelectedItem == null)
            {
                ShowAlertBox("Tem de escolher uma zona", "Error");
                return;
            }

            try
            {
                DateTime fromDate = ASPxDateEditStart.Date.Date;
                // The start is cut to midnight, and the end bound comes from
                // SharedUtils.GetEndDay, as on ReportCountPeople, rather than by adding a day as
                // the capacity page does.
                DateTime toDate = SharedUtils.GetEndDay(ASPxDateEditEnd.Date);

                var accessZoneDeviceList = TimeTrackLogic.Logic.Database.GetAccessZoneDeviceListDtoByAccessZone(Guid.Parse(ASPxComboBoxAccessZones.SelectedItem.Value.ToString()));
                // A zone with no devices gets the no-data alert and no count query. The session
                // result list keeps whatever it held before.
                if(accessZoneDeviceList == null || accessZoneDeviceList.Count == 0)
                {
                    ShowAlertBox(Resx.ThereArentDataToGenerateTheReport, "Info");
                }
                else
                {
                    // Counts are fetched for the ids of all the zone's devices. The radio list
                    // value is passed as an int, or 0 when it is null.
                    ReportCountPeopleByAccessZoneList = TimeTrackLogic.Logic.Database.GetReportCountPeopleByDayListDto(accessZoneDeviceList.Select(x => x.IdDevices).ToList(), fromDate, toDate, Convert.ToInt32(ASPxRadioButtonList.Value));
                    if (ReportCountPeopleByAccessZoneList.Count > 0)
                    {
                        ReportCountPeopleDto total = new ReportCountPeopleDto() { DeviceName = Resx.Total };
                        foreach (ReportCountPeopleDto r in ReportCountPeopleByAccessZoneList)
                        {
                            // Every row's DeviceName is overwritten with the zone's display text,
                            // so the report shows the zone rather than each device. The total row
                            // keeps Resx.Total because it is created separately and added after
                            // the loop.
                            r.DeviceName = ASPxComboBoxAccessZones.Text;

                            // These are column sums over all rows. For example, two rows with H14
                            // = 4 and H14 = 6 give a total H14 of 10.
                            total.H0 += r.H0;
                            total.H1 += r.H1;
                            total.H2 += r.H2;
                            total.H3 += r.H3;
                            total.H4 += r.H4;
                            total.H5 += r.H5;
                            total.H6 += r.H6;
                            total.H7 += r.H7;
                            total.H8 += r.H8;
                            total.H9 += r.H9;
                            total.H10 += r.H10;
                            total.H11 += r.H11;
                            total.H12 += r.H12;
                            total.H13 += r.H13;
                            total.H14 += r.H14;
                            total.H15 += r.H15;
                            total.H16 += r.H16;
                            total.H17 += r.H17;
                            total.H18 += r.H18;
                            total.H19 += r.H19;
                            total.H20 += r.H20;
                            total.H21 += r.H21;
                            total.H22 += r.H22;
                            total.H23 += r.H23;
                            total.Total += r.Total;
                        }
                        ReportCountPeopleByAccessZoneList.Add(total);
                    }

                    // Called whether or not rows came back; with an empty result, GenerateReport
                    // shows the no-data alert itself.
                    GenerateReport();
                }
            }
            catch (Exception ex)
            {
                // Failures, including a zone value that Guid.Parse rejects, are only logged, with
                // no alert to the user.
                Shared.Log.Error("", ex);
            }
        }
    }
}
