/*
 * Lists schedule change requests between employees for a date range and a radio-list filter. Each
 * row carries two separate statuses, status and statusSuperior, each with its own icons and
 * buttons. GetTable saves the chosen dates into EmployeeDetails and fills
 * DtSchedulesChangesRequestsList from the database. Page_Load binds the grid to that table on
 * every request, keyed on "id". The command handlers write a new status or superior status and
 * rerun GetTable. The three superior handlers, like the grid's superior buttons, do nothing for a
 * data-only role.
 */
using System;
using Resources = time.track.resources.Resources;
using System.Data;
using System.Web.UI.WebControls;
using DevExpress.Web;
using DevExpress.XtraReports.UI;
using time.track.resources;
using time.track.resources.Resources.Localization;
using time.track.logic.Dtos;
using time.track.logic;
using time.track.utils;

public partial class SchedulesChangesRequestsList : BasePageExtended
{
    private void Page_Load(object sender, EventArgs e)
    {
        if (!ValidateUserAccess(Oids.idFunctionstimetrackPortalSchedulesChangesRequests))
        {
            return;
        }

        loadLanguageResources();

        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("SchedulesChanges", "");
            // On the first request the table is cleared and the date edits start from the filters
            // saved in EmployeeDetails, so the grid opens empty.
            DtSchedulesChangesRequestsList = null;
            ASPxDateEdit1.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
            ASPxDateEdit2.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;
            InitData();

        }
        // The grid is bound on every request, not only the first, so it has a data source during
        // postbacks and callbacks such as the row commands.
        ASPxGridView1.KeyFieldName = "id";
        ASPxGridView1.DataSource = DtSchedulesChangesRequestsList;
        ASPxGridView1.DataBind();
    }

    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(Resources.Localization.Resx.Schedules, "Consulta de trocas entre funcionários");
        SetActiveMenuItems("ParentSchedules", "SchedulesChangesRequestsList");
        ConfigureGridResources(ASPxGridView1);

        PageHeaderLabel.Text = "Consulta de trocas entre funcionários";
        ASPxLabel3.Text = Resources.Localization.Resx.Departments + ":";
        ASPxLabel000.Text = Resources.Localization.Resx.StartDate + ":";
        ASPxLabel1.Text = Resources.Localization.Resx.EndDate + ":";
        ASPxButtonConsult.Text = Resources.Localization.Resx.Consult;

    }

    private void GetTable()
    {
        // The dates are saved to the same EmployeeDetails filters that SchedulesChangesList uses,
        // so both pages share the last range chosen.
        TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = ASPxDateEdit1.Date;
        TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = ASPxDateEdit2.Date;

        // The table is replaced before any check, so the held rows are already cleared even when
        // the selection check below returns early.
        DtSchedulesChangesRequestsList = new System.Data.DataTable();

        if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
        {
            // A data-only role queries just its own employee: the IdEmployees value wrapped in
            // single quotes, passed where the other branch passes the tree's id string. The end
            // date is stretched to the last second of its day: a picked day at 14:00 becomes the
            // same day at 23:59:59. Convert.ToInt32 turns a null radio value into 0.
            DtSchedulesChangesRequestsList = TimeTrackLogic.Logic.DbMethods.GetSchedulesChangesRequests(string.Format("'{0}'", TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString()), ASPxDateEdit1.Date.Date, ASPxDateEdit2.Date.Date.AddDays(1).AddSeconds(-1), Convert.ToInt32(ASPxRadioButtonList.Value), 0);
        }
        else
        {
            string employeeIdsStr = "";
            // The selection check uses the tree's selected nodes, not the resolved employee ids.
            // Without a selection the method warns and returns without binding.
            if (SelectionTree.TreeDeps.GetSelectedNodes().Count == 0)
            {
                ShowAlertBox(Resources.Localization.Resx.YouMustSelectAtLeastOneEmployee, "Warning");
                return;
            }
            employeeIdsStr = SelectionTree.GetSelectedIdEmployeesList();
            DtSchedulesChangesRequestsList = TimeTrackLogic.Logic.DbMethods.GetSchedulesChangesRequests(employeeIdsStr, ASPxDateEdit1.Date.Date, ASPxDateEdit2.Date.Date.AddDays(1).AddSeconds(-1), Convert.ToInt32(ASPxRadioButtonList.Value), 0);
        }

        // Zero rows only raises an info alert; the empty table is still bound below.
        if (DtSchedulesChangesRequestsList.Rows.Count == 0)
        {
            ShowAlertBox(Resources.Localization.Resx.DontExistDataForSelectedEmployeesAndInterval, "Info");
        }

        ASPxGridView1.DataSource = DtSchedulesChangesRequestsList;
        ASPxGridView1.KeyFieldName = "id";
        ASPxGridView1.DataBind();
    }

    private void InitData()
    {
        if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
        {
            SelectionTree.TreeDeps.Enabled = false;
            SelectionTree.TreeDeps.Visible = false;
            ASPxLabel3.Visible = false;
            SelectionTree.DdNodes.Visible = false;
        }
    }

    protected void ASPxGridView1_HtmlRowCreated(object sender, ASPxGridViewTableRowEventArgs e)
    {
        try
        {
            if (e.RowType != GridViewRowType.Data || TimeTrackLogic == null || TimeTrackLogic.Logic == null ||
                TimeTrackLogic.Logic.EmployeeDetails == null)
                return;

            ASPxGridView grid = sender as ASPxGridView;


            Image ImageNotApproved =
                (Image)grid.FindRowCellTemplateControl(e.VisibleIndex, null, "ImageNotApproved");
            Image ImageApproved = (Image)grid.FindRowCellTemplateControl(e.VisibleIndex, null, "ImageApproved");
            Image ImagePending = (Image)grid.FindRowCellTemplateControl(e.VisibleIndex, null, "ImagePending");

            Image ImageNotApprovedSuperior =
                (Image)grid.FindRowCellTemplateControl(e.VisibleIndex, null, "ImageNotApprovedSuperior");
            Image ImageApprovedSuperior = (Image)grid.FindRowCellTemplateControl(e.VisibleIndex, null, "ImageApprovedSuperior");
            Image ImagePendingSuperior = (Image)grid.FindRowCellTemplateControl(e.VisibleIndex, null, "ImagePendingSuperior");

            ImageButton ibAprovar =
                (ImageButton)ASPxGridView1.FindRowCellTemplateControl(e.VisibleIndex, ASPxGridView1.Columns["aceitar"] as GridViewDataColumn, "ButtonAprovar");
            ImageButton ibRecusar =
                (ImageButton)ASPxGridView1.FindRowCellTemplateControl(e.VisibleIndex, ASPxGridView1.Columns["aceitar"] as GridViewDataColumn, "ButtonRecusar");

            ImageButton ibDisapprove =
                (ImageButton)ASPxGridView1.FindRowCellTemplateControl(e.VisibleIndex, ASPxGridView1.Columns["aceitar"] as GridViewDataColumn, "ImageButtonDisapprove");


            ImageButton ibAprovarSuperior =
                (ImageButton)ASPxGridView1.FindRowCellTemplateControl(e.VisibleIndex, ASPxGridView1.Columns["aprovar"] as GridViewDataColumn, "ButtonAprovarSuperior");
            ImageButton ibRecusarSuperior =
                (ImageButton)ASPxGridView1.FindRowCellTemplateControl(e.VisibleIndex, ASPxGridView1.Columns["aprovar"] as GridViewDataColumn, "ButtonRecusarSuperior");

            ImageButton ibDisapproveSuperior =
                (ImageButton)ASPxGridView1.FindRowCellTemplateControl(e.VisibleIndex, ASPxGridView1.Columns["aprovar"] as GridViewDataColumn, "ImageButtonDisapproveSuperior");

            // All twelve icons and buttons are hidden first, so each row shows only the controls
            // its two status values select.
            ImagePending.Visible = false;
            ImageNotApproved.Visible = false;
            ImageApproved.Visible = false;
            ImagePendingSuperior.Visible = false;
            ImageNotApprovedSuperior.Visible = false;
            ImageApprovedSuperior.Visible = false;


            ibAprovar.Visible = false;
            ibRecusar.Visible = false;
            ibDisapprove.Visible = false;
            ibAprovarSuperior.Visible = false;
            ibRecusarSuperior.Visible = false;
            ibDisapproveSuperior.Visible = false;

            if (e.RowType != GridViewRowType.Data || TimeTrackLogic == null || TimeTrackLogic.Logic == null ||
                TimeTrackLogic.Logic.EmployeeDetails == null)
                return;

            // The two columns are read separately and drive separate control sets: status drives
            // the "aceitar" column, and statusSuperior drives the "aprovar" column.
            int status = Convert.ToInt32(e.GetValue("status"));
            int statusSuperior = Convert.ToInt32(e.GetValue("statusSuperior"));

            // For status 0, the pending icon and ButtonAprovar and ButtonRecusar are shown. For
            // status 1 or 2, only the matching icon is shown. In this handler
            // ImageButtonDisapprove is never made visible.
            if (status == 0)
            {
                ImagePending.Visible = true;
                ibAprovar.Visible = true;
                ibRecusar.Visible = true;
            }
            else if (status == 1)
            {
                ImageApproved.Visible = true;
            }
            else if (status == 2)
            {
                ImageNotApproved.Visible = true;
            }

            if (statusSuperior == 0)
            {
                ImagePendingSuperior.Visible = true;
                // The superior approve and refuse buttons appear only for a pending statusSuperior
                // and a role that is not data-only. For example, a data-only user sees a row with
                // status 1 and statusSuperior 0 as two icons and no buttons.
                // ImageButtonDisapproveSuperior is never made visible here.
                ibAprovarSuperior.Visible = !TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool;
                ibRecusarSuperior.Visible = !TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool;
            }
            else if (statusSuperior == 1)
            {
                ImageApprovedSuperior.Visible = true;
            }
            else if (statusSuperior == 2)
            {
                ImageNotApprovedSuperior.Visible = true;
            }
        }
        catch (Exception ex)
        {
            // The exception is logged and swallowed, so one bad row does not stop the grid from
            // rendering.
            Log.Error("error in ASPxGridView1_HtmlRowCreated:  " + ex.Message, ex);
        }
    }

    protected void ASPxButtonConsult_Click(object sender, EventArgs e)
    {
        // A start date later than the end date shows an error and skips GetTable; equal dates
        // select one day.
        if (ASPxDateEdit1.Date > ASPxDateEdit2.Date)
        {
            ShowAlertBox(Resources.Localization.Resx.TheStartDateMayNotExceedTheEndDate, "Error");
            return;
        }

        GetTable();
    }

    /// <summary>
    /// These three employee-level handlers write status 1, 2 or 0 for the id in CommandArgument
    /// without a role check, then requery so the icons update.
    /// </summary>
    protected void ButtonAprovar_Command(object sender, CommandEventArgs e)
    {
        string Id = e.CommandArgument.ToString();
        TimeTrackLogic.Logic.DbMethods.UpdateSchedulesChangesRequestStatus(Id, 1);
        GetTable();
    }

    protected void ButtonRecusar_Command(object sender, CommandEventArgs e)
    {
        string Id = e.CommandArgument.ToString();
        TimeTrackLogic.Logic.DbMethods.UpdateSchedulesChangesRequestStatus(Id, 2);
        GetTable();
    }
    protected void ImageButtonDisapprove_Command(object sender, CommandEventArgs e)
    {
        string Id = e.CommandArgument.ToString();
        TimeTrackLogic.Logic.DbMethods.UpdateSchedulesChangesRequestStatus(Id, 0);
        GetTable();
    }


    /// <summary>
    /// A data-only role returns before any write, matching the hidden superior buttons, so a posted
    /// superior command from such a user changes nothing. Otherwise status 0 is written to the
    /// superior status, which shows the superior buttons again after GetTable.
    /// </summary>
    protected void ImageButtonDisapproveSuperior_Command(object sender, CommandEventArgs e)
    {
        if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
            return;
        string Id = e.CommandArgument.ToString();
        TimeTrackLogic.Logic.DbMethods.UpdateSchedulesChangesRequestStatusSuperior(Id, 0);
        GetTable();
    }

    protected void ButtonRecusarSuperior_Command(object sender, CommandEventArgs e)
    {
        if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
            return;
        string Id = e.CommandArgument.ToString();
        TimeTrackLogic.Logic.DbMethods.UpdateSchedulesChangesRequestStatusSuperior(Id, 2);
        GetTable();
    }

    protected void ButtonAprovarSuperior_Command(object sender, CommandEventArgs e)
    {
        if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
            return;
        string Id = e.CommandArgument.ToString();
        TimeTrackLogic.Logic.DbMethods.UpdateSchedulesChangesRequestStatusSuperior(Id, 1);
        GetTable();
    }
}
