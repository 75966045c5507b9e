/*
 * Produces a temperature report after a licence-module access check, localizing labels and
 * defaulting both date pickers to now on first load. The generate button writes a multilingual
 * audit entry and then calls GenerateReport. That method validates the range and loads the records
 * for the selected filter into dtReportTemperature. It then either hides the viewer with an info
 * alert or builds an XtraReportTotalsTemperature and opens it through a cached report source.
 */
using System;
using DevExpress.Web;
using time.track.logic;
using time.track.resources;
using Resources = time.track.resources.Resources;

public partial class TemperatureReport : BasePageExtended
{
    private void Page_Load(object sender, EventArgs e)
    {
        bool? accessTemperatureModule = TimeTrackLogic?.fLicence?.ModuleTemperature;
        if (!ValidateUserAccess(module: accessTemperatureModule))
            return;

        loadLanguageResources();

        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("TemperatureReport", "");
            ASPxDateEditStart.Date = DateTime.Now;
            ASPxDateEditStop.Date = DateTime.Now;
        }
    }

    private void loadReport()
    {
        // Relies on dtReportTemperature already being filled by GenerateReport.
        var report = new time.track.XtraReportTotalsTemperature(TimeTrackLogic.Logic);

        report.addData(dtReportTemperature, TimeTrackLogic.BrandConfig);
        // Visibility is restored here because an empty result hides the viewer.
        ASPxWebDocumentViewer1.Visible = true;
        var cachedReport = new DevExpress.XtraReports.Web.CachedReportSourceWeb(report);
        ASPxWebDocumentViewer1.OpenReport(cachedReport);
    }

    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(Resources.Localization.Resx.Temperature, Resources.Localization.Resx.TemperatureReport);
        SetActiveMenuItems("ParentTemperature", "TemperatureReport");
        PageHeaderLabel.Text = Resources.Localization.Resx.TemperatureReport;

        ASPxLabel1.Text = Resources.Localization.Resx.Filter + ":";
        ASPxLabel3.Text = Resources.Localization.Resx.StartDate + ":";
        ASPxLabel2.Text = Resources.Localization.Resx.EndDate + ":";
        ASPxButtonReport.Text = Resources.Localization.Resx.GenerateReport;

        // Items use codes 3, 4 and 5 for all, elevated and normal, and the selected value goes
        // straight to GetTemperatureRecord as the filter.
        for (int i = 0; i < ASPxRadioButtonList.Items.Count; i++)
        {
            if (ASPxRadioButtonList.Items[i].Value.Equals("3"))
            {
                ASPxRadioButtonList.Items[i].Text = Resources.Localization.Resx.AllM;
            }
            else if (ASPxRadioButtonList.Items[i].Value.Equals("4"))
            {
                ASPxRadioButtonList.Items[i].Text = Resources.Localization.Resx.ElevatedTemperature;
            }
            else if (ASPxRadioButtonList.Items[i].Value.Equals("5"))
            {
                ASPxRadioButtonList.Items[i].Text = Resources.Localization.Resx.NormalTemperature;
            }
        }
    }

    private void GenerateReport()
    {
        // Compares full DateTime values, so a start later than the stop within the same day also
        // raises the error.
        if (ASPxDateEditStart.Date > ASPxDateEditStop.Date)
        {
            ShowAlertBox(Resources.Localization.Resx.TheStartDateMayNotExceedTheEndDate, "Error", "");
            return;
        }

        try
        {
            // Users whose role has OnlyIsDataBool set get a fixed, identical start and end instead
            // of the chosen range.
            if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
            {
                dtReportTemperature =
                    TimeTrackLogic.Logic.DbMethods.GetTemperatureRecord(Convert.ToInt32(ASPxRadioButtonList.Value), new DateTime(1999, 01, 01), new DateTime(1999, 01, 01));
            }

            else
            {
                // The end is inclusive: midnight of the stop day plus one day minus one second, so
                // a single day spans 00:00:00 to 23:59:59.
                dtReportTemperature =
                    TimeTrackLogic.Logic.DbMethods.GetTemperatureRecord(Convert.ToInt32(ASPxRadioButtonList.Value), ASPxDateEditStart.Date.Date, ASPxDateEditStop.Date.Date.AddDays(1).AddSeconds(-1));
            }

            // A null table and zero rows are treated alike, and hiding the viewer keeps an earlier
            // report off the screen.
            if (dtReportTemperature == null || dtReportTemperature.Rows.Count == 0)
            {
                ASPxWebDocumentViewer1.Visible = false;
                ShowAlertBox(Resources.Localization.Resx.ThereArentDataToGenerateTheReport, "Info", "");
            }
            else
            {
                loadReport();
            }
        }
        catch (Exception ex)
        {
            time.track.utils.Shared.Log.Error("", ex);
        }
    }
  
    protected void ButtonGenerateReport_Click(object sender, EventArgs e)
    {
        // Format arguments are the report title, the selected filter text and the two dates as
        // typed in the editors.
        string reportNamePT = string.Format(Shared.Rm_GetString("ConsultReport", "PT"), Shared.Rm_GetString("TemperatureReport", "PT"), ASPxRadioButtonList.SelectedItem.Text, ASPxDateEditStart.Text, ASPxDateEditStop.Text);
        string reportNameEN = string.Format(Shared.Rm_GetString("ConsultReport", "EN"), Shared.Rm_GetString("TemperatureReport", "EN"), ASPxRadioButtonList.SelectedItem.Text, ASPxDateEditStart.Text, ASPxDateEditStop.Text);
        string reportNameFR = string.Format(Shared.Rm_GetString("ConsultReport", "FR"), Shared.Rm_GetString("TemperatureReport", "FR"), ASPxRadioButtonList.SelectedItem.Text, ASPxDateEditStart.Text, ASPxDateEditStop.Text);
        string reportNameES = string.Format(Shared.Rm_GetString("ConsultReport", "ES"), Shared.Rm_GetString("TemperatureReport", "ES"), ASPxRadioButtonList.SelectedItem.Text, ASPxDateEditStart.Text, ASPxDateEditStop.Text);

        // Written before GenerateReport, so the audit exists even when the date check or an empty
        // result stops the report.
        TimeTrackLogic.Logic.Core.addSystemAudit("4a6e396f-1d89-4f5d-b315-097aa408b859", reportNamePT, reportNameEN, reportNameFR, reportNameES, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");

        GenerateReport();
    }

    protected void ASPxRadioButtonList1_SelectedIndexChanged(object sender, EventArgs e)
    {

    }
}
