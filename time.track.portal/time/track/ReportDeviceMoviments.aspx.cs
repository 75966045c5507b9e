/*
 * Page for generating a report of movements recorded by selected devices over a date range. On
 * first load it restores the start and end dates from the shared EmployeeDetails filters and fills
 * the device list box inside ASPxDropDownEdit1; later loads only re-apply localized labels. The
 * Generate button writes a system audit entry, checks the dates and the device selection, and
 * builds a quoted, comma-separated string of device ids. It then queries movements into
 * dtResultReportDeviceMoviments and calls GenerateReport, which hands that table to an
 * XtraReportDeviceMoviments shown in ASPxWebDocumentViewer1. The chosen dates are written back to
 * EmployeeDetails so the next first load starts from them.
 */
using DevExpress.Web;
using DevExpress.XtraReports.UI;
using DevExpress.XtraReports.Web;
using System;
using System.Data;
using time.track.logic;
using Localization = time.track.resources.Resources.Localization;
using time.track.utils;
using Shared = time.track.utils.Shared;

namespace time.track
{
    public partial class ReportDeviceMoviments : BasePageExtended
    {
        /// <summary>
        /// Access is checked before anything else; when ValidateUserAccess fails the method returns
        /// without loading labels or data. Labels are reapplied on every request, while date
        /// defaults and list binding happen only on the first non-callback GET, so postbacks keep
        /// the user's selections.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!ValidateUserAccess(Oids.idFunctionstimetrackPortalReportsAccumulatedPerWeek))
            {
                return;
            }

            loadLanguageResources();

            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("ReportDeviceMoviments");

                ASPxDateEdit1.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
                ASPxDateEdit2.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;

                InitData();
            }
        }

        private void loadLanguageResources()
        {
            this.UpdateBreadcrumbText(Localization.Resx.Devices, Localization.Resx.DevicesMovements);
            this.SetActiveMenuItems("ParentDevices", "DevicesMovements");
            PageHeaderLabel.Text = Localization.Resx.DevicesMovements;
            ASPxLabel1.Text = Localization.Resx.Devices + ":";
            ASPxLabel3.Text = Localization.Resx.StartDate + ":";
            ASPxLabel2.Text = Localization.Resx.EndDate + ":";
            ASPxButtonReport.Text = Localization.Resx.GenerateReport;
        }

        /// <summary>
        /// Clears the result table and binds the list box found by the id "listBox" inside the
        /// drop-down. ValueField is IdDevices, so each item's Value is what the click handler later
        /// parses as a Guid.
        /// </summary>
        private void InitData()
        {
            dtResultReportDeviceMoviments = new System.Data.DataTable();
            // ASPxDropDownEdit1
            ASPxListBox ddn = (ASPxListBox)ASPxDropDownEdit1.FindControl("listBox");
            ddn.Items.Clear();
            ddn.DataSource = TimeTrackLogic.Logic.EmployeeDetails.DeviceEnabledWithoutSystemList;
            ddn.ValueField = "IdDevices";
            ddn.TextField = "name";
            ddn.DataBind();
        }

        private void GenerateReport()
        {
            // When the table is null or has zero rows, the viewer is hidden and an info alert is
            // shown instead of opening an empty report.
            if (dtResultReportDeviceMoviments == null || dtResultReportDeviceMoviments.Rows.Count == 0)
            {
                ASPxWebDocumentViewer1.Visible = false;
                ShowAlertBox(Localization.Resx.ThereArentDataToGenerateTheReport, "Info");
                return;
            }
            XtraReportDeviceMoviments _xtraReportEmployeeWorkHours = new XtraReportDeviceMoviments(TimeTrackLogic.Logic);
            _xtraReportEmployeeWorkHours.addData(dtResultReportDeviceMoviments, ASPxDateEdit1.Date, ASPxDateEdit2.Date, TimeTrackLogic.BrandConfig);
            ASPxWebDocumentViewer1.Visible = true;
            // The filled report is wrapped in a CachedReportSourceWeb and opened in the viewer
            // made visible just above.
            CachedReportSourceWeb _reportSource = new CachedReportSourceWeb(_xtraReportEmployeeWorkHours);
            ASPxWebDocumentViewer1.OpenReport(_reportSource);
        }

        protected void ButtonGenerateReport_Click(object sender, EventArgs e)
        {

            // Regista RT Auditoria
            var logStatus = string.Format(time.track.logic.Shared.Rm_GetString("ConsultReport", "PT"), Shared.Rm_GetString("ReportDeviceMoviments", "PT"), ASPxDropDownEdit1.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);
            // The same audit text is formatted once per language code: PT on the line above, then
            // EN, FR and ES. Each uses the drop-down text and both date texts as arguments, and
            // all four are passed to addSystemAudit.
            var logStatus_EN = string.Format(time.track.logic.Shared.Rm_GetString("ConsultReport", "EN"), Shared.Rm_GetString("ReportDeviceMoviments", "EN"), ASPxDropDownEdit1.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);
            var logStatus_FR = string.Format(time.track.logic.Shared.Rm_GetString("ConsultReport", "FR"), Shared.Rm_GetString("ReportDeviceMoviments", "FR"), ASPxDropDownEdit1.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);
            var logStatus_ES = string.Format(time.track.logic.Shared.Rm_GetString("ConsultReport", "ES"), Shared.Rm_GetString("ReportDeviceMoviments", "ES"), ASPxDropDownEdit1.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);
            // The audit entry is written before any validation, so it is recorded even when the
            // date or device check below rejects the request.
            TimeTrackLogic.Logic.Core.addSystemAudit("4a6e396f-1d89-4f5d-b315-097aa408b859", logStatus, logStatus_EN, logStatus_FR, logStatus_ES, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");

            if (ASPxDateEdit1.Date > ASPxDateEdit2.Date)
            {
                // aviso o utilizador indicando que o filtro Início não pode ser maior que o filtro Fim;
                ShowAlertBox(Localization.Resx.TheStartDateMayNotExceedTheEndDate, "Warning");
            }
            else
            {
                try
                {
                    // Dates are saved to the shared filters before the device check, so they
                    // persist even if no device is selected; Page_Load reads them back on the next
                    // first load.
                    TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = ASPxDateEdit1.Date;
                    TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = ASPxDateEdit2.Date;
                    // ASPxDropDownEdit1 - indicar ao utilizador que tem de escolher pelo menos um Equipamento
                    ASPxListBox ddn = (ASPxListBox)ASPxDropDownEdit1.FindControl("listBox");
                    if (ddn.SelectedItems.Count == 0)
                    {
                        ShowAlertBox(Localization.Resx.YouMustSelectADevice, "Warning");
                        return;
                    }
                    dtResultReportDeviceMoviments = new System.Data.DataTable();
                    DateTime _dayStart = ASPxDateEdit1.Date;
                    DateTime _dayEnd = ASPxDateEdit2.Date;
                    // The range is widened to whole days. A start of 14:30 becomes 00:00:00 of
                    // that day and the end becomes 23:59:59 of its day, so movements on the end
                    // day are included.
                    _dayStart = new DateTime(_dayStart.Year, _dayStart.Month, _dayStart.Day, 0, 0, 0);
                    _dayEnd = new DateTime(_dayEnd.Year, _dayEnd.Month, _dayEnd.Day, 23, 59, 59);

                    string _devViewName = "";
                    // Builds a list such as 'g1', 'g2' from the selected items. Items whose value
                    // is the all-zero GUID text are skipped, and values Guid.TryParse rejects are
                    // dropped silently. Only parsed GUIDs, re-rendered by Guid.ToString in
                    // hyphenated form, reach the string. If every item is skipped, the string
                    // stays empty.
                    foreach (ListEditItem _i in ddn.SelectedItems)
                    {
                        if (_i.Value.ToString() != "00000000-0000-0000-0000-000000000000")
                        {
                            Guid _idDevice;
                            if (!Guid.TryParse(_i.Value.ToString(), out _idDevice))
                            {
                                continue;
                            }
                            if (_devViewName != "")
                            {
                                _devViewName += ", ";
                            }
                            _devViewName += "'" + _idDevice.ToString() + "'";
                        }
                    }

                    // The second argument is passed as true. The returned table replaces the one
                    // created above, and GenerateReport decides whether it has rows to show.
                    dtResultReportDeviceMoviments = TimeTrackLogic.Logic.DbMethods.GetMovimentsFromDeviceReport(_devViewName, true, _dayStart, _dayEnd); 
                    GenerateReport();
                }
                catch (Exception ex)
                {
                    // Any exception is only logged; no alert is shown and the viewer keeps its
                    // previous state.
                    Shared.Log.Error(@"", ex);
                }
            }
        }

    }
}
