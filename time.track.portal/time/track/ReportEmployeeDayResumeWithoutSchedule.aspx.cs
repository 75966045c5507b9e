/*
 * Page that produces a per-employee daily summary report for a date range. Page_Load checks access
 * and applies localized labels. On the first non-callback GET it also restores the dates from
 * EmployeeDetails and calls InitData, which hides the employee tree for OnlyIsDataBool roles and
 * creates empty result and selectedEmployees tables. The button handler validates the date order
 * and then runs two methods in turn. GenerateData gathers employee ids and lets
 * logicReportEmployeeDayResumeWithoutSchedule.ConsultData fill both tables, and GenerateReport
 * passes them to XtraReportEmployeeDayResumeWithoutSchedule in the document viewer. The fields
 * result and selectedEmployees are the only link between those two methods.
 */
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using DevExpress.XtraReports.Web;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using time.track.logic;
using time.track.resources.Resources;
using time.track.utils;
using Localization = time.track.resources.Resources.Localization;
using Shared = time.track.utils.Shared;

namespace time.track
{
    public partial class ReportEmployeeDayResumeWithoutSchedule : BasePageExtended
    {
        /// <summary>
        /// Returns early when access is denied; date defaults and InitData run only on the first
        /// non-callback GET.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!ValidateUserAccess(Oids.idFunctionstimetrackPortalReportsDayResume))
            {
                return;
            }
            loadLanguageResources();
            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("DayResumeWithoutSchedule");

                ASPxDateEdit1.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
                ASPxDateEdit2.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;

                InitData();
            }
        }

        private void loadLanguageResources()
        {
            this.UpdateBreadcrumbText(Localization.Resx.Reports, Localization.Resx.DayResumeWithoutSchedule);
            this.SetActiveMenuItems("ParentReports", "DayResumeWithoutSchedule");
            PageHeaderLabel.Text = Localization.Resx.DayResumeWithoutSchedule;
            ASPxLabel1.Text = Localization.Resx.Employees + ":";          
            ASPxLabel3.Text = Localization.Resx.StartDate + ":";
            ASPxLabel2.Text = Localization.Resx.EndDate + ":";
            ASPxButtonReport.Text = Localization.Resx.SeeReport;           
        }

        private void InitData()
        {

            // For OnlyIsDataBool roles the department tree, its node drop-down and its label are
            // hidden. This matches GenerateData, which then reports only on the logged-in
            // employee.
            if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
            {
                this.SelectionTree.TreeDeps.Enabled = false;
                this.SelectionTree.TreeDeps.Visible = false;
                this.SelectionTree.DdNodes.Visible = false;
                ASPxLabel1.Visible = false;
            }

            // Defines the shape of result: five entry/exit pairs per day, hour totals as display
            // strings, and the same totals again as float columns. GenerateData replaces this
            // table with the one ConsultData fills, so these columns describe the state before any
            // query.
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
            // selectedEmployees holds one row per employee, with number as a string column here,
            // unlike the int number column in result.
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
                // Filters are saved first, so the dates are kept for the next first load even if
                // the employee check below stops the run.
                TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = ASPxDateEdit1.Date;
                TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = ASPxDateEdit2.Date;
                ArrayList _employees = new ArrayList();
                if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
                {
                    _employees.Add(TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString());
                }
                else
                {
                    List<Guid> _lselEmp = this.SelectionTree.GetSelectedEmployees();
                    // An empty tree selection stops here with a warning. result and
                    // selectedEmployees keep whatever they held, and the caller still invokes
                    // GenerateReport afterwards.
                    if (_lselEmp.Count == 0)
                    {
                        ShowAlertBox(Localization.Resx.YouMustSelectAtLeastOneEmployee, "Warning");
                        return;
                    }

                    foreach (Guid _g in _lselEmp)
                    {
                        _employees.Add(_g.ToString());
                    }
                }
                System.Data.DataTable _dtRes = new System.Data.DataTable();
                System.Data.DataTable _dtSelEmp = new System.Data.DataTable();

                // Start is cut to midnight with .Date. The end becomes the last second of its day
                // through .Date.AddDays(1).AddSeconds(-1), so an end of 10:00 turns into 23:59:59
                // of the same day. Both tables are created empty above and filled through the ref
                // parameters.
                Reporting.logicReportEmployeeDayResumeWithoutSchedule.ConsultData(TimeTrackLogic.Logic, _employees, this.ASPxDateEdit1.Date.Date, this.ASPxDateEdit2.Date.Date.AddDays(1).AddSeconds(-1), ref _dtRes, ref _dtSelEmp);
                result = _dtRes;
                selectedEmployees = _dtSelEmp;

                // In demo mode an info alert is shown after the data has been loaded, warning that
                // it may not follow the filters.
                if (TimeTrackLogic.Logic.Parameters.ParametersDto.PortalUseDemo)
                {
                    ShowAlertBox(Localization.Resx.PortalInDemoModeTheDataPresentedMayNotComplyWithTheFiltersApplied, "Info");
                }
            }
            catch (Exception ex)
            {
                // Exceptions are only logged; GenerateReport then runs on whatever tables the
                // fields still hold.
                Shared.Log.Error("", ex);
            }

        }

        private void GenerateReport()
        {
            // A null or empty result hides the viewer and shows an info alert; selectedEmployees
            // is not checked.
            if (result == null || result.Rows.Count == 0)
            {
                ASPxWebDocumentViewer1.Visible = false;
                ShowAlertBox(Localization.Resx.ThereArentDataToGenerateTheReport, "Info");
                return;
            }

            XtraReportEmployeeDayResumeWithoutSchedule _report = new XtraReportEmployeeDayResumeWithoutSchedule(TimeTrackLogic.Logic);
            // The report receives both tables, the raw date edits, the company name from
            // parameters and the localized DailySummaryByEmployee title.
            _report.addData(selectedEmployees, result, ASPxDateEdit1.Date, ASPxDateEdit2.Date, TimeTrackLogic.Logic.Parameters.ParametersDto.CompanyName,Localization.Resx.DailySummaryByEmployee, TimeTrackLogic.BrandConfig);
            ASPxWebDocumentViewer1.Visible = true;

            CachedReportSourceWeb _reportSource = new CachedReportSourceWeb(_report);
            ASPxWebDocumentViewer1.OpenReport(_reportSource);
        }

        protected void ButtonGenerateReport_Click(object sender, EventArgs e)
        {
            // Only the date order is checked here; the employee selection is checked inside
            // GenerateData.
            if (ASPxDateEdit1.Date > ASPxDateEdit2.Date)
            {
                // aviso o utilizador indicando que o filtro Início não pode ser maior que o filtro Fim;
                ShowAlertBox(Localization.Resx.TheStartDateMayNotExceedTheEndDate, "Error");
            }
            else
            {
                // GenerateReport reads the fields that GenerateData sets, so this order is
                // required.
                GenerateData();
                GenerateReport();
            }
        }
    }
}
