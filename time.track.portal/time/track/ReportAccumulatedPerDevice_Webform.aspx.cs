/*
 * Runs a per-device report page: on first load it fills the date editors from the shared filters
 * and builds empty result and device tables plus the device list box. On the report button it
 * writes a consult audit, checks the date range and the device selection, then passes the selected
 * device ids to ConsultData for the chosen whole days. The two filled tables are stored in the
 * page's result and selectedDevices fields, sorted by date, and read by GenerateReport, which
 * hands them to the report shown in the document viewer.
 */
using System;
using System.Data;
using System.Collections;
using DevExpress.Web;
using DevExpress.Web.ASPxTreeList;
using time.track.logic;
using time.track.logic.Dtos;
using DevExpress.Web.Data;
using time.track.utils.ReportViewModel;
using Resources = time.track.resources.Resources;
using DevExpress.XtraReports.UI;
using DevExpress.XtraReports.Web;
using Reporting;


namespace time.track
{
    public partial class ReportAccumulatedPerDevice : BasePageExtended
    {

        /// <summary>
        /// The access check comes first; when it fails the page returns before any label, audit,
        /// date or list box is set.
        /// </summary>
        private void Page_Load(object sender, EventArgs e)
        {
            if (!ValidateUserAccess(Oids.idFunctionstimetrackPortalReportsAccumulatedPerWeek))
            {
                return;
            }

            loadLanguageResources();
            // Audit, dates and list box are set only on the first GET, so postbacks and viewer
            // callbacks keep the user's dates and device selection.
            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("ReportAccumulatedPerDevice", "");
                // The editors start from the range last saved on the shared employee details by
                // any report page that stores it.
                ASPxDateEdit1.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
                ASPxDateEdit2.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;
                InitData();
            }
        }

        private void loadLanguageResources()
        {
            UpdateBreadcrumbText(Resources.Localization.Resx.Devices, Resources.Localization.Resx.ReportAccumulatedPerDevice);

            SetActiveMenuItems("ParentDevices", "ReportAccumulatedPerDevice");

            PageHeaderLabel.Text = Resources.Localization.Resx.ReportAccumulatedPerDevice;
            // The selector label reads Devices, because this page picks from a device list rather
            // than the employee tree.
            ASPxLabel1.Text = Resources.Localization.Resx.Devices + ":";
            ASPxLabel3.Text = Resources.Localization.Resx.StartDate + ":";
            ASPxLabel2.Text = Resources.Localization.Resx.EndDate + ":";
            ASPxButtonReport.Text = Resources.Localization.Resx.SeeReport;
        }

        /// <summary>
        /// Builds the empty result and device tables with the columns the report expects, then
        /// fills the device list box with the user's enabled devices. Items are cleared before
        /// binding so they don't pile up.
        /// </summary>
        private void InitData()
        {
            result = new DataTable();
            result.Columns.Add("idEmployee", typeof(string));
            result.Columns.Add("number", typeof(int));
            result.Columns.Add("name", typeof(string));
            result.Columns.Add("depName", typeof(string));
            result.Columns.Add("date", typeof(string));
            result.Columns.Add("weekDayName", typeof(string));
            result.Columns.Add("weekCalc", typeof(int));
            result.Columns.Add("movEntry1", typeof(string));
            result.Columns.Add("movExit1", typeof(string));
            result.Columns.Add("movEntry2", typeof(string));
            result.Columns.Add("movExit2", typeof(string));
            result.Columns.Add("movEntry3", typeof(string));
            result.Columns.Add("movExit3", typeof(string));
            result.Columns.Add("movEntry4", typeof(string));
            result.Columns.Add("movExit4", typeof(string));
            result.Columns.Add("movEntry5", typeof(string));
            result.Columns.Add("movExit5", typeof(string));
            result.Columns.Add("expectedHours", typeof(string));
            result.Columns.Add("efectiveHours", typeof(string));
            result.Columns.Add("extraHours", typeof(string));
            result.Columns.Add("late", typeof(string));
            result.Columns.Add("extraInfo", typeof(string));
            result.Columns.Add("absenceInfo", typeof(string));
            result.Columns.Add("hasErrors", typeof(string));
            result.Columns.Add("HoursExpectedWork", typeof(float));
            result.Columns.Add("HoursEfectiveWork", typeof(float));
            result.Columns.Add("HoursLateTime", typeof(float));
            result.Columns.Add("HoursExtra", typeof(float));
            selectedDevices = new DataTable();
            selectedDevices.Columns.Add("idEmployee", typeof(string));
            selectedDevices.Columns.Add("number", typeof(string));
            selectedDevices.Columns.Add("name", typeof(string));
            selectedDevices.Columns.Add("depName", typeof(string));

            // The list box sits inside the drop-down edit and is looked up by the id "listBox";
            // the click handler uses the same lookup to read the selection.
            ASPxListBox listBox = (ASPxListBox)ASPxDropDownEdit1.FindControl("listBox");
            listBox.Items.Clear();
            listBox.DataSource = TimeTrackLogic.Logic.EmployeeDetails.DeviceEnabledWithoutSystemList;
            // IdDevices becomes each item's Value, which the click handler turns into the device
            // id strings sent to ConsultData.
            listBox.ValueField = "IdDevices";
            listBox.TextField = "name";
            listBox.DataBind();
        }

        private void GenerateReport()
        {
            // The null test comes first so Rows is never read on a missing table; an empty table
            // hides the viewer and shows the no-data message.
            if (result == null || result.Rows.Count == 0)
            {
                ASPxWebDocumentViewer1.Visible = false;
                ShowAlertBox(Resources.Localization.Resx.ThereArentDataToGenerateTheReport, "Info");
                return;
            }

            var xtraReport = new XtraReportAccumulatedPerDevice(
               TimeTrackLogic.Logic
           );

            // The report gets the editors' own dates, not the normalised range used for the query;
            // a start typed as 10:30 is queried from 00:00 but passed here as 10:30.
            xtraReport.addData(
                selectedDevices,
                result,
                ASPxDateEdit1.Date,
                ASPxDateEdit2.Date,
                Resources.Localization.Resx.ReportAccumulatedPerDevice,
                TimeTrackLogic.BrandConfig
            );

            // The viewer is made visible only on this path, after the report has data.
            ASPxWebDocumentViewer1.Visible = true;
            CachedReportSourceWeb report = new CachedReportSourceWeb(xtraReport);
            ASPxWebDocumentViewer1.OpenReport(report);
        }

        protected void ButtonGenerateReport_Click(object sender, EventArgs e)
        {
            // The consult audit is written in four languages before any check, so an attempt with
            // an invalid range or no device selected is logged as well.
            string pt = string.Format(time.track.logic.Shared.Rm_GetString("ConsultReport", "PT"), time.track.logic.Shared.Rm_GetString("ReportAccumulatedPerDevice", "PT"), ASPxDropDownEdit1.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);
            string en = string.Format(time.track.logic.Shared.Rm_GetString("ConsultReport", "EN"), time.track.logic.Shared.Rm_GetString("ReportAccumulatedPerDevice", "EN"), ASPxDropDownEdit1.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);
            string fr = string.Format(time.track.logic.Shared.Rm_GetString("ConsultReport", "FR"), time.track.logic.Shared.Rm_GetString("ReportAccumulatedPerDevice", "FR"), ASPxDropDownEdit1.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);
            string es = string.Format(time.track.logic.Shared.Rm_GetString("ConsultReport", "ES"), time.track.logic.Shared.Rm_GetString("ReportAccumulatedPerDevice", "ES"), ASPxDropDownEdit1.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);
            // The audit records the current user's id with the "Portal" origin, next to the four
            // formatted texts.
            TimeTrackLogic.Logic.Core.addSystemAudit("4a6e396f-1d89-4f5d-b315-097aa408b859", pt, en, fr, es, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");

            // The range check runs after the audit, so a refused range has already been logged.
            if (ASPxDateEdit1.Date > ASPxDateEdit2.Date)
            {
                ShowAlertBox(Resources.Localization.Resx.TheStartDateMayNotExceedTheEndDate, "Error");
                return;
            }

            try
            {
                // The dates are saved before the device check, so they are remembered even when
                // the report is refused.
                TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = ASPxDateEdit1.Date;
                TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = ASPxDateEdit2.Date;
                ASPxListBox listBox = (ASPxListBox)ASPxDropDownEdit1.FindControl("listBox");
                // With no device picked the method returns before the tables are replaced, so the
                // previous run's fields stay as they were.
                if (listBox.SelectedItems.Count == 0)
                {
                    ShowAlertBox(Resources.Localization.Resx.YouMustSelectADevice, "Error");
                    return;
                }

                // New tables replace the results of any earlier run; an exception before
                // GenerateReport leaves them empty.
                result = new DataTable();
                selectedDevices = new DataTable();
                DateTime data1 = ASPxDateEdit1.Date;
                DateTime data2 = ASPxDateEdit2.Date;
                // The time part is normalised so the query covers whole days, from 00:00:00 on the
                // start date to 23:59:59 on the end date.
                data1 = new DateTime(data1.Year, data1.Month, data1.Day, 0, 0, 0);
                data2 = new DateTime(data2.Year, data2.Month, data2.Day, 23, 59, 59);

                System.Collections.ArrayList devicesSelected = new System.Collections.ArrayList();
                // Each selected item adds one entry, so this list has as many entries as
                // SelectedItems.
                foreach (ListEditItem item in listBox.SelectedItems)
                {
                    devicesSelected.Add((item.Value).ToString());
                }

                // After the selection check above there is at least one device, so this branch is
                // taken whenever the code gets this far without an exception.
                if (devicesSelected.Count > 0)
                {
                    DataTable calcdata = new DataTable();
                    DataTable selectedDataTable = new DataTable();
                    // ConsultData fills both tables through ref; the device table supplies the
                    // report's group headers.
                    Reporting.logicReportAccumulatedPerDevice.ConsultData(TimeTrackLogic.Logic, devicesSelected, data1, data2, ref calcdata, ref selectedDataTable);

                    // Rows are sorted by date ascending as text. If the table has no date column,
                    // the sort throws and the unsorted table is kept.
                    try
                    {
                        // The first ToTable copies the table through its default view before a
                        // sort order is set on that view.
                        calcdata = calcdata.DefaultView.ToTable();
                        DataView dv = calcdata.DefaultView;
                        dv.Sort = "date asc";
                        calcdata = dv.ToTable();
                    }
                    catch
                    {
                    }

                    // The fields are assigned only after ConsultData and the sort, so
                    // GenerateReport always reads this run's tables.
                    result = calcdata;
                    selectedDevices = selectedDataTable;
                    GenerateReport();
                }

            }
            catch (Exception ex)
            {
                // Errors are only logged with an empty message; no alert is shown and the viewer
                // keeps its previous state.
                Log.Error("", ex);
            }

        }
    }
}
