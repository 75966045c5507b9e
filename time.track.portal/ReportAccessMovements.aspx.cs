/*
 * Builds a report of all access movements for the chosen employees in a date range. Page_Load
 * checks access and localizes labels on every request. First-load setup fills in default dates and
 * hides the employee tree for roles limited to their own data. The click handler stores the
 * queried list in session state and feeds it to a cached report source opened in the viewer.
 */
using DevExpress.Web;
using DevExpress.XtraReports.Web;
using System;
using System.Collections.Generic;
using time.track;
using time.track.logic;
using time.track.logic.Dtos;
using time.track.resources.Resources.Localization;
using time.track.utils;
using SharedUtils = time.track.logic.SharedUtils;
using Shared = time.track.utils.Shared;

public partial class ReportAccessMovements : BasePageExtended {
    protected void Page_Load(object sender, EventArgs e) {
        if (!ValidateUserAccess(Oids.idFunctionsPortalAccessReportsMovements)) return;
        loadLanguageResources();
        if (!IsCallback && !IsPostBack) {
            AddViewPageAudit("IndividualDetails");
            // Runs only on the first GET, so dates the user edited are not reset by postbacks.
            InitData();
        }
    }

    private void loadLanguageResources() {
        PageHeaderLabel.Text = Resx.Movements;
        UpdateBreadcrumbText(Resx.Reports, PageHeaderLabel.Text);
        SetActiveMenuItems("ParentReports", "ReportAccessMovements");
        ASPxLabelEmployee.Text = Resx.Employees + ":";
        ASPxButtonReport.Text = Resx.SeeReport;
    }

    private void InitData() {
        if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool) {
            SelectionTree.TreeDeps.Enabled = false;
            SelectionTree.TreeDeps.Visible = false;
            SelectionTree.DdNodes.Visible = false;
            ASPxLabelEmployee.Visible = false;
        }
        ASPxDateEditStartDate.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
        ASPxDateEditEndDate.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;
    }

    public List<ReportAccessMovementsDto> ReportAccessMovementsList {
        get { return GetSessionValue<List<ReportAccessMovementsDto>>("ReportAccessMovementsList"); }
        set { SetSessionValue("ReportAccessMovementsList", value); }
    }

    protected void ButtonGenerateReport_Click(object sender, EventArgs e) {
        try {
            // The start is cut to midnight of the picked day, and the end bound comes from
            // GetEndDay for the picked end date.
            DateTime datestart = ASPxDateEditStartDate.Date.Date;
            DateTime dateend = SharedUtils.GetEndDay(ASPxDateEditEndDate.Date);
            // Restricted roles query their own IdEmployeeList, while other users query the tree
            // selection, which InitData hides from restricted roles.
            ReportAccessMovementsList = TimeTrackLogic.Logic.Database.GetReportAccessMovementsListDto(TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool ? TimeTrackLogic.Logic.EmployeeDetails.IdEmployeeList : SelectionTree.GetSelectedEmployees(), datestart, dateend);
            if (ReportAccessMovementsList.Count == 0) {
                ShowAlertBox(Resx.ThereArentDataToGenerateTheReport);
                return;
            }
            var report = new XtraReportAccessAllMovements(TimeTrackLogic.Logic);
            // This report receives the raw bounds instead of a formatted caption.
            report.addData(ReportAccessMovementsList, datestart, dateend, TimeTrackLogic.BrandConfig);
            ASPxWebDocumentViewer1.Visible = true;
            CachedReportSourceWeb s = new CachedReportSourceWeb(report);
            ASPxWebDocumentViewer1.OpenReport(s);
        } catch (Exception ex) {
            // Errors are only logged, and the user sees no alert.
            Shared.Log.Error("", ex);
        }
    }
}
