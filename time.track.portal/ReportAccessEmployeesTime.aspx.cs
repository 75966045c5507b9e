/*
 * Builds an access-time report that pairs each employee's movements on each day into entry and
 * exit rows. The first load fills a device list box with enabled devices and sets default dates.
 * The click handler requires at least one device, queries movements for the chosen employees,
 * devices and range, then groups and pairs them in memory. The paired rows are kept in session
 * state and passed to a cached report source opened in the document viewer.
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
using SharedUtils = time.track.logic.SharedUtils;
using Shared = time.track.utils.Shared;

public partial class ReportAccessEmployeesTime : BasePageExtended {
    protected void Page_Load(object sender, EventArgs e) {
        if (!ValidateUserAccess(Oids.idFunctionsPortalAccessReportsDevicessAccess)) return;
        loadLanguageResources();
        if (!IsCallback && !IsPostBack) {
            AddViewPageAudit("IndividualDetails");
            InitData();
        }
    }

    private void loadLanguageResources() {
        PageHeaderLabel.Text = Resx.AccessTimes;
        UpdateBreadcrumbText(Resx.Reports, PageHeaderLabel.Text);
        SetActiveMenuItems("ParentReports", "ReportAccessEmployeesTime");
        ASPxLabelDevices.Text = Resx.Devices + ":";
        ASPxLabelEmployee.Text = Resx.Employees + ":";
        ASPxButtonReport.Text = Resx.SeeReport;
    }

    private void InitData() {
        ASPxDateEditStartDate.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
        ASPxDateEditEndDate.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;
        //Select Device
        var listBox = (ASPxListBox)ASPxDropDownEdit1.FindControl("listBox");
        // The list box sits inside the drop-down's template, so it is reached through FindControl,
        // and its items come from the user's enabled devices.
        listBox.Items.Clear();
        listBox.DataSource = TimeTrackLogic.Logic.EmployeeDetails.DeviceEnabledList;
        listBox.DataBind();
    }

    public List<ReportAccessEmployeesTimeDto> ReportAccessEmployeesTimeList {
        get { return GetSessionValue<List<ReportAccessEmployeesTimeDto>>("ReportAccessEmployeesTimeList"); }
        set { SetSessionValue("ReportAccessEmployeesTimeList", value); }
    }

    protected void ButtonGenerateReport_Click(object sender, EventArgs e) {
        try {
            var listBox = (ASPxListBox)ASPxDropDownEdit1.FindControl("listBox");
            // Without a device selection no query runs, and the user gets an alert instead.
            if (listBox.SelectedItems.Count == 0) {
                ShowAlertBox(Resx.YouMustSelectADevice);
                return;
            }

            // Each selected item's value is parsed as a Guid, and a value that does not parse
            // throws and ends in the catch block.
            List<Guid> devices = listBox.SelectedItems.Cast<ListEditItem>().Select(i => Guid.Parse(i.Value.ToString())).ToList();

            DateTime datestart = ASPxDateEditStartDate.Date.Date;
            DateTime dateend = SharedUtils.GetEndDay(ASPxDateEditEndDate.Date);

            var lista = TimeTrackLogic.Logic.Database.GetReportAccessEmployeeMovementsListDto(TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool ? TimeTrackLogic.Logic.EmployeeDetails.IdEmployeeList : SelectionTree.GetSelectedEmployees(), datestart, dateend, devices);
            if (lista.Count == 0) {
                ShowAlertBox(Resx.ThereArentDataToGenerateTheReport);
                return;
            }

            // Rows are grouped per employee and calendar day, so a movement is never paired across
            // midnight. The paired rows are then ordered by employee number and entry time.
            ReportAccessEmployeesTimeList = lista
            .GroupBy(x => new { x.IdEmployees, x.Number, x.Name, x.DepartmentName, x.Date.Date })
            .SelectMany(group =>
            {
                var groupedByDate = group.OrderBy(x => x.Date).ToList();
                var result = new List<ReportAccessEmployeesTimeDto>();

                // Sorted movements are taken two at a time as entry and exit. Movements at 08:00,
                // 12:00 and 13:00 become one row from 08:00 to 12:00 with total 04:00:00, and one
                // row at 13:00 with no exit.
                for (int i = 0; i < groupedByDate.Count; i += 2)
                {
                    var first = groupedByDate[i];
                    var second = (i + 1 < groupedByDate.Count && groupedByDate[i + 1].Date.Date == first.Date.Date) ? groupedByDate[i + 1] : null;

                    var devicesUsed = new List<string> { first.DeviceName };
                    // When entry and exit use different devices, both names are shown, as "A | B".
                    if (second != null && second.DeviceName != first.DeviceName) devicesUsed.Add(second.DeviceName);

                    // An unpaired entry gets a null ExitMovement and a TotalTime of 00:00:00.
                    // Otherwise the span is written as hh:mm:ss.
                    result.Add(new ReportAccessEmployeesTimeDto
                    {
                        IdEmployees = first.IdEmployees,
                        Number = first.Number,
                        Name = first.Name,
                        DepartmentName = first.DepartmentName,
                        DeviceName = string.Join(" | ", devicesUsed.Distinct()),
                        EntryMovement = first.Date,
                        ExitMovement = second?.Date,
                        TotalTime = second != null? (second.Date - first.Date).ToString(@"hh\:mm\:ss") : "00:00:00"
                    });
                }

                return result;
            }).OrderBy(x => x.Number).ThenBy(x => x.EntryMovement).ToList();


            var report = new XtraReportAccessEmployeesTime(TimeTrackLogic.Logic);
            report.addReportData(ReportAccessEmployeesTimeList, datestart.ToString("yyyy-MM-dd") + " - " + dateend.ToString("yyyy-MM-dd"), TimeTrackLogic.BrandConfig);
            ASPxWebDocumentViewer1.Visible = true;
            CachedReportSourceWeb s = new CachedReportSourceWeb(report);
            ASPxWebDocumentViewer1.OpenReport(s);
        } catch (Exception ex) {
            // Errors are only logged, and no alert is shown.
            Shared.Log.Error("", ex);
        }
    }
}
