/*
 * Shows a per-employee vacation summary for one year and lets an approver approve or reject all of
 * an employee's vacations in that year at once. LoadGrid reads vacation resumes and vacation
 * records for the employees picked in SelectionTree and builds one summary row per employee. It
 * keeps the list in session through VacationApprovalSummaryList and binds it, and postbacks rebind
 * from that list instead of querying. The approve and reject commands update each unlocked
 * vacation, trigger recalculation and tracking-request checks, send alerts and then call LoadGrid
 * again.
 */
using System;
using System.Linq;
using time.track.logic;
using time.track.resources.Resources;
using System.Data;
using time.track.logic.Properties;
using Resources = time.track.resources.Resources;
using DevExpress.Web;
using time.track.resources.Resources.Localization;

using time.track.logic.Dtos;
using time.track.utils.ViewModels;
using System.Collections.Generic;

public partial class WorkFlow_AprovVac : BasePageExtended
{

    #region Propriedades

    // Propriedade para a lista do resumo de aprovação
    public List<VacationApprovalSummaryViewModel> VacationApprovalSummaryList
    {
        // Kept in session so the summary survives postbacks and grid callbacks without being
        // rebuilt.
        get { return GetSessionValue<List<VacationApprovalSummaryViewModel>>("VacationApprovalSummaryList"); }

        set { SetSessionValue("VacationApprovalSummaryList", value); }
    }

    #endregion


    #region Eventos Page_Load

    protected void Page_Load(object sender, EventArgs e)
    {
        // Only users who hold the vacation-approval function get past this point; others get
        // nothing loaded.
        if (!ValidateUserAccess(Oids.idFunctionstimetrackPortalVacationsApproveGroup)) return;

        loadLanguageResources();
        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("ApproveVacation");
            InitData();
            // ButtonDetails_Command sets idEmpVacSel and yearVacSel. When a first load finds them
            // set, the year combo is restored to the stored year and both are reset, so later
            // first loads keep the current year chosen by InitData.
            if (!string.IsNullOrEmpty(idEmpVacSel) && idEmpVacSel != "0")
            {
                ASPxComboBoxYear.Value = yearVacSel;
                idEmpVacSel = "0";
                yearVacSel = 0;
                return;
            }
        }
        else
        {
            // Rebinding from the session list on each postback keeps the grid populated without
            // running LoadGrid again.
            BindGridView();
        }
    }

    #endregion

    #region Métodos

    
    // Método para carregar recursos de idioma
    private void loadLanguageResources()
    {
        // Breadcrumb
        UpdateBreadcrumbText(Resources.Localization.Resx.AbsencesVacations, Resources.Localization.Resx.ApproveVacation);
        SetActiveMenuItems("ParentAbsencesVacations", "ApproveVacation");

        // Grid
        ConfigureGridResources(ASPxGridView1);

        // Controis ASPx
        PageHeaderLabel.Text = Resources.Localization.Resx.ApproveVacation;
        this.ASPxLabelDepartamento.Text = Resources.Localization.Resx.Employees + ":";
        this.ASPxLabelYear.Text = Resources.Localization.Resx.Year + ":";
        this.ASPxButtonConsult.Text = Resources.Localization.Resx.Consult;
    }

    // Método para inicializar os dados
    private void InitData()
    {
        // Offers years 2010 to 2050 and preselects the current year.
        ASPxComboBoxYear.DataSource = YearDto.GetData(2010, 2050);
        ASPxComboBoxYear.DataBind();

        ASPxComboBoxYear.Value = DateTime.Now.Year;
        // Role OnlyIsDataBool hides the department tree, its label and the dropdown; otherwise all
        // three are set visible explicitly.
        if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
        {
            this.SelectionTree.TreeDeps.Visible = false;
            ASPxLabelDepartamento.Visible = false;
            this.SelectionTree.DdNodes.Visible = false;
        }
        else
        {
            this.SelectionTree.TreeDeps.Visible = true;
            ASPxLabelDepartamento.Visible = true;
            this.SelectionTree.DdNodes.Visible = true;
        }
    }

    // Método para carregar o grid
    private void LoadGrid()
    {
        List<Guid> selectedEmployees = this.SelectionTree.GetSelectedEmployeesByRole();
        if (selectedEmployees == null || selectedEmployees.Count == 0)
        {
            ShowAlertBox(Resources.Localization.Resx.YouMustSelectAtLeastOneEmployee, "Warning");
            return;
        }

        // DateTime.Now.Year is passed to GetInt as the fallback for the combo value.
        int year = SharedUtils.GetInt(ASPxComboBoxYear.Value, DateTime.Now.Year);
        var dtSource = new List<VacationApprovalSummaryViewModel>();

        // 1. Carregar Dados (Otimizado para MULTIPLOS funcionários)
        var vResumeDtoList = Database.GetVacationResumeListDtoByEmployeeAndYear(selectedEmployees, year);
        // Both queries load data for all selected employees at once, covering the whole calendar
        // year up to its last second, and the results are then filtered per employee in memory.
        var dateStart = new DateTime(year, 1, 1);
        var dateEnd = new DateTime(year, 12, 31, 23, 59, 59);
        var vacationsListDto = Database.GetVacationListDto(selectedEmployees, dateStart, dateEnd, 0);

        foreach (var idEmployee in selectedEmployees)
        {
            // The current user's own row is left out unless their user record has
            // AutomaticApproval set.
            if (TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees == idEmployee && !TimeTrackLogic.Logic.EmployeeDetails.User.AutomaticApproval)
            {
                continue;
            }

            var vResume = vResumeDtoList.FirstOrDefault(x => x.IdEmployee == idEmployee);
            // Employees without a resume record for the year get no row.
            if (vResume == null) continue;

            // The allowance adds the carried-over Older days only when OlderApproved is set; for
            // example Total 22 and Older 3 give 25 when it is set and 22 otherwise.
            float daysAllowed = vResume.Total + (vResume.OlderApproved ? vResume.Older : 0);
            var vacationsEmployee = vacationsListDto.Where(x => x.IdEmployees == idEmployee);
            float approvedDays = vacationsEmployee.Where(v => v.Approved && v.ApprovedBySuperior).Sum(v => v.NumberDays);
            // A vacation counts as approved only when both Approved and ApprovedBySuperior are
            // true, and every other record counts as pending, so each record lands in exactly one
            // sum. An employee with no vacations at all has pending 0 and so is marked fully
            // approved.
            float pendingDays = vacationsEmployee.Where(v => !v.Approved || !v.ApprovedBySuperior).Sum(v => v.NumberDays);

            dtSource.Add(new VacationApprovalSummaryViewModel
            {
                IdEmployee = idEmployee,
                TotalVacationDays = daysAllowed,
                ApprovedVacationDays = approvedDays,
                PendingVacationDays = pendingDays,
                IsFullyApproved = (pendingDays == 0)
            });
        }

        this.VacationApprovalSummaryList = dtSource;
        time.track.utils.ViewModels.EmployeeInfoMerger.MergeEmployeeDisplayInfo(
            this.VacationApprovalSummaryList,
            TimeTrackLogic.Logic.EmployeeDetails.EmployeeList);
        BindGridView();

        // The case with no employees selected was handled at the top, so here none of the selected
        // employees produced a row.
        if (VacationApprovalSummaryList.Count == 0)
        {
            ShowAlertBox(Resources.Localization.Resx.NoDataForEmployeesSelected, "Info");
        }
    }

    private void BindGridView()
    {
        ASPxGridView1.KeyFieldName = "IdEmployee";
        ASPxGridView1.DataSource = VacationApprovalSummaryList;
        ASPxGridView1.DataBind();
    }
    
    // Lógica do HtmlRowCreated para o resumo

    protected void ASPxGridView1_HtmlRowCreated(object sender, ASPxGridViewTableRowEventArgs e)
    {
        try
        {
            // Only data rows get button handling, and only when the employee details are
            // available.
            if (e.RowType != GridViewRowType.Data || TimeTrackLogic == null || TimeTrackLogic.Logic == null || TimeTrackLogic.Logic.EmployeeDetails == null)
                return;

            ASPxGridView grid = sender as ASPxGridView;

            // Both buttons live in the template of the "val/app" column; if either is not found,
            // the row is left as rendered.
            ASPxButton btnApprove = (ASPxButton)grid.FindRowCellTemplateControl(e.VisibleIndex, (GridViewDataColumn)grid.Columns["val/app"], "ASPxButtonApp");
            ASPxButton btnReject = (ASPxButton)grid.FindRowCellTemplateControl(e.VisibleIndex, (GridViewDataColumn)grid.Columns["val/app"], "ASPxButtonNotApp");

            if (btnApprove == null || btnReject == null)
                return;

            bool isFullyApproved = SharedUtils.GetBool(grid.GetRowValues(e.VisibleIndex, "IsFullyApproved"), false);

            // Exactly one button shows per row: approve while any days are pending, reject once
            // the employee is fully approved.
            btnApprove.Visible = !isFullyApproved;
            btnReject.Visible = isFullyApproved;
        }
        catch
        {
            // silêncio
        }
    }



    // Método genérico para Aprovar/Rejeitar férias de um colaborador
    private void ApproveVacationsForEmployee(Guid idEmployee, int year, bool approved, bool approvedBySuperior)
    {
        // Obter as datas do ano e carregar as férias do colaborador
        var dtStart = new DateTime(year, 1, 1);
        // All vacations of the employee in the calendar year are loaded, whatever their current
        // state.
        var dtEnd = new DateTime(year, 12, 31, 23, 59, 59);
        
        var vacations = Database.GetVacationListDto(new List<Guid> { idEmployee }, dtStart, dtEnd, 0);

        foreach (var vacationDto in vacations)
        {
            var dt = vacationDto.DateOfProccess;
            // Locked days are skipped and keep their previous state; the second check adds a lock
            // that applies only when the approver is acting on their own vacations.
            if (Database.CheckIfDayIsLocked(idEmployee, dt)) continue;
            if (idEmployee == EmployeeDetails.Employee.IdEmployees && Database.CheckIfDayIsLockedToEmployees(idEmployee, dt)) continue;
            
            // Atualiza o DTO
            vacationDto.Approved = approved;
            // Regra de negócio: se estamos a aprovar, aprovamos também pelo superior.
            if (approvedBySuperior)
            {
                vacationDto.ApprovedBySuperior = approvedBySuperior;
            }
            
            // On rejection ApprovedBySuperior keeps its stored value, and clearing Approved alone
            // is enough to move the record into the pending sum in LoadGrid.
            Database.UpdateVacationDto(vacationDto);

            // The day is recalculated only when the AutomaticRecalcData parameter is on.
            if (ParametersDto.AutomaticRecalcData)
                Core.RecalcData(idEmployee, vacationDto.DateOfProccess);

            // The approved and rejected flags passed here are always opposite, and the approver's
            // employee id is passed last.
            TimeTrackLogic.Logic.Core.CheckTrackingRequests(vacationDto.IdVacations, "vacations", idEmployee, approved, !approved, EmployeeDetails.Employee.IdEmployees);
        }
    }

    // Método para enviar um alerta de férias ao colaborador
    private void SendVacationAlert(Guid idEmployee, int year, Guid idAlertType, DateTime alertDate, string state)
    {
        // The alert carries a link to Vacations.aspx for the same employee and year, plus the
        // portal URL.
        TimeTrackLogic.Logic.Core.NeedToSendAlert(idEmployee, idAlertType, alertDate, "", "", "", "", "", Guid.Empty, state,
            $"AbsencesVacations/Vacations.aspx?idEmployee={idEmployee.ToString()}&year={year.ToString()}", "",
            TimeTrackLogic.PortalUrl, Resources.Localization.Resx.Vacations, "", -1);
    }


    #endregion


    #region Eventos Aprovar/Rejeitar paateve

    protected void ButtonApprove_Command(object sender, System.Web.UI.WebControls.CommandEventArgs e)
    {
        var currentIdEmployee = SharedUtils.GetGuid(e.CommandArgument);
        var currentYear = SharedUtils.GetInt(ASPxComboBoxYear.Value, DateTime.Now.Year);

        ApproveVacationsForEmployee(currentIdEmployee, currentYear, true, true);
        // Envio de Notificação
        var alertDate = DateTime.Now;
        // Both alerts share one timestamp; approval sends the approved/rejected info alert and the
        // approve-vacations alert, each with the Approved state text.
        SendVacationAlert(currentIdEmployee, currentYear, Oids.idAlertsTypeApprovedRejectedInfo, alertDate, Resources.Localization.Resx.Approved);
        SendVacationAlert(currentIdEmployee, currentYear, Oids.idAlertsTypeApproveVacations, alertDate, Resources.Localization.Resx.Approved);

        // The summary is rebuilt from the database so the sums and buttons reflect the update; the
        // current SelectionTree selection is read again.
        LoadGrid();
    }

    protected void ButtonReject_Command(object sender, System.Web.UI.WebControls.CommandEventArgs e)
    {
        var currentIdEmployee = SharedUtils.GetGuid(e.CommandArgument);
        var currentYear = SharedUtils.GetInt(ASPxComboBoxYear.Value, DateTime.Now.Year);

        ApproveVacationsForEmployee(currentIdEmployee, currentYear, false, false);
        // Envio de Notificação
        var alertDate = DateTime.Now;
        SendVacationAlert(currentIdEmployee, currentYear, Oids.idAlertsTypeApprovedRejectedInfo, alertDate, Resources.Localization.Resx.Disapproved);
        SendVacationAlert(currentIdEmployee, currentYear, Oids.idAlertsTypeApproveVacations, alertDate, Resources.Localization.Resx.Disapproved);
        // Rejection also sends an unmark-vacations alert, so three alerts go out, all with the
        // Disapproved state text.
        SendVacationAlert(currentIdEmployee, currentYear, Oids.idAlertsTypeUnmarkVacations, alertDate, Resources.Localization.Resx.Disapproved);
      
        LoadGrid();
    }
    #endregion

    #region Outros Eventos

    protected void ButtonDetails_Command(object sender, System.Web.UI.WebControls.CommandEventArgs e)
    {
        string argIdEmployee = e.CommandArgument.ToString();
        int selectedYear = SharedUtils.GetInt(ASPxComboBoxYear.Value, DateTime.Now.Year);

        // These values are checked by this page's Page_Load on its next first load;
        // Response.Redirect then ends the current response.
        idEmpVacSel = argIdEmployee;
        yearVacSel = selectedYear;
        Page.Response.Redirect("../AbsencesVacations/Vacations.aspx");
    }

    /// <summary>
    /// Changing the year reloads the summary for the current selection.
    /// </summary>
    protected void ASPxComboBoxYear_SelectedIndexChanged(object sender, EventArgs e)
    {
        LoadGrid();
    }


    protected void ASPxButtonConsult_Click(object sender, EventArgs e)
    {
        // Requires selected nodes in the tree before LoadGrid, which separately checks the
        // employee list resolved by role.
        if (this.SelectionTree.TreeDeps.GetSelectedNodes().Count == 0)
        {
            ShowAlertBox(Resources.Localization.Resx.YouMustSelectAtLeastOneEmployee, "Warning");
            return;
        }

        LoadGrid();
    }


    #endregion

    protected void ASPxButtonRecalc_Click(object sender, EventArgs e)
    {
        // 1. Obter lista de funcionários selecionados
        List<Guid> selectedEmployees = this.SelectionTree.GetSelectedEmployeesByRole();

        if (selectedEmployees == null || selectedEmployees.Count == 0)
        {
            ShowAlertBox(Resources.Localization.Resx.YouMustSelectAtLeastOneEmployee, "Warning");
            return;
        }

        // 2. Obter o ano atual
        int year = SharedUtils.GetInt(ASPxComboBoxYear.Value, DateTime.Now.Year);

        // 3. Ciclo para recalcular para cada funcionário da lista
        foreach (var idEmployee in selectedEmployees)
        {
            // For each employee the resume is first calculated and then refreshed for the same
            // year, and LoadGrid afterwards shows the new balances.
            TimeTrackLogic.Logic.Core.CalcVacationsResume(idEmployee, year);
            TimeTrackLogic.Logic.Core.RefreshVacationsResume(idEmployee, year, "-1");
        }

        // 4. Atualizar o Grid para refletir os novos saldos
        LoadGrid();
    }
}
