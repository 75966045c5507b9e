/*
 * Lists time-tracking movements for the employees picked in a selection tree and lets the user
 * approve or reject them, one at a time or in bulk. LoadGrid queries the movements and stores them
 * in session with approval and zone details. Every postback and callback rebinds the grid from
 * that session list. ApproveMovement finds its movement in the same list, saves the decision,
 * sends alerts and then calls LoadGrid again, so the list must be loaded before any approve or
 * reject action. HtmlRowPrepared decides per row which action buttons are shown.
 */
using DevExpress.Web;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using time.track.logic;
using time.track.logic.Dtos;
using time.track.resources.Resources.Localization;
using time.track.utils;
using time.track.utils.ViewModels;

public partial class ApproveMoviments : BasePageExtended
{
    /// <summary>
    /// Replaced by the localized text in LoadLanguageResources on every request that passes the
    /// access check; it is protected, so the .aspx markup can read it.
    /// </summary>
    protected string textMoviments = "Movimentos";

    /// <summary>
    /// Kept in session under a fixed key, so it outlives postbacks and callbacks and is shared by
    /// every page of the session that uses the same key; only LoadGrid assigns it.
    /// </summary>
    public List<MovementsViewModel> ApproveMovimentsList
    {
        get
        {
            return this.GetSessionValue<List<MovementsViewModel>>("ApproveMovimentsList");
        }
        set
        {
            SetSessionValue("ApproveMovimentsList", value);
        }
    }

    private void Page_Load(object sender, EventArgs e)
    {
        // A failed access check returns before resources load or the grid binds, so nothing else
        // in the page lifecycle here runs for that user.
        if (!ValidateUserAccess(Oids.idFunctionstimetrackPortalApproveMoviments))
            return;

        LoadLanguageResources();

        // Only the first GET audits the view and may preselect an employee; postbacks and
        // callbacks skip this and rebind from session instead.
        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("ApproveMovements");

            // Handles deep links of the form built in ApproveMovement (idEmployee and date in the
            // query string). This applies only when the role is not OnlyIsDataBool, idEmployee
            // parses as a Guid and a date key is present; the date value itself is not read here.
            if (!TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool &&
                Guid.TryParse(Request.QueryString["idEmployee"], out Guid idEmployee) &&
                Request.QueryString["date"] != null)
            {
                var emp = EmployeeDetails.EmployeeList
                    .FirstOrDefault(x => x.IdEmployees == idEmployee);

                // An id that is not in the current user's EmployeeList selects nothing and loads
                // no grid, so the link then shows an empty page.
                if (emp != null)
                {
                    SelectionTree.SetCustomSelection(new List<TreeDto>
                    {
                        new TreeDto { Id = idEmployee, Name = emp.Name }
                    });

                    LoadGrid();
                }
            }
        }
        else
        {
            // Rebinding from the session list gives the grid the rows that selection lookups, row
            // commands and row templates work on during this request.
            BindGridView();
        }
    }

    private void LoadLanguageResources()
    {
        UpdateBreadcrumbText(Resx.Time, Resx.ApproveMovements);
        SetActiveMenuItems("ParentTime", "ApproveMovements");

        ConfigureGridResources(ASPxGridView1);

        PageHeaderLabel.Text = Resx.ApproveMovements;
        ASPxLabelDepartamento.Text = Resx.Employees + ":";
        ASPxButton2.Text = Resx.Consult;
        ASPxButtonApproveSelected.Text = Resx.ApproveSelected;
        ASPxButtonDeleteSelected.Text = Resx.DeleteSelected;
        textMoviments = Resx.Movements;
    }

    /// <summary>
    /// Builds the session list from the employees currently chosen in the tree, adds approval and
    /// zone details, and binds it. It is also the refresh step at the end of ApproveMovement.
    /// </summary>
    private void LoadGrid()
    {
        var idEmployees = SelectionTree.GetSelectedEmployeesByRole();

        // With no employees chosen, the alert is shown and the previous session list stays in
        // place.
        if (idEmployees == null || idEmployees.Count == 0)
        {
            ShowAlertBox(Resx.YouMustSelectAtLeastOneEmployee);
            return;
        }

        var dtos = Database.GetMovementListDto(idEmployees, null, null, true, approvedFilter: 2);
        // Replaces the whole cached list, so earlier movement objects are dropped and later
        // lookups by id see only the fresh rows.
        ApproveMovimentsList = ViewModelFactory.CreateMany(dtos);

        ApproveMovimentsList.MergeEmployeeDisplayInfo(
            TimeTrackLogic.Logic.EmployeeDetails.EmployeeList
        );

        // Distinct group ids let approval info be fetched in one batch call rather than one call
        // per row.
        var groupIds = ApproveMovimentsList.Select(x => x.IdMoviments).Distinct().ToList();
        var infoByGroupId = Core.GetApprovalsInfoByIdGeneralList(groupIds);

        foreach (var movement in ApproveMovimentsList)
        {
            // Movements with no approval info keep their default WhoApproved, AlreadyApproved and
            // Zone values; Zone is set only inside this branch.
            if (infoByGroupId.TryGetValue(movement.IdMoviments, out var info))
            {
                movement.WhoApproved = info.ApprovedByNames;
                movement.AlreadyApproved = info.HasApproved;

                // When the employee is not in AuxiliarTables.Employees, FirstOrDefault passes null
                // to GetZoneName.
                movement.Zone = Core.GetZoneName(
                    movement.Movement,
                    AuxiliarTables.Employees.FirstOrDefault(x => x.IdEmployees == movement.IdEmployee)
                );
            }
        }

        // The grid is bound before the empty-result alert, so an empty selection result still
        // clears old rows from the grid.
        BindGridView();

        if (ApproveMovimentsList.Count == 0)
        {
            ShowAlertBox(Resx.NoDataForEmployeesSelected, "Info");
        }
    }

    private void BindGridView()
    {
        // The key field is the movement id, which is what GetSelectedFieldValues and the row
        // command arguments return to ApproveMovement.
        ASPxGridView1.KeyFieldName = "IdMoviments";
        ASPxGridView1.DataSource = ApproveMovimentsList;
        ASPxGridView1.DataBind();
    }

    /// <summary>
    /// Visibility is decided in order: AlreadyApproved hides both buttons and stops. Approved hides
    /// both but goes on. An OnlyIsDataBool role hides Approve. Without AutomaticApproval, the
    /// user's own movement hides Approve. Example: an unapproved movement of the signed-in user
    /// with AutomaticApproval false shows only Refuse.
    /// </summary>
    protected void ASPxGridView1_HtmlRowPrepared(object sender, ASPxGridViewTableRowEventArgs e)
    {
        try
        {
            // Header, group and footer rows have no action buttons.
            if (e.RowType != GridViewRowType.Data)
                return;
            // These null guards stop silently rather than throw, leaving the buttons at their
            // markup defaults.
            if (TimeTrackLogic == null)
                return;
            if (TimeTrackLogic.Logic == null)
                return;
            if (TimeTrackLogic.Logic.EmployeeDetails == null)
                return;

            // Both buttons sit in the cell template of the "alterarEstado" column and are looked
            // up by their template ids.
            ASPxButton btnApprove = (ASPxButton)ASPxGridView1.FindRowCellTemplateControl(e.VisibleIndex, (GridViewDataColumn)ASPxGridView1.Columns["alterarEstado"], "ASPxButtonApprove");
            ASPxButton btnRefuse = (ASPxButton)ASPxGridView1.FindRowCellTemplateControl(e.VisibleIndex, (GridViewDataColumn)ASPxGridView1.Columns["alterarEstado"], "ASPxButtonRefuse");

            // Rows whose template did not create the buttons are left untouched.
            if (btnApprove == null || btnRefuse == null)
                return;

            // AlreadyApproved is filled in by LoadGrid from the approval info for the movement.
            if (e.GetValue("AlreadyApproved").GetBool(false))
            {
                btnApprove.Visible = false;
                btnRefuse.Visible = false;
                return;
            }

            // Unlike the branch above, there is no return here, so the role and self-approval
            // checks still run on already hidden buttons.
            if (e.GetValue("Approved").GetBool(false))
            {
                btnApprove.Visible = false;
                btnRefuse.Visible = false;
            }

            if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
            {
                btnApprove.Visible = false;
                return;
            }

            var idEmployee = e.GetValue("IdEmployee").GetGuid(null);
            if (TimeTrackLogic.Logic.EmployeeDetails.User.AutomaticApproval == false &&
                TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees == idEmployee)
                btnApprove.Visible = false;
        }
        catch (Exception ex)
        {
            // Exceptions are logged and swallowed so one failing row does not stop the grid from
            // rendering.
            TimeTrackLogic.Logic.LogExceptions("", ex, MethodBase.GetCurrentMethod().Name);
        }
    }

    /// <summary>
    /// Approves when approve is true, otherwise rejects. Both paths first pass a day-lock check,
    /// save the movement, recalculate if configured, update tracking requests and send alerts, then
    /// reload the grid through LoadGrid.
    /// </summary>
    private void ApproveMovement(Guid idMoviments, bool approve)
    {
        var movement = ApproveMovimentsList.FirstOrDefault(x => x.IdMoviments == idMoviments);
        // An id not in the cached list is ignored without any message.
        if (movement == null) return;

        var idEmployee = movement.IdEmployee;
        // The movement date drives the lock checks, the recalculation and the date parameter in
        // the alert links.
        var date = movement.Date;

        // Validação dos bloqueios  
        if (Database.CheckIfDayIsLocked(idEmployee, date) ||
            idEmployee == TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees &&
            Database.CheckIfDayIsLockedToEmployees(idEmployee, date))
        {
            // Because && binds tighter than ||, the employee-level lock applies only when the
            // movement belongs to the signed-in user; a general day lock blocks everyone.
            ShowAlertBox(Resx.ValidatedDayItIsNotPossibleToMakeChanges);
            return;
        }

        if (approve)
        {
            // The result says whether this approval makes the record definitive, and it is passed
            // to AddOrUpdateApprovals as the approved flag.
            bool approved = Core.CheckApprovedOrNot(
                "moviments",
                idMoviments,
                TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees,
                idEmployee,
                TimeTrackLogic.Logic.EmployeeDetails.User.AutomaticApproval
            );

            var result = Core.AddOrUpdateApprovals(
                "moviments",
                idMoviments,
                TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees,
                idEmployee,
                approved
            );

            // A -2 result is the case the alert describes: this user had already approved and the
            // record still awaits other approvals, so nothing else happens.
            if (result == -2)
            {
                ShowAlertBox(Resx.YouHaveAlreadyApprovedThisRegistryThisIsStillPendingBecauseItNeedsOtherApprovals);
                return;
            }

            // A non-definitive approval leaves the movement unchanged and only records this
            // approver's part.
            if (!approved)
            {
                ShowAlertBox(Resx.RegistrationHasBeenApprovedSuccessfullyHoweverItStillNeedsOtherApprovalsToStayDefinitive, "Info");
                // Next-level alerts go out only when level approval, level approval for movements
                // and level-up are all enabled.
                if (TimeTrackLogic.Logic.Parameters.ParametersDto.ApprovalByLevels &&
                        TimeTrackLogic.Logic.Parameters.ParametersDto.ApprovalByLevelsMoviments &&
                        TimeTrackLogic.Logic.Parameters.ParametersDto.ApprovalLevelUp)
                {
                    // The link points back to this page with the idEmployee and date query keys
                    // that Page_Load reads to preselect the employee.
                    TimeTrackLogic.Logic.Core.NeedToSendAlert(idEmployee,
                                                              Oids.idAlertsTypeEmployeesVacationsFaults,
                                                              date,
                                                              "",
                                                              "",
                                                              "",
                                                              "",
                                                              "",
                                                              idMoviments,
                                                              "",
                                                              "Employees/ApproveMoviments.aspx?idEmployee=" + idEmployee.ToString() + "&date=" + date.ToString("yyyy-MM-dd"),
                                                              "",
                                                              TimeTrackLogic.PortalUrl,
                                                              Resx.Movement,
                                                              "");

                    TimeTrackLogic.Logic.Core.NeedToSendAlert(idEmployee,
                                                              Oids.idAlertsTypeMarkMoviments,
                                                              date,
                                                              "",
                                                              "",
                                                              "",
                                                              "",
                                                              "",
                                                              idMoviments,
                                                              "",
                                                              "Employees/ApproveMoviments.aspx?idEmployee=" + idEmployee.ToString() + "&date=" + date.ToString("yyyy-MM-dd"),
                                                              "",
                                                              TimeTrackLogic.PortalUrl,
                                                              Resx.Movement,
                                                              "");
                }
            }
            else
            {
                // Only a definitive approval changes the movement, and ApprovedBySuperior is added
                // only when the parameter requires it and the user holds admin approval.
                movement.Approved = true;
                if (TimeTrackLogic.Logic.Parameters.ParametersDto.NeedApprovedBySuperior &&
                    TimeTrackLogic.Logic.EmployeeDetails.User.AdminApprovalBool)
                {
                    movement.ApprovedBySuperior = true;
                }
                Database.UpdateMovementDto(movement.Movement);

                // Recalculation runs only when the AutomaticRecalcData parameter is on; otherwise
                // the day's computed data stays as it was.
                if (TimeTrackLogic.Logic.Parameters.ParametersDto.AutomaticRecalcData)
                    Core.RecalcData(idEmployee, date);

                TimeTrackLogic.Logic.Core.CheckTrackingRequests(idMoviments, "moviments", idEmployee, approved, false, EmployeeDetails.Employee.IdEmployees);
                // Both the approved/rejected info alert and the approve-movements alert link to
                // the employee movements page for that day.
                TimeTrackLogic.Logic.Core.NeedToSendAlert(idEmployee,
                                                         Oids.idAlertsTypeApprovedRejectedInfo,
                                                         date,
                                                         "",
                                                         "",
                                                         "",
                                                         "",
                                                         "",
                                                         idMoviments,
                                                         Resx.Approved,
                                                         "Attendance/EmployeeMovements.aspx?idEmployee=" + idEmployee.ToString() + "&date=" + date.ToString("yyyy-MM-dd"),
                                                         "",
                                                         TimeTrackLogic.PortalUrl,
                                                         Resx.Movement,
                                                         "");

                TimeTrackLogic.Logic.Core.NeedToSendAlert(idEmployee,
            Oids.idAlertsTypeApproveMoviments,
            date,
            "",
            "",
            "",
            "",
            "",
            idMoviments,
            Resx.Approved,
            "Attendance/EmployeeMovements.aspx?idEmployee=" + idEmployee.ToString() + "&date=" + date.ToString("yyyy-MM-dd"),
            "",
            TimeTrackLogic.PortalUrl,
            Resx.Movement,
            "");
            }


        }

        else
        {
            // A rejected movement is saved with Ignored set, not removed, and the whole cached
            // list is then passed on so the rejection can be weighed against the employee's other
            // movements.
            movement.Ignored = true;
            Database.UpdateMovementDto(movement.Movement);

            // Reavalia movimentos da lista - GAP 01 - GT3
            Core.CheckRejectedMovementsOutsideScheduleCreateMovementOnSchedule(
                idEmployee,
                idMoviments,
                ApproveMovimentsList.Select(m => m.Movement).ToList());


            if (TimeTrackLogic.Logic.Parameters.ParametersDto.AutomaticRecalcData)
                Core.RecalcData(idEmployee, date);

            // The flags here differ from the approve path: false for approved and true for the
            // next argument.
            TimeTrackLogic.Logic.Core.CheckTrackingRequests(idMoviments, "moviments", idEmployee, false, true, EmployeeDetails.Employee.IdEmployees);

            TimeTrackLogic.Logic.Core.NeedToSendAlert(idEmployee,
                                                      Oids.idAlertsTypeApprovedRejectedInfo,
                                                      date,
                                                      "",
                                                      "",
                                                      "",
                                                      "",
                                                      "",
                                                      idMoviments,
                                                      Resx.Disapproved,
                                                      "Attendance/EmployeeMovements.aspx?idEmployee=" + idEmployee.ToString() + "&date=" + date.ToString("yyyy-MM-dd"),
                                                      "",
                                                      TimeTrackLogic.PortalUrl,
                                                      Resx.Movement,
                                                      "");

            TimeTrackLogic.Logic.Core.NeedToSendAlert(idEmployee,
                                                      Oids.idAlertsTypeApproveMoviments,
                                                      date,
                                                      "",
                                                      "",
                                                      "",
                                                      "",
                                                      "",
                                                      idMoviments,
                                                      Resx.Disapproved,
                                                      "Attendance/EmployeeMovements.aspx?idEmployee=" + idEmployee.ToString() + "&date=" + date.ToString("yyyy-MM-dd"),
                                                      "",
                                                      TimeTrackLogic.PortalUrl,
                                                      Resx.Movement,
                                                      "");
        }

        // Reloading replaces ApproveMovimentsList, so during bulk loops each later id is looked up
        // in freshly loaded data.
        LoadGrid();
    }

    protected void ButtonApprove_Command(object sender, CommandEventArgs e)
    {
        // The row's movement id arrives as the command argument.
        Guid idMoviments = e.CommandArgument.GetGuid(null);
        ApproveMovement(idMoviments, true);
    }

    protected void ButtonReject_Command(object sender, CommandEventArgs e)
    {
        Guid idMoviments = e.CommandArgument.GetGuid(null);
        ApproveMovement(idMoviments, false);
    }

    protected void ASPxButtonConsult_Click(object sender, EventArgs e)
    {
        LoadGrid();
    }

    /// <summary>
    /// Applies the same filters the row buttons use. It skips everything for an OnlyIsDataBool
    /// role, skips the user's own movements without AutomaticApproval, and skips movements already
    /// Approved. Example: with three selected rows, where one is the user's own and one is already
    /// approved, only the third reaches ApproveMovement.
    /// </summary>
    protected void ASPxButtonApproveSelected_Click(object sender, EventArgs e)
    {
        var selectedKeys = ASPxGridView1.GetSelectedFieldValues("IdMoviments")
                                        .OfType<Guid>()
                                        .ToList();

        if (selectedKeys.Count == 0)
        {
            ShowAlertBox(Resx.YouMustSelectAtLeastOneEmployee);
            return;
        }

        foreach (var id in selectedKeys)
        {
            // The list is re-read each pass because the previous ApproveMovement call reloaded it.
            var movement = ApproveMovimentsList.FirstOrDefault(x => x.IdMoviments == id);
            if (movement != null)
            {
                if (!TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool &&
                    (TimeTrackLogic.Logic.EmployeeDetails.User.AutomaticApproval ||
                    TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees != movement.IdEmployee))
                {
                    if (movement.Approved == false)
                    {
                        ApproveMovement(id, true);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Rejects every selected movement with no role or ownership filter here; only the day-lock
    /// check inside ApproveMovement can stop one.
    /// </summary>
    protected void ASPxButtonDeleteSelected_Click(object sender, EventArgs e)
    {
        var selectedKeys = ASPxGridView1.GetSelectedFieldValues("IdMoviments")
                                        .OfType<Guid>()
                                        .ToList();

        if (selectedKeys.Count == 0)
        {
            ShowAlertBox(Resx.YouMustSelectAtLeastOneEmployee);
            return;
        }

        foreach (var id in selectedKeys)
        {
            ApproveMovement(id, false);
        }
    }

    protected void ImageButtonEditPanel_Command(Object sender, CommandEventArgs e)
    {
        // The id is stored for the edit panel, and the panel itself is opened client-side by the
        // registered startup script.
        idMovimentsEdit = e.CommandArgument.ToString();
        ScriptManager.RegisterStartupScript(this, GetType(), "showPanelNew", "showPanelNew();", true);
    }
    protected void ASPxButtonNew_Click(object sender, EventArgs e)
    {
        // A new movement starts from the current server time before the add panel opens
        // client-side.
        dateEmployeeEdit = DateTime.Now;
        ScriptManager.RegisterStartupScript(this, GetType(), "showPanelAddMovements", "showPanelAddMovements();", true);
    }
}
