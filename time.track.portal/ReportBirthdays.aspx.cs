/*
 * Builds a birthdays report for the month chosen in the date editor and shows it in a DevExpress
 * web document viewer. Page_Load checks access and sets localized labels on every request. Only
 * the first non-callback load records a view audit and sets the date to today. The button handler
 * fetches rows for that date and keeps them in session. When there are no rows it hides the viewer
 * and shows an info alert; otherwise it fills an XtraReportBirthdays and opens it through a cached
 * report source.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using time.track;
using time.track.logic;
using time.track.utils;
using time.track.utils.ReportViewModel;
using DevExpress.XtraReports.UI;
using DevExpress.XtraReports.Web;
using utils = time.track.resources;
using timetrackres = time.track.resources.Resources.Localization.Resx;

public partial class ReportBirthdays : BasePageExtended
{
    #region Page variables
    /// <summary>
    /// Read and written through GetSessionValue and SetSessionValue, with the property's own name
    /// as the key, so its value is not held in a page field between requests.
    /// </summary>
    public List<BirthdaysReportViewModel> ReportBirthdaysList { get => GetSessionValue<List<BirthdaysReportViewModel>>(nameof(ReportBirthdaysList)); set => SetSessionValue(nameof(ReportBirthdaysList), value); }
    #endregion

    #region Page Load Event 

    private void Page_Load(object sender, EventArgs e)
    {
        // When access is denied, the whole load is skipped, including the localized labels.
        if (!ValidateUserAccess(Oids.idFunctionstimetrackPortalReportsMoviments))
            return;
        
        loadLanguageResources();

        if ((!IsCallback) && (!IsPostBack))
        {
            AddViewPageAudit("Birthdays", "");
            ASPxDateEdit1.Date = DateTime.Now;
        }
    }
    #endregion

    #region Private Methods
    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(utils.Resources.Localization.Resx.Employees, utils.Resources.Localization.Resx.Birthdays);
        SetActiveMenuItems("ParentEmployees", "Birthdays");

        PageHeaderLabel.Text = utils.Resources.Localization.Resx.Birthdays;
        ASPxLabel3.Text = utils.Resources.Localization.Resx.Month + ":";
        ASPxButtonReport.Text = utils.Resources.Localization.Resx.GenerateReport;
    }
    #endregion

    #region Buttons Actions

    protected void ButtonGenerateReport_Click(object sender, EventArgs e)
    {
        // Only the editor's date is sent to the query; the report later gets the same date with
        // its time part removed.
        ReportBirthdaysList = ReportsManager.Employee.GetBirthdaysReport(ASPxDateEdit1.Date);

        if (ReportBirthdaysList == null || ReportBirthdaysList.Count == 0)
        {
            // Hiding the viewer stops a report opened by an earlier click from staying on screen
            // next to the alert.
            ASPxWebDocumentViewer1.Visible = false;
            ShowAlertBox(timetrackres.ThereArentDataToGenerateTheReport, "Info");
            return;
        }


        XtraReportBirthdays x = new XtraReportBirthdays(Logic);

        x.AddData(ReportBirthdaysList, ASPxDateEdit1.Date.Date, Logic.Parameters.ParametersDto.CompanyName, "", BrandConfig);

        ASPxWebDocumentViewer1.Visible = true;
        CachedReportSourceWeb source = new CachedReportSourceWeb(x);
        ASPxWebDocumentViewer1.OpenReport(source);
    }

    #endregion
}
