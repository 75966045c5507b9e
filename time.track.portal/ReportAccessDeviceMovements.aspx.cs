/*
 * Reports access movements for the chosen devices over a date range. The user picks devices from a
 * list box inside a drop-down and dates from two editors. Clicking the button queries the
 * database, keeps the list in session, builds an XtraReportAccessDeviceMovements and opens it in
 * the web document viewer. Access is gated by a function id. The first request audits the page
 * view and fills the dates and the device list.
 */
using DataLayer;
using TimeLogic;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using time.track;
using time.track.logic;
using time.track.logic.Dtos;
using time.track.resources.Resources.Localization;

public partial class ReportAccessDeviceMovements : BasePageExtended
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
    protected global::DevExpress.XtraReports.Web.ASPxWebDocumentViewer ASPxWebDocumentViewer1;

    #endregion

    #region Sesion

    /// <summary>
    /// The query result is stored in session under a fixed key and read back through the same
    /// property.
    /// </summary>
    public List<ReportAccessDeviceMovementsDto> ReportAccessDeviceMovementsList
    {
        get { return GetSessionValue<List<ReportAccessDeviceMovementsDto>>("ReportAccessDeviceMovementsList"); }
        set { SetSessionValue("ReportAccessDeviceMovementsList", value); }
    }

    #endregion

    private void Page_Load(object sender, EventArgs e)
    {
        if (!ValidateUserAccess(Oids.idFunctionsPortalAccessReportsDevicessAccess)) return;

        loadLanguageResources();

        // Setup and auditing run only on the first request; callbacks and postbacks skip them.
        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("IndividualDetails", "");
            InitData();
        }
    }

    private void loadLanguageResources()
    {
        PageHeaderLabel.Text = Resx.DevicesAccesses;

        UpdateBreadcrumbText(Resx.Reports, PageHeaderLabel.Text);
        SetActiveMenuItems("ParentReports", "ReportAccessDeviceMovements");


        ASPxLabelDevices.Text = Resx.Devices + ":";

        ASPxButtonReport.Text = Resx.SeeReport;
    }

   

    private void InitData()
    {
        ASPxDateEditStartDate.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
        ASPxDateEditEndDate.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;

        // The list box is nested in the drop-down and looked up by the id "listBox".
        DevExpress.Web.ASPxListBox lb = (DevExpress.Web.ASPxListBox)ASPxDropDownEdit1.FindControl("listBox");
        // Clearing before binding keeps a repeated call from duplicating devices.
        lb.Items.Clear();
        lb.DataSource = TimeTrackLogic.Logic.EmployeeDetails.DeviceEnabledList;
        lb.DataBind();
    }
    
    protected void ButtonGenerateReport_Click(object sender, EventArgs e)
    {
        try
        {
            DevExpress.Web.ASPxListBox lb = (DevExpress.Web.ASPxListBox)ASPxDropDownEdit1.FindControl("listBox");

            // With no device selected, the method warns and returns before any query.
            if (lb.SelectedItems.Count == 0)
            {
                ShowAlertBox(Resx.YouMustSelectADevice, "Warning");
                return;
            }

            // Each selected value must parse as a Guid; otherwise the exception reaches the catch
            // below.
            List<Guid> lstSelectedIds = lb.SelectedItems.Cast<DevExpress.Web.ListEditItem>()
                                            .Select(i => Guid.Parse(i.Value.ToString()))
                                            .ToList();

            // The start becomes midnight of its day; the end goes through SharedUtils.GetEndDay.
            DateTime startDate = ASPxDateEditStartDate.Date.Date;
            DateTime endDate = SharedUtils.GetEndDay(ASPxDateEditEndDate.Date);
            
            ReportAccessDeviceMovementsList = TimeTrackLogic.Logic.Database.GetReportAccessDeviceMovementsListDto(lstSelectedIds, startDate, endDate);

            // An empty result warns the user and leaves the viewer unchanged, though the empty
            // list is already in session.
            if (ReportAccessDeviceMovementsList.Count == 0)
            {
                ShowAlertBox(Resx.ThereArentDataToGenerateTheReport, "Warning");
                return;
            }

            XtraReportAccessDeviceMovements Report = new time.track.XtraReportAccessDeviceMovements(TimeTrackLogic.Logic);
            // The period label joins both dates as "yyyy-MM-dd - yyyy-MM-dd".
            Report.addReportData(ReportAccessDeviceMovementsList, startDate.ToString("yyyy-MM-dd") + " - " + endDate.ToString("yyyy-MM-dd"), TimeTrackLogic.BrandConfig);
            ASPxWebDocumentViewer1.Visible = true;

            // The viewer opens the report through a cached web report source.
            DevExpress.XtraReports.Web.CachedReportSourceWeb newCachedReportSource = new DevExpress.XtraReports.Web.CachedReportSourceWeb(Report);
            ASPxWebDocumentViewer1.OpenReport(newCachedReportSource);
        }
        catch (Exception ex)
        {
            // Failures are logged only; no alert is shown.
            Shared.Log.Error("", ex);
        }
    }

}
