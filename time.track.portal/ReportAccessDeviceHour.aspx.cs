/*
 * Reports daily accesses per device. The user picks devices from a list box inside a drop-down, a
 * date range and a radio filter option. Clicking the button queries the database, stores the
 * result list in session, builds an XtraReportAccessDeviceHour and opens it in the web document
 * viewer. Access is gated by a function id. The first request records a page-view audit and fills
 * the dates and the device list.
 */
using DataLayer;
using TimeLogic;
using System;
using System.Collections.Generic;
using System.Linq;
using time.track;
using time.track.logic;
using time.track.logic.Dtos;
using time.track.resources.Resources.Localization;

public partial class ReportAccessDeviceHour : BasePageExtended
{
    #region Controls

    protected global::System.Web.UI.UpdatePanel UpdatePanel1;
    protected global::DevExpress.Web.ASPxImage PageHeaderImage;
    protected global::DevExpress.Web.ASPxLabel PageHeaderLabel;
    protected global::DevExpress.Web.ASPxButton ASPxButtonReport;
    protected global::DevExpress.Web.ASPxLabel ASPxLabelDevices;
    protected global::DevExpress.Web.ASPxDropDownEdit ASPxDropDownEdit1;
    protected global::DevExpress.Web.ASPxLabel ASPxLabelStartDate;
    protected global::DevExpress.Web.ASPxDateEdit ASPxDateEditStartDate;
    protected global::DevExpress.Web.ASPxLabel ASPxLabelEndDate;
    protected global::DevExpress.Web.ASPxDateEdit ASPxDateEditEndDate;
    protected global::DevExpress.Web.ASPxLabel ASPxLabelFilter;
    protected global::DevExpress.Web.ASPxRadioButtonList ASPxRadioButtonList;
    protected global::DevExpress.XtraReports.Web.ASPxWebDocumentViewer ASPxWebDocumentViewer1;

    #endregion

    #region Session

    /// <summary>
    /// The result list is kept in session under a fixed key, so it outlives the request that
    /// produced it.
    /// </summary>
    public List<ReportAccessDeviceHourDto> ReportAccessDeviceHourList
        {
            get { return GetSessionValue<List<ReportAccessDeviceHourDto>>("ReportAccessDeviceHourList"); }
            set { SetSessionValue("ReportAccessDeviceHourList", value); }
        }
        
        
    #endregion


        private void Page_Load(object sender, EventArgs e)
    {
        if (!ValidateUserAccess(Oids.idFunctionsPortalAccessReportsDevicessAccess)) return;

        loadLanguageResources();

        // Auditing and control setup happen only on the first request, not on callbacks or
        // postbacks.
        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("IndividualDetails", "");
            InitData();
        }
    }

    private void loadLanguageResources()
    {
        PageHeaderLabel.Text = Resx.DailyAccesses;

        UpdateBreadcrumbText(Resx.Reports, PageHeaderLabel.Text);
        SetActiveMenuItems("ParentReports", "ReportAccessDeviceHour");


        ASPxLabelDevices.Text = Resx.Devices + ":";

        ASPxButtonReport.Text = Resx.SeeReport;
    }

    private void InitData()
    {
        ASPxDateEditStartDate.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
        ASPxDateEditEndDate.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;

        // The device list box sits inside the drop-down and is found by the id "listBox".
        DevExpress.Web.ASPxListBox lb = (DevExpress.Web.ASPxListBox)ASPxDropDownEdit1.FindControl("listBox");
        // Clearing before binding keeps repeated initialisation from duplicating items.
        lb.Items.Clear();
        lb.DataSource = TimeTrackLogic.Logic.EmployeeDetails.DeviceEnabledList;
        lb.DataBind();
    }

    
    protected void ButtonGenerateReport_Click(object sender, EventArgs e)
    {
        try
        {
            DevExpress.Web.ASPxListBox lb = (DevExpress.Web.ASPxListBox)ASPxDropDownEdit1.FindControl("listBox");

            if (lb.SelectedItems.Count == 0)
            {
                ShowAlertBox(Resx.YouMustSelectADevice, "Warning");
                return;
            }

            // Item values are parsed as Guids. A value that is not a Guid throws, which the catch
            // below only logs.
            List<Guid> lstSelectedIds = lb.SelectedItems.Cast<DevExpress.Web.ListEditItem>()
                                            .Select(i => Guid.Parse(i.Value.ToString()))
                                            .ToList();

            // The start is cut to midnight; the end is widened by SharedUtils.GetEndDay.
            DateTime startDate = ASPxDateEditStartDate.Date.Date;
            DateTime endDate = SharedUtils.GetEndDay(ASPxDateEditEndDate.Date);

            // The selected radio value is converted with SharedUtils.GetInt, with 0 given as the
            // fallback, and passed as the query's last argument.
            ReportAccessDeviceHourList = TimeTrackLogic.Logic.Database.GetReportAccessDeviceHourListDto(lstSelectedIds,startDate, endDate, SharedUtils.GetInt(ASPxRadioButtonList.SelectedItem.Value, 0));


            // An empty result shows a warning and leaves the viewer as it was. The empty list is
            // still stored in session.
            if (ReportAccessDeviceHourList.Count == 0)
            {
                ShowAlertBox(Resx.ThereArentDataToGenerateTheReport, "Warning");
                return;
            }

            XtraReportAccessDeviceHour Report = new time.track.XtraReportAccessDeviceHour(TimeTrackLogic.Logic);
            // The period label has the form "yyyy-MM-dd - yyyy-MM-dd", built from the same start
            // and end used in the query.
            Report.addReportData(ReportAccessDeviceHourList, startDate.ToString("yyyy-MM-dd") + " - " + endDate.ToString("yyyy-MM-dd"), TimeTrackLogic.BrandConfig);
            ASPxWebDocumentViewer1.Visible = true;

            // The report is wrapped in a cached web report source before the viewer opens it.
            DevExpress.XtraReports.Web.CachedReportSourceWeb newCachedReportSource = new DevExpress.XtraReports.Web.CachedReportSourceWeb(Report);
            ASPxWebDocumentViewer1.OpenReport(newCachedReportSource);
        }
        catch (Exception ex)
        {
            // Errors are only logged, so the user gets no alert when report generation fails.
            Shared.Log.Error("", ex);
        }
    }

}
