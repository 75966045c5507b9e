/*
 * Shows the vacations of the selected employees so an administrator can approve or refuse them,
 * singly or in bulk. LoadGrid fetches the vacations, wraps them in view models, adds employee
 * display info and, through one batch lookup, the names of who already approved; it then keeps the
 * list in session. Row commands and bulk buttons all end in ApproveDeleteVacation, which checks
 * day locks and then either marks the vacation approved or deletes it. After that it optionally
 * recalculates, updates tracking requests, sends alerts and reloads the list. Refusing deletes the
 * vacation record instead of flagging it.
 */
using DevExpress.Web;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using time.track.logic;
using time.track.resources.Resources.Localization;
using time.track.utils;
using time.track.utils.ViewModels;
using SharedUtils = time.track.logic.SharedUtils;

public partial class ApproveVacationsAdmin : BasePageExtended
{
    protected UpdatePanel UpdatePanel1;
    protected ASPxImage PageHeaderImage;
    protected ASPxLabel PageHeaderLabel;
    protected ASPxButton ASPxButton2;
    protected ASPxLabel ASPxLabelDepartamento;
    protected SelectionTree SelectionTree;
    protected ASPxGridView ASPxGridView1;
    protected GenericExport btnExport;
    protected ASPxButton ASPxButtonApproveSelected;
    protected ASPxButton ASPxButtonDeleteSelected;

    /// <summary>
    /// Session-backed list used for binding and for resolving the ids that commands and selections
    /// send back. It stays null until the first consult.
    /// </summary>
    public List<VacationViewModel> ApproveVacationsAdminList
    {
        get { return GetSessionValue<List<VacationViewModel>>("ApproveVacationsAdminList"); }
        set { SetSessionValue("ApproveVacationsAdminList", value); }
    }

    /// <summary>
    /// Access failure ends handling early. The first request only audits the view, and later
    /// requests rebind the session list so callbacks and commands find their rows.
    /// </summary>
    private void Page_Load(object sender, EventArgs e)
    {
        // Validar se tem Acesso
        if (!ValidateUserAccess(Oids.idFunctionstimetrackPortalApproveVacationsAdmin))
        {
            return;
        }
        // load Language resources
        LoadLanguageResources();

        if (!(IsCallback || IsPostBack))
        {
            AddViewPageAudit("ApproveVacationsAdministrator");            
        }
        else
        {
            BindGridView();
        }
    }

    private void LoadLanguageResources()
    {
        UpdateBreadcrumbText(Resx.AbsencesVacations, Resx.ApproveVacationsAdministrator);
        SetActiveMenuItems("ParentAbsencesVacations", "ApproveVacationsAdministrator");

        ConfigureGridResources(ASPxGridView1);

        PageHeaderLabel.Text = Resx.ApproveVacationsAdministrator;
        ASPxLabelDepartamento.Text = Resx.Employees + ":";
        ASPxButton2.Text = Resx.Consult;
        ASPxButtonApproveSelected.Text = Resx.ApproveSelected;
        ASPxButtonDeleteSelected.Text = Resx.DeleteSelected;
    }


    /// <summary>
    /// With no employee selected it warns and keeps the previous session list.
    /// </summary>
    private void LoadGrid()
    {
        var selectedEmployees = SelectionTree.GetSelectedEmployeesByRole();
        if (selectedEmployees.Count == 0)
        {
            ShowAlertBox(Resx.YouMustSelectAtLeastOneEmployee, "Warning");
            return;
        }

        ApproveVacationsAdminList = ViewModelFactory.CreateMany(Database.GetVacationListDto(selectedEmployees, null, null, 2));
        ApproveVacationsAdminList.MergeEmployeeDisplayInfo(TimeTrackLogic.Logic.EmployeeDetails.EmployeeList);
       
        // Load WhoApproved batch
        var allIdVacations = ApproveVacationsAdminList.Select(x => x.IdVacations).Distinct().ToList();
        var approvalsInfo = Core.GetApprovalsInfoByIdGeneralList(allIdVacations);

        foreach (var v in ApproveVacationsAdminList)
        {
            if (approvalsInfo.TryGetValue(v.IdVacations, out var info))
                v.WhoApproved = info.ApprovedByNames;
        }

        BindGridView();
    }

    /// <summary>
    /// Because Page_Load calls this on every postback, the no-data alert shows whenever an empty
    /// list is rebound, not only right after a consult.
    /// </summary>
    private void BindGridView()
    {
        ASPxGridView1.DataSource = ApproveVacationsAdminList;
        ASPxGridView1.DataBind();

        if (ApproveVacationsAdminList != null && ApproveVacationsAdminList.Count == 0)
        {
            ShowAlertBox(Resx.NoDataForEmployeesSelected, "Info");
        }
    }

    /// <summary>
    /// Hides the approve button on rows the user may not approve: rows where the role has
    /// OnlyIsDataBool set, or the user's own rows without AutomaticApproval. Both template buttons
    /// must exist before anything changes, but only the approve button's visibility is altered.
    /// Errors are logged and rendering continues.
    /// </summary>
    protected void ASPxGridView1_HtmlRowPrepared(object sender, DevExpress.Web.ASPxGridViewTableRowEventArgs e)
    {
        try
        {
            if (e.RowType != DevExpress.Web.GridViewRowType.Data)
            {
                return;
            }

            // Verifica se TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool está ligado
            if (TimeTrackLogic == null || TimeTrackLogic.Logic == null || TimeTrackLogic.Logic.EmployeeDetails == null)
            {
                return;
            }

            var buttonApprove = (ASPxButton)ASPxGridView1.FindRowCellTemplateControl(e.VisibleIndex, (GridViewDataColumn)ASPxGridView1.Columns["AlterarEstado"], "ASPxButtonApprove");
            var buttonRefuse = (ASPxButton)ASPxGridView1.FindRowCellTemplateControl(e.VisibleIndex, (GridViewDataColumn)ASPxGridView1.Columns["AlterarEstado"], "ASPxButtonRefuse");

            if (buttonApprove == null || buttonRefuse == null)
            {
                return;
            }

            if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
            {
                buttonApprove.Visible = false;
            }
            else
            {
                var idEmployee = SharedUtils.GetGuid(e.GetValue("IdEmployee"));
                if (!TimeTrackLogic.Logic.EmployeeDetails.User.AutomaticApproval &&
                TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees == idEmployee)
                {
                    // Se o utilizadore logado for o mesmo que está associado à linha, oculta os botões
                    buttonApprove.Visible = false;
                }
            }

        }
        catch (Exception ex)
        {
            TimeTrackLogic.Logic.LogExceptions("", ex, System.Reflection.MethodBase.GetCurrentMethod().Name);
        }
    }

    /// <summary>
    /// Ids not in the session list are ignored.
    /// </summary>
    private void ApproveDeleteVacation(Guid idVacation, bool approve)
    {
        var elemento = ApproveVacationsAdminList.FirstOrDefault(x => x.IdVacations == idVacation);
        if (elemento != null)
        {
            var dia = elemento.DateOfProccess;

            // Verifica se o dia está bloqueado
            if (Database.CheckIfDayIsLocked(elemento.IdEmployee, dia) || ((elemento.IdEmployee == TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees) && Database.CheckIfDayIsLockedToEmployees(elemento.IdEmployee, dia)))
            {
                ShowAlertBox(Resx.ValidatedDayItIsNotPossibleToMakeChanges, "Warning");
                return;
            }

            // Approval sets both Approved and ApprovedBySuperior on the view model before saving
            // its Vacation. Refusal removes the record by id.
            if (approve)
            {
                elemento.Approved = true;
                elemento.ApprovedBySuperior = true;
                // Atualizar o registro na base de dados
                Database.UpdateVacationDto(elemento.Vacation);
            }
            else
            {
                // Atualizar o registro na base de dados
                Database.DeleteVacationDto(elemento.IdVacations);
            }

            // recalcular ?
            if (TimeTrackLogic.Logic.Parameters.ParametersDto.AutomaticRecalcData)
            {
                Core.RecalcData(elemento.IdEmployee, dia);
            }

            // verificar se o pedido na tabela traking
            TimeTrackLogic.Logic.Core.CheckTrackingRequests(elemento.IdVacations, "vacations", elemento.IdEmployee, approve, !approve, this.EmployeeDetails.Employee.IdEmployees);
            
            //Cria alerta Aprovado / Recusado Informativo
            TimeTrackLogic.Logic.Core.NeedToSendAlert(elemento.IdEmployee, Oids.idAlertsTypeApprovedRejectedInfo, dia,
    "", "", "", "", "", elemento.IdVacations, (approve ? Resx.Approved : Resx.Disapproved), "AbsencesVacations/Vacations.aspx?idEmployee=" + elemento.IdEmployee.ToString() + "&year=" + dia.Year.ToString(), "", TimeTrackLogic.PortalUrl, Resx.Vacations);
            // Cria Alerta 
            TimeTrackLogic.Logic.Core.NeedToSendAlert(elemento.IdEmployee, Oids.idAlertsTypeApproveVacations, dia,
               "", "", "", "", "", elemento.IdVacations, (approve ? Resx.Approved : Resx.Disapproved), "AbsencesVacations/Vacations.aspx?idEmployee=" + elemento.IdEmployee.ToString() + "&year=" + dia.Year.ToString(), "", TimeTrackLogic.PortalUrl, Resx.Vacations);

            // Se for recusar, notificar todos os supervisores que já aprovaram
            if (!approve)
            {
                TimeTrackLogic.Logic.Core.NeedToSendAlert(elemento.IdEmployee, Oids.idAlertsTypeUnmarkVacations, dia,
                   "", "", "", "", "", elemento.IdVacations, Resx.Disapproved, "AbsencesVacations/Vacations.aspx?idEmployee=" + elemento.IdEmployee.ToString() + "&year=" + dia.Year.ToString(), "", TimeTrackLogic.PortalUrl, Resx.Vacations);
            }

            // Reloading refetches from the database, so the grid reflects the change and the
            // session list is replaced.
            LoadGrid();
        }
    }

    /// <summary>
    /// Blocks self-approval without AutomaticApproval on the server side, matching the row
    /// rendering rule. An id missing from the list passes this check and is then ignored by
    /// ApproveDeleteVacation.
    /// </summary>
    protected void ButtonAprovar_Command(object sender, CommandEventArgs e)
    {
        var idVacation = Guid.Parse(e.CommandArgument.ToString());
        var elemento = ApproveVacationsAdminList?.FirstOrDefault(x => x.IdVacations == idVacation);
        // O próprio utilizador só pode aprovar as suas férias com aprovação automática
        if (elemento != null &&
            !TimeTrackLogic.Logic.EmployeeDetails.User.AutomaticApproval &&
            TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees == elemento.IdEmployee)
        {
            return;
        }
        ApproveDeleteVacation(idVacation, true);
    }

    /// <summary>
    /// Refusal goes straight to ApproveDeleteVacation without the self-approval check that approval
    /// applies.
    /// </summary>
    protected void ButtonRecusar_Command(object sender, CommandEventArgs e)
    {
        ApproveDeleteVacation(Guid.Parse(e.CommandArgument.ToString()), false);
    }

    protected void ASPxButtonConsult_Click(object sender, EventArgs e)
    {
        LoadGrid();
    }

    /// <summary>
    /// Shared by the bulk approve and bulk delete buttons. Selected ids missing from the list are
    /// skipped, and so are the user's own rows when they lack AutomaticApproval; neither case shows
    /// any message.
    /// </summary>
    private void ApprovedDeleteSelected(bool approve)
    {
        // Obter os itens selecionados
        var selectedIdVacations = ASPxGridView1.GetSelectedFieldValues("IdVacations").OfType<Guid>().ToList();

        if (selectedIdVacations.Count == 0)
        {
            ShowAlertBox(Resx.YouMustSelectAtLeastOneEmployee, "Warning");
            return;
        }

        // Each ApproveDeleteVacation call reloads the session list, so later ids are looked up in
        // the refreshed list rather than the one the selection came from.
        foreach (var idVacation in selectedIdVacations)
        {
            var elemento = ApproveVacationsAdminList.FirstOrDefault(x => x.IdVacations == idVacation);
            if (elemento == null) { continue; }
            // Utilizadores podem aprovar mais do que um flag de férias (quando são as mesmas datas) ou o mesmo gestor
            if (TimeTrackLogic.Logic.EmployeeDetails.User.AutomaticApproval ||
              (TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees != elemento.IdEmployee))
            {
                ApproveDeleteVacation(idVacation, approve);
            }
        }

        // Final reload after the loop, which also covers the case where every selected row was
        // skipped.
        LoadGrid();
    }

    protected void ASPxButtonApproveSelected_Click(object sender, EventArgs e)
    {
        ApprovedDeleteSelected(true);
    }

    protected void ASPxButtonDeleteSelected_Click(object sender, EventArgs e)
    {
        ApprovedDeleteSelected(false);
    }
}
