/*
 * Produces an absences report for a date range and shows it in a DevExpress web document viewer.
 * Page_Load checks access to the absences report function, sets localized labels on every request
 * and seeds the dates on the first request only. The button stores the range in EmployeeDetails
 * and loads rows from ReportsManager.Absence into ReportEmployeesAbsencesList. It then calls
 * GenerateReport, which picks the report layout from a parameter. Changing the start date moves
 * the end date so the range spans at most one month-length from the start.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using DevExpress.XtraReports.Web;
using log4net;
using Reporting;
using time.track;
using time.track.utils;
using Shared = time.track.utils.Shared;
using System.Collections.Generic;
using time.track.logic;
using time.track.utils.ReportViewModel;

public partial class ReportEmployeesAbsences : BasePageExtended
{
    /// <summary>
    /// Held through GetSessionValue and SetSessionValue under the key ReportEmployeesAbsencesList,
    /// and read again on each get.
    /// </summary>
    public List<AbsenceReportViewModel> ReportEmployeesAbsencesList
    {
        get => GetSessionValue<List<AbsenceReportViewModel>>("ReportEmployeesAbsencesList");
        set => SetSessionValue("ReportEmployeesAbsencesList", value);
    }

    private void Page_Load(object sender, EventArgs e)
    {
        if (!ValidateUserAccess(Oids.idFunctionstimetrackPortalReportsAbsences)) return;

        loadLanguageResources();

        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("Faults");

            InitData();
        }
    }

    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(time.track.resources.Resources.Localization.Resx.AbsencesVacations,
                             time.track.resources.Resources.Localization.Resx.Faults);

        SetActiveMenuItems("ParentAbsencesVacations", "Faults");
        PageHeaderLabel.Text = time.track.resources.Resources.Localization.Resx.Faults;
        // Here ASPxLabel1 carries the end date text and ASPxLabel2 the start date text.
        ASPxLabel1.Text = time.track.resources.Resources.Localization.Resx.EndDate + ":";
        ASPxLabel2.Text = time.track.resources.Resources.Localization.Resx.StartDate + ":";
        ASPxLabelDep.Text = time.track.resources.Resources.Localization.Resx.Employees + ":";
        ASPxButtonReport.Text = time.track.resources.Resources.Localization.Resx.SeeReport;
    }

    /// <summary>
    /// Reads only ReportEmployeesAbsencesList, so it shows whatever the last Button1_Click stored
    /// there; an empty or null list hides the viewer and shows an info alert.
    /// </summary>
    private void GenerateReport()
    {
        try
        {
            if (ReportEmployeesAbsencesList is null || ReportEmployeesAbsencesList.Count == 0)
            {
                ASPxWebDocumentViewer1.Visible = false;
                ShowAlertBox(time.track.resources.Resources.Localization.Resx.ThereArentDataToGenerateTheReport, "Info");
            }
            else if (TimeTrackLogic.Logic.Parameters.ParametersDto.ShowEmployeesDepartmentInAllReports)
            {
                // ShowEmployeesDepartmentInAllReports selects the layout that shows each
                // employee's department. Both layouts get the same list, dates, title and brand
                // config.
                var invoiceReport = new EmployeesAbsencesWithDepartmentXtraReport(TimeTrackLogic.Logic);
                invoiceReport.AddData(ReportEmployeesAbsencesList, ASPxDateEdit1.Date, ASPxDateEdit2.Date,
                  time.track.resources.Resources.Localization.Resx.Faults, TimeTrackLogic.BrandConfig);

                ASPxWebDocumentViewer1.Visible = true;
                var source = new CachedReportSourceWeb(invoiceReport);
                ASPxWebDocumentViewer1.OpenReport(source);
            }
            else
            {

                var invoiceReport = new EmployeesAbsencesXtraReport(TimeTrackLogic.Logic);
                invoiceReport.AddData(ReportEmployeesAbsencesList, ASPxDateEdit1.Date, ASPxDateEdit2.Date,
                                      time.track.resources.Resources.Localization.Resx.Faults, TimeTrackLogic.BrandConfig);

                ASPxWebDocumentViewer1.Visible = true;
                var source = new CachedReportSourceWeb(invoiceReport);
                ASPxWebDocumentViewer1.OpenReport(source);
            }
        }
        catch { }
    }

    private void InitData()
    {
        // Roles with OnlyIsDataBool set get no tree, because Button1_Click then takes
        // EmployeeDetails.EmployeeReportList instead of the tree's selection.
        if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
        {
            SelectionTree.TreeDeps.Enabled = false;
            SelectionTree.TreeDeps.Visible = false;
            ASPxLabelDep.Visible = false;
            SelectionTree.DdNodes.Visible = false;
        }

        ASPxDateEdit1.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
        ASPxDateEdit2.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;

    }

    protected void Button1_Click(object sender, EventArgs e)
    {
        // The range is stored before the query, so the next first load of this or the other report
        // pages starts from it.
        TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = ASPxDateEdit1.Date;
        TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = ASPxDateEdit2.Date;

        // The role flag picks the employee source: EmployeeDetails.EmployeeReportList for
        // OnlyIsDataBool roles, otherwise the nodes picked in SelectionTree.
        ReportEmployeesAbsencesList = ReportsManager.Absence.GetAbsenceReport(TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool ? EmployeeDetails.EmployeeReportList : SelectionTree.GetSelectedNodesReport(), ASPxDateEdit1.Date, ASPxDateEdit2.Date);


        GenerateReport();
    }
    protected void ASPxDateEdit1_DateChanged(object sender, EventArgs e)
    {
        // days is one less than the number of days in the start date's month. It is the widest gap
        // kept between start and end.
        int days = DateTime.DaysInMonth(ASPxDateEdit1.Date.Year, ASPxDateEdit1.Date.Month);
        days -= 1;
        // Example: a start in a 30-day month gives days = 29. An end before the start is moved to
        // 29 days after it, an end 40 days after the start is pulled back to 29 days after it, and
        // an end within that span is left alone.
        if (ASPxDateEdit1.Date.CompareTo(ASPxDateEdit2.Date) > 0)
        {
            ASPxDateEdit2.Date = ASPxDateEdit1.Date.AddDays(days);
        }
        else
        {
            if (ASPxDateEdit1.Date.AddDays(days).CompareTo(ASPxDateEdit2.Date) < 0)
            {
                ASPxDateEdit2.Date = ASPxDateEdit1.Date.AddDays(days);
            }
        }
    }
}
