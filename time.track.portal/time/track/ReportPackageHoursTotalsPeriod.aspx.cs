/*
 * Produces the totals-by-period package-hours report for one or more employees over a date range,
 * using the totals variants of the reporting logic and report class. Page_Load checks access,
 * which is allowed in cloud mode or with the package-hours licence module. It then localizes the
 * controls, and on first load it restores the saved date filters and calls InitData, which hides
 * the employee tree for own-data-only users and prepares empty tables. On a button click the date
 * range is validated. GenerateData then saves the filters, collects employee ids and fills the
 * result and selectedEmployees fields, and GenerateReport builds the report from those fields and
 * opens it in the viewer.
 */
using System;
using System.Data;
using System.Collections;
using DevExpress.XtraReports.Web;
using DevExpress.XtraReports.UI;
using time.track.logic;
using time.track.resources;
using Resources = time.track.resources.Resources;


namespace time.track
{
    public partial class ReportPackageHoursTotalsPeriod : BasePageExtended
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // A null logic object or licence makes the null-conditional comparison false; access
            // is granted in cloud mode or when the package-hours module is licensed.
            if (!ValidateUserAccess(Oids.idFunctionstimetrackPortalPackageHoursReport, TimeTrackLogic?.IsCloud() == true || TimeTrackLogic?.fLicence?.ModulePackageHours == true))
                return;

            loadLanguageResources();

            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("TotalsByPeriod", "");

                // This reads the filters that GenerateData stores, so the most recently used range
                // is shown again on a fresh load.
                ASPxDateEdit1.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
                ASPxDateEdit2.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;
                InitData();
            }
        }

        private void loadLanguageResources()
        {
            UpdateBreadcrumbText(Resources.Localization.Resx.Time, Resources.Localization.Resx.TotalsByPeriod);
            SetActiveMenuItems("ParentTime", "TotalsByPeriod");

            PageHeaderLabel.Text = Resources.Localization.Resx.TotalsByPeriod;

            ASPxLabel1.Text = Resources.Localization.Resx.Employees + ":";
            ASPxLabel3.Text = Resources.Localization.Resx.StartDate + ":";
            ASPxLabel2.Text = Resources.Localization.Resx.EndDate + ":";

            ASPxButtonReport.Text = Resources.Localization.Resx.GenerateReport;
        }

        private void InitData()
        {
            // For a role restricted to its own data, the tree and its label are hidden;
            // GenerateData uses the current employee's id instead.
            if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
            {
                SelectionTree.TreeDeps.Enabled = false;
                SelectionTree.TreeDeps.Visible = false;
                SelectionTree.DdNodes.Visible = false;
                ASPxLabel1.Visible = false;
            }

            // Creates an empty table with the shared report schema: five entry/exit pairs plus
            // text and float hour columns. GenerateData repeats this schema.
            result = new DataTable();
            result.Columns.Add("idEmployee", typeof(string));
            result.Columns.Add("number", typeof(int));
            result.Columns.Add("name", typeof(string));
            result.Columns.Add("depName", typeof(string));
            result.Columns.Add("date", typeof(string));
            result.Columns.Add("weekDayName", typeof(string));
            result.Columns.Add("weekCalc", typeof(int));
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

            // Every column here is a string, including number, which is an int in result.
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
                // The range is stored before the employee selection is checked, so it persists
                // even if the method returns early or fails.
                TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = ASPxDateEdit1.Date;
                TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = ASPxDateEdit2.Date;

                // Starting from empty tables means an early return or an exception before the
                // query completes leaves zero rows, so GenerateReport shows its no-data alert.
                result = new DataTable();
                result.Columns.Add("idEmployee", typeof(string));
                result.Columns.Add("number", typeof(int));
                result.Columns.Add("name", typeof(string));
                result.Columns.Add("depName", typeof(string));
                result.Columns.Add("date", typeof(string));
                result.Columns.Add("weekDayName", typeof(string));
                result.Columns.Add("weekCalc", typeof(int));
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


                // Employee ids are collected as strings for ConsultData.
                ArrayList idEmployees = new ArrayList();
                if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
                {
                    idEmployees.Add(TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString());
                }
                else
                {
                    // This local variable hides the selectedEmployees field, so the field is
                    // assigned through this further down.
                    System.Collections.Generic.List<Guid> selectedEmployees = SelectionTree.GetSelectedEmployees();
                    if (selectedEmployees.Count == 0)
                    {
                        // The click handler still runs GenerateReport after this return, and the
                        // empty table then triggers its no-data alert as well.
                        ShowAlertBox(Resources.Localization.Resx.YouMustSelectAtLeastOneEmployee, "Warning");
                        return;
                    }
                    foreach (Guid id in selectedEmployees)
                    {
                        idEmployees.Add(id.ToString());
                    }
                }

                DataTable retResult = new DataTable();
                DataTable retSelectedEmployees = new DataTable();
                // The end date becomes 23:59:59 of the chosen day so the last day is fully
                // covered, while the start is passed as picked. Both output tables come back
                // through ref parameters and replace the fields.
                Reporting.logicReportPackageHoursTotalsPeriod.ConsultData(TimeTrackLogic.Logic, idEmployees, ASPxDateEdit1.Date, ASPxDateEdit2.Date.Date.AddDays(1).AddSeconds(-1), ref retResult, ref retSelectedEmployees);
                result = retResult;
                this.selectedEmployees = retSelectedEmployees;
                // After loading, this alert warns that demo data may not match the filters
                // applied.
                if (TimeTrackLogic.Logic.Parameters.ParametersDto.PortalUseDemo)
                {
                    ShowAlertBox(Resources.Localization.Resx.PortalInDemoModeTheDataPresentedMayNotComplyWithTheFiltersApplied, "Info");
                }
            }
            catch (Exception ex)
            {
                // The exception is logged and not rethrown, so GenerateReport runs next with the
                // tables the fields currently hold.
                time.track.utils.Shared.Log.Error("", ex);
            }
        }

        private void GenerateReport()
        {
            // With no rows, the viewer is hidden and an info alert is shown rather than an empty
            // report.
            if(result == null || result.Rows.Count == 0)
            {
                ASPxWebDocumentViewer1.Visible = false;
                ShowAlertBox(Resources.Localization.Resx.ThereArentDataToGenerateTheReport, "Info");
                return;
            }

            XtraReportPackageHoursTotalsPeriod report = new XtraReportPackageHoursTotalsPeriod(TimeTrackLogic.Logic);
            // The picked dates go to the report unchanged, not the end-of-day value passed to the
            // query.
            report.addData(selectedEmployees, result, ASPxDateEdit1.Date, ASPxDateEdit2.Date, TimeTrackLogic.Logic.Parameters.ParametersDto.CompanyName, "", TimeTrackLogic.BrandConfig);

            ASPxWebDocumentViewer1.Visible = true;
            CachedReportSourceWeb cachedReportSource = new CachedReportSourceWeb(report);
            ASPxWebDocumentViewer1.OpenReport(cachedReportSource);
        }

        protected void ButtonGenerateReport_Click(object sender, EventArgs e)
        {
            if (ASPxDateEdit1.Date > ASPxDateEdit2.Date) //A Data Início não pode ser maior que a Data Fim
            {
                ShowAlertBox(Resources.Localization.Resx.TheStartDateMayNotExceedTheEndDate, "Error");
                return;
            }

            // GenerateData must run first, because GenerateReport uses the fields it populates.
            GenerateData();
            GenerateReport();
        }
    }
}
