/*
 * Builds a movements-by-zone report page. On first load it restores the employee's saved date
 * filters and fills the zone check list from TimeTrackLogic, with an extra "all" entry at the top.
 * Clicking generate writes an audit entry in four languages, checks the date range and the zone
 * selection, and saves the dates back as the employee's filters. It then asks
 * logicReportMovementsByZone.ConsultData for the movement rows and the matching zone rows. The
 * rows are sorted by date, kept in dtResultMovementsZones and selectedZones, and GenerateReport
 * hands both to XtraReportMovementsByZone, which the web document viewer shows.
 */
using System;
using System.Collections;
using System.Data;
using DevExpress.Web;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.Web;
using time.track.resources.Resources.Localization;
using time.track.utils;
using time.track.logic;
using DevExpress.XtraReports.UI;

namespace time.track
{
    public partial class ReportMovementsByZone : BasePageExtended
    {

        /// <summary>
        /// The access check runs first on every request; when it fails, the page returns before any
        /// label, date or list is set.
        /// </summary>
        private void Page_Load(object sender, EventArgs e)
        {
            if (!ValidateUserAccess(Oids.idFunctionstimetrackPortalReportsAccumulatedPerWeek)) return;

            // Labels are refreshed on every request, postbacks included, because the localized
            // texts are assigned in code rather than kept from the first load.
            loadLanguageResources();
            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("ReportMovementsByZone");
                // The pickers start from the filters stored on EmployeeDetails, which the generate
                // click overwrites, so the last range used comes back on the next visit.
                ASPxDateEdit1.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
                ASPxDateEdit2.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;
                InitData();
            }
        }

        private void loadLanguageResources()
        {
            UpdateBreadcrumbText(Resx.Reports, Resx.MovementsByZone);
            SetActiveMenuItems("ParentReports", "MovementsByZone");

            PageHeaderLabel.Text = Resx.MovementsByZone;
            ASPxLabel1.Text = Resx.Zones + ":";
            ASPxLabel3.Text = Resx.StartDate + ":";
            ASPxLabel2.Text = Resx.EndDate + ":";

            ASPxButtonReport.Text = Resx.GenerateReport;
        }

        /// <summary>
        /// Resets both result tables and rebinds the list box found inside the drop-down by the id
        /// "listBox". Each item's value is the zone id and its text is the zone name.
        /// </summary>
        private void InitData()
        {
            dtResultMovementsZones = new DataTable();
            selectedZones = new DataTable();
            var chkListZones = (ASPxListBox)ASPxDropDownEdit1.FindControl("listBox");
            GetZones();
            chkListZones.Items.Clear();
            chkListZones.DataSource = dtZones;
            chkListZones.ValueField = "idZones";
            chkListZones.TextField = "name";
            chkListZones.DataBind();
        }

        private void GetZones()
        {
            dtZones = TimeTrackLogic.Logic.DbMethods.GetZones("", true);
            // A synthetic row with the localized "all" caption is inserted at index 0 so it
            // appears first in the list; the click handler drops that same id again before
            // querying.
            var row = dtZones.NewRow();
            row["idZones"] = "00000000-0000-0000-0000-000000000000";
            row["name"] = Resx.AllM;
            dtZones.Rows.InsertAt(row, 0);
        }

        private void GenerateReport()
        {
            // Null or empty results hide the viewer, so an earlier report is not left on screen,
            // and show an info alert instead.
            if (dtResultMovementsZones == null || dtResultMovementsZones.Rows.Count == 0)
            {
                ASPxWebDocumentViewer1.Visible = false;
                ShowAlertBox(Resx.ThereArentDataToGenerateTheReport, "Info", "");
                return;
            }

            var report = new XtraReportMovementsByZone(TimeTrackLogic.Logic);
            // The report gets the zone rows, the movement rows and the raw picker dates, not the
            // whole-day bounds that the click handler used for the query.
            report.addData(selectedZones, dtResultMovementsZones, ASPxDateEdit1.Date, ASPxDateEdit2.Date, TimeTrackLogic.BrandConfig);
            ASPxWebDocumentViewer1.Visible = true;

            var reportSourceRow = new CachedReportSourceWeb(report);
            ASPxWebDocumentViewer1.OpenReport(reportSourceRow);

        }

        protected void ButtonGenerateReport_Click(object sender, EventArgs e)
        {
            // One audit text is formatted per language (PT, EN, FR, ES) from the same template,
            // using the report name, the drop-down text and both date texts. It is written before
            // any check, so rejected requests are audited as well.
            var oldInfoPT = string.Format(logic.Shared.Rm_GetString("ConsultReport", "PT"), logic.Shared.Rm_GetString("ReportMovementsByZone", "PT"), ASPxDropDownEdit1.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);
            var oldInfoEN = string.Format(logic.Shared.Rm_GetString("ConsultReport", "EN"), logic.Shared.Rm_GetString("ReportMovementsByZone", "EN"), ASPxDropDownEdit1.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);
            var oldInfoFR = string.Format(logic.Shared.Rm_GetString("ConsultReport", "FR"), logic.Shared.Rm_GetString("ReportMovementsByZone", "FR"), ASPxDropDownEdit1.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);
            var oldInfoES = string.Format(logic.Shared.Rm_GetString("ConsultReport", "ES"), logic.Shared.Rm_GetString("ReportMovementsByZone", "ES"), ASPxDropDownEdit1.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);
            TimeTrackLogic.Logic.Core.addSystemAudit("4a6e396f-1d89-4f5d-b315-097aa408b859", oldInfoPT, oldInfoEN, oldInfoFR, oldInfoES, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");

            // Equal dates pass; only a start that is later than the end is rejected.
            if (ASPxDateEdit1.Date > ASPxDateEdit2.Date)
            {
                ShowAlertBox(Resx.TheStartDateMayNotExceedTheEndDate, "Warning", "");
                return;
            }

            try
            {
                // The dates are saved as the employee's filters before the zone check, so they
                // persist even when no zone is selected.
                TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = ASPxDateEdit1.Date;
                TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = ASPxDateEdit2.Date;
                var chkListZones = (ASPxListBox)ASPxDropDownEdit1.FindControl("listBox");

                if (chkListZones.SelectedItems.Count == 0)
                {
                    ShowAlertBox(Resx.YouMustSelectADevice, "Warning", "");
                    return;
                }

                dtResultMovementsZones = new DataTable();
                selectedZones = new DataTable();

                var dateStart = ASPxDateEdit1.Date;
                var dateEnd = ASPxDateEdit2.Date;

                // Widens the range to whole days: a range from day 3 to day 5 becomes day 3 at
                // 00:00:00 through day 5 at 23:59:59.
                dateStart = new DateTime(dateStart.Year, dateStart.Month, dateStart.Day, 0, 0, 0);
                dateEnd = new DateTime(dateEnd.Year, dateEnd.Month, dateEnd.Day, 23, 59, 59);

                var selectedItems = new ArrayList();

                foreach (ListEditItem item in chkListZones.SelectedItems)
                {
                    // Skips the entry inserted by GetZones, comparing value text, so that only
                    // real zone ids reach the query.
                    if (item.Value.ToString() != "00000000-0000-0000-0000-000000000000")
                        selectedItems.Add(item.Value.ToString());
                }

                // If only the "all" entry was checked, the list is empty and the click ends
                // without building a report or showing a message.
                if (selectedItems.Count > 0)
                {
                    DataTable resultData = new DataTable();
                    DataTable selectedZone = new DataTable();
                    Reporting.logicReportMovementsByZone.ConsultData(TimeTrackLogic.Logic, selectedItems, dtZones, dateStart, dateEnd, ref resultData, ref selectedZone);
                    try
                    {
                        var dr = resultData.DefaultView;
                        // DefaultView with ToTable yields a date-ordered copy; if the sort throws,
                        // for example because there is no date column, the unsorted table is kept.
                        dr.Sort = "date asc";
                        resultData = dr.ToTable();
                    }
                    catch (Exception) { }
                    dtResultMovementsZones = resultData;
                    selectedZones = selectedZone;
                    GenerateReport();
                }

            }
            catch (Exception exc)
            {
                // Any other failure is logged with an empty message, and no alert is shown to the
                // user.
                utils.Shared.Log.Error("", exc);
            }
        }
    }
}
