/*
 * Builds an employee movements report for a chosen date range. Page_Load checks access and sets
 * labels on every request; only on the first load does it set default dates and, for roles limited
 * to their own data, hide the employee tree. The click handler queries movements for the chosen
 * employees, keeps the list in session state and opens it through a cached report source in the
 * document viewer.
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

public partial class ReportAccessEmployeeMovements : BasePageExtended {
    protected void Page_Load(object sender, EventArgs e) {
        // The access check runs first, and when it fails nothing is localized or initialized.
        if (!ValidateUserAccess(Oids.idFunctionsPortalAccessReportsEmployeessAccess)) return;
        loadLanguageResources();
        // Defaults are applied only on the first GET, so dates the user changed survive postbacks
        // and callbacks.
        if (!IsCallback && !IsPostBack) {
            AddViewPageAudit("IndividualDetails");
            InitData();
        }
    }

    private void loadLanguageResources() {
        PageHeaderLabel.Text = Resx.HitsEmployees;
        UpdateBreadcrumbText(Resx.Reports, PageHeaderLabel.Text);
        SetActiveMenuItems("ParentReports", "ReportAccessEmployeeMovements");
        ASPxLabelEmployee.Text = Resx.Employees + ":";
        ASPxButtonReport.Text = Resx.SeeReport;
    }

    private void InitData() {
        // Users whose role limits them to their own data cannot pick employees, so the tree and
        // its label are hidden, and the click handler uses IdEmployeeList instead of the tree.
        if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool) {
            SelectionTree.TreeDeps.Enabled = false;
            SelectionTree.TreeDeps.Visible = false;
            SelectionTree.DdNodes.Visible = false;
            ASPxLabelEmployee.Visible = false;
        }
        ASPxDateEditStartDate.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
        ASPxDateEditEndDate.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;
    }

    public List<ReportAccessEmployeeMovementsDto> ReportAccessEmployeeMovementsList {
        get { return GetSessionValue<List<ReportAccessEmployeeMovementsDto>>("ReportAccessEmployeeMovementsList"); }
        set { SetSessionValue("ReportAccessEmployeeMovementsList", value); }
    }

    protected void ButtonGenerateReport_Click(object sender, EventArgs e) {
        try {
            DateTime datestart = ASPxDateEditStartDate.Date.Date;
            DateTime dateend = SharedUtils.GetEndDay(ASPxDateEditEndDate.Date);

            ReportAccessEmployeeMovementsList = TimeTrackLogic.Logic.Database.GetReportAccessEmployeeMovementsListDto(TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool ? TimeTrackLogic.Logic.EmployeeDetails.IdEmployeeList : SelectionTree.GetSelectedEmployees(), datestart, dateend);
            if (ReportAccessEmployeeMovementsList.Count == 0) {
                ShowAlertBox(Resx.ThereArentDataToGenerateTheReport);
                return;
            }
            var report = new XtraReportAccessEmployeeMovements(TimeTrackLogic.Logic);
            // The caption joins both bounds in yyyy-MM-dd form with " - " between them.
            report.addReportData(ReportAccessEmployeeMovementsList, datestart.ToString("yyyy-MM-dd") + " - " + dateend.ToString("yyyy-MM-dd"), TimeTrackLogic.BrandConfig);
            ASPxWebDocumentViewer1.Visible = true;
            CachedReportSourceWeb s = new CachedReportSourceWeb(report);
            ASPxWebDocumentViewer1.OpenReport(s);
        } catch (Exception ex) {
            // Any failure, including a query error, is only logged with an empty message, and the
            // user gets no alert.
            Shared.Log.Error("", ex);
        }
    }
}
