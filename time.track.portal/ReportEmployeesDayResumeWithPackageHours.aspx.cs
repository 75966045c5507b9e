/*
 * Builds a daily summary report with hour packages, per employee and for a date range, and shows
 * it in a web document viewer. On first load the dates are copied from the user's shared filters
 * and InitData prepares empty result and employee tables. On the generate click the date order is
 * checked, GenerateData fills result and selectedEmployees through the general report logic, and
 * GenerateReport turns them into one of two report layouts. The two tables are the state shared
 * between these steps: GenerateReport only reads what GenerateData last stored, and it takes its
 * no-data path if they stayed empty.
 */
using DevExpress.Web;
using DevExpress.XtraReports.UI;
using time.track.logic;
using time.track.resources.Resources.Localization;
using static time.track.utils.Shared;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Web.UI;

public class ReportEmployeesDayResumeWithPackageHours : BasePageExtended
{
    protected UpdatePanel UpdatePanel1;
    protected ASPxImage PageHeaderImage;
    protected ASPxLabel PageHeaderLabel;
    protected ASPxButton ASPxButtonReport;
    protected ASPxLabel ASPxLabel1;
    protected SelectionTree SelectionTree;
    protected ASPxLabel ASPxLabel3;
    protected ASPxDateEdit ASPxDateEdit1;
    protected ASPxLabel ASPxLabel2;
    protected ASPxDateEdit ASPxDateEdit2;
    protected ASPxCheckBox ASPxCheckBoxShowMovementsDetails;
    protected DevExpress.XtraReports.Web.ASPxWebDocumentViewer ASPxWebDocumentViewer1;

    private void Page_Load(object sender, EventArgs e)
    {
        // The page function must be allowed, and the second argument is true only on a cloud
        // install or with the package-hours licence module.
        if (!ValidateUserAccess(Oids.idFunctionstimetrackPortalPackageHoursReport, TimeTrackLogic?.IsCloud() == true || (TimeTrackLogic?.fLicence?.ModulePackageHours ?? false)))
            return;

        loadLanguageResources();

        // Add audit at the first time
        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("ReportPackageHour");

            // Populate dates with the same ones that is filtering the records on the main layout page
            ASPxDateEdit1.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
            ASPxDateEdit2.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;

            // Runs only on first load; later postbacks rely on GenerateData to rebuild the tables.
            InitData();
        }
    }

    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(
            Resx.Time,
            Resx.DailySummaryOfPackageHours);

        SetActiveMenuItems("ParentTime", "DailySummaryOfPackageHours");

        PageHeaderLabel.Text = Resx.DailySummaryOfPackageHours;
        ASPxLabel1.Text = Resx.Employees + ":";
        ASPxLabel3.Text = Resx.StartDate + ":";
        ASPxLabel2.Text = Resx.EndDate + ":";
        ASPxCheckBoxShowMovementsDetails.Text = Resx.ShowMovementDetails;
        ASPxButtonReport.Text = Resx.GenerateReport;
    }

    private void InitData()
    {
        // Users whose role has OnlyIsDataBool set report only on their own employee id in
        // GenerateData, so the department tree, node list and employees label are hidden.
        if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
        {
            SelectionTree.TreeDeps.Enabled = false;
            SelectionTree.TreeDeps.Visible = false;
            SelectionTree.DdNodes.Visible = false;
            ASPxLabel1.Visible = false;
        }

        // This column layout is the same one rebuilt in GenerateData: string display columns,
        // Int32 number and week values, and float hour totals.
        result = new DataTable();
        result.Columns.Add("idEmployee", typeof(string));
        result.Columns.Add("number", typeof(Int32));
        result.Columns.Add("name", typeof(string));
        result.Columns.Add("depName", typeof(string));
        result.Columns.Add("date", typeof(string));
        result.Columns.Add("weekDayName", typeof(string));
        result.Columns.Add("weekCalc", typeof(Int32));
        result.Columns.Add("movEntry1", typeof(string));
        result.Columns.Add("movExit1", typeof(string));
        result.Columns.Add("movEntry2", typeof(string));
        result.Columns.Add("movExit2", typeof(string));
        result.Columns.Add("movEntry3", typeof(string));
        result.Columns.Add("movExit3", typeof(string));
        result.Columns.Add("movEntry4", typeof(string));
        result.Columns.Add("movExit4", typeof(string));
        result.Columns.Add("movEntry5", typeof(string));
        result.Columns.Add("movExit5", typeof(string));
        result.Columns.Add("expectedHours", typeof(string));
        result.Columns.Add("efectiveHours", typeof(string));
        result.Columns.Add("extraHours", typeof(string));
        result.Columns.Add("late", typeof(string));
        result.Columns.Add("extraInfo", typeof(string));
        result.Columns.Add("absenceInfo", typeof(string));
        result.Columns.Add("hasErrors", typeof(string));
        result.Columns.Add("HoursExpectedWork", typeof(float));
        result.Columns.Add("HoursEfectiveWork", typeof(float));
        result.Columns.Add("HoursLateTime", typeof(float));
        result.Columns.Add("HoursExtra", typeof(float));

        selectedEmployees = new DataTable();
        selectedEmployees.Columns.Add("idEmployee", typeof(string));
        selectedEmployees.Columns.Add("number", typeof(string));
        selectedEmployees.Columns.Add("name", typeof(string));
        selectedEmployees.Columns.Add("depName", typeof(string));
    }

    private void GenerateData()
    {
        try
        {
            // The chosen dates are written back to the shared filters first, so they are kept even
            // when the selection check below fails or the query throws.
            TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = ASPxDateEdit1.Date;
            TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = ASPxDateEdit2.Date;

            // Both tables are replaced with empty ones before the query. If a later step returns
            // or throws, GenerateReport sees zero rows and shows its no-data alert instead of an
            // older report.
            result = new DataTable();
            result.Columns.Add("idEmployee", typeof(string));
            result.Columns.Add("number", typeof(Int32));
            result.Columns.Add("name", typeof(string));
            result.Columns.Add("depName", typeof(string));
            result.Columns.Add("date", typeof(string));
            result.Columns.Add("weekDayName", typeof(string));
            result.Columns.Add("weekCalc", typeof(Int32));
            result.Columns.Add("movEntry1", typeof(string));
            result.Columns.Add("movExit1", typeof(string));
            result.Columns.Add("movEntry2", typeof(string));
            result.Columns.Add("movExit2", typeof(string));
            result.Columns.Add("movEntry3", typeof(string));
            result.Columns.Add("movExit3", typeof(string));
            result.Columns.Add("movEntry4", typeof(string));
            result.Columns.Add("movExit4", typeof(string));
            result.Columns.Add("movEntry5", typeof(string));
            result.Columns.Add("movExit5", typeof(string));
            result.Columns.Add("expectedHours", typeof(string));
            result.Columns.Add("efectiveHours", typeof(string));
            result.Columns.Add("extraHours", typeof(string));
            result.Columns.Add("late", typeof(string));
            result.Columns.Add("extraInfo", typeof(string));
            result.Columns.Add("absenceInfo", typeof(string));
            result.Columns.Add("hasErrors", typeof(string));
            result.Columns.Add("HoursExpectedWork", typeof(float));
            result.Columns.Add("HoursEfectiveWork", typeof(float));
            result.Columns.Add("HoursLateTime", typeof(float));
            result.Columns.Add("HoursExtra", typeof(float));

            selectedEmployees = new DataTable();
            selectedEmployees.Columns.Add("idEmployee", typeof(string));
            selectedEmployees.Columns.Add("number", typeof(string));
            selectedEmployees.Columns.Add("name", typeof(string));
            selectedEmployees.Columns.Add("depName", typeof(string));

            // Employee ids are passed as strings in an ArrayList, the form ConsultData takes.
            ArrayList arrayListIdEmployee = new ArrayList();

            // OnlyIsDataBool users get only their own employee id; the tree selection is not read.
            if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
            {
                arrayListIdEmployee.Add(TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString());
            }
            else
            {
                List<Guid> idEmployeeList = SelectionTree.GetSelectedEmployees();

                // Returning here leaves result empty, so the click handler's following
                // GenerateReport call also shows its no-data alert after this warning.
                if (idEmployeeList.Count == 0)
                {
                    ShowAlertBox(Resx.YouMustSelectAtLeastOneEmployee, "Warning");
                    return;
                }

                foreach (Guid idEmployee in idEmployeeList)
                {
                    arrayListIdEmployee.Add(idEmployee.ToString());
                }
            }

            // ConsultData fills these through ref parameters; only resultX and selectedEmployeesX
            // are used afterwards, and the other tables are dropped.
            var resultX = new DataTable();
            var selectedEmployeesX = new DataTable();
            var datasetX = new DataTable();
            var dataset2X = new DataTable();
            var dataset3X = new DataTable();
            var dataset4X = new DataTable();
            var dataset5X = new DataTable();
            var dataset6X = new DataTable();
            var dataset7X = new DataTable();
            var dataset8X = new DataTable();
            var dataset9X = new DataTable();

            // The end date is widened to the last second of its day: taking the date part, adding
            // one day and subtracting one second turns an end day at midnight into that day at
            // 23:59:59, so the whole last day is included. The movement-details checkbox is passed
            // through, so the data matches the layout GenerateReport picks from the same checkbox.
            Reporting.logicReportGeneral.ConsultData(TimeTrackLogic.Logic,
                                       arrayListIdEmployee,
                                       ASPxDateEdit1.Date,
                                       ASPxDateEdit2.Date.Date.AddDays(1).AddSeconds(-1),
                                       TimeTrackLogic.Logic.Parameters.ParametersDto.ShowAbsencesColor,
                                       false,
                                       false,
                                       false,
                                       ASPxCheckBoxShowMovementsDetails.Checked,
                                       false,
                                       ref resultX,
                                       ref datasetX,
                                       ref dataset2X,
                                       ref dataset3X,
                                       ref dataset4X,
                                       ref selectedEmployeesX,
                                       ref dataset5X,
                                       ref dataset6X,
                                       ref dataset7X,
                                       ref dataset8X,
                                       ref dataset9X,
                                       false,
                                       false,
                                       false,
                                       false,
                                       false,
                                       false,
                                       false,
                                       false);

            // The tables are swapped in only after ConsultData returns; an exception inside it
            // leaves the empty tables set above.
            result = resultX;
            selectedEmployees = selectedEmployeesX;

            // In demo mode the data is still used, but the user is told it may not follow the
            // filters.
            if (TimeTrackLogic.Logic.Parameters.ParametersDto.PortalUseDemo)
            {
                ShowAlertBox(Resx.PortalInDemoModeTheDataPresentedMayNotComplyWithTheFiltersApplied, "Info");
            }
        }
        catch (Exception ex)
        {
            // Errors are logged and swallowed; the click handler still calls GenerateReport, which
            // takes its no-data path when result has no rows.
            Log.Error("", ex);
        }
    }

    private void GenerateReport()
    {
        // A null table or one with no rows hides the viewer, so no earlier report stays visible.
        if (result == null || result.Rows.Count == 0)
        {
            ASPxWebDocumentViewer1.Visible = false;
            ShowAlertBox(Resx.ThereArentDataToGenerateTheReport, "Info");
            return;
        }

        // The checkbox is read again here; within one click it has the same value GenerateData
        // passed to ConsultData, so layout and data agree.
        if (ASPxCheckBoxShowMovementsDetails.Checked)
        {
            time.track.EmplDayResumeMovsWithPackageHoursAndMovsDetailsXtraReport report = new time.track.EmplDayResumeMovsWithPackageHoursAndMovsDetailsXtraReport(TimeTrackLogic.Logic);
            // Both layouts get the same arguments: the employee table, the day rows, the date
            // range as picked rather than the widened end, the company name, an empty string and
            // the brand configuration.
            report.addData(
                selectedEmployees,
                result,
                ASPxDateEdit1.Date,
                ASPxDateEdit2.Date,
                TimeTrackLogic.Logic.Parameters.ParametersDto.CompanyName,
                "",
                TimeTrackLogic.BrandConfig);

            ASPxWebDocumentViewer1.Visible = true;
            DevExpress.XtraReports.Web.CachedReportSourceWeb cachedReportSource = new DevExpress.XtraReports.Web.CachedReportSourceWeb(report);
            ASPxWebDocumentViewer1.OpenReport(cachedReportSource);
        }
        else
        {
            time.track.EmplDayResumeMovsWithPackageHoursXtraReport report = new time.track.EmplDayResumeMovsWithPackageHoursXtraReport(TimeTrackLogic.Logic);
            report.addData(
                selectedEmployees,
                result,
                ASPxDateEdit1.Date,
                ASPxDateEdit2.Date,
                TimeTrackLogic.Logic.Parameters.ParametersDto.CompanyName,
                "",
                TimeTrackLogic.BrandConfig);

            ASPxWebDocumentViewer1.Visible = true;
            DevExpress.XtraReports.Web.CachedReportSourceWeb cachedReportSource = new DevExpress.XtraReports.Web.CachedReportSourceWeb(report);
            ASPxWebDocumentViewer1.OpenReport(cachedReportSource);
        }
    }

    protected void ButtonGenerateReport_Click(object sender, EventArgs e)
    {
        // Compares full date values; equal start and end dates are allowed and give a one-day
        // report.
        if (ASPxDateEdit1.Date > ASPxDateEdit2.Date)
        {
            ShowAlertBox(Resx.TheStartDateMayNotExceedTheEndDate, "Error");
            return;
        }

        // Order matters: GenerateReport only reads the tables GenerateData has just filled.
        GenerateData();
        GenerateReport();
    }
}
