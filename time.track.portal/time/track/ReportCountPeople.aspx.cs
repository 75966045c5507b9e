/*
 * Builds a people-count report for the selected devices over a date range and opens it in a
 * DevExpress document viewer. On first load the dates are set to the current month so far, and the
 * device list, kept in session, is bound to a list box inside a drop-down. The button click maps
 * the selected items back to those devices, queries count rows, appends a totals row and calls
 * GenerateReport. The rows are stored in session between the query and GenerateReport.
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
    public partial class ReportCountPeople : BasePageExtended
    {
        /// <summary>
        /// The device list is kept in session so the click handler can map the ids the list box
        /// posts back to full DTOs.
        /// </summary>
        public List<DeviceWithInbioDto> DeviceWithInbioList
        {
            get => GetSessionValue<List<DeviceWithInbioDto>>("DeviceWithInbioList");
            set => SetSessionValue("DeviceWithInbioList", value);
        }

        public List<ReportCountPeopleDto> ReportCountPeopleList
        {
            get => GetSessionValue<List<ReportCountPeopleDto>>("ReportCountPeopleList");
            set => SetSessionValue("ReportCountPeopleList", value);
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!ValidateUserAccess(Oids.idFunctionsPortalAccessCountPeopleReportCountPeople))
                return;

            loadLanguageResources();

            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("EmployeesList");
                Session["ReportCountPeople"] = null;

                ASPxDateEditStart.Date = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
                ASPxDateEditEnd.Date = DateTime.Now;

                InitData();
            }
        }

        private void loadLanguageResources()
        {
            UpdateBreadcrumbText(Resx.PeopleCounting, Resx.CountEntriesExits);
            SetActiveMenuItems("ParentCountPeople", "ReportCountPeople");


            Label28.Text = Resx.CountEntriesExits;
            ASPxLabel1.Text = Resx.Devices + ':';
            ASPxLabelStart.Text = Resx.StartDate + ':';
            ASPxLabelEnd.Text = Resx.EndDate + ':';
            ASPxButtonReport.Text = Resx.GenerateReport;
        }

        private void InitData()
        {
            // Starts from an empty list rather than null; GenerateReport treats both the same.
            ReportCountPeopleList = new List<ReportCountPeopleDto>();

            DeviceWithInbioList = TimeTrackLogic.Logic.GetDeviceWithInbioDtos();

            // The list box sits inside the drop-down's template, so it is looked up by ID rather
            // than referenced as a field, and it is rebound from the session list.
            ASPxListBox listBox = (ASPxListBox)ASPxDropDownEdit1.FindControl("listBox");
            listBox.Items.Clear();
            listBox.DataSource = DeviceWithInbioList;
            listBox.DataBind();
        }

        private void GenerateReport()
        {
            if (ReportCountPeopleList == null || ReportCountPeopleList.Count == 0)
            {
                ASPxWebDocumentViewer1.Visible = false;
                ShowAlertBox(Resx.ThereArentDataToGenerateTheReport, "Info");
            }
            else
            {
                // Resx.Device is passed both to the constructor and to addReportData. The by-zone
                // page builds the same report type with Resx.Zone instead.
                XtraReportCountPeople report = new XtraReportCountPeople(TimeTrackLogic.Logic, Resx.Device);
                report.addReportData(ReportCountPeopleList, SharedUtils.DateTimeToStringOnlyDate(ASPxDateEditStart.Date) + " - " + SharedUtils.DateTimeToStringOnlyDate(ASPxDateEditEnd.Date), Resx.Device, TimeTrackLogic.BrandConfig);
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
            try
            {
                ASPxListBox listBox = (ASPxListBox)ASPxDropDownEdit1.FindControl("listBox");

                // With no selection the user gets a warning and no query is run.
                if (listBox.SelectedItems.Count == 0)
                {
                    ShowAlertBox(Resx.YouMustSelectADevice, "Warning");
                    return;
                }

                // 1) Converter e validar a seleção em DeviceDoorsSelectionDto
                var requestList = SharedUtils.BuildDoorsInbioList(
                    listBox.SelectedItems.Cast<ListEditItem>()
                        .Select((ListEditItem i) => i.Value?.ToString() ?? "")
                        .Select((string id) => DeviceWithInbioList.FirstOrDefault(x => x.Id == id))
                        .Where(x => x != null)
                        .ToList()
                );

                // The start is cut to midnight of its day, while the end bound comes from
                // SharedUtils.GetEndDay applied to the picked end date.
                DateTime initialDate = ASPxDateEditStart.Date.Date;
                DateTime endDate = SharedUtils.GetEndDay(ASPxDateEditEnd.Date);

                // requestList comes from the selected item values. A null value becomes "", each
                // value is matched against Id in the session device list, and values with no match
                // are dropped before BuildDoorsInbioList. Only IdDevices from its result reach the
                // query. The radio list value goes in as an int, and a null value converts to 0.
                ReportCountPeopleList = TimeTrackLogic.Logic.Database.GetReportCountPeopleListDto(requestList.Select(x => x.IdDevices).ToList(), initialDate, endDate, Convert.ToInt32(ASPxRadioButtonList.Value));
                if (ReportCountPeopleList.Count > 0)
                {
                    // Appends one summary row named Resx.Total whose columns H0 to H23 and Total
                    // are sums over all device rows. For example, rows with H8 = 3 and H8 = 5 give
                    // a total H8 of 8. It is added to the session list itself, so the report
                    // prints it as the last row.
                    ReportCountPeopleDto total = new ReportCountPeopleDto() { DeviceName = Resx.Total };
                    foreach(ReportCountPeopleDto r in ReportCountPeopleList)
                    {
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
                    ReportCountPeopleList.Add(total);
                }

                // The total row is only added to a non-empty list, so this is true only when the
                // query found nothing. In that case GenerateReport is not reached.
                if (ReportCountPeopleList.Count == 0)
                {
                    ShowAlertBox(Resx.ThereArentDataToGenerateTheReport, "Info");
                    return;
                }

                GenerateReport();
            }
            catch (Exception ex)
            {
                // Errors are only logged, with no alert to the user.
                Shared.Log.Error("", ex);
            }
        }
    }
}
