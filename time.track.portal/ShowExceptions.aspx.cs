/*
 * Lists the time-tracking exceptions of the employees selected in the tree over a date range.
 * ButtonRefreshData_Click audits the query, stores the dates as the user's filters and calls
 * GenerateData. GenerateData queries each employee, collects the rows in sessionDtNotTrated and
 * binds the grid after adding localized type names. On later postbacks and callbacks, Page_Load
 * rebinds the grid from that stored table, and the edit command passes a row's date, employee and
 * exception to the edit panel.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web.UI;
using time.track.framework;
using time.track.logic.Dtos;
using time.track.resources;
using time.track.logic;
using Resources = time.track.resources.Resources;

public partial class Schedules_ShowExceptions : BasePageExtended
{
    protected string textMoviments = "Movimentos";

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!ValidateUserAccess(Oids.idFunctionstimetrackPortalExceptions)) return;

        loadLanguageResources();

        // A second permission check: without the function the user gets an alert that points them
        // to their home page.
        if (!TimeTrackLogic.Logic.FunctionExists(Oids.idFunctionstimetrackPortalExceptions))
        {
            ShowAlertBox(Resources.Localization.Resx.YouAreNotAllowedToAccessThisPage, "Warning", TimeTrackLogic.Logic.EmployeeDetails.HomeUrl);
            return;
        }

        EditTask = false;
        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("Exceptions");
            LoadInitialData();
        }
        else
        {
            // Rebinding from the stored table keeps the grid populated on postbacks without
            // querying again.
            gridExceptionList.DataSource = sessionDtNotTrated;
            gridExceptionList.DataBind();
        }
    }

    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(Resources.Localization.Resx.Time, Resources.Localization.Resx.Exceptions);
        SetActiveMenuItems("ParentTime", "Exceptions");
        ConfigureGridResources(gridExceptionList);
        PageHeaderLabel.Text = Resources.Localization.Resx.Exceptions;
        ASPxButtonConsult.Text = Resources.Localization.Resx.Consult;
        ASPxLabel1.Text = Resources.Localization.Resx.Employees + ":";
        ASPxLabel3.Text = Resources.Localization.Resx.StartDate + ":";
        ASPxLabel2.Text = Resources.Localization.Resx.EndDate + ":";
        textMoviments = Resources.Localization.Resx.Movements;
    }

    /// <summary>
    /// Adds a nameException column to the given table itself and fills it for the type ids handled
    /// below; rows of other types keep a null name. Because the column is added in place, the
    /// stored table also carries the names. If anything throws, such as the column already
    /// existing, the table is returned as it is.
    /// </summary>
    private DataTable LoadColumnToDataTable(DataTable dt)
    {
        try
        {
            var dtColumnAux = TimeTrackLogic.Logic.DbMethods.GetAllExceptionType();

            dt.Columns.Add("nameException", typeof(string));

            for (var i = 0; i < dt.Rows.Count; i++)
            {
                for (var j = 0; j < dtColumnAux.Rows.Count; j++)
                {
                    if (dtColumnAux.Rows[j]["idExceptionType"].ToString() != dt.Rows[i]["exceptionType"].ToString()) continue;
                    try
                    {
                        Convert.ToString(dtColumnAux.Rows[j]["name"]);
                        break;
                    }
                    catch { /* ignored */ }
                }

                // Fixed type ids map to localized resource texts.
                if (dt.Rows[i]["exceptionType"].ToString() == "4c99d0aa-cc86-4d44-bcff-442817240f74")
                {
                    dt.Rows[i]["nameException"] = Resources.Localization.Resx.ExtraHours;
                }
                else if (dt.Rows[i]["exceptionType"].ToString() == "0f9a996e-dea4-407e-85f2-0b598c43934e")
                {
                    dt.Rows[i]["nameException"] = Resources.Localization.Resx.ForgotToPunchEntry;
                }
                else if (dt.Rows[i]["exceptionType"].ToString() == "f6b87ed0-1ce2-45d1-967b-102d0d031149")
                {
                    dt.Rows[i]["nameException"] = Resources.Localization.Resx.ForgotToRegisterExit;
                }
                else if (dt.Rows[i]["exceptionType"].ToString() == "63a351e5-ead6-4ca1-8d97-84fb67d95865")
                {
                    dt.Rows[i]["nameException"] = Resources.Localization.Resx.NotDefined;
                }
                else if (dt.Rows[i]["exceptionType"].ToString() == "24c92363-f52f-44f1-b8c0-c10a09961cd7")
                {
                    dt.Rows[i]["nameException"] = Resources.Localization.Resx.MovementInAbsence;
                }
            }
            return dt;
        }
        catch
        {
            return dt;
        }
    }

    private void LoadInitialData()
    {
        // Activate buttons and empty table
        sessionDtNotTrated = new DataTable();
        // Load the start and end of timestamp filters
        ASPxDateEdit1.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
        ASPxDateEdit2.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;

    }

    protected void ButtonRefreshData_Click(object sender, EventArgs e)
    {
        // Generate the data when we click the refresh button

        var actionRecordPT = string.Format(Shared.Rm_GetString("ConsultMoviments", "PT"), Shared.Rm_GetString("ExceptionsList", "PT"), SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);
        var actionRecordEN = string.Format(Shared.Rm_GetString("ConsultMoviments", "EN"), Shared.Rm_GetString("ExceptionsList", "EN"), SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);
        var actionRecordFR = string.Format(Shared.Rm_GetString("ConsultMoviments", "FR"), Shared.Rm_GetString("ExceptionsList", "FR"), SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);
        var actionRecordES = string.Format(Shared.Rm_GetString("ConsultMoviments", "ES"), Shared.Rm_GetString("ExceptionsList", "ES"), SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);
        // The audit text names the list, the tree's selection text and both dates as typed, in
        // four languages.
        TimeTrackLogic.Logic.Core.addSystemAudit("4a6e396f-1d89-4f5d-b315-097aa408b859", actionRecordPT, actionRecordEN, actionRecordFR, actionRecordES, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");

        // The filters are stored before GenerateData runs, so they are saved even when the range
        // is rejected there.
        TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = ASPxDateEdit1.Date;
        TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = ASPxDateEdit2.Date;

        GenerateData();
    }

    private void GenerateData()
    {
        try
        {
            // To compare if the start date exceeds the end date
            if (ASPxDateEdit1.Date > ASPxDateEdit2.Date)
            {
                // Equal dates pass; only a start date after the end date is rejected.
                ShowAlertBox(Resources.Localization.Resx.TheStartDateMayNotExceedTheEndDate, "Error", "");
                return;
            }

            // The columns are added in the same order as the values in Rows.Add below, so changing
            // one order without the other puts values in the wrong columns or makes the add fail.
            sessionDtNotTrated = new DataTable();
            sessionDtNotTrated.Columns.Add("idException", typeof(string));
            sessionDtNotTrated.Columns.Add("day", typeof(int));
            sessionDtNotTrated.Columns.Add("month", typeof(int));
            sessionDtNotTrated.Columns.Add("year", typeof(int));
            sessionDtNotTrated.Columns.Add("date", typeof(DateTime));
            sessionDtNotTrated.Columns.Add("idEmployee", typeof(string));
            sessionDtNotTrated.Columns.Add("idMoviment", typeof(string));
            sessionDtNotTrated.Columns.Add("exceptionType", typeof(string));
            sessionDtNotTrated.Columns.Add("priority", typeof(int));
            sessionDtNotTrated.Columns.Add("comments", typeof(string));
            sessionDtNotTrated.Columns.Add("trated", typeof(bool));
            sessionDtNotTrated.Columns.Add("ignored", typeof(bool));
            sessionDtNotTrated.Columns.Add("name", typeof(string));
            sessionDtNotTrated.Columns.Add("number", typeof(int));
            sessionDtNotTrated.Columns.Add("dep", typeof(string));
            // Each selected entry supplies the id used for the query, plus the name, number and
            // department copied into every row for that employee.
            List<EmployeeReportDto> employeeList = SelectionTree.GetSelectedNodesReport();

            if (employeeList.Count == 0)
            {
                ShowAlertBox(Resources.Localization.Resx.YouMustSelectAtLeastOneEmployee, "Warning", "");
                return;
            }

            foreach (var employeeReportDto in employeeList)
            {
                var idEmployee = employeeReportDto.IdEmployees.ToString();
                var number = employeeReportDto.Number;
                var name = employeeReportDto.Name;
                var dep = employeeReportDto.DepartmentName;

                var date1 = ASPxDateEdit1.Date;
                var date2 = ASPxDateEdit2.Date;

                // Example: two employees returning 3 and 0 rows leave the table with 3 rows, all
                // from the first employee.
                var dtEmployee = TimeTrackLogic.Logic.DbMethods.GetEmployeeExceptionFromDateInterval(idEmployee, date1, date2);

                if (dtEmployee.Rows.Count != 0)
                {
                    for (var j = 0; j < dtEmployee.Rows.Count; j++)
                    {
                        var idException = dtEmployee.Rows[j]["idException"].ToString();
                        var day = Convert.ToInt32(dtEmployee.Rows[j]["day"]);
                        var month = Convert.ToInt32(dtEmployee.Rows[j]["month"]);
                        var year = Convert.ToInt32(dtEmployee.Rows[j]["year"]);
                        var date = Convert.ToDateTime(dtEmployee.Rows[j]["date"]);
                        var idEmployees = dtEmployee.Rows[j]["idEmployee"].ToString();
                        var idMoviment = dtEmployee.Rows[j]["idMoviment"].ToString();
                        var exceptionType = dtEmployee.Rows[j]["exceptionType"].ToString();
                        var priority = Convert.ToInt32(dtEmployee.Rows[j]["priority"]);
                        var comments = dtEmployee.Rows[j]["comments"].ToString();
                        var trated = Convert.ToBoolean(dtEmployee.Rows[j]["trated"]);
                        var ignored = Convert.ToBoolean(dtEmployee.Rows[j]["ignored"]);

                        sessionDtNotTrated.Rows.Add(idException, day, month, year, date, idEmployees, idMoviment, exceptionType, priority, comments, trated, ignored, name, number, dep);
                    }
                }
            }
            // The grid gets a copy, while sessionDtNotTrated, now carrying nameException, is what
            // later postbacks rebind.
            gridExceptionList.DataSource = LoadColumnToDataTable(sessionDtNotTrated).Copy();
            gridExceptionList.DataBind();

            // The empty grid is still bound before the info alert.
            if (sessionDtNotTrated.Rows.Count == 0)
            {
                ShowAlertBox(Resources.Localization.Resx.DontExistDataForSelectedEmployeesAndInterval, "Info", "");
            }
        }
        catch
        {
        }
    }

    /// <summary>
    /// The command argument is read as date;employee id;exception id. The ids are trimmed and
    /// stored for the edit panel, which is then opened by client script.
    /// </summary>
    protected void ImageButtonEditPanel_Command(object sender, System.Web.UI.WebControls.CommandEventArgs e)
    {
        var Args = e.CommandArgument.ToString().Split(';');
        dateEmployeeEdit = Convert.ToDateTime(Args[0]);
        idEmployeeEdit = Args[1].Trim();
        idExceptionTrated = Args[2].Trim();
        ScriptManager.RegisterStartupScript(this, GetType(), "showPanel", "showPanel();", true);
    }
}
