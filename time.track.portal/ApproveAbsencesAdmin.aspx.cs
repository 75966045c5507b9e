/*
 * Lists absences pending approval for the employees picked in the selection tree, and lets the
 * user approve or delete them one at a time or in bulk. The Consult button runs LoadGrid, which
 * queries the pending absences, merges display names and approver names, stores the result in
 * session and binds it; every later postback or callback rebinds from that session copy. Approve
 * and delete both go through ApproveDeleteAbsence, which checks permission and day locks, writes
 * to the database, optionally recalculates data, raises tracking and alert notifications, and
 * reloads the grid. CanApprove and the row-prepared handler apply the same rule for who may
 * approve.
 */
using DevExpress.Web;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using time.track.logic;
using time.track.logic.Dtos;
using time.track.resources.Resources.Localization;
using time.track.utils;
using time.track.utils.ViewModels;
using SharedUtils = time.track.logic.SharedUtils;

public partial class ApproveAbsencesAdmin : BasePageExtended
{
    /// <summary>
    /// Kept in session so the grid can be rebound on postbacks and callbacks without querying
    /// again; only LoadGrid fills it.
    /// </summary>
    public List<AbsencesViewModel> ApproveAbsencesAdminList
    {
        get => GetSessionValue<List<AbsencesViewModel>>("ApproveAbsencesAdminList");
        set => SetSessionValue("ApproveAbsencesAdminList", value);
    }

    private void Page_Load(object sender, EventArgs e)
    {
        if (!ValidateUserAccess(Oids.idFunctionstimetrackPortalApproveAbsences)) return;

        LoadLanguageResources();

        // The first load only audits the view and leaves the grid unbound until Consult is
        // pressed; later requests rebind from session so row events and selection have data to
        // work on.
        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("ApproveAbsencesAdministrator");
        }
        else
        {
            BindGridView();
        }
    }

    #region LoadLanguageResources
    private void LoadLanguageResources()
    {
        UpdateBreadcrumbText(Resx.AbsencesVacations, Resx.ApproveAbsencesAdministrator);
        SetActiveMenuItems("ParentAbsencesVacations", "ApproveAbsencesAdministrator");

        ConfigureGridResources(ASPxGridView1);
        PageHeaderLabel.Text = Resx.ApproveAbsencesAdministrator;
        ASPxLabelDepartamento.Text = Resx.Employees + ":";
        ASPxButton2.Text = Resx.Consult;


        ASPxButtonApproveSelected.Text = Resx.ApproveSelected;
        ASPxButtonDeleteSelected.Text = Resx.DeleteSelected;

    }

    #endregion

    #region LoadGrid
    private void LoadGrid()
    {
        var empList = SelectionTree.GetSelectedEmployeesByRole();
        // With no employees chosen, a warning is shown and the previous session list and grid stay
        // as they were.
        if (empList.Count == 0)
        {
            ShowAlertBox(Resx.YouMustSelectAtLeastOneEmployee, "Warning");
            return;
        }

        ApproveAbsencesAdminList = ViewModelFactory.CreateMany(
    TimeTrackLogic.Logic.Database.GetAbsencesWithReasonListDto(empList, status: AbsenceStatus.PendingApproval)
);

        // Merge DisplayEmployeeName
        EmployeeInfoMerger.MergeEmployeeDisplayInfo(ApproveAbsencesAdminList, TimeTrackLogic.Logic.EmployeeDetails.EmployeeList);

        // Distinct ids let approval info for every row be fetched in one call instead of one call
        // per row.
        var allIds = ApproveAbsencesAdminList
            .Select(x => x.IdAbsences)
            .Distinct()
            .ToList();

        Dictionary<Guid, ApprovalInfoDto> approvalsInfoDict = Core.GetApprovalsInfoByIdGeneralList(allIds);


        foreach (var item in ApproveAbsencesAdminList)
        {
            // Rows without an entry in the dictionary keep whatever WhoApproved value the view
            // model already has.
            if (approvalsInfoDict.TryGetValue(item.IdAbsences, out ApprovalInfoDto approvalInfo))
            {
                item.WhoApproved = approvalInfo.ApprovedByNames;
            }
        }

        BindGridView();
    }
    #endregion

    #region BindGridView
    private void BindGridView()
    {
        ASPxGridView1.DataSource = ApproveAbsencesAdminList;
        ASPxGridView1.DataBind();
    }
    #endregion

    #region ASPxGridView1_HtmlRowPrepared
    protected void ASPxGridView1_HtmlRowPrepared(object sender, ASPxGridViewTableRowEventArgs e)
    {
        try
        {
            // Only data rows get the check, and the null checks end it early when logic or
            // employee details are not available.
            if (e.RowType != GridViewRowType.Data || TimeTrackLogic == null || TimeTrackLogic.Logic == null || TimeTrackLogic.Logic.EmployeeDetails == null)
                return;

            var btnApprove = (ASPxButton)ASPxGridView1.FindRowCellTemplateControl(e.VisibleIndex, (GridViewDataColumn)ASPxGridView1.Columns["AlterarEstado"], "ASPxButtonApprove");
            var btnRefuse = (ASPxButton)ASPxGridView1.FindRowCellTemplateControl(e.VisibleIndex, (GridViewDataColumn)ASPxGridView1.Columns["AlterarEstado"], "ASPxButtonRefuse");
            if (btnApprove == null || btnRefuse == null)
                return;

            // Same rule as CanApprove: a data-only role, or a user without automatic approval
            // looking at their own absence, loses the approve button while the refuse button stays
            // visible. For example, a manager without AutomaticApproval sees no approve button on
            // their own row but can still refuse it.
            if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
            {
                btnApprove.Visible = false;
                return;
            }
            var idEmpl = SharedUtils.GetGuid(e.GetValue("IdEmployee"));
            if (!TimeTrackLogic.Logic.EmployeeDetails.User.AutomaticApproval && TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees == idEmpl)
            {
                btnApprove.Visible = false;
                return;
            }
        }
        catch (Exception exception)
        {
            // Errors while preparing a row are logged, so one bad row does not stop the grid from
            // rendering.
            TimeTrackLogic.Logic.LogExceptions("", exception, System.Reflection.MethodBase.GetCurrentMethod().Name);
        }
    }
    #endregion

    #region ApproveDeleteAbsence
    void ApproveDeleteAbsence(Guid idAbsence, bool approve)
    {
        // The id is looked up in the session list; an id not present there is ignored with no
        // message.
        var item = ApproveAbsencesAdminList.FirstOrDefault(x => x.IdAbsences == idAbsence);
        if (item != null)
        {
            // Only approval is gated by CanApprove; deletion is not.
            if (approve && !CanApprove(item.IdEmployee))
                return;

            var date = item.AbsenceWithReason.Absence.DateOfProccess;
            // A day locked for the employee blocks the change for everyone; when the absence
            // belongs to the current user, the separate employee-level lock also blocks it.
            if (Database.CheckIfDayIsLocked(item.IdEmployee, date) || (item.IdEmployee == TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees && Database.CheckIfDayIsLockedToEmployees(item.IdEmployee, date)))
            {
                ShowAlertBox(Resx.ValidatedDayItIsNotPossibleToMakeChanges, "Warning");
                return;
            }

            if (approve)
            {
                item.Approved = true;
                item.ApprovedBySuperior = true;

                // An existing comment is kept; only a blank one gets an approval note with the
                // approver's name and the current timestamp.
                if (string.IsNullOrWhiteSpace(item.Comments))
                {
                    item.Comments = $"Aprovada por {EmployeeDetails.Employee.Name} em {DateTime.Now:yyyy-MM-dd HH:mm:ss} ";
                }

                Database.UpdateAbsenceDto(item.AbsenceWithReason.Absence);

            }
            else
            {
                Database.DeleteAbsenceDto(idAbsence);
            }

            // Recalculation runs for the absence's date only when the AutomaticRecalcData
            // parameter is on, after both approval and deletion.
            if (TimeTrackLogic.Logic.Parameters.ParametersDto.AutomaticRecalcData)
            {
                Core.RecalcData(item.IdEmployee, date, false);
            }

            // Notifications are sent after the database change. Both alerts carry the same
            // approved or disapproved text and the same link to the consult page for that employee
            // and date, and differ only in alert type.
            TimeTrackLogic.Logic.Core.CheckTrackingRequests(item.IdAbsences, "absences", item.IdEmployee, approve, !approve, EmployeeDetails.Employee.IdEmployees);
            TimeTrackLogic.Logic.Core.NeedToSendAlert(item.IdEmployee, Oids.idAlertsTypeApprovedRejectedInfo, date, "", "", "", "", "", item.IdAbsences, approve ? Resx.Approved : Resx.Disapproved, $"AbsencesVacations/FormConsultAbsences.aspx?idEmployee={item.IdEmployee}&date={date:yyyy-MM-dd}", "", TimeTrackLogic.PortalUrl, Resx.Absence, item.ReasonName);
            TimeTrackLogic.Logic.Core.NeedToSendAlert(item.IdEmployee, Oids.idAlertsTypeApproveAbences, date, "", "", "", "", "", item.IdAbsences, approve ? Resx.Approved : Resx.Disapproved, $"AbsencesVacations/FormConsultAbsences.aspx?idEmployee={item.IdEmployee}&date={date:yyyy-MM-dd}", "", TimeTrackLogic.PortalUrl, Resx.Absence, item.ReasonName);

            // Reloading here refreshes the session list, so later ids in a bulk run are looked up
            // in fresh data.
            LoadGrid();

        }
    }

    /// <summary>
    /// Example: a user whose role is not data-only and who lacks AutomaticApproval gets false for
    /// their own id and true for another employee's id.
    /// </summary>
    private bool CanApprove(Guid idEmployee)
    {
        var details = TimeTrackLogic.Logic.EmployeeDetails;
        if (details.Role.OnlyIsDataBool)
            return false;
        return details.User.AutomaticApproval || details.Employee.IdEmployees != idEmployee;
    }
    #endregion

    #region Approve and Reject
    protected void ButtonAprovar_Command(object sender, CommandEventArgs e)
    {
        // The command argument must be the absence Guid, because Guid.Parse throws on anything
        // else.
        ApproveDeleteAbsence(Guid.Parse(e.CommandArgument.ToString()), true);
        LoadGrid();
    }

    protected void ButtonRecusar_Command(object sender, CommandEventArgs e)
    {
        ApproveDeleteAbsence(Guid.Parse(e.CommandArgument.ToString()), false);
        LoadGrid();
    }
    #endregion

    #region ASPxButtonConsult_Click
    protected void ASPxButtonConsult_Click(object sender, EventArgs e)
    {
        LoadGrid();
    }
    #endregion

    #region ApprovedDeleteSelected
    void ApprovedDeleteSelected(bool approve)
    {
        // Only the selected rows' IdAbsences values that are Guids are kept.
        var selectedList = ASPxGridView1.GetSelectedFieldValues("IdAbsences").OfType<Guid>().ToList();
        if (selectedList.Count == 0)
        {
            ShowAlertBox(Resx.YouMustSelectAtLeastOneEmployee, "Warning");

            return;
        }
        // Each absence is processed on its own, so one that is refused for permission or a lock
        // does not stop the rest.
        foreach (var idAbsence in selectedList)
        {
            ApproveDeleteAbsence(idAbsence, approve);
        }
        LoadGrid();

    }
    #endregion

    #region ApprovedDeleteSelected
    protected void ASPxButtonApproveSelected_Click(object sender, EventArgs e)
    {
        ApprovedDeleteSelected(true);
    }

    protected void ASPxButtonDeleteSelected_Click(object sender, EventArgs e)
    {
        ApprovedDeleteSelected(false);
    }
    #endregion
}
