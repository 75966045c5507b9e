/*
 * Shows a month-by-day schedule grid with totals for the employees picked in SelectionTree. The
 * report view model is kept in session under one key, so each postback rebinds the grid from it in
 * Page_Load before any click handler runs. The generate click builds a new model through
 * ReportsManager.Schedule, hides the day columns past the month's length, stores the model and
 * binds it. ASPxGridView1_HtmlRowCreated then writes each employee's per-day text and colors into
 * the matching Day cells.
 */
using System;
using SharedUtils = time.track.logic.SharedUtils;
using Shared = time.track.utils.Shared;
using System.Collections.Generic;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using DevExpress.Web;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.Web;
using time.track.logic;
using time.track.logic.Dtos;
using time.track.resources.Resources.Localization;
using time.track.utils;
using time.track.utils.ReportViewModel;

namespace time.track
{
    public partial class ReportSchedulesMonthWithTotals : BasePageExtended
    {
        /// <summary>
        /// The model is stored in session, so it survives postbacks and callbacks. InitData seeds
        /// it with empty lists so that the postback bind in Page_Load always has a list to bind.
        /// </summary>
        public ScheduleByMonthReportViewModel ReportSchedulesMonthWithTotalsList
        {
            get
            {
                return GetSessionValue<ScheduleByMonthReportViewModel>("ReportSchedulesMonthWithTotalsList");

            }
            set
            {
                SetSessionValue("ReportSchedulesMonthWithTotalsList", value);
            }
        }

        private void Page_Load(object sender, EventArgs e)
        {
            if (!ValidateUserAccess(Oids.idFunctionstimetrackPortalReportSchedulesMonthWithTotals)) return;

            loadLanguageResources();

            // Only the first full load resets the combos and the session model; every later
            // request rebinds the grid from the stored model.
            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("HoursPerMonth");
                InitData();
            }
            else
                BindGridView();
        }

        private void BindGridView()
        {
            ASPxGridView1.DataSource = ReportSchedulesMonthWithTotalsList.Employees;
            ASPxGridView1.DataBind();
        }

        private void loadLanguageResources()
        {
            UpdateBreadcrumbText(Resx.Schedules, Resx.HoursPerMonth);
            SetActiveMenuItems("ParentSchedules", "HoursPerMonth");

            PageHeaderLabel.Text = Resx.HoursPerMonth;

            ASPxLabelMonth.Text = Resx.Month + ":";
            ASPxLabelEmployees.Text = Resx.Employees + ":";
            ASPxLabelYear.Text = Resx.Year + ":";

            ASPxButtonReport.Text = Resx.SeeReport;
        }

        private void InitData()
        {
            // When the role's OnlyIsDataBool flag is set, the department tree, the node drop-down
            // and the employee label are hidden. Selection then comes only from what
            // GetSelectedNodesReportByRole returns.
            if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
            {
                SelectionTree.TreeDeps.Enabled = false;
                SelectionTree.TreeDeps.Visible = false;
                SelectionTree.DdNodes.Visible = false;
                ASPxLabelEmployees.Visible = false;
            }

            LoadDataComboBoxYear();
            LoadComboMonth();

            // The model starts at the current month and year with empty lists, so a bind before
            // any report exists shows an empty grid.
            ReportSchedulesMonthWithTotalsList = new ScheduleByMonthReportViewModel
            {
                Month = DateTime.Now.Month,
                Year = DateTime.Now.Year,
                Employees = new List<ScheduleByMonthReportEmployeeViewModel>(),
                Reasons = new List<SchedulesReportReasonViewModel>(),
                Schedules = new List<SchedulesReportScheduleViewModel>()
            };
        }

        protected void ButtonGerar_Click(object sender, EventArgs e)
        {
            List<EmployeeReportDto> selectedEmployees = SelectionTree.GetSelectedNodesReportByRole();

            if (selectedEmployees.Count == 0)
            {
                ShowAlertBox(Resx.YouMustSelectAtLeastOneEmployee, "Warning", "");
                return;
            }

            var year = SharedUtils.GetInt(ASPxComboBoxYear.SelectedItem.Value);
            var month = SharedUtils.GetInt(ASPxComboBoxMonth.SelectedItem.Value);
            var daysInMonth = DateTime.DaysInMonth(year, month);

            // Only Day29 to Day31 can fall outside a month, so only these columns are toggled.
            // February in a non-leap year has 28 days and hides all three; a 30-day month hides
            // only Day31.
            for (var i = 29; i <= 31; i++)
            {
                var columnName = $"Day{i}";
                ASPxGridView1.Columns[columnName].Visible = i <= daysInMonth;
            }

            var report = ReportsManager.Schedule.GetScheduleByMonthReport(selectedEmployees, year, month, false, true);
            // A null result leaves the previous session model in place, while an empty but
            // non-null result replaces it.
            if (report != null)
                ReportSchedulesMonthWithTotalsList = report;

            // On no data the grid is not rebound here, so it keeps what Page_Load bound from
            // session earlier in this request.
            if (report == null || report.Employees.Count == 0)
            {
                ShowAlertBox(Resx.ThereArentDataToGenerateTheReport, "Info", "");
                return;
            }

            BindGridView();
        }

        private void LoadComboMonth()
        {
            ASPxComboBoxMonth.DataSource = MonthDto.GetData();
            ASPxComboBoxMonth.DataBind();
            ASPxComboBoxMonth.Value = DateTime.Now.Month;
        }

        private void LoadDataComboBoxYear()
        {
            // Fills the year combo from YearDto.GetData with bounds 2010 and 2050, then preselects
            // the current year.
            ASPxComboBoxYear.DataSource = YearDto.GetData(2010, 2050);
            ASPxComboBoxYear.DataBind();
            ASPxComboBoxYear.Value = DateTime.Now.Year;
        }

        protected void ASPxGridView1_HtmlRowCreated(object sender, DevExpress.Web.ASPxGridViewTableRowEventArgs e)
        {
            try
            {
                // The row key is parsed as an employee Guid; rows whose key is null or not a Guid
                // are left untouched.
                if (e.KeyValue != null && Guid.TryParse(e.KeyValue.ToString(), out var idEmployee))
                {
                    var viewModel = ReportSchedulesMonthWithTotalsList.Employees.Find(x => x.IdEmployee == idEmployee);
                    if (viewModel != null)
                    {
                        foreach (var day in viewModel.Days)
                        {
                            // Day numbers are zero-padded to match the column names, so day 7 maps
                            // to Day07 and day 29 to Day29.
                            var columnName = $"Day{day.Day:00}";
                            // Days without a matching data column are skipped. The cell is found
                            // by the column's visible index within the rendered row.
                            if (ASPxGridView1.Columns[columnName] is GridViewDataColumn column)
                            {
                                var cell = e.Row.Cells[column.VisibleIndex];
                                if (cell != null)
                                {
                                    cell.Text = day.Value;
                                    cell.Style.Add("color", day.ForegroundColor);
                                    cell.Style.Add("background-color", day.BackgroundColor);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // An error while filling a row is logged here instead of being thrown out of the
                // row event.
                utils.Shared.Log.Error("", ex);
            }
        }
    }
}
