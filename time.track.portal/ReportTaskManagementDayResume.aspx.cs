/*
 * Builds a daily summary report of task-management data for one or more employees over a date
 * range and shows it in the web document viewer. Page_Load checks module access and sets the
 * labels on every request. Only on the first request does it also load the date pickers from the
 * user's saved filter dates and create the empty result and selectedEmployees tables. The generate
 * button checks the dates, then GenerateData fills both tables and GenerateReport reads the result
 * field that GenerateData leaves behind. Users limited to their own data get no employee selector
 * and are reported on alone.
 */
using DevExpress.Web.ASPxTreeList;
using DevExpress.XtraReports.Web.WebDocumentViewer;
using time.track.logic;
using System;
using System.Collections;
using System.Data;
using System.Linq;
using time.track.logic.Dtos;
using static time.track.utils.Shared;

public partial class ReportTaskManagementDayResume : BasePageExtended
{
    private void Page_Load(object sender, System.EventArgs e)
    {
        // Stops all further work when access is refused; the null-conditional chain passes a
        // missing logic or licence object to the check as null instead of throwing here.
        if (!ValidateUserAccess(module: TimeTrackLogic?.fLicence?.ModuleTaskManagement))
            return;

        loadLanguageResources();
        // Only the first plain request sets the dates and tables, so later postbacks keep the
        // user's picks and the tables GenerateData built.
        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("ReportDailySummary", "");

            // These filter dates are overwritten by GenerateData, so the range last used for a
            // report comes back here on the next visit.
            ASPxDateEdit1.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
            ASPxDateEdit2.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;

            InitData();
        }
    }

    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(
            time.track.resources.Resources.Localization.Resx.TaskManagement,
            time.track.resources.Resources.Localization.Resx.ReportDailySummary);

        SetActiveMenuItems("ParentTaskManagement", "ReportTaskManagementDayResume");

        PageHeaderLabel.Text = time.track.resources.Resources.Localization.Resx.ReportDailySummary;

        ASPxLabel1.Text = time.track.resources.Resources.Localization.Resx.Employees + ":";
        ASPxLabel3.Text = time.track.resources.Resources.Localization.Resx.StartDate + ":";
        ASPxLabel2.Text = time.track.resources.Resources.Localization.Resx.EndDate + ":";

        ASPxButtonReport.Text = time.track.resources.Resources.Localization.Resx.GenerateReport;
    }

    /// <summary>
    /// Hides the selector for own-data users and creates the two tables with their column layouts.
    /// </summary>
    private void InitData()
    {
        //Verifica se o utilizador tem role de alteração apenas dos seus dados pessoais
        if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
        {
            SelectionTree.TreeDeps.Enabled = false;
            SelectionTree.TreeDeps.Visible = false;
            SelectionTree.DdNodes.Visible = false;
            ASPxLabel1.Visible = false;
        }

        #region result

        // The result layout holds five entry/exit pairs, text columns for display and float hour
        // columns; GenerateData replaces the whole table with the queried one, so this layout
        // applies only before the first generation.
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

        #endregion result

        // Here the number column is text, while in result it is int.
        selectedEmployees = new DataTable();

        selectedEmployees.Columns.Add("idEmployee", typeof(string));
        selectedEmployees.Columns.Add("number", typeof(string));
        selectedEmployees.Columns.Add("name", typeof(string));
        selectedEmployees.Columns.Add("depName", typeof(string));
    }

    /// <summary>
    /// Saves the chosen dates, collects the employees, queries the report rows sorted by number,
    /// and drops from selectedEmployees every employee without rows. On failure it only logs.
    /// </summary>
    private void GenerateData()
    {
        try
        {
            // Written back so the next page load reuses the same range.
            TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = ASPxDateEdit1.Date;
            TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = ASPxDateEdit2.Date;

            //Array de ids de colaboradores selecionados
            ArrayList selectedEmpList = new ArrayList();
            // Filled as a quoted, comma-separated id list, e.g. ids 12 and 15 give "'12', '15'".
            string employeesSelected = "";

            DataTable tmm;

            // Own-data users are reported on alone, taken from their own employee details.
            if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
            {
                selectedEmpList.Add(TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString());

                selectedEmployees.Rows.Add(
                        TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString(),
                        EmployeeDetails.Employee.Number,
                        EmployeeDetails.Employee.Name,
                        EmployeeDetails.Department.Name);
            }
            else
            {
                var employeeNodes = SelectionTree.GetSelectedNodesReport();
                // Returning here leaves result as it was before this call.
                if (employeeNodes.Count == 0)
                {
                    ShowAlertBox(time.track.resources.Resources.Localization.Resx.YouMustSelectAtLeastOneEmployee, "Warning");
                    return;
                }

                foreach (EmployeeReportDto node in employeeNodes)
                {
                    selectedEmpList.Add(node.IdEmployees.ToString());
                    if (!string.IsNullOrEmpty(employeesSelected)) employeesSelected += ", ";
                    employeesSelected += $"'{node.IdEmployees.ToString()}'";
                    selectedEmployees.Rows.Add(node.IdEmployees.ToString(), node.Number, node.Name, node.DepartmentName);
                }
            }

            tmm = new DataTable();

            // ConsultData fills tmm through the ref parameter.
            Reporting.logicReportTaskManagementDayResume.ConsultData(TimeTrackLogic.Logic, employeesSelected, ASPxDateEdit1.Date, ASPxDateEdit2.Date, ref tmm);

            // Sorting the default view and calling ToTable yields a new table whose rows are
            // physically ordered by number.
            DataView dv = tmm.DefaultView;
            dv.Sort = "number";
            tmm = dv.ToTable();

            try
            {
                // Rows are removed from a copy because removing rows from the collection being
                // iterated would throw.
                DataTable tmpTable = selectedEmployees.Copy();

                foreach (DataRow emp in selectedEmployees.Rows)
                {
                    // The queried table names its key idEmployees, while selectedEmployees uses
                    // idEmployee.
                    int count = tmm.Select($@"idEmployees = '{emp["idEmployee"]}' ").Length;
                    if (count == 0)
                    {
                        DataRow[] dr = tmpTable.Select($@"idEmployee = '{emp["idEmployee"]}'");
                        if (dr.Length > 0)
                        {
                            // Removes only the first matching row.
                            tmpTable.Rows.Remove(dr[0]);
                        }
                    }
                }
                selectedEmployees = tmpTable;

            }
            catch (Exception ex)
            {
                // A failure while trimming is logged and the sorted rows are still used as the
                // result.
                Log.Error("", ex);
            }

            result = tmm;
        }
        catch (Exception ex)
        {
            // On an outer failure result keeps its previous value.
            Log.Error("", ex);
        }
    }

    /// <summary>
    /// Shows an info alert and hides the viewer when there are no rows. Otherwise it passes the
    /// employees, the rows, the dates, the company name and the brand settings to the report and
    /// opens it.
    /// </summary>
    private void GenerateReport()
    {
        if (result == null || result.Rows.Count == 0)
        {
            ASPxWebDocumentViewer1.Visible = false;
            ShowAlertBox(time.track.resources.Resources.Localization.Resx.ThereArentDataToGenerateTheReport, "Info");
            return;
        }

        time.track.XtraReportReportTaskManagementDayResume report = new time.track.XtraReportReportTaskManagementDayResume(TimeTrackLogic.Logic);

        report.addData(
            selectedEmployees,
            result,
            ASPxDateEdit1.Date,
            ASPxDateEdit2.Date,
            TimeTrackLogic.Logic.Parameters.ParametersDto.CompanyName,
            time.track.resources.Resources.Localization.Resx.DaillySummary,
            TimeTrackLogic.BrandConfig
        );

        ASPxWebDocumentViewer1.Visible = true;

        // The cached report source wraps the report instance so the web document viewer can open
        // it.
        DevExpress.XtraReports.Web.CachedReportSourceWeb css = new DevExpress.XtraReports.Web.CachedReportSourceWeb(report);
        ASPxWebDocumentViewer1.OpenReport(css);
    }

    #region Events

    protected void ButtonGenerateReport_Click(object sender, EventArgs e)
    {
        // A reversed range is rejected before any query runs.
        if (ASPxDateEdit1.Date > ASPxDateEdit2.Date)
        {
            ShowAlertBox(time.track.resources.Resources.Localization.Resx.TheStartDateMayNotExceedTheEndDate, "Error");
            return;
        }

        // GenerateData must run first, since GenerateReport reads the fields it sets.
        GenerateData();
        GenerateReport();
    }

    #endregion Events
}
