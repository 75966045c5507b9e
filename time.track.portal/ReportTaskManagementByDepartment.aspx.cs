/*
 * Builds a report of hours per employee, department and cost center for selected tasks and shows
 * it in a DevExpress document viewer. On first load the page sets dates from stored filters and
 * loads the task list into dtTasks. The click handler turns tree selections into quoted code and
 * id lists grouped by cost center, then calls logicReportTaskManagementByDepartment.ConsultData.
 * The results land in the fields resultReportTaskManagementByDepartment, selectCostCenter and
 * totalFinal, which GenerateReport then reads. GenerateReport therefore has to run after that
 * assignment.
 */
using DevExpress.Web;
using DevExpress.Web.ASPxTreeList;
using DevExpress.XtraReports.Web;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using time.track.framework;
using time.track.logic;
using time.track.logic.Dtos;
using time.track.resources.Resources.Localization;
using time.track.utils;

public partial class ReportTaskManagementByDepartment : BasePageExtended
{
    private void Page_Load(object sender, System.EventArgs e)
    {

        if (!this.ValidateUserAccess(null, TimeTrackLogic?.fLicence?.ModuleTaskManagement))
            return;

        loadLanguageResources();
        if (!IsCallback && !IsPostBack)
        {
            // Audit name, breadcrumb, header and report title use a fixed Portuguese text, not a
            // Resx entry.
            AddViewPageAudit("Horas por funcionário/ departamento/ centro de custo", "");
            ASPxDateEdit1.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
            ASPxDateEdit2.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;
            InitData();
        }
    }

    private void loadLanguageResources()
    {
        this.UpdateBreadcrumbText(Resx.TaskManagement, "Horas por funcionário/ departamento/ centro de custo");
        this.SetActiveMenuItems("ParentTaskManagement", "ReportTaskManagementByDepartment");

        this.PageHeaderLabel.Text = "Horas por funcionário/ departamento/ centro de custo";
        this.ASPxLabel3.Text = Resx.StartDate + ":";
        this.ASPxLabelCostCenter.Text = Resx.Task + ":";
        this.ASPxLabel2.Text = Resx.EndDate + ":";
        this.ASPxButtonReport.Text = Resx.SeeReport;

    }

    private void InitData()
    {
        // Creates empty tables with the expected columns. Only dtTasks gets data here; the click
        // handler uses it to map selected tree nodes to task codes and cost centers.
        resultReportTaskManagementByDepartment = new DataTable();

        resultReportTaskManagementByDepartment.Columns.Add("idTaskManagement", typeof(string));
        resultReportTaskManagementByDepartment.Columns.Add("idTaskManagementUnits", typeof(string));
        resultReportTaskManagementByDepartment.Columns.Add("code", typeof(string));
        resultReportTaskManagementByDepartment.Columns.Add("name", typeof(string));
        resultReportTaskManagementByDepartment.Columns.Add("date", typeof(string));
        resultReportTaskManagementByDepartment.Columns.Add("efectiveHours", typeof(string));
        resultReportTaskManagementByDepartment.Columns.Add("efectiveMinutes", typeof(string));
        resultReportTaskManagementByDepartment.Columns.Add("extraInfo", typeof(string));
        resultReportTaskManagementByDepartment.Columns.Add("taskManagementIndexType", typeof(string));
        resultReportTaskManagementByDepartment.Columns.Add("taskManagementIndexValue", typeof(string));
        resultReportTaskManagementByDepartment.Columns.Add("converted", typeof(bool));

        selectCostCenter = new DataTable();

        selectCostCenter.Columns.Add("idEmployee", typeof(string));
        selectCostCenter.Columns.Add("number", typeof(string));
        selectCostCenter.Columns.Add("name", typeof(string));
        selectCostCenter.Columns.Add("depName", typeof(string));

        dtTasks = TimeTrackLogic.Logic.DbMethods.getAllTaskManagement("", false, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), true);
    }

    private void GenerateReport()
    {
        // Empty or null results hide the viewer and show an info alert.
        if (resultReportTaskManagementByDepartment == null || resultReportTaskManagementByDepartment.Rows.Count == 0)
        {
            this.ASPxWebDocumentViewer1.Visible = false;
            this.ShowAlertBox(Resx.ThereArentDataToGenerateTheReport, "Info", "");
            return;
        }

        time.track.XtraReportTaskManagementByDepartment report = new time.track.XtraReportTaskManagementByDepartment(TimeTrackLogic.Logic);
        // The total and both tables come from the last successful ConsultData call.
        report.addData(selectCostCenter, resultReportTaskManagementByDepartment, totalFinal, ASPxDateEdit1.Date, ASPxDateEdit2.Date, "Horas por funcionário/departamento/centro de custo", TimeTrackLogic.BrandConfig);

        this.ASPxWebDocumentViewer1.Visible = true;
        CachedReportSourceWeb source = new CachedReportSourceWeb(report);
        this.ASPxWebDocumentViewer1.OpenReport(source);
    }

    protected void ButtonGenerateReport_Click(object sender, EventArgs e)
    {
        if (ASPxDateEdit1.Date > ASPxDateEdit2.Date)
        {
            this.ShowAlertBox(Resx.TheStartDateMayNotExceedTheEndDate, "Error", "");
            return;
        }

        // Written back to EmployeeDetails before the query, so the other report pages, which read
        // these filters in InitData, open with this range even if the query later fails.
        TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = ASPxDateEdit1.Date;
        TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = ASPxDateEdit2.Date;

        try
        {
            string idTasks = "";

            Dictionary<string, Tuple<string, string>> selectedCostCenter = new Dictionary<string, Tuple<string, string>>();

            foreach (TreeListNode node in this.SelectionTree.TreeDeps.GetSelectedNodes())
            {

                // Looks up each selected node's id in dtTasks, and nodes with no matching row are
                // skipped. A DataItem that is not a TreeDto throws here and is caught below.
                DataRow[] filterTask = dtTasks.Select(string.Format("idTaskManagement = '{0}'", (node.DataItem as TreeDto).Id.ToString()));

                if (filterTask.Length > 0)
                {
                    // Builds a comma list of quoted codes: codes A then B give "'A', 'B'".
                    idTasks += idTasks == "" ? string.Format("'{0}'", filterTask[0]["code"]) : string.Format(", '{0}'", filterTask[0]["code"]);

                    // Groups codes by cost center id. If A and B both belong to cost center 7, the
                    // entry "7" holds its name and "'A', 'B'"; a later code is appended to the
                    // existing list.
                    if (!selectedCostCenter.ContainsKey(filterTask[0]["idCostCenter"].ToString()))
                    {
                        selectedCostCenter.Add(filterTask[0]["idCostCenter"].ToString(), new Tuple<string, string>(filterTask[0]["costCenter"].ToString(), string.Format("'{0}'", filterTask[0]["code"])));
                    }
                    else
                    {
                        selectedCostCenter[filterTask[0]["idCostCenter"].ToString()] = new Tuple<string, string>(filterTask[0]["costCenter"].ToString(), selectedCostCenter[filterTask[0]["idCostCenter"].ToString()].Item2 + string.Format(", '{0}'", filterTask[0]["code"]));
                    }
                }

            }

            string idEmployee = "";
            ArrayList depList = new ArrayList();


            // Restricted roles get only their own employee id and department. Other users get
            // every employee selected in SelectionTree1, as a quoted comma list.
            if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
            {
                idEmployee = string.Format("'{0}'", TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees);

                depList.Add(TimeTrackLogic.Logic.EmployeeDetails.Employee.IdDepartment);
            }
            else
            {
                foreach (EmployeeReportDto employee in this.SelectionTree1.GetSelectedNodesReport())
                {
                    idEmployee += idEmployee == "" ? string.Format("'{0}'", employee.IdEmployees) : string.Format(", '{0}'", employee.IdEmployees);

                    // Adds each department only once; the check compares the string form of the
                    // id.
                    if (!depList.Contains(employee.IdDepartment.ToString()))
                    {
                        depList.Add(employee.IdDepartment.ToString());
                    }
                }
            }



            // Checked after both loops. An empty dictionary means no selected node matched a task
            // in dtTasks, and the report is not run.
            if (selectedCostCenter.Count == 0)
            {
                this.ShowAlertBox(Resx.YouHaveToChooseATask, "Error", "");
                return;
            }

            DataTable resultReportTaskManagementByDepartmentTmp = new DataTable();
            DataTable selectCostCenterTmp = new DataTable();

            int totalFinalTmp = 0;

            Reporting.logicReportTaskManagementByDepartment.ConsultData(TimeTrackLogic.Logic, selectedCostCenter, depList, idEmployee, idTasks, ASPxDateEdit1.Date, ASPxDateEdit2.Date,
                                                                        out resultReportTaskManagementByDepartmentTmp, out selectCostCenterTmp, out totalFinalTmp);

            // Fields are replaced only after ConsultData returns, so a throw keeps the previous
            // data.
            resultReportTaskManagementByDepartment = resultReportTaskManagementByDepartmentTmp;
            selectCostCenter = selectCostCenterTmp;
            totalFinal = totalFinalTmp;
            GenerateReport();
        }
        catch (Exception ex)
        {
            // Logged with an empty message; the user gets no alert.
            time.track.utils.Shared.Log.Error("", ex);
        }
    }
}
