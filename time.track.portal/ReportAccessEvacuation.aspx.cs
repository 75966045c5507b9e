/*
 * Builds an evacuation report from recent access movements at the selected devices. The first load
 * only binds the enabled devices into the list box. There are no date pickers, because the click
 * handler derives its window from a system parameter and the current time. Results for the chosen
 * employees, optionally including visitors, are stored in session state and shown through a cached
 * report source in the document viewer.
 */
using DevExpress.Web;
using DevExpress.XtraReports.Web;
using System;
using System.Collections.Generic;
using System.Linq;
using time.track;
using time.track.logic;
using time.track.logic.Dtos;
using time.track.resources.Resources.Localization;
using time.track.utils;
using Shared = time.track.utils.Shared;

public partial class ReportAccessEvacuation : BasePageExtended {
    protected void Page_Load(object sender, EventArgs e) {
        if (!ValidateUserAccess(Oids.idFunctionsPortalAccessReportsDevicessAccess)) return;
        loadLanguageResources();
        if (!IsCallback && !IsPostBack) {
            AddViewPageAudit("IndividualDetails");
            InitData();
        }
    }

    private void loadLanguageResources() {
        PageHeaderLabel.Text = Resx.Evacuation;
        UpdateBreadcrumbText(Resx.Reports, PageHeaderLabel.Text);
        SetActiveMenuItems("ParentReports", "ReportAccessEvacuation");
        ASPxLabelDevices.Text = Resx.Devices + ":";
        ASPxLabelEmployee.Text = Resx.Employees + ":";
        ASPxButtonReport.Text = Resx.SeeReport;
    }

    private void InitData() {        
        //Select Device
        var listBox = (ASPxListBox)ASPxDropDownEdit1.FindControl("listBox");
        // Clearing first removes any items declared in markup, so the list holds only the enabled
        // devices.
        listBox.Items.Clear();
        listBox.DataSource = TimeTrackLogic.Logic.EmployeeDetails.DeviceEnabledList;
        listBox.DataBind();
    }

    public List<ReportAccessEvacuationDto> ReportAccessEvacuationList {
        get { return GetSessionValue<List<ReportAccessEvacuationDto>>("ReportAccessEvacuationList"); }
        set { SetSessionValue("ReportAccessEvacuationList", value); }
    }

    protected void ButtonGenerateReport_Click(object sender, EventArgs e) {
        try {
            var listBox = (ASPxListBox)ASPxDropDownEdit1.FindControl("listBox");
            // At least one device is required; without one, the query is skipped and an alert is
            // shown.
            if (listBox.SelectedItems.Count == 0) {
                ShowAlertBox(Resx.YouMustSelectADevice);
                return;
            }

            List<Guid> devices = listBox.SelectedItems.Cast<ListEditItem>().Select(i => Guid.Parse(i.Value.ToString())).ToList();

            // The window opens at midnight NumberOfDaysToCalcCapacity days back and ends now. With
            // a value of 2 and a click at 10:30, it runs from the start of the day two days ago to
            // 10:30 today, and a value of 0 limits it to today so far.
            DateTime datestart = DateTime.Now.AddDays(-TimeTrackLogic.Logic.Parameters.ParametersDto.NumberOfDaysToCalcCapacity).Date;
            DateTime dateend = DateTime.Now;

            ReportAccessEvacuationList = TimeTrackLogic.Logic.Database.GetReportAccessEvacuationListDto(TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool ? TimeTrackLogic.Logic.EmployeeDetails.IdEmployeeList : SelectionTree.GetSelectedEmployees(), datestart, dateend, devices, ASPxCheckBoxIncludeVisitors.Checked);
            if (ReportAccessEvacuationList.Count == 0) {
                ShowAlertBox(Resx.ThereArentDataToGenerateTheReport);
                return;
            }

            var report = new XtraReportEvacuation(TimeTrackLogic.Logic);
            // No period caption is passed, only the rows and the brand settings.
            report.addReportData(ReportAccessEvacuationList, TimeTrackLogic.BrandConfig);
            ASPxWebDocumentViewer1.Visible = true;
            CachedReportSourceWeb s = new CachedReportSourceWeb(report);
            ASPxWebDocumentViewer1.OpenReport(s);
        } catch (Exception ex) {
            // Failures are logged with an empty message and produce no alert.
            Shared.Log.Error("", ex);
        }
    }
}
